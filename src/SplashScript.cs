using UnityEngine;

public class SplashScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
		Invoke ("loadScene",1f);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void loadScene(){
		iTween.Stop ();
		Application.LoadLevel(Constant.SceneNames.MainMenu);
	}
}
