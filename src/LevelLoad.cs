/*
 * Runs a level-select screen with four panels (LevelUpTo10 to LevelUpTo40), one shown at a time.
 * Start marks completed levels with lock removal and stars from saved progress, then starts
 * startAnimation, which picks a panel from episode 1 progress and slides it in from 850 units to
 * the right. Update turns horizontal drags into UpButtonPressed or DownButtonPressed. Each of
 * those hides every panel, slides one in and blocks drags through isAnimationComplete until
 * DoneAnimation fires. `current` and `down` hold the page number together and change in step.
 */
using UnityEngine;
using System.Collections;

public class LevelLoad : MonoBehaviour {

	public GameObject LevelUpTo40;

	public GameObject LevelUpTo30;
	
	public GameObject LevelUpTo20;

	public GameObject LevelUpTo10;

	private GameObject LeveltoUnlock;

	/// <summary>
	/// Shown page, 1 to 4. UpButtonPressed only handles 2 to 4, so a back drag on page 1 does
	/// nothing.
	/// </summary>
	int current = 1;

	private float DOOR_OPEN_CLOSE_TIME = 0.1f;

	public GameObject nextButton;

	public GameObject backButton;

	public GameObject[] Levels;

	private GameObject LevelHud;

	/// <summary>
	/// Page DownButtonPressed works from. startAnimation sets it equal to current, and both press
	/// handlers move the two together.
	/// </summary>
	private int down = 0;

	private int up = 0;

	private float startPos;

	/// <summary>
	/// Cleared while a panel tween runs and set again only by DoneAnimation, so Update ignores
	/// drags until the slide ends.
	/// </summary>
	bool isAnimationComplete = true;

	void Start () {
		// Starts the game music only if a BGMusic object exists and is not already playing.
		if(GameObject.Find ("BGMusic") != null ){
			if(!GameObject.Find ("BGMusic").GetComponent<BGAudio>().audio.isPlaying) {
				GameObject.Find ("BGMusic").GetComponent<BGAudio>().PlayGameMusic();
			}
		}		

		Constant.fromStoreToGamePlay = false;

		StartCoroutine(startAnimation());

		// Levels is indexed from 0 but saved progress from 1, so entry i holds level i+1.
		for(int i = 0; i < Constant.LEVELS_MADE ; i++){
			if(PreferenceManager.GetIsLevelComplete(Constant.CURRENT_EPISODE,i+1)){				
				
				// If the Level is completed 
				// Make the lock hide and two stars representing that this level is completed.
				
				Levels[i].transform.GetChild(0).gameObject.SetActive(true);
				
				// Remove The Lock
				Levels[i].GetComponent<tk2dSprite>().spriteId = 1;
				
				// Numbers of Stars Gained
				int _stars = PreferenceManager.getLevelStars(Constant.CURRENT_EPISODE,i+1);
				
				// Children 1 to 3 are the three star slots and are always shown. Only the first
				// _stars of them get sprite 5+j. For example, with 2 stars, children 1 and 2 get
				// sprites 6 and 7 and child 3 keeps its own sprite.
				for(int j=1; j<=3; j++){

					// Show the stars
					Levels[i].transform.GetChild(j).gameObject.SetActive(true);

					// Explode if we have only 3 Stars
					if(j <= _stars){
						Levels[i].transform.GetChild(j).gameObject.GetComponent<tk2dSprite>().spriteId = 5 + j;
					}
				}
			}
		}

		// Pos10 is overwritten in startAnimation with the resting spot of whichever panel it
		// shows.
		Pos10 = LevelUpTo10.transform.position;
		Pos20 = LevelUpTo20.transform.position;
		Pos30 = LevelUpTo30.transform.position;
	}

	/// <summary>
	/// Writes progress for episode 1 whatever CURRENT_EPISODE is, marking every made level complete
	/// and its tutorial played.
	/// </summary>
	void unlockAllLevels()
	{
		for(int i =0 ; i < Constant.LEVELS_MADE ; i++)
		{
			PreferenceManager.setTutorialPlayed(i+1);
			PreferenceManager.SetIsLevelComplete(1, i+1, true);
		}
	}
	
