/*
 * Runs the level-complete screen. animateGameObjects locks the buttons and sums distance, kills,
 * bonus and coins into a total. That total is added to the stored XP, and a new best score is
 * saved. setTextMeshValues counts each tally up in turn and sizes the XP bar against the threshold
 * from getMaxXP. showLevelup then advances the player level if that threshold is met. The tallies
 * and XP pass between these steps through shared fields. Ads show and the buttons unlock only at
 * the end.
 */
using UnityEngine;
using System.Collections;

public class LevelCompleteScript : MonoBehaviour
{
	[SerializeField]
	private GameObject RateUsPanel = null;
	
	public BoxCollider buttonsCollider;
	
	[SerializeField]
	private TextMesh distanceTravelledText = null;
	[SerializeField]
	private TextMesh killScoreText = null;
	[SerializeField]
	private TextMesh bonusText = null;
	[SerializeField]
	private TextMesh coinsCollectedText = null;
	[SerializeField]
	private TextMesh totalText = null;
	[SerializeField]
	private TextMesh highScore = null;
	[SerializeField]
	private TextMesh lvlNumberText;
	
	public GameObject xpBar;
	
	public GameObject LevelUpPanel;
	
	int tempEpi;
	int tempLevel;
	
	int levelStars;
	
	int distanceTravelled;
	int killScore;
	int bonus;
	int coinsCollected;
	int total ;
	
	GameObject pauseButton;
	float xpValue;
	float maxXp;
	
	// Use this for initialization
	void Start ()
	{
	}

	
	void setLevelCompleteData()
	{
		// The buttons stay unclickable until the tally animation ends, where setTextMeshValues
		// enables them again.
		buttonsCollider.collider.enabled = false;
		
		if (Constant.CURRENT_LEVEL == Constant.LEVELS_MADE) {
			buttonsCollider.gameObject.transform.FindChild ("btnNext").gameObject.SetActive (false);
		}
		
		
		Constant.LEVEL_BONUS = Constant.CURRENT_LEVEL * 100;
		
		Constant.leveCounter  ++;
		Constant.Current_Scene = Constant.Scenes.LevelComplete;
		// The rate-us panel opens on every fifth completion counted by leveCounter, such as the
		// 5th and 10th. This happens only while the player has not rated and
		// GetIsLevelComplete(1,5) holds.
		if (! PreferenceManager.getRatedUs () && Constant.leveCounter % 5 == 0 && PreferenceManager.GetIsLevelComplete(1,5)) {
			RateUsPanel.SetActive(true);
		}
		
		PreferenceManager.setPlayedLevel();
		
		StartCoroutine(setTextMeshValues());
	}
	
	
	private IEnumerator setTextMeshValues()
	{
		PreferenceManager.setTutorialPlayed (Constant.CURRENT_LEVEL);
		
		killScore = Constant.totalKilledEnemiesCount;
		distanceTravelled = Constant.distance;
		// Coins are scaled by the double-coins upgrade factor, so 30 coins at a factor of 2 give
		// 60.
		coinsCollected = Constant.playerCoins * getCoinLevel();
		bonus = getLevelbonus();
		
		total = coinsCollected + bonus + killScore + distanceTravelled;
		
		
		int lvlNum = PreferenceManager.getCurrentLevel();
		// The total is added to stored XP and saved before the level-up check, which may reset it
		// to zero.
		xpValue = total + PreferenceManager.getCurrentXP();
		
		
		PreferenceManager.setCurrentXP(xpValue);
		
		levelupData(lvlNum);
		
		lvlNumberText.text = lvlNum.ToString();
		
		// Only a new best score is saved and posted to Facebook.
		if (PreferenceManager.getPlayerScore() < total)
		{
			PreferenceManager.setPlayerScore(total);
			onFbSumbitScore();
		}
		
		// Each tally plays the sound while it counts up for 0.3 s, followed by a 0.1 s silent gap.
		audio.Play();
		distanceTravelledText.gameObject.SetActive(true);
		iTween.ScaleTo(distanceTravelledText.gameObject, new Vector3(1f, 1f, 1f), 0.8f);
		Constant.AnimateText(this, distanceTravelledText, 0, distanceTravelled, 0.3f);
				yield return new WaitForSeconds(0.3f);
		audio.Stop();
		yield return new WaitForSeconds(0.1f);
		audio.Play();
		killScoreText.gameObject.SetActive(true);
		iTween.ScaleTo(killScoreText.gameObject, new Vector3(1f, 1f, 1f), 0.8f);
		Constant.AnimateText(this, killScoreText, 0, killScore, 0.3f);
			yield return new WaitForSeconds(0.3f);
		audio.Stop();
		yield return new WaitForSeconds(0.1f);
		audio.Play();
		bonusText.gameObject.SetActive(true);
		iTween.ScaleTo(bonusText.gameObject, new Vector3(1f, 1f, 1f), 0.8f);
		Constant.AnimateText(this, bonusText, 0, bonus, 0.3f);
			yield return new WaitForSeconds(0.3f);
		audio.Stop();
		yield return new WaitForSeconds(0.1f);
		audio.Play();
		coinsCollectedText.gameObject.SetActive(true);
		iTween.ScaleTo(coinsCollectedText.gameObject, new Vector3(1f, 1f, 1f), 0.8f);
		Constant.AnimateText(this, coinsCollectedText, 0, coinsCollected, 0.2f);
			yield return new WaitForSeconds(0.3f);
		totalText.gameObject.SetActive(true);
		iTween.ScaleTo(totalText.gameObject, new Vector3(1f, 1f, 1f), 0.8f);
		Constant.AnimateText(this, totalText, 0, total, 0.3f);
			yield return new WaitForSeconds(0.3f);

		Constant.AnimateText(this, highScore, 0, PreferenceManager.getPlayerScore(), 0.5f);
			

		// Bar width is the XP fraction, so 900 of 1500 gives 0.6. When getMaxXP raised the
		// threshold to xpValue, the bar is full.
		iTween.ScaleTo(xpBar.gameObject, new Vector3(xpValue / maxXp,1,1), 1f);
		yield return new WaitForSeconds(1.2f);
		showLevelup ();
		
		AdManager.ShowPHContent("level_complete");
		AdManager.showChartBoost ();
		AdManager.ShowAdmonInterstitial ();
		
		Constant.shouldDisableDeviceBack = false;
		buttonsCollider.collider.enabled = true;
	}

