/*
 * From Start, moves and spins its own object back and forth without end at a steady speed. The
 * side of its parent it starts on sets the direction. Callers can also show or hide an object or
 * change the tweens' time.
 */
using UnityEngine;
using System.Collections;

public class MoveEnmy : MonoBehaviour {

	private Vector3 orignalPosition;
	public float time = 1.7f;
	float zValue = -800f;

	void Update () {
	
	}

	void Start () {

		StartCoroutine(moveEnemy(time, gameObject));
	}
	
	 IEnumerator moveEnemy(float time, GameObject gameObject)
	{
		float xRange= 430;
		// Objects on the left flip both signs: from x = 200 the object swings to -230 and back,
		// from x = -200 it swings to 230, and the spin direction flips with it.
		if (transform.localPosition.x < 0)
			{
				xRange = -xRange;
				zValue = -zValue;
			}
		
		Debug.Log("transform.localPosition.x = " + transform.localPosition.x);
		iTween.MoveTo (gameObject, iTween.Hash ("name", "Car", "position", new Vector3 (transform.localPosition.x - xRange, transform.localPosition.y, -1), "time", time, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.pingPong, "islocal", true));

		iTween.RotateTo (gameObject, iTween.Hash ("rotation", new Vector3 (transform.localEulerAngles.x, transform.localEulerAngles.y, transform.localEulerAngles.z - zValue), "time", time, "looptype", iTween.LoopType.pingPong, "easetype", iTween.EaseType.linear, "islocal", true));
		Debug.Log("angle : " + zValue);
		yield return new WaitForSeconds(0);
	}

	public void setBarEnemyVisibility (GameObject obj, bool visibility)
	{
		obj.SetActive (visibility);
	}

	public void setBarEnemySpeed (GameObject obj, float time)
	{
		// Sets the time of every iTween component on this object, so the move and the spin keep
		// the same duration.
		foreach(iTween tween in GetComponents<iTween>())
		{            
			tween.time = time;            
		}
	}
}
