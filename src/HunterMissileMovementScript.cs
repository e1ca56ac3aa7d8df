/*
 * Steers a homing missile toward an object tagged "enemy". Start records the starting distance and
 * uses iTween to rotate toward the target, taking a time chosen by setTime. iTween's completion
 * callback then invokes startTrackShot, which snaps the heading, hides the signal animation and
 * starts the followShot coroutine. Each loop of followShot speeds up along local X, retargets if
 * the enemy went inactive, and turns toward it at a capped rate. Update separately scales the
 * sprite by flight progress, and the missile deactivates itself once no enemy can be found.
 */
using System.Collections;
using UnityEngine;

public class HunterMissileMovementScript : MonoBehaviour {

	[SerializeField]
	private tk2dSpriteAnimator SignalAnimator;
	GameObject TargetPlane;
	/// <summary>
	/// Forward step per loop in followShot, growing by SPEED_STEP per second up to MAX_SPEED.
	/// </summary>
	float speed = 0.0001f;
	private float X_SPEED = 15f;
	private float Y_SPEED = 10f;
	private float lastAngle = 0;
	/// <summary>
	/// Maximum turn rate, in degrees per second, given to MoveTowardsAngle.
	/// </summary>
	private float tolerance = 180;
	private bool initailOutOfBounds = true;
	private float startDelay;
	private float distanceDivider = 1;
	private const float BASE_SCALE = 0.5f;
	private const float SPEED_STEP = 6;
	private const float MAX_SPEED = 10;

	private float maxDistance;
	private float startingDistance;
	private float currentDistance;
	private float currentScale;
	private float coveredDistance;
	private bool hasShotStarted;

