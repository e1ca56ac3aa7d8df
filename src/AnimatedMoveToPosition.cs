/*
 * Each time the object is enabled, it waits delay seconds and then tweens to the local
 * positionTarget. If shouldResetOnDisable is set, disabling stops the tween and snaps the object
 * back home. If shouldAnimate is off, that flag instead makes enabling jump straight to the
 * target.
 */
using UnityEngine;
using System.Collections;

public class AnimatedMoveToPosition : MonoBehaviour {

	public Vector3 positionTarget;
	Vector3 positionOrignal;
	
	public bool shouldResetOnDisable;
	public float time = 1.0f;
	public float delay = 0.1f;
	public bool shouldAnimate = true;
	public iTween.EaseType easetype = iTween.EaseType.linear;
	void Awake()
	{
		// Awake runs only once, so home is the local position at first load, not the position at
		// each later enable.
		positionOrignal = transform.localPosition;
	}
	void OnEnable () {
		if(shouldAnimate){
			StartCoroutine(startAfterDelay());
		}
		else{
			if(shouldResetOnDisable){
				transform.localPosition = positionTarget;
			}
		}
	}

	void OnDisable () {
		if(shouldResetOnDisable){
			iTween.Stop(gameObject);
			transform.localPosition = positionOrignal;
		}
	}
	
	IEnumerator startAfterDelay()
	{
		yield return new WaitForSeconds(delay);
		iTween.MoveTo(gameObject, iTween.Hash("position", positionTarget, "time", time, "islocal", true, "easetype", easetype));
	}
}
