/*
 * Moves a platform to carry the hero between two points. While the hero touches it and
 * Constant.isObjectMovingOnLadder is set, the hero's gravity is lowered and its mass raised.
 * iTween then moves this object linearly to endPos. On arrival, flip restores the hero and clears
 * the shared flag, and 0.1 s later endPos and startPos are swapped so the next trip goes back.
 */
using UnityEngine;
using System.Collections;

public class LadderHandler : MonoBehaviour {


	public Transform endPos;
	public Transform startPos;
	
	private Transform Pos;
	/// <summary>
	/// Blocks a new trip on every physics step of contact while one is running.
	/// </summary>
	private bool isMoving;
	private GameObject movingObj;
	
	public float movingTimeIntial = 5;
	public float timeToWait = 3;

	void Start () {

	}

	void OnCollisionStay2D(Collision2D colObj){
		
		if(colObj.gameObject.tag.Equals("Hero") && Constant.isObjectMovingOnLadder && !isMoving){
			
			movingObj = colObj.gameObject;
			
			moveObj();
		}
	}

	void moveObj(){
			
		isMoving = true;
		
		movingObj.GetComponent<Rigidbody2D>().gravityScale = 0.1f;
		
		
		movingObj.GetComponent<Rigidbody2D>().mass = 150;
		moveObjects();
	}

	void moveObjects(){
		
		Debug.LogError("moveObjects");
		
		// islocal makes iTween treat endPos.localPosition as this object's local target; "flip" is
		// called by name on arrival.
		iTween.MoveTo(gameObject, iTween.Hash("position",endPos.localPosition, "time",movingTimeIntial, "easetype", iTween.EaseType.linear, "oncomplete","flip","islocal",true));
	}
	public void flip(){
		movingObj.GetComponent<Rigidbody2D>().gravityScale = 2f;
		movingObj.GetComponent<Rigidbody2D>().mass = 10;
		Constant.isObjectMovingOnLadder = false;
		isMoving = false;	
		
		StartCoroutine(waitAndMove());
	}


	IEnumerator waitAndMove() {
		yield return new WaitForSeconds(0.1F);
		Pos = endPos;
		endPos = startPos;
		startPos = Pos;
		
	}

}
