// Stand-in for the Unity engine (not Unity itself): the frame loop, lifecycle, coroutines,
// scene loads and the small static services that the game's scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>The host's part: advances the game in fixed frames, as Unity's player loop does.</summary>
    public static class Engine
    {
        public const float frameTime = 0.02f;
        public static bool quit;
        public static event Action onFrame;
        internal static bool building;
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<AsyncOperation> loads = new List<AsyncOperation>();

        public static List<GameObject> Roots { get { return GameObject.all.Where(g => g.transform.parent is null).ToList(); } }

        public static void Advance(float seconds)
        {
            // Time moves in fixed 0.02 s frames here, so 0.1 s gives 5 frames; Unity's frame times
            // vary.
            for (int i = 0; i < Math.Round(seconds / frameTime) && !quit; i++)
            {
                Time.unscaledDeltaTime = frameTime;
                Time.deltaTime = frameTime * Time.timeScale;
                List<MonoBehaviour> live = GameObject.all.ToList().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
                foreach (MonoBehaviour b in live.Where(b => b.enabledState && !b.started))
                {
                    b.started = true;
                    b.Call("Start");
                }
                foreach (MonoBehaviour b in live) if (b.enabledState) b.Call("Update");
                // A coroutine started during this frame's Start or Update is already on the list,
                // so it is stepped again here in the same frame. A plain yield null therefore
                // resumes within that frame, whereas Unity waits for the next one.
                foreach (Coroutine c in coroutines.ToList()) if (!c.done && c.ready()) c.Step();
                coroutines.RemoveAll(c => c.done);
                onFrame?.Invoke();
                foreach (AsyncOperation op in loads.ToList())
                {
                    op.elapsed += frameTime;
                    if (op.progress >= 0.9f && op.allowSceneActivation) op.Finish();
                }
            }
        }

        /// <summary>Empties the scene, as between two tests.</summary>
        public static void Clear()
        {
            Roots.ForEach(Object.Destroy);
            coroutines.Clear();
            loads.Clear();
            quit = false;
            Time.timeScale = 1f;
        }

        // Awake then OnEnable when a behaviour first becomes active in the hierarchy, OnEnable or
        // OnDisable whenever that changes; a deactivated behaviour's coroutines stop.
        internal static void Sync(GameObject go)
        {
            if (building) return;
            foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList())
            {
                bool on = go.activeInHierarchy && !b.destroyed;
                if (b.enabledState == on) continue;
                b.enabledState = on;
                if (on)
                {
                    if (!b.awoken)
                    {
                        b.awoken = true;
                        b.Call("Awake");
                    }
                    b.Call("OnEnable");
                }
                else
                {
                    b.Call("OnDisable");
                    StopCoroutines(b, null);
                }
            }
            foreach (Transform child in go.transform.children.ToList()) Sync(child.gameObject);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            var c = new Coroutine { owner = owner, routine = routine, name = name };
            coroutines.Add(c);
            c.Step();
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour owner, string name)
        {
            foreach (Coroutine c in coroutines)
                if (ReferenceEquals(c.owner, owner) && (name == null || c.name == name)) c.done = true;
        }
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string name;
        internal bool done;
        internal Func<bool> ready;

        internal void Step()
        {
            if (!routine.MoveNext()) done = true;
            if (done) return;
            object wait = routine.Current;
            if (wait is WaitForSeconds w)
            {
                float left = w.seconds;
                ready = () => (left -= Time.deltaTime) <= 0.0001f;
            }
            else if (wait is Coroutine other) ready = () => other.done;
            else if (wait is AsyncOperation op) ready = () => op.isDone;
            else ready = () => true;
        }
    }

    public class WaitForEndOfFrame { }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>A scene load: progress climbs to 0.9 as frames pass, then waits for allowSceneActivation.</summary>
    public class AsyncOperation
    {
        const float loadSeconds = 0.1f;
        internal float elapsed;
        internal string sceneName;
        public bool allowSceneActivation = true;
        public bool isDone { get; private set; }
        public float progress
        {
            get { return isDone ? 1f : Math.Min(0.9f, elapsed / loadSeconds * 0.9f); }
        }

        internal void Finish()
        {
            isDone = true;
            Engine.loads.Remove(this);
            Debug.Log("Scene '" + sceneName + "' loaded");
        }
    }

    public static class Time
    {
        public static float deltaTime, unscaledDeltaTime;
        public static float timeScale = 1f;
    }

    public static class Application
    {
        public static AsyncOperation LoadLevelAsync(string name) { return SceneManagement.SceneManager.LoadSceneAsync(name); }
        /// <summary>
        /// Only logs the address; Unity opens it in the browser.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("Open URL: " + url); }
        public static void Quit() { Engine.quit = true; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        public static int Range(int min, int max) { return random.Next(min, max); }
    }

    /// <summary>Missing art: every asset loads as a blank placeholder of that name.</summary>
    public static class Resources
    {
        /// <summary>
        /// A missing asset never gives null here; Unity's Resources.Load returns null when nothing
        /// is at the path.
        /// </summary>
        public static T Load<T>(string path) where T : Object, new() { return new T { name = path }; }
    }

    /// <summary>Kept per program, as Unity keeps them per product, in the user's data folder.</summary>
    public static class PlayerPrefs
    {
        static readonly string file = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) is string d && d != "" ? d : Path.GetTempPath(),
            "unity-standin", Assembly.GetEntryAssembly().GetName().Name + ".prefs");
        static Dictionary<string, int> values;

        static Dictionary<string, int> Values
        {
            get
            {
                if (values == null)
                    values = File.Exists(file) ? File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1])) : new Dictionary<string, int>();
                return values;
            }
        }

        public static int GetInt(string key, int defaultValue) { return Values.TryGetValue(key, out int v) ? v : defaultValue; }
        public static void SetInt(string key, int value)
        {
            Values[key] = value;
            // Writes to disk on every set; Unity keeps changes in memory until Save or quit.
            Save();
        }
        public static void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllLines(file, Values.Select(p => p.Key + "=" + p.Value));
        }
        public static void DeleteAll()
        {
            Values.Clear();
            Save();
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// No scene content is loaded or replaced here; the operation only counts frames and logs
        /// the scene name, unlike Unity, which swaps in the scene.
        /// </summary>
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            var op = new AsyncOperation { sceneName = sceneName };
            Engine.loads.Add(op);
            return op;
        }
    }
}
