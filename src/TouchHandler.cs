/*
 * Base class that turns the primary mouse button into start, move, long-press and end callbacks
 * for subclasses. It also has raycast helpers that find what lies under a screen point. LateUpdate
 * polls the button every frame and keeps the flags, start time and positions that the long-press
 * check and the move delta need. ResetAllVarOnTouchEnd clears them on release so the next press
 * starts fresh.
 */
using UnityEngine;

public abstract class TouchHandler : MonoBehaviour {

	
	[SerializeField]
	protected Camera cam;
	bool touchStarted=false;
	bool touchIsMoving=false;
	float touchStartTime;
	float duration=0;

	//Our Interface
	//***********************************************************************************
	public bool isTouchMovedConstantlyCalled=false;
	
	public enum ScreenTouchType{TouchNormal, TouchLong}
	Vector3 initialMousePos=Vector3.zero,
	currMousePos=Vector3.zero, prevMousePos=Vector3.zero, deltaMove=Vector3.zero;


	ScreenTouchType touchType;

	[SerializeField]
	protected float touchLongTriggTime, touchLongSensitivity=20;
	bool touchLongIsDone=false;

	public ScreenTouchType TouchType {
		get {
			return touchType;
		}
		set {
			touchType = value;
		}
	}

	public Camera Cam {
		get {
			return cam;
		}
		set {
			cam = value;
		}
	}

	public bool IsTouchMovedConstantlyCalled {
		get {
			return isTouchMovedConstantlyCalled;
		}
		set {
			isTouchMovedConstantlyCalled = value;
		}
	}

	//Abstract Functions
	//**************************************************************************
	protected abstract void OnTouchStart(Vector3 tapPositon, ScreenTouchType touchType);
	protected abstract void OnTouchMoved(Vector3 tapPosition, Vector3 deltaMove, float duration, ScreenTouchType touchType);
	protected abstract void OnTouchEnd(Vector3 tapPosition, float duration, ScreenTouchType touchType);

	protected virtual void OnTouchLong(){}


	/// <summary>
	/// The z of tapPosition is taken as the distance from the camera.
	/// </summary>
	public Vector3 ConvertScreenToWorld(Vector3 tapPosition){
		return cam.ScreenToWorldPoint (tapPosition);
	}

	public GameObject GetTouchedGameObj(Vector3 tapPosition){
		if(cam != null){
			Ray ray = cam.ScreenPointToRay(tapPosition);
			RaycastHit hitRay;
			// Rays reach twice the camera's far clip distance. Returns null when nothing is hit or
			// no camera is set.
			if(Physics.Raycast(ray, out hitRay, cam.far*2)) return hitRay.transform.gameObject;
			return null;
		}else return null;
	}

	public GameObject[] GetTouchedGameObjs(Vector3 tapPosition){
		if(cam != null){
			Ray ray = cam.ScreenPointToRay(tapPosition);
			RaycastHit[] hitRays = Physics.RaycastAll(ray, cam.far*2);
			if(hitRays.Length>0){
				GameObject[] gameObjs = new GameObject[hitRays.Length];
				for(int i=0; i<hitRays.Length; i++){
					gameObjs[i] = hitRays[i].transform.gameObject;
				}
				return gameObjs;
			}else{
				Debug.LogError("No gameObjs is under touch");
				return null;
			}
		}else return null;
	}


	void LateUpdate(){

		currMousePos = Input.mousePosition;
		duration = Time.time-touchStartTime;
		// The delta is taken before prevMousePos is updated, so it is the movement since the
		// previous frame of this press.
		deltaMove = currMousePos - prevMousePos;

		// The first held frame only records the start and raises OnTouchStart. Later held frames
		// go through the long-press check and then OnTouchMoved.
		if(Input.GetMouseButton(0) && !touchStarted){
			currMousePos = Input.mousePosition;
			touchStarted = true;
			prevMousePos = currMousePos;
			initialMousePos = currMousePos;
			touchStartTime = Time.time;
			OnTouchStart(currMousePos, touchType);
		}
		else if(Input.GetMouseButton(0) && touchStarted){
			touchIsMoving = true;
			SetTouchTypeAndTriggerEvent();
			prevMousePos = currMousePos;
			if(isTouchMovedConstantlyCalled){
				OnTouchMoved(currMousePos, deltaMove, duration, touchType);
			}else{
				if(deltaMove != Vector3.zero){
					OnTouchMoved(currMousePos, deltaMove, duration, touchType);
				}
			}
		}
		else if(!Input.GetMouseButton(0)){
			if(touchStarted || touchIsMoving){
				OnTouchEnd(currMousePos, duration, touchType);
				ResetAllVarOnTouchEnd();
			}
		}
	}

	void SetTouchTypeAndTriggerEvent(){
		float distMouseMove = Vector3.Distance(initialMousePos, currMousePos);
		// Fires once per press. The pointer must stay within touchLongSensitivity of its start for
		// at least touchLongTriggTime: with 0.5 s, a still hold fires on the first held frame
		// after 0.5 s.
		if(!touchLongIsDone && distMouseMove<=touchLongSensitivity && duration>=touchLongTriggTime){
		   touchType = ScreenTouchType.TouchLong;
		   OnTouchLong();
		   touchLongIsDone=true;
        }
	}

	void ResetAllVarOnTouchEnd(){
		touchStarted=false;
		touchIsMoving=false;
		touchLongIsDone=false;
		touchType = ScreenTouchType.TouchNormal;
		prevMousePos = Vector3.zero;
		initialMousePos = Vector3.zero;
	}
}
