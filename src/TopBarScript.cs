/*
 * Keeps the top bar's gold text, fuel bar and fuel refill timer in line with PreferenceManager.
 * Start looks up the FuelManager and, after two seconds, sets the bar from the stored fuel and
 * calls setGameData, which other screens also call after spending. When
 * Constant.fromStoreToGamePlay is set, setGameData animates the bar and then loads the current
 * level scene. updateFuelData shows the time left until a refill, and the button handlers load the
 * store scene.
 */
using UnityEngine;
using System.Collections;

public class TopBarScript : MonoBehaviour {

	public GameObject fuelBar;
	public GameObject fuelInnerBar;
	public TextMesh cashValue;
	private bool gameIntialized;
	public TextMesh goldValue;
	public TextMesh energrTimer;
	private float minutes ;
	private float seconds ;
	private float time  ;
	private FuelManager fuelManager;
	// Use this for initialization
	void Start () {
		fuelManager = GameObject.Find ("FuelManager").GetComponent<FuelManager> ();
		StartCoroutine (setEnergyData ());

	}

	public void setTextValue ()
	{
		cashValue.text = PreferenceManager.GetGameCoins().ToString();
		goldValue.text = PreferenceManager.GetGameGold ().ToString ();
	}

	IEnumerator setEnergyData ()
	{
		yield return new WaitForSeconds (2);

		// A stored fuel of -1 is treated as unset and replaced with a full tank.
		if (PreferenceManager.getFuelValue () == -1f) {
			PreferenceManager.setFuelValue(1f);
			fuelInnerBar.transform.localScale = new Vector3 (1f, 1f, 1f);
		
		}else{
		fuelInnerBar.transform.localScale = new Vector3 (PreferenceManager.getFuelValue(), 1f, 1f);
		}
		if (PreferenceManager.getFuelValue () > 1f) {
			energrTimer.gameObject.SetActive(false);
		}
		setGameData ();
	}

	public void setGameData (){

		// The flag is cleared before the coroutine starts, so only one call of setGameData leads
		// to a level load per set.
		if (Constant.fromStoreToGamePlay == true) {
			Constant.fromStoreToGamePlay = false;
			StartCoroutine (startProgressBar ());
		}
		else{
			fuelInnerBar.transform.localScale = new Vector3 (PreferenceManager.getFuelValue(), 1f, 1f);
		}
		energrTimer.gameObject.SetActive(false);
		goldValue.text = PreferenceManager.GetGameGold ().ToString ();
		gameIntialized = true;

	}
	
	IEnumerator startProgressBar ()
	{
		iTween.ScaleTo(fuelInnerBar.gameObject,new Vector3 (PreferenceManager.getFuelValue(), 1f, 1f), 0.5f);
		
		yield return new WaitForSeconds (0.5f);
		fuelInnerBar.transform.localScale = new Vector3 (PreferenceManager.getFuelValue(), 1f, 1f);
		
			// With Constant.CURRENT_LEVEL at 3, the scene loaded is "lvl3".
			Application.LoadLevel ("lvl"+Constant.CURRENT_LEVEL);
	}
	
	
	// Update is called once per frame
	void Update () {

	}

	/// <summary>
	/// Updates the fuel data.
	/// </summary>
	public void updateFuelData(){



		if (PreferenceManager.getFuelValue () < 1f && PreferenceManager.getFuelValue()!=-1f) {
			// Seconds left come from FuelManager's refill period minus the time played; 300 minus
			// 175 gives 125, shown as "02:05".
			time= fuelManager.maxSecToRefillFuel - fuelManager.secondsPlayed ;
			Constant.timeToNotify=time;
			System.TimeSpan t = System.TimeSpan.FromSeconds(time);
			minutes = t.Minutes;
			seconds = t.Seconds;
			string secondsMsg = "00";
			string mintesMsg = "00";
			mintesMsg = minutes.ToString ();
			secondsMsg = seconds.ToString ();
			// A leading zero keeps each field two digits wide.
			if (minutes < 10)
				mintesMsg = "0" + minutes.ToString ();
			if (seconds < 10)
				secondsMsg = "0" + Mathf.RoundToInt(seconds).ToString ();
			energrTimer.gameObject.SetActive(true);
			energrTimer.text = mintesMsg + ":" + secondsMsg;


			if (PreferenceManager.getFuelValue () == -1f)
			{
				
				PreferenceManager.setFuelValue(1f);
				fuelInnerBar.transform.localScale = new Vector3 (1f, 1f, 1f);
				
			}else{
				fuelInnerBar.transform.localScale = new Vector3 (PreferenceManager.getFuelValue(), 1f, 1f);
			}

			// When the countdown reaches 00:00 the bar is drawn full and the timer hidden.
			if (seconds == 0 && minutes == 0) {
				fuelInnerBar.transform.localScale = new Vector3 (1f, 1f, 1f);
				energrTimer.gameObject.SetActive(false);
			}

		}
		else
		{
			energrTimer.gameObject.SetActive(false);
		}
	}
	
	void onGemsPressed()
	{
		Constant.isGemsSelected = true;
		// iTween.Stop halts running tweens before the scene change.
		iTween.Stop ();
		Application.LoadLevel (Constant.SceneNames.Store);
	}
	
	void onCoinsPressed()
	{
		Constant.isGemsSelected = false;
		iTween.Stop ();
		Application.LoadLevel (Constant.SceneNames.Store);
	}
	private void OnAchievemtsPressed()
	{
		if (AchievementController.IsLoggedIn())
		{
			AchievementController.DisplayAchievement();
		} 
		else 
		{
			AchievementController.SignIn();
		}
	}

	public void OnAddCashORGoldPressed()
	{
		Constant.isGamePaused = false;
		iTween.Stop ();
		Application.LoadLevel (Constant.SceneNames.Store);
		
	}
}
