// Stand-in for the Unity engine (UnityEngine): MonoBehaviour, its messages, coroutines and Invoke.
// The messages are found by reflection (private too) and called by the frame loop in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}
	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public sealed class WaitForFixedUpdate : YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string methodName;
		internal Stack<IEnumerator> stack = new Stack<IEnumerator> ();
		internal bool done;
		// what it waits for: 0 next frame, 1 seconds, 2 end of frame, 3 fixed update, 4 a Coroutine or WWW
		internal int kind, frame, tick;
		internal double until;
		internal object waitOn;

		// Runs the routine up to its next yield.
		internal void Advance ()
		{
			while (!done) {
				IEnumerator top = stack.Peek ();
				bool more;
				try { more = top.MoveNext (); }
				catch (Exception e) { Engine.LogException (e); done = true; return; }
				if (!more) {
					stack.Pop ();
					if (stack.Count == 0) done = true;
					continue;
				}
				object y = top.Current;
				frame = Engine.frame; tick = Engine.tick; waitOn = null;
				if (y is WaitForSeconds w) { kind = 1; until = Engine.time + w.seconds; }
				else if (y is WaitForEndOfFrame) kind = 2;
				else if (y is WaitForFixedUpdate) kind = 3;
				else if (y is IEnumerator e) { stack.Push (e); continue; }
				else if (y is Coroutine || y is WWW) { kind = 4; waitOn = y; }
				else kind = 0;
				return;
			}
		}
		internal bool Ready (int phase)
		{
			switch (kind) {
			case 0: return phase == 0 && Engine.frame > frame;
			case 1: return phase == 0 && Engine.frame > frame && until <= Engine.time + 1e-6;
			case 4: return phase == 0 && (waitOn is Coroutine c ? c.done : ((WWW)waitOn).isDone);
			default: return phase == kind && tick < Engine.tick;
			}
		}
	}

	internal class Invocation
	{
		internal MonoBehaviour owner;
		internal string name;
		internal double due;
		internal float rate = -1f;
		internal bool cancelled;
	}

	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool awoken, started, isOn;

		// Awake when the object first is active, OnEnable/OnDisable as it turns on and off.
		internal override void Refresh ()
		{
			if (Engine.building > 0 || destroyed || dying || go.destroyed || go.IsAsset) return;
			bool act = go.activeInHierarchy;
			if (act && !awoken) {
				awoken = true;
				Engine.Message (this, "Awake");
				if (destroyed || dying) return;
				act = go.activeInHierarchy;
			}
			bool want = act && enabled;
			if (want && !isOn) { isOn = true; Engine.Message (this, "OnEnable"); }
			else if (!want && isOn) { isOn = false; Engine.Message (this, "OnDisable"); }
			if (!act) StopAllCoroutines ();
		}
		internal void Teardown ()
		{
			if (isOn) { isOn = false; Engine.Message (this, "OnDisable"); }
			if (awoken) Engine.Message (this, "OnDestroy");
			StopAllCoroutines ();
			CancelInvoke ();
		}
		internal bool CanRun { get { return !destroyed && isOn && started && go.activeInHierarchy; } }

		public Coroutine StartCoroutine (IEnumerator routine) { return Begin (routine, null); }
		public Coroutine StartCoroutine (string methodName) { return StartCoroutine (methodName, null); }
		public Coroutine StartCoroutine (string methodName, object value)
		{
			MethodInfo m = Engine.FindMethod (GetType (), methodName, value != null);
			if (m == null) { Debug.LogError ("Coroutine '" + methodName + "' couldn't be started!"); return null; }
			var routine = Engine.Call (this, m, m.GetParameters ().Length == 0 ? null : new[] { value }) as IEnumerator;
			return routine == null ? null : Begin (routine, methodName);
		}
		Coroutine Begin (IEnumerator routine, string methodName)
		{
			if (!go.activeInHierarchy) {
				Debug.LogError ("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}
			var co = new Coroutine { owner = this, routine = routine, methodName = methodName };
			co.stack.Push (routine);
			co.Advance ();
			if (!co.done) Engine.coroutines.Add (co);
			return co;
		}
		public void StopCoroutine (string methodName) { Stop (c => c.methodName == methodName); }
		public void StopCoroutine (IEnumerator routine) { Stop (c => c.routine == routine); }
		public void StopCoroutine (Coroutine routine) { Stop (c => c == routine); }
		public void StopAllCoroutines () { Stop (c => true); }
		void Stop (Predicate<Coroutine> match)
		{
			foreach (Coroutine c in Engine.coroutines) if (c.owner == (object)this && match (c)) c.done = true;
		}

		public void Invoke (string methodName, float time)
		{
			Engine.invokes.Add (new Invocation { owner = this, name = methodName, due = Engine.time + time });
		}
		public void InvokeRepeating (string methodName, float time, float repeatRate)
		{
			Engine.invokes.Add (new Invocation { owner = this, name = methodName, due = Engine.time + time, rate = repeatRate });
		}
		public void CancelInvoke () { foreach (Invocation i in Engine.invokes) if (i.owner == (object)this) i.cancelled = true; }
		public void CancelInvoke (string methodName)
		{
			foreach (Invocation i in Engine.invokes) if (i.owner == (object)this && i.name == methodName) i.cancelled = true;
		}
		public bool IsInvoking (string methodName)
		{
			return Engine.invokes.Exists (i => i.owner == (object)this && i.name == methodName && !i.cancelled);
		}

		public static void print (object message) { Debug.Log (message); }
	}
}