	void Awake()
	{
		// Hides the bottom banner only when it is loaded and its view exists, and shows the top
		// banner when it is not loaded.
		if(AdManager.isBottomBannerLoaded && AdManager.bannerViewAtBottom!=null)
		{
			AdManager.HideAdmobBanner(AdManager.bannerViewAtBottom);
		}

		if(!AdManager.isTopBannerLoaded) 
		{
			AdManager.ShowAdmobBanner(AdManager.bannerView);
		}
	}

	IEnumerator startAnimation()
	{

		// The first branch runs when level 1 is done and level 11 is not, the next for 11 but not
		// 21, then 21 but not 31. The else branch covers everything left, including level 1 not
		// being done, and shows page 4.
		if(PreferenceManager.GetIsLevelComplete(1,1) && !PreferenceManager.GetIsLevelComplete(1,11))
		{
			LevelUpTo20.SetActive(false);
			LevelUpTo10.SetActive(true);
			LevelUpTo30.SetActive(false);
			LevelUpTo40.SetActive(false);
			// Waits before reading the panel position, so Pos10 holds where the panel rests once
			// active.
			yield return new WaitForSeconds(0);
			Pos10 = LevelUpTo10.transform.position;
			backButton.SetActive(false);
			nextButton.SetActive(true);
			// The panel is pushed 850 units right, then tweened back over one second. No
			// completion callback is set here, so isAnimationComplete keeps its initial true.
			LevelUpTo10.transform.position = new Vector3(LevelUpTo10.transform.position.x + 850,LevelUpTo10.transform.position.y,LevelUpTo10.transform.position.z);
			down = 1;
			current = 1;
			LeanTween.moveLocalX(LevelUpTo10, LevelUpTo10.transform.position.x - 850, 1f);
			yield return new WaitForSeconds(1f);
		}
		else if(PreferenceManager.GetIsLevelComplete(1,11) && !PreferenceManager.GetIsLevelComplete(1,21))
		{
			LevelUpTo20.SetActive(true);
			LevelUpTo10.SetActive(false);
			LevelUpTo30.SetActive(false);
			LevelUpTo40.SetActive(false);
			backButton.SetActive(true);
			nextButton.SetActive(true);
			down = 2;
			current = 2;
			Pos10 =  LevelUpTo20.transform.position;
			LevelUpTo20.transform.position = new Vector3(LevelUpTo20.transform.position.x + 850,LevelUpTo20.transform.position.y,LevelUpTo20.transform.position.z);
			LeanTween.moveLocalX(LevelUpTo20, LevelUpTo20.transform.position.x - 850, 1f);
			yield return new WaitForSeconds(1f);
		}
		else if(PreferenceManager.GetIsLevelComplete(1,21) && !PreferenceManager.GetIsLevelComplete(1,31))
		{
			current = 3;
			LevelUpTo30.SetActive(true);
			LevelUpTo10.SetActive(false);
			LevelUpTo20.SetActive(false);
			LevelUpTo40.SetActive(false);
			backButton.SetActive(true);
			nextButton.SetActive(true);	
			down=3;
			Pos10 = LevelUpTo30.transform.position;
			LevelUpTo30.transform.position = new Vector3(LevelUpTo30.transform.position.x + 850,LevelUpTo30.transform.position.y,LevelUpTo30.transform.position.z);
			LeanTween.moveLocalX(LevelUpTo30, LevelUpTo30.transform.position.x - 850, 1f);			
			yield return new WaitForSeconds(1f);
		}
		else
		{			
			current = 4;
			LevelUpTo40.SetActive(true);
			LevelUpTo10.SetActive(false);
			LevelUpTo20.SetActive(false);
			LevelUpTo30.SetActive(false);
			backButton.SetActive(true);
			nextButton.SetActive(false);
			down=4;
			Pos10 = LevelUpTo40.transform.position;
			LevelUpTo40.transform.position = new Vector3(LevelUpTo40.transform.position.x + 850,LevelUpTo40.transform.position.y,LevelUpTo40.transform.position.z);
			LeanTween.moveLocalX(LevelUpTo40, LevelUpTo40.transform.position.x - 850, 1f);			
			yield return new WaitForSeconds(1f);
		}
	}

