/*
 * Scrolls a background texture vertically on one of three randomly chosen materials. Each step
 * lowers SPEED by 0.0001 down to -1.15, adds SPEED times deltaTime to the offset, and wraps the
 * offset only when it goes above 1. stopParallax also shrinks SPEED by 1% per step and stops every
 * coroutine four seconds later.
 */
using UnityEngine;
using System.Collections;

public class ParallaxHandler : MonoBehaviour {

	private float yOffset = 0;
	public float SPEED= 0.5f;
	public Material bg1,bg2,bg3;
	private bool isStopping = false;

	// Use this for initialization
	void Start () {
		StartCoroutine(startMovement());
		selectBGRandomly();
	}

	void selectBGRandomly()
	{
			// An integer Range(0,3) returns 0, 1 or 2, so each branch can be picked.
			int mat=UnityEngine.Random.Range(0,3);
		if (mat == 0)
		{
			gameObject.renderer.material=bg3;
		}
		else if(mat==1)
		{
			gameObject.renderer.material=bg2;
		}
		else if(mat==2)
		{
			gameObject.renderer.material=bg1;
		}
	}
	public void stopParallax(){
		isStopping = true;
		Invoke ("stopMovement", 4f);
	}
	public void stopMovement(){
		StopAllCoroutines ();
	}
	IEnumerator startMovement()
	{
		while(true)
		{
			yield return new WaitForEndOfFrame();
			if(isStopping)
			{
				SPEED*=0.99f;
			}
			SPEED-=0.0001f;
			// Starting from 0.5, SPEED reaches the clamp after (0.5+1.15)/0.0001 = 16500 steps.
			if (SPEED <= -1.15f ){
				SPEED = -1.15f;
			}
			
			yOffset += SPEED* Time.deltaTime ;
			if(yOffset>1)
			{
				yOffset -=1f ;
			}
			
			
			gameObject.renderer.material.SetTextureOffset("_MainTex", new Vector2(0, yOffset));
			yield return Constant._sync(this);
		}
	}

	IEnumerator startMaterialHandling()
	{
		while(true)
		{
			float sec=UnityEngine.Random.Range(8,20);
			yield return new WaitForSeconds(sec);
			int mat=UnityEngine.Random.Range(0,3);
			if (mat == 1)
			{
				gameObject.renderer.material=bg3;
			}
			else if(mat==2)
			{
				gameObject.renderer.material=bg3;
			}
			else
			{
				gameObject.renderer.material=bg3;
			}
		}
	}
}
