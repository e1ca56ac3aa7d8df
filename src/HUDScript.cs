using UnityEngine;
using System.Collections;

public class HUDScript : MonoBehaviour {
	private GameObject cnJoystickCam;
	private GameObject cnJoystickAim;

	private float timer=0;
	private bool isTiming=false;

	public bool isLiftBasedLevel;

	public int maxBullets=10;
	
	private bool isFireActive=true;
	
	public BoxCollider buttonsCollider;
	
	public GameObject PurchaseEnergyDialog,StorePanel;

	public GameObject GamePlayBottomBar;
	
	private InAppHandler inapp;

	public AudioSource audio1,audio2;
	[SerializeField]
	private GameObject PausePanel;

	[SerializeField]
	private GameObject SelectedGun;

	[SerializeField]
	private GameObject LevelFailPanel;

	[SerializeField]
	private GameObject LevelCompletePanel;

	[SerializeField]
	private GameObject DialogPanel;

	[SerializeField]
	private GameObject GameTopbarPanel;

	[SerializeField]
	private GameObject StoreScenePanel;

	[SerializeField]
	private GameObject TopCenterObj;

	[SerializeField]
	private GameObject PurchasePanel;

	[SerializeField]
	private TextMesh txtBullets;

	[SerializeField]
	private TextMesh textLevel;

	[SerializeField]
	private TextMesh txtZombieCount;

	[SerializeField]
	private tk2dTextMesh purchaseText;

	private bool isKnifeGunSelected=false;
	private bool isBubbleGunSelected=false;
	private bool isPistolGunSelected=false;
	private bool isGernadeGunSelected=false;
	private bool isShotGunSelected=false;

	private PlayerControlScript PlayerScript;
	
	private bool isFading;

	[SerializeField]
	private GameObject TextSprite;

	private int fadeCount=0;

	[SerializeField]
	private GameObject Overlay;

	private GameplayScript GPScript;
	
	[SerializeField]
	private GameObject bulletsRefillButton;


	private GameObject Hero;

	public Bullet BulletPrefab;

	public int counterBullet;

	public float BULLETSPEED;

	private GameObject btnFire;
	

	private void Start()
	{

		ResetData();
		PlayMusic();
		LoadMopubAds();


		inapp = GameObject.Find("InAppHandler").GetComponent<InAppHandler>();
		
		setZeroHeadShotsCount();

		GameObject.Find("btnFire").transform.collider.enabled=true;
			
		TopCenterObj=GameObject.FindWithTag("PlayerScript");

		GPScript=GameObject.FindGameObjectWithTag("GameRoot").gameObject.GetComponent<GameplayScript>();

		PlayerScript=GameObject.FindGameObjectWithTag("PlayerScript").gameObject.GetComponent<PlayerControlScript>();

		txtBullets.text = "x" + GetBulletsForGunType(PlayerScript.gunType);

		updateHudText();

		textLevel.text="Level : "+Constant.CURRENT_LEVEL;

		if (Constant.comingFromGameplay) {
			Invoke("applyOldSettings",0.01f);	
		} else {
			
		}		

		setGunSprite();
			
		this.btnFire=GameObject.Find("btnFire");	
		updateRefillBulletsData(Constant.Guns.Pistol);

		Constant.isLeverAnimationStarted = false;

		Constant.isLiftBasedLevel = isLiftBasedLevel;

		Overlay.SetActive(true);

		Invoke("disableOverlay", 2.0f);

	}



	private void setZeroHeadShotsCount()
	{
		Constant.totalHeadShotsCount = 0;
	}


	private void ResetData()
	{
		Constants.canUserAim = true;
		Constant.isJoystickEnable = true;
		Constant.UserOnEscalator = false;
		Constant.PlayerOnLift = false;
		Constant.PlayerOnEscalator = false;
		Constant.isLiftMoving = false;
		Constant.UserOnUpperEscalator = false;
		Constant.hasFireStopped = true;
		Constant.Last_Scene = Constant.Scenes.Gameplay;
		Constant.isLevelCompletedShown = false;
		Constant.isLevelFailedShown = false;
		Constant.isLevelCompleted = false;
		Constant.multiKillsCount = 0;
		Constant.totalScore = 0;
		if (GameObject.Find("CNJoystickMovement") != null) 
		{	
			cnJoystickCam = GameObject.Find("CNJoystickMovement").transform.parent.gameObject;
		}
		if (GameObject.Find("CNJoystickMovementAim") != null) 
		{	
			cnJoystickAim = GameObject.Find("CNJoystickMovementAim").transform.parent.gameObject;
		}

		if (GameObject.FindGameObjectWithTag ("Hero") != null) {
			Hero = GameObject.FindGameObjectWithTag ("Hero");
		}
	}

