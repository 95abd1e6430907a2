// Stand-in for ZallaVexFramework's DebugerExtension logging helper (the ZallaVexFramework library is not available here).
using UnityEngine;

namespace ZallaVexFramework.Log
{
    public static class DebugerExtension
    {
        /// <summary>
        /// Logs the message prefixed with the caller's type name, e.g. "[GameController] ...".
        /// </summary>
        public static void Log(this object obj, string msg)
        {
            Debug.Log("[" + obj.GetType().Name + "] " + msg);
        }
    }
}
