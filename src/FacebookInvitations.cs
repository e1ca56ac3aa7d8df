using UnityEngine;

public class FacebookInvitations : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void InvitePressed()
	{
		FacebookManager.Instance.SendInvitations("Try to chase me down now! Download free!","Select friends to invite.");
	}
}
