// Stand-in for the Unity engine (UnityEngine): the host API `Engine` (player loop, scenes, prefabs,
// input for the next frame, logs) and Instantiate's deep copy. Not part of Unity: the example and the tests drive it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public static class Engine
	{
		internal static List<GameObject> roots = new List<GameObject> ();
		internal static List<GameObject> assets = new List<GameObject> ();
		internal static List<KeyValuePair<Object, double>> pendingDestroys = new List<KeyValuePair<Object, double>> ();
		internal static List<Coroutine> coroutines = new List<Coroutine> ();
		internal static List<Invocation> invokes = new List<Invocation> ();
		internal static double time;
		internal static int frame, tick, building;
		internal static string pendingLevel;
		internal static List<string> sceneOrder = new List<string> ();
		static Dictionary<string, Action> scenes = new Dictionary<string, Action> ();
		internal static Dictionary<string, Object> prefabs = new Dictionary<string, Object> ();
		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo> ();

		/// <summary>
		/// Each frame advances time by exactly FrameLength, so deltaTime is fixed, unlike Unity,
		/// where it follows the real time the frame took.
		/// </summary>
		public static float FrameLength = 1f / 60f;
		public static List<string> Logs = new List<string> ();
		public static bool HasQuit { get; private set; }
		public static string LoadedScene { get; private set; }
		/// <summary>The scene's root objects (the host's view of the hierarchy).</summary>
		public static GameObject[] Roots { get { return roots.ToArray (); } }

		public static void Reset (bool deletePlayerPrefsFile = false)
		{
			building = 0;
			foreach (GameObject g in roots.ToArray ()) DestroyNow (g);
			foreach (GameObject g in assets) foreach (Component c in g.AllComponents (true)) { c.destroyed = true; c.go.destroyed = true; }
			roots.Clear (); assets.Clear (); pendingDestroys.Clear (); coroutines.Clear (); invokes.Clear ();
			scenes.Clear (); sceneOrder.Clear (); prefabs.Clear ();
			time = 0; frame = 0; tick = 0; pendingLevel = null; LoadedScene = null; HasQuit = false;
			FrameLength = 1f / 60f;
			Time.deltaTime = 0f;
			Input.Reset ();
			// Reset sets the screen to 1280 by 720 whatever the display; Unity reports the real
			// screen or window size.
			Screen.width = 1280; Screen.height = 720;
			PlayerPrefs.Reset (deletePlayerPrefsFile);
			Social.Active = null;
			Logs.Clear ();
		}

		public static void RegisterScene (string name, Action build)
		{
			if (!scenes.ContainsKey (name)) sceneOrder.Add (name);
			scenes[name] = build;
		}
		public static void LoadScene (string name)
		{
			Action build;
			if (!scenes.TryGetValue (name, out build)) { Debug.LogError ("Level '" + name + "' couldn't be loaded because it has not been added to the build settings."); return; }
			foreach (GameObject g in roots.ToArray ()) if (!g.keepOnLoad) DestroyNow (g);
			LoadedScene = name;
			Build (build);
		}
		internal static bool HasScene (string name) { return scenes.ContainsKey (name); }

		// Awake/OnEnable of what the builder adds wait until it returns, as when a scene file loads.
		public static void Build (Action build)
		{
			building++;
			try { build (); }
			finally { building--; }
			if (building == 0) foreach (GameObject g in LiveObjects (true)) foreach (Component c in g.components.ToArray ()) c.Refresh ();
		}

		public static GameObject Prefab (string name)
		{
			var g = new GameObject (name, false);
			g.isAsset = true;
			assets.Add (g);
			return g;
		}
		public static void RegisterPrefab (string path, Object prefab) { prefabs[path] = prefab; }

		public static void KeyUp (KeyCode key) { Input.nextKeysUp.Add (key); }
		public static void Mouse (bool down, Vector3 position) { Input.nextMouse = down; Input.nextMousePosition = position; }
		public static void Touches (params Touch[] touches) { Input.nextTouches = touches; }

		public static void Run (float seconds) { Step ((int)Math.Ceiling (seconds / FrameLength - 1e-4)); }
		public static void Step (int frames = 1)
		{
			for (int i = 0; i < frames && !HasQuit; i++) Frame ();
		}

		static void Frame ()
		{
			frame++;
			time += FrameLength;
			Time.deltaTime = FrameLength;
			Input.NextFrame ();
			tick++;
			foreach (MonoBehaviour b in Behaviours ())
				if (!b.started && b.isOn && !b.destroyed && b.go.activeInHierarchy) {
					b.started = true;
					if (Message (b, "Start") is IEnumerator e) b.StartCoroutine (e);
				}
			tick++;
			// FixedUpdate runs once per frame here; Unity runs it once per fixed time step, which
			// can be zero or several times in one frame.
			RunMessage ("FixedUpdate");
			Resume (3);
			RunMessage ("Update");
			tick++;
			Resume (0);
			foreach (Invocation inv in invokes.ToArray ()) {
				if (inv.cancelled || inv.owner.destroyed || inv.due > time + 1e-6) continue;
				MethodInfo m = FindMethod (inv.owner.GetType (), inv.name, false);
				if (inv.rate > 0) inv.due += inv.rate; else inv.cancelled = true;
				if (m == null) Debug.LogError ("Trying to Invoke method: " + inv.owner.GetType ().Name + "." + inv.name + " couldn't be called.");
				else Call (inv.owner, m, null);
			}
			invokes.RemoveAll (i => i.cancelled);
			RunMessage ("LateUpdate");
			tick++;
			Resume (2);
			foreach (var d in pendingDestroys.ToArray ())
				if (d.Value <= time + 1e-6) { pendingDestroys.Remove (d); DestroyNow (d.Key); }
			if (pendingLevel != null) {
				string level = pendingLevel;
				pendingLevel = null;
				LoadScene (level);
			}
		}
		static void RunMessage (string message)
		{
			foreach (MonoBehaviour b in Behaviours ()) if (b.CanRun) Message (b, message);
		}
		static void Resume (int phase)
		{
			foreach (Coroutine c in coroutines.ToArray ()) {
				if (!c.done && (c.owner.destroyed || !c.owner.go.activeInHierarchy)) c.done = true;
				if (!c.done && c.Ready (phase)) c.Advance ();
			}
			coroutines.RemoveAll (c => c.done);
		}

		public static void Pause (bool paused)
		{
			foreach (MonoBehaviour b in Behaviours ()) if (b.awoken) Message (b, "OnApplicationPause", paused);
		}
		public static void Quit ()
		{
			if (HasQuit) return;
			foreach (MonoBehaviour b in Behaviours ()) if (b.awoken) Message (b, "OnApplicationQuit");
			HasQuit = true;
		}

		// Live objects (not assets, not destroyed), depth first from the roots.
		internal static List<GameObject> LiveObjects (bool includeInactive)
		{
			var list = new List<GameObject> ();
			foreach (GameObject g in roots.ToArray ()) Walk (g, list, includeInactive);
			return list;
		}
		static void Walk (GameObject g, List<GameObject> list, bool includeInactive)
		{
			if (g.destroyed || (!includeInactive && !g.activeSelf)) return;
			list.Add (g);
			foreach (Transform c in g.transform.children.ToArray ()) Walk (c.go, list, includeInactive);
		}
		static List<MonoBehaviour> Behaviours ()
		{
			var list = new List<MonoBehaviour> ();
			foreach (GameObject g in LiveObjects (false)) foreach (Component c in g.components) if (c is MonoBehaviour b) list.Add (b);
			return list;
		}

		internal static void DestroyNow (Object obj)
		{
			if (obj == null) return;
			if (obj is GameObject g) {
				List<Component> all = g.AllComponents (true);
				foreach (Component c in all) c.dying = true;
				foreach (Component c in all) if (c is MonoBehaviour b) b.Teardown ();
				Transform p = g.transform.parentTr;
				if (p != null) p.children.Remove (g.transform); else roots.Remove (g);
				foreach (Component c in all) { c.destroyed = true; c.go.destroyed = true; }
			} else if (obj is Component c) {
				// Destroying a Transform does nothing and logs nothing here; Unity refuses it with
				// an error.
				if (c is Transform) return;
				c.dying = true;
				if (c is MonoBehaviour b) b.Teardown ();
				c.go.components.Remove (c);
				c.destroyed = true;
			} else obj.destroyed = true;
		}

		// A method by name on the type or its bases (private too) with 0 or 1 parameter.
		internal static MethodInfo FindMethod (Type type, string name, bool oneArg)
		{
			string key = type.FullName + ":" + name + ":" + oneArg;
			MethodInfo found;
			if (methods.TryGetValue (key, out found)) return found;
			for (Type t = type; t != null && t != typeof (MonoBehaviour) && found == null; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					int n = m.GetParameters ().Length;
					if (m.Name != name || n > 1 || m.IsGenericMethodDefinition) continue;
					if (n == (oneArg ? 1 : 0)) { found = m; break; }
					if (found == null) found = m;
				}
			return methods[key] = found;
		}
		internal static object Message (MonoBehaviour b, string name, params object[] args)
		{
			MethodInfo m = FindMethod (b.GetType (), name, args.Length == 1);
			if (m == null) return null;
			return Call (b, m, m.GetParameters ().Length == 0 ? null : new[] { args.Length == 1 ? args[0] : null });
		}
		// Calls a script's method; an exception is logged and the frame goes on, as in Unity.
		internal static object Call (object target, MethodInfo m, object[] args)
		{
			if (args != null && args[0] == null && m.GetParameters ()[0].ParameterType.IsValueType)
				args[0] = Activator.CreateInstance (m.GetParameters ()[0].ParameterType);
			try { return m.Invoke (target, args); }
			catch (TargetInvocationException e) { LogException (e.InnerException); }
			catch (ArgumentException e) { LogException (e); }
			return null;
		}
		internal static void LogException (Exception e)
		{
			Console.WriteLine (e);
			Logs.Add ("Exception: " + e.GetType ().Name + ": " + e.Message);
		}
	}

