// Stand-in for the PoolManager library: PoolManager.Pools, the pools by name.
// A SpawnPool joins on Awake (or by Pools.Add); the engine's reset empties the list with Reset.
using System.Collections.Generic;

public static class PoolManager
{
	public static readonly SpawnPoolsDict Pools = new SpawnPoolsDict();

	public static void Reset()
	{
		Pools.Clear();
	}
}

// The pools, found by name: a pool's poolName, or its object's name when poolName is empty.
public class SpawnPoolsDict
{
	readonly List<SpawnPool> pools = new List<SpawnPool>();

	public SpawnPool this[string name]
	{
		get {
			foreach (SpawnPool pool in pools)
				if (pool != null && pool.Name == name)
					return pool;
			throw new KeyNotFoundException("No pool named " + name);
		}
	}

	public void Add(SpawnPool pool)
	{
		if (!pools.Contains(pool))
			pools.Add(pool);
	}

	public void Remove(SpawnPool pool)
	{
		pools.Remove(pool);
	}

	public void Clear()
	{
		pools.Clear();
	}
}
