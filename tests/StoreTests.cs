/*
 * Tests the car store, its upgrade, paint shop and pick-up panels by building their scene objects
 * by hand, with the names, tags and fields the scripts look up, then driving them through
 * SendMessage and timed engine runs. Results are read back from saved preferences, displayed text
 * and Engine.Logs. StoreTest holds the shared builders: LoadCarStore registers the car prefabs and
 * a scene that BuildCarStore fills, and the static store field is set during that build. Bar and
 * Filled work as a pair: a bar is nine child slots, and its fill is the number of active slots. A
 * purchase the player cannot afford opens an in-app dialog, and the product it asks for is checked
 * in the logs.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The car store scene as its scripts look it up (car store tagged WeaponStoreHandler, its
// panels, the car panel prefab tagged car1, the car prefabs tagged PaintShopCar), top bar, billing.
public abstract class StoreTest : GameTest
{
	/// <summary>
	/// Set by BuildCarStore while the scene loads, so it is only valid after LoadCarStore has run.
	/// </summary>
	protected static CarStoreHandler store;

	/// <summary>
	/// The level is saved before the scene loads, because the panels read it when they start; cars
	/// unlock at 10, 20, 30 and 40.
	/// </summary>
	protected static void LoadCarStore (int level = 1)
	{
		PlayerPrefs.SetInt (PreferenceManager.SharedPreference.CURRENT_LEVEL, level);
		// Each car name from the five colour groups becomes a registered prefab tagged
		// PaintShopCar with a body child, so ShownCar can find whichever one the store spawns.
		foreach (string[] cars in new[] { CarUpgradesConstants.redCarPrefabs, CarUpgradesConstants.OrangeCarPrefabs,
			CarUpgradesConstants.GreenCarPrefabs, CarUpgradesConstants.PurpleCarPrefabs, CarUpgradesConstants.WhiteCarPrefabs })
			foreach (string name in cars) {
				GameObject car = Engine.Prefab (name);
				car.tag = "PaintShopCar";
				Obj ("body", null, car);
				Engine.RegisterPrefab (name, car);
			}
		// The gameplay scene is registered empty so that the paint shop's loadGamePlay has
		// somewhere to go.
		Engine.RegisterScene (Constant.SceneNames.CarStoreScene, BuildCarStore);
		Engine.RegisterScene (Constant.SceneNames.GamePlayScene, () => { });
		Engine.LoadScene (Constant.SceneNames.CarStoreScene);
		// One step lets the scene's scripts run their start-up before the test inspects them.
		Engine.Step ();
	}

	/// <summary>
	/// Builds the scene for LoadCarStore: the shared top bar, then the store root with its three
	/// panels, each wired to the child objects its script reads.
	/// </summary>
	static void BuildCarStore ()
	{
		BuildCommon ();
		// The root gets the WeaponStoreHandler tag because the scripts look the car store up by
		// that tag.
		GameObject go = Obj ("CarStore", "WeaponStoreHandler");
		store = go.AddComponent<CarStoreHandler> ();
		store.panelPos = Obj ("panelPos", null, go);
		store.storeInfo = Obj ("storeInfo", null, go);
		store.mainWeaponProgressBar = Bar ("main", go);
		store.armorProgressBar = Bar ("armor", go);
		store.sideWeaponsProgressBar = Bar ("side", go);
		store.TurretsProgressBar = Bar ("turrets", go);
		store.upButton = Obj ("up", null, go);
		// Both arrow buttons get colliders, because their state is read as active or inactive once
		// the store starts.
		store.upButton.AddComponent<BoxCollider> ();
		store.downButton = Obj ("down", null, go);
		store.downButton.AddComponent<BoxCollider> ();

		// The car panel is a prefab tagged car1; Panel finds the live copy by that tag, and the
		// browsing test expects it to be gone when an owned car is shown.
		GameObject p = Engine.Prefab ("CarPanel");
		p.tag = "car1";
		CarStoreObjectHandler panel = store.carsPanel = p.AddComponent<CarStoreObjectHandler> ();
		panel.carName = Text ("carName", p);
		panel.carDetails = Text ("carDetails", p);
		panel.carUnlockLevel = Text ("carUnlockLevel", p);
		panel.priceText = Text ("priceText", p);
		panel.panelPriceText = Text ("panelPriceText", p);
		panel.CarLockedTag = Obj ("CarLockedTag", null, p);
		panel.carSmallDisplay = Obj ("small", null, p);
		panel.carSmallDisplay.AddComponent<tk2dSprite> ();
		panel.carlargeDisplay = Obj ("large", null, p);
		panel.carlargeDisplay.AddComponent<tk2dSprite> ();
		panel.buyButton = Obj ("buyButton", null, p);
		// Dialogs and the upgrade and paint panels start hidden, as the tests assert that pressing
		// a button shows them.
		panel.InappDialogPanel = Hidden ("InappDialogPanel", p);

		UpgradesHandler up = store.UpgradePanel = Hidden ("UpgradePanel", go).AddComponent<UpgradesHandler> ();
		up.upgradeName = Text ("upgradeName", up.gameObject);
		up.upgradeDescription = Text ("upgradeDescription", up.gameObject);
		up.upgradePrice = Text ("upgradePrice", up.gameObject);
		up.inappPriceText = Text ("inappPriceText", up.gameObject);
		up.upgradeSprite = Obj ("upgradeSprite", null, up.gameObject);
		up.upgradeSprite.AddComponent<tk2dSprite> ();
		// The upgrade sprite is given a fire child, which the upgrade colour check relies on.
		Obj ("fire", null, up.upgradeSprite);
		up.progressBar = Bar ("progressBar", up.gameObject);
		up.InAppDialogPanel = Hidden ("InAppDialogPanel", up.gameObject);
		up.gold_icon = Obj ("gold_icon", null, up.gameObject);
		up.gem_icon = Obj ("gem_icon", null, up.gameObject);

		PaintShopHandler paint = store.PaintShopPanel = Hidden ("PaintShopPanel", go).AddComponent<PaintShopHandler> ();
		paint.isItemOwnedText = Text ("owned", paint.gameObject);
		paint.inappPriceText = Text ("inappPriceText", paint.gameObject);
		paint.BtnBuy = Obj ("BtnBuy", null, paint.gameObject);
		// The buy button's price_text child is looked up by name in the paint test.
		Text ("price_text", paint.BtnBuy);
		paint.InappDialog = Hidden ("InappDialog", paint.gameObject);
	}

	/// <summary>
	/// Top bar, fuel manager and in-app handler are needed by both the car store and the weapon
	/// store, so StorePickUpTests reuses this.
	/// </summary>
	protected static void BuildCommon ()
	{
		Obj ("FuelManager").AddComponent<FuelManager> ();
		Obj ("InAppHandler").AddComponent<InAppHandler> ();
		GameObject top = Obj ("TopBar");
		TopBarScript bar = top.AddComponent<TopBarScript> ();
		bar.fuelBar = Obj ("fuelBar", null, top);
		bar.fuelInnerBar = Obj ("fuelInnerBar", null, bar.fuelBar);
		bar.cashValue = Text ("cashValue", top);
		bar.goldValue = Text ("goldValue", top);
		bar.energrTimer = Text ("energrTimer", top);
	}

	/// <summary>
	/// Creates the child and then deactivates it, so the panel begins closed.
	/// </summary>
	protected static GameObject Hidden (string name, GameObject parent)
	{
		GameObject go = Obj (name, null, parent);
		go.SetActive (false);
		return go;
	}

	// A progress bar: nine slots.
	protected static GameObject Bar (string name, GameObject parent)
	{
		GameObject bar = Obj (name, null, parent);
		for (int i = 0; i < 9; i++)
			Obj ("slot" + i, null, bar);
		return bar;
	}

	protected static int Filled (GameObject bar)
	{
		// Counts active slots only, by activeSelf, so a bar at level 3 reads as 3 whatever state
		// its parent is in.
		return Enumerable.Range (0, bar.transform.childCount).Count (i => bar.transform.GetChild (i).gameObject.activeSelf);
	}

	protected static string ShownCar ()
	{
		// Joins the names of every object tagged PaintShopCar; more than one car on show would
		// give a comma list rather than a single name.
		return string.Join (",", GameObject.FindGameObjectsWithTag ("PaintShopCar").Select (g => g.name));
	}

	protected static string Gold ()
	{
		// Reads the gold shown in the top bar text, not the saved value, so it also checks that
		// the display was refreshed.
		return GameObject.Find ("TopBar").GetComponent<TopBarScript> ().goldValue.text;
	}

	protected static CarStoreObjectHandler Panel ()
	{
		return GameObject.FindGameObjectWithTag ("car1").GetComponent<CarStoreObjectHandler> ();
	}
}

public class StoreCarTests : StoreTest
{
	[Fact]
	public void BrowsingShowsLockedCarsUnlockLevelAndOwnedCarsWithUpgradeBars ()
	{
		// Seeds level 3 main weapons on the simple car and a bought missile car with turrets at 2,
		// so both the first and the third car show filled bars.
		PreferenceManager.setUpgradeLevel (Constant.Cars.SimpleCar, Constant.UpgradesType.MAINWEAPONS, 3);
		PreferenceManager.setPurchasedCarItem (Constant.Cars.MissileCar);
		PreferenceManager.setUpgradeLevel (Constant.Cars.MissileCar, Constant.UpgradesType.TURRETS, 2);
		LoadCarStore ();
		// opening the store leaves the level progress as it was
		Assert.False (PreferenceManager.GetIsLevelComplete (Constant.CURRENT_EPISODE, 11));
		// At level 1 the store opens on the simple car's first colour, and the up arrow is hidden
		// on the first car.
		Assert.Equal ("RedCar1(Clone)", ShownCar ());
		Assert.Equal (3, Filled (store.mainWeaponProgressBar));
		Assert.False (store.upButton.activeSelf);

		// One press down moves to the magnet car, which is locked at level 1 and shows its unlock
		// level of 10 instead of a buy button.
		store.SendMessage ("downButtonPressed");
		Engine.Run (0.3f);
		Assert.False (store.storeInfo.activeSelf);
		Assert.Equal ("Magnet \n   Car", Panel ().carName.text);
		Assert.Equal ("10", Panel ().carUnlockLevel.text);
		Assert.False (Panel ().buyButton.activeSelf);

		// A second press reaches the missile car; because it is owned, the car panel is removed
		// and its prefab and upgrade bars are shown instead.
		store.SendMessage ("downButtonPressed");
		Engine.Step ();
		Assert.Null (GameObject.FindGameObjectWithTag ("car1"));
		Assert.Equal ("GreenCar5(Clone)", ShownCar ());
		Assert.Equal (0, Filled (store.mainWeaponProgressBar));
		Assert.Equal (2, Filled (store.TurretsProgressBar));
		Assert.Equal (Constant.Cars.MissileCar, Constant.selectedCarType);
		AssertNoExceptions ();
	}

	[Fact]
	public void BuyingCarTakesGemsAndShortOfGemsTheGemPackPurchaseIsRefused ()
	{
		// Level 10 unlocks the magnet car at 100 gems, while the starting gold of 5 read below is
		// too little.
		LoadCarStore (10);
		store.SendMessage ("downButtonPressed");
		Engine.Run (0.3f);
		CarStoreObjectHandler panel = Panel ();
		Assert.Equal ("100", panel.priceText.text);

		panel.SendMessage ("buyButtonACtion");
		Engine.Run (0.3f);
		Assert.True (panel.InappDialogPanel.activeSelf);
		Assert.Equal ("Do you want to  \n    buy100  gems?", panel.panelPriceText.text);
		// Confirming the dialog requests a gem pack; the purchase fails, so neither gold nor
		// ownership changes.
		panel.SendMessage ("InappDialogBuyButtonPressed");
		Assert.Contains ("GoogleIAB.purchaseProduct: cce0002", Engine.Logs);
		Assert.Contains (Engine.Logs, l => l.StartsWith ("purchaseFailedEvent"));
		Assert.Equal (5, PreferenceManager.GetGameGold ());
		Assert.Equal ("", PreferenceManager.getPurchasedCarItem (Constant.Cars.MagnetCar));

		// With 105 gold the purchase goes through: 105 - 100 leaves the 5 shown in the top bar,
		// and the bought car replaces the panel.
		PreferenceManager.addGameGold (100);
		panel.SendMessage ("buyButtonACtion");
		Engine.Step ();
		Assert.Equal ("5", Gold ());
		Assert.Equal ("MagnetCar", PreferenceManager.getPurchasedCarItem (Constant.Cars.MagnetCar));
		Assert.False (panel.gameObject.activeSelf);
		Assert.True (store.storeInfo.activeSelf);
		Assert.Equal ("OrangeCar3(Clone)", ShownCar ());
		AssertNoExceptions ();
	}

	// A car is locked below its unlock level (10, 20, 30, 40), then costs 100 gems per place;
	// the gem pack offered covers the price (cce0002 up to 200, cce0003 up to 450).
	[Fact]
	public void CarUnlockLevelsPricesAndGemPacks ()
	{
		LoadCarStore ();
		// A separate copy of the panel prefab, so updateCarInfoData can be called directly for
		// each car without browsing.
		CarStoreObjectHandler panel = (CarStoreObjectHandler)Object.Instantiate (store.carsPanel);
		Constant.Cars[] cars = { Constant.Cars.MagnetCar, Constant.Cars.MissileCar, Constant.Cars.LaserCar, Constant.Cars.BlastCar };
		string[] packs = { "cce0002", "cce0002", "cce0003", "cce0003" };
		for (int i = 1; i <= 4; i++) {
			// For car i the level is set one below i * 10 and then to i * 10; for i = 3, level 29
			// shows "30" and level 30 shows the price 300 with pack cce0003.
			PlayerPrefs.SetInt (PreferenceManager.SharedPreference.CURRENT_LEVEL, i * 10 - 1);
			panel.updateCarInfoData (i, cars[i - 1]);
			Assert.False (panel.buyButton.activeSelf);
			Assert.Equal ((i * 10).ToString (), panel.carUnlockLevel.text);
			PlayerPrefs.SetInt (PreferenceManager.SharedPreference.CURRENT_LEVEL, i * 10);
			panel.updateCarInfoData (i, cars[i - 1]);
			Assert.True (panel.buyButton.activeSelf);
			Assert.Equal ((i * 100).ToString (), panel.priceText.text);
			panel.SendMessage ("InappDialogBuyButtonPressed");
			Assert.Equal ("GoogleIAB.purchaseProduct: " + packs[i - 1], Engine.Logs.Last (l => l.StartsWith ("GoogleIAB.purchaseProduct")));
		}
	}
}

public class StoreUpgradeTests : StoreTest
{
	[Fact]
	public void WeaponsAndArmorCostCoinsSideWeaponsAndTurretsCostGems ()
	{
		// Marking tutorials 7 and 8 as played stops their panels appearing while the upgrades are
		// pressed.
		PreferenceManager.setTutorialPlayed (7);
		PreferenceManager.setTutorialPlayed (8);
		// The assertion of 200 coins after a 100 coin upgrade shows that the starting balance adds
		// 120 to these 180, giving 300.
		PreferenceManager.addGameCoins (180);
		LoadCarStore ();
		UpgradesHandler up = store.UpgradePanel;
		store.SendMessage ("mainWeaponButtonPressed");
		Assert.True (up.gameObject.activeSelf);
		Assert.Equal ("100", up.upgradePrice.text);
		Assert.True (up.gold_icon.activeSelf);

		// Level 0 costs 100 and level 1 costs 200, so two presses spend all 300; the third, priced
		// 300, opens the gold dialog.
		up.SendMessage ("upgradeButtonPressed");
		Assert.Equal (200, PreferenceManager.GetGameCoins ());
		Assert.Equal (1, PreferenceManager.getUpgradeLevel (Constant.Cars.SimpleCar, Constant.UpgradesType.MAINWEAPONS));
		Assert.Equal (1, Filled (up.progressBar));
		Assert.Equal ("200", up.upgradePrice.text);
		Assert.Equal ((Color)CarUpgradesConstants.fireColorValue[1], up.upgradeSprite.GetComponent<tk2dSprite> ().color);
		up.SendMessage ("upgradeButtonPressed");
		up.SendMessage ("upgradeButtonPressed");
		Engine.Run (0.3f);
		Assert.Equal (0, PreferenceManager.GetGameCoins ());
		Assert.Equal ("Do you want to  \n    buy300  Gold?", up.inappPriceText.text);
		up.SendMessage ("closeButtonAction");
		Engine.Run (0.3f);
		Assert.False (up.gameObject.activeSelf);
		// The store's bar shows level 2, since the third press was refused.
		Assert.Equal (2, Filled (store.mainWeaponProgressBar));

		// Turrets are paid in gems; the gem price of 100 is more than the 5 gold held, and the
		// failed pack purchase leaves the level at 0.
		store.SendMessage ("turretsButtonPressed");
		Assert.True (up.gem_icon.activeSelf);
		up.SendMessage ("upgradeButtonPressed");
		Engine.Run (0.3f);
		Assert.Equal ("Do you want to  \n    buy100  Gems?", up.inappPriceText.text);
		up.SendMessage ("InappDialogBuyButtonPressed");
		Assert.Contains (Engine.Logs, l => l.StartsWith ("purchaseFailedEvent"));
		Assert.Equal (0, PreferenceManager.getUpgradeLevel (Constant.Cars.SimpleCar, Constant.UpgradesType.TURRETS));
		Assert.Equal (5, PreferenceManager.GetGameGold ());
		AssertNoExceptions ();
	}

	// The price at level n is (n + 1) * 100; an upgrade stops at level 9, where 1000 is shown.
	[Fact]
	public void UpgradePricesRiseByHundredAndStopAtLevelNine ()
	{
		PreferenceManager.setTutorialPlayed (8);
		// Adding 5000 to the starting 5 gives 5005, enough for both remaining side weapon levels.
		PreferenceManager.addGameGold (5000);
		PreferenceManager.setUpgradeLevel (Constant.Cars.SimpleCar, Constant.UpgradesType.SIDEWEAPONS, 7);
		LoadCarStore ();
		UpgradesHandler up = store.UpgradePanel;
		store.SendMessage ("sideWeaponsButtonPressed");
		Assert.Equal ("800", up.upgradePrice.text);
		up.SendMessage ("upgradeButtonPressed");
		Assert.Equal ("900", up.upgradePrice.text);
		// The third press at level 9 charges nothing and opens no dialog; the text still shows
		// 1000 as the next step.
		up.SendMessage ("upgradeButtonPressed");
		up.SendMessage ("upgradeButtonPressed");
		Assert.Equal (9, PreferenceManager.getUpgradeLevel (Constant.Cars.SimpleCar, Constant.UpgradesType.SIDEWEAPONS));
		Assert.Equal (5005 - 800 - 900, PreferenceManager.GetGameGold ());
		Assert.Equal ("1000", up.upgradePrice.text);
		Assert.Equal (9, Filled (up.progressBar));
		// A step lets any delayed dialog appear, so the check below covers that case as well.
		Engine.Step ();
		Assert.False (up.InAppDialogPanel.activeSelf);
		AssertNoExceptions ();
	}
}

public class StorePaintTests : StoreTest
{
	[Fact]
	public void PaintBoughtWithGemsIsEquippedAndGameplayStarts ()
	{
		LoadCarStore ();
		PaintShopHandler paint = store.PaintShopPanel;
		// The step after opening the paint shop lets its panel start before a colour is chosen.
		store.SendMessage ("paintShopButtonPressed");
		Engine.Step ();
		// Colour 2 of the simple car costs 5, all of the starting gold, so buying it leaves 0 and
		// equips RedCar2.
		paint.SendMessage ("paint2ButtonPressed");
		Assert.True (paint.BtnBuy.activeSelf);
		Assert.Equal ("5", paint.BtnBuy.transform.FindChild ("price_text").GetComponent<TextMesh> ().text);
		paint.SendMessage ("buyButtonAction");
		Assert.Equal ("0", Gold ());
		Assert.True (paint.isItemOwnedText.gameObject.activeSelf);
		Assert.Equal ("RedCar2(Clone)", PreferenceManager.getEquippedCarItem (Constant.Cars.SimpleCar));

		// Colour 3 cannot be afforded with 0 gold, so the buy opens the gem dialog; choosing
		// colour 1, which is owned, equips it again.
		paint.SendMessage ("paint3ButtonPressed");
		paint.SendMessage ("buyButtonAction");
		Engine.Run (0.3f);
		Assert.Equal ("Do you want to  \n    buy5  gems?", paint.inappPriceText.text);
		paint.SendMessage ("paint1ButtonPressed");
		Assert.Equal ("RedCar1(Clone)", PreferenceManager.getEquippedCarItem (Constant.Cars.SimpleCar));
		paint.loadGamePlay ();
		Engine.Step ();
		Assert.Equal (Constant.SceneNames.GamePlayScene, Engine.LoadedScene);
		AssertNoExceptions ();
	}

	// Each car's first colour is owned from its unlock level (Magnet 3 at 10, Missile 5 at 20,
	// Laser 2 at 30, Blast 2 at 40); the simple car's colour 1 always.
	[Fact]
	public void ColoursOwnedByLevel ()
	{
		// Level 30 covers the magnet, missile and laser unlock levels but not the blast car's
		// level of 40, so its colour reads 0.
		LoadCarStore (30);
		store.SendMessage ("paintShopButtonPressed");
		Assert.Equal (1, PreferenceManager.getPurchasedColorItem (Constant.Cars.SimpleCar, 1));
		Assert.Equal (3, PreferenceManager.getPurchasedColorItem (Constant.Cars.MagnetCar, 3));
		Assert.Equal (5, PreferenceManager.getPurchasedColorItem (Constant.Cars.MissileCar, 5));
		Assert.Equal (2, PreferenceManager.getPurchasedColorItem (Constant.Cars.LaserCar, 2));
		Assert.Equal (0, PreferenceManager.getPurchasedColorItem (Constant.Cars.BlastCar, 2));
		Assert.Equal (0, PreferenceManager.getPurchasedColorItem (Constant.Cars.MagnetCar, 1));
	}
}

public class StorePickUpTests : StoreTest
{
	static PickUpHandler pickUps;
	static GameObject weapons;

	/// <summary>
	/// Builds a weapon store whose pick-up panel starts hidden, steps once so the scripts start,
	/// and then opens the panel as the button would.
	/// </summary>
	static void OpenPickUps ()
	{
		Engine.Build (() => {
			BuildCommon ();
			WeaponStoreHandler handler = Obj ("WeaponStore").AddComponent<WeaponStoreHandler> ();
			weapons = handler.WeaponsStorePanel = Obj ("WeaponsStorePanel");
			pickUps = Hidden ("PickUpPanel", handler.gameObject).AddComponent<PickUpHandler> ();
			handler.pickUpPanel = pickUps.gameObject;
			pickUps.WeaponsStorePanel = weapons;
			pickUps.DoubleShotProgressBar = Bar ("shot", pickUps.gameObject);
			pickUps.DoubleScoreProgressBar = Bar ("score", pickUps.gameObject);
			pickUps.DoubleCoinsProgressBar = Bar ("coins", pickUps.gameObject);
			pickUps.RepairProgressBar = Bar ("repair", pickUps.gameObject);
			pickUps.InAppDialogPanel = Hidden ("InAppDialogPanel", pickUps.gameObject);
			pickUps.DoubleShotPriceText = Text ("shotPrice", pickUps.gameObject);
			pickUps.DoubleScorePriceText = Text ("scorePrice", pickUps.gameObject);
			pickUps.DoubleCoinsPriceText = Text ("coinsPrice", pickUps.gameObject);
			pickUps.RepairPriceText = Text ("repairPrice", pickUps.gameObject);
			pickUps.inappPriceText = Text ("inappPriceText", pickUps.gameObject);
		});
		Engine.Step ();
		// Opening pick-ups hides the weapons panel, which the test checks through the weapons
		// field.
		GameObject.Find ("WeaponStore").SendMessage ("PickUpButtonPressed");
	}

	[Fact]
	public void PickUpUpgradesCostCoins ()
	{
		// 1380 added to the starting 120 makes 1500; double shot at level 1 costs 1000, which
		// leaves 500 and raises the price to 1500.
		PreferenceManager.addGameCoins (1380);
		OpenPickUps ();
		Assert.False (weapons.activeSelf);
		Assert.Equal ("1000", pickUps.DoubleShotPriceText.text);
		Assert.Equal (1, Filled (pickUps.RepairProgressBar));

		pickUps.SendMessage ("upgradeDoubleShot");
		Assert.Equal (500, PreferenceManager.GetGameCoins ());
		Assert.Equal (2, PreferenceManager.getPowerUpsUpgradeLevel (Constant.PowerUpType.DOUBLEFIRE));
		Assert.Equal (2, Filled (pickUps.DoubleShotProgressBar));
		Assert.Equal ("1500", pickUps.DoubleShotPriceText.text);

		// Repair costs 1000, more than the 500 left, so its level stays 1 and the gold dialog
		// opens; its ok button returns to the weapons panel.
		pickUps.SendMessage ("upgradeRepair");
		Engine.Run (0.3f);
		Assert.Equal ("Do you want to  \n  buy 1000  Gold?", pickUps.inappPriceText.text);
		Assert.Equal (1, PreferenceManager.getPowerUpsUpgradeLevel (Constant.PowerUpType.BONUS));
		pickUps.SendMessage ("okButtonAction");
		Assert.True (weapons.activeSelf);
		Assert.False (pickUps.gameObject.activeSelf);
		AssertNoExceptions ();
	}

	// Pick-ups start at level 1 and cost 500 per level; they stop at level 8, the last price
	// of their table (the double-coins table has nine places).
	[Fact]
	public void PickUpLevelsStopAtTheLastPrice ()
	{
		// Double coins at level 7 costs 4000; one upgrade reaches level 8, and the second press
		// charges nothing, so 100120 - 4000 remains.
		PreferenceManager.addGameCoins (100000);
		PreferenceManager.setPowerUpsUpgradeLevel (Constant.PowerUpType.DOUBLECOINS, 7);
		OpenPickUps ();
		Assert.Equal ("4000", pickUps.DoubleCoinsPriceText.text);
		pickUps.SendMessage ("upgradeDoubleCoins");
		pickUps.SendMessage ("upgradeDoubleCoins");
		Assert.Equal (8, PreferenceManager.getPowerUpsUpgradeLevel (Constant.PowerUpType.DOUBLECOINS));
		Assert.Equal ("4500", pickUps.DoubleCoinsPriceText.text);
		Assert.Equal (100120 - 4000, PreferenceManager.GetGameCoins ());
		Assert.Equal (10, CarUpgradesConstants.PickUpDoubleCoins[8]);
		AssertNoExceptions ();
	}
}
