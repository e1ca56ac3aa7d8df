/*
 * Turns the tank toward the pointer and fires pooled bullets. While the left mouse button is held,
 * LateUpdate raycasts through cam to find the object under the pointer. If that object is tagged
 * FireButton, one shot is fired per press; otherwise the tank rotates about Z to face the pointer.
 * Shots are capped by maxBullets, and OnGUI draws how many remain.
 */
using UnityEngine;

public class HeroTankScript : MonoBehaviour
{

	public Camera cam;
	public Bullet BulletPrefab;
	/// <summary>
	/// Shots fired so far; nothing here resets it, so once it reaches maxBullets the label reads 0
	/// and every later press only logs.
	/// </summary>
	int counterBullet = 0;
	public int maxBullets = 10;
	public GUIStyle textStyle;
	public float BULLETSPEED;

	public Transform Target;
	public float RotationSpeed;
	private Quaternion _lookRotation;
	private Vector3 _direction;
	/// <summary>
	/// Lets a held press on the fire button fire once; it is cleared on firing and set again when
	/// the button is released.
	/// </summary>
	private bool isFireActive = true;
	void Start()
	{
		 // The pool must exist before FireBulletButtonPressed spawns from it.
		 ObjectPool.CreatePool<Bullet>(BulletPrefab);
	}

	void LateUpdate()
	{

		if(Input.GetMouseButton(0))
		{

			GameObject obj = GetTouchedGameObj (Input.mousePosition);
			
			if(obj != null && obj.tag == "FireButton")
			{
				if(isFireActive)
				{
					FireBulletButtonPressed();
					isFireActive = false;
				}
			}
			else
			{
				// The world point comes from Camera.main, while the raycast above uses cam.
				float angle = UtilMethods.getAngle(Camera.main.ScreenToWorldPoint(Input.mousePosition),transform.position);
				float rotationAngle = Mathf.Rad2Deg * angle;

				transform.localRotation =  Quaternion.Euler(0, 0, rotationAngle); 
			}
		}
		else
		{
			isFireActive = true;
		}
		
	}

	public GameObject GetTouchedGameObj (Vector3 tapPosition)
	{
		if (cam != null) {
			RaycastHit hit ;
			// A miss returns null, so the press is treated as aiming rather than firing.
			if (Physics.Raycast (cam.ScreenPointToRay (tapPosition),out hit, cam.far * 2.0f)) {
				return hit.transform.gameObject;
			}	
			else{
				return null;
			}

		} else {
			return null;
		}
	}

	void OnGUI()
	{	
		GUI.Label(new Rect(500,10,30,300),"Bullets : "+(maxBullets-counterBullet) ,textStyle);
	}
	public void FireBulletButtonPressed()
	{
		if(maxBullets > counterBullet)
		{
			counterBullet++;
			// The first child marks the muzzle; the impulse direction runs from the tank centre to
			// it, so a child at the centre gives a zero vector and no push.
			Vector3 bulletPos = gameObject.transform.GetChild(0).position;
			Bullet bullet = ObjectPool.Spawn<Bullet>(BulletPrefab, bulletPos, transform.rotation);
			bullet.resetBullet();
			bullet.gameObject.rigidbody.AddForce((bulletPos - transform.position).normalized * BULLETSPEED, ForceMode.Impulse);
		}
		else
		{
			Debug.Log("No More Bullets");
		}
	}
}
