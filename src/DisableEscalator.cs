using UnityEngine;

public class DisableEscalator : MonoBehaviour {


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnCollisionEnter2D(Collision2D colObj)
	{
		if (colObj.gameObject.tag.Equals ("Hero"))
		{
			Constant.UserOnEscalator = false;
		}
	}

	void disableWall()
	{
		transform.GetComponent<BoxCollider2D>().enabled = false;
	}

	void enableWall()
	{
		transform.GetComponent<BoxCollider2D>().enabled = true;
	}

}
