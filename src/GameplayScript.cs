/*
 * The shooter level's controller on the object tagged GameRoot. Start counts the level's enemies
 * (the objects tagged "enemy" that carry an Enemy) into Constant.AliveEnemyCount and the HUD's
 * zombie count; each kill reduces it. When none is left the level is complete: at once, or on a
 * lift level when the lift takes the player up (LiftMovementHandler, LiftTestScript). Completing
 * adds the level's kills to the saved kill total, shows them as the level's tally and reports every
 * kill achievement the saved total has reached.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameplayScript : MonoBehaviour {

	public HUDScript hud;

	public bool isLevelComplete;

	private Enemy[] enemies;
	private int totalEnemies;

	// Kill totals and the achievement each unlocks, smallest first.
	private static int[] killCounts = {1, 5, 10, 20, 50, 100, 250, 500};
	private static string[] killAchievements = {
		AchievementController.A_KILLEDFIRSTENERMY,
		AchievementController.A_KILLED5ENERMY,
		AchievementController.A_KILLED10ENERMY,
		AchievementController.A_KILLED20ENERMY,
		AchievementController.A_KILLED50ENERMY,
		AchievementController.A_KILLED100ENERMY,
		AchievementController.A_KILLED250ENERMY,
		AchievementController.A_KILLED500ENERMY
	};

	void Start () {
		List<Enemy> list = new List<Enemy>();
		foreach (GameObject enemy in GameObject.FindGameObjectsWithTag("enemy")) {
			if (enemy.GetComponent<Enemy>() != null) {
				list.Add(enemy.GetComponent<Enemy>());
			}
		}
		enemies = list.ToArray();
		totalEnemies = enemies.Length;
		Constant.AliveEnemyCount = totalEnemies;
		hud.setZombieCount();
	}

	public int getTotalEnemies () {
		return totalEnemies;
	}

	public void reduceTotalEnemies (int count) {
		totalEnemies -= count;
		Constant.AliveEnemyCount = totalEnemies;
		hud.setZombieCount();
		if (totalEnemies <= 0 && !isLevelComplete) {
			isLevelComplete = true;
			// a lift level completes when the player rides the lift
			if (!hud.isLiftBasedLevel) {
				showLvelCompletePlusAchievements();
			}
		}
	}

	// Coming back to the level (HUDScript.applyOldSettings): the enemies already killed, counted
	// from the first, leave the level again.
	public void deactivateEnemies () {
		for (int i = 0; i < enemies.Length - totalEnemies; i++) {
			enemies[i].isAlive = false;
			enemies[i].gameObject.SetActive(false);
		}
	}

	public void showLvelCompletePlusAchievements () {
		isLevelComplete = true;
		hud.showLevelCompletePanel();

		int levelKills = enemies.Length - totalEnemies;
		int killed = PreferenceManager.totalKilledEnemies() + levelKills;
		PreferenceManager.setToTalKilledEnemies(killed);
		Constant.totalKilledEnemiesCount = levelKills;
		// All reached ones again: an unlock made before sign-in is lost (AchievementController).
		for (int i = 0; i < killCounts.Length; i++) {
			if (killed >= killCounts[i]) {
				AchievementController.UnlockAchievement(killAchievements[i]);
			}
		}
	}
}