	private void LoadMopubAds()
	{
		if (AdManager.isTopBannerLoaded && AdManager.bannerView != null) {
			AdManager.HideAdmobBanner(AdManager.bannerView);				
		}
		if (!AdManager.isBottomBannerLoaded && AdManager.bannerViewAtBottom != null) {
			AdManager.ShowAdmobBanner(AdManager.bannerViewAtBottom);
		}
		AdManager.RequestAdMobInterstitial ();
	}

	private void PlayMusic() {
		if (!transform.GetComponent<AudioSource> ().audio.clip.name.Equals ("parking-lot-bg-music")) {

			transform.GetComponent<AudioSource> ().audio.Stop ();
			playSound ();

		} else {
			transform.GetComponent<AudioSource> ().audio.Play ();
		}
		
		if(GameObject.Find("BGMusic") != null) {
			GameObject.Find("BGMusic").GetComponent<BGAudio>().StopGameMusic();
		}
	}

	public void skipLevel()
	{
			PreferenceManager.SetIsLevelComplete(Constant.CURRENT_EPISODE,Constant.CURRENT_LEVEL+1,true);
			Constant.CURRENT_LEVEL++;
			Application.LoadLevel("lvl"+Constant.CURRENT_LEVEL);
	}

	private void playSound()
	{
		int random = Random.Range (0, 2);
		
		if(Constant.isRetryPressed)
		{
			random = Constant.selectedSound;
		} else {
			Constant.selectedSound = random;
		}
		
		if (random == 0) 
		{
			audio1.Play();
		} else {
			audio2.Play();
		}
		
		Constant.isRetryPressed = false;
	}

	public IEnumerator animateTopBar() {
				GamePlayBottomBar.transform.localPosition = new Vector3 (GamePlayBottomBar.transform.localPosition.x, GamePlayBottomBar.transform.localPosition.y - 100, GamePlayBottomBar.transform.localPosition.z);
				LeanTween.moveLocalY (GamePlayBottomBar, GamePlayBottomBar.transform.localPosition.y + 100, 0.2f);
				yield return new WaitForSeconds (0.2f);
		}	

	private float getTimeToCompleteLevel(int level) {				
		return 200;
	}

	private void setGunSprite()
	{
		GameObject selectedGUn=GameObject.Find("SelectedGun");
		GameObject bullets=GameObject.Find("txtBullets");

		switch(this.PlayerScript.gunType) {
		case Constant.Guns.KnifeGun: 
			selectedGUn.GetComponent<tk2dSprite>().SetSprite(15);
			txtBullets.GetComponent<TextMesh>().text=PlayerScript.GetComponent<KnifeGun>().maxShots+"";			
			break;
			
		case Constant.Guns.Pistol: 
			selectedGUn.GetComponent<tk2dSprite>().SetSprite(3);
			txtBullets.GetComponent<TextMesh>().text=PlayerScript.GetComponent<Pistol>().maxBullets+"";
			break;
			
		case Constant.Guns.Gernade: 
			selectedGUn.GetComponent<tk2dSprite>().SetSprite(7);
			txtBullets.GetComponent<TextMesh>().text=PlayerScript.GetComponent<GrenadeGun>().maxBullets+"";
			break;
			
		case Constant.Guns.BubbleGun: 
			selectedGUn.GetComponent<tk2dSprite>().SetSprite(8);
			txtBullets.GetComponent<TextMesh>().text=PlayerScript.GetComponent<BaloonGun>().maxBullets+"";
			break;
		case Constant.Guns.ShotGun:
			selectedGUn.GetComponent<tk2dSprite>().SetSprite(10);
			txtBullets.GetComponent<TextMesh>().text="0";
			break;			
		}		
	}

	private void ChangeGamePlayBG()
	{
			int random=Random.Range(1,6);

			if(random==1)
			{
				GameObject.FindGameObjectWithTag("BackGround").GetComponent<tk2dSprite>().SetSprite(23);
			}

			if(random==2)
			{
				GameObject.FindGameObjectWithTag("BackGround").GetComponent<tk2dSprite>().SetSprite(25);
			}

			if(random==3)
			{
				GameObject.FindGameObjectWithTag("BackGround").GetComponent<tk2dSprite>().SetSprite(28);
			}
			
			if(random==4)
			{
				GameObject.FindGameObjectWithTag("BackGround").GetComponent<tk2dSprite>().SetSprite(32);
			}
			
			if(random==5)
			{
				GameObject.FindGameObjectWithTag("BackGround").GetComponent<tk2dSprite>().SetSprite(34);
			}
	}
	private int getBulletCount(Constant.Guns gun) {
				return 3;
		}


