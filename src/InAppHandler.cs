/*
 * Handles Google Play in-app billing through the Prime31 GoogleIAB plugin and turns completed
 * purchases into game rewards. Start logs the store visit, resumes background music, keeps the
 * object across scene loads and runs the one-time initialize. OnEnable and OnDisable attach and
 * detach the plugin callbacks. Purchase calls record the product id in the static packageId and
 * ask the plugin to buy it. A success callback, an inventory query that finds the no-ads product,
 * or a receipt server answering "001" all end in updateDataOnInAppSuccess, which grants coins,
 * gold, ad removal or a level skip and raises the static events that store screens listen to.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Prime31;
using System;
using System.Linq;

public class InAppHandler : MonoBehaviour
{

	/// <summary>
	/// Guards initialize so GoogleIAB.init runs once per process, even though both this class and
	/// the store screen call initialize.
	/// </summary>
	private static bool initialized;

	public static bool areAdsDisabled;
	private HUDScript mHud;
	/// <summary>
	/// Static events let store screens react without holding a reference to this instance;
	/// CashPurchased and GoldPurchased carry the amount just granted.
	/// </summary>
	public static event Action<bool> AdStatusRecieved;
	public  static event Action<int> CashPurchased;
	public  static event Action<int> GoldPurchased;
	public  static event Action ContinuePurchased;
	public  static event Action AirstrikePurchased;
	/// <summary>
	/// Product id of the purchase in progress. The purchase methods set it, and WaitForRequest
	/// reads it to know what a verified receipt should grant, then clears it.
	/// </summary>
	public static string packageId = string.Empty;
	void Start()
	{
		EventLogManager.logGAEvents ("Level" + Constant.CURRENT_LEVEL + ":Store");
		// Restarts background music only when a BGMusic object exists and is not already playing.
		if (GameObject.Find("BGMusic") != null && !GameObject.Find("BGMusic").GetComponent<BGAudio>().audio.isPlaying)
		{
			GameObject.Find("BGMusic").GetComponent<BGAudio>().PlayGameMusic ();
		}
		// Keeps this object alive across scene loads, so plugin callbacks that arrive after a
		// scene change still reach a handler.
		DontDestroyOnLoad(this);

		initialize();
	}

	public static void initialize()
	{
		if (!initialized) {
			string yourKey = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";
				
			GoogleIAB.init( yourKey );
			initialized = true;
		} else {
			Debug.Log("InApp Already initialized.");
		}
	}

	/// <summary>
	/// Every handler added here is removed in OnDisable; the plugin events are static, so a handler
	/// left attached would keep calling a disabled or destroyed instance.
	/// </summary>
	void OnEnable()
	{

		// Listen to all events for illustration purposes
		GoogleIABManager.billingSupportedEvent += billingSupportedEvent;
		GoogleIABManager.billingNotSupportedEvent += billingNotSupportedEvent;
		GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
		GoogleIABManager.purchaseCompleteAwaitingVerificationEvent += purchaseCompleteAwaitingVerificationEvent;
		GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;
		GoogleIABManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
		GoogleIABManager.consumePurchaseFailedEvent += consumePurchaseFailedEvent;
	}

	private void AdStatus(bool status)
	{
		print("Ad Status = " + status.ToString());
	}


	void OnDisable()
	{
		// Remove all event handlers
		GoogleIABManager.billingSupportedEvent -= billingSupportedEvent;
		GoogleIABManager.billingNotSupportedEvent -= billingNotSupportedEvent;
		GoogleIABManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
		GoogleIABManager.purchaseCompleteAwaitingVerificationEvent -= purchaseCompleteAwaitingVerificationEvent;
		GoogleIABManager.purchaseSucceededEvent -= purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent -= purchaseFailedEvent;
		GoogleIABManager.consumePurchaseSucceededEvent -= consumePurchaseSucceededEvent;
		GoogleIABManager.consumePurchaseFailedEvent -= consumePurchaseFailedEvent;
	}

	void billingSupportedEvent()
	{
		Debug.Log("billingSupportedEvent");
	}
	//Restore Inapp Purchases
	public static void restorePurchase(){
		Debug.Log ("Inside restore purchase ");
		// Only the no-ads product is queried, because it is the one product this class never
		// consumes and so it stays owned.
		var skus = new string[]{"cce.noads"};
		GoogleIAB.queryInventory (skus);
	}

	void billingNotSupportedEvent(string error)
	{
		Debug.Log("billingNotSupportedEvent: " + error);
	}

	void queryInventorySucceededEvent(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus)
	{
		Prime31.Utils.logObject(purchases);
		Prime31.Utils.logObject(skus);
		Debug.Log("queryInventorySucceededEvent ");
		// An owned no-ads purchase goes through the same grant path as a fresh one, so a restore
		// sets AdsRemoved and hides ads again; any other owned products in the list are ignored.
		if(purchases.Exists(p => p.productId.Equals("cce.noads"))){
			updateDataOnInAppSuccess("cce.noads");
		}
	}
	void purchaseCompleteAwaitingVerificationEvent (string purchaseData, string signature)
	{
		Debug.Log ("purchaseCompleteAwaitingVerificationEvent. purchaseData: " + purchaseData + ", signature: " + signature);
	}

	/// <summary>
	/// Posts the receipt to a verification server and starts WaitForRequest to act on the reply;
	/// the returned WWW lets a caller watch the same request. The body holds the MD5 of the raw
	/// purchase data plus the URL-escaped purchase data, each value wrapped in quotes with no
	/// further JSON escaping.
	/// </summary>
	public WWW verifyReceiptForAndroid(string purchaseData, string signature)
	{
		string hash = CalculateMD5Hash(purchaseData);
		string encodedReceipt=WWW.EscapeURL(purchaseData);
		string jsonString = string.Format("\"api_key\" : {0}, \"game_package\" : {1} , \"hash\" : {2} , \"signature\" : {3} , \"signed_data\" : {4}", 
		                                  "\"YOUR_API_KEY\"",
		                                  "\"com.norrelia.criminal.car.escape\"",
		                                  "\""+hash+"\"",
		                                  "\""+signature+"\"",
		                                  "\""+encodedReceipt+"\"");
		// The doubled braces in the format string produce literal braces, which wrap the key list
		// into a JSON object.
		jsonString = string.Format ("{{{0}}}",jsonString);
		Debug.LogError ("verifyReceipt: hash " + hash);
		Hashtable headers = new Hashtable ();
			
		headers.Add ("Content-Type", "application/json");
		
		System.Text.UTF8Encoding encoding = new System.Text.UTF8Encoding();
		// The address comes from the RECEIPT_VERIFY_URL environment variable, or from a fixed
		// address when it is unset; giving WWW a body makes it send a POST.
		WWW www = new WWW(Environment.GetEnvironmentVariable("RECEIPT_VERIFY_URL") ?? "http://203.0.113.10/inapp/index.php/api/inapp/verify", encoding.GetBytes(jsonString),headers);
		StartCoroutine(WaitForRequest(www));
		return www;
	}

	/// <summary>
	/// Returns the MD5 digest as 32 uppercase hex characters. The input is encoded as ASCII, so any
	/// non-ASCII character becomes '?' before hashing, and the digest then differs from one taken
	/// over UTF-8 bytes.
	/// </summary>
	public string CalculateMD5Hash(string input)
	{
		// step 1, calculate MD5 hash from input
		System.Security.Cryptography.MD5 md5 = System.Security.Cryptography.MD5.Create();
		byte[] inputBytes = System.Text.Encoding.ASCII.GetBytes(input);
		byte[] hash = md5.ComputeHash(inputBytes);
		
		// step 2, convert byte array to hex string
		System.Text.StringBuilder sb = new System.Text.StringBuilder();
		for (int i = 0; i < hash.Length; i++)
		
			sb.Append(hash[i].ToString("X2"));
		return sb.ToString();
		
	}
	IEnumerator WaitForRequest(WWW www)
	{
		
		// Yielding a WWW suspends the coroutine until the request completes.
		yield return www;
		Debug.Log("++++++++***********++    "+www.error);
		// check for errors
		if (www.error == null)
		{
			string response=www.text;
			Debug.Log("+++++++++++++++++++++++++++    "+response);
			IDictionary search = (IDictionary)MiniJSON_InAPP.jsonDecode(response);
			Debug.Log("Debugging for dictionary    "+search["status_code"]);
			string statusCode =(string)search["status_code"];
			// Only "001" grants the stored packageId; any other code is logged and nothing is
			// granted, and when the request has an error only the log line above runs.
			if(statusCode.Equals("001")){
				Debug.Log("Purchase successful with Product_id: "+packageId);
				updateDataOnInAppSuccess(packageId);	
				packageId=string.Empty;
			}
			else{
				Debug.Log("Fake Purchase");
			}
		}
	}

	/// <summary>
	/// Grants straight from the plugin's success callback, without going through the server check.
	/// </summary>
	void purchaseSucceededEvent(GooglePurchase purchase)
	{
		Debug.Log("purchaseSucceededEvent: " + purchase);
		updateDataOnInAppSuccess(purchase.productId);
	}

	/// <summary>
	/// Maps a product id to its reward. Each currency branch consumes the product so it can be
	/// bought again, adds the coins or gold, raises CashPurchased or GoldPurchased, and logs a
	/// business event whose value is the price from the Constants tables times 100, cast to int (a
	/// price of 1.5 logs 150). Ids match exactly and are all distinct, so at most one branch runs,
	/// and an unknown id does nothing.
	/// </summary>
	private void updateDataOnInAppSuccess(string productID){
		Debug.Log ("updateDataOnInAppSuccess");
				if (productID.Equals ("cce0008")) {
						
						GoogleIAB.consumeProduct ("cce0008");
						PreferenceManager.addGameCoins (3500);
						CashPurchased(3500);
			// The InAppPriceForCash indices follow the order of the cash branches, from 0 for this
			// first pack to 5 for the last.
			EventLogManager.logGABusinessEvents("Store:IAP:Success",(int) (Constants.InAppPriceForCash[0]*100));
			EventLogManager.logGAEvents("Level"+Constant.CURRENT_LEVEL+"Cash"+3500+":Success");
		
				} 
				if (productID.Equals ("cce0009")) {
						
			Debug.Log("InAppID_Cash2");
						GoogleIAB.consumeProduct ("cce0009");
						PreferenceManager.addGameCoins (8000);
						CashPurchased(8000);
			EventLogManager.logGABusinessEvents("Store:IAP:Success",(int) (Constants.InAppPriceForCash[1]*100));
			EventLogManager.logGAEvents("Level"+Constant.CURRENT_LEVEL+"Cash"+8000+":Success");
				} 
				if (productID.Equals ("cce0010")) {
						
						GoogleIAB.consumeProduct ("cce0010");
						PreferenceManager.addGameCoins (25000);
						CashPurchased(25000);
			EventLogManager.logGABusinessEvents("Store:IAP:Success",(int) (Constants.InAppPriceForCash[2]*100));
			EventLogManager.logGAEvents("Level"+Constant.CURRENT_LEVEL+"Cash"+25000+":Success");
				} 
				if (productID.Equals ("cce0012")) {
						
						GoogleIAB.consumeProduct ("cce0012");
						PreferenceManager.addGameCoins (80000);
						CashPurchased(80000);
			EventLogManager.logGABusinessEvents("Store:IAP:Success",(int) (Constants.InAppPriceForCash[3]*100));
			EventLogManager.logGAEvents("Level"+Constant.CURRENT_LEVEL+"Cash"+80000+":Success");
				} 
				if (productID.Equals ("cce0013")) {
						
						GoogleIAB.consumeProduct ("cce0013");
						PreferenceManager.addGameCoins (250000);
						CashPurchased(250000);
			EventLogManager.logGABusinessEvents("Store:IAP:Success",(int) (Constants.InAppPriceForCash[4]*100));
			EventLogManager.logGAEvents("Level"+Constant.CURRENT_LEVEL+"Cash"+250000+":Success");
				} 
				if (productID.Equals ("cce0014")) {
						
						GoogleIAB.consumeProduct ("cce0014");
						PreferenceManager.addGameCoins (750000);
						CashPurchased(750000);
			EventLogManager.logGABusinessEvents("Store:IAP:Success",(int) (Constants.InAppPriceForCash[5]*100));
			EventLogManager.logGAEvents("Level"+Constant.CURRENT_LEVEL+"Cash"+750000+":Success");
				} 
				if (productID.Equals ("cce0001")) {
						
						GoogleIAB.consumeProduct ("cce0001");						
						// Gold packs read InAppPriceForGold in the same index order, from 0 here
						// to 5.
						PreferenceManager.addGameGold (35);
						GoldPurchased(35);
			EventLogManager.logGABusinessEvents("Store:IAP:Success",(int) (Constants.InAppPriceForGold[0]*100));
			EventLogManager.logGAEvents("Level"+Constant.CURRENT_LEVEL+"Gold"+35+":Success");
				} 
				if (productID.Equals ("cce0002")) {
						
						GoogleIAB.consumeProduct ("cce0002");
						PreferenceManager.addGameGold (75);
						GoldPurchased(75);
			EventLogManager.logGABusinessEvents("Store:IAP:Success",(int) (Constants.InAppPriceForGold[1]*100));
			EventLogManager.logGAEvents("Level"+Constant.CURRENT_LEVEL+"Gold"+75+":Success");
				}
				if (productID.Equals ("cce0003")) {
						
						GoogleIAB.consumeProduct ("cce0003");
						PreferenceManager.addGameGold (200);
						GoldPurchased(200);
			EventLogManager.logGABusinessEvents("Store:IAP:Success",(int) (Constants.InAppPriceForGold[2]*100));
			EventLogManager.logGAEvents("Level"+Constant.CURRENT_LEVEL+"Gold"+200+":Success");
				} 
				if (productID.Equals ("cce0005")) {
						
						GoogleIAB.consumeProduct ("cce0005");
						PreferenceManager.addGameGold (850);
						GoldPurchased(850);
			EventLogManager.logGABusinessEvents("Store:IAP:Success",(int) (Constants.InAppPriceForGold[3]*100));
			EventLogManager.logGAEvents("Level"+Constant.CURRENT_LEVEL+"Gold"+850+":Success");
				} 
				if (productID.Equals ("cce0006")) {
						
						GoogleIAB.consumeProduct ("cce0006");
						PreferenceManager.addGameGold (3000);
						GoldPurchased(3000);
			EventLogManager.logGABusinessEvents("Store:IAP:Success",(int) (Constants.InAppPriceForGold[4]*100));
			EventLogManager.logGAEvents("Level"+Constant.CURRENT_LEVEL+"Gold"+3000+":Success");
				} 
				if (productID.Equals ("cce0007")) {
						
						GoogleIAB.consumeProduct ("cce0007");
						PreferenceManager.addGameGold (7500);
						GoldPurchased(7500);
			EventLogManager.logGABusinessEvents("Store:IAP:Success",(int) (Constants.InAppPriceForGold[5]*100));
			EventLogManager.logGAEvents("Level"+Constant.CURRENT_LEVEL+"Gold"+7500+":Success");
		}
	
		// Ad removal is not consumed, so it stays owned and can be found again by restorePurchase
		// or by the already-owned recovery in purchaseFailedEvent.
		if(productID.Equals("cce.noads"))
		{
			Debug.Log("ads removed");
			AdManager.AdsRemoved=true;
			AdManager.hideAdmob();
			EventLogManager.logGABusinessEvents("Store:IAP:Success",(int)( 0.99*100));
			EventLogManager.logGAEvents("Level"+Constant.CURRENT_LEVEL+"RemoveAds:Success");
				} 
				 // Consumed like the currency packs; the reward itself is applied by
				 // onSkipLevelSuccess through the HUD of the current scene.
				 if (productID.Equals ("fkb.skiplvl")) {
						
						GoogleIAB.consumeProduct ("fkb.skiplvl");
						onSkipLevelSuccess ();
						EventLogManager.logGABusinessEvents("Store:IAP:Success",(int)( 0.99*100));
						EventLogManager.logGAEvents("Level"+Constant.CURRENT_LEVEL+"SkipLevel:Success");
				} 
	}

	/// <summary>
	/// Every failure is logged. When the plugin reports the item as already owned, the inventory
	/// query re-grants the no-ads product through queryInventorySucceededEvent.
	/// </summary>
	void purchaseFailedEvent(string error, int errorCode)
	{
		EventLogManager.logGAEvents ("Level"+Constant.CURRENT_LEVEL+":IAP:Fail");
		Debug.Log("purchaseFailedEvent: " + error);
		if (error.Contains ("Item Already Owned")) {
			Debug.Log("Item Already Owned, now querying");
			GoogleIAB.queryInventory(new string[]{"cce.noads"});
		}
	}
	
	void onSkipLevelSuccess()
	{
		var HUD=GameObject.Find("HUD").GetComponent<HUDScript>();
		if(HUD!=null)
		{
			HUD.skipLevel();
		}
	}

	void consumePurchaseSucceededEvent(GooglePurchase purchase)
	{
		Debug.Log("consumePurchaseSucceededEvent: " + purchase);
	}

	void consumePurchaseFailedEvent(string error)
	{
		Debug.Log("consumePurchaseFailedEvent: " + error);
	}
	/// <summary>
	/// Static entry point for buying ad removal; it records the id so that a verified receipt would
	/// grant it.
	/// </summary>
	public  static void Purchase_AdRemoval()
	{
		// Each purchase entry point first consumes the fixed test product id, then starts the real
		// purchase.
		cosumeAdTest ();	
		packageId="cce.noads";
		GoogleIAB.purchaseProduct ("cce.noads");
	}
	/// <summary>
	/// Instance entry point for buying any product id: it logs the attempt with the current level
	/// and stores the id in packageId before calling the plugin.
	/// </summary>
	public  void purchasItem(string itemID)
	{
		Debug.Log("BUy Gold Function");
		cosumeAdTest ();	
		EventLogManager.logGAEvents ("Level"+Constant.CURRENT_LEVEL+":IAP");
		packageId=itemID;
		GoogleIAB.purchaseProduct (itemID);
	}

	/// <summary>
	/// Static form of purchasItem with the same steps, callable without an instance.
	/// </summary>
	public static void purchaseBullets(string itemID)
	{
		cosumeAdTest ();	
		EventLogManager.logGAEvents ("Level"+Constant.CURRENT_LEVEL+":IAP");
		packageId=itemID;
		GoogleIAB.purchaseProduct(itemID);
	}
	//--------------test cosume item-----// 
	public  void consumeProduct(string itemID)
	{

		GoogleIAB.consumeProduct (itemID);
	}
	public static void cosumeAdTest()
	{
		GoogleIAB.consumeProduct ("android.test.purchased");
	}
}
