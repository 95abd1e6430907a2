// Stand-in for ZallaVexFramework's CSingleton<T> (the ZallaVexFramework library is not available here).
using System;

namespace ZallaVexFramework.Singleton
{
    /// <summary>
    /// Plain class singleton: created once on first access (its constructor may be non-public),
    /// then OnSingletonInit runs.
    /// </summary>
    public abstract class CSingleton<T> where T : CSingleton<T>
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
