/*
 * Runs the gun upgrade screen: Start slides the panel in, loads prices from Constant.GunsPrice,
 * caches the player's gold in totalCash and hides buy buttons for guns already owned. Each buy
 * method compares a price against that cached gold and, if affordable, goes through
 * purchaseGunAndUpdateText, which charges both the cache and the stored gold and records the gun;
 * otherwise it opens the not-enough-gold dialog. The next button spends fuel and hands off to
 * TopBarScript, which loads the level, and buying energy refills fuel for 10 gold.
 */
using UnityEngine;
using System.Collections;

public class StorePurchaseGunScript : MonoBehaviour {

	public GameObject Panel;
	public GameObject PurchaseEnergyDialog;
	
	private int   [] GunsPrice;

	public TextMesh totalCashText;
	public tk2dTextMesh  knifeGunPrice;
	public tk2dTextMesh  bubbleGunPrice;

	public TextMesh pistolGunPrice;
	public tk2dTextMesh gernadeGunPrice;
	public TextMesh shotGunPrice;

	public TextMesh knifeGunCount;
	public TextMesh bubbleGunCount;
	public TextMesh pistolGunCount;
	public TextMesh gernadeGunCount;
	public TextMesh shotGunCount;

	public GameObject DialogPanel;
	public GameObject NextButton;

	public GameObject overlay;

	int totalCash;

	public GameObject knifeGunButton;
	public GameObject bubbleGunButton;
	public GameObject pistolGunButton;
	public GameObject gernadeGunButton;
	public GameObject shotGunButton;

	// Use this for initialization
	void Start () {

		// Music is started only when a BGMusic object exists and is silent, so returning to this
		// screen does not restart a track already playing.
		if (GameObject.Find ("BGMusic") != null && !GameObject.Find ("BGMusic").GetComponent<BGAudio> ().audio.isPlaying) {
			GameObject.Find ("BGMusic").GetComponent<BGAudio> ().PlayGameMusic ();
		}

		StartCoroutine (startAnimation ());
		GunsPrice = Constant.GunsPrice;

		GA.Log("Level"+Constant.CURRENT_LEVEL +":Upgrade");

		// The flag is consumed here, so the next button appears once per level selection.
		if (Constant.isLevelSelected) {
			Constant.isLevelSelected=false;
			NextButton.SetActive(true);
		}
		Constant.Current_Scene=Constant.Scenes.UpgradeScene;
		totalCash = PreferenceManager.GetGameGold ();
		pistolGunPrice.text = GunsPrice [2].ToString ();
		shotGunPrice.text = GunsPrice [4].ToString ();

		// Records the pistol as purchased before the ownership checks below run.
		PreferenceManager.setPurchasedGunItem (Constant.Guns.Pistol);
		if (PreferenceManager.getPurchasedGunItem (Constant.Guns.ShotGun).Equals (Constant.Guns.ShotGun.ToString ())) {
			shotGunButton.SetActive(false);
		}

		if (PreferenceManager.getPurchasedGunItem (Constant.Guns.BubbleGun).Equals (Constant.Guns.BubbleGun.ToString ())) {
			bubbleGunButton.SetActive(false);
		}
		
		if (PreferenceManager.getPurchasedGunItem (Constant.Guns.Pistol).Equals (Constant.Guns.Pistol.ToString ())) {
			pistolGunButton.SetActive(false);
		}
		
		if (PreferenceManager.getPurchasedGunItem (Constant.Guns.Gernade).Equals (Constant.Guns.Gernade.ToString ())) {
			gernadeGunButton.SetActive(false);
		}



		
	}

	IEnumerator startAnimation()
	{
		iTween.MoveTo (Panel,new Vector3 (Panel.transform.position.x - 740.0f, Panel.transform.position.y, 18.0f), 1f);
		yield return new WaitForSeconds(1f);
	}


	public void DialogYesBtnAction(){
		
		Constant.Current_Scene=Constant.Scenes.Store;
		Application.LoadLevel (Constant.SceneNames.Store);
	}
	
	public void DialogNoBtnAction(){
		DialogPanel.SetActive (false);
	}

