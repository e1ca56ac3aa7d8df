/*
 * Keeps saved progress in Unity's PlayerPrefs as static get and set pairs. Each pair builds a key
 * from a SharedPreference string plus ids or enum names, and reads it back with a default that
 * stands for "never saved". Currency getters write a starting amount the first time they see that
 * default, and the add methods read, sum, clamp at zero and write. Keys come from plain
 * concatenation with numbers or enum ToString(), so renaming an enum member or a prefix leaves
 * data already saved on the device unread. No method here calls PlayerPrefs.Save, so writes rely
 * on Unity flushing PlayerPrefs itself.
 */
using System;
using UnityEngine;
   

public class PreferenceManager  {
         /// <summary>
         /// Key prefixes and names for PlayerPrefs. They are mutable static fields, not constants.
         /// COINS and GAME_COINS hold the same text, so the coin methods and the game coin methods
         /// read and write one stored value.
         /// </summary>
         public static class SharedPreference
         {
                  public static String POWERUPS = "POWERUPS";
           
                 public static  String  CARS = "CARS";
                  public static  String  GUNS = "GUNS";
                  public static String EPISODE_COMPLETED = "EP_COMPLETED";
                  public static  String  EPISODE = "EP";
                  public static  String  LEVEL = "LVL";
                  public static  String  CASH = "CASH";
                  public static  String  COINS = "COINS";
             
                  public static String WEAPON ="W";
                  public static String UPGRADE ="U";
                  public static  String ADS_REMOVED = "ADS_REMOVED";
                public static string LEVEL_STARS = "LVL_STARS";
                  public static String HUNTER_WEAPON = "WEAPON_HUNTER";

                  public static  String HasLikedFB = "HasLikedFB";
                  public static  String RateUs = "RateUs";

                  public static  String HEAD_SHOTS_COUNTS ="HEAD_SHOTS_COUNTS";

                  public static String GAME_COINS = "COINS";
                  public static String GAME_GOLD = "GAME_GOLD";
                 public static String PURCHASED_COINS = "PURCHASED_COINS";
                  public static String GAME_FUEL = "Fuel";
                 public static String GAME_GRENADE = "Grenade";
         
                public static String CURRENT_LEVEL = "Level";
                public static String GAME_CLOSE_TIME = "GAME_CLOSE_TIME";
                 public static String FULE_VALUE = "FULE_VALUE";
              
         }
         /// <summary>
         /// Fallback values for the kill and played-level counters when nothing has been stored.
         /// </summary>
         static int TOTAL_KILLED_ENEMIES = 0;
         static int TOTAL_PLAYED_LEVELS = 0;
         /// <summary>
         /// Ids of the car gameplay's two tutorial steps (GamePlayer). Step 1 played hides the main
         /// menu's tutorial panel; step 2 played sends the main menu's Play to the car store.
         /// </summary>
         public static int TUTORIAL_STEP1 = 1;
         public static int TUTORIAL_STEP2 = 2;
   

	
	
	
   
	    /// <summary>
	    /// Amount GetCash writes the first time it finds no cash saved.
	    /// </summary>
	    private static int INITIAL_CASH = 50;
   
   


	 
	    /// <summary>
	    /// Default returned for the hunter weapon count when nothing is stored.
	    /// </summary>
	    private static int INITIAL_MISISLE_COUNT = -1;

        /// <summary>
        /// The key is the prefix plus the number, so episode 3 is stored under "EP3" with value 1.
        /// </summary>
        public static void SaveEpisodeUnlocked(int EpisodeNumber) {
            PlayerPrefs.SetInt(SharedPreference.EPISODE +EpisodeNumber, 1);
        }
        /// <summary>
        /// Episode 1 counts as unlocked without any saved entry.
        /// </summary>
        public static bool getEpisodeUnlockedStatus(int EpisodeNumber) {
                if (EpisodeNumber == 1) {
                    return true;
                }

                return PlayerPrefs.GetInt(SharedPreference.EPISODE +EpisodeNumber, 0) == 1;
        }
        /// <summary>
        /// Adds to the current count rather than replacing it. With nothing stored the base is 0,
        /// so saving 3 first stores 3.
        /// </summary>
        public static void saveHunterWeaponCount(int count) {
            PlayerPrefs.SetInt(SharedPreference.HUNTER_WEAPON,PlayerPrefs.GetInt(SharedPreference.HUNTER_WEAPON, 0)+count);
        }
	    public static int getHunterWeaponCount() {
		      return PlayerPrefs.GetInt (SharedPreference.HUNTER_WEAPON, INITIAL_MISISLE_COUNT);
	    }
        /// <summary>
        /// Decrements the stored count without checking its current value.
        /// </summary>
        public static void consumeHunterWeapon() {
            PlayerPrefs.SetInt(SharedPreference.HUNTER_WEAPON, getHunterWeaponCount() - 1);
        }
   
