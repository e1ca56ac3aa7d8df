/*
 * Persistent controller that caps the frame rate at 60, starts Tapjoy and maps the device back key
 * (Escape) to navigation for each scene. On pause and resume it shows PlayHaven content and
 * notifies the fuel service.
 */
using UnityEngine;

public class GameState : MonoBehaviour {
	
	/// <summary>
	/// The first OnApplicationPause call only sets this flag, so that call never shows an ad.
	/// </summary>
	bool doneInit;
	/// <summary>
	/// Toggled on each later resume: resume 1 shows content, resume 2 skips, resume 3 shows.
	/// </summary>
	bool shownOnce;
	
	private bool isTouchEnabled = true;
	
	public float EXIT_TIME = 1.5f;
	
	public bool TouchEnabled{
		get{
			return isTouchEnabled;
		}
		set{
			isTouchEnabled = value;
		}
	}
	
	 void Start(){
		Constant.leveCounter = 0;
		DontDestroyOnLoad(gameObject);
		Application.targetFrameRate =60;
		print("Look for android");
        // Consumes the doneInit flag. It also runs AppResume, so an object tagged
        // FuelServiceManager must already exist.
        OnApplicationPause(false);
		AdManager.initTapJoy();
	}
	
	void  Update (){
		if(!Constant.shouldDisableDeviceBack){
			onBackPressed();
		}
	}
	
	public void onBackPressed(){
		// Acts only on the frame Escape is released, and only after tutorial 8 has been played.
		// Every branch clears isGamePaused.
		if (Input.GetKeyUp(KeyCode.Escape))
		if(PreferenceManager.getHasTutorialPlayed(8)){
		Constant.isGamePaused = false;
		// Most cases set Current_Scene to the target state before loading a scene or calling that
		// screen's own button handler, so the next press sees the new state. Gameplay and
		// GamePause switch back and forth this way. The RateUsScene case and the default case
		// leave Current_Scene unchanged.
		switch(Constant.Current_Scene){
		case Constant.Scenes.MainMenu:
			Application.Quit();
			break;
		case Constant.Scenes.RateUsScene:
			if(GameObject.Find("RateUsPanel") != null){
				GameObject rateUsPanel = GameObject.Find("RateUsPanel").gameObject;
				if(rateUsPanel){
					rateUsPanel.GetComponent<RateUs>().onNoPressed();
				}
			}
			break;
		case Constant.Scenes.CarStoreScene:
			Constant.Current_Scene = Constant.Scenes.MainMenu;
			// Stops running tweens before the scene load.
			iTween.Stop();
			Application.LoadLevel(Constant.SceneNames.MainMenu);
			break;
		case Constant.Scenes.LevelComplete:
			Constant.Current_Scene = Constant.Scenes.CarStoreScene;
			iTween.Stop();
			Application.LoadLevel(Constant.SceneNames.CarStoreScene);
			break;
		case Constant.Scenes.LevelUpScene:
			Constant.Current_Scene = Constant.Scenes.LevelComplete;
			if(GameObject.FindGameObjectWithTag("Hud") != null){
				GameObject hud = GameObject.FindGameObjectWithTag("Hud").gameObject;
				if(hud){
					hud.transform.FindChild("LevelUpScreen").GetComponent<LevelUpScript>().okButtonAction();
				}
			}
			break;
		case Constant.Scenes.Gameplay:
			Constant.Current_Scene = Constant.Scenes.GamePause;
			Debug.Log("in game play");
			if(GameObject.FindGameObjectWithTag("Hud") != null){
				GameObject hud = GameObject.FindGameObjectWithTag("Hud").gameObject;
				if(hud){
					hud.GetComponent<HUD>().onPauseButtonPressed();
				}
			}
			break;
		case Constant.Scenes.CongratulationScene:
			Constant.Current_Scene = Constant.Scenes.MainMenu;
			Debug.Log("in game play");
			if(GameObject.Find("MainMenu") != null){
				GameObject mainMenu = GameObject.Find("MainMenu").gameObject;
				if(mainMenu){
					mainMenu.GetComponent<RewardHandler>().closeButtonAction();
				}
			}
			break;
		case Constant.Scenes.GamePause:
			Debug.Log("in game GamePause");
			Constant.Current_Scene = Constant.Scenes.Gameplay;
			Debug.Log("pause panel");
			if(GameObject.FindGameObjectWithTag("PausePanel") != null){
				GameObject pausePanel = GameObject.FindGameObjectWithTag("PausePanel").gameObject;
				if(pausePanel){
					pausePanel.GetComponent<PauseScript>().onResumePressed();
				}
			}
			break;
		case Constant.Scenes.BuyCash:
			Constant.Current_Scene = Constant.Scenes.CarStoreScene;
			iTween.Stop();
			Application.LoadLevel(Constant.SceneNames.CarStoreScene);
			break;
		case Constant.Scenes.BuyGold:
			Constant.Current_Scene = Constant.Scenes.CarStoreScene;
			iTween.Stop();
			Application.LoadLevel(Constant.SceneNames.CarStoreScene);
			break;
		default:
			Debug.Log("in game default");
			iTween.Stop();
			Application.LoadLevel(Constant.SceneNames.MainMenu);
			break;
		}
		}
	}
	
	void OnApplicationPause(bool pauseStatus) {
		// skip the resume ad on the initial start-time call
		if (!doneInit) {
			doneInit = true;
		} else if (!pauseStatus) {
			// if we're resuming, show content on every other resume
			if (!shownOnce) {
				shownOnce = true;
					 AdManager.ShowPHContent("game_resume");
			} else {
				shownOnce = false;
			}
		}
		if(pauseStatus){
			// AppExit and AppResume rely on the FuelServiceManager object being present on every
			// pause and resume.
			GameObject.FindGameObjectWithTag("FuelServiceManager").GetComponent<FuelPushServiceHandler>().AppExit(FuelManager.getTimeToFill());
		}else{
			GameObject.FindGameObjectWithTag("FuelServiceManager").GetComponent<FuelPushServiceHandler>().AppResume();
		}
	}
	
	void OnApplicationQuit(){
		print("in game OnApplicationQuit" + FuelManager.getTimeToFill());
	}
	public void exitApp(){
		Application.Quit();
	}
}
