/*
 * The pistol, on the player object. FireBullet spends one of maxBullets and fires a pooled
 * BulletPrefab from firePoint, away from the player, at the bullet's speed; the HUD's bullet
 * count follows. PlayerControlScript fires only while counterBullet < maxBullets, HUDScript puts
 * counterBullet back to 0 on a refill.
 */
using UnityEngine;

public class Pistol : MonoBehaviour {

	public int maxBullets = 5;

	public int counterBullet;

	public Bullet BulletPrefab;

	public Transform firePoint;

	void Start () {
		ObjectPool.CreatePool<Bullet>(BulletPrefab);
	}

	public void FireBullet () {
		counterBullet++;
		fire(this, BulletPrefab, firePoint, counterBullet, maxBullets);
	}

	// The shot of every gun on the player: a pooled bullet from firePoint, away from the gun's
	// holder, at the bullet's speed; then the HUD's count of the gun's shots.
	public static void fire (Component gun, Bullet bulletPrefab, Transform firePoint, int counter, int max) {
		Bullet bullet = ObjectPool.Spawn<Bullet>(bulletPrefab, firePoint.position, gun.transform.rotation);
		bullet.resetBullet();
		Vector3 direction = (firePoint.position - gun.transform.position).normalized;
		bullet.rigidbody2D.velocity = new Vector2(direction.x, direction.y) * bullet.BulletProperties.Speed;

		HUDScript hud = GameObject.FindGameObjectWithTag("HUD").GetComponent<HUDScript>();
		hud.maxBullets = max;
		hud.counterBullet = counter;
		hud.FireBulletButtonPressed();
	}
}
