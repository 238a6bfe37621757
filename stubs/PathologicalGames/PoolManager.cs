// Stand-in for PathologicalGames PoolManager: the spawn pools of the loaded scenes, found by name.
using System.Collections.Generic;

namespace PathologicalGames
{
	public static class PoolManager
	{
		public static readonly SpawnPoolsDict Pools = new SpawnPoolsDict();
	}

	public class SpawnPoolsDict
	{
		Dictionary<string, SpawnPool> pools = new Dictionary<string, SpawnPool>();

		public SpawnPool this[string key]
		{
			get
			{
				SpawnPool pool;
				if (!pools.TryGetValue(key, out pool))
					throw new KeyNotFoundException(string.Format("A Pool with the name '{0}' not found.", key));
				return pool;
			}
		}

		internal void Add (SpawnPool spawnPool)
		{
			// Overwrites a same-named pool; PoolManager's Add logs an error and keeps the first.
			pools[spawnPool.poolName] = spawnPool;
		}

		internal void Remove (SpawnPool spawnPool)
		{
			SpawnPool pool;
			if (pools.TryGetValue(spawnPool.poolName, out pool) && pool == spawnPool) pools.Remove(spawnPool.poolName);
		}
	}
}
