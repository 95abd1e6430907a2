// Stand-in for the lygame game server SDK's SdkLoader (the real SDK is not available here).
using System;

namespace lygame
{
    /// <summary>
    /// Starts the SDK. The stand-in has no server to reach; it only says where its data lives.
    /// </summary>
    public static class SdkLoader
    {
        public static void init()
        {
            Console.WriteLine("[lygame] SDK ready, data file: " + LyGameStore.DataPath);
        }
    }
}