	public void nextbuttonPressed ()
	{

		
		if (checkIfEnergyEnough ()) {

			FuelManager.UseFuel();
			Constant.fromStoreToGamePlay = true;
			// Turning off the button's collider and showing the overlay stop a second press while
			// TopBarScript animates the fuel bar and loads the level.
			NextButton.transform.collider.enabled = false;
			overlay.SetActive (true);
			GameObject.Find ("TopBar").GetComponent<TopBarScript>().setGameData();
		
	}else
	{
			PurchaseEnergyDialog.SetActive(true);
		}
	}

	public bool checkIfEnergyEnough(){
		// A fuel value of exactly 0.1 counts as empty, while 0.11 is enough to play.
		if (PreferenceManager.getFuelValue () <= 0.1)
			return false;
		else
			return true;
	}

	public void PurchaseEnergyDialogYesBtnAction(){
		
		// Energy costs a fixed 10 gold; totalCash is refreshed afterwards so later gun purchases
		// compare against the reduced balance.
		if (PreferenceManager.GetGameGold () >= 10) {
			
			PreferenceManager.addGameGold (-10);
			totalCash = PreferenceManager.GetGameGold ();
			PreferenceManager.setFuelValue (1f);
			PurchaseEnergyDialog.SetActive (false);
			GameObject.Find ("TopBar").GetComponent<TopBarScript>().setGameData();
		} else {
			DialogPanel.SetActive (true);
		}
	}
	
	public void PurchaseEnergyDialogNoBtnAction(){
		PurchaseEnergyDialog.SetActive (false);
	}

	void pistolGun()
	{
		// Price index 2 is the pistol; the other buy methods use 0 for the knife, 1 for the bubble
		// gun and 4 for the shotgun.
		if (GunsPrice [2] <= totalCash) {

			purchaseGunAndUpdateText(2,Constant.Guns.Pistol);
			pistolGunCount.text = PreferenceManager.getPurchasedGunItem (Constant.Guns.Pistol);
			pistolGunButton.SetActive(false);
		} else {
			DialogPanel.SetActive (true);
		}
	}

	void shotGun()
	{
		if (GunsPrice [4] <= totalCash) {
			purchaseGunAndUpdateText(4,Constant.Guns.ShotGun);
			shotGunCount.text = PreferenceManager.getPurchasedGunItem (Constant.Guns.ShotGun);
			shotGunButton.SetActive(false);
		} else {
			DialogPanel.SetActive (true);
		}
	}

	void purchaseKnifeGun()
	{
		if (GunsPrice [0] <= totalCash) {
			
			purchaseGunAndUpdateText(0,Constant.Guns.KnifeGun);
			knifeGunCount.text = PreferenceManager.getPurchasedGunItem (Constant.Guns.KnifeGun);
			knifeGunButton.SetActive(false);
		} else {
			DialogPanel.SetActive (true);
		}
	}

	void purchaseBubbleGun()
	{
		if (GunsPrice [1] <= totalCash) {
			
			purchaseGunAndUpdateText(1,Constant.Guns.BubbleGun);
			bubbleGunCount.text = PreferenceManager.getPurchasedGunItem (Constant.Guns.BubbleGun);
			bubbleGunButton.SetActive(false);
		} else {
			DialogPanel.SetActive (true);
		}
	}



	private void purchaseGunAndUpdateText(int i, Constant.Guns gun)
	{
		// The cached totalCash and the stored gold are both reduced, keeping later affordability
		// checks in step with what was saved; with 500 gold and a price of 200, both end at 300.
		totalCash = totalCash - GunsPrice [i];
		PreferenceManager.addGameGold (-GunsPrice [i]);
		GameObject.Find ("TopBar").GetComponent<TopBarScript>().setGameData();
		PreferenceManager.setPurchasedGunItem (gun);
		AchievementController.UnlockAchievement ("YOUR_ACHIEVEMENT_ID_1");
		AchievementController.UnlockAchievement ("YOUR_ACHIEVEMENT_ID_2");
	}

	void BackButtonPressed()
	{
		Application.LoadLevel (Constant.SceneNames.Level_Select);
	}


}
