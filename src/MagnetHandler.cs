/*
 * Runs a magnet pickup that hops up, dips, then falls 1200 units through three chained iTween
 * moves. On touching the player it hides its own magnet child, turns on the magnet object under
 * the player's PowerUps and sets Constant.isUsingMagnet. After powerUpTime seconds of unpaused
 * time, disableMagnet turns both off and destroys the pickup.
 */
using UnityEngine;
using System.Collections;

public class MagnetHandler : MonoBehaviour {

	public float powerUpTime = 3f;

	float time;

	GameObject mangnetObject;
	float xMovement;

	// Use this for initialization
	void Start () {
		// Looked up by tag and child path at Start, so the Player object with PowerUps/magnet
		// children must already exist.
		mangnetObject=GameObject.FindGameObjectWithTag("Player").gameObject.transform.FindChild("PowerUps").gameObject.transform.FindChild("magnet").gameObject;
		StartCoroutine(movePowerUp());
	}

	IEnumerator movePowerUp()
	{   xMovement=UnityEngine.Random.Range(-30,30 );
		iTween.MoveTo(gameObject,iTween.Hash("x",gameObject.transform.localPosition.x+xMovement
		                                     ,"y",gameObject.transform.localPosition.y+50,
		                                     "time" ,0.2f,
		                                     "easetype" , iTween.EaseType.linear,
		                                     "oncomplete" , "MoveForward",
		                                     "islocal" , true));

		yield return new WaitForSeconds(0.01f);
	}
	void MoveForward()
	{
		// Each step removes the finished iTween component before starting the next move, and names
		// the following step in oncomplete.
		Destroy (gameObject.GetComponent<iTween>());

		iTween.MoveTo(gameObject,iTween.Hash("x",gameObject.transform.localPosition.x+xMovement,
		                                     "y",gameObject.transform.localPosition.y-20,
		                                     "time" ,0.2f,
		                                     "easetype" , iTween.EaseType.linear,
		                                     "oncomplete" , "MoveDown",
		                                     "islocal" , true));
	}
	void MoveDown()
	{
		Destroy (gameObject.GetComponent<iTween>());

		iTween.MoveTo(gameObject,iTween.Hash("x",gameObject.transform.localPosition.x+xMovement,
		                                     "y",gameObject.transform.localPosition.y-1200,
		                                     "time" ,1f,
		                                     "easetype" , iTween.EaseType.linear,
		                                     "oncomplete" , "RemoveIT",
		                                     "looptype" , iTween.LoopType.none,
		                                     "islocal" , true));
	}
	// Update is called once per frame
	void Update () {

	}

	void OnTriggerEnter(Collider collider){
		if(collider.gameObject.tag.Equals("Player"))
		{
			transform.GetComponent<AudioSource>().audio.Play();
			transform.Find("magnet").gameObject.SetActive(false);

			mangnetObject.SetActive(true);
			Constant.isUsingMagnet = true;
			StartCoroutine(disableMagnet());
		}

	}

	IEnumerator disableMagnet()
	{
		while(time < powerUpTime)
		{
			// The timer only advances while the game is not paused, so pausing holds the magnet
			// effect on.
			if(!Constant.isGamePaused)
				time+=Time.deltaTime;
			yield return new WaitForFixedUpdate();
		}

		mangnetObject.SetActive(false);
		Destroy (gameObject.GetComponent<iTween>());
		Constant.isUsingMagnet = false;
		Destroy(gameObject);
	}

	void  hide()
	{
	}
}
