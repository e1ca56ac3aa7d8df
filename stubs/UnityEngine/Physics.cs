// Stand-in for the Unity engine (UnityEngine): colliders, rigidbodies, joints, collisions, raycasts, Camera.
// No simulation: bodies hold their values; collisions are delivered by the host with SendMessage.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Forces change velocity at once and nothing moves afterwards; rays are tested only against
	/// BoxColliders, by x and y, whatever the ray's direction, unlike Unity, which casts along that
	/// direction against every collider shape.
	/// </summary>
	public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }
	public enum ForceMode2D { Force, Impulse }

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public bool Raycast (Ray ray, out RaycastHit hitInfo, float distance)
		{
			hitInfo = new RaycastHit ();
			var box = this as BoxCollider;
			if (box == null || !enabled || !go.activeInHierarchy || !box.Contains (ray.origin)) return false;
			hitInfo = new RaycastHit (this, ray.origin);
			return hitInfo.distance <= distance;
		}
	}

	// The box: transform.position + center, +- size * scale / 2 in x and y.
	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
		internal bool Contains (Vector3 p)
		{
			Vector3 c = transform.position + center, s = Vector3.Scale (size, transform.lossyScale);
			return Math.Abs (p.x - c.x) <= Math.Abs (s.x) / 2 && Math.Abs (p.y - c.y) <= Math.Abs (s.y) / 2;
		}
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger;
	}
	public class BoxCollider2D : Collider2D
	{
		public Vector2 center;
		public Vector2 size = Vector2.one;
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity;
		public float mass = 1f;
		public bool isKinematic, useGravity = true;
		public void AddForce (Vector3 force) { AddForce (force, ForceMode.Force); }
		public void AddForce (Vector3 force, ForceMode mode)
		{
			// Unity scales Force and Acceleration by the physics time step; here Force and Impulse
			// both add force / mass at once, and Acceleration and VelocityChange add the force
			// unchanged, so a force of 10 on mass 2 adds 5 to velocity in Force mode.
			velocity += mode == ForceMode.Acceleration || mode == ForceMode.VelocityChange ? force : force / mass;
		}
	}

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float angularVelocity;
		public float mass = 1f;
		public float gravityScale = 1f;
		public bool isKinematic;
		public void AddForce (Vector2 force) { AddForce (force, ForceMode2D.Force); }
		/// <summary>
		/// The mode is ignored: both modes add force / mass at once.
		/// </summary>
		public void AddForce (Vector2 force, ForceMode2D mode) { velocity += force / mass; }
	}

	public class Joint2D : Behaviour
	{
		public Rigidbody2D connectedBody;
	}
	public class DistanceJoint2D : Joint2D
	{
		public float distance = 1f;
	}

	public struct ContactPoint2D
	{
		public Vector2 point;
		public Vector2 normal;
		public Collider2D collider;
		public Collider2D otherCollider;
	}

	// What OnCollisionEnter2D gets; the host makes it: new Collision2D (otherGameObject, contactPoint).
	public class Collision2D
	{
		public Collision2D (GameObject other, Vector2 contactPoint)
		{
			gameObject = other;
			contacts = new[] { new ContactPoint2D { point = contactPoint, collider = other.GetComponent<Collider2D> () } };
		}
		public GameObject gameObject { get; private set; }
		public Transform transform { get { return gameObject.transform; } }
		public Collider2D collider { get { return gameObject.GetComponent<Collider2D> (); } }
		public Rigidbody2D rigidbody { get { return gameObject.GetComponent<Rigidbody2D> (); } }
		public ContactPoint2D[] contacts { get; private set; }
		public Vector2 relativeVelocity;
	}

	public struct RaycastHit
	{
		internal RaycastHit (Collider c, Vector3 origin)
		{
			collider = c;
			Vector3 p = c.transform.position;
			point = new Vector3 (origin.x, origin.y, p.z);
			distance = Math.Abs (p.z - origin.z);
		}
		public Collider collider { get; private set; }
		public Transform transform { get { return collider == null ? null : collider.transform; } }
		public Vector3 point { get; private set; }
		public float distance { get; private set; }
	}

	// A ray hits the enabled BoxColliders (active objects) whose box contains its x, y; nearest by z first.
	public static class Physics
	{
		public static RaycastHit[] RaycastAll (Ray ray) { return RaycastAll (ray, float.PositiveInfinity); }
		public static RaycastHit[] RaycastAll (Ray ray, float distance)
		{
			var hits = new List<RaycastHit> ();
			foreach (GameObject g in Engine.LiveObjects (false))
				foreach (Component c in g.components) {
					RaycastHit h;
					if (c is BoxCollider box && box.Raycast (ray, out h, distance)) hits.Add (h);
				}
			hits.Sort ((a, b) => a.distance.CompareTo (b.distance));
			return hits.ToArray ();
		}
		public static RaycastHit[] RaycastAll (Vector3 origin, Vector3 direction, float distance) { return RaycastAll (new Ray (origin, direction), distance); }
		public static bool Raycast (Ray ray, out RaycastHit hitInfo) { return Raycast (ray, out hitInfo, float.PositiveInfinity); }
		public static bool Raycast (Ray ray, out RaycastHit hitInfo, float distance)
		{
			RaycastHit[] hits = RaycastAll (ray, distance);
			hitInfo = hits.Length > 0 ? hits[0] : new RaycastHit ();
			return hits.Length > 0;
		}
		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance) { return Raycast (new Ray (origin, direction), out hitInfo, distance); }
		public static bool Raycast (Vector3 origin, Vector3 direction, float distance) { RaycastHit h; return Raycast (new Ray (origin, direction), out h, distance); }
		public static void IgnoreCollision (Collider collider1, Collider collider2) { }
	}

	public static class Physics2D
	{
		public static void IgnoreCollision (Collider2D collider1, Collider2D collider2) { }
	}

	// Maps the screen to the world one to one, its centre where the camera stands.
	public class Camera : Behaviour
	{
		public float farClipPlane = 1000f, nearClipPlane = 0.3f;
		public bool orthographic = true;
		public float orthographicSize = 5f;
		public float far { get { return farClipPlane; } set { farClipPlane = value; } }

		/// <summary>
		/// Unity returns only an enabled camera tagged MainCamera, else null; this stub falls back
		/// to the first enabled camera it finds.
		/// </summary>
		public static Camera main {
			get {
				Camera first = null;
				foreach (GameObject g in Engine.LiveObjects (false)) {
					Camera c = g.GetComponent<Camera> ();
					if (c == null || !c.enabled) continue;
					if (g.tag == "MainCamera") return c;
					if (first == null) first = c;
				}
				return first;
			}
		}
		// The world point at the screen's lower left corner: the camera stands over the screen's centre.
		Vector3 corner { get { return new Vector3 (transform.position.x - Screen.width / 2f, transform.position.y - Screen.height / 2f, 0); } }
		public Ray ScreenPointToRay (Vector3 position) { Vector3 p = ScreenToWorldPoint (position); return new Ray (new Vector3 (p.x, p.y, transform.position.z), Vector3.forward); }
		public Vector3 ScreenToWorldPoint (Vector3 position) { return position + corner; }
		public Vector3 WorldToScreenPoint (Vector3 position) { return position - corner; }
		public Vector3 WorldToViewportPoint (Vector3 position) { Vector3 p = WorldToScreenPoint (position); return new Vector3 (p.x / Screen.width, p.y / Screen.height, p.z); }
		public Vector3 ViewportToWorldPoint (Vector3 position) { return ScreenToWorldPoint (new Vector3 (position.x * Screen.width, position.y * Screen.height, position.z)); }
	}
}
