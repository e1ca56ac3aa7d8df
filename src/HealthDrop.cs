/*
 * Pickup that falls each unpaused frame, is destroyed below MaxY (-500 by default), and on
 * touching a GamePlayer passes Constant.HealthDelta to updatePlayerHealth and destroys itself.
 */
using UnityEngine;

public class HealthDrop : MonoBehaviour {
	
	public float speed = 800;
	public float MaxY = -500;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if (Constant.isGamePaused) {
			transform.Translate (Vector3.down * Time.deltaTime * 0);
		} else {
			transform.Translate (Vector3.down * Time.deltaTime * speed);
			if (transform.position.y < MaxY) {
				Destroy (gameObject);
			}
		}
	}
	
	void OnTriggerEnter(Collider collider){
		GamePlayer player = collider.gameObject.GetComponent<GamePlayer> ();
		if (player != null) {
			// The collider goes off first so the pickup triggers only once before Destroy runs.
			this.gameObject.transform.collider.enabled=false;
			player.updatePlayerHealth(Constant.HealthDelta);
			Destroy(this.gameObject);
		}
	}
}
