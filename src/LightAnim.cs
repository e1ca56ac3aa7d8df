/*
 * Replays WindowLightAnim at random intervals, drawing each wait again between time1 and time2.
 * stopParallax sets isStopping, and four seconds later stopMovement ends the loop by stopping
 * every coroutine.
 */
using System.Collections;
using UnityEngine;

public class LightAnim : MonoBehaviour {

	private bool isStopping = false;
	private float numberOfSecToWait;
	public float time1;
	public float time2;
	
	void Start() {
		numberOfSecToWait = Random.Range(time1, time2);
		StartCoroutine(startMovement());
	}
	
	public void stopParallax(){
		isStopping = true;
		Invoke("stopMovement",4);
	}
	public void stopMovement() {
		StopAllCoroutines();
	}
	
	IEnumerator startMovement(){
		while (true){
			numberOfSecToWait = Random.Range(time1, time2);
			yield return new WaitForSeconds(numberOfSecToWait);
			gameObject.transform.gameObject.GetComponent<tk2dSpriteAnimator>().Play("WindowLightAnim");
		}
	}
}
