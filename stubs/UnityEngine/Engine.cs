// Stand-in for the Unity engine: the frame loop, scene loading, messages and coroutines, and the
// static services (Application, Time, Screen, PlayerPrefs, Resources, Debug, Random, Mathf).
// Engine is this stand-in's own control surface: the program that plays the engine's part tells it
// how to build scene N, feeds it input and runs frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly Dictionary<int, (string name, Action build)> scenes = new Dictionary<int, (string, Action)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static readonly List<Action> pendingInput = new List<Action>();
        static List<Component> building;
        static int pendingLevel = -1, frameCount;

        /// <summary>The GUI buttons and labels drawn in the last frame.</summary>
        public static readonly List<string> Drawn = new List<string>();

        /// <summary>The clips that audio sources started, for whoever reads and clears the list.</summary>
        public static readonly List<string> Played = new List<string>();

        public static void AddScene(int index, string name, Action build) => scenes[index] = (name, build);

        /// <summary>Takes an object and its children out of the scene: a prefab that Instantiate clones.</summary>
        public static GameObject Prefab(GameObject go)
        {
            foreach (Transform t in go.transform.GetComponentsInChildren<Transform>(true))
            {
                t.gameObject.asset = true;
                objects.Remove(t.gameObject);
            }
            return go;
        }

        /// <summary>Forgets every object, coroutine, saved pref, input and the clock.</summary>
        public static void Reset()
        {
            objects.Clear(); destroyQueue.Clear(); coroutines.Clear(); pendingInput.Clear(); Drawn.Clear(); Played.Clear();
            PlayerPrefs.values.Clear();
            Input.Clear();
            pendingLevel = -1; frameCount = 0;
            Time.time = Time.deltaTime = Time.realtimeSinceStartup = 0; Time.timeScale = 1;
            Screen.SetResolution(1920, 1080, true);
            Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        }

        /// <summary>A mouse click: pressed in the next frame, released in the frame after.</summary>
        public static void Click(float x, float y) => pendingInput.Add(() => { Input.Press(x, y, false); pendingInput.Add(Input.Release); });
        /// <summary>Puts a finger down, or moves the finger that is down; it stays down until lifted.</summary>
        public static void Touch(float x, float y) => pendingInput.Add(() => Input.Press(x, y, true));
        public static void Lift() => pendingInput.Add(Input.Release);
        public static void Press(KeyCode key) => pendingInput.Add(() => Input.held.Add(key));
        public static void Release(KeyCode key) => pendingInput.Add(() => { Input.held.Remove(key); Input.up.Add(key); });

        public static void Frame(float seconds)
        {
            frameCount++;
            if (pendingLevel >= 0) Load();
            Time.realtimeSinceStartup += seconds;
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            Action[] input = pendingInput.ToArray();
            pendingInput.Clear();
            foreach (Action a in input) a();
            Input.FingerMessages();

            foreach (Behaviour b in Behaviours().Where(b => !b.started))
            {
                b.started = true;
                Call(b, "Start");
            }
            // FixedUpdate runs exactly once per frame here, with the frame's scaled time step,
            // unlike Unity, which runs it zero or more times per frame on a fixed time step.
            foreach (Behaviour b in Behaviours()) Call(b, "FixedUpdate");
            Physics.Step(Time.deltaTime);
            if (Input.GetMouseButtonDown(0) && Camera.main && Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out RaycastHit hit))
                hit.collider.gameObject.SendMessage("OnMouseDown");
            foreach (Behaviour b in Behaviours()) Call(b, "Update");
            Resume(false);
            // LateUpdate is never sent here, unlike Unity, which calls it after Update and the
            // coroutines resumed after it.
            Drawn.Clear();
            // OnGUI is called once per script per frame here, unlike Unity, which calls it once
            // for each GUI event, layout and repaint included.
            foreach (Behaviour b in Behaviours())
            {
                GUI.Begin(b);
                Call(b, "OnGUI");
            }
            GUI.End();
            Resume(true);
            DestroyQueued();
            Input.EndFrame();
        }

        internal static void LoadLevel(int index) => pendingLevel = index;

        static void Load()
        {
            int index = pendingLevel;
            pendingLevel = -1;
            foreach (GameObject go in objects.ToArray())
                if (!go.transform.root.gameObject.keep) Gone(go);
            Application.loadedLevel = index;
            Application.loadedLevelName = scenes[index].name;
            building = new List<Component>();
            scenes[index].build();
            List<Component> built = building;
            building = null;
            foreach (Component c in built.Where(c => !c.gameObject.asset)) Awaken(c);
        }

        internal static IEnumerable<GameObject> Active() => objects.Where(g => g.activeInHierarchy).ToArray();

        static IEnumerable<Behaviour> Behaviours() =>
            Active().SelectMany(g => g.components.ToArray()).OfType<Behaviour>().Where(b => b.enabled && b.awake && !b.destroyed && b.gameObject.activeInHierarchy);

        internal static void Awaken(Component c)
        {
            if (building != null) { building.Add(c); return; }
            if (!c.gameObject.activeInHierarchy) return;
            if (!c.awake)
            {
                c.awake = true;
                Call(c, "Awake");
            }
            if (c is Behaviour b && b.enabled && !c.destroyed) Call(c, "OnEnable");
        }

        internal static void Register(GameObject root)
        {
            foreach (Component c in root.transform.GetComponentsInChildren<Component>(true)) Awaken(c);
        }

        internal static IEnumerable<FieldInfo> Fields(Type type)
        {
            for (; type != typeof(Component) && type != null; type = type.BaseType)
                foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    yield return f;
        }

        /// <summary>Calls a script's message method (public or not, no or one argument), as the engine does.</summary>
        internal static object Call(Component c, string name, object arg = null)
        {
            Type type = c.GetType();
            if (!methods.TryGetValue((type, name), out MethodInfo m))
            {
                for (Type t = type; m == null && t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
                methods[(type, name)] = m;
            }
            if (m == null || !(c is MonoBehaviour)) return null;
            object result;
            try { result = m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { arg }); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); return null; }
            return result is IEnumerator routine ? Start((MonoBehaviour)c, routine) : result;
        }

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(co);
            Step(co);
            return co;
        }

        static void Step(Coroutine co)
        {
            bool more;
            try { more = co.routine.MoveNext(); }
            catch (Exception e) { Debug.LogException(e); more = false; }
            if (!more) { co.done = true; return; }
            object y = co.routine.Current;
            co.waitFor = y is WaitForSeconds w ? (object)(Time.time + w.seconds) : y;
            co.frame = frameCount;
        }

        static void Resume(bool endOfFrame)
        {
            foreach (Coroutine co in coroutines.ToArray())
                if (!co.done && (!co.owner || !co.owner.gameObject.activeInHierarchy)) co.done = true;
            Coroutine[] ready = coroutines.Where(co => !co.done && (endOfFrame ? co.waitFor is WaitForEndOfFrame : co.frame < frameCount && co.waitFor switch
            {
                WaitForEndOfFrame _ => false,
                float at => Time.time >= at,
                _ => true,
            })).ToArray();
            foreach (Coroutine co in ready) Step(co);
            coroutines.RemoveAll(co => co.done);
        }

        internal static void StopCoroutines(Component owner)
        {
            foreach (Coroutine co in coroutines.Where(co => co.owner == owner)) co.done = true;
        }

        static void DestroyQueued()
        {
            Object[] queued = destroyQueue.ToArray();
            destroyQueue.Clear();
            foreach (Object obj in queued)
                if (obj is GameObject go) Gone(go);
                else if (obj is Component c && !c.destroyed)
                {
                    c.destroyed = true;
                    c.gameObject.components.Remove(c);
                    StopCoroutines(c);
                }
        }

        static void Gone(GameObject go)
        {
            go.transform.parent?.children.Remove(go.transform);
            foreach (Transform t in go.transform.GetComponentsInChildren<Transform>(true))
            {
                t.gameObject.destroyed = true;
                objects.Remove(t.gameObject);
                foreach (Component c in t.gameObject.components)
                {
                    c.destroyed = true;
                    StopCoroutines(c);
                }
            }
        }
    }

    public static class Application
    {
        public static int loadedLevel { get; internal set; }
        public static string loadedLevelName { get; internal set; } = "";
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static void LoadLevel(int index) => Engine.LoadLevel(index);
        /// <summary>
        /// The load is queued exactly as LoadLevel does and nothing is returned, unlike Unity,
        /// which returns an AsyncOperation to poll.
        /// </summary>
        public static void LoadLevelAsync(int index) => Engine.LoadLevel(index);
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float realtimeSinceStartup { get; internal set; }
        public static float timeScale { get; set; } = 1;
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1920;
        public static int height { get; private set; } = 1080;
        /// <summary>
        /// The fullscreen argument is ignored here.
        /// </summary>
        public static void SetResolution(int width, int height, bool fullscreen) { Screen.width = width; Screen.height = height; }
        public static int sleepTimeout { get; set; }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Prefs hold only ints, kept in memory and cleared by Engine.Reset, unlike Unity, which
        /// saves them between runs.
        /// </summary>
        internal static readonly Dictionary<string, int> values = new Dictionary<string, int>();
        public static int GetInt(string key) => values.TryGetValue(key, out int v) ? v : 0;
        public static void SetInt(string key, int value) => values[key] = value;
    }

    public static class Resources
    {
        /// <summary>Loads from the Resources folder beside the program: a texture for an image file.</summary>
        public static Object Load(string path, Type systemTypeInstance)
        {
            string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
            bool found = Directory.Exists(dir) && Directory.GetFiles(dir, Path.GetFileName(path) + ".*").Any();
            // Only texture types can be found, and a found image gives a blank 1 by 1 texture
            // named after the file rather than its pixels; any other type gives null.
            return found && typeof(Texture).IsAssignableFrom(systemTypeInstance) ? new Texture2D(1, 1) { name = Path.GetFileName(path) } : null;
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
        public static void LogException(Exception exception) => Console.WriteLine("Exception: " + exception);
    }

    public static class Random
    {
        static System.Random rng = new System.Random();
        public static int seed { set => rng = new System.Random(value); }
        /// <summary>
        /// NextDouble never returns 1, unlike Unity, whose value can be 1.
        /// </summary>
        public static float value => (float)rng.NextDouble();
        public static int Range(int min, int max) => max <= min ? min : rng.Next(min, max);
        public static float Range(float min, float max) => min + (float)rng.NextDouble() * (max - min);
    }

    public static class Mathf
    {
        public static float Round(float f) => MathF.Round(f, MidpointRounding.ToEven);
        public static float Floor(float f) => MathF.Floor(f);
        public static float PingPong(float t, float length)
        {
            // For a negative t the remainder stays negative here, unlike Unity, which first wraps
            // t into 0 to 2 times length.
            float m = t % (2 * length);
            return length - MathF.Abs(m - length);
        }
    }

    public enum RuntimePlatform
    {
        OSXEditor, OSXPlayer, LinuxPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android, WP8Player, WSAPlayerX86, WSAPlayerX64, WSAPlayerARM
    }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
}
