/*
 * On start, logs a resume message and calls AppResume on the FuelPushServiceHandler of the
 * FuelServiceManager-tagged object.
 */
using UnityEngine;

public class Main : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		
		Debug.LogError ("OnApplicationResume");

		GameObject.FindGameObjectWithTag("FuelServiceManager").GetComponent<FuelPushServiceHandler>().AppResume();
	}
}
