/*
 * Runs the upgrade dialog for one car and one upgrade kind. setUpgradeData fills in the name,
 * description, sprite, price and level pips. The upgrade button spends gems for side weapons and
 * turrets, or coins for the others, saves the next level through PreferenceManager and refreshes
 * the display. If the player can't afford it, an in-app dialog opens whose buy button picks a
 * store product by price. The fields level and price are shared between steps: the price lookups
 * set both and later steps read them, so the order of calls matters.
 */
using UnityEngine;
using System.Collections;

public class UpgradesHandler : MonoBehaviour {

	/// <summary>
	/// Holds the saved level of the selected upgrade; UpdateProgressBar and the price lookups
	/// refresh it, and it also indexes the fire color table.
	/// </summary>
	int upgradeLevel;
	Vector3 initPos;
	public TextMesh upgradeName,upgradeDescription,upgradePrice,inappPriceText;
	public GameObject upgradeSprite,progressBar,InAppDialogPanel,gold_icon,gem_icon;
	private Constant.Cars selectedCarType;
	private Constant.UpgradesType selectedUpgradeType;
	/// <summary>
	/// price is the cost of going from the current level to the next, as set by the last price
	/// lookup.
	/// </summary>
	private int price,level;
	private InAppHandler inapp;
		// Use this for initialization
	void Start () 
	{

	} 

	private void closeButtonAction()
	{
		// Closing only works once tutorial step 7 is recorded, which the upgrade button does;
		// until then the dialog stays open.
		if(PreferenceManager.getHasTutorialPlayed(7))
		{
			updateProgressbarOnMainPanel();
			StartCoroutine(hideObject());
		}
	}

	/// <summary>
	/// Refreshes the matching bar on the store's main panel so it shows any level bought in this
	/// dialog.
	/// </summary>
	private void updateProgressbarOnMainPanel()
	{
		if(selectedUpgradeType.Equals(Constant.UpgradesType.MAINWEAPONS))
		{		
			GameObject.FindGameObjectWithTag("WeaponStoreHandler").GetComponent<CarStoreHandler>().updateMainWeaponsProgressBar();
		}
		else if(selectedUpgradeType.Equals(Constant.UpgradesType.ARMOR))	
		{	
			GameObject.FindGameObjectWithTag("WeaponStoreHandler").GetComponent<CarStoreHandler>().updateArmorProgressBar();
		}
		else if(selectedUpgradeType.Equals(Constant.UpgradesType.SIDEWEAPONS))	
		{	
			GameObject.FindGameObjectWithTag("WeaponStoreHandler").GetComponent<CarStoreHandler>().updateSideWeaponsProgressBar();
		}
		else if(selectedUpgradeType.Equals(Constant.UpgradesType.TURRETS))	
		{	
			GameObject.FindGameObjectWithTag("WeaponStoreHandler").GetComponent<CarStoreHandler>().updateTurretsProgressBar();
		}
	}

	private IEnumerator hideObject()
	{
		// Slides the dialog off to the left over 0.2 s; the wait matches that time, so the dialog
		// is switched off only after the slide ends.
		iTween.MoveTo(gameObject, iTween.Hash ("x", -399.8874f, "time", 0.2f,"islocal", true,"easetype", iTween.EaseType.linear));
		yield return new WaitForSeconds(0.2f);
		gameObject.SetActive(false);
	}

	/// <summary>
	/// The caller must pass an index that is valid for the CarUpgradesConstants name, description
	/// and sprite tables.
	/// </summary>
	public void setUpgradeData(Constant.Cars carType ,Constant.UpgradesType upgradeType,int index)
	{
		selectedCarType = carType;
		selectedUpgradeType = upgradeType;
		InAppDialogPanel.SetActive(false);
		transform.gameObject.SetActive(true);
		setUpgradeNamePlusDescription(index);
		// The price lookup sets level and price, and UpdateProgressBar reloads level.
		// updateColorOfFire must run after both so the sprite color matches the saved level.
		getPriceFromSelectedCarUpgrade();
		upgradePrice.text = price.ToString();
		UpdateProgressBar();
		updateColorOfFire();
	
	}