	private int getMissionBonus( int level ) {
		return 50;
	}
	
	/// <summary>
	/// Returns the seconds left under the fixed 120 s limit, so 90 s played gives 30. At or over
	/// the limit it returns 1.
	/// </summary>
	private float getTimeBonus( int level ) {
		
		float secondsPlayed = Constant.secplayed;
		
		float f =  getTimeToClearLevel(Constant.CURRENT_LEVEL) - secondsPlayed;
		
		if(f > 0)
			return f * 1f;
		
		return 1;
	}
	
	private float getTimeToClearLevel( int level ) {
		return 120f;
	}

	private int getHeadShots() {
		return Constant.totalHeadShotsCount;
	}
	
	private int getMultiKillss() {
		return Constant.multiKillsCount;
	}
	
	/// <summary>
	/// Gives two points per full hundred of the summed tallies, using integer division: 250 gives
	/// 4. Anything under 100 gives 0 and falls back to 1.
	/// </summary>
	private int getLevelbonus()
	{
		int ret = 0;
		
		if((coinsCollected + killScore + distanceTravelled) / 100 * 2 > 0)
		{
			ret = ((coinsCollected + killScore + distanceTravelled) / 100 * 2);
		}
		else
		{
			ret = 1;
		}
		
		return ret;
	}
	
	private int getCoinLevel()
	{
		return CarUpgradesConstants.PickUpDoubleCoins[PreferenceManager.getPowerUpsUpgradeLevel(Constant.PowerUpType.DOUBLECOINS)];
	}
	
	private void showLevelup()
	{

		// getMaxXP sets maxXp to xpValue once XP reaches its threshold, so equality means a
		// level-up. That unlocks the next level, advances the player level and restarts XP.
		if (maxXp == xpValue) {

			PreferenceManager.SetIsLevelComplete (Constant.CURRENT_EPISODE, Constant.CURRENT_LEVEL + 1, true);
			PreferenceManager.setCurrentLevel ();
			PreferenceManager.setCurrentXP (0);
			LevelUpPanel.SetActive (true);
		}
	}
	
	private void levelupData(int lvlNum)
	{
		maxXp = getMaxXP (lvlNum);
	}
	
