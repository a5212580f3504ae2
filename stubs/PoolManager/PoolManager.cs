// Replacement for the PathologicalGames PoolManager plug-in: PoolManager.Pools, the registry of spawn pools by name.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
	public static class PoolManager
	{
		/// <summary>Every SpawnPool in the scene under its poolName; emptied on Engine.onReset.</summary>
		public static readonly Dictionary<string, SpawnPool> Pools = new Dictionary<string, SpawnPool>();

		static PoolManager()
		{
			Engine.onReset += Pools.Clear;
		}
	}
}
