using UnityEngine;


public class TestRendere : MonoBehaviour {

	public TestRendere(){
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
