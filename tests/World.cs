using System;
using System.IO;
using BlackHole.Global;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BlackHole.Tests
{
    /// <summary>
    /// The game booted in this process through GameLoader, as the player boots it, on data files of its own.
    /// Tests that use it share one world and run one after another.
    /// </summary>
    public static class World
    {
        public static readonly string Dir = Path.Combine(Path.GetTempPath(), "blackhole-world-" + Guid.NewGuid().ToString("N"));

        static World()
        {
            Directory.CreateDirectory(Dir);
            Environment.SetEnvironmentVariable("LYGAME_DATA", Path.Combine(Dir, "lygame.json"));
            Environment.SetEnvironmentVariable("UNITY_PLAYERPREFS", Path.Combine(Dir, "prefs.json"));
            UnityEngine.Debug.Sink = line => { };
            Host.RegisterScene(AppConst.loaderSceneName, () => new GameObject("GameLoader").AddComponent<GameLoader>());
            SceneManager.LoadScene(AppConst.loaderSceneName);
            Host.Step();
        }

        /// <summary>Boots the world once; later calls do nothing.</summary>
        public static void Boot()
        {
        }

        public static void Run(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds * 60); i++)
            {
                Host.Step();
            }
        }
    }
}
