/*
 * Builds the shop scenes from parts in the test engine and checks their prices, purchases, fuel
 * use and ads. ShopTest supplies what every shop scene relies on: the splash's persistent objects,
 * empty target scenes, and scripts whose public TextMesh and GameObject fields are filled by
 * reflection. The tests cover the in-app store with unpaid and paid billing, receipt checking
 * against a local server, the level select pages and buttons, the gun store's gold and fuel, and
 * when ads are requested.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using Prime31;
using UnityEngine;
using Xunit;

// The shops: in-app store, level select, gun store and ads.
public abstract class ShopTest : GameTest
{
	/// <summary>The splash's persistent fuel manager, in-app handler and Upsight manager, with the fuel the main menu fills on a first run.</summary>
	protected static void Persistent (float fuel = 1f)
	{
		// Fuel is saved before the objects are built so FuelManager starts from it. The default 1
		// stands for the full tank a first run gets on the menu.
		PreferenceManager.setFuelValue (fuel);
		Engine.Build (() => {
			new GameObject ("FuelManager").AddComponent<FuelManager> ();
			new GameObject ("InAppHandler").AddComponent<InAppHandler> ();
			Upsight ();
		});
		// One step lets the new objects start before the test builds its scene.
		Engine.Step ();
	}

	/// <summary>Empty scenes the tests load.</summary>
	protected static void Scenes (params string[] names)
	{
		foreach (string name in names)
			Engine.RegisterScene (name, () => { });
	}

	/// <summary>Gives every unset public TextMesh and GameObject field of a script an object of the field's name under it.</summary>
	protected static T Filled<T> (T script) where T : MonoBehaviour
	{
		// Only fields still null are filled, so references a test sets first are kept. Each new
		// object is named after its field, so Shown can find it by name.
		foreach (FieldInfo f in typeof (T).GetFields ())
			if (f.GetValue (script) == null && f.FieldType == typeof (TextMesh))
				f.SetValue (script, Text (f.Name, script.gameObject));
			else if (f.GetValue (script) == null && f.FieldType == typeof (GameObject))
				f.SetValue (script, Obj (f.Name, null, script.gameObject));
		return script;
	}

	protected static TopBarScript TopBar ()
	{
		return Filled (Obj ("TopBar").AddComponent<TopBarScript> ());
	}

	protected static string Shown (string label)
	{
		// Finds the label by its object name; TopBar's fields make names such as "cashValue" and
		// "goldValue".
		return GameObject.Find (label).GetComponent<TextMesh> ().text;
	}
}

public class ShopInAppTests : ShopTest
{
	InAppScreenHandler screen;
	InAppCashHandler cash;
	InAppGoldHandler gold;

	/// <summary>
	/// Builds the in-app store with its cash and gold panels under one Store object. The screen's
	/// private panel fields are set by reflection, to the existing panel of that name, or to a new
	/// object for MainContainer.
	/// </summary>
	void BuildStore ()
	{
		Persistent ();
		Scenes (Constant.SceneNames.CarStoreScene);
		Engine.Build (() => {
			TopBar ();
			GameObject go = Obj ("Store");
			cash = Filled (Obj ("CashPanel", null, go).AddComponent<InAppCashHandler> ());
			gold = Filled (Obj ("GoldPanel", null, go).AddComponent<InAppGoldHandler> ());
			screen = go.AddComponent<InAppScreenHandler> ();
			foreach (string field in new[] { "CashPanel", "GoldPanel", "MainContainer" })
				typeof (InAppScreenHandler).GetField (field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue (screen, GameObject.Find (field) ?? Obj (field));
		});
		// Two steps let the panels start and fill their prices before the tests read them.
		Engine.Step (2);
	}

	[Fact]
	public void StoreShowsPacksAndRefusesUnpaidPurchaseRestoreAndAdRemoval ()
	{
		BuildStore ();
		Assert.True (cash.gameObject.activeSelf);
		Assert.False (gold.gameObject.activeSelf);
		Assert.Equal ("$ 0.99", cash.item1Price.text);
		Assert.Equal ("$ 99.99", cash.item6Price.text);
		Assert.Equal ("8000 COINS", cash.item2Description.text);
		Assert.Equal ("120", Shown ("cashValue"));

		cash.SendMessage ("offerCash6Selected");
		screen.SendMessage ("showGoldPanel");
		Engine.Step ();
		gold.SendMessage ("offerGold6Selected");
		screen.SendMessage ("restorePurchase");
		screen.SendMessage ("removeADs");
		Engine.Run (1f);
		Assert.True (gold.gameObject.activeSelf);
		Assert.Equal ("7500 GEMS", gold.item6Description.text);
		Assert.Equal (3, Engine.Logs.FindAll (l => l.StartsWith ("purchaseFailedEvent")).Count);
		Assert.Equal (120, PreferenceManager.GetGameCoins ());
		Assert.Equal (5, PreferenceManager.GetGameGold ());
		Assert.False (AdManager.AdsRemoved);

		// Back from the store goes to the car store.
		screen.BackButtonPressed ();
		Engine.Step ();
		Assert.Equal (Constant.SceneNames.CarStoreScene, Engine.LoadedScene);
		AssertNoExceptions ();
	}

	// A paid pack credits what its button shows; paid ad removal removes ads (billing paid in test only).
	[Fact]
	public void PaidPacksCreditTheAmountsTheyShow ()
	{
		GoogleIAB.TestPaid = true;
		BuildStore ();
		screen.SendMessage ("showGoldPanel");
		Engine.Step ();
		TextMesh[] cashShown = { cash.item1Description, cash.item2Description, cash.item3Description, cash.item4Description, cash.item5Description, cash.item6Description };
		TextMesh[] goldShown = { gold.item1Description, gold.item2Description, gold.item3Description, gold.item4Description, gold.item5Description, gold.item6Description };
		// Before each pair of purchases it saves the amounts, then checks that each credited
		// difference reads exactly as its pack's description.
		for (int i = 0; i < 6; i++) {
			int coins = PreferenceManager.GetGameCoins (), gems = PreferenceManager.GetGameGold ();
			cash.SendMessage ("offerCash" + (i + 1) + "Selected");
			gold.SendMessage ("offerGold" + (i + 1) + "Selected");
			Assert.Equal (cashShown[i].text, (PreferenceManager.GetGameCoins () - coins) + " COINS");
			Assert.Equal (goldShown[i].text, (PreferenceManager.GetGameGold () - gems) + " GEMS");
		}
		// 1116500 is the six coin packs together and 11660 the six gem packs, added to the
		// starting 120 coins and 5 gems.
		Assert.Equal ((120 + 1116500).ToString (), Shown ("cashValue"));
		Assert.Equal ((5 + 11660).ToString (), Shown ("goldValue"));
		screen.SendMessage ("removeADs");
		Assert.True (AdManager.AdsRemoved);
		AssertNoExceptions ();
	}

	[Fact]
	public void ReceiptVerificationAnswersFakePurchaseAndCreditsNothing ()
	{
		// Binding to port 0 lets the system pick a free port, which is freed again and handed to
		// the local verify server.
		TcpListener free = new TcpListener (IPAddress.Loopback, 0);
		free.Start ();
		int port = ((IPEndPoint)free.LocalEndpoint).Port;
		free.Stop ();
		ReceiptVerifyServer server = new ReceiptVerifyServer (port);
		server.Start ();
		Environment.SetEnvironmentVariable ("RECEIPT_VERIFY_URL", server.Url);
		try {
			Persistent ();
			InAppHandler handler = GameObject.Find ("InAppHandler").GetComponent<InAppHandler> ();
			handler.purchasItem (Constants.InAppID_Gold6);
			// Sends a receipt whose product id does not match the pending gold purchase. The
			// server's answer makes the handler log "Fake Purchase" and leaves gold at 5.
			WWW www = handler.verifyReceiptForAndroid ("{\"productId\":\"cce0007\"}", "signature");
			// The request is answered off the main thread, so it polls up to 1000 times, sleeping
			// 5 ms and stepping once each time, for about five seconds.
			for (int i = 0; i < 1000 && !Engine.Logs.Contains ("Fake Purchase"); i++) {
				Thread.Sleep (5);
				Engine.Step ();
			}
			Assert.Equal (server.Url, www.url);
			Assert.Contains ("Fake Purchase", Engine.Logs);
			Assert.Equal (5, PreferenceManager.GetGameGold ());
			AssertNoExceptions ();
		} finally {
			Environment.SetEnvironmentVariable ("RECEIPT_VERIFY_URL", null);
			server.Stop ();
		}
	}
}

public class ShopLevelSelectTests : ShopTest
{
	LevelLoad load;
	GameObject[] pages = new GameObject[4];

	static Vector3 LevelPosition (int level)
	{
		// Ten levels per page, placed left to right: level 1 is at x 100, level 10 at 1000, and
		// level 11 at 100 again on the next page. Every level shares the y of 300 that Fling and
		// Press use.
		return new Vector3 (100 * ((level - 1) % 10) + 100, 300, 0);
	}

	/// <summary>
	/// Builds four pages of ten levels. Each level has a sprite whose id shows locked or open, a 50
	/// by 50 collider for presses, and four hidden child marks for stars. The next and back buttons
	/// come from Filled and get colliders.
	/// </summary>
	void BuildLevelSelect ()
	{
		TopBar ();
		Obj ("Camera", "MainCamera").AddComponent<Camera> ().transform.position = new Vector3 (640, 360, -10);
		load = Obj ("LevelSelect").AddComponent<LevelLoad> ();
		load.Levels = new GameObject[40];
		for (int p = 0; p < 4; p++) {
			pages[p] = Obj ("LevelUpTo" + (p + 1) * 10);
			for (int n = p * 10 + 1; n <= p * 10 + 10; n++) {
				GameObject level = Obj (n.ToString (), null, pages[p]);
				level.transform.position = LevelPosition (n);
				level.AddComponent<tk2dSprite> ();
				level.AddComponent<BoxCollider> ().size = new Vector3 (50, 50, 1);
				for (int c = 0; c < 4; c++)
					Obj ("mark" + c, null, level).AddComponent<tk2dSprite> ().gameObject.SetActive (false);
				load.Levels[n - 1] = level;
			}
		}
		load.LevelUpTo10 = pages[0];
		load.LevelUpTo20 = pages[1];
		load.LevelUpTo30 = pages[2];
		load.LevelUpTo40 = pages[3];
		Filled (load);
		load.nextButton.AddComponent<BoxCollider> ();
		load.backButton.AddComponent<BoxCollider> ();
	}

	void Setup ()
	{
		Persistent ();
		Engine.RegisterScene (Constant.SceneNames.Level_Select, BuildLevelSelect);
		Scenes ("lvl1", Constant.SceneNames.UpgradeScene, Constant.SceneNames.MainMenu);
		Engine.LoadScene (Constant.SceneNames.Level_Select);
		// 1.1 seconds let the level select settle on its first page.
		Engine.Run (1.1f);
	}

	void Fling (float from, float to)
	{
		// Mouse down at one x and up at another is a swipe. Right to left moves to the next page,
		// and the run lets the page slide finish.
		Engine.Mouse (true, new Vector3 (from, 300, 0));
		Engine.Step ();
		Engine.Mouse (false, new Vector3 (to, 300, 0));
		Engine.Step ();
		Engine.Run (1.1f);
	}

	void Press (int level)
	{
		// The mouse is released over the level so the press handler can find which level was hit.
		Engine.Mouse (false, LevelPosition (level));
		Engine.Step ();
		load.SendMessage ("LevelButtonPress");
	}

	[Fact]
	public void PagesFlingBothWaysAndBackGoesToMainMenu ()
	{
		Setup ();
		Assert.True (pages[0].activeSelf);
		Assert.False (load.backButton.activeSelf);
		Fling (700, 300);
		Assert.True (pages[1].activeSelf);
		Assert.False (pages[0].activeSelf);
		Assert.True (load.backButton.activeSelf);
		Fling (300, 700);
		Assert.True (pages[0].activeSelf);
		Assert.False (pages[1].activeSelf);
		Assert.Equal (LevelPosition (1).x, load.Levels[0].transform.position.x, 3);
		load.SendMessage ("BackButtonPressed");
		Engine.Step ();
		Assert.Equal (Constant.SceneNames.MainMenu, Engine.LoadedScene);
		AssertNoExceptions ();
	}

	// A level shows open with its stars once unlocked; the first play of level 1 uses fuel and
	// starts it, later presses open the upgrade scene; the first page shown is the one with the newest level.
	[Fact]
	public void UnlockedLevelsShowStarsAndDecideWhereAPressGoes ()
	{
		Setup ();
		// Only level 1 is open on a fresh save, sprite id 1 against 0 for locked.
		Assert.Equal (1, load.Levels[0].GetComponent<tk2dSprite> ().spriteId);
		Assert.Equal (0, load.Levels[1].GetComponent<tk2dSprite> ().spriteId);
		Assert.False (load.Levels[1].transform.GetChild (1).gameObject.activeSelf);
		Press (1);
		// The first play of level 1 takes one level's fuel, 0.1, and after 0.6 seconds loads the
		// level.
		Engine.Run (0.6f);
		Assert.Equal ("lvl1", Engine.LoadedScene);
		Assert.InRange (PreferenceManager.getFuelValue (), 0.89f, 0.91f);

		PreferenceManager.setLevelStars (1, 1, 2);
		PreferenceManager.SetIsLevelComplete (1, 2, true);
		PreferenceManager.SetIsLevelComplete (1, 11, true);
		Engine.LoadScene (Constant.SceneNames.Level_Select);
		Engine.Run (1.1f);
		// With level 11 complete, the page opened is the second one, which holds it.
		Assert.True (pages[1].activeSelf);
		Transform level1 = load.Levels[0].transform;
		Assert.Equal (new[] { 6, 7, 0 }, new[] { 1, 2, 3 }.Select (j => level1.GetChild (j).GetComponent<tk2dSprite> ().spriteId));
		Assert.True (level1.GetChild (3).gameObject.activeSelf);
		Assert.Equal (1, load.Levels[1].GetComponent<tk2dSprite> ().spriteId);
		Assert.Equal (1, load.Levels[10].GetComponent<tk2dSprite> ().spriteId);
		Assert.Equal (0, load.Levels[11].GetComponent<tk2dSprite> ().spriteId);
		Press (11);
		// Pressing level 11 again opens the upgrade scene with CURRENT_LEVEL set to 11. It uses no
		// more fuel, only the refill moves it above 0.9.
		Engine.Step ();
		Assert.Equal (Constant.SceneNames.UpgradeScene, Engine.LoadedScene);
		Assert.Equal (11, Constant.CURRENT_LEVEL);
		Assert.InRange (PreferenceManager.getFuelValue (), 0.89f, 0.95f);
		AssertNoExceptions ();
	}
}

public class ShopGunStoreTests : ShopTest
{
	StorePurchaseGunScript store;

	void BuildGunStore (int gold, float fuel)
	{
		// Adds the difference so gold ends at exactly the value given, since nothing else sets
		// gold directly.
		PreferenceManager.addGameGold (gold - PreferenceManager.GetGameGold ());
		Persistent (fuel);
		Scenes ("lvl3", Constant.SceneNames.Store);
		// The store is built as if level 3 were chosen, which is why Next loads "lvl3".
		Constant.isLevelSelected = true;
		Constant.CURRENT_LEVEL = 3;
		Engine.Build (() => {
			TopBar ();
			store = Filled (Obj ("GunStore").AddComponent<StorePurchaseGunScript> ());
			// The dialogs, the overlay and the Next button start hidden, so the tests can see the
			// store turn each of them on.
			foreach (GameObject go in new[] { store.NextButton, store.PurchaseEnergyDialog, store.DialogPanel, store.overlay })
				go.SetActive (false);
			store.NextButton.AddComponent<BoxCollider> ();
		});
		Engine.Step (2);
	}

	[Fact]
	public void BuyAGunWithGoldThenNextUsesFuelAndStartsTheLevel ()
	{
		BuildGunStore (50, 1f);
		// The pistol button starts hidden and Next is shown; the shotgun costs 40.
		Assert.True (store.NextButton.activeSelf);
		Assert.False (store.pistolGunButton.activeSelf);
		Assert.Equal ("40", store.shotGunPrice.text);
		store.SendMessage ("purchaseKnifeGun");
		// The knife gun costs 10 gold: 50 becomes 40, the top bar shows it and the knife's button
		// is hidden.
		Assert.Equal (40, PreferenceManager.GetGameGold ());
		Assert.Equal ("40", Shown ("goldValue"));
		Assert.Equal ("KnifeGun", store.knifeGunCount.text);
		Assert.False (store.knifeGunButton.activeSelf);
		store.nextbuttonPressed ();
		// Next shows the overlay, takes 0.1 fuel and loads the level 0.6 seconds later.
		Assert.True (store.overlay.activeSelf);
		Assert.Equal (0.9f, PreferenceManager.getFuelValue (), 3);
		Engine.Run (0.6f);
		Assert.Equal ("lvl3", Engine.LoadedScene);
		AssertNoExceptions ();
	}

	// A gun costs its price in gold, at most what is left; a refill costs 10 gold when fuel is
	// below one level's worth (0.1), and the gold it spends is no longer there for guns.
	[Fact]
	public void GoldPaysGunsAndEnergyUpToWhatIsLeft ()
	{
		BuildGunStore (40, 0.05f);
		store.nextbuttonPressed ();
		Assert.True (store.PurchaseEnergyDialog.activeSelf);
		store.PurchaseEnergyDialogYesBtnAction ();
		Assert.False (store.PurchaseEnergyDialog.activeSelf);
		Assert.Equal (1f, PreferenceManager.getFuelValue ());
		// The refill costs 10: 40 gold becomes 30 and fuel returns to 1.
		Assert.Equal (30, PreferenceManager.GetGameGold ());
		store.SendMessage ("shotGun");
		// 30 gold is short of the shotgun's 40, so the dialog opens and nothing is bought.
		Assert.True (store.DialogPanel.activeSelf);
		Assert.Equal (30, PreferenceManager.GetGameGold ());
		Assert.Equal ("", PreferenceManager.getPurchasedGunItem (Constant.Guns.ShotGun));
		store.SendMessage ("purchaseBubbleGun");
		store.SendMessage ("purchaseKnifeGun");
		// The bubble gun and the knife gun use up the last 30 gold.
		Assert.Equal (0, PreferenceManager.GetGameGold ());
		Assert.Equal ("KnifeGun", PreferenceManager.getPurchasedGunItem (Constant.Guns.KnifeGun));
		store.DialogNoBtnAction ();
		// With no gold left, a refill opens the dialog, and answering yes there goes to the store.
		store.PurchaseEnergyDialogYesBtnAction ();
		Assert.True (store.DialogPanel.activeSelf);
		store.DialogYesBtnAction ();
		Engine.Step ();
		Assert.Equal (Constant.SceneNames.Store, Engine.LoadedScene);
		AssertNoExceptions ();
	}
}

public class ShopAdsTests : ShopTest
{
	[Fact]
	public void AppOpensAndInterstitialsShowOnceLoadedUntilAdsAreRemoved ()
	{
		// a player past level 2 starts the game: the launch placement and the menu's top banner
		PreferenceManager.SetIsLevelComplete (1, 2, true);
		GameScenes.RegisterAll ();
		Engine.LoadScene ("Splash");
		Engine.Run (1.1f);
		Assert.Contains ("Upsight.sendContentRequest game_launch", Engine.Logs);
		Assert.Contains ("BannerView.LoadAd " + AdManager.AdMob_BannerAd + " Top", Engine.Logs);
		Assert.Contains ("BannerView.Show Top", Engine.Logs);
		Assert.True (AdManager.isTopBannerLoaded);
		Engine.Pause (true);
		Engine.Pause (false);
		Assert.Contains ("Upsight.sendContentRequest game_resume", Engine.Logs);
		AdManager.LoadMopubInterstitial ();
		AdManager.ShowMopubInterstitial ();
		AdManager.ShowMopubInterstitial ();
		AdManager.ShowAdmonInterstitial ();
		AdManager.ShowPHContent (AdManager.PH_STOREOPEN);
		Assert.Equal (2, Engine.Logs.FindAll (l => l == "Upsight.requestAppOpen").Count);
		Assert.Equal (3, Engine.Logs.FindAll (l => l.StartsWith ("InterstitialAd.LoadAd")).Count);
		Assert.Equal (2, Engine.Logs.FindAll (l => l.StartsWith ("InterstitialAd.Show")).Count);
		Assert.Contains ("Upsight.sendContentRequest store_open", Engine.Logs);

		// With ads removed, every load and show call is skipped, so none of them logs anything.
		AdManager.AdsRemoved = true;
		Engine.Logs.Clear ();
		AdManager.showInterstitial ();
		AdManager.ShowMopubInterstitial ();
		AdManager.LoadMopubInterstitial ();
		AdManager.ShowPHContent (AdManager.PH_GAMELEVELCOMPLETE);
		AdManager.RequestAdmobBanner ();
		AdManager.initTapJoy ();
		Assert.Empty (Engine.Logs);
		AssertNoExceptions ();
	}
}
