// Stands in for LeanTween (the tweening asset; src/LTEvent.cs is its own event class): a small working
// replacement of the two calls the game makes. Each tween is an LTDescr component on the moved object
// that moves one axis of localPosition linearly to the target over the given time.
using UnityEngine;

public class LeanTween
{
	public static LTDescr moveLocalX (GameObject gameObject, float to, float time)
	{
		return Move(gameObject, 0, gameObject.transform.localPosition.x, to, time);
	}

	public static LTDescr moveLocalY (GameObject gameObject, float to, float time)
	{
		return Move(gameObject, 1, gameObject.transform.localPosition.y, to, time);
	}

	static LTDescr Move (GameObject gameObject, int axis, float from, float to, float time)
	{
		LTDescr descr = gameObject.AddComponent<LTDescr>();
		descr.axis = axis;
		descr.from = from;
		descr.to = to;
		descr.time = time;
		return descr;
	}
}
