/*
 * Runs the level-fail screen. Start decides whether the paid skip option appears, then counts up
 * the headshot and multikill tallies 0.8 s apart. It then chains into showLevelStars, which pops
 * in three medals and requests ads. The buttons are enabled when the tally starts and disabled
 * once the medals finish. Skipping buys a store product through a lazily found InAppHandler, and
 * onSkipLevelSuccess passes the skip to the HUD.
 */
using UnityEngine;
using System.Collections;

public class LevelFailScript : MonoBehaviour {
	
	
	
	int tempEpi;
	int tempLevel;
	
	[SerializeField]
	private TextMesh missionBonusText = null;
	[SerializeField]
	private TextMesh timeBonusText = null;
	[SerializeField]
	private TextMesh headShotsText = null;
	[SerializeField]
	private TextMesh multikillsText = null;
	
	int levelStars;
	
	public BoxCollider buttonsCollider;
	
	int missionBnus;
	int timeBonus;
	int headShots;
	int multikills;
	
	GameObject pauseButton;
	
	InAppHandler inapp;
	
	public tk2dSprite[] Medals;
	
	public GameObject skipLevelButton;
	
	// Use this for initialization
	void Start () {
		
	
		
		// The skip button is hidden at level 25. Elsewhere it shows only while the following level
		// is still locked.
		if(Constant.CURRENT_LEVEL == 25)
		{
			skipLevelButton.SetActive(false);
		}
		else
		{
			skipLevelButton.SetActive(!PreferenceManager.GetIsLevelComplete(Constant.CURRENT_EPISODE, Constant.CURRENT_LEVEL + 1));
		}
		
		animateGameObjects ();
	
		// This lookup runs after the animation starts, and getInAppHandler repeats it if inapp is
		// still null.
		inapp = GameObject.Find("InAppHandler").GetComponent<InAppHandler>();
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	
	

	private IEnumerator setTextMeshValues()
	{
		headShots = Constant.totalHeadShotsCount;
		multikills = Constant.multiKillsCount;
		buttonsCollider.enabled = true;
		headShotsText.gameObject.SetActive(true);
		iTween.ScaleTo(headShotsText.gameObject, new Vector3(1f, 1f, 1f), 0.8f);
		Constant.AnimateText(this, headShotsText, 0, headShots, 0.8f);
        yield return new WaitForSeconds(0.8f);
        multikillsText.gameObject.SetActive(true);
		iTween.ScaleTo(multikillsText.gameObject, new Vector3(1f, 1f, 1f), 0.8f);
		Constant.AnimateText(this, multikillsText, 0, multikills, 0.8f);
        yield return new WaitForSeconds(0.8f);
        StartCoroutine(showLevelStars());
	}
	
	
	
	
	/// <summary>
	/// Medals needs at least three entries, each scaled in over 0.2 s before the next.
	/// </summary>
	private IEnumerator showLevelStars()
	{
		Medals [0].gameObject.SetActive (true);
		iTween.ScaleTo (Medals [0].gameObject, new Vector3 (1, 1, 1), 0.2f);
		
		yield return new WaitForSeconds (0.2f);
		
		
		Medals [1].gameObject.SetActive (true);
		iTween.ScaleTo (Medals [1].gameObject, new Vector3 (1, 1, 1), 0.2f);
		
		yield return new WaitForSeconds (0.2f);
		
		
		
		Medals [2].gameObject.SetActive (true);
		iTween.ScaleTo (Medals [2].gameObject, new Vector3 (1, 1, 1), 0.2f);
		
		yield return new WaitForSeconds (0.2f);
		
		
		AdManager.ShowPHContent("level_complete");
		AdManager.showChartBoost ();
		AdManager.ShowAdmonInterstitial ();
		
		buttonsCollider.enabled = false;
	}
	
	public void animateGameObjects()
	{
		
		StartCoroutine(setTextMeshValues());
	}
	
	public void onBackPressed()
    {
        Constant.isGamePaused = false;
        Application.LoadLevel(Constant.SceneNames.Level_Select);
    }

    /// <summary>
    /// Truncates before multiplying, so 5.9 s gives 50.
    /// </summary>
    private int GetCashForRemaingTime(float time)
    {
        return ((int)time) * 10;
    }
	
	public void onRetryPressed()
    {
        // Reloads the failed level by its lvl<number> scene name, such as lvl12.
        Application.LoadLevel("lvl" + Constant.CURRENT_LEVEL);
    }

    public void onSkipLevelPressed()
    {
        // The product id string goes unchanged to the in-app purchase handler.
        getInAppHandler().purchasItem("fkb.skiplvl");
    }

    InAppHandler getInAppHandler()
    {
        if (inapp == null)
        {
            inapp = GameObject.Find("InAppHandler").GetComponent<InAppHandler>();
        }

        return inapp;
    }

    void onSkipLevelSuccess()
    {
        HUDScript hud_script = GameObject.Find("HUD").GetComponent<HUDScript>();

        if (hud_script != null)
        {
            hud_script.skipLevel();
        }
    }
	
}
