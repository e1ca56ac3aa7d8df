/*
 * Tweens objects by amounts given as fractions of the screen's world size, using iTween settings
 * from the inspector. An empty object list defaults to this object. The OnStart type begins after
 * a zero-second wait. Every tween reports to OnAnimComplete, which counts callbacks and sends
 * movEndFunction to movEndGameObj when the count equals the number of objects. Helper methods move
 * only this object by a given x fraction.
 */
using UnityEngine;
using System.Collections;

public class MoveAnimationHandler : MonoBehaviour {

	public AnimationType animType = AnimationType.None;
	public Vector3 movVector;
	public float totalTime;
	public float timeToMoveAgain;
	public ConsiderX considerX = ConsiderX.No;
	public ConsiderY considerY = ConsiderY.No;
	public ConsiderZ considerZ = ConsiderZ.No;

	public GameObject[] gameObjsToMov;
	public GameObject movEndGameObj;
	public string movEndFunction;
	private float timeToMove;
	public float delay;
	public iTween.EaseType easeType;
	public float startingTime;
	private int callBackCount ;
	private bool isObjectDead;
	public PlayType playType;
	private float screenWidth;
	private float screenHeight;

	void Start () {
		isObjectDead = false;
		// The tween lasts two seconds less than totalTime, so a totalTime of 5 gives a 3-second
		// tween.
		timeToMove = totalTime - 2;
		screenWidth = ScreenResolutionHandler.screenWorldWidth;
		screenHeight = ScreenResolutionHandler.screenWorldHeight;
		
		if (gameObjsToMov.Length == 0)
		{
			gameObjsToMov = new GameObject[1];
			gameObjsToMov[0]=gameObject;
		}

		StartCoroutine (moveObjects ());

	}
	IEnumerator moveObjects()
	{
		yield return new WaitForSeconds (0);
		if(playType == PlayType.OnStart)
		{
			StartMoveAnimation();
		}
	}

	public void StartMoveAnimation()
	{
		isObjectDead = false;
		timeToMove = totalTime - 2;
		
		screenWidth = ScreenResolutionHandler.screenWorldWidth;
		screenHeight = ScreenResolutionHandler.screenWorldHeight;
		
		if (gameObjsToMov.Length == 0)
		{
			gameObjsToMov = new GameObject[1];
			gameObjsToMov[0]=gameObject;
		}
		// One table is shared by every object: x is scaled by the screen width, and y and z by the
		// height. For example, movVector.x 0.5 on a width of 10 gives 5 units. AnimationType.None
		// starts no tween, so no callback arrives.
		Hashtable param = new Hashtable();

		if (considerX == ConsiderX.Yes)
		{
			param.Add ("x", screenWidth * movVector.x);
		}
		if (considerY == ConsiderY.Yes)
		{
			param.Add ("y",screenHeight * movVector.y);
		}
		if (considerZ == ConsiderZ.Yes)
		{
			param.Add ("z", screenHeight * movVector.z);
		}
		
		param.Add("time", timeToMove);
		param.Add("delay", delay);
		param.Add("oncomplete", "OnAnimComplete");
		param.Add("oncompletetarget", gameObject);
		param.Add("easetype", easeType);

		for (int i=0; i<gameObjsToMov.Length; i++)
		{
			GameObject gameObj = gameObjsToMov[i];
			switch(animType)
			{
			case AnimationType.MoveTo:
				iTween.MoveTo (gameObj, param);
				break;
			case AnimationType.MoveBy:
				iTween.MoveBy (gameObj, param);
				break;
			case AnimationType.ScaleTo:
				iTween.ScaleTo (gameObj, param);
				break;
			}
		}
		
	}

	public void MoveObjectAnim(float time,float movX)
	{
		
		moveObjectToAnimate (time, movX);
	}

	
	/// <summary>
	/// This uses MoveBy on this object alone with no delay, and its completion still increments
	/// callBackCount.
	/// </summary>
	public void moveObjectToAnimate(float time,float movX)
	{
		Hashtable param = new Hashtable();
		
		if (considerX == ConsiderX.Yes)
		{
			param.Add ("x", screenWidth * movX);
		}
		if (considerY == ConsiderY.Yes)
		{
			param.Add ("y",screenHeight * movVector.y);
		}
		if (considerZ == ConsiderZ.Yes)
		{
			param.Add ("z", screenHeight * movVector.z);
		}
		
		param.Add("time", time);
		param.Add("delay", 0);
		param.Add("oncomplete", "OnAnimComplete");
		param.Add("oncompletetarget", gameObject);
		param.Add("easetype", easeType);
		
		iTween.MoveBy (gameObject, param);
		
	}

	public void MoveBikeIn(float time,float movX)
	{
		
		moveBikeInCenter (time, movX);
	}

	
	/// <summary>
	/// This is an absolute MoveTo with a fixed easeOutCubic and no oncomplete entry, so
	/// OnAnimComplete is not called. The z axis is ignored.
	/// </summary>
	public void moveBikeInCenter(float time,float movX)
	{
		Hashtable param = new Hashtable();
		
		if (considerX == ConsiderX.Yes)
		{
			param.Add ("x", screenWidth * movX);
		}
		if (considerY == ConsiderY.Yes)
		{
			param.Add ("y",screenHeight * movVector.y);
		}
		
		param.Add("time", time);
		param.Add("delay", 0);
		param.Add("oncompletetarget", gameObject);
		param.Add("easetype", iTween.EaseType.easeOutCubic);
		
		iTween.MoveTo (gameObject, param);
		
	}

	/// <summary>
	/// The object moves by movVector.x, waits until three seconds before the move ends, then sways
	/// +0.3 and -0.3 of the screen width while swayCount is below 3. It finishes with a 3-second
	/// move of -0.4 width.
	/// </summary>
	IEnumerator ObjectMoveBackAnimation()
	{
		MoveObjectAnim ( timeToMove, movVector.x );
		yield return new WaitForSeconds(timeToMove-3);
		while(swayCount < 3)
		{
			swayCount++;
			yield return new WaitForSeconds(1);
			MoveObjectAnim ( totalTime - timeToMove, 0.3f );
			yield return new WaitForSeconds(1);
			MoveObjectAnim( totalTime - timeToMove, -0.3f );
		}	
		if(swayCount >= 3)
		{
			MoveObjectAnim( 3, -0.4f );
		}
	}
	
	IEnumerator CheckIfObjectDead()
	{
		yield return new WaitForSeconds(30);
		isObjectDead = true;
	}

	int swayCount;


	/// <summary>
	/// Callbacks are counted only when both a target and a function name are set. With three
	/// objects, the message goes out on the third completion.
	/// </summary>
	public void OnAnimComplete()
	{
		if (movEndGameObj != null && movEndFunction != null  && movEndFunction != string.Empty)
		{
			callBackCount++;
			if (callBackCount == gameObjsToMov.Length)
			{
				movEndGameObj.SendMessage(movEndFunction);
			}
		}
	}
	
	public enum AnimationType 
	{
		MoveTo,
		MoveBy,
		ScaleTo,
		None
	}
	
	public enum ConsiderX 
	{
		Yes,
		No
	}
	
	public enum ConsiderY
	{
		Yes,
		No
	}
	
	public enum ConsiderZ 
	{
		Yes,
		No
	}
	
	public enum PlayType
	{
		OnStart,
		Custom
	}
}
