// Stand-in for ZallaVexFramework's CMonoSingleton<T> and CMonoSingletonPath (the ZallaVexFramework library is not available here).
using System;
using UnityEngine;
using Object = UnityEngine.Object;

namespace ZallaVexFramework.Singleton
{
    /// <summary>
    /// Names the Resources prefab that a CMonoSingleton is built from when the scene has none.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class CMonoSingletonPath : Attribute
    {
        public string PathInResources { get; private set; }

        public CMonoSingletonPath(string path)
        {
            PathInResources = path;
        }
    }

    /// <summary>
    /// MonoBehaviour singleton: the scene's instance, else a copy of the prefab named by
    /// CMonoSingletonPath, else a new GameObject; kept across scene loads. A destroyed instance
    /// counts as missing.
    /// </summary>
    public abstract class CMonoSingleton<T> : MonoBehaviour where T : CMonoSingleton<T>
    {
        private static T s_instance;

        public static T Instance
        {
            get
            {
                if (s_instance == null)
                {
                    T found = Object.FindObjectOfType<T>();
                    if (found != null)
                    {
                        s_instance = found;
                    }
                    else
                    {
                        bool active;
                        s_instance = Create(out active);
                        Object.DontDestroyOnLoad(s_instance.gameObject);
                        s_instance.gameObject.SetActive(active);
                    }
                    s_instance.OnSingletonInit();
                }
                return s_instance;
            }
        }

        /// <summary>
        /// Builds the instance inactive, so that an Awake asking for Instance finds this one;
        /// active tells whether to switch it on once cached (a prefab keeps its own state).
        /// </summary>
        private static T Create(out bool active)
        {
            object[] attributes = typeof(T).GetCustomAttributes(typeof(CMonoSingletonPath), true);
            GameObject go;
            active = true;
            if (attributes.Length > 0)
            {
                string path = ((CMonoSingletonPath)attributes[0]).PathInResources;
                GameObject prefab = Resources.Load<GameObject>(path);
                active = prefab.activeSelf;
                go = PrefabCopy.InstantiateInactive(prefab);
            }
            else
            {
                go = new GameObject(typeof(T).Name);
                go.SetActive(false);
            }
            T component = go.GetComponent<T>();
            if (component == null)
            {
                component = go.AddComponent<T>();
            }
            return component;
        }

        public virtual void OnSingletonInit()
        {
        }
    }

    /// <summary>
    /// Copies a prefab without waking it: the copy is made under an inactive holder, switched
    /// off, and then moved to the scene root (or the given parent).
    /// </summary>
    internal static class PrefabCopy
    {
        public static GameObject InstantiateInactive(GameObject prefab, Transform parent = null)
        {
            GameObject holder = new GameObject("[PrefabCopyHolder]");
            holder.SetActive(false);
            GameObject go = Object.Instantiate(prefab, holder.transform);
            go.SetActive(false);
            go.transform.SetParent(parent, false);
            Object.Destroy(holder);
            return go;
        }
    }
}
