// Stands in for the Tapjoy ad network plugin (TapjoyPlugin): logs what it is asked.
using UnityEngine;

public class TapjoyPlugin
{
	public static void RequestTapjoyConnect (string appId, string secretKey)
	{
		Debug.Log("TapjoyPlugin.RequestTapjoyConnect " + appId);
	}

	public static void EnableLogging (bool enable)
	{
		Debug.Log("TapjoyPlugin.EnableLogging " + enable);
	}
}
