/*
 * Pulses an object's x and y scale. It starts from the current y scale and shrinks at intensity
 * units per second, turns back at 1.1, and once below 0.8 grows again from 0.8.
 */
using UnityEngine;

public class ScaleUpDownAnimation : MonoBehaviour {

    private float scale,offset;
    public float intensity = 0.5f;
    // Use this for initialization
    void Start () {
        offset = -1f;
        scale = transform.localScale.y;
	}
	
	// Update is called once per frame
	void Update () {
        scale = scale + offset * intensity * Time.deltaTime;

        if (scale > 1.1f)
        {
            scale = 1.1f;
            offset = -1f;
        }
        else if (scale < 0.8f)
        {
            scale = 0.8f;
            offset = 1f;
        }

        transform.localScale = new Vector3(scale, scale, transform.localScale.z);
    }
}
