// Stand-in for QFramework's MonoSingleton<T> (the QFramework library is not available here).
using UnityEngine;

namespace QFramework
{
    /// <summary>
    /// MonoBehaviour singleton: the scene's instance if there is one, otherwise a new GameObject
    /// named after T that is kept across scene loads. A destroyed instance counts as missing.
    /// </summary>
    public abstract class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T>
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
                        // Built inactive so that T's Awake, if it asks for Instance, finds this one.
                        GameObject go = new GameObject(typeof(T).Name);
                        go.SetActive(false);
                        s_instance = go.AddComponent<T>();
                        Object.DontDestroyOnLoad(go);
                        go.SetActive(true);
                    }
                    s_instance.OnSingletonInit();
                }
                return s_instance;
            }
        }

        public virtual void OnSingletonInit()
        {
        }
    }
}
