/*
 * Lets the player drag this object by touch: a touch that hits its collider once the game has
 * started lifts it by YOffset, enables firing and starts the drag, moves then follow the finger in
 * world space, and release stops firing and clamps the position inside plus or minus XTopLimit and
 * YTopLimit.
 */
using UnityEngine;

public class TouchDrag : TouchHandler
{
	private Vector3 orignalPosition;
	protected bool isClicked=false;
	
	public float DragPositionOffsetX;
	public float DragPositionOffsetY;

	public float YOffset=100f;
	public float YTopLimit=300.0f;
	public float XTopLimit=180.0f;
	public GamePlayer player;

	

	protected virtual void Start()
	{
		cam = GameObject.Find("tk2dCamera").GetComponent<Camera>();
	}
	
	protected override void OnTouchStart( Vector3 tapPositon, ScreenTouchType touchType)
	{
		Ray ray =   cam.ScreenPointToRay(tapPositon);
		RaycastHit hit;
		// The ray is tested against this object's own collider only, so touches elsewhere do not
		// start a drag.
		if(collider.Raycast(ray,out hit,100000000.0f)   && player.isGameStart)
		{	
			{
				transform.position = new Vector3(transform.position.x , transform.position.y + YOffset , transform.position.z) ;

				
				player.isFireEnable =true ;

				orignalPosition = transform.position;
				
				isClicked=true;
			}
		}
	}
	
	protected override void OnTouchMoved(Vector3 tapPosition, Vector3 deltaMove, float duration, ScreenTouchType touchType)
	{
		if(isClicked)
		{
			player.isFireEnable =true ;
			tapPosition = cam.ScreenToWorldPoint(tapPosition);
			// The X and Y offsets are fractions of screen width and height; 0.1 on a 1000 pixel
			// wide screen shifts the object 100 units right.
			transform.position = new Vector3(tapPosition.x + DragPositionOffsetX*Screen.width , tapPosition.y +DragPositionOffsetY*Screen.height + YOffset , transform.position.z);
		}
	}
	
	protected override void OnTouchEnd(Vector3 tapPosition, float duration, ScreenTouchType     touchType)
	{
		if(isClicked )
		{
			isClicked=false;
			player.isFireEnable =false ;

			if(transform.position.y > YTopLimit)
			{
				// A release at y 350 with the default limit of 300 puts the object at y 300.
				transform.position = new Vector3(transform.position.x , YTopLimit , transform.position.z ) ;
			}
			if(transform.position.y < -YTopLimit)
			{
				transform.position = new Vector3(transform.position.x , -YTopLimit , transform.position.z ) ;
			}
			if(transform.position.x > XTopLimit)
			{
				transform.position = new Vector3(XTopLimit,transform.position.y , transform.position.z ) ;
			}
			if(transform.position.x < -XTopLimit)
			{
				transform.position = new Vector3(-XTopLimit ,transform.position.y , transform.position.z ) ;
			}
			
		}
	}
}
