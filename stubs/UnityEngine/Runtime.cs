// Stand-in for Unity's runtime services (coroutines and yield instructions, Time, Application, Screen, Input, Debug,
// PlayerPrefs, SceneManager): the Unity engine is not available here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        private readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done;
        private object waitFor;
        private float resumeAt;
        private int startedFrame;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            stack.Push(routine);
        }

        /// <summary>Whether what it yielded is over, in this phase of the frame.</summary>
        internal bool Ready(bool endOfFrame)
        {
            switch (waitFor)
            {
                case WaitForEndOfFrame _:
                    return endOfFrame;
                case WaitForSeconds _:
                    return !endOfFrame && Time.time >= resumeAt;
                case Coroutine other:
                    return !endOfFrame && other.done;
                default:
                    return !endOfFrame && Time.frameCount > startedFrame;
            }
        }

        /// <summary>Runs the routine up to its next yield.</summary>
        internal void Advance()
        {
            try
            {
                while (stack.Count > 0)
                {
                    IEnumerator top = stack.Peek();
                    if (!top.MoveNext())
                    {
                        stack.Pop();
                        continue;
                    }
                    if (top.Current is IEnumerator nested)
                    {
                        stack.Push(nested);
                        continue;
                    }
                    waitFor = top.Current;
                    startedFrame = Time.frameCount;
                    if (waitFor is WaitForSeconds w)
                    {
                        resumeAt = Time.time + w.seconds;
                    }
                    return;
                }
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
            done = true;
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static int frameCount { get; internal set; }
        public static float timeScale { get; set; } = 1;
    }

    public enum RuntimePlatform
    {
        WindowsEditor,
        LinuxPlayer,
        Android,
        IPhonePlayer
    }

    public static class Application
    {
        public static int targetFrameRate { get; set; } = -1;
        public static RuntimePlatform platform { get; internal set; } = RuntimePlatform.LinuxPlayer;
        public static bool isPlaying => true;

        /// <summary>Ends the player after the current frame.</summary>
        public static void Quit() => Host.QuitRequested = true;
    }

    public enum ScreenOrientation
    {
        Portrait,
        PortraitUpsideDown,
        LandscapeLeft,
        LandscapeRight,
        AutoRotation
    }

    public static class Screen
    {
        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.AutoRotation;
    }

    public static class QualitySettings
    {
        public static int vSyncCount { get; set; } = 1;
    }

    /// <summary>Global illumination: there is no renderer here, so there is nothing to update.</summary>
    public static class DynamicGI
    {
        public static void UpdateEnvironment()
        {
        }
    }

    public enum KeyCode
    {
        None,
        Escape,
        Space,
        Return
    }

    public static class Input
    {
        public static float GetAxis(string axisName) => Host.axes.TryGetValue(axisName, out float v) ? v : 0;
        public static bool GetKeyDown(KeyCode key) => Host.keysDown.Contains(key);
    }

    public static class Debug
    {
        /// <summary>Where log lines go; the player points it at its log file.</summary>
        public static Action<string> Sink { get; set; } = line => Console.Error.WriteLine(line);

        public static void Log(object message) => Sink(message?.ToString());
        public static void LogWarning(object message) => Sink("Warning: " + message);
        public static void LogError(object message) => Sink("Error: " + message);
        public static void LogException(Exception e) => Sink("Exception: " + e);
    }

    /// <summary>Kept in a JSON file: UNITY_PLAYERPREFS, by default .blackhole/playerprefs.json.</summary>
    public static class PlayerPrefs
    {
        private static Dictionary<string, object> values;

        private static string FilePath =>
            Path.GetFullPath(Environment.GetEnvironmentVariable("UNITY_PLAYERPREFS") ?? Path.Combine(".blackhole", "playerprefs.json"));

        private static Dictionary<string, object> Values
        {
            get
            {
                if (values == null)
                {
                    values = File.Exists(FilePath)
                        ? JsonConvert.DeserializeObject<Dictionary<string, object>>(File.ReadAllText(FilePath))
                        : new Dictionary<string, object>();
                }
                return values;
            }
        }

        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static float GetFloat(string key, float defaultValue = 0) => HasKey(key) ? Convert.ToSingle(Values[key]) : defaultValue;

        /// <summary>
        /// Each SetFloat here writes the whole file at once. Unity keeps changes in memory until
        /// Save is called or the application quits.
        /// </summary>
        public static void SetFloat(string key, float value)
        {
            Values[key] = value;
            Save();
        }

        public static void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
            File.WriteAllText(FilePath, JsonConvert.SerializeObject(Values, Formatting.Indented));
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        /// <summary>Loads at the start of the next frame: every root object not kept with DontDestroyOnLoad goes.</summary>
        public static void LoadScene(string sceneName) => Host.pendingScene = sceneName;

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            LoadScene(sceneName);
            return new AsyncOperation(sceneName);
        }

        public static Scene GetActiveScene() => new Scene { name = Host.activeScene };
    }
}

namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        private readonly string sceneName;

        internal AsyncOperation(string sceneName) { this.sceneName = sceneName; }

        public bool isDone => Host.pendingScene == null && Host.activeScene == sceneName;
        /// <summary>
        /// Progress here is only 0 or 1. Unity reports values in between while a scene loads.
        /// </summary>
        public float progress => isDone ? 1 : 0;
    }
}