	/// <summary>
	/// A drag counts only when press and release are more than 100 pixels apart. For example,
	/// pressing at x 400 and releasing at 250 gives -150, which calls DownButtonPressed. A
	/// rightward drag calls UpButtonPressed.
	/// </summary>
	void Update () {

		// No Need to go furthur if we were changing the Earth or changing episodes
		if(!isAnimationComplete){ return ; }

		
		// Fling Menu
		if ((Input.GetMouseButtonDown(0)))
		{
			startPos = Input.mousePosition.x;
		}
		else if (Input.GetMouseButtonUp(0))
		{
			float flingDistance;
			
			flingDistance = Input.mousePosition.x - startPos;
			if (flingDistance > 100f)
			{
				UpButtonPressed();
			}
			else if (flingDistance < -100f)
			{
				DownButtonPressed();
			}
		}
		else
		{
			
		}
	}

	/// <summary>
	/// The hit collider's name is parsed as the level number. Level 1 with level 2 not yet done
	/// uses fuel and refreshes TopBar without loading a scene. Any other level loads UpgradeScene.
	/// </summary>
	void LevelButtonPress(){
		RaycastHit hit = new RaycastHit();
		if(Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit)) {
			Debug.Log(hit.collider.name);
		}
		int level = int.Parse(hit.collider.name);
		
