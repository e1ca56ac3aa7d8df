using UnityEngine;
using System.Collections;

/**
 * 
 * Store panel script which helps in showing the list of vehciles avaialbe in the current game which can be player. This lists depends on the level
 * the user is playing, and is used to control between one or more vehicles the available in the game. This vehciles can also be launched into a 
 * battle with the current level enemy or boss.
 * 
 * The class contains in introduction for the user how much money they need to earn to unlock that vehicle for that particular round.
 * 
 * **/
public class CarStoreHandler : MonoBehaviour {
	
	public UpgradesHandler UpgradePanel;
	public PaintShopHandler PaintShopPanel;
	public Constant.Cars carType;
	public bool isPurchased = false;
	public CarStoreObjectHandler carsPanel;  // The objects which holds the panel for a given car. the unity helps in create creating a copy of the same panel with the requied entries, and is shown on the screen.
	
	private Constant.Cars[] carsArray;
	public GameObject panelPos;                  // the postion where the upsates car informations are shown on the screen.
	public GameObject mainWeaponProgressBar;		// The progress bar aossicated in the games, gives the propress of the main weapons strength available in the car.
	public GameObject armorProgressBar;				// the progress bar, which gives the value to the armour associated with the car
	
	public GameObject sideWeaponsProgressBar;		// the strength of the side weapon associated with the car
	public GameObject TurretsProgressBar;			// the turret strength associated with the car
	public GameObject upButton;						// The UP arrow associated in the games which helps in switching between vehicles
	public GameObject downButton;					// The Down arrow associated in the games which helps in switching between vehicles
	public GameObject storeInfo;					// The vehciles associated with the store for its specific tweakings.
	
	private int carIndex;
	private GameObject carObject;
	private CarStoreObjectHandler car;
	private CarStoreObjectHandler PreviousCar;
	void Start () {

		Constant.Current_Scene = Constant.Scenes.CarStoreScene;
		playSound();
		ObjectPool.CreatePool<CarStoreObjectHandler>(carsPanel);
		
		carsArray = new Constant.Cars[5];
		carsArray[0] = Constant.Cars.SimpleCar;
		carsArray[1] = Constant.Cars.MagnetCar;
		carsArray[2] = Constant.Cars.MissileCar;
		carsArray[3] = Constant.Cars.LaserCar;
		carsArray[4] = Constant.Cars.BlastCar;
		GameObject.Find("TopBar").GetComponent<TopBarScript>().setTextValue();
		unlockCarsBasedOnLevels();
		carType = Constant.selectedCarType;
		updateStoreData();
		
		
		Constant.isUpgradedFromPaintShop = false;
	}
	
	void playSound()
	{
		
		if(GameObject.Find("BGMusic") != null)
		{
			if(!GameObject.Find("BGMusic").GetComponent<BGAudio>().audio.isPlaying)
				GameObject.Find("BGMusic").GetComponent<BGAudio>().PlayGameMusic();
		}
		
	}


	/**
	 * Controling the unlock levels for each of the cars in the garage after attaining each new levels.
	 * **/
	void unlockCarsBasedOnLevels()
	{
		PreferenceManager.setPurchasedCarItem(Constant.Cars.SimpleCar);  //The first simple car is chosen by default. This can be taken out on the play mode.
	}

	void Update () {






	}

	public void devicePauseButtonPressed()
	{
		GameObject.Find("GameState").GetComponent<GameState>().onBackPressed();
	}
	
	void upButtonPressed()
	{

		if(carIndex > 0){
			carIndex--;
			carType = carsArray[carIndex];
			
			
			if(carIndex == 0)
			{
				InactiveButtons(carIndex);
			}
			else
			{
				upButton.SetActive(true);
				downButton.SetActive(true);
			}
			
			if(PreferenceManager.getPurchasedCarItem(carType).Equals(string.Empty))
			{
				disbleButtons();
				StartCoroutine(moveUpAnim());
			}
			else
			{
				foreach(GameObject carObj in GameObject.FindGameObjectsWithTag("car1"))
				{
					Destroy(carObj);
				}
				setStorePanelData(carType);
			}

		}
		
		
		
	}

