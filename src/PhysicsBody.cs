/*
 * A prop hanging from a balloon. When the balloon pops (Ballon) it falls: its collider is back on
 * and it gets a body again (a bubble shot took its own away), or its body stops being held.
 */
using UnityEngine;

public class PhysicsBody : MonoBehaviour {

	public void activatePhysics () {
		collider2D.enabled = true;
		if (rigidbody2D == null) {
			gameObject.AddComponent<Rigidbody2D>();
		} else {
			rigidbody2D.isKinematic = false;
		}
	}
}
