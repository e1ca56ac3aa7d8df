/*
 * Runs the paint shop panel for one car type: it shows a preview car, lets the player pick one of
 * six paint colors, and either equips an owned color or offers to buy it with gold. Ownership and
 * the equipped car are kept in PreferenceManager, and some colors are granted free once the
 * player's level passes thresholds. Picking a color swaps the preview prefab and price, taken from
 * the CarUpgradesConstants tables for that car type; updateTextOnItemOwned then either equips the
 * color or shows the buy button. showPaintPanel sets the car type and the parent the preview hangs
 * under.
 */
using UnityEngine;
using System.Collections;

public class PaintShopHandler : MonoBehaviour {

	public Constant.Cars selectedCarType;
	int colorNum;
	bool isItemOwned;
	public TextMesh isItemOwnedText;
	public TextMesh inappPriceText;
	public GameObject BtnBuy;
	public GameObject InappDialog;
	Vector3 tempPos;
	GameObject carObject;
	GameObject carParent;
	int price;

	void Start () {
		setCar();
		unlockColorsBasedOnLevels ();
		BtnBuy.SetActive (false);

	}

	/// <summary>
	/// Each threshold is checked on its own, so at level 40 all five cars have their free color.
	/// colorNum is left at the last color granted (level 25 leaves it at 5), whatever car is
	/// selected.
	/// </summary>
	void unlockColorsBasedOnLevels(){
		// Simple Car
		PreferenceManager.setPurchasedColorItem(Constant.Cars.SimpleCar, 1);
		colorNum = 1;

		if(PreferenceManager.getCurrentLevel() >= 10){
			PreferenceManager.setPurchasedColorItem(Constant.Cars.MagnetCar, 3);
			colorNum = 3;
		}

		if(PreferenceManager.getCurrentLevel() >= 20){
			PreferenceManager.setPurchasedColorItem(Constant.Cars.MissileCar, 5);
			colorNum = 5;
		}
				
		if(PreferenceManager.getCurrentLevel() >= 30){
			PreferenceManager.setPurchasedColorItem(Constant.Cars.LaserCar, 2);
			colorNum = 2;
		}
				
		if(PreferenceManager.getCurrentLevel() >= 40){
			PreferenceManager.setPurchasedColorItem(Constant.Cars.BlastCar, 2);
			colorNum = 2;
		}
	}

	public void showPaintPanel(Constant.Cars carType, GameObject parent){
		transform.gameObject.SetActive(true);
		selectedCarType = carType;
		carParent = parent;
		// Rerunning the unlock refreshes the grants and resets colorNum, so the owned or buy state
		// first shown depends on the player's level.
		unlockColorsBasedOnLevels ();
		isItemOwned = checkIfItemOwned();
		updateTextOnItemOwned(isItemOwned);
	}
	

	void closeButtonAction(){
		StartCoroutine (hideObject ());
	}

	IEnumerator hideObject(){
		// The wait matches the 0.2 second slide, so the panel is switched off only after it has
		// moved out.
		iTween.MoveTo (gameObject, iTween.Hash ("x", -399.8874f, "time", 0.2f, "islocal",true, "easetype", iTween.EaseType.linear));
		yield return new WaitForSeconds (0.2f);
		gameObject.SetActive (false);
	}

	void Update () {

	}

	/// <summary>
	/// Every paint button sets the one-based colorNum, while showCarImage takes a zero-based index,
	/// so color 1 reads entry 0 of the prefab and price tables.
	/// </summary>
	void paint1ButtonPressed(){
		colorNum = 1;
		isItemOwned = checkIfItemOwned();
		showCarImage(colorNum-1);
		updateTextOnItemOwned(isItemOwned);
	}
	
	void paint2ButtonPressed(){
		colorNum = 2;
		isItemOwned = checkIfItemOwned();
		showCarImage(colorNum-1);
		updateTextOnItemOwned(isItemOwned);
	}

	/// <summary>
	/// Car types pick different prefab and price tables. The old preview is removed by its
	/// PaintShopCar tag before the new one is made, so a preview without that tag stays on screen.
	/// </summary>
	void showCarImage(int index){
		if(selectedCarType.Equals(Constant.Cars.SimpleCar)){
			destroyCarObeject();
			carObject = (GameObject)Instantiate(Resources.Load(CarUpgradesConstants.redCarPrefabs[index]));
			price = CarUpgradesConstants.redCarsPaintPrice[index];
			CreatePanelCar();
		}

		if(selectedCarType.Equals(Constant.Cars.MagnetCar)){
			destroyCarObeject();
			carObject = (GameObject)Instantiate(Resources.Load(CarUpgradesConstants.OrangeCarPrefabs[index]));
			price = CarUpgradesConstants.OrangeCarsPaintPrice[index];
			CreatePanelCar();
		}
		
		if(selectedCarType.Equals(Constant.Cars.MissileCar)){
			destroyCarObeject();
			carObject = (GameObject)Instantiate(Resources.Load(CarUpgradesConstants.GreenCarPrefabs[index]));
			price = CarUpgradesConstants.GreenCarsPaintPrice[index];
			CreatePanelCar();
		}

		if(selectedCarType.Equals(Constant.Cars.LaserCar)){
			destroyCarObeject();
			carObject = (GameObject)Instantiate(Resources.Load(CarUpgradesConstants.PurpleCarPrefabs[index]));
			price = CarUpgradesConstants.PurpleCarsPaintPrice[index];
			CreatePanelCar();
		}

		if(selectedCarType.Equals(Constant.Cars.BlastCar)){
			destroyCarObeject();
			carObject = (GameObject)Instantiate(Resources.Load(CarUpgradesConstants.WhiteCarPrefabs[index]));
			price = CarUpgradesConstants.WhiteCarsPaintPrice[index];
			CreatePanelCar();
		}
	}

