/*
 * Moves the camera to follow target, treating each axis on its own and only while the target's
 * local position is strictly inside the boundary values. Horizontal following pauses while
 * Constant.isLiftMoving is set. Start snaps both axes, but only if the target is inside on both.
 */
using UnityEngine;

public class CamFollow : MonoBehaviour
{
	
	public int Boundary = 50;
	private int speed = 8;
	
	private int theScreenWidth;
	private int theScreenHeight;
	public GameObject target;
    private GameObject lift;
    public float boundaryLeftX, boundaryRightX, boundaryTopY, boundaryBottomY;

	// Use this for initialization
	void Start () 
	{
        theScreenWidth = 1600;
        theScreenHeight = 480;

        if ((target.transform.localPosition.x < boundaryRightX) && (target.transform.localPosition.x > boundaryLeftX) &&
            (target.transform.localPosition.y < boundaryTopY) && (target.transform.localPosition.y > boundaryBottomY))
        {
            transform.position = new Vector3(target.transform.position.x, target.transform.position.y, transform.position.z);
        }
	}
	
	// Update is called once per frame
	void Update ()
    {
        // While a lift moves, camera x holds still; y is handled below regardless.
        if (!Constant.isLiftMoving)
        {
            if ((target.transform.localPosition.x < boundaryRightX) && (target.transform.localPosition.x > boundaryLeftX))
            {
                transform.position = new Vector3(target.transform.position.x, transform.position.y, transform.position.z);
            }

        }
        // Example: with bottom 0 and top 10, a target at local y 5 is tracked. At y 10 tracking
        // stops and the camera keeps its last y.
        if ((target.transform.localPosition.y < boundaryTopY) && (target.transform.localPosition.y > boundaryBottomY))
        {
            transform.position = new Vector3(transform.position.x, target.transform.position.y, transform.position.z);
        }
		
	}
}
