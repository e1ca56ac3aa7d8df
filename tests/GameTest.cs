using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

// The engine stand-in is one static world: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Base of every test: a fresh engine world, and the game's static state (Constant, managers,
/// stand-ins' services) back to its start values, as when the game is started anew.
/// </summary>
public abstract class GameTest
{
	// The static fields of the game and the stand-ins as a fresh start leaves them.
	static readonly List<KeyValuePair<FieldInfo, object>> startValues = new List<KeyValuePair<FieldInfo, object>> ();

	static GameTest ()
	{
		foreach (Assembly assembly in new[] { typeof(Constant).Assembly, typeof(iTween).Assembly })
			foreach (Type t in assembly.GetTypes ()) {
				if (t.Namespace != null && t.Namespace.StartsWith ("UnityEngine") || t.ContainsGenericParameters)
					continue;
				foreach (FieldInfo f in t.GetFields (BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsLiteral && !f.IsInitOnly)
						startValues.Add (new KeyValuePair<FieldInfo, object> (f, Copy (f.GetValue (null))));
			}
	}

	protected GameTest ()
	{
		Engine.Reset ();
		foreach (KeyValuePair<FieldInfo, object> v in startValues)
			v.Key.SetValue (null, Copy (v.Value));
	}

	static object Copy (object value)
	{
		if (value is Array a)
			return a.Clone ();
		if ((value is IList || value is IDictionary) && value.GetType ().IsGenericType)
			return Activator.CreateInstance (value.GetType (), value);
		return value;
	}

	/// <summary>A new active object, with a tag if given.</summary>
	protected static GameObject Obj (string name, string tag = null, GameObject parent = null)
	{
		var go = new GameObject (name);
		if (tag != null)
			go.tag = tag;
		if (parent != null)
			go.transform.parent = parent.transform;
		return go;
	}

	/// <summary>The splash's persistent Upsight manager, which the ad placements reach.</summary>
	protected static void Upsight ()
	{
		Obj ("UpsightManager", "UpsightManager").AddComponent<UpsightAdmanager> ();
	}

	/// <summary>An object with a TextMesh, as the HUD and menu labels are.</summary>
	protected static TextMesh Text (string name, GameObject parent = null)
	{
		return Obj (name, null, parent).AddComponent<TextMesh> ();
	}

	/// <summary>Fails the test when a script threw during the frames stepped so far.</summary>
	protected static void AssertNoExceptions ()
	{
		Assert.DoesNotContain (Engine.Logs, l => l.StartsWith ("Exception:"));
	}
}
