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
		Bullet bullet = ObjectPool.Spawn<Bullet>(BulletPrefab, firePoint.position, transform.rotation);
		bullet.resetBullet();
		Vector3 direction = (firePoint.position - transform.position).normalized;
		bullet.rigidbody2D.velocity = new Vector2(direction.x, direction.y) * bullet.BulletProperties.Speed;

		HUDScript hud = GameObject.FindGameObjectWithTag("HUD").GetComponent<HUDScript>();
		hud.maxBullets = maxBullets;
		hud.counterBullet = counterBullet;
		hud.FireBulletButtonPressed();
	}
}
