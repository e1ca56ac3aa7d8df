/*
 * An enemy of the shooter levels (tagged "enemy"). Its limbs (RagDollBodyPart, RagdollHead) are
 * bodies of the ragdoll ragDol, held by the animation while it lives. A bullet on it or on a limb
 * kills it: its walk (an iTween on its object) stops, the animation lets go and the ragdoll falls.
 * A bubble shot kills it too, with the ragdoll held still (enablePhysics(false)) inside the balloon
 * until the balloon pops.
 */
using UnityEngine;

public class Enemy : MonoBehaviour {

	public bool isAlive = true;

	public GameObject ragDol;

	public Animator anim;

	void OnCollisionEnter2D (Collision2D colObj) {
		if (colObj.gameObject.tag == "Bullet" && isAlive) {
			enablePhysics(true);
			ActivateRagDoll();
		}
	}

	// Lets the ragdoll's bodies fall (true) or holds them where they are (false).
	public void enablePhysics (bool enable) {
		foreach (Rigidbody2D body in ragDol.GetComponentsInChildren<Rigidbody2D>(true)) {
			body.isKinematic = !enable;
		}
	}

	public void ActivateRagDoll () {
		if (anim != null) {
			anim.enabled = false;
		}
		ragDol.SetActive(true);
		if (isAlive) {
			isAlive = false;
			iTween.Stop(gameObject);
			Constant.enemyKilledCountInOneBullet++;
			GameObject.FindGameObjectWithTag("GameRoot").GetComponent<GameplayScript>().reduceTotalEnemies(1);
		}
	}
}