	/*
	 * Moves the revealted car object belongs to the arrows from the left to the right align, in a 2 d view
	 * 
	 * **/
	IEnumerator moveUpAnim()
	{
		upButton.collider.enabled = false;
		downButton.collider.enabled = false;
		if(car != null)
		{
			PreviousCar = car;
			iTween.MoveTo(PreviousCar.gameObject, iTween.Hash("position", new Vector3(PreviousCar.transform.localPosition.x,PreviousCar.transform.localPosition.y + 1000 ,PreviousCar.transform.localPosition.z),"time",0.1, 
			                                                  "islocal", true, "easetype", iTween.EaseType.linear));
		}
		storeInfo.SetActive(false);
		car = ObjectPool.Spawn<CarStoreObjectHandler>(carsPanel);
		yield return new WaitForSeconds(0.08f);
		car.updateCarInfoData(carIndex, carType);
		
		car.gameObject.transform.localScale = new Vector3(panelPos.transform.localScale.x, panelPos.transform.localScale.y, panelPos.transform.localScale.z);
		
		iTween.MoveTo(car.gameObject, iTween.Hash("position", panelPos.transform.localPosition, "time", 0.1f, 
		                                          "islocal", true, "easetype", iTween.EaseType.linear));
		
		yield return new WaitForSeconds(0.1f);
		if(PreviousCar != null)
		{
		Destroy(PreviousCar.gameObject);
		}
		upButton.collider.enabled = true;
		downButton.collider.enabled = true;
		
	}

	//Control the active and inactive state of the buttion in the intial and ending position
	void InactiveButtons(int index)
	{
		if(index == 0)
		{
			upButton.SetActive(false);
			downButton.SetActive(true);
		}
		else if(index == carsArray.Length -1)
		{
			upButton.SetActive(true);
			downButton.SetActive(false);
		}
		else
		{
			upButton.SetActive(true);
			downButton.SetActive(true);
		}
	}
	
	void downButtonPressed()
	{
		if(carIndex < carsArray.Length - 1) {
			carIndex++;
			carType = carsArray[carIndex];
			InactiveButtons(carIndex);
			if(PreferenceManager.getPurchasedCarItem(carType).Equals(string.Empty))
			{
				disbleButtons();
				StartCoroutine(moveDownAnim());
			}
			else
			{
				foreach(GameObject carObj in GameObject.FindGameObjectsWithTag("car1"))
				{
					Destroy(carObj);
				}
				setStorePanelData(carType);
			}
		}
	}
	
	/*
	 * Moves the revealted car object belongs to the arrows from the right to left align, in a 2 d view
	 * 
	 * **/
	IEnumerator moveDownAnim()
	{
		upButton.collider.enabled = false;
		downButton.collider.enabled = false;
		
		if(car != null)
		{
			PreviousCar = car;
			iTween.MoveTo(PreviousCar.gameObject, iTween.Hash("position", new Vector3(PreviousCar.transform.localPosition.x,PreviousCar.transform.localPosition.y - 1000 ,PreviousCar.transform.localPosition.z),"time",0.1, 
			                                                  "islocal", true, "easetype", iTween.EaseType.linear, "oncomplete", "RemoveObject"));
		}
		
		storeInfo.SetActive(false);
		car = ObjectPool.Spawn<CarStoreObjectHandler>(carsPanel);
		car.transform.localPosition = new Vector3(panelPos.transform.localPosition.x, 2338.835f,panelPos.transform.localPosition.z);
		yield return new WaitForSeconds(0.08f);
		car.updateCarInfoData(carIndex, carType);
		
		
		iTween.MoveTo(car.gameObject, iTween.Hash("position", panelPos.transform.localPosition, "time", 0.1f, 
		                                          "islocal", true, "easetype", iTween.EaseType.linear));
		
		yield return new WaitForSeconds(0.1f);
		
		if(PreviousCar != null)
		{
			Destroy(PreviousCar.gameObject);
		}
		
		upButton.collider.enabled = true;
		downButton.collider.enabled = true;
	}
	
	void RemoveObject()
	{
		
	}

	//Panel for the main weapons associated with the car
	void mainWeaponButtonPressed()
	{

		PreferenceManager.setTutorialPlayed(6);
		
		if(!PreferenceManager.getHasTutorialPlayed(7))
		{
			GameObject.Find ("TutorialPanel").transform.FindChild("step2").gameObject.SetActive(false);
			GameObject.Find ("TutorialPanel").transform.FindChild("step3").gameObject.SetActive(true);
		}
		
		if(!UpgradePanel.gameObject.activeSelf  && !PaintShopPanel.gameObject.activeSelf)
			UpgradePanel.setUpgradeData(carType, Constant.UpgradesType.MAINWEAPONS, 0);
	}
	
