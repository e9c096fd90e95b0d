// Stand-in for PoolManager's SpawnPool: a component on the pool's object that keeps copies of its prefabs.
// Spawn reuses a despawned copy or instantiates the prefab (active, under the pool); Despawn makes it
// inactive and puts it back under the pool.
using System.Collections.Generic;
using UnityEngine;

public class SpawnPool : MonoBehaviour
{
	public string poolName = "";

	// The prefabs the pool spawns, by name.
	public readonly Dictionary<string, Transform> prefabs = new Dictionary<string, Transform>();

	// Every copy made, with the prefab it came from; and the copies waiting to be spawned again.
	readonly Dictionary<Transform, Transform> made = new Dictionary<Transform, Transform>();
	readonly List<Transform> despawned = new List<Transform>();

	public string Name
	{
		get { return string.IsNullOrEmpty(poolName) ? gameObject.name : poolName; }
	}

	void Awake()
	{
		PoolManager.Pools.Add(this);
	}

	void OnDestroy()
	{
		PoolManager.Pools.Remove(this);
	}

	public Transform Spawn(Transform prefab)
	{
		Transform copy = null;
		despawned.RemoveAll(t => t == null);
		foreach (Transform t in despawned)
			if (made[t] == prefab) {
				copy = t;
				break;
			}
		if (copy != null)
			despawned.Remove(copy);
		else {
			copy = (Transform)Instantiate(prefab);
			made[copy] = prefab;
		}
		copy.parent = transform;
		copy.localPosition = prefab.localPosition;
		copy.localRotation = prefab.localRotation;
		copy.localScale = prefab.localScale;
		copy.gameObject.SetActive(true);
		return copy;
	}

	public void Despawn(Transform instance)
	{
		if (instance == null || !made.ContainsKey(instance)) {
			Debug.Log("SpawnPool " + Name + ": " + (instance == null ? "null" : instance.name) + " was not spawned by this pool");
			return;
		}
		if (despawned.Contains(instance))
			return;
		instance.gameObject.SetActive(false);
		instance.parent = transform;
		despawned.Add(instance);
	}
}
