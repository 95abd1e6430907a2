// Stand-in for PoolManager's SpawnPool component (the PoolManager library by Path-o-logical Games is not available here).
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
    /// <summary>
    /// A pool whose templates are its own (inactive) child objects, found by name at Awake.
    /// Spawn reuses a despawned copy of a template or instantiates a new one; Despawn switches a
    /// spawned copy off and keeps it for reuse.
    /// </summary>
    public class SpawnPool : MonoBehaviour
    {
        public string poolName = "";

        private readonly Dictionary<string, Transform> m_templates = new Dictionary<string, Transform>();
        // Every live copy this pool made, with the name of its template.
        private readonly Dictionary<Transform, string> m_spawnedFrom = new Dictionary<Transform, string>();
        private readonly Dictionary<string, List<Transform>> m_despawned = new Dictionary<string, List<Transform>>();

        private void Awake()
        {
            foreach (Transform child in transform)
            {
                m_templates.Add(child.name, child);
                m_despawned.Add(child.name, new List<Transform>());
            }
            PoolManager.Pools.Add(this);
        }

        private void OnDestroy()
        {
            PoolManager.Pools.Remove(this);
        }

        public Transform Spawn(string prefabName)
        {
            return Spawn(prefabName, null);
        }

        /// <summary>
        /// A reused copy gets the OnSpawned message; a new copy runs its Awake instead.
        /// </summary>
        public Transform Spawn(string prefabName, Transform parent)
        {
            Transform under = parent != null ? parent : transform;
            List<Transform> free = m_despawned[prefabName];
            if (free.Count > 0)
            {
                Transform inst = free[0];
                free.RemoveAt(0);
                inst.SetParent(under, false);
                inst.gameObject.SetActive(true);
                inst.gameObject.SendMessage("OnSpawned", SendMessageOptions.DontRequireReceiver);
                return inst;
            }

            GameObject copy = Instantiate(m_templates[prefabName].gameObject, under);
            copy.name = prefabName;
            m_spawnedFrom.Add(copy.transform, prefabName);
            copy.SetActive(true);
            return copy.transform;
        }

        /// <summary>
        /// Switches a copy this pool spawned off, sends it OnDespawned and keeps it for reuse;
        /// anything else is refused with a log.
        /// </summary>
        public void Despawn(Transform instance)
        {
            string prefabName;
            if (!m_spawnedFrom.TryGetValue(instance, out prefabName) || m_despawned[prefabName].Contains(instance))
            {
                Debug.Log("SpawnPool " + poolName + ": " + instance.name + " was not spawned by this pool (or is already despawned).");
                return;
            }
            instance.gameObject.SetActive(false);
            instance.gameObject.SendMessage("OnDespawned", SendMessageOptions.DontRequireReceiver);
            instance.SetParent(transform, false);
            m_despawned[prefabName].Add(instance);
        }
    }
}
