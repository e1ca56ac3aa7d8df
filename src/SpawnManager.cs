using UnityEngine;

public class SpawnManager : MonoBehaviour {
    public Fire fire;
	// Use this for initialization
	void Start () {
	}

}