		private int getEnemyCount(int level) {
				return 5;
		}


		public void applyOldSettings() {
				// reduce the enemies already killed
				GPScript.reduceTotalEnemies (Constant.GameplayData.EnemiesKilled);
				// deactivate the enemies
				GPScript.deactivateEnemies ();
				// set the bullets and score 
				PlayerScript.setBulletsAndScore (Constant.GameplayData.BulletsLeft, Constant.GameplayData.Score);
				Constant.resetGameplayData ();
				updateHudText ();
		}
		

	private void disableOverlay()
	{
		Overlay.SetActive(false);
	}

	public void setZombieCount() {
		txtZombieCount.text = Constant.AliveEnemyCount.ToString();
	}

	private void BeginTimer() {
		timer = 0;
		isTiming = true;
	}

	private void Update () {
		
	
	}
	public void onRetryPressed() {
		Constant.isRetryPressed = true;
		Constant.enemyKilledCountInOneBullet = 0;
		GameObject.Find("SelectedGun").transform.collider.enabled=true;		
		if(checkIfEnergyEnough())
		{
			FuelManager.UseFuel();
			Constant.fromStoreToGamePlay=true;
			if(GameObject.Find("TopBar") != null) {
				GameObject.Find("TopBar").GetComponent<TopBarScript>().setGameData();
			}
			Application.LoadLevel("lvl"+Constant.CURRENT_LEVEL);	
		} else {
			PurchaseEnergyDialog.SetActive(true);
		}
		

	}	

	public bool checkIfEnergyEnough()
	{
		if(PreferenceManager.getFuelValue() <= 0.1)
			return false;
		else
			return true;
	}


	public void PurchaseEnergyDialogYesBtnAction()
	{
		if(PreferenceManager.GetGameGold() >= 10)
		{
			PreferenceManager.addGameGold(-10);
			PreferenceManager.setFuelValue(1.0f);
			PurchaseEnergyDialog.SetActive(false);
			
		} else {
			StorePanel.SetActive(true);
		}
	}



	private IEnumerator refillEnergyandReplyLevel()
	{
		if(GameObject.Find("TopBar") != null) {
			GameObject.Find("TopBar").GetComponent<TopBarScript>().setGameData();
		}
		yield return new WaitForSeconds(1.0f);
		onRetryPressed();
	}
	
	public void PurchaseEnergyDialogNoBtnAction()
	{
		PurchaseEnergyDialog.SetActive(false);
	}
	
	
	public void DialogNoBtnAction()
	{
		DialogPanel.SetActive(false);
	}

	public void DialogPurchaseYesBtnAction()
	{
		Constant.isGamePaused = false;
		Application.LoadLevel(Constant.SceneNames.Store);	
	}

	public void DialogPurchaseNoBtnAction()
	{		
		StorePanel.SetActive(false);	
	}
	
	
	public void SwtichGunButtonPressed() {
		buttonsCollider.enabled=true;
		Constant.fromStoreToGamePlay=false;
		isPistolGunSelected=false;
		isGernadeGunSelected = false;		
		isKnifeGunSelected=false;
		Constant.isGamePaused=true;
		isShotGunSelected=false;
		isBubbleGunSelected = false;
		
		StoreScenePanel.SetActive(true);
		disableHudButtons();
		PurchasePanel.GetComponent<PurchaseGunScript>().setGunData();
		if(GameObject.FindGameObjectWithTag("TutorialHandler") != null && !PreferenceManager.getHasTutorialPlayed(2)) 
		{
			if(GameObject.FindGameObjectWithTag("TutorialHandler").GetComponent<TutorialHandler>().level == 2)
				GameObject.FindGameObjectWithTag("TutorialHandler").GetComponent<TutorialHandler>().moveNext(1);
		}

		if(GameObject.FindGameObjectWithTag("TutorialHandler") != null && !PreferenceManager.getHasTutorialPlayed(5)) 
		{
			if(GameObject.FindGameObjectWithTag("TutorialHandler").GetComponent<TutorialHandler>().level == 5)
				GameObject.FindGameObjectWithTag("TutorialHandler").GetComponent<TutorialHandler>().moveNext(1);
		}
	}
	
	public void BackPressedInLevelPlay() {
		Constant.isGamePaused=false;
		StoreScenePanel.SetActive(false);
		GameTopbarPanel.SetActive(true);
		
		enableHudButtons();
	}

