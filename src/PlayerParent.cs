/*
 * Parent of the GamePlayer, with a coroutine that rocks that child using iTween rotations.
 */
using UnityEngine;
using System.Collections;

public class PlayerParent : MonoBehaviour {
	
	private bool Change = false;

	public float xOffSet;

	public float speed = 150;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {

	}

	public void ChangeDirection ()
	{
	}

	IEnumerator copterAnim ()
	{
		
		// Change picks the side: false tilts to +20 degrees on z and true to -20, each over 0.2
		// seconds, and then the child eases back to 0 over 0.8 seconds.
		if (!Change) {			
			iTween.RotateTo (this.gameObject.GetComponentInChildren<GamePlayer> ().gameObject, new Vector3 (0, 0, 20), .2f);
			yield return new WaitForSeconds (0.2f);
			iTween.RotateTo (this.gameObject.GetComponentInChildren<GamePlayer> ().gameObject, new Vector3 (0, 0, 0), .8f);
		} else {
			iTween.RotateTo (this.gameObject.GetComponentInChildren<GamePlayer> ().gameObject, new Vector3 (0, 0, -20), .2f);
			yield return new WaitForSeconds (0.2f);
			iTween.RotateTo (this.gameObject.GetComponentInChildren<GamePlayer> ().gameObject, new Vector3 (0, 0, 0), .8f);
		}
	}
	
	
	private void ChangeSoundPlay ()
	{
	}

}
