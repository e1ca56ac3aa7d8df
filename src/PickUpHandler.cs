/*
 * Runs the power-up upgrade panel. Double shot, double score, double coins and repair (saved under
 * BONUS) each have a stored upgrade level, which sets how much of their progress bar is shown and
 * which price is displayed. Buying spends coins, raises the level in PreferenceManager and
 * refreshes the top bar, bar and price text; with too few coins a dialog opens that can start an
 * in-app purchase chosen by that upgrade's price. showPickUpHandler opens the panel and fills in
 * prices and bars each time.
 */
using UnityEngine;
using System.Collections;

public class PickUpHandler : MonoBehaviour {

	public GameObject WeaponsStorePanel;

	public GameObject DoubleShotProgressBar;
	public GameObject DoubleScoreProgressBar;
	public GameObject DoubleCoinsProgressBar;
	public GameObject RepairProgressBar; 

	public GameObject InAppDialogPanel;

	/// <summary>
	/// Price of the last upgrade tried; the dialog text and StartInapp read it, so an upgrade
	/// method has to set it before the dialog opens.
	/// </summary>
	int price;
	/// <summary>
	/// Found on first use by getInAppHandler and reused after that.
	/// </summary>
	InAppHandler inapp;

	public TextMesh DoubleShotPriceText;
	public TextMesh DoubleScorePriceText;
	public TextMesh DoubleCoinsPriceText;
	public TextMesh RepairPriceText;

	public TextMesh inappPriceText;

	void Start () {

	}


	void Update () {

	}

	public void showPickUpHandler(){
		gameObject.SetActive (true);
		setUpgradesPrice ();
		updateUpgradesData ();
	}

	void getPriceForUpgrade(Constant.PowerUpType selectedPowerUp){}

	void updateUpgradesData(){
		updateDoubleShotProgressBar ();
		updateDoubleScoreProgressBar ();
		updateDoubleCoinsProgressBar ();
		updateRepairProgressBar ();
	}

	/// <summary>
	/// Each price is looked up by the current level, so level 0 shows the first entry; every saved
	/// level has to stay below its table's length.
	/// </summary>
	void setUpgradesPrice(){
		int level = PreferenceManager.getPowerUpsUpgradeLevel(Constant.PowerUpType.DOUBLEFIRE);
		DoubleShotPriceText.text = CarUpgradesConstants.PickUpDoubleFireePrice[level].ToString();
		level = PreferenceManager.getPowerUpsUpgradeLevel(Constant.PowerUpType.DOUBLESCORE);
		DoubleScorePriceText.text = CarUpgradesConstants.PickUpDoubleScorePrice[level].ToString();
		level = PreferenceManager.getPowerUpsUpgradeLevel(Constant.PowerUpType.DOUBLECOINS);
		DoubleCoinsPriceText.text = CarUpgradesConstants.PickUpDoubleCoinsPrice[level].ToString();
		level = PreferenceManager.getPowerUpsUpgradeLevel(Constant.PowerUpType.BONUS);
		RepairPriceText.text = CarUpgradesConstants.PickUpRepairHealthPrice[level].ToString();
	}

