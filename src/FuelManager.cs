/*
 * Fuel refills with time: secondsPlayed counts up to maxSecToRefillFuel, and fuelValue holds it as
 * a 0 to 1 fraction that the static accessors scale to fuel units or remaining seconds. The static
 * members go through the instance set in Start, so they need Start to have run first. Pause and
 * quit store the fraction and close time through PreferenceManager, and resume adds the elapsed
 * wall-clock time back.
 */
using UnityEngine;
using System;

public class FuelManager : MonoBehaviour
{
	private static FuelManager instance;

	private static float fuelValue;

	private static float fuelValuePreviousSession;

	public float secondsPlayed;

	public float maxSecToRefillFuel = 600;

	public float maxFuel = 100;

	public float fuelPerLevel = 10;

	private static float TimerPerOneFuel = 60;

	public static float FuelValue {
		get { return fuelValue * instance.maxFuel; }
	}

	public static float FuelValueMax {
		get { return instance.maxFuel; }
	}

	public static float FuelPercentage {
		get { return fuelValue; }
	}

	public static float RemainingSeconds {
		// With the default 600 seconds, a fraction of 0.4 leaves (1 - 0.4) * 600 = 360 seconds
		// until full.
		get { return (1 - fuelValue) * instance.maxSecToRefillFuel; }
	}


	void Awake ()
	{
	}

	void Start ()
	{
		instance = this;

		DontDestroyOnLoad (gameObject);
		print ("Hook for android");
		// Runs the resume path once at startup so fuel gained while the app was closed is counted.
		OnApplicationPause (false);
	}


	void Update ()
	{
		secondsPlayed += Time.deltaTime;

		if (secondsPlayed > maxSecToRefillFuel) {
			secondsPlayed = maxSecToRefillFuel;
		}

		// When stored fuel reads exactly 1, the timer stays pinned at the maximum.
		if (PreferenceManager.getFuelValue () == 1) {
			secondsPlayed = maxSecToRefillFuel;
		}


		fuelValue = secondsPlayed / maxSecToRefillFuel;

		// Saves the fraction and refreshes the top bar only while stored fuel is below full and
		// the bar exists.
		if (secondsPlayed <= maxSecToRefillFuel && PreferenceManager.getFuelValue () < 1 &&
		    PreferenceManager.getFuelValue () >= 0 && GameObject.Find ("TopBar") != null) {
			PreferenceManager.setFuelValue (fuelValue);
			GameObject.Find ("TopBar").GetComponent<TopBarScript> ().updateFuelData ();
		}

		
	}

	void OnApplicationPause (bool pauseStatus)
	{
		if (pauseStatus) { //on pause application
			//store the time when app is closed
			PreferenceManager.setGameCloseTime ();
			//store the fuel level
			PreferenceManager.setFuelValue (fuelValue);
		} else { //on resume
			print ("OnApplicationResume");
			//get previous fuel value
			fuelValuePreviousSession = PreferenceManager.getFuelValue ();
			// Example with defaults: stored 0.4 gives 240 seconds, and a close 120 seconds ago
			// raises that to 360, so fuel becomes 0.6.
			secondsPlayed = maxSecToRefillFuel * fuelValuePreviousSession;

			DateTime gameCloseTime = PreferenceManager.getGameCloseTime ();

			if (gameCloseTime != DateTime.MinValue) {
				TimeSpan ts = DateTime.Now - gameCloseTime;
				secondsPlayed += (float)ts.TotalSeconds;
			}

			if (secondsPlayed > maxSecToRefillFuel) {
				secondsPlayed = maxSecToRefillFuel;
			}

			fuelValue = secondsPlayed / maxSecToRefillFuel;
		}

		
	}

	private void FillFuelLocal ()
	{
		secondsPlayed = maxSecToRefillFuel;
		fuelValue = secondsPlayed / maxSecToRefillFuel;
		PreferenceManager.setFuelValue (fuelValue);
	}

	public static void FillFuel ()
	{
		instance.FillFuelLocal ();
	}


	private void UseFuelLocal ()
	{
		// Each play costs fuelPerLevel / maxFuel of the fraction, 10 / 100 = 0.1 by default, and
		// the timer is rewound to match.
		fuelValue = fuelValue - (fuelPerLevel / maxFuel);
		if (fuelValue < 0) {
			fuelValue = 0;
		}
		secondsPlayed = maxSecToRefillFuel * fuelValue;
		
		PreferenceManager.setFuelValue (fuelValue);
	}

	public static void UseFuel ()
	{
		instance.UseFuelLocal ();
	}

	public static bool HasEnoughFuelToPlay ()
	{
		// The comparison is strictly greater, so with defaults exactly 10 fuel units is not enough
		// to play.
		return (FuelValue > instance.fuelPerLevel) ? true : false;
	}

	void OnApplicationQuit ()
	{
		//store the time when app is closed
		PreferenceManager.setGameCloseTime ();
		//store the fuel level
		PreferenceManager.setFuelValue (fuelValue);
	}

	//Android
	public static int getTimeToFill ()
	{
		return (int)Constant.timeToNotify;
	}
}
