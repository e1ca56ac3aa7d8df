/*
 * Double-score pickup that follows the same flight and timer pattern as the double-fire pickup,
 * and also drives a score indicator on the player. Start finds the player's PowerUps/double_score
 * child and reads its duration from PickUpDoubleScoreTime at the saved DOUBLESCORE level. It then
 * begins the rise, dip and 1200-unit fall, chained by iTween callbacks. Touching the Player sets
 * Constant.shouldDoubleScore and shows the indicator until powerUpTime seconds of unpaused play
 * have passed. Then both are reset and the pickup is destroyed.
 */
using UnityEngine;
using System.Collections;

public class DoubleScoreHandler:MonoBehaviour {
	
	GameObject scoreObject;
	
	float xMovement;
	float time;
	public float powerUpTime=3f;

	
	void Start() {
		// Looked up by tag and child names; if the Player or either child is missing, FindChild
		// returns null and the .gameObject access throws in Start.
		scoreObject=GameObject.FindGameObjectWithTag("Player").gameObject.transform.FindChild("PowerUps").gameObject.transform.FindChild("double_score").gameObject;
		powerUpTime=CarUpgradesConstants.PickUpDoubleScoreTime[PreferenceManager.getPowerUpsUpgradeLevel(Constant.PowerUpType.DOUBLESCORE)];
		StartCoroutine(movePowerUp());
		
	}
	
	IEnumerator movePowerUp() {
		xMovement= Random.Range(-30,30);
		iTween.MoveTo (gameObject, iTween.Hash ("x", gameObject.transform.localPosition.x + xMovement, "y", gameObject.transform.localPosition.y + 50, "time", .2f, "easetype", iTween.EaseType.linear,
		                                        "oncomplete", "MoveForward",
		                                        "islocal", true));
		yield return new WaitForSeconds (0.01f);
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void MoveForward() 
	{
		Object.Destroy (gameObject.GetComponent<iTween> ());
		iTween.MoveTo (gameObject, iTween.Hash ("x", gameObject.transform.localPosition.x + xMovement, "y", gameObject.transform.localPosition.y - 20, "time", .2f, "easetype", iTween.EaseType.linear,
		                                        "oncomplete", "MoveDown",
		                                        "islocal", true));
		
	}
	
	void MoveDown()
	{
		
		Object.Destroy (gameObject.GetComponent<iTween> ());
		iTween.MoveTo (gameObject, iTween.Hash ("x", gameObject.transform.localPosition.x + xMovement, "y", gameObject.transform.localPosition.y - 1200, "time", 1f, "easetype", iTween.EaseType.linear,
		                                        "oncomplete", "RemoveIT", "looptype", iTween.LoopType.none,
		                                        "islocal", true));
	}
	
	
	void OnTriggerEnter(Collider collider)
	{
		if(collider.gameObject.tag.Equals("Player"))
		{
			transform.GetComponent<AudioSource>().audio.Play();
			// Only the visible "scores" child is hidden, so this component stays alive to run the
			// timer.
			transform.FindChild("scores").gameObject.SetActive(false);
			Constant.shouldDoubleScore=true;
			scoreObject.SetActive(true);
			StartCoroutine(disablePowerUp());
		}
	}
	
	IEnumerator disablePowerUp()
	{
		while(time<powerUpTime )
		{
			if(!Constant.isGamePaused)
				time=time+Time.deltaTime;
			yield return new WaitForFixedUpdate();
		}
		Constant.shouldDoubleScore=false;
		scoreObject.SetActive(false);
		Object.Destroy (gameObject.GetComponent<iTween> ());
		Destroy (gameObject);
	}
	
	void hide () {
		
	}
}
