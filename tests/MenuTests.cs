/*
 * Drives the game's menu scenes through the test engine and checks what the player sees and what
 * gets saved. MenuTest is the shared base: it registers the real scenes, runs the splash into the
 * main menu, stubs scenes as empty roots and sends the device back key. The test classes cover the
 * main menu's first and returning runs, the back key in every scene, saved progress in
 * PreferenceManager, the fuel refill, and the top bars. Most tests finish with AssertNoExceptions
 * so that errors logged along the way also fail the test.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// Shared by the menu tests: the start's scenes (example/GameScenes) up to the main menu, the device back key.
public abstract class MenuTest : GameTest
{
	/// <summary>
	/// Saved leaderboard JSON with one row, user id "7", name "Ann" and score 120. Tests use it to
	/// check the board's rows, and as the id the congratulation reward looks for.
	/// </summary>
	protected const string Board = "{\"data\":[{\"user\":{\"id\":\"7\",\"name\":\"Ann\"},\"score\":120}]}";

	/// <summary>
	/// Runs the splash for 1.1 seconds so it can hand over to the main menu, then returns that
	/// menu's script. Callers set PreferenceManager values first so the menu reads them when it
	/// starts.
	/// </summary>
	protected static MainMenuScript StartMenu ()
	{
		GameScenes.RegisterAll ();
		Engine.LoadScene ("Splash");
		Engine.Run (1.1f);
		return GameObject.Find ("MainMenu").GetComponent<MainMenuScript> ();
	}

	protected static void Empty (string scene)
	{
		// Stands in for a scene the menu loads, so the test can check Engine.LoadedScene without
		// building the scene. The root is named after the scene plus "Root".
		Engine.RegisterScene (scene, () => new GameObject (scene + "Root"));
	}

	protected static void Back ()
	{
		// The back key is read on key up, and the two steps give the handlers that react to it
		// time to run.
		Engine.KeyUp (KeyCode.Escape);
		Engine.Step (2);
	}
}

// Main menu.
public class MenuMainTests : MenuTest
{
	[Fact]
	public void FirstRunShowsTutorialFillsFuelAndPlayStartsGameplay ()
	{
		MainMenuScript menu = StartMenu ();
		Assert.True (menu.TutorialPanel.activeSelf);
		Assert.False (menu.RateUsPanel.activeSelf);
		Assert.False (menu.leadboardHandlerScript.gameObject.activeSelf);
		Assert.Equal (1f, PreferenceManager.getFuelValue ());
		Assert.Equal (1f, FuelManager.FuelPercentage);

		AudioSource music = GameObject.Find ("BGMusic").audio;
		// The sound button toggles the background music, so pressing it twice stops the music and
		// then starts it again.
		menu.SendMessage ("ButtonSoundPresssed");
		Assert.False (music.isPlaying);
		menu.SendMessage ("ButtonSoundPresssed");
		Assert.True (music.isPlaying);

		// Billing is not paid here, so removing ads logs a failed purchase and leaves ads on.
		menu.SendMessage ("removeAds");
		Assert.Contains (Engine.Logs, l => l.StartsWith ("purchaseFailedEvent"));
		Assert.False (AdManager.AdsRemoved);

		Empty (Constant.SceneNames.GamePlayScene);
		// While the tutorial is still pending, Play goes straight to the gameplay scene.
		menu.SendMessage ("ButtonPlayPresssed");
		Engine.Step ();
		Assert.Equal (Constant.SceneNames.GamePlayScene, Engine.LoadedScene);
		AssertNoExceptions ();
	}

	[Fact]
	public void ReturningPlayerSeesRateUsSavedLeaderboardAndPlayOpensCarStore ()
	{
		// Marking both tutorial steps played makes the menu treat the player as returning, which
		// shows rate-us instead of the tutorial.
		PreferenceManager.setTutorialPlayed (PreferenceManager.TUTORIAL_STEP1);
		PreferenceManager.setTutorialPlayed (PreferenceManager.TUTORIAL_STEP2);
		PreferenceManager.setFuelValue (0.5f);
		PreferenceManager.setToTalKilledEnemies (42);
		PreferenceManager.setLeaderBoardInfo (Board);
		MainMenuScript menu = StartMenu ();
		// Fuel refills while the menu runs: 1.1 plus 0.5 seconds at about 0.5 per 300 seconds adds
		// roughly 0.003, so 0.5 stays between 0.5 and 0.51.
		Engine.Run (0.5f);
		Assert.False (menu.TutorialPanel.activeSelf);
		Assert.True (menu.RateUsPanel.activeSelf);
		Assert.Equal (Constant.Scenes.RateUsScene, Constant.Current_Scene);
		Assert.Equal (42, Constant.totalKilledEnemiesCount);
		Assert.InRange (PreferenceManager.getFuelValue (), 0.5f, 0.51f);
		LeaderBoardUIHandler row = Assert.Single (menu.leadboardHandlerScript.autoScrollableArea.GetComponentsInChildren<LeaderBoardUIHandler> ());
		Assert.Equal ("Ann", row.name.text);
		Assert.Equal ("120", row.scores.text);

		// a saved board with no rows shows the no-items message
		PreferenceManager.setLeaderBoardInfo ("{\"data\":[]}");
		// Reloads the menu so it reads the empty board saved just above, then finds the new menu's
		// script.
		Engine.LoadScene (Constant.SceneNames.MainMenu);
		Engine.Step ();
		menu = GameObject.Find ("MainMenu").GetComponent<MainMenuScript> ();
		Assert.True (menu.leadboardHandlerScript.noItemsMessage.activeSelf);
		Assert.False (menu.leadboardHandlerScript.autoScrollableArea.gameObject.activeSelf);

		Empty (Constant.SceneNames.CarStoreScene);
		// A returning player's Play opens the car store, not gameplay.
		menu.SendMessage ("ButtonPlayPresssed");
		Engine.Step ();
		Assert.Equal (Constant.SceneNames.CarStoreScene, Engine.LoadedScene);
		AssertNoExceptions ();
	}
}

// Device back key, per scene.
public class MenuBackKeyTests : MenuTest
{
	/// <summary>
	/// Builds the least gameplay scene the back-key walk needs. It has a HUD with a hidden pause
	/// panel and a hidden level-up screen with its texts and car, plus a Player with a collider,
	/// whose enabled flag tracks the pause.
	/// </summary>
	static void BuildGameplay ()
	{
		GameObject hud = Obj ("HUD", "Hud");
		HUD script = hud.AddComponent<HUD> ();
		script.DistanceTravelled = Text ("Distance", hud);
		script.pausePanel = Obj ("PausePanel", "PausePanel", hud);
		script.pausePanel.AddComponent<PauseScript> ();
		script.pausePanel.SetActive (false);
		GameObject levelUp = Obj ("LevelUpScreen", null, hud);
		levelUp.AddComponent<AudioSource> ();
		LevelUpScript up = levelUp.AddComponent<LevelUpScript> ();
		up.currentLevelText = Text ("currentLevel", levelUp);
		up.coinsRewardText = Text ("coinsReward", levelUp);
		up.scoreBonusText = Text ("scoreBonus", levelUp);
		up.levelupCar = Obj ("levelupCar", null, levelUp);
		levelUp.SetActive (false);
		Obj ("Player", "Player").AddComponent<BoxCollider> ();
	}

	[Fact]
	public void BackWalksGameplayPauseLevelUpLevelCompleteCarStoreRateUsAndQuits ()
	{
		MainMenuScript menu = StartMenu ();
		Back ();
		Assert.False (Engine.HasQuit);
		// These saved tutorial values make Play load the gameplay scene, which BuildGameplay
		// stands in for.
		PreferenceManager.setTutorialPlayed (8);
		PreferenceManager.setTutorialPlayed (PreferenceManager.TUTORIAL_STEP1);
		Engine.RegisterScene (Constant.SceneNames.GamePlayScene, BuildGameplay);
		Empty (Constant.SceneNames.CarStoreScene);
		menu.SendMessage ("ButtonPlayPresssed");
		Engine.Step (2);
		Assert.Equal (Constant.Scenes.Gameplay, Constant.Current_Scene);

		GameObject pause = GameObject.Find ("HUD").GetComponent<HUD> ().pausePanel;
		Collider player = GameObject.Find ("Player").collider;
		// Back in gameplay pauses: it shows the panel, sets isGamePaused and turns off the
		// player's collider. A second back undoes all three.
		Back ();
		Assert.True (pause.activeSelf && Constant.isGamePaused && !player.enabled);
		Assert.Equal (Constant.Scenes.GamePause, Constant.Current_Scene);
		Back ();
		Assert.True (!pause.activeSelf && !Constant.isGamePaused && player.enabled);
		Assert.Equal (Constant.Scenes.Gameplay, Constant.Current_Scene);

		GameObject levelUp = GameObject.Find ("HUD").transform.FindChild ("LevelUpScreen").gameObject;
		// Showing the level-up screen is enough to make the scene state LevelUpScene after one
		// frame.
		levelUp.SetActive (true);
		Engine.Step ();
		Assert.Equal (Constant.Scenes.LevelUpScene, Constant.Current_Scene);
		// Back on level-up hides the screen and moves on to LevelComplete, and the next back goes
		// to the car store.
		Back ();
		Assert.False (levelUp.activeSelf);
		Assert.Equal (Constant.Scenes.LevelComplete, Constant.Current_Scene);
		Back ();
		Assert.Equal (Constant.SceneNames.CarStoreScene, Engine.LoadedScene);
		// Back from the car store returns to the main menu, which now shows rate-us.
		Back ();
		Assert.Equal (Constant.SceneNames.MainMenu, Engine.LoadedScene);
		menu = GameObject.Find ("MainMenu").GetComponent<MainMenuScript> ();
		Assert.True (menu.RateUsPanel.activeSelf);
		Back ();
		Assert.False (menu.RateUsPanel.activeSelf);
		Assert.False (Engine.HasQuit);
		Back ();
		Assert.True (Engine.HasQuit);
		AssertNoExceptions ();
	}

	[Fact]
	public void BackClosesCongratulationLeavesStoresAndDefaultsToMainMenu ()
	{
		PreferenceManager.setTutorialPlayed (8);
		MainMenuScript menu = StartMenu ();
		RewardHandler reward = menu.GetComponent<RewardHandler> ();
		reward.congratulationPanel = Obj ("CongratulationPanel");
		// Stores "7", the same value as the board row's user id, so checkForRewards has a reward
		// to show.
		PlayerPrefs.SetString ("inv1", "7");
		PreferenceManager.setLeaderBoardInfo (Board);
		reward.checkForRewards ();
		Assert.Equal (Constant.Scenes.CongratulationScene, Constant.Current_Scene);
		Back ();
		Assert.False (reward.congratulationPanel.activeSelf);
		Assert.Equal (Constant.Scenes.MainMenu, Constant.Current_Scene);
		// 620 is the 120 starting coins plus the 500 the reward credited.
		Assert.Equal (620, PreferenceManager.GetGameCoins ());

		Empty (Constant.SceneNames.CarStoreScene);
		// Back from either in-app store tab, cash or gold, goes to the car store and sets the
		// scene to CarStoreScene. Each pass reloads the menu so the back handler runs from a fresh
		// scene.
		foreach (Constant.Scenes store in new[] { Constant.Scenes.BuyCash, Constant.Scenes.BuyGold }) {
			Engine.LoadScene (Constant.SceneNames.MainMenu);
			Engine.Step ();
			Constant.Current_Scene = store; // as InAppScreenHandler leaves it
			Back ();
			Assert.Equal (Constant.SceneNames.CarStoreScene, Engine.LoadedScene);
			Assert.Equal (Constant.Scenes.CarStoreScene, Constant.Current_Scene);
		}
		Constant.Current_Scene = Constant.Scenes.Store; // as StorePurchaseGunScript leaves it
		// Back with the scene set to Store goes to the main menu, not the car store, and does not
		// quit.
		Back ();
		Assert.Equal (Constant.SceneNames.MainMenu, Engine.LoadedScene);
		Assert.Equal (Constant.Scenes.MainMenu, Constant.Current_Scene);
		Assert.False (Engine.HasQuit);
		AssertNoExceptions ();
	}
}

// Saved progress (PreferenceManager).
public class MenuProgressTests : MenuTest
{
	[Fact]
	public void ProgressSurvivesRestartThroughPlayerPrefsFile ()
	{
		string file = Path.Combine (Path.GetTempPath (), "menu-progress-" + Guid.NewGuid () + ".prefs");
		Environment.SetEnvironmentVariable ("PLAYERPREFS_FILE", file);
		try {
			// The reset after the variable is set makes PlayerPrefs use the temp file. The second
			// reset reloads that file, so every value read after it has come from disk.
			Engine.Reset ();
			PreferenceManager.addCash (25);
			PreferenceManager.addGameCoins (-20);
			PreferenceManager.addGameGold (10);
			PreferenceManager.SetIsLevelComplete (1, 3, true);
			PreferenceManager.setLevelStars (1, 3, 2);
			PreferenceManager.SaveEpisodeUnlocked (2);
			PreferenceManager.setUpgradeLevel (Constant.Cars.MagnetCar, Constant.UpgradesType.ARMOR, 4);
			PreferenceManager.setPowerUpsUpgradeLevel (Constant.PowerUpType.DOUBLECOINS, 3);
			PreferenceManager.setPurchasedCarItem (Constant.Cars.LaserCar);
			PreferenceManager.setPurchasedGunItem (Constant.Guns.ShotGun);
			PreferenceManager.SetIsWeaponBought (3);
			PreferenceManager.SaveIsAdsRemoved ();
			PreferenceManager.setTutorialPlayed (2);
			PreferenceManager.setCurrentXP (42.5f);
			PreferenceManager.setPlayerScore (900);
			PreferenceManager.setCurrentLevel ();
			PreferenceManager.setPlayedLevel ();
			PreferenceManager.setLevelNumber (7);
			PreferenceManager.setFuelValue (0.25f);
			PreferenceManager.setGameCloseTime ();

			Engine.Reset ();
			// Starting amounts plus the changes above: cash 50 plus 25 is 75, coins 120 minus 20
			// is 100, gold 5 plus 10 is 15.
			Assert.Equal (new[] { 75, 100, 15 }, new[] { PreferenceManager.GetCash (), PreferenceManager.GetGameCoins (), PreferenceManager.GetGameGold () });
			Assert.True (PreferenceManager.GetIsLevelComplete (1, 3) && !PreferenceManager.GetIsLevelComplete (1, 4));
			Assert.Equal (2, PreferenceManager.getLevelStars (1, 3));
			Assert.True (PreferenceManager.getEpisodeUnlockedStatus (2));
			Assert.Equal (4, PreferenceManager.getUpgradeLevel (Constant.Cars.MagnetCar, Constant.UpgradesType.ARMOR));
			Assert.Equal (3, PreferenceManager.getPowerUpsUpgradeLevel (Constant.PowerUpType.DOUBLECOINS));
			Assert.Equal ("LaserCar", PreferenceManager.getPurchasedCarItem (Constant.Cars.LaserCar));
			Assert.Equal ("ShotGun", PreferenceManager.getPurchasedGunItem (Constant.Guns.ShotGun));
			Assert.True (PreferenceManager.GetIsWeaponBought (3) && PreferenceManager.getIsAdsRemoved ());
			Assert.True (PreferenceManager.getHasTutorialPlayed (2) && !PreferenceManager.getHasTutorialPlayed (1));
			Assert.Equal (42.5f, PreferenceManager.getCurrentXP ());
			Assert.Equal (900, PreferenceManager.getPlayerScore ());
			// setCurrentLevel and setPlayedLevel each count up by one, from 1 to 2 and from 0 to
			// 1.
			Assert.Equal (2, PreferenceManager.getCurrentLevel ());
			Assert.Equal (1, PreferenceManager.getPlayedLevels ());
			Assert.Equal (7, PreferenceManager.getLevelNumber ());
			Assert.Equal (0.25f, PreferenceManager.getFuelValue ());
			Assert.InRange ((DateTime.Now - PreferenceManager.getGameCloseTime ()).TotalSeconds, 0, 5);
		} finally {
			// Resetting with true removes the prefs file, which the check after the finally block
			// confirms.
			Engine.Reset (true);
			Environment.SetEnvironmentVariable ("PLAYERPREFS_FILE", null);
		}
		Assert.False (File.Exists (file));
	}

	[Fact]
	public void CurrenciesStartAmountsAndClampAtZero ()
	{
		Assert.Equal (50, PreferenceManager.GetCash ());
		PreferenceManager.addCash (-80);
		Assert.Equal (0, PreferenceManager.GetCash ());
		// GetCoins and GetGameCoins read the same amount: 120 plus 30 shows as 150, and taking off
		// 200 shows 0 through GetCoins.
		Assert.Equal (120, PreferenceManager.GetCoins ());
		PreferenceManager.addCoins (30);
		Assert.Equal (150, PreferenceManager.GetGameCoins ());
		PreferenceManager.addGameCoins (-200);
		Assert.Equal (0, PreferenceManager.GetCoins ());
		Assert.Equal (5, PreferenceManager.GetGameGold ());
		PreferenceManager.addGameGold (-6);
		Assert.Equal (0, PreferenceManager.GetGameGold ());
	}

	[Fact]
	public void UnsavedDefaultsAndCounters ()
	{
		// Defaults that are read without being saved, as the menu and level select expect them.
		// Episode 1 and weapon 0 are already unlocked, fuel reads -1, which marks a first run, and
		// close time reads DateTime.MinValue.
		Assert.True (PreferenceManager.GetIsLevelComplete (2, 1) && !PreferenceManager.GetIsLevelComplete (1, 2));
		Assert.True (PreferenceManager.getEpisodeUnlockedStatus (1) && !PreferenceManager.getEpisodeUnlockedStatus (2));
		Assert.True (PreferenceManager.GetIsWeaponBought (0) && !PreferenceManager.GetIsWeaponBought (1));
		Assert.Equal (1, PreferenceManager.getPowerUpsUpgradeLevel (Constant.PowerUpType.DOUBLEFIRE));
		Assert.Equal (0, PreferenceManager.getUpgradeLevel (Constant.Cars.SimpleCar, Constant.UpgradesType.TURRETS));
		Assert.Equal (-1f, PreferenceManager.getFuelValue ());
		Assert.Equal (DateTime.MinValue, PreferenceManager.getGameCloseTime ());
		Assert.Equal (1, PreferenceManager.getCurrentLevel ());
		PreferenceManager.setCurrentLevel ();
		Assert.Equal (2, PreferenceManager.getCurrentLevel ());
		// played levels saved in an earlier run count on, as the rate-us rhythm on the menu reads them
		PlayerPrefs.SetInt ("TOTAL_PLAYED_LEVELS", 5);
		PreferenceManager.setPlayedLevel ();
		Assert.Equal (6, PreferenceManager.getPlayedLevels ());
		// no grenades stored: none, whatever the coins; added ones count from there
		Assert.Equal (0, PreferenceManager.GetGrenadeCount ());
		PreferenceManager.addGrenadeCount (3);
		Assert.Equal (3, PreferenceManager.GetGrenadeCount ());
		// the first hunter weapons bought and the first fuel added are all stored
		PreferenceManager.saveHunterWeaponCount (3);
		Assert.Equal (3, PreferenceManager.getHunterWeaponCount ());
		PreferenceManager.addFuelCount (2);
		Assert.Equal (2, PreferenceManager.GetFuelCount ());
	}
}

// Fuel.
public class MenuFuelTests : MenuTest
{
	[Fact]
	public void TopBarCountsDownFuelIsUsedSavedOnPauseAndRefilledByTimeAway ()
	{
		PreferenceManager.setFuelValue (0.5f);
		StartMenu ();
		Engine.Run (2f);
		TopBarScript bar = GameObject.Find ("TopBar").GetComponent<TopBarScript> ();
		float fuel = PreferenceManager.getFuelValue ();
		// 0.5 plus 3.1 seconds of refill, 1.1 in StartMenu and 2 here, at 0.5 per 300 seconds is
		// about 0.505. The inner bar's x scale shows the same fraction.
		Assert.InRange (fuel, 0.505f, 0.506f);
		Assert.Equal (fuel, bar.fuelInnerBar.transform.localScale.x);
		Assert.True (bar.energrTimer.gameObject.activeSelf);
		Assert.Equal ("04:56", bar.energrTimer.text);

		FuelManager.UseFuel ();
		// Each use takes 0.1 off the saved fuel, compared to four decimal places.
		Assert.Equal (fuel - 0.1f, PreferenceManager.getFuelValue (), 4);

		Engine.Pause (true);
		// the push service is told the seconds until the tank is full, in ms
		Assert.InRange (FuelManager.getTimeToFill (), 290, 296);
		// The scheduled notice gets the seconds to fill times 1000.
		Assert.Contains (Engine.Logs, l => l.Contains ("appExit (" + FuelManager.getTimeToFill () * 1000 + ","));
		Assert.Equal (fuel - 0.1f, PreferenceManager.getFuelValue (), 4);
		Assert.InRange ((DateTime.Now - PreferenceManager.getGameCloseTime ()).TotalSeconds, 0, 5);
		// Moves the saved close time back 120 seconds, as if the app had been away that long.
		PlayerPrefs.SetString (PreferenceManager.SharedPreference.GAME_CLOSE_TIME, DateTime.Now.AddSeconds (-120).ToString ());
		Engine.Logs.Clear ();
		Engine.Pause (false);
		Assert.Contains (Engine.Logs, l => l.Contains ("StopService"));
		// On resume the notice service is stopped and the time away is credited. 120 seconds at
		// 1/600 per second adds 0.2, so fuel ends at about the value before use plus 0.1.
		Assert.InRange (FuelManager.FuelPercentage, fuel + 0.1f - 0.01f, fuel + 0.1f + 0.01f);
		Engine.Quit ();
		// Quitting saves the manager's fuel.
		Assert.Equal (FuelManager.FuelPercentage, PreferenceManager.getFuelValue ());
		AssertNoExceptions ();
	}

	[Fact]
	public void FuelRefillsOverTenMinutesUseClampsAndTimeAwayCapsAtFull ()
	{
		PreferenceManager.setFuelValue (0f);
		Engine.FrameLength = 0.5f;
		Engine.Build (() => new GameObject ("FuelManager").AddComponent<FuelManager> ());
		Engine.Run (300f);
		Assert.Equal (0.5f, FuelManager.FuelPercentage, 2);
		Assert.True (FuelManager.HasEnoughFuelToPlay ());
		Engine.Run (301f);
		Assert.Equal (1f, FuelManager.FuelPercentage);
		Assert.Equal (0f, FuelManager.RemainingSeconds);
		// Nine uses from full leave 0.1, which is not enough to play. Two more clamp the saved
		// fuel at 0, not -0.1.
		for (int i = 0; i < 9; i++)
			FuelManager.UseFuel ();
		Assert.Equal (0.1f, FuelManager.FuelPercentage, 4);
		Assert.False (FuelManager.HasEnoughFuelToPlay ());
		FuelManager.UseFuel ();
		FuelManager.UseFuel ();
		Assert.Equal (0f, PreferenceManager.getFuelValue ());

		PreferenceManager.setFuelValue (0.9f);
		// An hour away would add far more than 0.1, but resuming from 0.9 caps the tank at 1.
		PlayerPrefs.SetString (PreferenceManager.SharedPreference.GAME_CLOSE_TIME, DateTime.Now.AddHours (-1).ToString ());
		Engine.Pause (false);
		Assert.Equal (1f, FuelManager.FuelPercentage);
		AssertNoExceptions ();
	}
}

// Top bar.
public class MenuTopBarTests : MenuTest
{
	[Fact]
	public void MenuTopBarShowsGemsOpensStoreAndSignsInThenShowsAchievements ()
	{
		StartMenu ();
		new GameObject ("Achievements").AddComponent<AchievementController> ();
		Engine.Run (2f);
		GameObject topBar = GameObject.Find ("TopBar");
		Assert.Equal ("5", topBar.GetComponent<TopBarScript> ().goldValue.text);
		topBar.SendMessage ("OnAchievemtsPressed");
		Assert.True (Social.localUser.authenticated);
		Assert.DoesNotContain (Engine.Logs, l => l.Contains ("ShowAchievementsUI"));
		topBar.SendMessage ("OnAchievemtsPressed");
		Assert.Contains (Engine.Logs, l => l.Contains ("ShowAchievementsUI"));

		Empty (Constant.SceneNames.Store);
		topBar.SendMessage ("onGemsPressed");
		Engine.Step ();
		Assert.Equal (Constant.SceneNames.Store, Engine.LoadedScene);
		// The gems button opens the store with the gems tab flagged.
		Assert.True (Constant.isGemsSelected);
		AssertNoExceptions ();
	}

	[Fact]
	public void InPlayCoinShownAndGemsCoinsDialogPausesResumesAndOpensStore ()
	{
		Empty (Constant.SceneNames.Store);
		GameObject hud = null, player = null, coin = null;
		GamePlayTopBarHandler dialog = null;
		TopBarScript bar = null;
		Engine.Build (() => {
			new GameObject ("FuelManager").AddComponent<FuelManager> ();
			bar = Obj ("TopBar").AddComponent<TopBarScript> ();
			bar.cashValue = Text ("cashValue", bar.gameObject);
			bar.goldValue = Text ("goldValue", bar.gameObject);
			hud = Obj ("HUD", "Hud");
			hud.AddComponent<HUD> ().DistanceTravelled = Text ("Distance", hud);
			dialog = hud.AddComponent<GamePlayTopBarHandler> ();
			dialog.DialogBox = Obj ("DialogBox");
			dialog.DialogBox.SetActive (false);
			player = Obj ("Player", "Player");
			player.AddComponent<BoxCollider> ();
			coin = Obj ("Coin");
			coin.AddComponent<AudioSource> ();
			coin.AddComponent<ConsCollisionHandler> ();
		});
		Engine.Step ();
		// Sends the coin a trigger hit by the player's collider, as the physics would, and the
		// cash shown rises from 120 to 121.
		coin.SendMessage ("OnTriggerEnter", player.collider);
		Assert.Equal ("121", bar.cashValue.text);
		Assert.Equal ("5", bar.goldValue.text);

		hud.SendMessage ("onGemsPressed");
		Assert.True (dialog.DialogBox.activeSelf && Constant.isGamePaused && !player.collider.enabled);
		// Closing the dialog hides it and resumes, turning the player's collider back on.
		dialog.clostAction ();
		Assert.True (!dialog.DialogBox.activeSelf && !Constant.isGamePaused && player.collider.enabled);
		hud.SendMessage ("onCoinsPressed");
		// Answering yes to the coins dialog opens the store with the gems flag off and the game
		// unpaused.
		hud.SendMessage ("onYesAction");
		Engine.Step ();
		Assert.Equal (Constant.SceneNames.Store, Engine.LoadedScene);
		Assert.False (Constant.isGemsSelected || Constant.isGamePaused);
		AssertNoExceptions ();
	}
}
