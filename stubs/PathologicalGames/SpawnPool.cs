// Stand-in for PathologicalGames SpawnPool: spawns copies of prefabs and keeps despawned ones, switched off, for reuse.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
	public class SpawnPool : MonoBehaviour
	{
		// The name the pool is found by in PoolManager.Pools; the object's name when left empty.
		public string poolName = "";

		// The prefabs the pool spawns by name.
		public readonly Dictionary<string, Transform> prefabs = new Dictionary<string, Transform>();

		readonly Dictionary<Transform, Transform> prefabOf = new Dictionary<Transform, Transform>();
		readonly List<Transform> despawned = new List<Transform>();

		void Awake ()
		{
			if (poolName == "") poolName = name;
			PoolManager.Pools.Add(this);
		}

		void OnDestroy ()
		{
			PoolManager.Pools.Remove(this);
		}

		public Transform Spawn (string prefabName)
		{
			return Spawn(prefabs[prefabName]);
		}

		public Transform Spawn (Transform prefab)
		{
			return Spawn(prefab, null);
		}

		// A kept instance of the prefab switched on again, or a new copy; placed under parent (the pool when null).
		public Transform Spawn (Transform prefab, Transform parent)
		{
			if (!prefabs.ContainsKey(prefab.name)) prefabs[prefab.name] = prefab;

			Transform inst = despawned.Find(t => t != null && prefabOf[t] == prefab);

			if (inst != null)
			{
				despawned.Remove(inst);
			}
			else
			{
				inst = (Object.Instantiate(prefab.gameObject) as GameObject).transform;
				inst.name = prefab.name + (prefabOf.Count + 1).ToString("#000");
				prefabOf[inst] = prefab;
			}

			inst.parent = (parent != null) ? parent : transform;
			inst.position = prefab.position;
			inst.gameObject.SetActive(true);
			return inst;
		}

		public void Despawn (Transform instance)
		{
			Despawn(instance, transform);
		}

		// Switches the instance off and keeps it under parent for the next spawn of its prefab.
		public void Despawn (Transform instance, Transform parent)
		{
			if (!prefabOf.ContainsKey(instance) || despawned.Contains(instance)) return;

			instance.parent = parent;
			instance.gameObject.SetActive(false);
			despawned.Add(instance);
		}
	}
}