	private void setUpgradeNamePlusDescription(int index)
	{
		upgradeName.text = CarUpgradesConstants.upgradeNames[index];
		upgradeDescription.text = CarUpgradesConstants.upgradeDescription[index];
		upgradeSprite.GetComponent<tk2dSprite>().SetSprite(CarUpgradesConstants.upgrdaeSprites[index]);

		// Side weapons and turrets are paid in gems and the rest in gold, so the matching currency
		// icon is shown.
		if(selectedUpgradeType.Equals(Constant.UpgradesType.SIDEWEAPONS) || selectedUpgradeType.Equals(Constant.UpgradesType.TURRETS) )
		{
			gold_icon.SetActive(false);
			gem_icon.SetActive(true);
		}
		else
		{
			gold_icon.SetActive(true);
			gem_icon.SetActive(false);
		}

		// The sprite's first child appears only for main weapons; the upgrade button repeats this
		// check.
		if(selectedUpgradeType.Equals(Constant.UpgradesType.MAINWEAPONS))
		{
			upgradeSprite.transform.GetChild(0).transform.gameObject.SetActive(true);
		}
		else
		{
			upgradeSprite.transform.GetChild(0).transform.gameObject.SetActive(false);
		}



	}


	void Update () 
	{

	}


	private void upgradeButtonPressed()
	{
		// Marking step 7 here is what lets closeButtonAction close the dialog later.
		PreferenceManager.setTutorialPlayed(7);
		// While tutorial step 8 is still pending, the tutorial moves from step3 to its final step.
		if(!PreferenceManager.getHasTutorialPlayed(8))
		{
			GameObject.Find("TutorialPanel").transform.FindChild("step3").gameObject.SetActive(false);
			GameObject.Find("TutorialPanel").transform.FindChild("finalstep").gameObject.SetActive(true);
		}

		// Reloads level and price before buying, so the checks below use the saved level rather
		// than an old one.
		getPriceFromSelectedCarUpgrade();
		upgradePrice.text = price.ToString();


		if(selectedUpgradeType.Equals(Constant.UpgradesType.MAINWEAPONS))
		{
			upgradeSprite.transform.GetChild(0).transform.gameObject.SetActive(true);
		}
		else
		{
			upgradeSprite.transform.GetChild(0).transform.gameObject.SetActive(false);
		}

		if(selectedUpgradeType.Equals(Constant.UpgradesType.SIDEWEAPONS) || selectedUpgradeType.Equals(Constant.UpgradesType.TURRETS))
		{
			
			// If upgradelevels were 5, level 4 could still buy level 5 but level 5 could not; at
			// the max the button does nothing.
			if(level+1 <= getmaxLevel())
			{
				// Gems path: spend the gems, save level+1, refresh the top bar and pips, then look
				// up the price of the following level.
				if(PreferenceManager.GetGameGold() >= price)
				{
					PreferenceManager.addGameGold(-price);
					PreferenceManager.setUpgradeLevel(selectedCarType,selectedUpgradeType,level+1);
					Constant.selectedCarType = selectedCarType;
					GameObject.Find("TopBar").GetComponent<TopBarScript>().setTextValue();
					UpdateProgressBar();
				
					getPriceFromSelectedCarUpgrade();
					upgradePrice.text = price.ToString();
				}
				else
				{	
					// Records that gems were short before the in-app dialog opens.
					Constant.isGemsSelected = true;
					StartCoroutine(showInAppPanel());
				}
			}
		}
		else
		{
			if(level+1 <= getmaxLevel())
			{
				if(PreferenceManager.GetGameCoins() >= price)
				{
					PreferenceManager.addGameCoins(-price);
					PreferenceManager.setUpgradeLevel(selectedCarType,selectedUpgradeType,level+1);
					GameObject.Find("TopBar").GetComponent<TopBarScript>().setTextValue();
					UpdateProgressBar();

					// This must run before updateColorOfFire so level holds the newly saved value
					// when the color is picked.
					getPriceFromSelectedCarUpgrade();
					
					if(selectedUpgradeType.Equals(Constant.UpgradesType.MAINWEAPONS))
					{
						updateColorOfFire();
						
					}

					
					upgradePrice.text = price.ToString();
				}
				else
				{
					// Coins were short, so the gems flag is cleared before the in-app dialog
					// opens.
					Constant.isGemsSelected = false;
					StartCoroutine(showInAppPanel());
				}
			}

		}
	}


