/*
 * Loops the object between two points: iTween slides it linearly in local space to endPos over
 * movingTimeIntial seconds, then calls flip, which places it near startPos and starts the next
 * slide.
 */
using UnityEngine;

public class SpiderMovementScript : MonoBehaviour {

	/// <summary>
	/// Spider animate between two positions
	/// </summary>
	public Transform endPos;
	public Transform startPos;
	public float movingTimeIntial=15f;

	// Use this for initialization
	void Start () {
		moveObj();
	}

	void moveObj()
	{
		iTween.MoveTo(gameObject, iTween.Hash("position", endPos.localPosition ,
		                                      "time", movingTimeIntial , 
		                                      "easetype",iTween.EaseType.linear , 
		                                      "oncomplete", "flip" , "islocal", true));

	}

	
	public void flip()
	{
		// Integer Random.Range excludes the upper bound, so each offset is 2 to 5; with startPos
		// at (0,0) the restart lands between (-5,-5) and (-2,-2).
		int randX = UnityEngine.Random.Range (2, 6);
		int randY = UnityEngine.Random.Range (2, 6);

		gameObject.transform.localPosition = new Vector3 (startPos.localPosition.x-randX, startPos.localPosition.y-randY,  gameObject.transform.localPosition.z);
		moveObj ();
	}

}
