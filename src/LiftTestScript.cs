using System.Collections;
using UnityEngine;

public class LiftTestScript : MonoBehaviour {

	// -- For first lift
	private bool stopAnim;
	private GameObject objectToMove;
	public Transform endPos;
	public Transform startPos;
	public float movingTimeIntial = 3;
	private Transform Pos;
	private Transform parent;
	private Transform liftPos;
	public bool isLiftBasedLevel;
	public Transform liftStartPos;
	public Transform liftEndPos;
	private AudioSource audio;
	public bool isNextToLiftBasedLevel;


	void Start () {
		parent = this.transform.parent;
		if(transform.GetComponent<AudioSource>() != null){
			audio = transform.GetComponent<AudioSource>();
		}
		if(isNextToLiftBasedLevel){
			transform.GetComponent<tk2dSpriteAnimator>().Play("liftAnimReverse");
			if(audio != null && !audio.isPlaying){
				audio.Play();
			}
		}
	}
	
	void Update () {

	}

	void OnCollisionEnter2D(Collision2D colObj){
		if (colObj.gameObject.tag.Equals("Hero")){
			objectToMove = colObj.gameObject;
			objectToMove.GetComponent<Rigidbody2D>().isKinematic = true;
			objectToMove.GetComponent<BoxCollider2D>().enabled = false;
			this.transform.gameObject.GetComponent<BoxCollider2D>().enabled = false;
			StartCoroutine(moveObjects());
			
		}
	}

	IEnumerator moveObjects(){
		
		if(!stopAnim && objectToMove != null){
			if(isLiftBasedLevel){
				objectToMove.GetComponent<Rigidbody2D>().isKinematic = false;
				objectToMove.GetComponent<BoxCollider2D>().enabled = true;
				this.transform.gameObject.GetComponent<BoxCollider2D>().enabled = true;
				if(Constant.AliveEnemyCount == 0 && !stopAnim){
					objectToMove.GetComponent<Rigidbody2D>().isKinematic = true;
					objectToMove.GetComponent<BoxCollider2D>().enabled = false;
					// ------- For Closing Animation of the lift -----
					StartCoroutine(playAnim());
					// -------------------------------------------
					yield return new WaitForSeconds(0.1f);					
					GameObject.FindGameObjectWithTag("HUD").GetComponent<HUDScript>().isLiftBasedLevel = false;
					Constant.isLiftBasedLevel = false;
					GameObject.FindGameObjectWithTag("GameRoot").GetComponent<GameplayScript>().showLvelCompletePlusAchievements();					
					stopAnim = true;
				}
				
			}else{
				objectToMove.GetComponent<Rigidbody2D>().isKinematic = true;
				objectToMove.GetComponent<BoxCollider2D>().enabled = false;
				// ------- For Closing Animation of the lift -----
				
				StartCoroutine(playAnim());
			}	
		}
	}
	
	IEnumerator playAnim(){
		// If have to judge the Player weather he/she is on the lift or not. So that he/she must not rotate the gun
		// while on the lift as it may interfere with the path of the bullet [i.e. The lift].
		
		Constant.PlayerOnLift = true;
		objectToMove.rigidbody2D.velocity = new Vector2(0,0);
		if(audio != null && !audio.isPlaying){
			audio.Play();
		}
		yield return new WaitForSeconds(0.1f);
		// Added for the disabling for the 2 aim buttons
		Constants.canUserAim = false;
		GameObject.Find("btnFire").transform.collider.enabled = false;
		
		transform.GetComponent<tk2dSpriteAnimator>().Play("liftAnim");
		yield return new WaitForSeconds(0.5f);
		objectToMove.transform.GetComponent<JoystickAimInputController>().enabled = false;
		transform.parent = objectToMove.transform;
		iTween.MoveTo (objectToMove,iTween.Hash("y", endPos.localPosition.y ,"time", movingTimeIntial,"easetype", iTween.EaseType.linear, "oncomplete", "flipAnimation", "islocal",true));
		
		// Added when the lift stopped issue after 7-8 second. // Running waitAndMove()
		StartCoroutine(waitAndMove());
	}
	
	public void flipAnimation(){
		Debug.LogError("flipAnimation");
	}
	
	IEnumerator waitAndMove(){

		yield return new WaitForSeconds(movingTimeIntial);
		if(audio != null && !audio.isPlaying){
			audio.Play();
		}
		transform.GetComponent<tk2dSpriteAnimator>().Play("liftAnimReverse");		
		yield return new WaitForSeconds(0.8f);

			Constants.canUserAim = true;
			GameObject.Find("btnFire").transform.collider.enabled = true;
		
	
		Constant.PlayerOnLift = false;
		transform.parent = parent;
		objectToMove.GetComponent<BoxCollider2D>().enabled = true;
		this.transform.gameObject.GetComponent<BoxCollider2D>().enabled = true;
		objectToMove.transform.GetComponent<JoystickAimInputController>().enabled = true;

		yield return new WaitForSeconds(2);
        if (liftStartPos != null) {
			// --------- // -------When there is a startPos as part of the lift [i.e. lift 4]  
			// this will insure that the lift will in fact become half.
			transform.localPosition = new Vector3(liftEndPos.localPosition.x, liftEndPos.localPosition.y, liftEndPos.localPosition.z);
			liftPos = liftEndPos;
			liftEndPos = liftStartPos;
			liftStartPos = liftPos;
		}
		
        if (audio != null && audio.isPlaying) {
			audio.Stop();
		}
		if(objectToMove != null){
			objectToMove.GetComponent<Rigidbody2D>().isKinematic = false;
		}
		
		yield return new WaitForSeconds(0.2f);
		Pos = endPos;
		endPos = startPos;
		startPos = Pos;
	}
}
