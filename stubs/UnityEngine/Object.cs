// Stand-in for the Unity engine (UnityEngine): Object, Component, Behaviour, GameObject, Transform.
// Plain C#; the hierarchy, activation, Instantiate and Destroy work as the game's scripts expect.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Unity objects are imitated by plain C# objects: a destroyed flag makes == null and the bool
	/// test report destruction, Destroy queues the object with its due time on
	/// Engine.pendingDestroys, and a live GameObject joins Engine.roots until it is given a parent.
	/// GameObject keeps its components in a list with its Transform first, and Transform links
	/// parent and children; each reparenting refreshes every component in the moved subtree.
	/// </summary>
	public class Object
	{
		[NonSerialized] internal bool destroyed;
		[NonSerialized] string objName = "";

		public virtual string name { get { return objName; } set { objName = value; } }

		public static bool operator == (Object a, Object b)
		{
			bool an = (object)a == null || a.destroyed, bn = (object)b == null || b.destroyed;
			if (an || bn) return an && bn;
			return ReferenceEquals (a, b);
		}
		public static bool operator != (Object a, Object b) { return !(a == b); }
		public static implicit operator bool (Object o) { return o != null; }
		public override bool Equals (object o) { return o == null ? destroyed : ReferenceEquals (this, o); }
		public override int GetHashCode () { return base.GetHashCode (); }
		/// <summary>
		/// Unity writes the type's full name, as in "Cube (UnityEngine.GameObject)"; this stub
		/// writes only the short type name.
		/// </summary>
		public override string ToString () { return name + " (" + GetType ().Name + ")"; }

		public static Object Instantiate (Object original)
		{
			if (original is GameObject || original is Component) return Cloner.Clone (original, null, null);
			var o = (Object)original.MemberwiseClone ();
			o.name = original.name + "(Clone)";
			return o;
		}
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) { return Cloner.Clone (original, position, rotation); }

		public static void Destroy (Object obj) { Destroy (obj, 0f); }
		public static void Destroy (Object obj, float t)
		{
			if (obj == null) return;
			Engine.pendingDestroys.Add (new KeyValuePair<Object, double> (obj, Engine.time + t));
		}
		public static void DestroyObject (Object obj) { Destroy (obj, 0f); }
		public static void DestroyObject (Object obj, float t) { Destroy (obj, t); }
		public static void DestroyImmediate (Object obj) { Engine.DestroyNow (obj); }
		/// <summary>
		/// Unity accepts only root objects or their components and warns otherwise; this stub marks
		/// the root of whatever object it is given, without a warning.
		/// </summary>
		public static void DontDestroyOnLoad (Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go != null) go.transform.root.gameObject.keepOnLoad = true;
		}
	}

	public class Component : Object
	{
		[NonSerialized] internal GameObject go;
		[NonSerialized] internal bool dying;

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public override string name { get { return go.name; } set { go.name = value; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }
		public bool CompareTag (string t) { return go.tag == t; }

		public T GetComponent<T> () { return go.GetComponent<T> (); }
		public Component GetComponent (Type type) { return go.GetComponent (type); }
		public T[] GetComponents<T> () { return go.GetComponents<T> (); }
		public T GetComponentInChildren<T> () { return go.GetComponentInChildren<T> (); }
		public T[] GetComponentsInChildren<T> () { return go.GetComponentsInChildren<T> (false); }
		public T[] GetComponentsInChildren<T> (bool includeInactive) { return go.GetComponentsInChildren<T> (includeInactive); }
		public void SendMessage (string methodName) { go.SendMessage (methodName); }
		public void SendMessage (string methodName, object value) { go.SendMessage (methodName, value); }

		// Unity 4 shortcuts
		public Collider collider { get { return go.collider; } }
		public Collider2D collider2D { get { return go.collider2D; } }
		public AudioSource audio { get { return go.audio; } }
		public Rigidbody rigidbody { get { return go.rigidbody; } }
		public Rigidbody2D rigidbody2D { get { return go.rigidbody2D; } }
		public Renderer renderer { get { return go.renderer; } }
		public Camera camera { get { return go.camera; } }
		public Animation animation { get { return go.animation; } }
		public ParticleSystem particleSystem { get { return go.particleSystem; } }
		public ParticleEmitter particleEmitter { get { return go.particleEmitter; } }

		// Called when the object's activation may have changed (MonoBehaviour runs its messages).
		internal virtual void Refresh () { }
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;
		public bool enabled {
			get { return isEnabled; }
			set { if (isEnabled == value) return; isEnabled = value; Refresh (); }
		}
	}

	public sealed class GameObject : Object
	{
		[NonSerialized] internal List<Component> components = new List<Component> ();
		[NonSerialized] internal bool active = true, isAsset, keepOnLoad;
		[NonSerialized] Transform tr;
		/// <summary>
		/// Any string is taken as a tag here, and CompareTag and the tag searches just compare
		/// strings, while Unity rejects a tag that is not defined in the project with an error or
		/// exception.
		/// </summary>
		public string tag = "Untagged";
		public int layer;

		public GameObject () : this ("New Game Object") { }
		public GameObject (string name) : this (name, true) { }
		public GameObject (string name, params Type[] components) : this (name, true)
		{
			foreach (Type t in components) AddComponent (t);
		}
		internal GameObject (string name, bool live)
		{
			this.name = name;
			tr = new Transform ();
			tr.go = this;
			components.Add (tr);
			if (live) Engine.roots.Add (this);
		}

		public Transform transform { get { return tr; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (tr.parentTr == null || tr.parentTr.go.activeInHierarchy); } }
		internal bool IsAsset { get { return tr.root.go.isAsset; } }
		internal bool Live { get { return !destroyed && !IsAsset; } }
		public bool CompareTag (string t) { return tag == t; }

		public void SetActive (bool value)
		{
			if (active == value) return;
			active = value;
			RefreshTree ();
		}
		internal void RefreshTree ()
		{
			foreach (Component c in AllComponents (true)) c.Refresh ();
		}
		internal List<Component> AllComponents (bool includeInactive)
		{
			var list = new List<Component> ();
			Collect (list, includeInactive);
			return list;
		}
		void Collect (List<Component> list, bool includeInactive)
		{
			if (!includeInactive && !activeInHierarchy) return;
			list.AddRange (components);
			foreach (Transform c in tr.children.ToArray ()) c.go.Collect (list, includeInactive);
		}

		public T AddComponent<T> () where T : Component { return (T)AddComponent (typeof (T)); }
		public Component AddComponent (Type type)
		{
			var c = (Component)Activator.CreateInstance (type, true);
			c.go = this;
			components.Add (c);
			c.Refresh ();
			return c;
		}
		public T GetComponent<T> ()
		{
			foreach (Component c in components) if (c is T t && !c.destroyed) return t;
			return default (T);
		}
		public Component GetComponent (Type type)
		{
			foreach (Component c in components) if (type.IsInstanceOfType (c) && !c.destroyed) return c;
			return null;
		}
		public T[] GetComponents<T> ()
		{
			var list = new List<T> ();
			foreach (Component c in components) if (c is T t && !c.destroyed) list.Add (t);
			return list.ToArray ();
		}
		public T GetComponentInChildren<T> ()
		{
			foreach (Component c in AllComponents (false)) if (c is T t && !c.destroyed) return t;
			return default (T);
		}
		public T[] GetComponentsInChildren<T> () { return GetComponentsInChildren<T> (false); }
		public T[] GetComponentsInChildren<T> (bool includeInactive)
		{
			var list = new List<T> ();
			foreach (Component c in AllComponents (includeInactive)) if (c is T t && !c.destroyed) list.Add (t);
			return list.ToArray ();
		}

		// Calls the method on every component that has it (private too, 0 or 1 parameter); no receiver is fine.
		public void SendMessage (string methodName) { Send (methodName, null, false); }
		public void SendMessage (string methodName, object value) { Send (methodName, value, true); }
		/// <summary>
		/// Unity's default SendMessage logs an error when no component receives the message; here
		/// nothing is logged.
		/// </summary>
		void Send (string methodName, object value, bool hasValue)
		{
			if (!Live || !activeInHierarchy) return;
			foreach (Component c in components.ToArray ()) {
				if (c.destroyed || !(c is MonoBehaviour)) continue;
				MethodInfo m = Engine.FindMethod (c.GetType (), methodName, hasValue);
				if (m == null) continue;
				object[] args = m.GetParameters ().Length == 0 ? null : new[] { hasValue ? value : null };
				object r = Engine.Call (c, m, args);
				if (r is IEnumerator e && c is MonoBehaviour mb) mb.StartCoroutine (e);
			}
		}

		public static GameObject Find (string name)
		{
			if (name.Contains ("/")) {
				string[] parts = name.Trim ('/').Split ('/');
				foreach (GameObject g in Engine.LiveObjects (false)) {
					if (g.name != parts[0] || (name.StartsWith ("/") && g.tr.parentTr != null)) continue;
					Transform t = parts.Length == 1 ? g.tr : g.tr.Find (string.Join ("/", parts, 1, parts.Length - 1));
					if (t != null && t.go.activeInHierarchy) return t.go;
				}
				return null;
			}
			foreach (GameObject g in Engine.LiveObjects (false)) if (g.name == name) return g;
			return null;
		}
		public static GameObject FindGameObjectWithTag (string tag)
		{
			foreach (GameObject g in Engine.LiveObjects (false)) if (g.tag == tag) return g;
			return null;
		}
		public static GameObject FindWithTag (string tag) { return FindGameObjectWithTag (tag); }
		public static GameObject[] FindGameObjectsWithTag (string tag)
		{
			return Engine.LiveObjects (false).FindAll (g => g.tag == tag).ToArray ();
		}

		// Unity 4 shortcuts
		public Collider collider { get { return GetComponent<Collider> (); } }
		public Collider2D collider2D { get { return GetComponent<Collider2D> (); } }
		public AudioSource audio { get { return GetComponent<AudioSource> (); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody> (); } }
		public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D> (); } }
		public Renderer renderer { get { return GetComponent<Renderer> (); } }
		public Camera camera { get { return GetComponent<Camera> (); } }
		public Animation animation { get { return GetComponent<Animation> (); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem> (); } }
		public ParticleEmitter particleEmitter { get { return GetComponent<ParticleEmitter> (); } }
	}

	public enum Space { World, Self }

	// World position = parent world position + local position; world rotation = parent rotation * local rotation.
	public class Transform : Component, IEnumerable
	{
		[NonSerialized] internal Transform parentTr;
		[NonSerialized] internal List<Transform> children = new List<Transform> ();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent {
			get { return parentTr; }
			set { SetParent (value, true); }
		}
		public void SetParent (Transform p) { SetParent (p, true); }
		public void SetParent (Transform p, bool worldPositionStays)
		{
			if (ReferenceEquals (p, parentTr)) return;
			Vector3 wp = position;
			Quaternion wr = rotation;
			if (parentTr != null) parentTr.children.Remove (this);
			else Engine.roots.Remove (go);
			parentTr = p;
			if (p != null) p.children.Add (this);
			else if (!go.isAsset && !go.destroyed) Engine.roots.Add (go);
			if (worldPositionStays) { position = wp; rotation = wr; }
			go.RefreshTree ();
		}
		public Transform root { get { return parentTr == null ? this : parentTr.root; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild (int index) { return children[index]; }
		public IEnumerator GetEnumerator () { return children.ToArray ().GetEnumerator (); }

		public Transform Find (string name)
		{
			Transform t = this;
			foreach (string part in name.Split ('/')) {
				t = t.children.Find (c => c.go.name == part);
				if (t == null) return null;
			}
			return t;
		}
		public Transform FindChild (string name) { return Find (name); }

		// World = parent position + parent rotation x (parent lossy scale * local), as in Unity.
		public Vector3 position {
			get { return parentTr == null ? localPosition : parentTr.position + parentTr.rotation * Vector3.Scale (parentTr.lossyScale, localPosition); }
			set {
				if (parentTr == null) { localPosition = value; return; }
				Vector3 p = Quaternion.Inverse (parentTr.rotation) * (value - parentTr.position), s = parentTr.lossyScale;
				// a zero scale leaves that axis at 0
				localPosition = new Vector3 (s.x == 0 ? 0 : p.x / s.x, s.y == 0 ? 0 : p.y / s.y, s.z == 0 ? 0 : p.z / s.z);
			}
		}
		public Quaternion rotation {
			get { return parentTr == null ? localRotation : parentTr.rotation * localRotation; }
			set { localRotation = parentTr == null ? value : Quaternion.Inverse (parentTr.rotation) * value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler (value); } }
		public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler (value); } }
		public Vector3 lossyScale { get { return parentTr == null ? localScale : Vector3.Scale (parentTr.lossyScale, localScale); } }

		public void Translate (Vector3 translation) { Translate (translation, Space.Self); }
		public void Translate (Vector3 translation, Space relativeTo)
		{
			position += relativeTo == Space.Self ? rotation * translation : translation;
		}
		public void Translate (float x, float y, float z) { Translate (new Vector3 (x, y, z)); }
		public void Rotate (float x, float y, float z) { Rotate (new Vector3 (x, y, z)); }
		public void Rotate (Vector3 eulers) { localRotation = localRotation * Quaternion.Euler (eulers); }
		public Vector3 TransformDirection (Vector3 direction) { return rotation * direction; }
	}
}
