/*
 * The knife gun, on the player object. FireBullet spends one of maxShots and throws a pooled
 * BulletPrefab (the knife) from firePoint, away from the player, at the bullet's speed; the HUD's
 * count follows. PlayerControlScript throws only while shotCounter < maxShots.
 */
using UnityEngine;

public class KnifeGun : MonoBehaviour {

	public int maxShots = 5;

	public int shotCounter;

	public Bullet BulletPrefab;

	public Transform firePoint;

	void Start () {
		ObjectPool.CreatePool<Bullet>(BulletPrefab);
	}

	public void FireBullet () {
		shotCounter++;
		Pistol.fire(this, BulletPrefab, firePoint, shotCounter, maxShots);
	}
}
