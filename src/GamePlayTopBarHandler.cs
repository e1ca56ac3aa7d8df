/*
 * Pauses play and opens a purchase dialog when gems or coins are pressed, then either resumes play
 * or loads the store scene from that dialog. While the dialog is open, the Player object's
 * collider is off, iTween motion is paused and Constant.isGamePaused is set.
 */
using UnityEngine;

public class GamePlayTopBarHandler : MonoBehaviour {

	public   GameObject 		DialogBox;
	



	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}
	//close the gem and coin buy pop up
	public   void clostAction()
	{
		onNoAction();
	}
	
	void  onNoAction()
	{
		GameObject.Find("Player").transform.gameObject.collider.enabled = true;
		iTween.Resume();
		Constant.isGamePaused = false;
		DialogBox.SetActive(false);
	}
	
	void  onYesAction()
	{
		Constant.isGamePaused = false;
		// Both branches load the same store scene; only Constant.isGemsSelected differs, recording
		// which button opened the dialog.
		if(isGemSelected)
		{
			Constant.isGemsSelected = true;
			iTween.Stop();
			Application.LoadLevel(Constant.SceneNames.Store);
		}
		else
		{
			Constant.isGemsSelected = false;
			iTween.Stop();
			Application.LoadLevel(Constant.SceneNames.Store);
		}
		
	}
	
	private bool isGemSelected=false;
	
	void  onGemsPressed()
	{
		GameObject.Find("Player").transform.gameObject.collider.enabled = false;
		isGemSelected = true;
		iTween.Pause();
		Constant.isGamePaused = true;

		DialogBox.SetActive(true);
	}
	
	void  onCoinsPressed()
	{
		GameObject.Find("Player").transform.gameObject.collider.enabled = false;
		isGemSelected = false;
		iTween.Pause();
		Constant.isGamePaused = true;

		DialogBox.SetActive(true);
	}
	

}
