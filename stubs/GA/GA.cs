// Stands in for GameAnalytics' (old) GA class: Log writes the event to the log.
using UnityEngine;

public class GA
{
	public static void Log (string eventName)
	{
		Debug.Log("GA.Log " + eventName);
	}
}
