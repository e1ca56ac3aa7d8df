// Stands in for LeanTween's LTDescr (one running tween): here a component on the moved object that
// moves localPosition.x (axis 0) or .y (axis 1) from "from" to "to" linearly over "time", then calls the setOnComplete action and removes itself.
using UnityEngine;

public class LTDescr : MonoBehaviour
{
	public int axis;
	public float from, to, time;
	float passed;
	System.Action onComplete;

	public LTDescr setOnComplete (System.Action onComplete)
	{
		this.onComplete = onComplete;
		return this;
	}

	void Update ()
	{
		passed += Time.deltaTime;
		Vector3 position = transform.localPosition;
		float value = passed < time ? from + (to - from) * passed / time : to;
		if (axis == 0) position.x = value; else position.y = value;
		transform.localPosition = position;
		if (passed >= time) {
			Destroy(this);
			if (onComplete != null) onComplete();
		}
	}
}