	    public static void  SetIsWeaponBought(int weaponId) {
		      PlayerPrefs.SetInt(SharedPreference.WEAPON + weaponId, 1);
	    }
   
        /// <summary>
        /// Weapon id 0 is always reported as owned. Other ids need the flag that SetIsWeaponBought
        /// writes under "W" plus the id.
        /// </summary>
        public static bool GetIsWeaponBought(int weaponId) {
            if (weaponId == 0) {
                return true;
            }
            return PlayerPrefs.GetInt(SharedPreference.WEAPON + weaponId, 0) == 1;
        }



    /// <summary>
    /// Stores local time as text in the current culture's format, which getGameCloseTime parses
    /// back with DateTime.Parse.
    /// </summary>
    public static void setGameCloseTime(){
        PlayerPrefs.SetString (SharedPreference.GAME_CLOSE_TIME, DateTime.Now.ToString ());
    }
    /// <summary>
    /// Returns DateTime.MinValue when no close time has been stored, so callers can tell a first
    /// run from a real timestamp.
    /// </summary>
    public static DateTime getGameCloseTime(){
        string time = PlayerPrefs.GetString (SharedPreference.GAME_CLOSE_TIME, string.Empty);
        if (time == string.Empty) {
            return DateTime.MinValue;
        } else {
            return DateTime.Parse(time);
        }
    }
    public static void setFuelValue(float value){
        PlayerPrefs.SetFloat (SharedPreference.FULE_VALUE, value);
    }
    /// <summary>
    /// A result of -1 means no fuel value has been saved.
    /// </summary>
    public static float getFuelValue(){
        return PlayerPrefs.GetFloat (SharedPreference.FULE_VALUE, -1);
    }

  
    /// <summary>
    /// The key is "LVL" followed by the episode and then the level digits, so episode 2 level 3
    /// gives "LVL23".
    /// </summary>
    public static void SetIsLevelComplete(int episodeNumber, int levelNumber, bool status) {
            PlayerPrefs.SetInt(SharedPreference.LEVEL + episodeNumber + levelNumber, status ? 1 : 0);
        }

        /// <summary>
        /// Level 1 of every episode is always reported complete, so it is open from the start.
        /// </summary>
        public static bool GetIsLevelComplete(int episodeNumber, int levelNumber) {
            if (levelNumber == 1) {
                return true;
            }
            return PlayerPrefs.GetInt(SharedPreference.LEVEL + episodeNumber + levelNumber, 0) == 1;
        }

        public static void setLevelStars(int episodeNumber, int levelNumber, int stars) {
            PlayerPrefs.SetInt(SharedPreference.LEVEL_STARS + episodeNumber + levelNumber, stars);
        }

    /// <summary>
    /// Levels never saved return 0 stars. Keys follow the same episode-then-level pattern under the
    /// "LVL_STARS" prefix.
    /// </summary>
    public static int getLevelStars(int episodeNumber, int levelNumber) {
            return PlayerPrefs.GetInt(SharedPreference.LEVEL_STARS + episodeNumber + levelNumber, 0);
        }

   

	   
	    public static void SaveIsAdsRemoved() {
		    PlayerPrefs.SetInt (SharedPreference.ADS_REMOVED, 1);
	    }
   
	    public static bool getIsAdsRemoved(){
		      return PlayerPrefs.GetInt (SharedPreference.ADS_REMOVED, 0) == 1;
	    }
   
