/*
 * A MonoBehaviour whose empty Start and Update give it no behaviour.
 */
using UnityEngine;

public class CarGarageBO : MonoBehaviour {

	void Start () {

	}
	
	void Update () {
		
	}

	
}
