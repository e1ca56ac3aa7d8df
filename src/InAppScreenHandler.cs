/*
 * Runs the store screen. On start it slides the main container left, picks the cash or gold panel
 * from Constant.isGemsSelected, sets Constant.Current_Scene to match and refreshes the top bar. It
 * listens to InAppHandler's static purchase events so that each granted pack redraws the top bar,
 * and its button handlers pass ad removal and restore requests on to InAppHandler. Switching
 * between the main container and a panel hides one, shows the other, shifts it 800 units right and
 * tweens it back over one second, so it slides in from the right; the back button stops all tweens
 * and loads the car store scene.
 */
using UnityEngine;
using System.Collections;
using Prime31;


public class InAppScreenHandler : MonoBehaviour
{
	[SerializeField]
	private GameObject CashPanel;
	[SerializeField]
	private GameObject GoldPanel;
	[SerializeField]
	private GameObject MainContainer;
	[SerializeField]
	private GameObject TopBar;
	InAppHandler inapp;
	
	void Start()
	{
		Constant.fromStoreToGamePlay = false;
		StartCoroutine (startAnimation ());
		GA.Log ("Level"+Constant.CURRENT_LEVEL+":Store");
		// Caches the persistent InAppHandler, found by object name. Calling initialize again is
		// still fine, because its guard makes a second call only log a message.
		inapp=GameObject.Find("InAppHandler").GetComponent<InAppHandler>();
		InAppHandler.initialize ();
		reloadCash ();
		if(Constant.isGemsSelected){
			CashPanel.SetActive(false);
			GoldPanel.SetActive(true);
			Constant.Current_Scene=Constant.Scenes.BuyGold;
		}
		else {
			CashPanel.SetActive(true);
			GoldPanel.SetActive(false);
			Constant.Current_Scene=Constant.Scenes.BuyCash;
		}
			AdManager.ShowPHContent("store_open");
		GameObject.Find("TopBar").GetComponent<TopBarScript>().setTextValue();
	}
	private IEnumerator startAnimation(){
		// Shifts the main container 850 units left over one second.
		iTween.MoveTo (MainContainer, new Vector3 (MainContainer.transform.position.x-850f,MainContainer.transform.position.y,MainContainer.transform.position.z),1f);
		yield return new WaitForSeconds (1f);
	}
	public void devicePauseButtonPressed()
	{
		GameObject.Find("GameState").GetComponent<GameState>().onBackPressed();
	}

	void OnEnable()
	{
		// Each subscription is paired with a removal in OnDisable, because these events are static
		// and outlive this screen.
		InAppHandler.AdStatusRecieved+=AdStatus;
		InAppHandler.CashPurchased +=updateCash;
		InAppHandler.GoldPurchased +=updateGold;
	}
	
	void OnDisable()
	{
		InAppHandler.AdStatusRecieved-=AdStatus;
		InAppHandler.CashPurchased -=updateCash;
		InAppHandler.GoldPurchased -=updateGold;
	}

	void updateCash(int c)
	{
		print("cash bought" + c.ToString());
		reloadCash();
	      
	}
	void updateGold(int c)
	{
		print("cash bought" + c.ToString());
		reloadGold();
	       
	}
	
	void reloadGold()
	{
		GameObject.Find("TopBar").GetComponent<TopBarScript>().setTextValue();
	}
	
	
	void reloadCash()
	{
		GameObject.Find("TopBar").GetComponent<TopBarScript>().setTextValue();
	      
	}
	/// <summary>
	/// A status of true hides ads, with the same effect as a successful no-ads purchase in
	/// InAppHandler.
	/// </summary>
	void AdStatus(bool status)
	{
		print("Ad Status = " + status.ToString());
		if(status)
		{
			AdManager.AdsRemoved=true;
			AdManager.hideAdmob();
		}
		
	}
  void FreeGoldBtn()
	{
	}
	
	
	void restorePurchase()
	{
		InAppHandler.restorePurchase();
	}
	void showCashPanel()
	{
		StartCoroutine(ShowCashPanelAnim());
		
	}
	//Animating Cash Panel
	private IEnumerator ShowCashPanelAnim()
	{
		Constant.Current_Scene=Constant.Scenes.BuyCash;
		MainContainer.SetActive(false);
		CashPanel.SetActive(true);
		// Moves the panel 800 units right, then tweens it back to its starting x, so it slides in
		// from the right over one second.
		CashPanel.transform.position = new Vector3 (CashPanel.transform.position.x+800f, CashPanel.transform.position.y, CashPanel.transform.localPosition.z);
		iTween.MoveTo (CashPanel, new Vector3 (CashPanel.transform.position.x-800f,CashPanel.transform.position.y,CashPanel.transform.localPosition.z),1f);
		yield return new WaitForSeconds (1f);
	}
	//animateCashPanel
	public void hideCashPanel()
	{
		StartCoroutine(HideCashPanelAnim());
		
	}
	private IEnumerator HideCashPanelAnim()
	{
		CashPanel.SetActive(false);
		MainContainer.SetActive(true);
		// The main container comes back the same way, sliding in from 800 units to the right.
		MainContainer.transform.position = new Vector3 (MainContainer.transform.position.x+800f, MainContainer.transform.position.y, MainContainer.transform.localPosition.z);
		iTween.MoveTo (MainContainer, new Vector3 (MainContainer.transform.position.x-800f, MainContainer.transform.position.y,MainContainer.transform.localPosition.z),1f);
		yield return new WaitForSeconds (1f);
	}
	void showGoldPanel()
	{
		StartCoroutine(ShowGoldPanelAnim());
		
	}
	private IEnumerator ShowGoldPanelAnim()
	{
		Constant.Current_Scene=Constant.Scenes.BuyGold;
		MainContainer.SetActive(false);
		GoldPanel.SetActive(true);
		GoldPanel.transform.position = new Vector3 (GoldPanel.transform.position.x+800f, GoldPanel.transform.position.y, GoldPanel.transform.localPosition.z);
		iTween.MoveTo (GoldPanel, new Vector3 (GoldPanel.transform.position.x-800f,GoldPanel.transform.position.y,GoldPanel.transform.localPosition.z),1f);
		yield return new WaitForSeconds (1f);
	}
	//animateGoldPanel
	private IEnumerator HideGoldPaneAnim()
	{
		GoldPanel.SetActive(false);
		MainContainer.SetActive(true);
		MainContainer.transform.position = new Vector3 (MainContainer.transform.position.x+800f, MainContainer.transform.position.y, MainContainer.transform.localPosition.z);
		iTween.MoveTo (MainContainer, new Vector3 (MainContainer.transform.position.x-800f, MainContainer.transform.position.y,MainContainer.transform.localPosition.z),1f);
		yield return new WaitForSeconds (1f);
	}
	public void hideGoldPanel()
	{
		StartCoroutine(HideGoldPaneAnim());
		
	}
	void removeADs()
	{
		GA.Log ("Level"+Constant.CURRENT_LEVEL+":IAP");
		// Only starts the purchase; the ads are removed later, in InAppHandler's callbacks.
		InAppHandler.Purchase_AdRemoval();
	}
	
	void resetAds()
	{
	}
	public void BackButtonPressed()
	{
		Constant.Current_Scene=Constant.Scenes.CarStoreScene;
		// Stops every running iTween before the scene changes.
		iTween.Stop();
		Application.LoadLevel(Constant.SceneNames.CarStoreScene);
		
	}
	void earnCoinsButtonPressed()
	{
	}
}
