/*
 * Shakes an object by rocking its z rotation 10 degrees each way. Start tilts it 5 degrees, and
 * every 11th frame Update swings it between 5 below and 5 above the starting angle. It counts
 * frames, not seconds, so the speed follows the frame rate.
 */
using UnityEngine;

public class Vibration : MonoBehaviour {
    bool rotateRight;
    float zValue;
    float time;
    float delayTime = 10f;
    // Use this for initialization
    void Start () {
     zValue=   gameObject.transform.localEulerAngles.z;
       zValue = zValue + 5;
       transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, transform.localEulerAngles.y, zValue);
       
	}
	
	// Update is called once per frame
	void Update () {
        time = time + 1;
      
        if(time> delayTime){
            time = 0;
            if (rotateRight)
                {
                rotateRight = false;
                    zValue = zValue + 10;
                }
                else
                {
                    zValue = zValue - 10;
                    rotateRight = true;
                }
        }
       transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, transform.localEulerAngles.y, zValue);
    }
}
