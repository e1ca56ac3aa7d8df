/*
 * Drives the player's car during play: Start reads upgrade levels to set health, rates of fire,
 * gun sprites and the equipped car model, then schedules repeating fire calls that spawn pooled
 * Fire bolts only while isFireEnable is set. setFireEnable and setFireDisable toggle that flag,
 * slide the car and step the two-part tutorial. Damage flows through updatePlayerHealth into the
 * HUD, and zero health leads to a blast and then the result panel.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GamePlayer : MonoBehaviour
{
	public Fire fire;
	public GameObject tutorialPanel;
	public GameObject playerPosition;
	public SpawnManager spawnFire;
	public bool isFireEnable = false;
	public GameObject overlayImg;
	public GameObject playerCar;
	private bool isEnemyFireHit = false;
	int firHitIndex = 0;
	public Constant.GunsForCars gunType;
	public float totalHealth = 100;
	public float maxHealth;
	public bool isGameStart;
	public HUD hud;
	int index = 0;
	private bool isStartedFiring = false;
	public GameObject blast;
	public BoxCollider btnsCollider;
	public Color[] HitColorShade;
	public GameObject TutorialPanel;
	/// <summary>
	/// Placeholder interval; Start replaces it from the turret upgrade table before InvokeRepeating
	/// reads it.
	/// </summary>
	float timeToSpawnFire = 0.22f;
	private bool isSideWeaponEnable;
	private float timeToSpawnSideWeaponsFire=0.22f;
	private int mainweaponUpgradeLevel;
	private int armorUpgradeLevel;
	private int sideWeaponsUpgradeLevel;
	private int turretsUpgradeLevel;
	private Constant.Cars selectedCarTypes;
	void Start ()
	{
		int upgradeLevel= PreferenceManager.getUpgradeLevel (Constant.selectedCarType, Constant.UpgradesType.TURRETS);
		if(Constant.selectedCarType.Equals(Constant.Cars.MagnetCar)){
			isSideWeaponEnable=true;
		}
		
		// Base health must be set before getUpgradesLevel, which adds armour on top and copies the
		// sum into maxHealth.
		setCarHealthsBasedOnCarTypes ();
		timeToSpawnFire= CarUpgradesConstants.turretsRateOfFire[upgradeLevel];
		upgradeLevel= PreferenceManager.getUpgradeLevel (Constant.selectedCarType, Constant.UpgradesType.SIDEWEAPONS);
		timeToSpawnSideWeaponsFire= CarUpgradesConstants.sideWeaponRateOfFire[upgradeLevel];
		// The pool has to exist before the first StartFiring call, which InvokeRepeating makes
		// with no delay.
		ObjectPool.CreatePool<Fire> (fire);
		getUpgradesLevel ();
		
		//Show Fire Car
		setPlayerCar ();

		// This function uses current settings and update the top bar's values
		GameObject.Find ("TopBar").GetComponent<TopBarScript> ().setTextValue ();

		isSideWeaponEnable = isSideWeaponsEnable ();

		// Once tutorial step 2 is done the button collider is turned off; otherwise it stays on
		// for the tutorial.
		if (PreferenceManager.getHasTutorialPlayed (PreferenceManager.TUTORIAL_STEP2)) {
			btnsCollider.enabled = false;
		} else {
			btnsCollider.enabled = true;
		}

		if (PreferenceManager.getHasTutorialPlayed (PreferenceManager.TUTORIAL_STEP1)) {
			Constant.isGameStarted = true;		
		}
		InvokeRepeating ("StartFiring", 0, timeToSpawnFire);
		if (isSideWeaponEnable) {
			InvokeRepeating ("StartSideWeaponsFiring", 0, timeToSpawnSideWeaponsFire); 
		}
	}
	
	/// <summary>
	/// Sets base health by car type, from 100 for SimpleCar up to 180 for BlastCar in steps of 20;
	/// any other type keeps the current value.
	/// </summary>
	void setCarHealthsBasedOnCarTypes ()
	{
		selectedCarTypes=Constant.selectedCarType;
		if (selectedCarTypes.Equals (Constant.Cars.SimpleCar)) {
			totalHealth = 100;
		} else if (selectedCarTypes.Equals (Constant.Cars.MagnetCar)) {
			totalHealth = 120;
		} else if (selectedCarTypes.Equals (Constant.Cars.MissileCar)) {
			totalHealth = 140;
		} else if (selectedCarTypes.Equals (Constant.Cars.LaserCar)) {
			totalHealth = 160;
		} else if (selectedCarTypes.Equals (Constant.Cars.BlastCar)) {
			totalHealth = 180;
		}
		
	}
	
	private void getUpgradesLevel ()
	{
		armorUpgradeLevel = PreferenceManager.getUpgradeLevel (Constant.selectedCarType, Constant.UpgradesType.ARMOR);
		sideWeaponsUpgradeLevel = PreferenceManager.getUpgradeLevel (Constant.selectedCarType, Constant.UpgradesType.SIDEWEAPONS);
		turretsUpgradeLevel = PreferenceManager.getUpgradeLevel (Constant.selectedCarType, Constant.UpgradesType.TURRETS);
		// Turrets are checked after side weapons, so with both upgraded gunType ends as
		// SideGunWithLaser.
		if (sideWeaponsUpgradeLevel > 0) {
			gunType = Constant.GunsForCars.SideGun;
		}

		if (turretsUpgradeLevel > 0) {
			gunType = Constant.GunsForCars.SideGunWithLaser;
		}

		// Example: a MissileCar starts at 140, so if the armour table gave 20 for its level,
		// health and maxHealth would both become 160.
		if (armorUpgradeLevel <= CarUpgradesConstants.upgradelevels) {
			setPlayerHealth (CarUpgradesConstants.armorValue [armorUpgradeLevel]);
		}

		setGunSprite();
	}

	private void setPlayerCar ()
	{
		 string carNameString = PreferenceManager.getEquippedCarItem (Constant.selectedCarType);
		// Stored names can carry Unity's (Clone) suffix, and removing it gives the name
		// Resources.Load needs; an empty name leaves the current car in place.
		carNameString=carNameString.Replace("(Clone)","");
		if (!carNameString.Equals (string.Empty)) {
			// Removes every object tagged PaintShopCar before the new model is created.
			destroyCarObeject ();
			
			GameObject playerCarObject = (GameObject)Instantiate (Resources.Load (carNameString));
			playerCarObject.transform.parent = this.playerCar.transform;

			playerCarObject.transform.GetChild (0).transform.localPosition =
				new Vector3 (
					playerCarObject.transform.GetChild (0).transform.localPosition.x,
					playerCarObject.transform.GetChild (0).transform.localPosition.y, 0);

			// The new car copies the local position and scale of the playerPosition marker.
			playerCarObject.transform.localPosition = playerPosition.transform.localPosition;
			
			playerCarObject.transform.localScale = playerPosition.transform.localScale;
			
		} 
		
		
		
	}
	
	public void devicePauseButtonPressed ()
	{
		GameObject.Find ("GameState").GetComponent<GameState> ().onBackPressed ();
	}

	/// <summary>
	/// Same placement as setPlayerCar, but with a fixed prefab per car type; if no type matches,
	/// the empty new GameObject is what gets parented.
	/// </summary>
	private void showCarImage ()
	{
		
		GameObject playerCarObject = new GameObject ();
		
		
		if (Constant.selectedCarType.Equals (Constant.Cars.SimpleCar)) {
			
			
			destroyCarObeject ();
			playerCarObject = (GameObject)Instantiate (Resources.Load (CarUpgradesConstants.redCarPrefabs [0]));
			
		}
		
		if (Constant.selectedCarType.Equals (Constant.Cars.MagnetCar)) {
			
			destroyCarObeject ();
			playerCarObject = (GameObject)Instantiate (Resources.Load (CarUpgradesConstants.OrangeCarPrefabs [2]));
			
		}
		
		
		if (Constant.selectedCarType.Equals (Constant.Cars.MissileCar)) {
			
			destroyCarObeject ();
			playerCarObject = (GameObject)Instantiate (Resources.Load (CarUpgradesConstants.GreenCarPrefabs [4]));
			
		}
		
		if (Constant.selectedCarType.Equals (Constant.Cars.LaserCar)) {
			
			destroyCarObeject ();
			playerCarObject =
				(GameObject)Instantiate (Resources.Load (CarUpgradesConstants.PurpleCarPrefabs [1]));
			
		}
		
		
		if (Constant.selectedCarType.Equals (Constant.Cars.BlastCar)) {
			
			destroyCarObeject ();
			
			playerCarObject = (GameObject)Instantiate (Resources.Load (CarUpgradesConstants.WhiteCarPrefabs [1]));
			
		}
		
		playerCarObject.transform.parent = this.playerCar.transform;
		
		playerCarObject.transform.GetChild (0).transform.localPosition =
			new Vector3 (playerCarObject.transform.GetChild (0).transform.localPosition.x,
			            playerCarObject.transform.GetChild (0).transform.localPosition.y, 0);
		
		playerCarObject.transform.localPosition = playerPosition.transform.localPosition;
		
		playerCarObject.transform.localScale = playerPosition.transform.localScale;
		
		
	}
	
	void  destroyCarObeject ()
	{
		foreach (GameObject g in GameObject.FindGameObjectsWithTag("PaintShopCar")) {
			Destroy (g);
		}
	}

	IEnumerator showTutorial ()
	{
		// Waits two physics steps before checking whether tutorial step 1 still needs showing.
		yield return new WaitForFixedUpdate ();
		yield return new WaitForFixedUpdate ();
		if (!PreferenceManager.getHasTutorialPlayed (PreferenceManager.TUTORIAL_STEP1)) {
			TutorialPanel.SetActive (true);
		}
	}

	void setGunSprite ()
	{
		GameObject.FindGameObjectWithTag("GunSprite").GetComponent<tk2dSprite>().SetSprite(9);
		// GunSide appears with any side-weapon or turret upgrade, and its first two children also
		// appear with a turret upgrade or on LaserCar.
		if(sideWeaponsUpgradeLevel>0 || turretsUpgradeLevel>0){
		playerCar.transform.FindChild ("GunSide").gameObject.SetActive (true);
		if(turretsUpgradeLevel>0 || selectedCarTypes.Equals(Constant.Cars.LaserCar))	{
			playerCar.transform.FindChild ("GunSide").transform.GetChild(0).gameObject.SetActive (true);
			playerCar.transform.FindChild ("GunSide").transform.GetChild(1).gameObject.SetActive (true);
	}
		}
	}

	void Update ()
	{

	}
	
	bool isSideWeaponsEnable ()
	{
		if (sideWeaponsUpgradeLevel > 0 ||turretsUpgradeLevel>0) {
			isSideWeaponEnable = true;
			return true;
		} else {
			isSideWeaponEnable = true;
			return false;
		}
	}


	void StartSideWeaponsFiring ()
	{
		// Fires one bolt 38 units to each side of the car, and only while firing is enabled.
		if (isFireEnable) {
			spawnFires (transform.position, 38);
			spawnFires (transform.position, -38);
		}
	}

	void StartFiring ()
	{
		// Once tutorial step 1 is recorded, each tick also marks the game as started.
		if (PreferenceManager.getHasTutorialPlayed (PreferenceManager.TUTORIAL_STEP1)) {
			Constant.isGameStarted = true;		
		}
		if (isFireEnable) {
			// Double fire puts bolts at +12 and -18 on x; single fire puts one bolt at -3.
			if (Constant.isDoubleFireSelected) {
				spawnFires (transform.position, 12);
				spawnFires (transform.position, -18);
			} else {
				spawnFires (transform.position, -3);
			}
		}
	}


	public void spawnFires (Vector3 pos, float XDelta)
	{
		// Takes a bolt from the pool and places it 30 units above pos and 2 units lower in z,
		// shifted on x by XDelta.
		Fire spawnedFire = ObjectPool.Spawn<Fire>(fire);
		spawnedFire.transform.position = new Vector3 (pos.x + XDelta, pos.y + 30, pos.z - 2);
	}
	
	
	
	

	/// <summary>
	/// Hides the Step0 panel, shows the first child for a second, then swaps it for Step1 and
	/// records step 1 as played, about two seconds in total.
	/// </summary>
	IEnumerator TutorialHandling ()
	{
		GameObject tutorialHandler = GameObject.FindGameObjectWithTag ("TurorialGamePlay").gameObject;
		yield return new WaitForSeconds (1);
		tutorialHandler.transform.FindChild ("TutorialPanelStep0").gameObject.SetActive(false);
		tutorialHandler.transform.GetChild (0).gameObject.SetActive (true);
		yield return new WaitForSeconds (1);
		tutorialHandler.transform.FindChild ("TutorialPanelStep1").gameObject.SetActive (true);
		tutorialHandler.transform.GetChild (0).gameObject.SetActive (false);
		PreferenceManager.setTutorialPlayed (PreferenceManager.TUTORIAL_STEP1);
	}

	IEnumerator TutorialHandlingStep2 ()
	{
		GameObject tutorialHandler = GameObject.FindGameObjectWithTag ("TurorialGamePlay").gameObject;
		// Step 2 is recorded before the waits, so stopping the coroutine early still counts it as
		// played.
		PreferenceManager.setTutorialPlayed (PreferenceManager.TUTORIAL_STEP2);
		yield return new WaitForSeconds (1);
		tutorialHandler.transform.FindChild ("TutorialPanelStep1").gameObject.SetActive (false);
		tutorialHandler.transform.GetChild (0).gameObject.SetActive (true);
		yield return new WaitForSeconds (1);
		tutorialHandler.transform.GetChild (0).gameObject.SetActive (false);
		btnsCollider.enabled = false;
	}

	public void setFireEnable ()
	{
		isFireEnable = true;
		// isStartedFiring makes the slide and tutorial checks run once per press until
		// setFireDisable clears it.
		if (!isStartedFiring) {
			// Slides the car to local y 20 over half a second; setFireDisable slides it back to 0.
			iTween.MoveTo (this.gameObject, iTween.Hash ("y", 20, "time", 0.5,
			                                       "easetype", iTween.EaseType.linear, "looptype", 
			                                       iTween.LoopType.none,
			                                       "islocal", true));
			isStartedFiring = true;
			if (!PreferenceManager.getHasTutorialPlayed (PreferenceManager.TUTORIAL_STEP1)) {
				StartCoroutine (TutorialHandling ());
			}
			// Step 1 is recorded only about two seconds into its coroutine, so this branch cannot
			// run in the same call that starts step 1.
			if (!PreferenceManager.getHasTutorialPlayed (PreferenceManager.TUTORIAL_STEP2) && PreferenceManager.getHasTutorialPlayed (PreferenceManager.TUTORIAL_STEP1)) {
				StartCoroutine (TutorialHandlingStep2 ());
			}

		}

	}

	public void setFireDisable ()
	{
		isFireEnable = false;
		iTween.MoveTo (this.gameObject, iTween.Hash ("y", 0f, "time", 0.5,
		                                         "easetype", iTween.EaseType.linear, "looptype", 
		                                         iTween.LoopType.none,
		                                         "islocal", true));
		isStartedFiring = false;
	}

	/// <summary>
	/// Adds health and resets maxHealth to the new total, so it raises the cap as well as the
	/// current value.
	/// </summary>
	public void setPlayerHealth (int health)
	{
		totalHealth += health;
		this.maxHealth = totalHealth;
		updateHealthBar ();
	}

	public void updatePlayerHealthFromPowerUp (float delta)
	{
		// Clamps to maxHealth: 90 health with a max of 100 and a delta of 20 ends at 100.
		if (totalHealth + delta <= maxHealth) {
			totalHealth += delta;
		} else {
			totalHealth = maxHealth;
		}
		updateHealthBar ();
	}

	public void updatePlayerHealth (float delta)
	{
		// A positive delta is damage: 10 health with a delta of 15 ends at -5, which flags the
		// level as failed and starts the death sequence.
		if (totalHealth - delta <= 0) {
			Constant.isLevelFailedShown = true;

		}
		totalHealth -= delta;

		updateHealthBar ();
		StartCoroutine (showAndHideImage ());
		if (totalHealth <= 0) {

			// Turning off the collider and firing stops further hits and bolts while the blast
			// plays.
			transform.gameObject.collider.enabled = false;
			this.isFireEnable = false;
			if (GameObject.FindGameObjectWithTag ("PowerUp") != null) {
				GameObject.FindGameObjectWithTag ("PowerUp").gameObject.SetActive (false);
			}
			StartCoroutine (showBlast ());

			//show GameOver Screen;
		}
	}

	public void updatePlayerHealthOnMissileHit ()
	{
		// Subtracting maxHealth takes any health at or below the cap to zero or less.
		updatePlayerHealth (maxHealth);
	}

	IEnumerator showBlast ()
	{
		playerCar.SetActive (false);
		blast.SetActive (true);
		yield return new WaitForSeconds (0.5f);
		hud.showLevelResultPanel ();
	}


	IEnumerator showAndHideImage ()
	{
		overlayImg.SetActive (true);
		yield return new WaitForSeconds (0.5f);
		overlayImg.SetActive (false);
	}

	public void FireHitEffect ()
	{
		isEnemyFireHit = true;
	}
	
	
	private void updateHealthBar ()
	{
		hud.updateHealth (totalHealth);
		
		hud.UpdateProgressBar (totalHealth,maxHealth);
	}

	void OnTriggerEnter (Collider collider)
	{
		// On contact with an enemy that carries CarBO, the enemy loses 5 health, the player loses
		// the enemy's damage value, and the enemy is pushed back.
		if (collider.gameObject.tag.Equals ("enemy") && (collider.gameObject.GetComponent<CarBO> () != null)) {
			CarBO prop = collider.gameObject.GetComponent<CarBO> ();
			prop.isObjectCollided = true;
			if (prop != null) {
				prop.updateHealth (5);
				updatePlayerHealth (prop.damage);
				StartCoroutine (moveObjectUpWards (prop));
			}
		}
	}

	IEnumerator moveObjectUpWards (CarBO prop)
	{
		// Pushes the enemy 30 units up over 0.5 seconds, then removes its iTween component and
		// clears isObjectCollided, which was set when the collision began.
		iTween.MoveTo (prop.gameObject, iTween.Hash ("x", prop.transform.localPosition.x, "y", prop.transform.localPosition.y + 30, "time", 0.5,
			"easetype", iTween.EaseType.linear, "looptype", 
			iTween.LoopType.none,
			"islocal", true));
		yield return new WaitForSeconds (0.5f);
		Destroy (prop.gameObject.GetComponent<iTween> ());
		prop.isObjectCollided = false;
	}
}