	private void onFbSumbitScore()
	{
		FacebookManager.Instance.PostScore(total , new Facebook.Callback(() => {
			
		}), new Facebook.Callback<string>((string reason) => {
			
		}));
		
		FacebookManager.Instance.PostLevel (PreferenceManager.getCurrentLevel(), new Facebook.Callback(() => {
			
		}), new Facebook.Callback<string>((string reason) => {
			
		}));
	}
	
	/// <summary>
	/// Level 1 always returns the current XP, so every level-1 completion levels up. Higher levels
	/// use level × 500, raised to xpValue when XP exceeds it: level 3 gives 1500, but 1600 XP gives
	/// 1600.
	/// </summary>
	private float getMaxXP(int lvlnumber)
	{
		if (lvlnumber == 1) {
			
			maxXp = xpValue;
			return maxXp;
		} else {
			
		float ret = (lvlnumber *500);
		
		if(xpValue > ret)
		{
			
			ret = xpValue;
			
		}
			return ret;
		}
	}
	/// <summary>
	/// Starts the panel 1000 units above its place and slides it back over 0.5 s, then clears
	/// isGameStarted.
	/// </summary>
	private IEnumerator showRateUsPanelAnim()
	{
		yield return new WaitForSeconds(1);
		
		RateUsPanel.transform.position = new Vector3 (RateUsPanel.transform.position.x, RateUsPanel.transform.position.y + 1000,
		                                            RateUsPanel.transform.position.z);
		RateUsPanel.SetActive (true);
		
		
		iTween.MoveTo (RateUsPanel, new Vector3 (RateUsPanel.transform.position.x, RateUsPanel.transform.position.y - 1000,
		                                        RateUsPanel.transform.position.z), 0.5f);
		yield return new WaitForSeconds(0.5f);
		
		Constant.isGameStarted = false;
	}
	
	private void showLevelStars()
	{
		AdManager.ShowPHContent("level_complete");
		AdManager.showChartBoost ();
		AdManager.ShowAdmonInterstitial ();
		
		buttonsCollider.enabled = false;
	}
	
	public void animateGameObjects()
	{
		
		StartCoroutine(animateGameObjectData());
	}
	
	
	private IEnumerator animateGameObjectData()
	{

		setLevelCompleteData ();
				
		yield return new WaitForSeconds(0.2f);
	}
	
	// Update is called once per frame
	void Update ()
	{
		
		
	}
	
	public void onUpgradePressed()
	{
		
		Application.LoadLevel(Constant.SceneNames.Level_Select);
		
	}
	
	public void onBackPressed()
    {
        Application.LoadLevel(Constant.SceneNames.Level_Select);
		
    }

    public void onMoveToNextLevelPressed()
    {
        Constant.isLevelSelected = true;
		
        Application.LoadLevel(Constant.SceneNames.UpgradeScene);
    }
	
	public void onNextPressed()
	{
		
		
		// The last level of a non-final episode moves play to level 1 of the next episode. The
		// last level of the final episode wraps to level 1 of the same episode.
		if(Constant.CURRENT_LEVEL == Constant.LEVELS_PER_EPISODE && Constant.CURRENT_EPISODE != Constant.TOTAL_EPISODE)
		{
			Constant.CURRENT_LEVEL = 1;
			Constant.CURRENT_EPISODE ++;
		}
		else
		{
			Constant.CURRENT_LEVEL = (Constant.CURRENT_LEVEL == Constant.LEVELS_PER_EPISODE)? 1 : Constant.CURRENT_LEVEL + 1;
		}
		
		
		
		// Scene names follow ep<episode>lvl<level>, such as ep2lvl1.
		Application.LoadLevel("ep" + Constant.CURRENT_EPISODE + "lvl" + Constant.CURRENT_LEVEL);
	}
	
	public void onRetryPressed()
    {
		
		
		// Goes to the car store while tutorial 7 is unplayed, otherwise to the main menu. Running
		// tweens are stopped before the scene changes.
		if(!PreferenceManager.getHasTutorialPlayed(7))
		{
			iTween.Stop();
			
			
			
			Application.LoadLevel(Constant.SceneNames.CarStoreScene);
		}
		else
		{
			iTween.Stop();
			Application.LoadLevel(Constant.SceneNames.MainMenu);
		}
    }

    /// <summary>
    /// Truncates the seconds before multiplying, so 12.7 s gives 120.
    /// </summary>
    private int GetCashForRemaingTime(float time)
    {
        return ((int)time) * 10;
    }
	
}
