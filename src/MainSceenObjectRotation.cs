using UnityEngine;

public class MainSceenObjectRotation : MonoBehaviour {

	float rotation;
	float offset = 5;

	public float intensity = 0.5f;

	// Use this for initialization
	void Start () {
		rotation = transform.localEulerAngles.z;
	}
	
	// Update is called once per frame
	void Update () {
		rotation += offset * intensity * Time.deltaTime;
		transform.localRotation = Quaternion.Euler (new Vector3(transform.localEulerAngles.x,transform.localEulerAngles.y, rotation));
	}
}
