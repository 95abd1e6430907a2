// Stand-in for PoolManager's PoolManager.Pools registry (the PoolManager library by Path-o-logical Games is not available here).
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
    public static class PoolManager
    {
        public static readonly SpawnPoolsDict Pools = new SpawnPoolsDict();
    }

    /// <summary>
    /// The live SpawnPools by poolName; each pool adds itself in Awake and leaves in OnDestroy.
    /// </summary>
    public class SpawnPoolsDict
    {
        private readonly Dictionary<string, SpawnPool> m_pools = new Dictionary<string, SpawnPool>();

        public SpawnPool this[string poolName]
        {
            get
            {
                SpawnPool pool;
                if (!m_pools.TryGetValue(poolName, out pool) || pool == null)
                {
                    throw new KeyNotFoundException("PoolManager: no SpawnPool named \"" + poolName + "\" in the scene.");
                }
                return pool;
            }
        }

        internal void Add(SpawnPool pool)
        {
            m_pools[pool.poolName] = pool;
        }

        internal void Remove(SpawnPool pool)
        {
            SpawnPool registered;
            if (m_pools.TryGetValue(pool.poolName, out registered) && ReferenceEquals(registered, pool))
            {
                m_pools.Remove(pool.poolName);
            }
        }
    }
}
