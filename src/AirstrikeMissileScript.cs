/*
 * A pooled missile that chases a target object with physics impulses. launchMissile stores the
 * target, plays its audio and restarts the followShot coroutine. followShot aims each frame at the
 * target's first child, raised by 0.4 units, and adds an impulse toward it; when the target is
 * gone, the missile deactivates itself. For dummy missiles, Update plays the blast animation once a
 * launch, when currentScale (the distance left to the target as a share of the distance at launch)
 * is at or below 0.046. HandleAnimationEvent then reacts to named frame events, first hiding the
 * missile and later the blast.
 */
using UnityEngine;
using System.Collections;

public class AirstrikeMissileScript : MonoBehaviour 
{

	private const float SPEED_STEP = 3.0f;	
	private const float MAX_SPEED = 6.0f;

	private GameObject TargetEnemy;
	
	private bool isLaunched;
	private float maxDistance;
	private float currentDistance;
	private float currentScale;
	private float lastAngle;
	
	private bool isDummyMissile;
	private bool isBlastPlayed;
	private float speed = 0.0001f;
	private float X_SPEED = 15.0f;
	private float tolerance=180.0f;
	private bool initailOutOfBounds=true;

	public tk2dSpriteAnimator BlastAnim;
	void Start(){
	}
	
	private float ForceApplied = 40.0f;

	public void launchMissile(GameObject target, bool isDummy){
		TargetEnemy = target;
		isDummyMissile = isDummy;
		
		if(gameObject!=null){
			gameObject.audio.Play();
		}
		
		maxDistance = Vector3.Distance(gameObject.transform.position, TargetEnemy.transform.position);
		
		isLaunched = true;
		isBlastPlayed = false;
		// Stopping every coroutine first means a reused pooled missile never keeps an older
		// followShot loop pushing it as well.
		StopAllCoroutines();
		StartCoroutine(followShot());
}
	void Update ()
	{
		if (isLaunched) {
						if (isDummyMissile) {
								currentScale = Vector3.Distance (gameObject.transform.position, TargetEnemy.transform.position) / maxDistance;
								if (currentScale <= 0.046 && !isBlastPlayed) {
										if (audio != null) {
												audio.Play ();
										}
										isBlastPlayed = true;
										BlastAnim.gameObject.SetActive (true);
										BlastAnim.PlayFrom (0);
										// Assigning the handler, rather than adding one, replaces
										// any handler set earlier on BlastAnim.
										BlastAnim.AnimationEventTriggered = HandleAnimationEvent;
								}
						}
		}
		
	}
	
	
	private void HandleAnimationEvent(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip, int frameNo)
	{ 
		tk2dSpriteAnimationFrame frameInfo = clip.GetFrame(frameNo);
		
		if(frameInfo.eventInfo.Equals("DisbleRenderOfParent"))
		{
			print("game object false");
			// Unparenting the blast before the missile is deactivated keeps the blast active, so
			// its animation can run on to the "AnimationEnded" frame.
			BlastAnim.gameObject.transform.parent=null;
			gameObject.SetActive(false);
		}
		else if(frameInfo.eventInfo.Equals("AnimationEnded"))
		{
			BlastAnim.gameObject.SetActive(false);
			print("in end");
		}
	}
	IEnumerator followShot()
	{
			while(true)
			{
				yield return new WaitForEndOfFrame();
				initailOutOfBounds=false;
				
				// Unity's overloaded == also treats a destroyed target as null, so a killed target
				// ends the chase.
				if(TargetEnemy == null)
				{
					 
					gameObject.SetActive(false);
					StopAllCoroutines();
					yield break;
				}
		
			
				// GetChild(0) needs the target to have at least one child; otherwise it throws.
				Vector3 endPos = new Vector3(TargetEnemy.transform.GetChild(0).position.x, TargetEnemy.transform.GetChild(0).position.y + 0.4f, TargetEnemy.transform.GetChild(0).position.z);
				Vector3 distVect = (endPos - transform.position).normalized;
				
				

				Vector2 shotVect = new Vector2(distVect.x, distVect.y);
				
				
					// Impulses add up. Each pass pushes ForceApplied (40) along a unit direction,
					// so a body of mass 1 gains 40 units of speed per pass unless drag or
					// collisions slow it.
					rigidbody2D.AddForce (shotVect * ForceApplied , ForceMode2D.Impulse);

		yield return Constant._sync(this);
		}

	}


}
