using UnityEngine;
using System.Collections;

/**
 * 
 * Handles the all the functionality of the store interactions which is attached with the vehciles. This class is used to update the panel
 * for the car details such name, availability, description, etc. The main attributes of the class is to handle the all in one class
 * 
 * This class handles the popup of the in app purchases if needed so.
 * 
 * **/
public class CarStoreObjectHandler : MonoBehaviour {
	
	public TextMesh carName;
	public TextMesh carDetails;
	public TextMesh carUnlockLevel;
	public TextMesh priceText;                              //the purchase value of the cars in the store
	public TextMesh panelPriceText;                         //this value can edit based on the needs in the store panel
	
	public GameObject CarLockedTag;
	public GameObject CarSelectedTag;
	public GameObject carSmallDisplay;						// small model of the vehicles in the carstore main panel
	public GameObject carlargeDisplay;						// large view of the vehicles, on the side panel
	public GameObject buyButton;							// button for buying the game vehciles with the users game money
	public GameObject InappDialogPanel;						// this is the pop up menu which usually comes, if the user does not have eno defined money to purchase the vehciles. This dialog menu lets the user go choose us makes a in app purchase directly
	private Constant.Cars selectedCarType;                  // The carstore type index value acccorind to the car list
	private int price;
	private InAppHandler inapp;
	
	void Start () {

	}

	/*
	 * This is the car by action to buy the car to be a player car for the game before the level starts. This action will be taken without the use of
	 * any inapp purchases if possible.
	 * 
	 * **/
	void buyButtonACtion()
	{
		if(PreferenceManager.GetGameGold() >= price)
		{
			PreferenceManager.addGameGold(-price);
			GameObject.Find("TopBar").GetComponent<TopBarScript>().setTextValue();
			PreferenceManager.setPurchasedCarItem(selectedCarType);
			CarLockedTag.gameObject.SetActive(false);
			GameObject.FindGameObjectWithTag("WeaponStoreHandler").GetComponent<CarStoreHandler>().setStorePanelData(selectedCarType);
			gameObject.SetActive(false);
		}
		else
		{
			StartCoroutine(showInAppPanel());
			
		}
	}
	
	void Update () {
	}
	
	void carLockedButtonPressed()
	{
		
		StartCoroutine(showInAppPanel());
		
	}
	
	/**
	 * 
	 * custom panel for showing this in app panel on the screen. This panel would lets the user know how much has to purchase using the inapp with real money to buy the said item for the vechile from carstore.
	 * **/
	IEnumerator showInAppPanel()
	{
		InappDialogPanel.SetActive(true);
		yield return new WaitForSeconds(0.2f);
		panelPriceText.text = "Do you want to  \n    buy" + price+ "  gems?";
	}
	
	void InappDialogCloseButtonPressed()
	{
		InappDialogPanel.SetActive(false);
	}
	
	void InappDialogBuyButtonPressed()
	{
		Constant.isGemsSelected = true;
		iTween.Stop();
		StartInapp();
	}
	
	/*
	 * following block of code used to parse through the gems selected by the user in the carstore. this automatically assume choice of gmes which would be enough to cover the need of funds requred to purchase the current vehicle.
	 * 
	 * **/
	void StartInapp()
	{
		if(price <= 200)
		{
			getInAppHandler(). purchasItem("cce0002");
		}
		if(price > 200 && price <= 450)
		{
			getInAppHandler(). purchasItem("cce0003");
		}
		if(price > 450 && price <= 1000)
		{
			
			getInAppHandler(). purchasItem("cce0006");
		}
	}
	
	
	InAppHandler getInAppHandler()
	{
		if(inapp == null)
		{
			inapp = GameObject.Find("InAppHandler").GetComponent<InAppHandler>();
		}
		return inapp;
	}

	
	/*
	 * updating all the details highlights at the car store main panel. This includes backend details such as all the vehicles in the garage, its type, its hardpoints colla in game for the upgrades.
	 * 
	 * The description about the vehciles, its color sleection, and its power ups for the game is also defined here.
	 * **/
	public void updateCarInfoData(int index, Constant.Cars carType)
	{
		selectedCarType = carType;
		
		carName.text = CarStoreDataHandler.CarsName[index];
		carDetails.text = CarStoreDataHandler.CarsDescription[index];
		price = CarStoreDataHandler.CarsPriceAfterUnlock[index];
		
		if(PreferenceManager.getCurrentLevel() < CarStoreDataHandler.CarsUnlockLevel[index])
		{
			buyButton.SetActive(false);
			carUnlockLevel.gameObject.SetActive(true);
			carUnlockLevel.text = CarStoreDataHandler.CarsUnlockLevel[index].ToString();
			
		}
		else
		{
			buyButton.SetActive(true);
			carUnlockLevel.gameObject.SetActive(false);
			priceText.text = CarStoreDataHandler.CarsPriceAfterUnlock[index].ToString();
		}
		
		
		
		carlargeDisplay.GetComponent<tk2dSprite>().SetSprite(CarStoreDataHandler.carsSpriteInfo[index]);
		carSmallDisplay.GetComponent<tk2dSprite>().SetSprite(CarStoreDataHandler.carsDisplaySpriteInfo[index]);
	}
	
	
}
