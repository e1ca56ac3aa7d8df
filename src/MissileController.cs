/*
 * Runs one missile strike: the object slides sideways with its warning shown, then reveals a
 * laser, and after 0.6 seconds shows the missile, plays a sound and drops it off screen before
 * destroying itself. iTween oncomplete callbacks chain these stages by method name, so
 * completedAnim and OnAnimCompleted must keep those names.
 */
using UnityEngine;
using System.Collections;

public class MissileController : MonoBehaviour {

	public GameObject missile;
	public GameObject Laser;
	public GameObject warning;
	public float hurdleMovementTime = 7f;

	void Start () {
		Laser.SetActive (false);
		// A single missile lines up 30 units right of the player's x; with several, each uses its
		// own spawn x plus 30, so they stay spread out.
		if(Constant.numberOfMissiles == 1){
			StartCoroutine(waitForWarningToEnd(GameObject.FindGameObjectWithTag("Player").gameObject));	
		}
		else{
			StartCoroutine(waitForWarningToEnd(gameObject));	
		}
	}
	
	IEnumerator waitForWarningToEnd(GameObject obj){
		iTween.MoveTo(gameObject,iTween.Hash("x", obj.transform.localPosition.x + 30, "y", gameObject.transform.localPosition.y, "time", 2 , "oncomplete", "completedAnim", "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.none, "islocal", true ));
		yield return new WaitForSeconds(2f);
	}

	public void completedAnim(){

		Laser.SetActive (true);
		warning.SetActive (false);
		StartCoroutine (waitForMissile ());
	}

	IEnumerator waitForMissile(){
		yield return new WaitForSeconds (0.6f);
		missile.SetActive (true);		
		transform.GetComponent<AudioSource> ().audio.Play ();
		StartCoroutine (moveMissileDown());
	}


	IEnumerator moveMissileDown(){
		iTween.MoveTo(gameObject ,iTween.Hash("x", gameObject.transform.localPosition.x ,"y", -1000, "time", 2f,  "easetype", iTween.EaseType.linear, "oncomplete","OnAnimCompleted", "looptype", iTween.LoopType.none,  "islocal", true ));	
		yield return new WaitForSeconds (2f);	
	}
	

	void Update () {
	
	}


	void OnTriggerEnter (Collider collider) {
		if(collider.gameObject.tag.Equals("Player")){
			// Touching the player during the strike lowers its health through GamePlayer.
			collider.gameObject.transform.GetComponent<GamePlayer>().updatePlayerHealthOnMissileHit();
		}
	}

	public void OnAnimCompleted(){
		// Clears the shared missile count before the object is destroyed.
		Constant.numberOfMissiles = 0;
		Destroy(gameObject.GetComponent<iTween>());
		Destroy(gameObject);
	}
}