	//Panel for the armour associated with the car
	void armorButtonPressed()
	{
		
		if(!UpgradePanel.gameObject.activeSelf  && !PaintShopPanel.gameObject.activeSelf)
			UpgradePanel.setUpgradeData(carType, Constant.UpgradesType.ARMOR, 1);
	}
	
	//Panel for the side weapons associated with the car
	void sideWeaponsButtonPressed()
	{
		
		if(!UpgradePanel.gameObject.activeSelf && !PaintShopPanel.gameObject.activeSelf)
			UpgradePanel.setUpgradeData(carType, Constant.UpgradesType.SIDEWEAPONS, 2);
	}
	
	//Panel for the color pattern associated with the car
	void paintShopButtonPressed()
	{
		
		if(!UpgradePanel.gameObject.activeSelf && !PaintShopPanel.gameObject.activeSelf)
			PaintShopPanel.showPaintPanel(carType, storeInfo);

	}

	//Panel for the turrets associated with the car
	void turretsButtonPressed()
	{
		if(!UpgradePanel.gameObject.activeSelf && !PaintShopPanel.gameObject.activeSelf)
			UpgradePanel.setUpgradeData(carType, Constant.UpgradesType.TURRETS, 3);
	}
	
	//disabling the arrow button buttons when the vehicle is opened. This is done to prettey new door and updates for each of the vehicles
	void disbleButtons()
	{
		
		upButton.collider.enabled = false;
		downButton.collider.enabled = false;
		StartCoroutine(enableButtons());
	}
	
	IEnumerator enableButtons()
	{
		yield return new WaitForSeconds(0.89f);
		upButton.collider.enabled = true;
		downButton.collider.enabled = true;
	}
	
	void updateStoreData()
	{
		destroyCarObeject();
		CreatePanelCar();
	}
	
	//checking if any upgrades have be made for that vehciles. This returns the kind of color scheneme taken for that vehicles.
	void CreatePanelCar()
	{
		destroyCarObeject();
		if(carType.Equals(Constant.Cars.SimpleCar))
		{
			
			string carObj = PreferenceManager.getEquippedCarItem(carType);
			carObj = carObj.Replace("(Clone)", string.Empty);
			if(!carObj.Equals(string.Empty))  //if particular vehicle is has any change, this funciton gets that color kind and displays that vehicle on the screen
			{
				carObject = (GameObject)Instantiate (Resources.Load (carObj));
			}
			else
			{
				carObject = (GameObject)Instantiate (Resources.Load (CarUpgradesConstants.redCarPrefabs[0]));
			}
			upButton.SetActive(false);
			carIndex = 0;
		}
		else if(carType.Equals(Constant.Cars.MagnetCar))
		{
			
			string carObj = PreferenceManager.getEquippedCarItem(carType);
			carObj = carObj.Replace("(Clone)", string.Empty);
			if(!carObj.Equals(string.Empty))  //if particular vehicle is has any change, this funciton gets that color kind and displays that vehicle on the screen
			{
				carObject = (GameObject)Instantiate (Resources.Load (carObj));
			}
			else
			{
				carObject = (GameObject)Instantiate (Resources.Load (CarUpgradesConstants.OrangeCarPrefabs[2]));
			}
			carIndex = 1;
			
		}
		else if(carType.Equals(Constant.Cars.MissileCar))
		{
			
			string carObj = PreferenceManager.getEquippedCarItem(carType);
			carObj = carObj.Replace("(Clone)", string.Empty);
			if(!carObj.Equals(string.Empty))  //if particular vehicle is has any change, this funciton gets that color kind and displays that vehicle on the screen
			{
				carObject = (GameObject)Instantiate (Resources.Load (carObj));
			}
			else
			{
				carObject = (GameObject)Instantiate (Resources.Load (CarUpgradesConstants.GreenCarPrefabs[4]));
			}
			carIndex = 2;
		}
		else if(carType.Equals(Constant.Cars.LaserCar))
		{
			
			string carObj = PreferenceManager.getEquippedCarItem(carType);
			carObj = carObj.Replace("(Clone)", string.Empty);
			if(!carObj.Equals(string.Empty))  //if particular vehicle is has any change, this funciton gets that color kind and displays that vehicle on the screen
			{
				carObject = (GameObject)Instantiate (Resources.Load (carObj));
			}
			else
			{
				carObject = (GameObject)Instantiate (Resources.Load (CarUpgradesConstants.PurpleCarPrefabs[1]));
			}
			carIndex = 3;
		}
		else if(carType.Equals(Constant.Cars.BlastCar))
		{
			
			string carObj = PreferenceManager.getEquippedCarItem(carType);
			carObj = carObj.Replace("(Clone)", string.Empty);
			if(!carObj.Equals(string.Empty))  //if particular vehicle is has any change, this funciton gets that color kind and displays that vehicle on the screen
			{
				carObject = (GameObject)Instantiate (Resources.Load (carObj));
			}
			else
			{
				carObject = (GameObject)Instantiate (Resources.Load (CarUpgradesConstants.WhiteCarPrefabs[1]));
			}
			carIndex = 4;
		}
		
		updateUpgradesData();
		carObject.transform.GetChild(0).transform.localPosition = new Vector3 (carObject.transform.GetChild(0).transform.localPosition.x,carObject.transform.GetChild(0).transform.localPosition.y, 0f);
		carObject.transform.parent = storeInfo.transform;
		Constant.selectedCarType = carType;
		carObject.transform.localPosition = new Vector3(190.5659f, -117.1281f, -2.55f);
		storeInfo.SetActive(true);
	}
	
