/*
 * Runs the gameplay heads-up display. Start resets the shared Constant state for a new run and
 * starts a distance counter. Other calls pause the game, show the level result panel, and update
 * the score, gold and health bar. The distance, the pause flag and the result flag all live in
 * Constant, so other scripts see them and can change them.
 */
using UnityEngine;
using System.Collections;

public class HUD : MonoBehaviour {
		
	public TextMesh scoretxt,GoldCoinCount;
	public GameObject pausePanel;
	public ParallexHandler road;
	public GameObject emptyCollder;
	private bool isGameOver;
	public GameObject ProgressBar;
	public TextMesh DistanceTravelled;
	public GameObject LevelResultPanel;
	private float healthScaleX = 1;
	// Use this for initialization
	void Start () {
		Constant.Current_Scene = Constant.Scenes.Gameplay;
		Constant.isLevelCompletedShown = false;
		Constant.playerCoins = 0;
		Constant.isDoubleFireSelected = false;
		Constant.totalKilledEnemiesCount = 0;
		Constant.distance = 0;
		// Ticks ten times a second, so the shown distance grows by 10 for each second of unpaused
		// play.
		InvokeRepeating("UpdateDistanceTravelled",0.1f,0.1f);
		AdManager.RequestAdMobInterstitial();
		StopBgMusic();
	}

	private void StopBgMusic()
	{
		if(GameObject.Find("BGMusic") != null)
		{
			GameObject.Find("BGMusic").GetComponent<BGAudio>().StopGameMusic();
		}
	}

	public void updateHealth(float health)
	{
		
	}

	public void showLevelResultPanel()
	{

		Constant.shouldDisableDeviceBack = true;
		Constant.isLevelCompletedShown = true;
		EventLogManager.logGAEvents("Level"+Constant.CURRENT_LEVEL+":Success");
		StartCoroutine(levelCompletePanelAnim());
	}

	IEnumerator levelCompletePanelAnim()
	{
	// The first wait delays the panel; the second lets the 0.5 s slide finish before the panel's
	// children animate.
	yield return new WaitForSeconds(.5f);
		LevelResultPanel.SetActive(true);
		iTween.MoveTo(LevelResultPanel, new Vector3(181.31f,LevelResultPanel.transform.position.y, LevelResultPanel.transform.position.z), 0.5f);
		yield return new WaitForSeconds(.5f);	
		LevelResultPanel.GetComponent<LevelCompleteScript>().animateGameObjects();
	}

	public void addScore(int pScore){
		scoretxt.text = pScore.ToString ();
	}
	// Update is called once per frame
	void Update () {

	
	}

	public void UpdateDistanceTravelled()
	{
		if(Constant.isGameStarted && !Constant.isGamePaused)
		{
			Constant.distance ++;
			DistanceTravelled.text = Constant.distance.ToString();			
		}	
	}

	public void onPauseButtonPressed()
	{
		// iTween.Pause halts every running tween. Together with isGamePaused, which stops the
		// distance counter, and the player's collider being off, the scene stays still until
		// something clears the flag.
		iTween.Pause();
		StartCoroutine(pauseCorotines());
		GameObject.Find("Player").transform.gameObject.collider.enabled = false;
		Constant.isGamePaused = true;
		pausePanel.SetActive(true);
	}

	IEnumerator pauseCorotines()
	{
		while(Constant.isGamePaused)
		{
			yield return new WaitForFixedUpdate();
		}
	}

	public void UpdateGoldCoins()
	{
		GameObject.Find("TopBar").GetComponent<TopBarScript>().setTextValue();
	}

	public void  UpdateProgressBar(float currentHealth, float maxHealth)
	{
		// Gives the fraction of health left: 30 of 120 gives an x scale of 0.25, and a negative
		// result leaves the bar at its last scale.
		healthScaleX =  currentHealth/maxHealth;
		if(healthScaleX >= 0)
		{
			ProgressBar.transform.localScale = new Vector3(healthScaleX,1.0f ,1.0f);
		}
	}
}