	public void showLevelFailPanel() {
		disableHudButtons();
		Constant.isLevelFailedShown=true;
		Constant.isLevelCompleted=true;
		Constant.enemyKilledCountInOneBullet = 0;
		if(!Constant.isLevelCompletedShown && Constant.isLevelFailedShown) {
			
			isTiming=false;
			GameObject.Find("btnFire").transform.collider.enabled=false;
			SelectedGun.transform.collider.enabled=false;
			EventLogManager.logGAEvents("Level" + Constant.CURRENT_LEVEL + ":Failure");
            
			StartCoroutine(showLevelFailScreen());
		}				
	}
	private IEnumerator showLevelFailScreen() {
		disableHudButtons();
		LevelFailPanel.transform.position=new Vector3(LevelFailPanel.transform.position.x,LevelFailPanel.transform.position.y+20,LevelFailPanel.transform.position.z);
		yield return new WaitForSeconds(1.0f);
		LevelFailPanel.SetActive(true);
		iTween.MoveTo(LevelFailPanel, new Vector3(LevelFailPanel.transform.position.x,LevelFailPanel.transform.position.y-20,LevelFailPanel.transform.position.z), 0.5f);
		yield return new WaitForSeconds(0.5f);
	}
	
	public void showLevelCompletePanel() {
		Constant.isLiftBasedLevel = isLiftBasedLevel;
		if(!isLiftBasedLevel)
		{
			disableHudButtons();
			Constant.isLevelCompletedShown=true;
			if(!Constant.isLevelFailedShown) {
				
				if(Constant.enemyKilledCountInOneBullet > 1) {
					Constant.enemyKilledCountInOneBullet = 0;
					Constant.multiKillsCount++;
				}
				
				Constant.enemyKilledCountInOneBullet = 0;
				isTiming=false;
				GameObject.Find("btnFire").transform.collider.enabled=false;
				SelectedGun.transform.collider.enabled=false;
				EventLogManager.logGAEvents("Level" + Constant.CURRENT_LEVEL + ":Success");
				
				StartCoroutine(levelCompletePanelAnim());
			}
		}
	}

	private IEnumerator levelCompletePanelAnim()
	{
		disableHudButtons();
		yield return new WaitForSeconds(0.5f);
		LevelCompletePanel.transform.position=new Vector3(LevelCompletePanel.transform.position.x,LevelCompletePanel.transform.position.y+10,LevelCompletePanel.transform.position.z);
		LevelCompletePanel.SetActive(true);
		iTween.MoveTo(LevelCompletePanel, new Vector3(LevelCompletePanel.transform.position.x,LevelCompletePanel.transform.position.y-10,LevelCompletePanel.transform.position.z), 0.5f);
		yield return new WaitForSeconds(0.5f);
		LevelCompletePanel.GetComponent<LevelCompleteScript>().animateGameObjects();
	}
	
		
	public void onPausePressed() {
		disableHudButtons();
		isTiming=false;
		GameObject.Find("btnFire").transform.collider.enabled=false;
		SelectedGun.transform.collider.enabled=false;
		Constant.Current_Scene=Constant.Scenes.GamePause;
		Constant.isGamePaused=true;
		
		if(PausePanel != null) {
			PausePanel.SetActive(true); 
		}
	}
	
	
	public void updateHudText() {	
		
	}

	public void consumeAndUpdateHunterDetails() {
				PreferenceManager.consumeHunterWeapon();
				updateHudText ();
		}
		
		
		

	public void startFading()
	{	
		 bulletsRefillButton.SetActive(true);

		 for (int i=maxBullets-counterBullet; i<maxBullets; i++) {
			bulletsRefillButton.transform.GetChild(i).gameObject.SetActive(false);
		 }
		 for (int i=0; i<maxBullets-counterBullet; i++) {
			bulletsRefillButton.transform.GetChild(i).gameObject.SetActive(true);
		 }
		 
		
		if(!isFading)
		{
			isFading=true;
			InvokeRepeating("fadeEffect",0f,.25f);	
		}		
	}

	public void fadeEffect()
	{
		fadeCount++;
		TextSprite.SetActive(!TextSprite.activeSelf);
		if(fadeCount>=10)
		{
			fadeCount=0;
			isFading=false;
			CancelInvoke("fadeEffect");
		}
	}

	public void animateBullet() {
		
	}
	
