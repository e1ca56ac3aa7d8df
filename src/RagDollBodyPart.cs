/*
 * A limb of an enemy's ragdoll; enemyObj is the Enemy it belongs to. A bullet on a living enemy's
 * limb kills the enemy.
 */
using UnityEngine;

public class RagDollBodyPart : MonoBehaviour {

	public Enemy enemyObj;

	void OnCollisionEnter2D (Collision2D colObj) {
		if (colObj.gameObject.tag == "Bullet" && enemyObj.isAlive) {
			enemyObj.enablePhysics(true);
			enemyObj.ActivateRagDoll();
		}
	}
}
