/*
 * Breaks a box. playAnimation plays its sound, disables its collider so it cannot be hit again,
 * and starts the blast animation. On the "DisbleRenderOfParent" event the blast is unparented
 * before the box is deactivated, so it keeps playing, and "AnimationEnded" hides it.
 */
using UnityEngine;

public class WoodenBoxScript : MonoBehaviour {
			
	public tk2dSpriteAnimator BlastAnim;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void playAnimation()
	{
		audio.Play();
		collider.enabled = false;
		BlastAnim.gameObject.SetActive(true);
		BlastAnim.PlayFrom(0);
		BlastAnim.AnimationEventTriggered = HandleAnimationEvent;
	}
	
	private void HandleAnimationEvent(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip, int frameNo)
	{
		tk2dSpriteAnimationFrame animationframe = clip.GetFrame(frameNo);
		
		if(animationframe.eventInfo.Equals("DisbleRenderOfParent")){
			
			BlastAnim.gameObject.transform.parent=null;
			gameObject.SetActive(false);
		}
		else if(animationframe.eventInfo.Equals("AnimationEnded")){
			BlastAnim.gameObject.SetActive(false);
		}
		
		
	}
}
