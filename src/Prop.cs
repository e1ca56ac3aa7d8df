/*
 * Falling enemy: Start gives it one of four colour sprites at random, and Update moves it down,
 * fires when enabled, flashes on hits and removes it below MaxY. updateHealth counts damage down
 * to a blast that leaves a HealthDrop behind.
 */
using UnityEngine;
using System.Collections;

public class Prop : MonoBehaviour
{
	public float speed;
	public float MaxY;
	public int EnemyHealth;
	public FireEnemy fire;
	public HealthDrop healthDrop;
	public GameObject crash;
	bool isFiringEnable;
	int index = 0;
	bool isFireEffect;
	int firHitIndex = 0;
	public Color HitEffectColor;

	void Start ()
	{
		// Random.Range with int bounds excludes the upper one, so colorIndex runs from 0 to 3 and
		// one branch always matches.
		int colorIndex = Random.Range (0, 4);
		if (colorIndex == 0) {
			transform.GetComponent<tk2dSprite> ().SetSprite ("green");
		} else if (colorIndex == 1) {
			transform.GetComponent<tk2dSprite> ().SetSprite ("purple");
		} else if (colorIndex == 2) {
			transform.GetComponent<tk2dSprite> ().SetSprite ("orange");
		} else if (colorIndex == 3) {
			transform.GetComponent<tk2dSprite> ().SetSprite ("white");
		}
	}
	
	void Update ()
	{
		if (Constant.isGamePaused) {
			transform.Translate (Vector3.down * Time.deltaTime * 0);
		} else {
			if (isFiringEnable) {
				index++;
				// Fires a pair on every 45th unpaused frame while firing is on, 30 units to either
				// side and 30 below.
				if (index % 45 == 0) {
					spawnFire (transform.position, 30);
					spawnFire (transform.position, -30);
				}
			}
			transform.Translate (Vector3.down * Time.deltaTime * speed);
			if (isFireEffect) {
				fireHitEffect ();
			}
			if (transform.position.y < MaxY) {
				Destroy (gameObject);
			}
		}
	}

	private void fireHitEffect ()
	{
		this.gameObject.GetComponent<tk2dSprite> ().color = HitEffectColor;

		firHitIndex++;
		if (firHitIndex % 1 == 0) {
			isFireEffect = false;
			firHitIndex = 0;
			this.gameObject.GetComponent<tk2dSprite> ().color = Color.white;
		}
	}
	
	public void updateHealth(int delta)
	{
		isFireEffect = true;
		EnemyHealth = EnemyHealth - delta;
		Debug.LogError (EnemyHealth);
		if (EnemyHealth <= 0) {
			BlastAnim();
		}
	}
	
	private void BlastAnim() {
		StartCoroutine(playBlastAnimation());
	}

	IEnumerator playBlastAnimation() {
		isFireEffect = false;
		isFiringEnable = false;
		// The collider goes off before the animation so the dying enemy takes no more hits.
		this.gameObject.transform.collider.enabled = false;
		GetComponentInChildren<tk2dSpriteAnimator>().Play();
		crash.gameObject.SetActive(true);
		yield return new WaitForSeconds(0.0f);
		// The drop spawns at the enemy's position before the enemy is destroyed.
		spawnHealthDrop();
		Destroy(this.gameObject);

	}

	public void setSpeed(int score){
		// Speed grows by twice the score: speed 200 with a score of 10 becomes 220.
		speed = speed + (score * 2);
	}
	
	void OnTriggerEnter (Collider collider)
	{
	}
	
	

	public void spawnFire(Vector3 pos, float XDelta)
	{
		FireEnemy spawnedFire = (FireEnemy)Instantiate(fire);
		spawnedFire.transform.position = new Vector3(pos.x + XDelta, pos.y - 30, pos.z + 1);
	}

	public void spawnHealthDrop ()
	{
		HealthDrop spawnedHealthDrop = (HealthDrop)Instantiate (healthDrop);
		spawnedHealthDrop.transform.position = transform.position;
	}
}
