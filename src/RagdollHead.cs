/*
 * The head of an enemy's ragdoll; enemyObj is the Enemy it belongs to. A bullet on a living
 * enemy's head kills the enemy and counts a head shot (LevelCompleteScript shows the count).
 */
using UnityEngine;

public class RagdollHead : MonoBehaviour {

	public Enemy enemyObj;

	void OnCollisionEnter2D (Collision2D colObj) {
		if (colObj.gameObject.tag == "Bullet" && enemyObj.isAlive) {
			Constant.totalHeadShotsCount++;
			enemyObj.enablePhysics(true);
			enemyObj.ActivateRagDoll();
		}
	}
}
