// The stand-in engine loop that replaces the Unity player (the Unity engine is not available here):
// scenes, frames, script messages in Unity's order, coroutines, trigger contacts and deferred destruction.
// The console player (stubs/UnityPlayer) and the tests drive it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Collider> colliders = new List<Collider>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static int building;
        private static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        private static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();
        internal static string pendingScene;
        internal static string activeScene = "";
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

        /// <summary>The objects at the top of the scene hierarchy.</summary>
        public static IReadOnlyList<GameObject> RootObjects => roots.ToList();

        /// <summary>Set by Application.Quit.</summary>
        public static bool QuitRequested { get; internal set; }

        /// <summary>What a scene holds: the action builds its objects when the scene loads; unknown scenes load empty.</summary>
        public static void RegisterScene(string sceneName, Action build) => scenes[sceneName] = build;

        public static void SetPlatform(RuntimePlatform platform) => Application.platform = platform;

        /// <summary>Holds a virtual axis (the joystick) at a value until it is set again.</summary>
        public static void SetAxis(string axis, float value) => axes[axis] = value;

        /// <summary>The key reads as pressed down during the next frame.</summary>
        public static void PressKey(KeyCode key) => keysDown.Add(key);

        /// <summary>Runs one frame of 1/targetFrameRate seconds (scaled by Time.timeScale).</summary>
        public static void Step()
        {
            // Each frame lasts exactly 1/targetFrameRate seconds, or 1/60 when the rate is zero or
            // below, so 30 fps gives 0.0333 s every frame, while Unity's player measures the real
            // time that passed.
            Time.unscaledDeltaTime = 1f / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 60);
            Time.deltaTime = Time.unscaledDeltaTime * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.frameCount++;

            if (pendingScene != null)
            {
                LoadPendingScene();
            }
            foreach (MonoBehaviour mb in behaviours.ToList())
            {
                if (!mb.started && mb.awoken && mb.isActiveAndEnabled)
                {
                    mb.started = true;
                    Call(mb, "Start");
                }
            }
            // Triggers are checked once per frame from axis-aligned bounds alone, with no
            // FixedUpdate message and no Rigidbody needed, while Unity sends trigger messages from
            // its fixed physics steps, tests the collider shapes and needs a Rigidbody on one of
            // the pair.
            RunTriggers();
            RunMessage("Update");
            RunCoroutines(false);
            RunMessage("LateUpdate");
            RunCoroutines(true);
            foreach (Object o in destroyQueue.ToList())
            {
                DestroyNow(o);
            }
            destroyQueue.Clear();
            keysDown.Clear();
        }

        private static void RunMessage(string message)
        {
            foreach (MonoBehaviour mb in behaviours.ToList())
            {
                if (mb.started && mb.isActiveAndEnabled)
                {
                    Call(mb, message);
                }
            }
        }

        private static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine co in coroutines.ToList())
            {
                if (!co.done && co.Ready(endOfFrame))
                {
                    co.Advance();
                }
            }
            coroutines.RemoveAll(c => c.done);
        }

        private static void LoadPendingScene()
        {
            string sceneName = pendingScene;
            pendingScene = null;
            foreach (GameObject root in roots.Where(r => !r.keepOnLoad).ToList())
            {
                DestroyNow(root);
            }
            activeScene = sceneName;
            if (scenes.TryGetValue(sceneName, out Action build))
            {
                build();
            }
        }

        /// <summary>Sends Enter, Stay and Exit between overlapping colliders when at least one is a trigger.</summary>
        private static void RunTriggers()
        {
            List<Collider> live = colliders.Where(c => c.enabled && c.gameObject.activeInHierarchy).ToList();
            var bounds = live.ToDictionary(c => c, c => c.bounds);
            var now = new HashSet<(Collider, Collider)>();
            foreach (Collider a in live.Where(c => c.isTrigger))
            {
                foreach (Collider b in live)
                {
                    if (a == b || a.gameObject == b.gameObject || (b.isTrigger && b.GetInstanceID() < a.GetInstanceID()))
                    {
                        continue;
                    }
                    if (bounds[a].Intersects(bounds[b]))
                    {
                        now.Add((a, b));
                    }
                }
            }
            foreach ((Collider a, Collider b) in now)
            {
                string message = contacts.Contains((a, b)) ? "OnTriggerStay" : "OnTriggerEnter";
                SendContact(a, b, message);
            }
            foreach ((Collider a, Collider b) in contacts.Where(p => !now.Contains(p)).ToList())
            {
                SendContact(a, b, "OnTriggerExit");
            }
            contacts = now;
        }

        private static void SendContact(Collider a, Collider b, string message)
        {
            foreach (MonoBehaviour mb in a.gameObject.components.OfType<MonoBehaviour>().ToList())
            {
                Call(mb, message, b);
            }
            foreach (MonoBehaviour mb in b.gameObject.components.OfType<MonoBehaviour>().ToList())
            {
                Call(mb, message, a);
            }
        }

        /// <summary>Calls a script message (any visibility); an exception is logged and the frame goes on.</summary>
        internal static bool Call(MonoBehaviour mb, string message, params object[] args)
        {
            if (mb.destroyed)
            {
                return false;
            }
            Type type = mb.GetType();
            if (!methods.TryGetValue((type, message), out MethodInfo method))
            {
                for (Type t = type; t != null && method == null; t = t.BaseType)
                {
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == message && m.GetParameters().Length == args.Length);
                }
                methods[(type, message)] = method;
            }
            if (method == null)
            {
                return false;
            }
            try
            {
                object result = method.Invoke(mb, args);
                // Any message that returns an IEnumerator is started as a coroutine here, Update
                // included, while Unity does this for Start and the trigger and collision messages
                // but not for Update.
                if (result is IEnumerator routine && mb.gameObject.activeInHierarchy)
                {
                    mb.StartCoroutine(routine);
                }
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
            return true;
        }

        /// <summary>Awake, then OnEnable when enabled.</summary>
        internal static void Wake(MonoBehaviour mb)
        {
            if (!mb.awoken)
            {
                mb.awoken = true;
                Call(mb, "Awake");
            }
            if (mb.enabled && !mb.onEnabled && mb.gameObject.activeInHierarchy)
            {
                Enable(mb);
            }
        }

        internal static void Enable(MonoBehaviour mb)
        {
            mb.onEnabled = true;
            Call(mb, "OnEnable");
        }

        internal static void Disable(MonoBehaviour mb)
        {
            if (mb.onEnabled)
            {
                mb.onEnabled = false;
                Call(mb, "OnDisable");
            }
        }

        /// <summary>An object became active in the hierarchy: wakes its scripts and those of its active descendants.</summary>
        internal static void Activate(GameObject go)
        {
            if (building > 0)
            {
                return;
            }
            foreach (GameObject g in go.Walk(false).ToList())
            {
                foreach (MonoBehaviour mb in g.components.OfType<MonoBehaviour>().ToList())
                {
                    if (g.activeInHierarchy)
                    {
                        Wake(mb);
                    }
                }
            }
        }

        /// <summary>An object left the hierarchy's active part: OnDisable, and its scripts' coroutines stop.</summary>
        internal static void Deactivate(GameObject go)
        {
            foreach (GameObject g in go.Walk(true).ToList())
            {
                foreach (MonoBehaviour mb in g.components.OfType<MonoBehaviour>().ToList())
                {
                    Disable(mb);
                    mb.StopAllCoroutines();
                }
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed)
            {
                return;
            }
            if (obj is GameObject go)
            {
                foreach (GameObject g in go.Walk(true).Reverse().ToList())
                {
                    foreach (Component c in g.components.ToList())
                    {
                        DestroyComponent(c);
                    }
                    g.destroyed = true;
                }
                go.transform.SetParent(null, false);
                roots.Remove(go);
            }
            else if (obj is Component c)
            {
                DestroyComponent(c);
                c.gameObject.components.Remove(c);
            }
        }

        private static void DestroyComponent(Component c)
        {
            if (c is MonoBehaviour mb)
            {
                if (mb.gameObject.activeInHierarchy)
                {
                    Disable(mb);
                }
                mb.StopAllCoroutines();
                if (mb.awoken)
                {
                    Call(mb, "OnDestroy");
                }
                behaviours.Remove(mb);
            }
            if (c is Collider col)
            {
                colliders.Remove(col);
            }
            c.destroyed = true;
        }
    }
}
