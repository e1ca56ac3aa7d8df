/*
 * The grenade gun, on the player object; PlayerControlScript fires it for Constant.Guns.ShotGun,
 * HUDScript counts with it for every gun but the pistol. FireBullet spends one of maxBullets and
 * fires a pooled BulletPrefab from firePoint, away from the player, at the bullet's speed; the
 * HUD's bullet count follows. PlayerControlScript fires only while counterBullet < maxBullets,
 * HUDScript puts counterBullet back to 0 on a refill.
 */
using UnityEngine;

public class GrenadeGun : MonoBehaviour {

	public int maxBullets = 5;

	public int counterBullet;

	public Bullet BulletPrefab;

	public Transform firePoint;

	void Start () {
		ObjectPool.CreatePool<Bullet>(BulletPrefab);
	}

	public void FireBullet () {
		counterBullet++;
		Pistol.fire(this, BulletPrefab, firePoint, counterBullet, maxBullets);
	}
}
