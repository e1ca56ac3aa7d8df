/*
 * attachBaloon drops this object's own physics body and collider and moves it under parent. It
 * then shows baloonShot and ties the given body to parent's body with a distance joint.
 */
using UnityEngine;

public class ABC : MonoBehaviour {
	public float speed ;
	public GameObject baloonShot;
	public Transform parent;
	// Use this for initialization
	void Start () {
	
	}
	void OnCollisionEnter2D(Collision2D colObj)
	{
		if(colObj.gameObject.tag == "enemy")
		{

		}

	}
	public void attachBaloon(Rigidbody2D rigBody)
	{
		Destroy(rigidbody2D);
		collider2D.enabled =false;
		// baloonShot is placed at this object's local position before the reparent below resets
		// it.
		baloonShot.transform.localPosition = transform.localPosition;
		transform.parent = parent;
		transform.localPosition = new Vector3(0,0,0);
		baloonShot.SetActive(true);
		DistanceJoint2D dJoint =rigBody.gameObject.AddComponent<DistanceJoint2D>();
		dJoint.connectedBody =parent.rigidbody2D;
	}
}