	void destroyCarObeject()
	{
		foreach(GameObject caObj in GameObject.FindGameObjectsWithTag("PaintShopCar"))
		{
			Destroy(caObj);
		}
	}
	
	public void setStorePanelData(Constant.Cars cartype)
	{
		carType = cartype;
		storeInfo.SetActive(true);
		updateStoreData();
	}
	
	public void updateUpgradesData()
	{
		updateMainWeaponsProgressBar();
		updateArmorProgressBar();
		updateSideWeaponsProgressBar();
		updateTurretsProgressBar();
	
	}
	
	public void updateMainWeaponsProgressBar()
	{
		for(int i = 0; i < mainWeaponProgressBar.transform.childCount; i++)
		{
			mainWeaponProgressBar.transform.GetChild(i).gameObject.SetActive(false);
		}
		
		int count = PreferenceManager.getUpgradeLevel (carType, Constant.UpgradesType.MAINWEAPONS);
		
		for(int i = 0; i < count; i++)
		{
			mainWeaponProgressBar.transform.GetChild(i).gameObject.SetActive(true);
		}
	}
	
	public void updateArmorProgressBar()
	{
		for(int i = 0; i < armorProgressBar.transform.childCount; i++)
		{
			armorProgressBar.transform.GetChild(i).gameObject.SetActive(false);
		}
		
		int count = PreferenceManager.getUpgradeLevel (carType, Constant.UpgradesType.ARMOR);
		
		for(int i = 0; i < count; i++)
		{
			armorProgressBar.transform.GetChild(i).gameObject.SetActive(true);
		}
	}
	
	public void updateSideWeaponsProgressBar()
	{
		for(int i = 0; i < sideWeaponsProgressBar.transform.childCount; i++)
		{
			sideWeaponsProgressBar.transform.GetChild(i).gameObject.SetActive(false);
		}
		
		int count = PreferenceManager.getUpgradeLevel (carType, Constant.UpgradesType.SIDEWEAPONS);
		
		for(int i = 0; i < count; i++)
		{
			sideWeaponsProgressBar.transform.GetChild(i).gameObject.SetActive(true);
		}
	}
	
	public void updateTurretsProgressBar()
	{
		for(int i = 0; i < TurretsProgressBar.transform.childCount; i++)
		{
			TurretsProgressBar.transform.GetChild(i).gameObject.SetActive(false);
		}
		
		int count = PreferenceManager.getUpgradeLevel (carType, Constant.UpgradesType.TURRETS);
		
		for(int i = 0; i < count; i++)
		{
			TurretsProgressBar.transform.GetChild(i).gameObject.SetActive(true);
		}
	}

}
