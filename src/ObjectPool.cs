/*
 * Keeps recycled instances of component prefabs for reuse. CreatePool registers a prefab; Spawn
 * takes a recycled instance of it if there is one, else instantiates the prefab, then places and
 * activates it. Recycle deactivates an instance and keeps it for the next Spawn. A prefab without
 * a pool is simply instantiated, and an object that came from no pool is destroyed on Recycle.
 */
using UnityEngine;
using System.Collections.Generic;

public class ObjectPool {

	// recycled instances waiting for reuse, by prefab
	static Dictionary<Component, List<Component>> pooledObjects = new Dictionary<Component, List<Component>>();
	// live instances that came from a pool, with their prefab
	static Dictionary<Component, Component> spawnedObjects = new Dictionary<Component, Component>();

	public static void CreatePool<T>(T prefab) where T : Component
	{
		if (!pooledObjects.ContainsKey(prefab)) {
			pooledObjects.Add(prefab, new List<Component>());
		}
	}

	// Without a position the instance takes the prefab's own, as a plain Instantiate would.
	public static T Spawn<T>(T prefab) where T : Component
	{
		return Spawn(prefab, prefab.transform.position, prefab.transform.rotation);
	}

	public static T Spawn<T>(T prefab, Vector3 position, Quaternion rotation) where T : Component
	{
		List<Component> list;
		if (!pooledObjects.TryGetValue(prefab, out list)) {
			return (T)Object.Instantiate(prefab, position, rotation);
		}
		T obj = null;
		// instances destroyed meanwhile (a scene load) are dropped
		while (obj == null && list.Count > 0) {
			obj = (T)list[0];
			list.RemoveAt(0);
		}
		if (obj == null) {
			obj = (T)Object.Instantiate(prefab, position, rotation);
		}
		obj.transform.position = position;
		obj.transform.rotation = rotation;
		obj.gameObject.SetActive(true);
		spawnedObjects[obj] = prefab;
		return obj;
	}

	public static void Recycle<T>(T obj) where T : Component
	{
		Component prefab;
		if (spawnedObjects.TryGetValue(obj, out prefab)) {
			spawnedObjects.Remove(obj);
			pooledObjects[prefab].Add(obj);
			obj.gameObject.SetActive(false);
		} else {
			Object.Destroy(obj.gameObject);
		}
	}

	public static int Count<T>(T prefab) where T : Component
	{
		List<Component> list;
		if (pooledObjects.TryGetValue(prefab, out list)) {
			return list.Count;
		}
		return 0;
	}
}
