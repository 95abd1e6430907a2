// Stand-in for QFramework's Singleton<T> (the QFramework library is not available here).
using System;

namespace QFramework
{
    /// <summary>
    /// Plain class singleton: created once on first access through its non-public constructor,
    /// then OnSingletonInit runs.
    /// </summary>
    public abstract class Singleton<T> where T : Singleton<T>
    {
        private static T s_instance;

        public static T Instance
        {
            get
            {
                if (s_instance == null)
                {
                    s_instance = (T)Activator.CreateInstance(typeof(T), true);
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
