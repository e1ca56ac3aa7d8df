/*
 * Moves a lift back and forth between startPos and endPos. After timeToWait, moveObjects plays
 * liftAnim, waits 0.9 seconds and tweens the lift to endPos. The tween's oncomplete calls flip,
 * which starts waitAndMove. That reverses the animation, restores the hero's physics, waits, swaps
 * the two ends and runs moveObjects again. While the hero touches the lift and no enemies remain,
 * OnCollisionStay2D ends the level once and sets stopAnim, which stops the next cycle.
 */
using System.Collections;
using UnityEngine;

public class LiftMovementHandler : MonoBehaviour {

	public Transform endPos;
	public Transform startPos;
	public float movingTimeIntial = 5;
	public float timeToWait = 3;
	private Transform Pos;
	private bool stopAnim;
	public GameObject ConcWall;
	private GameObject objectToMove;

	void Start () {
		StartCoroutine(moveObj());
	}

	IEnumerator moveObj(){
		yield return new WaitForSeconds(timeToWait);
		StartCoroutine(moveObjects());
	}
	
	/// <summary>
	/// ConcWall's collider is off while the hero stands on the lift and back on for any other
	/// contact.
	/// </summary>
	void OnCollisionStay2D(Collision2D colObj){
		if (colObj.gameObject.tag.Equals("Hero"))
		{
			if(ConcWall != null){
				ConcWall.transform.GetComponent<BoxCollider2D>().enabled = false;
			}
			objectToMove = colObj.gameObject;
			if(Constant.AliveEnemyCount == 0 && !stopAnim){
			Constant.isLiftBasedLevel = false;
			GameObject.FindGameObjectWithTag("HUD").GetComponent<HUDScript>().isLiftBasedLevel = false;
			GameObject.FindGameObjectWithTag("GameRoot").GetComponent<GameplayScript>().showLvelCompletePlusAchievements();
			stopAnim = true;			
			}
			
			
		}
		else{
			if(ConcWall != null){
				ConcWall.transform.GetComponent<BoxCollider2D>().enabled = true;
			}
		}
	}
	
	IEnumerator moveObjects(){
		
		if(!stopAnim){
			if(objectToMove != null){
				// The rider gets gravity scale 100 and mass 0.5 for the ride. waitAndMove sets
				// them back to 2 and 10.
				objectToMove.GetComponent<Rigidbody2D>().gravityScale = 100;
				objectToMove.GetComponent<Rigidbody2D>().mass = 0.5f;
			}
			transform.GetComponent<tk2dSpriteAnimator>().Play("liftAnim");
			yield return new WaitForSeconds(0.9f);
			iTween.MoveTo (gameObject,iTween.Hash("position", endPos.localPosition ,"time", movingTimeIntial,"easetype", iTween.EaseType.linear, "oncomplete", "flip", "islocal",true));
		}		
	}
	
	public void flip(){
		StartCoroutine(waitAndMove());
	}
		
	IEnumerator waitAndMove(){
		transform.GetComponent<tk2dSpriteAnimator>().Play("liftAnimReverse");
		if(objectToMove != null){
			objectToMove.GetComponent<Rigidbody2D>().gravityScale = 2;
			objectToMove.GetComponent<Rigidbody2D>().mass = 10f;
			objectToMove = null;
		}
		yield return new WaitForSeconds(timeToWait);
		// Swaps the ends through Pos, so the next moveObjects tweens back to where this ride
		// started.
		Pos = endPos;
		endPos = startPos;
		startPos = Pos;
		if(ConcWall != null){
			ConcWall.transform.GetComponent<BoxCollider2D>().enabled = true;
		}
		StartCoroutine(moveObjects());		
	}	
}
