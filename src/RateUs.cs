/*
 * The rate-us panel (main menu and level complete). While it shows, the device back key is in
 * RateUsScene; "No" closes it and gives the back key to the screen under it again.
 */
using UnityEngine;

public class RateUs : MonoBehaviour {

	private Constant.Scenes lastScene;

	void OnEnable () {
		lastScene = Constant.Current_Scene;
		Constant.Current_Scene = Constant.Scenes.RateUsScene;
		AdManager.isRateUsShowing = true;
	}

	public void onNoPressed () {
		Constant.Current_Scene = lastScene;
		AdManager.isRateUsShowing = false;
		gameObject.SetActive(false);
	}
}
