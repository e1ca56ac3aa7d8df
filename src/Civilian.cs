/*
 * The player's man on the object tagged "Hero". CivilianHead and CivilianBodyPart report what hits
 * him: a living enemy, spikes or a bullet kill him and fail the level; a bubble shot puts him in a
 * balloon (Ballon drops him again when it pops).
 */
using UnityEngine;

public class Civilian : MonoBehaviour {

	public bool isAlive = true;

	public void die () {
		if (!isAlive) {
			return;
		}
		isAlive = false;
		GameObject.FindGameObjectWithTag("GameRoot").GetComponent<GameplayScript>().hud.showLevelFailPanel();
	}

	public void attachBallon (Collision2D colObj) {
		colObj.gameObject.GetComponent<BubbleShotBullet>().attachBaloon(gameObject);
	}
}
