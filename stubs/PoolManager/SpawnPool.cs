// Replacement for the PathologicalGames PoolManager plug-in: SpawnPool, which reuses despawned instances of its prefabs.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
	public class SpawnPool : MonoBehaviour
	{
		/// <summary>The name in PoolManager.Pools; the GameObject's name when left empty at Awake.</summary>
		public string poolName;

		private class Entry
		{
			public Transform instance;
			public Transform prefab;
			public bool spawned;
		}

		private readonly List<Entry> entries = new List<Entry>();

		void Awake()
		{
			if (string.IsNullOrEmpty(poolName))
				poolName = gameObject.name;
			PoolManager.Pools[poolName] = this;
		}

		void OnDestroy()
		{
			SpawnPool registered;
			if (poolName != null && PoolManager.Pools.TryGetValue(poolName, out registered) && registered == this)
				PoolManager.Pools.Remove(poolName);
		}

		/// <summary>
		/// Reuses a despawned instance of the prefab or instantiates one under the pool, places and
		/// activates it, then sends it OnSpawned.
		/// </summary>
		public Transform Spawn(Transform prefab, Vector3 position, Quaternion rotation)
		{
			entries.RemoveAll(e => e.instance == null);
			Entry entry = entries.Find(e => !e.spawned && e.prefab == prefab);
			if (entry == null)
			{
				entry = new Entry { prefab = prefab, instance = (Transform)Instantiate(prefab, position, rotation) };
				entry.instance.parent = transform;
				entries.Add(entry);
			}
			entry.spawned = true;
			entry.instance.position = position;
			entry.instance.rotation = rotation;
			entry.instance.gameObject.SetActive(true);
			entry.instance.gameObject.SendMessage("OnSpawned", SendMessageOptions.DontRequireReceiver);
			return entry.instance;
		}

		/// <summary>Sends OnDespawned and deactivates the instance, keeping it for reuse.</summary>
		public void Despawn(Transform instance)
		{
			Entry entry = entries.Find(e => e.spawned && e.instance == instance);
			if (entry == null)
			{
				Debug.LogWarning("SpawnPool " + poolName + ": " + instance + " is not spawned here");
				return;
			}
			entry.spawned = false;
			instance.gameObject.SendMessage("OnDespawned", SendMessageOptions.DontRequireReceiver);
			instance.gameObject.SetActive(false);
		}

		public void DespawnAll()
		{
			foreach (Entry entry in entries.FindAll(e => e.spawned && e.instance != null))
				Despawn(entry.instance);
		}

		public bool IsSpawned(Transform instance)
		{
			return entries.Exists(e => e.spawned && e.instance == instance && e.instance != null);
		}
	}
}
