/*
 * The screen's size in world units, read by the move-animation scripts to place tweens off screen.
 * Worked out from the main camera each time it is read, so it follows the screen of the moment.
 */
using UnityEngine;

public class ScreenResolutionHandler {

	public static float screenWorldWidth {
		get { return worldSize().x; }
	}

	public static float screenWorldHeight {
		get { return worldSize().y; }
	}

	static Vector3 worldSize () {
		Camera cam = Camera.main;
		// no camera: world units are pixels
		if (cam == null) {
			return new Vector3(Screen.width, Screen.height, 0);
		}
		return cam.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, 0)) - cam.ScreenToWorldPoint(Vector3.zero);
	}
}
