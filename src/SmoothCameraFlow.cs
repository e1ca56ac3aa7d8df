using UnityEngine;

public class SmoothCameraFlow : MonoBehaviour {
	
public Transform target; // Reference for the target transform
public float dampTime = 0.15f;	// Approximate time for the camera to catch up with the target
private Vector3 velocity = Vector3.zero; // Initialises the velocity counter to the vector coordinates (0,0,0).
	
void Update () {
		if (target) // Condition for the target transform to exist
		{
			// Converts the position of the target to the target's viewport position
			var point = camera.WorldToViewportPoint(target.position);

			// Offset between the target and the world point at the center of the screen
			var newDelta = target.position - camera.ViewportToWorldPoint(new Vector3(0.5f, 0.5f, point.z));
			
			Vector3 destination = transform.position + newDelta;

			/* Smoothly moves the camera towards the player's gameObject postion taking into account the relative distance variables
			 * Initially, takes the camera's speed and then as it approaches the target,
			 * it slows down so that it doesnt overshoot the target
			*/
			transform.position = Vector3.SmoothDamp(transform.position, destination, ref velocity, dampTime);
		}
	}
}
