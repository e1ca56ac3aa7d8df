// Stands in for the Upsight marketing/ads plugin (Upsight): logs what it is asked.
using System.Collections.Generic;
using UnityEngine;

public class Upsight
{
	public static void init (string appToken, string appSecret, string gcmProjectNumber)
	{
		Debug.Log("Upsight.init " + appToken);
	}

	public static void requestAppOpen ()
	{
		Debug.Log("Upsight.requestAppOpen");
	}

	public static void sendContentRequest (string placementID, bool showsOverlayImmediately, bool shouldAnimate, Dictionary<string, object> dimensions)
	{
		Debug.Log("Upsight.sendContentRequest " + placementID);
	}
}