	/// <summary>
	/// Hides every segment, then shows the first level-many children; level 3 shows segments 0, 1
	/// and 2. The bar needs at least as many children as the highest level.
	/// </summary>
	public void updateDoubleShotProgressBar(){
		for(int i=0;i<DoubleShotProgressBar.transform.childCount;i++){
			DoubleShotProgressBar.transform.GetChild(i).gameObject.SetActive(false);
		}
		int j = PreferenceManager.getPowerUpsUpgradeLevel (Constant.PowerUpType.DOUBLEFIRE);
		for (int i=0; i<j; i++) {
			DoubleShotProgressBar.transform.GetChild(i).gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Same scheme as the double shot bar, driven by the double score level.
	/// </summary>
	public void updateDoubleScoreProgressBar(){
		for(int i=0;i<DoubleScoreProgressBar.transform.childCount;i++){
			DoubleScoreProgressBar.transform.GetChild(i).gameObject.SetActive(false);
		}
		int j = PreferenceManager.getPowerUpsUpgradeLevel (Constant.PowerUpType.DOUBLESCORE);
		for (int i=0; i<j; i++) {
			DoubleScoreProgressBar.transform.GetChild(i).gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Same scheme, driven by the double coins level.
	/// </summary>
	public void updateDoubleCoinsProgressBar(){
		for(int i=0;i<DoubleCoinsProgressBar.transform.childCount;i++){
			DoubleCoinsProgressBar.transform.GetChild(i).gameObject.SetActive(false);
		}
		int j = PreferenceManager.getPowerUpsUpgradeLevel (Constant.PowerUpType.DOUBLECOINS);
		for (int i=0; i<j; i++) {
			DoubleCoinsProgressBar.transform.GetChild(i).gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Same scheme, driven by the level saved under BONUS.
	/// </summary>
	public void updateRepairProgressBar(){
		for(int i=0;i<RepairProgressBar.transform.childCount;i++){
			RepairProgressBar.transform.GetChild(i).gameObject.SetActive(false);
		}
		int j = PreferenceManager.getPowerUpsUpgradeLevel (Constant.PowerUpType.BONUS);
		for (int i=0; i<j; i++) {
			RepairProgressBar.transform.GetChild(i).gameObject.SetActive(true);
		}
	}

	IEnumerator showInAppPanel(){
		InAppDialogPanel.SetActive (true);
		
		yield return new WaitForSeconds (0.2f);
		
		// Filled 0.2 seconds after the panel is enabled, with the price of the upgrade that could
		// not be paid for.
		inappPriceText.text = "Do you want to  \n  buy "+price+"  Gold?";
	}
	
	void InappDialogCloseButtonPressed(){
		InAppDialogPanel.SetActive (false);
	}
	void InappDialogBuyButtonPressed(){
		iTween.Stop ();
		StartInapp();
	}

	void StartInapp(){
		
		// Products are chosen by price band: up to 200, up to 450, then up to 1000. A price above
		// 1000 starts no purchase.
		if(price <= 200){
			getInAppHandler().purchasItem("cce0002");
		}
		else if (price <= 450 ) {
			getInAppHandler().purchasItem("cce0003");
		} 
		else if (price <=1000) {
			getInAppHandler().purchasItem("cce0006");
		}
	}
	
	InAppHandler getInAppHandler(){
		if (inapp == null) {
			// Looked up by object name only once; later calls return the cached component.
			inapp = GameObject.Find ("InAppHandler").GetComponent<InAppHandler> ();
		}
		return inapp;
	}


	void upgradeDoubleShot(){
		int level = PreferenceManager.getPowerUpsUpgradeLevel(Constant.PowerUpType.DOUBLEFIRE);
		// The level can only rise while level+1 is still a valid index, because the next price is
		// shown after buying. With four prices the level stops at 3. The check comes before price
		// is set, so a maxed-out upgrade leaves the previous price in place.
		if (level + 1 >= CarUpgradesConstants.PickUpDoubleFireePrice.Length)
			return;
		price = CarUpgradesConstants.PickUpDoubleFireePrice[level];

		if (PreferenceManager.GetGameCoins() >= price ) {
			PreferenceManager.addGameCoins(-price);
			PreferenceManager.setPowerUpsUpgradeLevel(Constant.PowerUpType.DOUBLEFIRE, level+1);
			GameObject.Find("TopBar").GetComponent<TopBarScript>().setTextValue();
			updateDoubleShotProgressBar();
			DoubleShotPriceText.text = CarUpgradesConstants.PickUpDoubleFireePrice[level+1].ToString();
		} else {
			// Clears the shared gems flag before the coin dialog opens.
			Constant.isGemsSelected = false;
			StartCoroutine(showInAppPanel());
		}
	}

	/// <summary>
	/// Same flow as upgradeDoubleShot, using the double score table and level.
	/// </summary>
	void upgradeDoubleScore(){
		int level = PreferenceManager.getPowerUpsUpgradeLevel(Constant.PowerUpType.DOUBLESCORE);
		if (level + 1 >= CarUpgradesConstants.PickUpDoubleScorePrice.Length)
			return;
		price = CarUpgradesConstants.PickUpDoubleScorePrice[level];
		
		if (PreferenceManager.GetGameCoins() >= price ) {
			PreferenceManager.addGameCoins(-price);
			PreferenceManager.setPowerUpsUpgradeLevel(Constant.PowerUpType.DOUBLESCORE, level+1);
			GameObject.Find("TopBar").GetComponent<TopBarScript>().setTextValue();
			updateDoubleScoreProgressBar();
			DoubleScorePriceText.text = CarUpgradesConstants.PickUpDoubleScorePrice[level+1].ToString();
		}else {
			Constant.isGemsSelected = false;
			StartCoroutine(showInAppPanel());
		}
	}

	/// <summary>
	/// Same flow as upgradeDoubleShot, using the repair table and the level saved under BONUS.
	/// </summary>
	void upgradeRepair(){
		int level = PreferenceManager.getPowerUpsUpgradeLevel(Constant.PowerUpType.BONUS);
		if (level + 1 >= CarUpgradesConstants.PickUpRepairHealthPrice.Length)
			return;
		price = CarUpgradesConstants.PickUpRepairHealthPrice[level];

		if (PreferenceManager.GetGameCoins() >= price ) {
			PreferenceManager.addGameCoins(-price);
			PreferenceManager.setPowerUpsUpgradeLevel(Constant.PowerUpType.BONUS, level+1);
			GameObject.Find("TopBar").GetComponent<TopBarScript>().setTextValue();
			updateRepairProgressBar();
			RepairPriceText.text = CarUpgradesConstants.PickUpRepairHealthPrice[level+1].ToString();
		} else {
			Constant.isGemsSelected = false;
			StartCoroutine(showInAppPanel());
		}
	}

	/// <summary>
	/// Same flow as upgradeDoubleShot, using the double coins table and level.
	/// </summary>
	void upgradeDoubleCoins(){
		int level = PreferenceManager.getPowerUpsUpgradeLevel(Constant.PowerUpType.DOUBLECOINS);
		if (level + 1 >= CarUpgradesConstants.PickUpDoubleCoinsPrice.Length)
			return;
		price = CarUpgradesConstants.PickUpDoubleCoinsPrice[level];

		if (PreferenceManager.GetGameCoins() >= price ) {
			PreferenceManager.addGameCoins(-price);
			PreferenceManager.setPowerUpsUpgradeLevel(Constant.PowerUpType.DOUBLECOINS, level+1);
			GameObject.Find("TopBar").GetComponent<TopBarScript>().setTextValue();
			updateDoubleCoinsProgressBar();
			DoubleCoinsPriceText.text = CarUpgradesConstants.PickUpDoubleCoinsPrice[level+1].ToString();
		} else {
			Constant.isGemsSelected = false;
			StartCoroutine(showInAppPanel());
		}
	}

	void okButtonAction(){
		// Shows the weapons store panel again and hides this one.
		WeaponsStorePanel.gameObject.SetActive (true);
		this.gameObject.SetActive (false);
	}
}