	private int getmaxLevel()
	{
		return CarUpgradesConstants.upgradelevels;
	}

	public void updateColorOfFire()
	{
		// Indexes the color table by the current level, so the table needs an entry for every
		// level from 0 to the max.
		upgradeSprite.GetComponent<tk2dSprite>().color = CarUpgradesConstants.fireColorValue[level];
	}


	private void UpdateProgressBar()
	{	
		// Hides every pip, then shows the first level of them; level 3 leaves children 0 to 2 on.
		// The bar needs at least as many children as the max level.
		for(int i = 0; i<progressBar.transform.childCount;i++)
			progressBar.transform.GetChild(i).gameObject.SetActive(false);

		level = PreferenceManager.getUpgradeLevel(selectedCarType,selectedUpgradeType);

		for(int j = 0; j<level;j++)
			progressBar.transform.GetChild(j).gameObject.SetActive(true);
	}

	private IEnumerator showInAppPanel()
	{
		InAppDialogPanel.SetActive(true);
		// The text is set 0.2 s after the panel appears and uses the price of the next level.
		yield return new WaitForSeconds(0.2f);
		if(selectedUpgradeType.Equals(Constant.UpgradesType.SIDEWEAPONS) || selectedUpgradeType.Equals(Constant.UpgradesType.TURRETS) )
		{
			inappPriceText.text = "Do you want to  \n    buy"+price+"  Gems?";
		}
		else
		{
			inappPriceText.text = "Do you want to  \n    buy"+price+"  Gold?";
		}

	}

	private void InappDialogCloseButtonPressed()
	{
		InAppDialogPanel.SetActive(false);
	}

	private void InappDialogBuyButtonPressed()
	{
		StartInapp();
	}

	private void StartInapp()
	{
		// Chooses the product by the needed price, and the first match wins: 150 and exactly 200
		// use cce0002, 450 uses cce0003, 700 uses cce0006, and above 1000 no purchase starts.
		if(price <= 200)
		{
			getInAppHandler().purchasItem("cce0002");
		}
		else if(price >= 200 && price <=450)
		{
			getInAppHandler().purchasItem("cce0003");
		}
		else if(price >= 450 && price <=1000)
		{
			getInAppHandler().purchasItem("cce0006");
		}
	}

	private InAppHandler getInAppHandler()
	{
		// Looks the handler up by name once and keeps it for later calls.
		if(inapp == null)
		{
			inapp = GameObject.Find("InAppHandler").GetComponent<InAppHandler>();
		}
		return inapp;
	}

	/// <summary>
	/// Each lookup below reads the saved level and indexes that car's table for the selected
	/// upgrade kind. A car that matches no branch leaves both level and price unchanged.
	/// </summary>
	private void getPriceFromSelectedCarUpgrade()
	{
		if(selectedCarType.Equals(Constant.Cars.SimpleCar))
		{
			getPriceForSimpleCar();
		}
		else if(selectedCarType.Equals(Constant.Cars.MagnetCar))
		{
			getPriceForMagnetCar();
		}
		else if(selectedCarType.Equals(Constant.Cars.MissileCar))
		{
			getPriceForMissileCar();
		}
		else if(selectedCarType.Equals(Constant.Cars.LaserCar))
		{
			getPriceForLaserCar();
		}
		else if(selectedCarType.Equals(Constant.Cars.BlastCar))
		{
			getPriceForBlastCar();
		}
	}

	private void getPriceForSimpleCar()
	{		
		// level is the saved level, and the table entry at that index is the cost of the next one,
		// so level 2 reads entry 2. The tables need an entry at the max level too, because the
		// lookup runs again after the last upgrade.
		level = PreferenceManager.getUpgradeLevel(selectedCarType,selectedUpgradeType);
		if(selectedUpgradeType.Equals(Constant.UpgradesType.MAINWEAPONS))
		{
			price = CarUpgradesConstants.SimpleCarMainWeaponsPrice[level];

		}
		else if(selectedUpgradeType.Equals(Constant.UpgradesType.ARMOR))
		{
			price = CarUpgradesConstants.SimpleCarArmorPrice[level];
		}
		else if(selectedUpgradeType.Equals(Constant.UpgradesType.SIDEWEAPONS))
		{
			price = CarUpgradesConstants.SimpleCarSideWeaponsPrice[level]; 
		}
		else if(selectedUpgradeType.Equals(Constant.UpgradesType.TURRETS))
		{
			price = CarUpgradesConstants.SimpleCarSpecialCannonPrice[level]; 
		}
	}

