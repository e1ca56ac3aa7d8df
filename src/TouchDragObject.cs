using UnityEngine;

public class TouchDragObject : MonoBehaviour {
	
	// Update is called once per frame
	void Update () {


		//this is for multitouch
		int count = Input.touchCount;
		if ( count > 0) {
			for (int i = 0; i < count; i++) {
				
				Touch touch = Input.GetTouch(i);
				
				TouchPhase phase = touch.phase;
				switch (phase) {
				case TouchPhase.Began:
					// this is for a new touch 
				Debug.Log("New touch detected at position " + touch.position + " , index " 
				          + touch.fingerId);                
				break;
				case TouchPhase.Moved:
					// this is a drag
				Debug.Log("Touch index " + touch.fingerId + " has moved by "
				          + touch.deltaPosition);                
				break;
				case TouchPhase.Stationary:
					// touch is stationary, e.g user is holding the finger down 
					// without lifting it. like press and hold
					Debug.Log("Touch index " + touch.fingerId + " is stationary at position "
					          + touch.position);                
					break;
				case TouchPhase.Ended:
					//touch has ended, finger has been lifted.
					print("Touch index " + touch.fingerId + " ended at position "
					      + touch.position);                
					break;
				case TouchPhase.Canceled:
					// touch has been canceled
					Debug.Log("Touch index " + touch.fingerId + " cancelled");                
					break;
				}
				
			}
		}
	}

	void Update1 ()
	{
		if (Input.touchCount == 1) {
			Touch myTouch = Input.GetTouch (0);
			Touch[] myTouches = Input.touches;
			for (int i=0; i < Input.touchCount; i++) {
				Debug.Log ("myTouches ___________");
			}
		}
	}
}
