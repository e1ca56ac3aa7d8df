/*
 * Holds a projectile's damage, maximum hit count, maximum time and speed. The constructor sets the
 * values, setProperties replaces all four together, and properties expose them read-only.
 */
using UnityEngine;

public class BulletDTO {

	private float damage;
	private int maxBulletHits;
	private int maxTime;
	private float speed;

	public BulletDTO(float pDamage, int pMaxBulletHits, int pMaxTime, float pSpeed){
		damage = pDamage;
		maxBulletHits = pMaxBulletHits;
		maxTime = pMaxTime;
		speed = pSpeed;
	}

	/// <summary>
	/// Overwrites all four values, so one instance can be reused.
	/// </summary>
	public void setProperties (float pDamage, int pMaxBulletHits, int pMaxTime, float pSpeed) {
		damage = pDamage;
		maxBulletHits = pMaxBulletHits;
		maxTime = pMaxTime;
		speed = pSpeed;
	}

	public float Damage{
		get {
			return damage;
		}
	}

	public int MaxBulletHits{
		get {
			return maxBulletHits;
		}
	}

	public int MaxTime{
		get {
			return maxTime;
		}
	}

	public float Speed{
		get {
			return speed;
		}
	}
}
