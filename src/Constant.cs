/*
 * The game's shared globals: the enums the scripts switch on (member names end up in PlayerPrefs
 * keys), the scene names Application.LoadLevel gets, the state one scene leaves for the next and
 * a few helpers the scripts call.
 */
using UnityEngine;

public class Constant {

	// (int) of a gun indexes PlayerControlScript.posArry and GunsPrice.
	public enum Guns {
		KnifeGun,
		BubbleGun,
		Pistol,
		Gernade,
		ShotGun
	}

	// Order of CarStoreHandler's carsArray.
	public enum Cars {
		SimpleCar,
		MagnetCar,
		MissileCar,
		LaserCar,
		BlastCar
	}

	// Order of the index CarStoreHandler passes with each to UpgradesHandler.setUpgradeData.
	public enum UpgradesType {
		MAINWEAPONS,
		ARMOR,
		SIDEWEAPONS,
		TURRETS
	}

	public enum PowerUpType {
		DOUBLEFIRE,
		DOUBLESCORE,
		DOUBLECOINS,
		BONUS,
		SHOWMAGNET
	}

	public enum GunsForCars {
		SideGun,
		SideGunWithLaser
	}

	// NORMAL is the plain shot; CLUSTER makes MainHeroScript show the two extra gun tops.
	public enum BulletType {
		NORMAL,
		CLUSTER
	}

	public enum BulletColor {
		WHITE,
		RED,
		GREEN,
		BLUE,
		YELLOW
	}

	public enum EnemyDirection {
		LEFT,
		RIGHT
	}

	// EnemySpawnerScriptCSS casts its spawn index to this.
	public enum EnemyType {
		GREENCAR,
		WHITECAR,
		ORANGECAR,
		PURPLECAR,
		TRUCK1,
		TRUCK2,
		HURDLE1,
		HURDLE2,
		HURDLE3
	}

	public enum UserDirection {
		LEFT,
		RIGHT
	}

	// The screen GameState's device back acts on.
	public enum Scenes {
		MainMenu,
		CarStoreScene,
		Gameplay,
		GamePause,
		LevelComplete,
		LevelUpScene,
		UpgradeScene,
		Store,
		BuyCash,
		BuyGold,
		RateUsScene,
		CongratulationScene
	}

	// Level scenes are loaded by name as "lvl"+level and "ep"+episode+"lvl"+level.
	public static class SceneNames {
		public const string MainMenu = "MainMenu";
		public const string CarStoreScene = "CarStoreScene";
		public const string GamePlayScene = "GamePlayScene";
		public const string Level_Select = "Level_Select";
		public const string Store = "Store";
		public const string UpgradeScene = "UpgradeScene";
	}

	// What a level leaves behind for HUDScript.applyOldSettings to restore.
	public static class GameplayData {
		public static int BulletsLeft;
		public static int EnemiesKilled;
		public static int Score;
	}

	// LevelLoad pages and unlocks 40 levels of episode 1; LevelCompleteScript hides Next on level 40.
	public static int LEVELS_MADE = 40;
	public static int LEVELS_PER_EPISODE = 40;
	public static int TOTAL_EPISODE = 1;
	public static int CURRENT_EPISODE = 1;
	public static int CURRENT_LEVEL = 1;
	public static int LEVEL_BONUS;

	// In gold, by (int)Guns. The pistol is free: StorePurchaseGunScript marks it bought on every start.
	public static int[] GunsPrice = {10, 20, 0, 30, 40};

	// Negative: FireEnemy hurts with updatePlayerHealth(-HealthDelta), HealthDrop heals with updatePlayerHealth(HealthDelta).
	public static float HealthDelta = -10f;

	public static Scenes Current_Scene = Scenes.MainMenu;
	public static Scenes Last_Scene = Scenes.MainMenu;
	public static Cars selectedCarType = Cars.SimpleCar;
	public static BulletType CurrentBulletType = BulletType.NORMAL;