	    /// <summary>
	    /// The value -10000 marks a missing entry: the start cash of 50 is written, and the method
	    /// calls itself once to read back the stored value.
	    /// </summary>
	    public static int GetCash() {
		    int cash = PlayerPrefs.GetInt (SharedPreference.CASH, -10000);

		    if (cash == -10000) {
			    setStartCash();
			    return GetCash();
		    }
		    return cash;
	    }
	    private static void setStartCash() {
		    PlayerPrefs.SetInt (SharedPreference.CASH, INITIAL_CASH);
	    }
   
	    /// <summary>
	    /// GetCash is read again for the write, and it writes start cash first if none is saved. A
	    /// negative amount larger than the balance leaves 0: 30 plus -50 saves 0.
	    /// </summary>
	    public static void addCash(int cash) {
            
		    if (GetCash () + cash < 0) {
			    PlayerPrefs.SetInt (SharedPreference.CASH, 0);
		    } else {
                Debug.Log("going to ad cash in Pref Manager");
			    PlayerPrefs.SetInt (SharedPreference.CASH, GetCash() + cash);
		    }
	    }
	 
	    /// <summary>
	    /// Uses -10000 as the missing marker. setStartCoins writes under GAME_COINS, which holds
	    /// the same "COINS" text, so the recursive call reads the 120 it just stored.
	    /// </summary>
	    public static int GetCoins() {
		    int coins = PlayerPrefs.GetInt (SharedPreference.COINS, -10000);

		    if (coins == -10000) {
			    setStartCoins();
			    return GetCoins();
		    }
		    return coins;
	    }

    private static void setStartCoins() {
		    PlayerPrefs.SetInt (SharedPreference.GAME_COINS, 120);
	    }
   
	    /// <summary>
	    /// Clamps the result at 0 the same way addCash does.
	    /// </summary>
	    public static void addCoins(int Coins) {
		    if (GetCoins () + Coins < 0) {
			    PlayerPrefs.SetInt (SharedPreference.COINS, 0);
		    } else {
			    PlayerPrefs.SetInt (SharedPreference.COINS,GetCoins() + Coins);
		    }
	    }
/******* GAME COINS*************/
    public static void addGameCoins(int coins_gained) {
        // Shares its stored value with addCoins through the same key. Totals below zero are saved
        // as 0.
        if (GetGameCoins () + coins_gained < 0) {
            PlayerPrefs.SetInt (SharedPreference.GAME_COINS, 0);
        } else {
            PlayerPrefs.SetInt (SharedPreference.GAME_COINS,GetGameCoins() + coins_gained);
        }
    }
    /// <summary>
    /// Unlike GetCoins, this treats -1 as missing. It then writes 120 through setStartCoins and
    /// reads again.
    /// </summary>
    public static int GetGameCoins() {
        int coins = PlayerPrefs.GetInt (SharedPreference.GAME_COINS, -1);

        if (coins == -1) {
            setStartCoins();
            return GetGameCoins();
        }
        return coins;
    }

    public static void addGameGold(int gold) {
        if (GetGameGold () + gold < 0) {
            PlayerPrefs.SetInt (SharedPreference.GAME_GOLD, 0);
        } else {
            PlayerPrefs.SetInt (SharedPreference.GAME_GOLD,GetGameGold() + gold);
        }
    }
    /// <summary>
    /// A stored -1 or a missing entry means no gold yet, and the player then starts with 5.
    /// </summary>
    public static int GetGameGold() {
        int gold = PlayerPrefs.GetInt (SharedPreference.GAME_GOLD, -1);

        if (gold == -1) {
            setStartGold();
            return GetGameGold();
        }
        return gold;
    }
    private static void setStartGold() {
        PlayerPrefs.SetInt (SharedPreference.GAME_GOLD, 5);
    }

    /// <summary>
    /// Records a purchase by storing the gun's enum name under "GUNS" plus that name.
    /// </summary>
    public static void setPurchasedGunItem(Constant.Guns gun) {
        PlayerPrefs.SetString(SharedPreference.GUNS + gun.ToString(), gun.ToString());
    }
    /// <summary>
    /// Returns the stored name for a bought gun, and PlayerPrefs' empty-string default otherwise.
    /// </summary>
    public static String getPurchasedGunItem(Constant.Guns gun) {
        return PlayerPrefs.GetString(SharedPreference.GUNS + gun.ToString());
    }
   

    /************** LEADERBOARD *************/