	public void refillBullets()
	{
		if (bulletsRefillButton != null) {
			bulletsRefillButton.audio.Play();
			bulletsRefillButton.SetActive (false);
		}
		Constant.enableBulletAnimation = false;
		Constant.isBulletsRefilled = true;
		Constant.totalBullets = 5;		
		if(GameObject.Find("txtBullets") != null) {
			TextMesh txtBullets=GameObject.Find("txtBullets").GetComponent<TextMesh>();
			txtBullets.text="x "+Constant.totalBullets;
		}
		if(GameObject.Find("topCenter") != null) {
		}
		Constant.Current_Scene=Constant.Scenes.Gameplay;
		Constant.isGamePaused=false;
	}	
		
	public void FireBulletButtonPressed() {
		
		if(maxBullets >= counterBullet) {
			if(Constant.enemyKilledCountInOneBullet > 1) {
				Constant.enemyKilledCountInOneBullet = 0;
				Constant.multiKillsCount++;	
			} else {
				Constant.enemyKilledCountInOneBullet = 0;
			}
			txtBullets.text="x"+(maxBullets - counterBullet).ToString();
			startFading();
		}		
	}
	
	public void updateRefillBulletsData(Constant.Guns guntype) {
			if(!guntype.Equals(Constant.Guns.Pistol)) {
			maxBullets = PlayerScript.GetComponent<GrenadeGun>().maxBullets;
			counterBullet = PlayerScript.GetComponent<GrenadeGun>().counterBullet;
				for(int i=0;i<5;i++) {
					bulletsRefillButton.transform.GetChild(i).gameObject.GetComponent<tk2dSprite>().SetSprite("pistol");
				}
				btnFire.transform.GetComponent<tk2dSprite>().SetSprite("Fire_button");
			} else {
				maxBullets = PlayerScript.GetComponent<Pistol>().maxBullets;
				counterBullet = PlayerScript.GetComponent<Pistol>().counterBullet;
				for(int i=0;i<5;i++) {
					bulletsRefillButton.transform.GetChild(i).gameObject.GetComponent<tk2dSprite>().SetSprite("bullet");
				}
				btnFire.transform.GetComponent<tk2dSprite>().SetSprite("pistol_unpressed");
			}
				
			startFading();				
			enableHudButtons();
	}
	
	public void ShowPanelforBulletRefill()
	{
		disableHudButtons();
		DialogPanel.SetActive(true);
	}
	
	public void DialogPanelYesButtonAction()
	{
		counterBullet = 0;
		int gunCost = GetCoinsForGunType(PlayerScript.gunType);
#if UNITY_ANDROID
        InAppHandler.purchaseBullets("fkb.brefill");
#elif UNITY_IOS
		InAppHandler.purchaseBullets("com.sellerex.bulletshooter.brefill");
#else
		InAppHandler.purchaseBullets("com.sellerex.bulletshooter.brefill");
#endif
		DialogPanel.SetActive(false);
		enableHudButtons();
	}	
	
	public void updateBulletStatus()
	{
		txtBullets.text = GetBulletsForGunType(PlayerScript.gunType).ToString();
		TopCenterObj.GetComponent<Pistol>().counterBullet = 0;
		TopCenterObj.GetComponent<GrenadeGun>().counterBullet = 0;
		startFading();
	}
	
	public void DialogPanelNoButtonAction()
	{
		DialogPanel.SetActive(false);
		enableHudButtons();
	}

	private int GetCoinsForGunType(Constant.Guns gunType) {
		return 250;
	}
	
	private int GetBulletsForGunType(Constant.Guns gunType) {
		switch(gunType) {
		case Constant.Guns.KnifeGun:
			return TopCenterObj.GetComponent<KnifeGun>().maxShots;
		case Constant.Guns.Pistol:
			return TopCenterObj.GetComponent<Pistol>().maxBullets;
		case Constant.Guns.BubbleGun:
			return TopCenterObj.GetComponent<BaloonGun>().maxBullets;
		case Constant.Guns.ShotGun:
			return 7;
		case Constant.Guns.Gernade: 
			return TopCenterObj.GetComponent<GrenadeGun>().maxBullets;
		}
		return 8;
	}
	
	public void enableHudButtons() {
		buttonsCollider.enabled=false;
		if(!PausePanel.activeSelf && !StoreScenePanel.activeSelf) {
			cnJoystickCam.SetActive(true);
			cnJoystickAim.SetActive(true);
		}
	}
	
	public void disableHudButtons() {
		cnJoystickCam.SetActive(false);
		cnJoystickAim.SetActive(false);
		buttonsCollider.enabled=true;
		if(Hero != null) {
			Hero.rigidbody2D.velocity = new Vector2(0,0);
		}
	}
	
	public void onRefillBullets() {

	}
}
