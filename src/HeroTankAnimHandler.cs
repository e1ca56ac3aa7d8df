/*
 * Moves, slides or scales a set of objects with iTween, with sizes and positions given as
 * fractions of the screen's world width and height. Start fills in defaults and, for OnStart play,
 * begins the first round; Custom play waits for an outside call to StartMoveAnimation. In MoveTo
 * mode each round is a forward tween, a wait, a return tween of this object alone, another wait,
 * then the next round, for at most ten rounds.
 */
using UnityEngine;
using System.Collections;

public class HeroTankAnimHandler : MonoBehaviour {

	public enum AnimationType{
		MoveTo,
		MoveBy,
		ScaleTo,
		None
	}
	
	public enum ConsiderX{
		Yes, 
		No
	}
	
	public enum ConsiderY{
		Yes, 
		No
	}
	public enum ConsiderZ{
		Yes, 
		No
	}
	public enum PlayType{
		OnStart,
		Custom
	}
	/// <summary>
	/// With None, StartMoveAnimation builds the tween settings but starts no tween.
	/// </summary>
	public AnimationType animType = AnimationType.None;
	public ConsiderX considerX = ConsiderX.No;
	public ConsiderY considerY = ConsiderY.No;
	public ConsiderZ considerZ = ConsiderZ.No;
	
	public Vector3 movVector;
	
	private float timeToMove;
	
	public float totalTime; 
	public float timeToWait; 
	public float delay;
	public GameObject[] gameObjsToMov;
	
	public iTween.EaseType easeType;
	
	public PlayType playType = PlayType.OnStart;
	
	private float screenWidth;
	private float screenHeight;
	
	private int roundCount;

	// Use this for initialization
	void Start () {
		// Example: totalTime 6 gives a 4-second forward tween and a 2-second return tween.
		timeToMove = totalTime - 2;
		screenWidth = ScreenResolutionHandler.screenWorldWidth;
		screenHeight = ScreenResolutionHandler.screenWorldHeight;
		
		if(gameObjsToMov.Length == 0){
			gameObjsToMov = new GameObject[1];
			gameObjsToMov[0]= this.gameObject;
		}
		timeToMove = totalTime - 2;
		StartCoroutine(moveObjects());
		
	}
	
	private IEnumerator moveObjects()
	{
		// Puts off the first round until after Start has returned.
		yield return new WaitForSeconds (0);
		if(playType == PlayType.OnStart){
			StartMoveAnimation();
		}
	}
	
	public void StartMoveAnimation () {
		// roundCount rises only in BackToStartAnim, so only the MoveTo cycle uses up rounds.
		if(roundCount < 10)
		{
			screenWidth = ScreenResolutionHandler.screenWorldWidth;
			screenHeight = ScreenResolutionHandler.screenWorldHeight;
			
			if(gameObjsToMov.Length == 0){
				gameObjsToMov = new GameObject[1];
				gameObjsToMov[0]= this.gameObject;
			}
			
			Hashtable map = new Hashtable();
			
			if(considerX == ConsiderX.Yes){
				// For example, movVector.x 0.5 on a screen 10 units wide targets x 5; z is scaled
				// by the height, not a depth.
				map.Add("x",screenWidth*movVector.x);
			}
			if(considerY == ConsiderY.Yes){
				map.Add("y",screenHeight*movVector.y);
			}
			if(considerZ == ConsiderZ.Yes){
				map.Add("z",screenHeight*movVector.z);
			}
			map.Add("time",timeToMove);
			map.Add("delay",delay);
			map.Add("oncomplete","OnAnimComplete");
			map.Add("oncompletetarget",this.gameObject);
			map.Add("looptype",iTween.LoopType.none);
			map.Add("easetype",easeType);
			
			GameObject go;
			for(int i=0; i< gameObjsToMov.Length; i++){
				go = gameObjsToMov[i];
				switch(animType){
				case AnimationType.MoveTo:
					iTween.MoveTo(go, map);
					// One back-and-restart a round, however many objects move.
					if(i == 0)
						StartCoroutine(ObjectMoveBackAnimation());
		
					break;
					
				case AnimationType.MoveBy:
					iTween.MoveBy(go, map);
					break;
					
				case AnimationType.ScaleTo:
					iTween.ScaleTo(go, map);
					break;
					
				  
				}
			}
		}
	}


	public void MoveObjectAnim () {
		moveObjectToAnimate();
	}

	public void moveObjectToAnimate () {
		Hashtable map = new Hashtable();
		
		// Only y is set, to the negative of the forward target, and only this object moves back.
		map.Add("y",-(screenHeight*movVector.y));
		map.Add("time",timeToMove - 2);
		map.Add("delay",0);
		map.Add("oncomplete","OnAnimComplete");
		map.Add("oncompletetarget",this.gameObject);
		map.Add("easetype",easeType);
		
		iTween.MoveTo(this.gameObject, map);
		
		StartCoroutine(BackToStartAnim());
	}

	private  IEnumerator BackToStartAnim(){
		yield return new WaitForSeconds(timeToMove + timeToWait);
		roundCount++;		
		StartMoveAnimation();
	}
	
	private  IEnumerator ObjectMoveBackAnimation(){
		// The tween's delay is not added to this wait.
		yield return new WaitForSeconds(timeToMove + timeToWait);
		MoveObjectAnim();
	}
	
	/// <summary>
	/// Named as every tween's completion callback but does nothing; coroutine timers drive the
	/// rounds.
	/// </summary>
	public void OnAnimComplete()
	{
		
	}
}
