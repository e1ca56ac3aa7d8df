/*
 * The pause panel of the car gameplay. Resume undoes HUD.onPauseButtonPressed: the tweens go on,
 * the player's collider is back, the game is no longer paused and the panel closes.
 */
using UnityEngine;

public class PauseScript : MonoBehaviour {

	public void onResumePressed () {
		Constant.Current_Scene = Constant.Scenes.Gameplay;
		iTween.Resume();
		GameObject.Find("Player").transform.gameObject.collider.enabled = true;
		Constant.isGamePaused = false;
		gameObject.SetActive(false);
	}
}
