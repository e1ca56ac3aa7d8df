// Stands in for iTween (the tweening asset): a small working replacement written from the game's calls.
// Each tween is an iTween component on the moved object, with its own copy of the arguments. Update
// advances it by Time.deltaTime (after "delay"); at the end it sets the exact target, sends "oncomplete"
// (with "oncompleteparams" when given) to "oncompletetarget" (default the moved object) and destroys
// itself. looptype pingPong goes back and forth for ever (no oncomplete).
// Easing: easeOutCubic; any other ease type (and the default) runs linear. A new tween of the same kind
// (move, scale, rotate) on an object replaces the running one.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { easeInQuad, easeOutQuad, easeInOutQuad, easeInCubic, easeOutCubic, easeInOutCubic, linear }
	public enum LoopType { none, pingPong }

	static List<iTween> tweens = new List<iTween>();

	public float time = 1f;
	public float delay;
	public EaseType easeType = EaseType.linear;
	public LoopType loopType = LoopType.none;
	public bool isLocal;
	public string type;
	public string _name;
	public bool isPaused;
	Hashtable args;
	Vector3 from, to;
	float runningTime, delayLeft;
	bool started, finished;

	public static Hashtable Hash (params object[] args)
	{
		Hashtable hash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) {
			hash[args[i]] = args[i + 1];
		}
		return hash;
	}

	public static void MoveTo (GameObject target, Vector3 position, float time) { MoveTo(target, Hash("position", position, "time", time)); }
	public static void MoveTo (GameObject target, Hashtable args) { Launch(target, "moveto", args); }
	public static void MoveBy (GameObject target, Hashtable args) { Launch(target, "moveby", args); }
	public static void ScaleTo (GameObject target, Vector3 scale, float time) { ScaleTo(target, Hash("scale", scale, "time", time)); }
	public static void ScaleTo (GameObject target, Hashtable args) { Launch(target, "scaleto", args); }
	public static void RotateTo (GameObject target, Vector3 rotation, float time) { RotateTo(target, Hash("rotation", rotation, "time", time)); }
	public static void RotateTo (GameObject target, Hashtable args) { Launch(target, "rotateto", args); }

	static void Launch (GameObject target, string type, Hashtable args)
	{
		foreach (iTween old in target.GetComponents<iTween>()) {
			if (!old.finished && old.type.Substring(0, 4) == type.Substring(0, 4) /* move, scal(e), rota(te) */) {
				old.finished = true;
				Destroy(old);
			}
		}
		iTween tween = target.AddComponent<iTween>();
		tween.type = type;
		tween.args = (Hashtable)args.Clone();
		if (args.Contains("time")) tween.time = Convert.ToSingle(args["time"]);
		if (args.Contains("delay")) tween.delay = Convert.ToSingle(args["delay"]);
		EaseType ease;
		if (args.Contains("easetype") && Enum.TryParse(args["easetype"].ToString(), out ease)) tween.easeType = ease;
		if (args.Contains("looptype")) tween.loopType = (LoopType)Enum.Parse(typeof(LoopType), args["looptype"].ToString());
		if (args.Contains("islocal")) tween.isLocal = (bool)args["islocal"];
		if (args.Contains("name")) tween._name = (string)args["name"];
		tween.delayLeft = tween.delay;
		tweens.Add(tween);
	}

	// Vector value of key (a Vector3), or of its "x", "y", "z" keys over the given current value.
	static Vector3 Pick (Hashtable args, string key, Vector3 current)
	{
		if (args.Contains(key)) return (Vector3)args[key];
		if (args.Contains("x")) current.x = Convert.ToSingle(args["x"]);
		if (args.Contains("y")) current.y = Convert.ToSingle(args["y"]);
		if (args.Contains("z")) current.z = Convert.ToSingle(args["z"]);
		return current;
	}

	Vector3 Current
	{
		get {
			if (type == "scaleto") return transform.localScale;
			if (type == "rotateto") return isLocal ? transform.localEulerAngles : transform.eulerAngles;
			return isLocal || type == "moveby" ? transform.localPosition : transform.position;
		}
		set {
			if (type == "scaleto") transform.localScale = value;
			else if (type == "rotateto") { if (isLocal) transform.localEulerAngles = value; else transform.eulerAngles = value; }
			else if (isLocal || type == "moveby") transform.localPosition = value;
			else transform.position = value;
		}
	}

	void Begin ()
	{
		started = true;
		from = Current;
		if (type == "moveby") to = from + Pick(args, "amount", Vector3.zero);
		else to = Pick(args, type == "moveto" ? "position" : type == "scaleto" ? "scale" : "rotation", from);
	}

	void Update ()
	{
		if (finished || isPaused) return;
		if (!started) {
			delayLeft -= Time.deltaTime;
			if (delayLeft > 0) return;
			Begin();
		}
		runningTime += Time.deltaTime;
		if (runningTime < time) {
			float t = runningTime / time;
			if (easeType == EaseType.easeOutCubic) t = (t - 1) * (t - 1) * (t - 1) + 1;
			Current = from + (to - from) * t;
			return;
		}
		Current = to;
		if (loopType == LoopType.pingPong) {
			runningTime = 0;
			Vector3 end = to;
			to = from;
			from = end;
			return;
		}
		finished = true;
		Destroy(this);
		if (args.Contains("oncomplete")) {
			GameObject target = args.Contains("oncompletetarget") ? (GameObject)args["oncompletetarget"] : gameObject;
			if (args.Contains("oncompleteparams")) target.SendMessage((string)args["oncomplete"], args["oncompleteparams"]);
			else target.SendMessage((string)args["oncomplete"]);
		}
	}

	// Every running tween in the scene.
	static List<iTween> Running ()
	{
		tweens.RemoveAll(t => t == null || t.finished);
		return new List<iTween>(tweens);
	}

	public static void Stop ()
	{
		foreach (iTween tween in Running()) {
			tween.finished = true;
			Destroy(tween);
		}
	}

	public static void Stop (GameObject target)
	{
		foreach (iTween tween in target.GetComponents<iTween>()) {
			tween.finished = true;
			Destroy(tween);
		}
	}

	public static void Pause ()
	{
		foreach (iTween tween in Running()) tween.isPaused = true;
	}

	public static void Resume ()
	{
		foreach (iTween tween in Running()) tween.isPaused = false;
	}
}
