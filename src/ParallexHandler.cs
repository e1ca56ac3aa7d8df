/*
 * Scrolls the texture downward at a constant SPEED and wraps the offset back by 1 when it drops
 * below -1. stopParallax only freezes the offset while the coroutine keeps running, and
 * stopMovement ends it.
 */
using UnityEngine;
using System.Collections;

public class ParallexHandler : MonoBehaviour {

	private float yOffset = 0;
	public float SPEED= 0.5f;
	private bool isStopping = false;
	// Use this for initialization
	void Start () {
		startParallex ();
	}

	public void stopParallax(){
		isStopping = true;
	}

	public void startParallex()
	{
		StartCoroutine(startMovement());
	}
	public void stopMovement(){
		StopAllCoroutines ();
	}
	IEnumerator startMovement()
	{
		while(true)
		{
			yield return new WaitForEndOfFrame();
			if(!isStopping)
			{
				yOffset -= SPEED * Time.deltaTime ;
			}
			if(yOffset < -1)
			{
				yOffset += 1f ;
			}

			gameObject.renderer.material.SetTextureOffset("_MainTex", new Vector2(0, yOffset));
			yield return Constant._sync(this);
		}
	}
}