#pragma warning disable SYSLIB0050 // Unity's serialization rules: [NonSerialized] fields and [Serializable] classes
	// Instantiate: a deep copy of the object, its children and components; references into the copy point at the copy.
	static class Cloner
	{
		internal static Object Clone (Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject src = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<object, object> (ReferenceEqualityComparer.Instance);
			GameObject copy = Copy (src, map);
			copy.name = src.name + "(Clone)";
			copy.transform.localPosition = position ?? src.transform.position;
			copy.transform.localRotation = rotation ?? src.transform.rotation;
			foreach (var kv in new List<KeyValuePair<object, object>> (map))
				if (kv.Key is Component c && !(c is Transform)) CopyFields (c, kv.Value, map, 0);
			Engine.roots.Add (copy);
			copy.RefreshTree ();
			return (Object)map[original];
		}
		static GameObject Copy (GameObject src, Dictionary<object, object> map)
		{
			var g = new GameObject (src.name, false) { tag = src.tag, layer = src.layer, active = src.active };
			map[src] = g;
			foreach (Component c in src.components) {
				if (c.destroyed) continue;
				Component d = g.transform;
				if (c is Transform t) {
					d.transform.localPosition = t.localPosition;
					d.transform.localRotation = t.localRotation;
					d.transform.localScale = t.localScale;
				} else {
					d = (Component)Activator.CreateInstance (c.GetType (), true);
					d.go = g;
					g.components.Add (d);
				}
				map[c] = d;
			}
			foreach (Transform child in src.transform.children) {
				if (child.destroyed) continue;
				GameObject cg = Copy (child.go, map);
				cg.transform.parentTr = g.transform;
				g.transform.children.Add (cg.transform);
			}
			return g;
		}
		static void CopyFields (object src, object dst, Dictionary<object, object> map, int depth)
		{
			// Every field not marked NonSerialized is copied, private ones too, and Map copies
			// dictionaries; Unity's Instantiate copies only serialized fields (public or
			// SerializeField, and no dictionaries), so there the other fields of the copy start at
			// their initial values.
			for (Type t = src.GetType (); t != typeof (Component) && t != typeof (object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsNotSerialized && !typeof (Delegate).IsAssignableFrom (f.FieldType))
						f.SetValue (dst, Map (f.GetValue (src), map, depth));
		}
		// Unity objects are remapped; arrays, lists, dictionaries and the game's own [Serializable] classes are copied.
		static object Map (object v, Dictionary<object, object> map, int depth)
		{
			object m;
			if (v == null || v is string) return v;
			if (v is Object o) return map.TryGetValue (o, out m) ? m : o;
			Type t = v.GetType ();
			if (t.IsValueType || depth > 7) return v;
			if (v is Array a) {
				var b = (Array)a.Clone ();
				if (a.Rank == 1 && !t.GetElementType ().IsValueType)
					for (int i = 0; i < a.Length; i++) b.SetValue (Map (a.GetValue (i), map, depth + 1), i);
				return b;
			}
			if (v is IDictionary d && t.GetConstructor (Type.EmptyTypes) != null) {
				var nd = (IDictionary)Activator.CreateInstance (t);
				foreach (DictionaryEntry e in d) nd[e.Key] = Map (e.Value, map, depth + 1);
				return nd;
			}
			if (v is IList l && t.GetConstructor (Type.EmptyTypes) != null) {
				var nl = (IList)Activator.CreateInstance (t);
				foreach (object e in l) nl.Add (Map (e, map, depth + 1));
				return nl;
			}
			if ((t.Attributes & TypeAttributes.Serializable) != 0 && !(t.Namespace ?? "").StartsWith ("System") && !(v is Delegate)) {
				object n = RuntimeHelpers.GetUninitializedObject (t);
				CopyFields (v, n, map, depth + 1);
				return n;
			}
			return v;
		}
	}
}