	private void getPriceForMagnetCar()
	{
		level = PreferenceManager.getUpgradeLevel(selectedCarType,selectedUpgradeType);
		if(selectedUpgradeType.Equals(Constant.UpgradesType.MAINWEAPONS))
		{
			price = CarUpgradesConstants.MagnetCarMainWeaponsPrice[level];
		}
		else if(selectedUpgradeType.Equals(Constant.UpgradesType.ARMOR))
		{
			price = CarUpgradesConstants.MagnetCarArmorPrice[level];
		}
		else if(selectedUpgradeType.Equals(Constant.UpgradesType.SIDEWEAPONS))
		{
			price = CarUpgradesConstants.MagnetCarSideWeaponsPrice[level];
		}
		else if(selectedUpgradeType.Equals(Constant.UpgradesType.TURRETS))
		{
			price = CarUpgradesConstants.MagnetCarSpecialCannonPrice[level];
		}
	}

	private void getPriceForMissileCar()
	{

		level = PreferenceManager.getUpgradeLevel(selectedCarType,selectedUpgradeType);
		if(selectedUpgradeType.Equals(Constant.UpgradesType.MAINWEAPONS))
		{
			price = CarUpgradesConstants.MissileCarMainWeaponsPrice[level];
		}
		else if(selectedUpgradeType.Equals(Constant.UpgradesType.ARMOR))
		{
			price = CarUpgradesConstants.MissileCarArmorPrice[level];
		}
		else if(selectedUpgradeType.Equals(Constant.UpgradesType.SIDEWEAPONS))
		{
			price = CarUpgradesConstants.MissileCarSideWeaponsPrice[level];
		}
		else if(selectedUpgradeType.Equals(Constant.UpgradesType.TURRETS))
		{
			price = CarUpgradesConstants.MissileCarSpecialCannonPrice[level];
		}
	}

	private void getPriceForLaserCar()
	{
		level = PreferenceManager.getUpgradeLevel(selectedCarType,selectedUpgradeType);
		if(selectedUpgradeType.Equals(Constant.UpgradesType.MAINWEAPONS))
		{
			price = CarUpgradesConstants.LaserCarMainWeaponsPrice[level];
		}
		else if(selectedUpgradeType.Equals(Constant.UpgradesType.ARMOR))
		{
			price = CarUpgradesConstants.LaserCarArmorPrice[level];
		}
		else if(selectedUpgradeType.Equals(Constant.UpgradesType.SIDEWEAPONS))
		{
			price = CarUpgradesConstants.LaserCarSideWeaponsPrice[level];
		}
		else if(selectedUpgradeType.Equals(Constant.UpgradesType.TURRETS))
		{
			price = CarUpgradesConstants.LaserCarSpecialCannonPrice[level];
		}
	}

	private void getPriceForBlastCar()
	{
		level = PreferenceManager.getUpgradeLevel(selectedCarType,selectedUpgradeType);
		if(selectedUpgradeType.Equals(Constant.UpgradesType.MAINWEAPONS))
		{
			price = CarUpgradesConstants.BlastCarMainWeaponsPrice[level];
		}
		else if(selectedUpgradeType.Equals(Constant.UpgradesType.ARMOR))
		{
			price = CarUpgradesConstants.BlastCarArmorPrice[level];
		}
		else if(selectedUpgradeType.Equals(Constant.UpgradesType.SIDEWEAPONS))
		{
			price = CarUpgradesConstants.BlastCarSideWeaponsPrice[level];
		}
		else if(selectedUpgradeType.Equals(Constant.UpgradesType.TURRETS))
		{
			price = CarUpgradesConstants.BlastCarSpecialCannonPrice[level];
		}
	}

}
