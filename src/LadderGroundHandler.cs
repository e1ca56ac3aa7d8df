using UnityEngine;

public class LadderGroundHandler : MonoBehaviour {

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnCollisionEnter2D(Collision2D colObj){

		if(colObj.gameObject.tag.Equals("Hero") && Constant.isObjectMovingOnLadder){
		}
	}
}