		// check for the next level
		if(level == 1 && !PreferenceManager.GetIsLevelComplete(Constant.CURRENT_EPISODE,(level+1))){
			Constant.CURRENT_LEVEL = level;
			Constant.isLevelSelected = true;
			Constant.fromStoreToGamePlay = true;
			FuelManager.UseFuel();
			GameObject.Find("TopBar").GetComponent<TopBarScript>().setGameData();
		}
		else{			
			Constant.CURRENT_LEVEL = level;
			Constant.isLevelSelected = true;
			Application.LoadLevel(Constant.SceneNames.UpgradeScene);
		}
	}

	/// <summary>
	/// down is first clamped to at least 1. Above 3, it is clamped to 3 and pastLastPage blocks
	/// every slide. Otherwise down 1, 2 and 3 slide in panels 20, 30 and 40. For example, on page 4
	/// with down 4, nothing moves, down ends at 4 and current stays 4.
	/// </summary>
	void DownButtonPressed()
	{
		if(down <=0)
		{down = 0;
			down ++;}
		
		bool pastLastPage = false;
		if(down > 3)
		{
			down = 3;
			pastLastPage = true;

		}
		// Only one of the three blocks can run, because down does not change inside them.
		if(down==1)
		{
			LevelUpTo10.SetActive(false);
			LevelUpTo20.SetActive(false);
			LevelUpTo30.SetActive(false);
			LevelUpTo40.SetActive(false);

			isAnimationComplete= false;

			LevelUpTo20.transform.position = new Vector3(LevelUpTo20.transform.position.x + 850,LevelUpTo20.transform.position.y,LevelUpTo20.transform.position.z);
			LevelUpTo20.SetActive(true);
			nextButton.SetActive(true);
			backButton.SetActive(true);


			LeanTween.moveLocalX(LevelUpTo20, LevelUpTo20.transform.position.x - 850, 1f).setOnComplete(() => DoneAnimation(LevelUpTo20));
			current ++;
		}

		if(down==2 && !pastLastPage)
		{
			LevelUpTo10.SetActive(false);
			LevelUpTo20.SetActive(false);
			LevelUpTo30.SetActive(false);
			LevelUpTo40.SetActive(false);

			isAnimationComplete= false;

			LevelUpTo30.transform.position = new Vector3(LevelUpTo30.transform.position.x + 850,LevelUpTo30.transform.position.y,LevelUpTo30.transform.position.z);
			LevelUpTo30.SetActive(true);
			backButton.SetActive(true);
			nextButton.SetActive(true);


			LeanTween.moveLocalX(LevelUpTo30, LevelUpTo30.transform.position.x - 850, 1f).setOnComplete(() => DoneAnimation(LevelUpTo30));
			current ++;
		}

		if(down==3 && !pastLastPage)
		{

			LevelUpTo10.SetActive(false);
			LevelUpTo20.SetActive(false);
			LevelUpTo30.SetActive(false);
			LevelUpTo40.SetActive(false);

			isAnimationComplete= false;

			LevelUpTo40.transform.position = new Vector3(LevelUpTo40.transform.position.x + 850,LevelUpTo40.transform.position.y,LevelUpTo40.transform.position.z);
			LevelUpTo40.SetActive(true);
			nextButton.SetActive(false);
			backButton.SetActive(true);


			LeanTween.moveLocalX(LevelUpTo40, LevelUpTo40.transform.position.x - 850, 1f).setOnComplete(() => DoneAnimation(LevelUpTo40));
			current ++;
		}

		
		// Keeps down equal to the new current after a slide, so the next press moves one page
		// further.
		down ++;
		// Caps current at the last page.
		if(current > 4) {
			current = 4;
			return ;} 


	}

	void UpButtonPressed()
	{
		// Each case hides all panels, slides in the previous panel and decrements current and down
		// together. On page 2 the back button is hidden because page 1 has no earlier page.
		switch(current)
		{

		case 2:

			LevelUpTo10.SetActive(false);
			LevelUpTo20.SetActive(false);
			LevelUpTo30.SetActive(false);
			LevelUpTo40.SetActive(false);

			isAnimationComplete= false;			
			
			LevelUpTo10.transform.position = new Vector3(LevelUpTo10.transform.position.x + 850,LevelUpTo10.transform.position.y,LevelUpTo10.transform.position.z);
			LevelUpTo10.SetActive(true);
			nextButton.SetActive(true);
			backButton.SetActive(false);


			LeanTween.moveLocalX(LevelUpTo10, LevelUpTo10.transform.position.x - 850, 1f).setOnComplete(() => DoneAnimation(LevelUpTo10));
			current--;
			down--;
			break;

		case 3:

			LevelUpTo10.SetActive(false);
			LevelUpTo20.SetActive(false);
			LevelUpTo40.SetActive(false);
			LevelUpTo30.SetActive(false);

			isAnimationComplete = false;

			nextButton.SetActive(true);
			backButton.SetActive(true);

			LevelUpTo20.transform.position = new Vector3(LevelUpTo20.transform.position.x + 850,LevelUpTo20.transform.position.y,LevelUpTo20.transform.position.z);
			LevelUpTo20.SetActive(true);

			LeanTween.moveLocalX(LevelUpTo20, LevelUpTo20.transform.position.x - 850, 1f).setOnComplete(() => DoneAnimation(LevelUpTo20));
			current --;
			down--;
			break;

		case 4:

			LevelUpTo10.SetActive(false);
			LevelUpTo20.SetActive(false);
			LevelUpTo40.SetActive(false);
			LevelUpTo30.SetActive(false);

			isAnimationComplete = false;
			LevelUpTo30.transform.position = new Vector3(LevelUpTo30.transform.position.x + 850,LevelUpTo30.transform.position.y,LevelUpTo30.transform.position.z);

			nextButton.SetActive(true);
			backButton.SetActive(true);

			LevelUpTo30.SetActive(true);
			LeanTween.moveLocalX(LevelUpTo30, LevelUpTo30.transform.position.x - 850, 1f).setOnComplete(() => DoneAnimation(LevelUpTo30));
			current --;
			down--;
			break;						
		}
		
	}
	
	/// <summary>
	/// Of these, only Pos10 is read, by DoneAnimation, as the resting spot for whichever panel just
	/// slid in.
	/// </summary>
	Vector3 Pos10;
	Vector3 Pos20;
	Vector3 Pos30;
	Vector3 Pos40;

	/// <summary>
	/// Called by the tween's completion callback with the panel that moved. It puts that panel at
	/// Pos10, allows drags again and re-enables the colliders of both buttons.
	/// </summary>
	void DoneAnimation(GameObject panel)
	{

		isAnimationComplete = true;
		panel.transform.position = Pos10;
		backButton.transform.collider.enabled = true;
		nextButton.transform.collider.enabled = true;
	}

	void BackButtonPressed()
	{
		Constant.Current_Scene = Constant.Scenes.MainMenu;
		// Stops running iTween tweens before the main menu scene replaces this one.
		iTween.Stop ();
		Application.LoadLevel(Constant.SceneNames.MainMenu);
	}
}