	void setCar(){
		string str = PreferenceManager.getEquippedCarItem(Constant.selectedCarType);
		// The equipped name is saved from an instantiated object, which Unity names with a (Clone)
		// suffix, so the suffix is stripped to get a loadable resource path. An empty name means
		// no car is equipped and no preview is made.
		str = str.Replace("(Clone)", string.Empty);
		if(str != string.Empty){
			carObject = (GameObject)Instantiate (Resources.Load (str));
			CreatePanelCar();
		}
	}

	void destroyCarObeject(){
		GameObject[] paintShopCars =  GameObject.FindGameObjectsWithTag ("PaintShopCar");
		foreach (GameObject car in paintShopCars) {
			Destroy(car);	
		}
	}

	void CreatePanelCar(){
		// Sets the first child's z to 0, then places the car at a fixed spot. The position is set
		// after reparenting, so it is relative to carParent.
		carObject.transform.GetChild(0).transform.localPosition = new Vector3(carObject.transform.GetChild(0).transform.localPosition.x,carObject.transform.GetChild(0).transform.localPosition.y,0);
		carObject.transform.parent =  carParent.transform;
		carObject.transform.localPosition =  new Vector3 (190.5659f,-117.1281f,-2.55f);
	}

	void paint3ButtonPressed(){
		colorNum = 3;
		isItemOwned = checkIfItemOwned();
		showCarImage(colorNum-1);
		updateTextOnItemOwned(isItemOwned);
	}
	
	void paint4ButtonPressed(){
		colorNum = 4;
		isItemOwned = checkIfItemOwned();
		showCarImage(colorNum-1);
		updateTextOnItemOwned(isItemOwned);
	}
	
	void paint5ButtonPressed(){
		colorNum = 5;
		isItemOwned = checkIfItemOwned();
		showCarImage(colorNum-1);
		updateTextOnItemOwned(isItemOwned);
	}

	void paint6ButtonPressed(){
		colorNum = 6;
		isItemOwned = checkIfItemOwned();
		showCarImage(colorNum-1);
		updateTextOnItemOwned(isItemOwned);
	}

	bool checkIfItemOwned(){
		// A stored 0 means not owned; any other value counts as owned.
		if(PreferenceManager.getPurchasedColorItem(selectedCarType,colorNum) == 0)
			return false;
		else
			return true;
	}

	/// <summary>
	/// Owning the color equips it at once: the preview's name is saved and the shared Constant
	/// fields record the car type and that it came from the paint shop. Otherwise the buy button
	/// shows the price set by the last showCarImage call. Nothing changes while no preview exists.
	/// </summary>
	void updateTextOnItemOwned(bool isitemOwnedValue){
		if (carObject != null){
		if(isitemOwnedValue) {
			PreferenceManager.setEquippedCarItem(selectedCarType,carObject.gameObject.name);
			Constant.isUpgradedFromPaintShop = true;
			Constant.selectedCarType = selectedCarType;
			isItemOwnedText.gameObject.SetActive(true);
			BtnBuy.SetActive(false);
		} else {
			BtnBuy.SetActive(true);
			BtnBuy.transform.FindChild("price_text").GetComponent<TextMesh>().text = price.ToString();
			isItemOwnedText.gameObject.SetActive(false);
		}
		}
	}

	public void loadGamePlay(){
		// The preview car is kept across the scene load, and running tweens are stopped before the
		// scene changes.
		DontDestroyOnLoad(carObject);

		iTween.Stop ();
		Application.LoadLevel(Constant.SceneNames.GamePlayScene);
	}

	void buyButtonAction(){

		// A purchase spends gold, records the color, refreshes the top bar and then equips it
		// through updateTextOnItemOwned(true). With too little gold the in-app dialog opens
		// instead.
		if (PreferenceManager.GetGameGold () >= price) {
			PreferenceManager.addGameGold (-price);
			PreferenceManager.setPurchasedColorItem (selectedCarType, colorNum);
			GameObject.Find ("TopBar").GetComponent<TopBarScript> ().setTextValue ();
			updateTextOnItemOwned (true);
		} else {
			StartCoroutine(showInAppPanel());
		}
	}

	IEnumerator showInAppPanel(){
		InappDialog.SetActive (true);

		yield return new WaitForSeconds (0.2f);

		// The text is filled 0.2 seconds after the dialog is enabled.
		inappPriceText.text = "Do you want to  \n    buy"+price+"  gems?";
	}

	void InappDialogCloseButtonPressed(){
		InappDialog.SetActive (false);
	}
	void InappDialogBuyButtonPressed(){
		// Sets the shared isGemsSelected flag before the store scene loads; PickUpHandler clears
		// the same flag before its own dialog.
		Constant.isGemsSelected = true;
		iTween.Stop ();
		Application.LoadLevel(Constant.SceneNames.Store);
	}
}
