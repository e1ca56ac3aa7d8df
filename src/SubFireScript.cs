/*
 * Fires pooled bullets from the first child transform, pushing each with an impulse along the
 * direction from this object's position to that child. Fire launches one bullet; ShotGunFire also
 * plays a smoke animation and a sound, updates the multi-kill counters and launches three bullets
 * in a spread.
 */
using UnityEngine;


public class SubFireScript : MonoBehaviour {
	[SerializeField]
	private Bullet BulletPrefab;
	
	
	public float bulletSpeed = 800.0f;
	[SerializeField]
	private GameObject SmokeAnimator;
	
	private GameObject train;
	private GameObject tyre1;
	private GameObject tyre2;
	private GameObject tyre3;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	/// <summary>
	/// Fire a bullet
	/// </summary>
	public void Fire()
	{	
		
		Vector3 position = gameObject.transform.GetChild (0).position;
		Bullet b  = ObjectPool.Spawn<Bullet>(BulletPrefab , position , transform.rotation );
		
		(b.gameObject.GetComponent<tk2dSprite> ()).spriteId=16;
		
		
		b.resetBullet ();
		
		Vector3    posToFire   ;
		Vector3  direction ;
		Vector3   appliedDirection ;
		posToFire = position;
		direction = (posToFire - transform.position).normalized;
		// Z is dropped so the push stays in the 2D plane; a muzzle one unit to the right gives
		// direction (1,0,0) and an impulse of (800,0,0) at the default speed.
		appliedDirection = new Vector3 (direction.x, direction.y, 0.0f);
		b.gameObject.rigidbody.AddForce(appliedDirection*bulletSpeed , ForceMode.Impulse );
		
		
	}
	
	public void ShotGunFire()
	{	
		
		SmokeAnimator.SetActive (true);
		SmokeAnimator.animation.Play ();
		// When the kill count for one bullet is above 1 it becomes one multi-kill and is reset; a
		// count of 0 or 1 is left unchanged.
		if (Constant.enemyKilledCountInOneBullet > 1) {
			Constant.enemyKilledCountInOneBullet = 0;
			Constant.multiKillsCount++;
		}
		Vector3 position = gameObject.transform.GetChild (0).position;
		
		Bullet b1  = ObjectPool.Spawn<Bullet>(BulletPrefab , position , transform.rotation );
		Bullet b2  = ObjectPool.Spawn<Bullet>(BulletPrefab , position , transform.rotation );
		Bullet b3  = ObjectPool.Spawn<Bullet>(BulletPrefab , position , transform.rotation );
		
		(b1.gameObject.GetComponent<tk2dSprite> ()).spriteId=16;
		b1.resetBullet ();
		
		(b2.gameObject.GetComponent<tk2dSprite> ()).spriteId=16;
		b2.resetBullet ();
		
		(b3.gameObject.GetComponent<tk2dSprite> ()).spriteId=16;
		b3.resetBullet ();
		
		Vector3    posToFire   ;
		Vector3  direction1 ;
		Vector3   appliedDirection1 ;
		posToFire = position;
		direction1 = (posToFire - transform.position).normalized;
		appliedDirection1 = new Vector3 (direction1.x, direction1.y, 0.0f);
		
		
		Vector3  direction2 ;
		Vector3   appliedDirection2 ;
		direction2 = (posToFire - transform.position).normalized;
		// The 10 is added after normalising, so the side bullets go far steeper than the centre
		// one; a centre direction of (1,0) gives (1,-10) and (1,10), each about ten times the
		// impulse.
		appliedDirection2 = new Vector3 (direction2.x, direction2.y-10, 0.0f);
		
		
		
		Vector3  direction3 ;
		Vector3   appliedDirection3 ;
		direction3 = (posToFire - transform.position).normalized;
		appliedDirection3 = new Vector3 (direction3.x, direction3.y+10, 0.0f);
		
		
		
		b1.gameObject.rigidbody.AddForce(appliedDirection1*bulletSpeed , ForceMode.Impulse );
		b2.gameObject.rigidbody.AddForce(appliedDirection2*bulletSpeed , ForceMode.Impulse );
		b3.gameObject.rigidbody.AddForce(appliedDirection3*bulletSpeed , ForceMode.Impulse );
		
		GameObject.Find("topCenter").audio.Play ();
		
	}
}
