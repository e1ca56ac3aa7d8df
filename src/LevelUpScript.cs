/*
 * Runs the level-up screen: the car shows for 1.5 s and the audio stops 2 s after that. In the
 * same Start, the current level, a coin reward and a score bonus are displayed and the coins are
 * added once.
 */
using UnityEngine;
using System.Collections;
public class LevelUpScript : MonoBehaviour {
	
	public	TextMesh 		currentLevelText;
	public	TextMesh 		coinsRewardText;
	public	TextMesh 		scoreBonusText;
	public	GameObject 		levelupCar;

	void Start () {
		StartCoroutine(showLevelupCar());
		setLevelUpData();
	}

	IEnumerator showLevelupCar()
	{	
		Constant.shouldDisableDeviceBack = true;
		Constant.Current_Scene = Constant.Scenes.LevelUpScene;
		levelupCar.SetActive(true);

		yield return new WaitForSeconds(1.5f);
		levelupCar.SetActive(false);
		yield return new WaitForSeconds(2f);
		transform.GetComponent<AudioSource>().audio.Stop();
	}
	
	// Update is called once per frame
	void Update () {}

	//set the level up details
	private void setLevelUpData()
	{
		currentLevelText.text = PreferenceManager.getCurrentLevel().ToString();
		coinsRewardText.text =  getCoinsBasedOnLevelUp()+"   Coins";
		scoreBonusText.text =  getScoreBasedOnLevelUp()+" % Score Bonus";
		PreferenceManager.addGameCoins(getCoinsBasedOnLevelUp());
		Constant.shouldDisableDeviceBack = false;

	}

	/// <summary>
	/// Rewards scale with the current level: level 5 gives 50 coins and a 5 % score bonus.
	/// </summary>
	private int getCoinsBasedOnLevelUp() { return  PreferenceManager.getCurrentLevel() * 10;}

	private int getScoreBasedOnLevelUp() {return  PreferenceManager.getCurrentLevel() * 1;	}

	public void okButtonAction()
	{
		gameObject.SetActive(false);

	}

}
