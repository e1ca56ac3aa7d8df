/*
 * Hands the game's analytics events on to GameAnalytics: design events such as "Level3:Success",
 * and business events (a purchase with its amount).
 */
using UnityEngine;

public class EventLogManager {

	public static void logGAEvents(string eventName)
	{
		GA.Log(eventName);
	}

	public static void logGABusinessEvents(string eventName, int amount)
	{
		GA.Log(eventName + ":" + amount);
	}
}
