/*
 * Moves a hurdle 2000 units down with a random sideways drift over hurdleMovementTime seconds,
 * damages the player on contact, and destroys itself when the move ends.
 */
using UnityEngine;

public class HurdlesHandler : MonoBehaviour {
	
	public float hurdleMovementTime = 7f;

	// Use this for initialization
	void Start () {
		movePowerUp();
	
	}

	public void movePowerUp()
	{
		float Xaxis=UnityEngine.Random.Range(-30,30 );
		// The drift is a random whole number from -30 to 29, and oncomplete calls hide by name.
		iTween.MoveTo(gameObject,iTween.Hash("x",gameObject.transform.localPosition.x+Xaxis,"y",gameObject.transform.localPosition.y-2000,"time" ,hurdleMovementTime,
		                                     "easetype" , iTween.EaseType.linear,
		                                     "oncomplete" , "hide",
		                                     "looptype" , iTween.LoopType.none,
		                                     "islocal",true));
	}

	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter(Collider collider){
		if(collider.gameObject.tag.Equals("Player"))
		{
			collider.gameObject.GetComponent<GamePlayer>().updatePlayerHealthOnMissileHit();
		}
	}

	void  hide()
	{
		Destroy (gameObject.GetComponent<iTween>());
		Destroy(gameObject);
	}
}
