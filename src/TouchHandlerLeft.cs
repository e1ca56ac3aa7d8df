/*
 * Turns the state of mouse button 0, read once per frame in LateUpdate, into start, move,
 * long-press and end callbacks that subclasses implement, and offers raycast helpers that find
 * objects under a screen point. A press records its start position and time. While the button is
 * held, each frame works out the movement since the previous frame and the time held, and checks
 * once per press whether the pointer stayed near its start long enough to count as a long press.
 * Releasing reports the end and then clears the per-press state.
 */
using UnityEngine;

public abstract class TouchHandlerLeft : MonoBehaviour
{
	#region vars
	private Vector3 initialMousePos = Vector3.zero;
	private Vector3 currMousePos = Vector3.zero;
	private Vector3 prevMousePos = Vector3.zero;
	/// <summary>
	/// Movement in screen pixels between this frame and the previous one.
	/// </summary>
	private Vector3 deltaMove = Vector3.zero;
	
	[SerializeField]
	protected Camera cam;
	
	private bool touchStarted = false;
	private bool touchIsMoving = false;
	private bool touchEnded = false;
	
	private float touchStartTime = 0;
	private float duration = 0;
	
	/// <summary>
	/// When true, OnTouchMoved fires on every held frame; when false it fires only on frames where
	/// deltaMove is nonzero.
	/// </summary>
	public bool isTouchMovedConstantlyCalled = false;
	
	public enum ScreenTouchType
	{
		TouchNormal,
		TouchLong
	}
	
	private ScreenTouchType touchType = ScreenTouchType.TouchNormal;	
	
	/// <summary>
	/// Seconds the button must be held before a long press can fire.
	/// </summary>
	[SerializeField]
	protected float touchLongTriggTime = 1.5f;
	
	/// <summary>
	/// Largest pixel distance from the press start that still counts as a long press.
	/// </summary>
	[SerializeField]
	protected float touchLongSensitivity = 20f;
	
	private bool touchLongIsDone = false;
	#endregion
	
	#region delegates
	protected virtual void OnTouchLong ()
	{
	}
	#endregion
	
	
	#region Methods
	
	// abstract methods
	protected abstract void OnTouchStart (Vector3 tapPositon, ScreenTouchType touchType);
	protected abstract void OnTouchMoved (Vector3 tapPosition, Vector3 deltaMove, float duration, ScreenTouchType touchType);
	protected abstract void OnTouchEnd (Vector3 tapPosition, float duration, ScreenTouchType touchType);
	
	
	public Vector3 ConvertScreenToWorld(Vector3 tapPosition)
	{
		return (cam.ScreenToWorldPoint(tapPosition));
	}

	public GameObject GetTouchedGameObj(Vector3 tapPosition)
	{
		if(cam != null)
		{
			RaycastHit hit;
			
			// Casts a ray from the camera through the screen point, limited to the camera's far
			// clip distance, and returns the nearest hit object.
			if (Physics.Raycast (cam.ScreenPointToRay (tapPosition), out hit, cam.far))
			{
				return hit.transform.gameObject;
			}
				
			return null;
		}
		else
		
			
			return null;
	}

	public GameObject[] GetTouchedGameObjs(Vector3 tapPosition)
	{
		if(cam != null)
		{
			RaycastHit[] hit;
			
			// Returns every object hit, or null rather than an empty array when nothing is hit or
			// no camera is set.
			hit = Physics.RaycastAll(cam.ScreenPointToRay(tapPosition),cam.far);
			
			if(hit.Length > 0)
			{
				GameObject[] goArr = new GameObject[hit.Length];
				
				for(int i=0; i<hit.Length; i++)
				{
					goArr[i] = hit[i].transform.gameObject;	
				}	
				
				return goArr;
			}
			else
			return null;
		}
		else
		
			return null;
	}

	void LateUpdate ()
	{
		currMousePos = Input.mousePosition;
		
		// Computed every frame, but only meaningful while a press is active, because
		// touchStartTime is set when a press begins.
		duration = Time.time - touchStartTime; // dof -- duration of finger.
		
		// Computed before branching, so on the first held frame it measures from the start
		// position; start at (100,200) and next frame (110,200) gives (10,0,0).
		deltaMove = currMousePos - prevMousePos;
		
		// start
		if (Input.GetMouseButton (0) && touchStarted == false) {
			currMousePos = Input.mousePosition;
						
			touchStarted = true;
			prevMousePos = currMousePos;
			initialMousePos = currMousePos;
			
			touchStartTime = Time.time;
			
			OnTouchStart (currMousePos, touchType);
		}
			
		//Dragg	
		else if (Input.GetMouseButton (0) && touchStarted == true) {
			
			touchIsMoving = true;
			
			
			
			
			// Runs before OnTouchMoved so that a move reported in the same frame already carries
			// TouchLong.
			SetTouchTypeAndTriggerEvent ();
			
			// Must follow the delta calculation, so the next frame measures from this frame's
			// position.
			prevMousePos = currMousePos;
			
			if (isTouchMovedConstantlyCalled) {
				OnTouchMoved (currMousePos, deltaMove, duration, touchType);
			} else if (deltaMove != Vector3.zero) {
				OnTouchMoved (currMousePos, deltaMove, duration, touchType);	
			}
		}
			
		// end	
		else if (!Input.GetMouseButton (0)) {
			if (touchStarted || touchIsMoving) {				
				// OnTouchEnd gets the press's own type; the state is then cleared on the first
				// frame the button is up, so OnTouchEnd fires once per press.
				OnTouchEnd (currMousePos, duration, touchType);
				ResetAllVarOnTouchEnd ();
			}
		}
	}
	
	private void SetTouchTypeAndTriggerEvent ()
	{
		//Set To Long.
		
		float dis = Vector3.Distance (initialMousePos, currMousePos);
		
		// With the defaults, holding for 1.6 s after drifting 15 px fires; at 25 px it waits until
		// the pointer comes back within 20 px while still held.
		if (touchLongIsDone == false && dis <= touchLongSensitivity && duration >= touchLongTriggTime) {
			touchType = ScreenTouchType.TouchLong;	
		OnTouchLong();
		// Stops OnTouchLong from firing again until the press ends.
		touchLongIsDone = true;
		}
	}
	
	private void ResetAllVarOnTouchEnd ()
	{
		touchStarted = false;
		touchIsMoving = false;
		touchLongIsDone = false;
		
		touchType = ScreenTouchType.TouchNormal;
		
		// Zeroed here; the start branch overwrites both on the next press.
		prevMousePos = Vector3.zero;
		initialMousePos = Vector3.zero;
	}
	
	#endregion
	
	#region Properties
	public ScreenTouchType TouchType {
		get {
			return touchType;
		}
		// A value set here stays until the press ends, which resets it to TouchNormal.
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
	#endregion
}
