/*
 * Moves the object up 50 units per second when a frame takes over 0.0156 s (below about 64 fps),
 * and down otherwise, logging each branch. The speed, jump, gravity and direction fields are not
 * read here.
 */
using UnityEngine;

public class Movement : MonoBehaviour {
	
	public float speed = 6.0f;
	public float jumpSpeed = 8.0f;
	public float gravity = 20.0f;
	
	private Vector3 moveDirection = Vector3.zero;
	
	void Update() {
		if(Time.deltaTime >0.0156)
		{
			transform.Translate(Vector3.up * Time.deltaTime * 50);
			Debug.Log("<<<< IF");
			Debug.Log(Time.deltaTime);
		}
		else
		{
			Debug.Log(">>> ELSE");
			transform.Translate(Vector3.down * Time.deltaTime * 50);
		}
	}
}