     public static void setLeaderBoardInfo(string leaderboardInfo){
        // Leaderboard data is kept as one string. getLeaderboardInfo returns an empty string when
        // none is saved.
        PlayerPrefs.SetString ("LeaderboardInfo", leaderboardInfo);
    }
    public static string getLeaderboardInfo(){
        return PlayerPrefs.GetString ("LeaderboardInfo", string.Empty);
    }
     /// <summary>
     /// Overwrites the purchased coin total rather than adding to it.
     /// </summary>
     public static void setPurchasedCoins(int coins){
        PlayerPrefs.SetInt (SharedPreference.PURCHASED_COINS, coins);
    }
    public static int GetPurchasedCoins(){
        return PlayerPrefs.GetInt (SharedPreference.PURCHASED_COINS, 0);
    }
    public static void initialFuelCount() {
        int fuel = PlayerPrefs.GetInt (SharedPreference.GAME_FUEL, -1);
        if (fuel == -1) {
        }
    }
    public static void addFuelCount(int fuelCount) {
        PlayerPrefs.SetInt (SharedPreference.GAME_FUEL, PlayerPrefs.GetInt (SharedPreference.GAME_FUEL, 0) + fuelCount);
    }
    public static int GetFuelCount() {
        return PlayerPrefs.GetInt (SharedPreference.GAME_FUEL, -1);
    }
    public static void addGrenadeCount(int GrenadeCount) {
        PlayerPrefs.SetInt (SharedPreference.GAME_GRENADE, GetGrenadeCount() + GrenadeCount);
    }
    public static int GetGrenadeCount() {
        int grenade = PlayerPrefs.GetInt (SharedPreference.GAME_GRENADE, -1);

        if (grenade == -1) {
            return 0;
        }
        return grenade;
    }



    /********************* CARS *********************/
    public static void setPurchasedCarItem(Constant.Cars car) {
        // Same scheme as guns. getPurchasedCarItem returns an empty string for cars not bought.
        PlayerPrefs.SetString(SharedPreference.CARS + car.ToString(), car.ToString());
    }
    public static String getPurchasedCarItem(Constant.Cars car) {
        return PlayerPrefs.GetString(SharedPreference.CARS + car.ToString(), string.Empty);
    }
    /// <summary>
    /// The key is "CARS", the car name and the colour number, and the stored value is the number
    /// itself. Colour 0 therefore reads the same as a colour not bought.
    /// </summary>
    public static void setPurchasedColorItem(Constant.Cars car,int colorNum) {
        PlayerPrefs.SetInt(SharedPreference.CARS + car.ToString()+colorNum, colorNum);
    }
    public static int getPurchasedColorItem(Constant.Cars car,int colorNum) {
        return PlayerPrefs.GetInt(SharedPreference.CARS + car.ToString()+colorNum,0);
    }

    /// <summary>
    /// Returns the name that setEquippedCarItem saved under "CARS", the car type and "EQUIPPED", or
    /// an empty string if none.
    /// </summary>
    public static String getEquippedCarItem(Constant.Cars carType) {
        return PlayerPrefs.GetString(SharedPreference.CARS  + carType.ToString() + "EQUIPPED");
    }

    public static void setEquippedCarItem(Constant.Cars carType, String name) {
        PlayerPrefs.SetString(SharedPreference.CARS + carType.ToString() + "EQUIPPED", name);
    }

    /// <summary>
    /// One level per car and upgrade type, keyed by both enum names. getUpgradeLevel returns 0 for
    /// upgrades never saved.
    /// </summary>
    public static void setUpgradeLevel(Constant.Cars carType,
            Constant.UpgradesType upgradeType, int level) {
        PlayerPrefs.SetInt(SharedPreference.CARS + carType.ToString() + upgradeType.ToString(), level);
    }



    public static int getUpgradeLevel(Constant.Cars carType,
                                      Constant.UpgradesType upgradeType) {
        return PlayerPrefs.GetInt(SharedPreference.CARS + carType.ToString() + upgradeType.ToString(), 0);
    }

    
    /// <summary>
    /// Power-ups start at level 1 when nothing is stored, while car upgrades start at 0.
    /// </summary>
    public static int getPowerUpsUpgradeLevel(Constant.PowerUpType powerUpType) {
        return PlayerPrefs.GetInt(SharedPreference.POWERUPS + powerUpType.ToString(), 1);
    }

