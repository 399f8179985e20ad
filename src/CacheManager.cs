/*
 * Pools inactive GameObjects by name so spawned objects can be reused instead of created anew.
 * Cache deactivates an object and files it in a list found through a name-to-index table.
 * Instantiate takes the first waiting object from the list matching the prefab's name, or clones
 * the prefab when that list is empty or missing. Both static entry points create a manager on
 * demand when none is registered.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
[Serializable]
public class CacheManager : MonoBehaviour
{
	[NonSerialized]
	public static CacheManager main;
	private List<List<GameObject>> cachedObjectArray;
	/// <summary>
	/// Maps an object name to its list's index in cachedObjectArray; entries are only ever added,
	/// so recorded indices stay valid.
	/// </summary>
	private Hashtable arrayContentIndex;

	public CacheManager()
	{
	}

	public virtual void Awake()
	{
		cachedObjectArray = new List<List<GameObject>>();
		arrayContentIndex = new Hashtable();
		main = this;
		return;
	}

	public static GameObject Instantiate(GameObject prefab, Vector3 position, Quaternion rotation)
	{
		if (!main) NewManager();
		GameObject gameObject = null;
		int index = -1;
		if (main.arrayContentIndex.ContainsKey(prefab.name)) index = (int)main.arrayContentIndex[prefab.name];
		if (index >= 0 && main.cachedObjectArray[index].Count > 0)
		{
			gameObject = main.cachedObjectArray[index][0];
			gameObject.transform.position = position;
			gameObject.transform.rotation = rotation;
			gameObject.SetActive(true);
			// The reused object leaves its list so it cannot be handed out twice.
			main.cachedObjectArray[index].RemoveAt(0);
		}
		else
		{
			gameObject = (GameObject)UnityEngine.Object.Instantiate(prefab, position, rotation);
			// Stripping the suffix makes the clone's name equal the prefab's, which is the key
			// Cache later files it under.
			gameObject.name = gameObject.name.Replace("(Clone)", string.Empty);
		}
		return gameObject;
	}

	public static void Cache(GameObject @object)
	{
		if (!main) NewManager();
		if (@object.activeInHierarchy) @object.SetActive(false);
		int index = -1;
		if (main.arrayContentIndex.ContainsKey(@object.name)) index = (int)main.arrayContentIndex[@object.name];
		if (index > -1)
		{
			main.cachedObjectArray[index].Add(@object);
		}
		else
		{
			main.cachedObjectArray.Add(new List<GameObject>());
			main.cachedObjectArray[main.cachedObjectArray.Count - 1].Add(@object);
			// A new name gets a fresh list, and its index is Count - 1; for example, the third
			// distinct name is recorded as index 2.
			main.arrayContentIndex.Add(@object.name, main.cachedObjectArray.Count - 1);
		}
		return;
	}

	public static void NewManager()
	{
		if (main) UnityEngine.Debug.LogWarning("Only one instance of CacheManager allowed"); else main = (CacheManager)new GameObject("CacheManager").AddComponent(typeof(CacheManager));
	}

	public virtual void Main()
	{
		return;
	}
}
