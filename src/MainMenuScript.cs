/*
 * Runs the main menu scene. On start it marks the current scene, resumes background music,
 * restores the kill count and fuel, and decides which panels and ads appear, including a
 * leaderboard rebuilt from stored data. Button handlers either load the next scene or go through
 * Facebook. When the user is not logged in, the leaderboard and friends buttons log in first, and
 * a successful login re-enters the same flow. For the leaderboard, that means the score is posted
 * and then the scores are requested. Each callback activates one of the friends or leaderboard
 * panels and deactivates the other.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using Facebook;
using System.Security.Cryptography;
using P31;
using P31.ThirdParty;

public class MainMenuScript : MonoBehaviour {

	private GameObject DoorUp;
	private GameObject DoorDown;
	private GameObject PlayBtn;
	private GameObject StoreBtn;
	public  GameObject TutorialPanel;
	public  GameObject RateUsPanel;

	private static bool isPlayPressed;

	private List<Profile> fbList;
	private List<LeaderboardEntry> fbLeaderBoardList;
	public LeaderBoardHandler leadboardHandlerScript;
	public FriendsInvitationHandler fbHandlerScript;
	public GameObject btnLeaderboard;
	private InAppHandler inapp;

	// Use this for initialization
	void Start () {
		Constant.Current_Scene = Constant.Scenes.MainMenu;

		if (GameObject.Find("BGMusic") != null && !GameObject.Find("BGMusic").GetComponent<BGAudio>().audio.isPlaying) {
			GameObject.Find("BGMusic").GetComponent<BGAudio>().PlayGameMusic();
		}

		Constant.totalKilledEnemiesCount = PreferenceManager.totalKilledEnemies();
		Constant.Current_Scene = Constant.Scenes.MainMenu;

		//Check Has Tutorial Played or Not
		if (!PreferenceManager.getHasTutorialPlayed(PreferenceManager.TUTORIAL_STEP1)) {
			TutorialPanel.SetActive (true);
		}
		AdManager.LoadMopubInterstitial();

		// A stored fuel value of -1 is treated as unset, so the first run seeds it to 1 and fills
		// the tank.
		if (PreferenceManager.getFuelValue() == -1) {
			PreferenceManager.setFuelValue(1);
			FuelManager.FillFuel();
		}

		// The launch placement shows only while Islaunched is false and level 1,2 is complete.
		// Once it is set, later menu entries show the interstitial loaded above instead. If
		// neither holds, no ad is shown here.
		if (!AdManager.Islaunched && PreferenceManager.GetIsLevelComplete (1,2)) {
			AdManager.Islaunched = true;
			AdManager.ShowPHContent("game_launch");	
		} else if(AdManager.Islaunched){
			AdManager.ShowMopubInterstitial();	
		}
		//for rate Us window
		if (!PreferenceManager.getRatedUs() && PreferenceManager.getPlayedLevels() %3 == 0 && PreferenceManager.getHasTutorialPlayed(PreferenceManager.TUTORIAL_STEP1))
		{
			RateUsPanel.SetActive(true);
		}

		// A non-empty stored leaderboard string lets the panel open immediately with the stored
		// list, before any new scores are requested.
		if (!PreferenceManager.getLeaderboardInfo().Equals(string.Empty)){
			List<LeaderboardEntry> list=FacebookManager.Instance.getFriendsDatafromPrefernces();
			leadboardHandlerScript.gameObject.SetActive(true);
			leadboardHandlerScript.Show(list,btnLeaderboard);
		}
	}
	
	void Awake() 
	{
		// Awake hides the bottom banner if one is loaded, and requests and shows the top banner
		// when it is not yet loaded.
		if (AdManager.isBottomBannerLoaded && AdManager.bannerViewAtBottom != null){
			AdManager.HideAdmobBanner (AdManager.bannerViewAtBottom);
		}

		if (!AdManager.isTopBannerLoaded) {
			AdManager.RequestAdmobBanner();	
			AdManager.ShowAdmobBanner(AdManager.bannerView);
		}
	}

	/// <summary>
	/// Each object is first pushed off its place, then tweened back to its original x and y one
	/// second apart, so they arrive in sequence. For example, mainmenubtns is shifted by
	/// (-200,-200) and then moved by (+200,+200). The final z values are -2, -2 and -1.
	/// </summary>
	public IEnumerator animateButtons()
	{
		GameObject.Find ("mainmenubtns").transform.position = new Vector3 (GameObject.Find ("mainmenubtns").transform.position.x - 200,GameObject.Find ("mainmenubtns").transform.position.y-200,1);
		GameObject.Find ("Logo").transform.position = new Vector3 (GameObject.Find ("Logo").transform.position.x ,GameObject.Find ("Logo").transform.position.y + 300,1);
		GameObject.Find ("Play").transform.position = new Vector3 (GameObject.Find ("Play").transform.position.x + 300,GameObject.Find ("Play").transform.position.y ,1);

		iTween.MoveTo (GameObject.Find ("mainmenubtns"), new Vector3 (GameObject.Find ("mainmenubtns").transform.position.x + 200,GameObject.Find ("mainmenubtns").transform.position.y + 200,-2), 1f); 
		yield return new WaitForSeconds(1);
		iTween.MoveTo (GameObject.Find ("Logo"), new Vector3 (GameObject.Find ("Logo").transform.position.x,GameObject.Find ("Logo").transform.position.y - 300,-2), 1f); 
		yield return new WaitForSeconds(1);
		iTween.MoveTo (GameObject.Find ("Play"), new Vector3 (GameObject.Find ("Play").transform.position.x - 300,GameObject.Find ("Play").transform.position.y ,-1), 1f); 
		yield return new WaitForSeconds(1);


	}
	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// Players who finished tutorial step 2 go to the car store, and everyone else goes straight to
	/// gameplay. Running tweens are stopped before the scene loads.
	/// </summary>
	void ButtonPlayPresssed()
	{
		Constant.isUserPlayedGame = true;
		Constant.CURRENT_EPISODE = 1;
		if(PreferenceManager.getHasTutorialPlayed(PreferenceManager.TUTORIAL_STEP2))
		{
			iTween.Stop();
			Application.LoadLevel(Constant.SceneNames.CarStoreScene);
		}
		else{
			iTween.Stop();
			Application.LoadLevel(Constant.SceneNames.GamePlayScene);
		}

	}

	void ButtonSoundPresssed()
	{
		Constant.handleSound();
		Debug.Log("SoundPressed");
	}

	void DestroyPrevGameState()
	{
		GameObject prevObj =	GameObject.FindGameObjectWithTag ("GameState");
		if (prevObj != null) {
			Destroy(prevObj);
		}
	}

	private void onFbFriendsButtonPressed() {
		if (FacebookManager.Instance.LoggedIn) {
			FacebookManager.Instance.RequestFriends(newFbList => {
				fbList = newFbList;
				fbHandlerScript.gameObject.SetActive(true);
				leadboardHandlerScript.gameObject.SetActive(false);
				fbHandlerScript.Show(fbList);
			}, reason => {
				Debug.LogError("onFbFriendsButtonPressed" + reason);
			});

		} else {
			loginToFbFriends();
		}
	}
	/// <summary>
	/// The leaderboard opens whether the post succeeds or fails, so a failed post still shows
	/// scores.
	/// </summary>
	private void onFbSumbitScore(){
		FacebookManager.Instance.PostScore(PreferenceManager.getPlayerScore(), () => {
			onLeaderBoardPressed();
		}, reason => {
			Debug.LogError("onFbSumbitScore" + reason);
			onLeaderBoardPressed();
		});
	}
	public void devicePauseButtonPressed(){
		GameObject.Find ("GameState").GetComponent<GameState> ().onBackPressed ();
	}
	/// <summary>
	/// On success, the leaderboard button's collider is disabled, the friends panel is hidden and
	/// rewards are checked before the list is shown. Without a login, the flow goes through
	/// loginToFbLeaderBoard and onFbSumbitScore and then returns here.
	/// </summary>
	private void onLeaderBoardPressed() {
		if (FacebookManager.Instance.LoggedIn) {
			FacebookManager.Instance.RequestScores(leaderboard => {
				btnLeaderboard.collider.enabled=false;
				fbHandlerScript.gameObject.SetActive(false);
				fbLeaderBoardList=leaderboard;
				transform.GetComponent<RewardHandler>().checkForRewards();
				leadboardHandlerScript.gameObject.SetActive(true);
				leadboardHandlerScript.Show(fbLeaderBoardList,btnLeaderboard);
			}, reason => {
				Debug.LogError("fbreason"+ reason);
			});
			
		} else {
			loginToFbLeaderBoard();
		}
	}	

	
	private void loginToFbLeaderBoard() {
		FacebookManager.Instance.Login(
			"public_profile,user_friends,publish_actions",
			() => {
				onFbSumbitScore();					
			},

			reason => {
				Debug.LogError("loginToFb" + reason);
			}
			);

	}
	
	
	private void loginToFbFriends() {
		FacebookManager.Instance.Login(
			"public_profile,user_friends,publish_actions",
			() => {
				onFbFriendsButtonPressed();					
			},
			
			reason => {
				Debug.LogError("loginToFb" + reason);
			}
			);
		
	}

	void removeAds ()
	{
		getInAppHandler ().purchasItem ("cce.noads");
	}

	/// <summary>
	/// The handler is looked up by object name on the first call and cached. This requires a
	/// GameObject named InAppHandler in the scene.
	/// </summary>
	InAppHandler getInAppHandler()
	{
		if (inapp == null) {
			inapp =   GameObject.Find ("InAppHandler").GetComponent<InAppHandler>();
		}
		return inapp;
	}
}