    public static void setPowerUpsUpgradeLevel(Constant.PowerUpType powerUpType, int level) {
        PlayerPrefs.SetInt(SharedPreference.POWERUPS + powerUpType.ToString(), level);
    }

    /*************** Like Us Fb ********************/

    public static void SetHasLikedFB(){
        PlayerPrefs.SetInt (SharedPreference.HasLikedFB, 1);
    }
    public static bool GetHasLikedFB(){
        return PlayerPrefs.GetInt (SharedPreference.HasLikedFB, 0) == 1;
    }
    /*************** Rate Us ********************/
 
   
    public static void hasRatedUs(){
        PlayerPrefs.SetInt (SharedPreference.RateUs, 1);
    }
    public static bool getRatedUs(){
        return PlayerPrefs.GetInt (SharedPreference.RateUs, 0) == 1;
    }

    /*****************Tutorial**************/
    public static void setTutorialPlayed(){
        // This flag covers the tutorial as a whole. The overloads below keep one flag per level
        // under "Tutorial" plus the number.
        PlayerPrefs.SetInt ("Tutorial", 1);
    }
    public static bool getHasTutorialPlayed(){
        return tutorialIntFun() == 1;
    }
    public static int tutorialIntFun() {
        return PlayerPrefs.GetInt ("Tutorial", 0);
    }

    public static void setTutorialPlayed(int level){
        PlayerPrefs.SetInt ("Tutorial" + level, 1);
    }
    public static bool getHasTutorialPlayed(int level){
        return PlayerPrefs.GetInt ("Tutorial" + level, 0) == 1;
    }
   /*************** Current Xp ****************/
    public static void setCurrentXP(float xpValue){
        PlayerPrefs.SetFloat ("XPValue", xpValue);
    }
    public static float getCurrentXP(){
        return PlayerPrefs.GetFloat ("XPValue", 0f);
    }
   /****************Current Score ********************/

    public static void setPlayerScore(int scores){
        PlayerPrefs.SetInt ("Score", scores);
    }
    public static int getPlayerScore(){
        return PlayerPrefs.GetInt ("Score", 0);
    }
    /*****************Current Level   *****************/
    public static void setLevelNumber(int lvlNumber) {
        PlayerPrefs.SetInt ("Level_Number", lvlNumber);
    }
    public static int getLevelNumber(){
        return PlayerPrefs.GetInt ("Level_Number", 1);
    }

    /**************** Killed Enemies ********************/
        
    public static int totalKilledEnemies() {
        return PlayerPrefs.GetInt ("TOTAL_KILLED_ENEMIES", TOTAL_KILLED_ENEMIES);
    }
    public static void setToTalKilledEnemies(int killedCount){
        PlayerPrefs.SetInt ("TOTAL_KILLED_ENEMIES", killedCount);
    }
    /*****************Played Levels *******************/
    public static int getPlayedLevels(){
        return PlayerPrefs.GetInt("TOTAL_PLAYED_LEVELS", TOTAL_PLAYED_LEVELS);
    }
    public static void setPlayedLevel(){
        TOTAL_PLAYED_LEVELS = getPlayedLevels() + 1;
        PlayerPrefs.SetInt("TOTAL_PLAYED_LEVELS", TOTAL_PLAYED_LEVELS);
    }

    public static int getCurrentLevel(){
        return PlayerPrefs.GetInt(SharedPreference.CURRENT_LEVEL,1);
    }
    public static void setCurrentLevel(){
        // Advances the stored level by one. With nothing saved the base is 1, so the first call
        // stores 2.
        PlayerPrefs.SetInt(SharedPreference.CURRENT_LEVEL,getCurrentLevel()+1);
    }

    /*******************setDefault Value******************/
    public static void setIsDefaultValuesAdded(){
        PlayerPrefs.SetInt ("IsDefaultValue", 1);
    }

   
    /// <summary>
    /// The flag stays 0 until setIsDefaultValuesAdded is called, which lets default setup run only
    /// once.
    /// </summary>
    public static bool getIsDefaultValuesAdded(){
      return  PlayerPrefs.GetInt ("IsDefaultValue", 0) == 1;
    }
	    
}