	// Use this for initialization
	void Start () {
		TargetPlane = GameObject.FindGameObjectWithTag("enemy");
		if(TargetPlane != null)
		{
			// maxDistance starts at the initial distance and Update only ever raises it.
			startingDistance = maxDistance = Vector3.Distance(gameObject.transform.position,TargetPlane.transform.position);
			// With no enemy at start nothing is launched, and Update deactivates the object on its
			// first frame.
			startFollowShot(speed);
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(TargetPlane == null)
		{
			gameObject.SetActive(false);
			StopAllCoroutines();
			return;
		}
		
		currentDistance = Vector3.Distance(gameObject.transform.position,TargetPlane.transform.position);
		maxDistance = currentDistance >= maxDistance ? currentDistance: maxDistance;
		coveredDistance = maxDistance - currentDistance;

		// Scale factor rises from 0 to 1 over the first half of the largest distance seen, then
		// falls back to 0; e.g. maxDistance 10, current 7 gives covered 3 and scale 0.6, while
		// current 2 gives covered 8 and scale 1 - 3/5 = 0.4.
		if(coveredDistance > maxDistance / 2)
		{
			currentScale = 1f - (coveredDistance - maxDistance / 2) / (maxDistance / 2);
		}
		else
		{
			currentScale = coveredDistance / (maxDistance / 2);
		}

		// Final scale is 0.5 + 0.5 × factor, so it stays between 0.5 and 1 while the factor is in
		// 0..1.
		transform.localScale = new Vector3(BASE_SCALE + currentScale * BASE_SCALE, BASE_SCALE + currentScale * BASE_SCALE, 1);
	}
	
	public void startFollowShot(float speed){
		letsRotate();
	}

	public void startTrackShot()
	{
		calculateProjectile();
		hasShotStarted = true;
		SignalAnimator.gameObject.SetActive(false);
		StartCoroutine(followShot());

	}

	IEnumerator followShot() 
	{	
		while(true)
		{				
			initailOutOfBounds = false;
			
			// FindGameObjectWithTag returns only active objects, so a null result here means no
			// active enemy remains.
			if(!TargetPlane.activeSelf)
			{
				TargetPlane = GameObject.FindGameObjectWithTag("enemy");
			}

			yield return new WaitForEndOfFrame();

			if(TargetPlane == null)
			{
				gameObject.SetActive(false);
				StopAllCoroutines();
				yield break;
			}

			// At 60 fps each loop adds about 0.1, so speed reaches 10 after roughly 1.7 s;
			// Translate is not scaled by deltaTime, so each loop moves exactly speed units.
			speed += SPEED_STEP * Time.deltaTime;
			speed = speed > MAX_SPEED ? MAX_SPEED : speed ;

			gameObject.transform.Translate(new Vector3(speed,0,0));
			
			float pAngle = UtilMethods.getAngle(TargetPlane.transform.position,transform.position);
			float rotationAngle = Mathf.Rad2Deg * pAngle;

			// MoveTowardsAngle handles wraparound and turns at most tolerance × deltaTime, e.g.
			// 180 × 0.0167 ≈ 3 degrees per frame at 60 fps.
			float angle = Mathf.MoveTowardsAngle(lastAngle,rotationAngle,tolerance * Time.deltaTime);
			transform.localRotation =  Quaternion.Euler(0, 0, angle);
			lastAngle = angle;
			yield return Constant._sync(this);
		}
	}

	void calculateProjectile()
	{
		float pAngle = UtilMethods.getAngle(TargetPlane.transform.position,transform.position);
		float rotationAngle = Mathf.Rad2Deg * pAngle;
		transform.localRotation =  Quaternion.Euler(0, 0, rotationAngle); 
		// Seeds lastAngle so followShot turns from the snapped heading rather than from 0.
		lastAngle = rotationAngle;
	}

	void bulletRotation()
	{
		// Bullet rotation to direction fo motion
		Vector3 bulletMovemntDir = gameObject.rigidbody.velocity;
		float angleDir = Mathf.Atan2(bulletMovemntDir.y, bulletMovemntDir.x) * Mathf.Rad2Deg;
		transform.localRotation =  Quaternion.Euler(0, 0, angleDir); 
	}

	void letsRotate()
	{

		float pAngle = UtilMethods.getAngle(TargetPlane.transform.position,transform.position);
		float rotationAngle = Mathf.Rad2Deg * pAngle;
		
		Vector3 rotation = new Vector3(0,0,rotationAngle);
		
		float startTime = setTime(rotationAngle)/1F;

		if(gameObject != null)
		{
			Hashtable optionHash = new Hashtable();
			optionHash.Add("rotation",rotation);
			optionHash.Add("time",startTime);
			// When the rotation ends, iTween calls onDoorOpenCloseComplete on this object; that is
			// the only route here to startTrackShot.
			optionHash.Add("oncompletetarget",gameObject);
			optionHash.Add("oncomplete","onDoorOpenCloseComplete");
			iTween.RotateTo(gameObject,optionHash);
		}

	}

	/// <summary>
	/// Picks a duration from the angle's magnitude in 45-degree bands, 0.4 s per band; e.g. -100
	/// has magnitude 100, which falls in [90,135) and gives 1.2 s, while 360 or more falls through
	/// to 1 s.
	/// </summary>
	public float setTime(float pAngle)
	{
		if(Mathf.Abs(pAngle) < 45)
		{
			return(0.4F);
		}
		else if(Mathf.Abs(pAngle) < 90)
		{
			return(0.8F);
		}
		else if(Mathf.Abs(pAngle) < 135)
		{
			return(1.2F);
		}
		else if(Mathf.Abs(pAngle) < 180)
		{
			return(1.6F);
		}
		else if(Mathf.Abs(pAngle) < 225)
		{
			return(2F);
		}
		else if(Mathf.Abs(pAngle) < 270)
		{
			return(2.4F);
		}
		else if(Mathf.Abs(pAngle) < 315)
		{
			return(2.8F);
		}
		else if(Mathf.Abs(pAngle) < 360)
		{
			return(3.2F);
		}
		return(1F);
	}

	void onDoorOpenCloseComplete()
	{
		Invoke("startTrackShot",startDelay);
	}

}