	// No caller fixes a start value for the rest: they start at 0 / false / the first member.
	public static UserDirection userDirection;
	public static int numberOfMissiles;
	public static float spawnDelta;
	public static int spawnedEnemyCount;
	public static int increaseHealth;
	public static int AliveEnemyCount;
	public static int totalKilledEnemiesCount;
	public static int totalHeadShotsCount;
	public static int totalScore;
	public static int totalBullets;
	public static int multiKillsCount;
	public static int enemyKilledCountInOneBullet;
	public static int playerCoins;
	public static int distance;
	public static int leveCounter;
	public static int selectedSound;
	public static float secplayed;
	public static float timeToNotify;

	public static bool isGamePaused;
	public static bool isGameStarted;
	public static bool isLevelCompleted;
	public static bool isLevelCompletedShown;
	public static bool isLevelFailedShown;
	public static bool isLevelSelected;
	public static bool isRetryPressed;
	public static bool isUserPlayedGame;
	public static bool comingFromGameplay;
	public static bool fromStoreToGamePlay;
	public static bool isGemsSelected;
	public static bool isUpgradedFromPaintShop;
	public static bool shouldDisableDeviceBack;
	public static bool shouldDoubleScore;
	public static bool isDoubleFireSelected;
	public static bool isUsingMagnet;
	public static bool isBulletsRefilled;
	public static bool enableBulletAnimation;
	public static bool hasFireStopped;
	public static bool isJoystickEnable;
	public static bool userUsingJoyStick;
	public static bool isLeverAnimationStarted;
	public static bool isLiftBasedLevel;
	public static bool isLiftMoving;
	public static bool isObjectMovingOnLadder;
	public static bool PlayerOnLift;
	public static bool PlayerOnEscalator;
	public static bool UserOnEscalator;
	public static bool UserOnUpperEscalator;

	// Counts txt from `from` to `to` over `time` seconds, run on mono.
	public static void AnimateText(MonoBehaviour mono, TextMesh txt, float from, float to, float time) {
		mono.StartCoroutine(UtilMethods.animateTextCoroutine(txt, from, to, time));
	}

	// What the per-frame loops yield after each pass: null resumes them on the next frame.
	public static object _sync(MonoBehaviour mono) {
		return null;
	}

	public static BulletDTO getBulletProperties(BulletType type) {
		// damage, hits before it is recycled, seconds it lives (Bullet's 2 s), speed
		if (type == BulletType.CLUSTER) {
			return new BulletDTO(1f, 1, 2, 800f);
		}
		return new BulletDTO(1f, 3, 2, 800f);
	}

	// Sets Bullet.BulletColor, which Bullet.resetBullet puts on the bullet's material.
	public static void setBulletColor(GameObject bullet, BulletColor color) {
		Color c = Color.white;
		switch (color) {
		case BulletColor.RED:
			c = Color.red;
			break;
		case BulletColor.GREEN:
			c = Color.green;
			break;
		case BulletColor.BLUE:
			c = Color.blue;
			break;
		case BulletColor.YELLOW:
			c = Color.yellow;
			break;
		}
		bullet.GetComponent<Bullet>().BulletColor = c;
	}

	// The main menu's sound button: stops the background music when it plays, else starts it.
	public static void handleSound() {
		GameObject music = GameObject.Find("BGMusic");
		if (music == null) {
			return;
		}
		BGAudio bgAudio = music.GetComponent<BGAudio>();
		if (bgAudio.audio.isPlaying) {
			bgAudio.StopGameMusic();
		} else {
			bgAudio.PlayGameMusic();
		}
	}

	// Called once HUDScript.applyOldSettings has put GameplayData back.
	public static void resetGameplayData() {
		GameplayData.BulletsLeft = 0;
		GameplayData.EnemiesKilled = 0;
		GameplayData.Score = 0;
	}
}
