/*
 * Keeps an enemy's maximum and current health behind plain setters and getters; both start at 0,
 * unchecked and unlinked.
 */
using UnityEngine;

public class EnemyBO : MonoBehaviour {

	private int enemyMaxHealth;
	private int enemyCurrentHealth;

	public void setEnemyMaxHealth(int health) {
		enemyMaxHealth = health;
	}

	public int getEnemyMaxHealth() {
		return enemyMaxHealth;
	}

	public void setEnemyCurrentHealth(int health) {
		enemyCurrentHealth = health;
	}

	public int getEnemyCurrentHealth() {
		return enemyCurrentHealth;
	}
}
