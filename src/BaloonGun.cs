/*
 * The bubble gun, on the player object. FireBullet spends one of maxBullets and shoots a bubble
 * (BubbleShotBullet) from firePoint, away from the player, at the bubble's speed; the HUD's bullet
 * count follows. A bubble is not pooled: it gives up its body on a hit and goes with its balloon
 * (Ballon destroys it when it pops), so each shot is a new one.
 */
using UnityEngine;

public class BaloonGun : MonoBehaviour {

	public int maxBullets = 5;

	public int counterBullet;

	public BubbleShotBullet bubblePrefab;

	public Transform firePoint;

	public void FireBullet () {
		counterBullet++;
		BubbleShotBullet bubble = (BubbleShotBullet)Instantiate(bubblePrefab, firePoint.position, transform.rotation);
		Vector3 direction = (firePoint.position - transform.position).normalized;
		bubble.rigidbody2D.velocity = new Vector2(direction.x, direction.y) * bubble.speed;

		HUDScript hud = GameObject.FindGameObjectWithTag("HUD").GetComponent<HUDScript>();
		hud.maxBullets = maxBullets;
		hud.counterBullet = counterBullet;
		hud.FireBulletButtonPressed();
	}
}
