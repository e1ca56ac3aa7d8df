/*
 * Player projectile: on start it reads the selected car's main weapon upgrade level to set its
 * damage and tint, then moves up each unpaused frame and removes itself once past y 350 or after
 * hitting an enemy that carries CarBO, which it damages.
 */
using UnityEngine;

public class Fire : MonoBehaviour
{
	private int mainweaponUpgradeLevel;
	
	public float speed = 800;

	private float MaxY = 350;
	private int damageToCar;
	void Start ()
	{
		// The same level indexes both the damage table and the colour table, so each table needs
		// an entry for every upgrade level.
		mainweaponUpgradeLevel=PreferenceManager.getUpgradeLevel(Constant.selectedCarType,Constant.UpgradesType.MAINWEAPONS);
		damageToCar=CarUpgradesConstants.fireAttackValue[mainweaponUpgradeLevel];		
		transform.GetComponent<tk2dSprite>().color=CarUpgradesConstants.fireColorValue[mainweaponUpgradeLevel]; 
	}

	void Update ()
	{
		if (Constant.isGamePaused) {
			transform.Translate (Vector3.up * Time.deltaTime * 0);
		} else {
			transform.Translate (Vector3.up * Time.deltaTime * speed);
			if (transform.position.y > MaxY) {
				Destroy (gameObject.GetComponent<iTween> ());
				Destroy (gameObject);
			}
		}
	}

	void startFiring ()
	{
	}

	void flip ()
	{
		Destroy (gameObject.GetComponent<iTween> ());
		Destroy (gameObject);
	}

	void OnTriggerEnter (Collider collider)
	{
		if (collider.gameObject.tag.Equals ("enemy")) {
			CarBO prop = collider.gameObject.GetComponent<CarBO> ();
			if (prop != null) {
				prop.updateHealth (damageToCar);
				Destroy (gameObject.GetComponent<iTween> ());
				Destroy (gameObject);
			}
		}
	}
}
