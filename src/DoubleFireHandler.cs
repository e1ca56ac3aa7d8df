/*
 * Double-fire pickup. Start sets its duration from PickUpDoubleFireeTime at the saved DOUBLEFIRE
 * upgrade level and launches a three-stage iTween flight (rise 50, dip 20, fall 1200) linked by
 * oncomplete callbacks. On touching the Player it plays its sound, hides its "fire" child and sets
 * Constant.isDoubleFireSelected. The flag stays true until disablePowerUp has counted powerUpTime
 * seconds of unpaused play, after which the object is destroyed.
 */
using UnityEngine;
using System.Collections;

public class DoubleFireHandler:MonoBehaviour {


	float xMovement;
	float time;
	/// <summary>
	/// Start overwrites both this default of 3 and any inspector value.
	/// </summary>
	public float powerUpTime=3f;

	// Use this for initialization
	void Start () {
		powerUpTime=CarUpgradesConstants.PickUpDoubleFireeTime[PreferenceManager.getPowerUpsUpgradeLevel(Constant.PowerUpType.DOUBLEFIRE)];
		StartCoroutine(movePowerUp());

	}
	
	
	IEnumerator movePowerUp() {
		xMovement= Random.Range(-30,30);
		iTween.MoveTo (gameObject, iTween.Hash ("x", gameObject.transform.localPosition.x + xMovement, "y", gameObject.transform.localPosition.y + 50, "time", .2f, "easetype", iTween.EaseType.linear,
		                                        "oncomplete", "MoveForward",
		                                        "islocal", true));
		yield return new WaitForSeconds (0.01f);
	}
	
	void MoveForward() 
	{
		// Removes the finished stage's iTween component before the next MoveTo adds a new one.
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
	
	// Update is called once per frame
	void Update () {



	}
	
	void OnTriggerEnter(Collider collider)
	{
		if(collider.gameObject.tag.Equals("Player"))
		{
			transform.GetComponent<AudioSource>().audio.Play();
			transform.FindChild("fire").gameObject.SetActive(false);
			Constant.isDoubleFireSelected=true;
			
			StartCoroutine(disablePowerUp());
		}
	}
	
	IEnumerator disablePowerUp()
	{
		// Time only accumulates while Constant.isGamePaused is false, so a pause lengthens the
		// power-up by the length of the pause.
		while(time<powerUpTime )
		{
			if(!Constant.isGamePaused)
				time=time+Time.deltaTime;
			yield return new WaitForFixedUpdate();
		}
		Constant.isDoubleFireSelected=false;
		Object.Destroy (gameObject.GetComponent<iTween> ());
		Destroy (gameObject);
	}
	
	/// <summary>
	/// Receives the final tween's oncomplete call; its body is empty, so the object is destroyed
	/// only through disablePowerUp.
	/// </summary>
	void RemoveIT () {
		
	}
}
