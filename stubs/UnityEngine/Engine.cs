// Stand-in for the Unity engine API (UnityEngine): the frame loop, time, levels, input, the log and
// PlayerPrefs. Engine is the host's handle on the loop: it holds the scene and runs one frame at a time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameTime = 1f / 60;
        static readonly List<GameObject> scene = new List<GameObject>();
        internal static readonly List<(MonoBehaviour target, string method, float due)> invokes = new List<(MonoBehaviour, string, float)>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<(Object target, float due)> destroys = new List<(Object, float)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static float fixedTime;
        internal static int? pendingLevel;

        /// <summary>Builds each level's objects; Application.LoadLevel(n) runs levels[n].</summary>
        public static readonly Dictionary<int, Action> levels = new Dictionary<int, Action>();
        /// <summary>Receives every log line: what would be seen or heard, and the scripts' own logs.</summary>
        public static Action<string> Logged;
        public static bool QuitRequested { get; internal set; }

        internal static IEnumerable<GameObject> Scene => scene.ToArray();

        public static void Reset()
        {
            foreach (var g in scene) g.inScene = false;
            scene.Clear(); invokes.Clear(); coroutines.Clear(); destroys.Clear(); Physics.contacts.Clear();
            Time.time = fixedTime = 0;
            Time.timeScale = 1;
            AudioListener.volume = 1;
            Application.loadedLevel = 0;
            pendingLevel = null;
            QuitRequested = false;
            Input.Clear();
        }

        internal static void Add(GameObject g) { g.inScene = true; scene.Add(g); }

        /// <summary>Takes an object tree out of the scene so that it serves only as a prefab to copy.</summary>
        public static GameObject Prefab(GameObject g)
        {
            g.inScene = false;
            scene.Remove(g);
            foreach (Transform child in g.transform) Prefab(child.gameObject);
            return g;
        }

        internal static void Log(string line) => Logged?.Invoke(line);

        internal static IEnumerable<FieldInfo> SerializedFields(Type type) =>
            type.GetFields(BindingFlags.Instance | BindingFlags.Public).Where(f => !f.IsInitOnly);

        // Calls a script's method by name, with the value if it takes one; an exception is logged, not thrown.
        internal static bool Call(MonoBehaviour b, string name, object value = null)
        {
            var type = b.GetType();
            if (!methods.TryGetValue((type, name), out var m))
                methods[(type, name)] = m = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
            if (m == null) return false;
            try { m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { value }); }
            catch (TargetInvocationException e) { Log($"{e.InnerException.GetType().Name}: {e.InnerException.Message} ({type.Name}.{name})"); }
            return true;
        }

        static IEnumerable<MonoBehaviour> Running() =>
            Scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>().ToArray())
                .Where(b => b.enabled && !b.destroyed);

        static void Each(string method)
        {
            foreach (var b in Running()) if (b.started && b) Call(b, method);
        }

        /// <summary>Runs one frame: Start, FixedUpdate with physics, Update, invokes, coroutines, animation, LateUpdate, destroys and level loads.</summary>
        public static void Frame()
        {
            Time.deltaTime = FrameTime * Time.timeScale;
            Time.time += Time.deltaTime;
            foreach (var b in Running())
                if (!b.started && b) { b.started = true; Call(b, "Start"); }
            while (fixedTime + Time.fixedDeltaTime <= Time.time)
            {
                fixedTime += Time.fixedDeltaTime;
                Each("FixedUpdate");
                Physics.Step(Time.fixedDeltaTime);
            }
            Each("Update");
            foreach (var due in invokes.Where(i => i.due <= Time.time).OrderBy(i => i.due).ToArray())
            {
                invokes.Remove(due);
                if (due.target && !Call(due.target, due.method)) Log($"Trying to Invoke method: {due.method} couldn't be called.");
            }
            foreach (var co in coroutines.ToArray())
                if (co.Due) Resume(co);
            foreach (var a in Scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Animation>().ToArray()))
                a.Advance(Time.deltaTime);
            Each("LateUpdate");
            foreach (var d in destroys.Where(d => d.due <= Time.time).ToArray())
            {
                destroys.Remove(d);
                DestroyNow(d.target);
            }
            if (pendingLevel is int level) LoadNow(level);
            Input.Advance();
        }

        internal static void Resume(Coroutine co)
        {
            if (!co.owner || !co.owner.gameObject.activeInHierarchy || !co.routine.MoveNext())
            {
                co.done = true;
                coroutines.Remove(co);
                return;
            }
            co.wait = co.routine.Current;
            co.until = Time.time + (co.wait is WaitForSeconds w ? w.seconds : 0);
        }

        internal static void DestroyLater(Object target, float delay) => destroys.Add((target, Time.time + delay));

        static void DestroyNow(Object target)
        {
            if (!target) return;
            if (target is GameObject g)
            {
                foreach (Transform child in g.transform) DestroyNow(child.gameObject);
                // Scripts receive only OnDisable here; Unity also sends OnDestroy before removing
                // them.
                if (g.activeInHierarchy)
                    foreach (var b in g.components.OfType<MonoBehaviour>().Where(b => b.enabled)) Call(b, "OnDisable");
                foreach (var c in g.components) c.destroyed = true;
                g.transform.SetParentLocal(null);
                g.inScene = false;
                scene.Remove(g);
            }
            else ((Component)target).gameObject.components.Remove((Component)target);
            target.destroyed = true;
        }

        static void LoadNow(int level)
        {
            pendingLevel = null;
            foreach (var g in Scene.Where(g => g.transform.parent == null && !g.keep)) DestroyNow(g);
            Application.loadedLevel = level;
            levels[level]();
            Log($"level loaded: {level}");
        }
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal object wait;
        internal float until;
        internal bool done;
        internal bool Due => wait is Coroutine inner ? inner.done : Time.time >= until;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Time
    {
        /// <summary>
        /// In this stub deltaTime is always FrameTime times timeScale, while Unity measures the
        /// real time between frames.
        /// </summary>
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float fixedDeltaTime = 0.02f;
        public static float timeScale = 1;
    }

    public static class Application
    {
        public static int loadedLevel { get; internal set; }
        public static void LoadLevel(int index) => Engine.pendingLevel = index;
        /// <summary>
        /// This stub only logs the address; Unity passes it to the system to open.
        /// </summary>
        public static void OpenURL(string url) => Engine.Log($"url opened: {url}");

        /// <summary>
        /// Sets QuitRequested and logs, which ends the host's command loop; a built Unity player
        /// shuts the application down.
        /// </summary>
        public static void Quit()
        {
            Engine.QuitRequested = true;
            Engine.Log("quit");
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 800 by 480 and writable here; Unity's width and height are read-only and follow
        /// the real window.
        /// </summary>
        public static int width = 800, height = 480;
    }

    public static class Debug
    {
        public static void Log(object message) => Engine.Log(message?.ToString());
    }

    /// <summary>
    /// Only these nine keys exist here, so the host rejects any other key name; Unity's KeyCode has
    /// far more.
    /// </summary>
    public enum KeyCode { None, Space, C, LeftArrow, RightArrow, UpArrow, DownArrow, Escape, Return }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position, deltaPosition;
        public float deltaTime;
        public TouchPhase phase;
    }

    /// <summary>Keys and touches as the host sets them for the next frame.</summary>
    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        /// <summary>
        /// Settable here and emptied after every frame; in Unity touches is read-only and lists the
        /// fingers the device reports.
        /// </summary>
        public static Touch[] touches { get; set; } = new Touch[0];

        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => up.Contains(key);

        public static void Press(KeyCode key) { if (held.Add(key)) down.Add(key); }
        public static void Release(KeyCode key) { if (held.Remove(key)) up.Add(key); }

        internal static void Advance()
        {
            down.Clear();
            up.Clear();
            touches = new Touch[0];
        }

        internal static void Clear() { held.Clear(); Advance(); }
    }

    /// <summary>Preferences kept in a text file, one "key=value" a line.</summary>
    public static class PlayerPrefs
    {
        static string file;
        static Dictionary<string, string> values;

        public static string path
        {
            get => file;
            set { file = value; values = null; }
        }

        static Dictionary<string, string> Values => values ??= File.Exists(file)
            ? File.ReadAllLines(file).Select(l => l.Split('=', 2)).Where(p => p.Length == 2).ToDictionary(p => p[0], p => p[1])
            : new Dictionary<string, string>();

        static string Get(string key) => Values.TryGetValue(key, out var v) ? v : null;

        /// <summary>
        /// Every set rewrites the whole file; Unity keeps changes in memory until PlayerPrefs.Save
        /// or a normal quit.
        /// </summary>
        static void Set(string key, string value)
        {
            Values[key] = value;
            File.WriteAllLines(file, Values.Select(p => p.Key + "=" + p.Value));
        }

        public static int GetInt(string key, int defaultValue) => int.TryParse(Get(key), NumberStyles.Integer, CultureInfo.InvariantCulture, out var v) ? v : defaultValue;
        public static void SetInt(string key, int value) => Set(key, value.ToString(CultureInfo.InvariantCulture));
        public static float GetFloat(string key, float defaultValue) => float.TryParse(Get(key), NumberStyles.Float, CultureInfo.InvariantCulture, out var v) ? v : defaultValue;
        public static void SetFloat(string key, float value) => Set(key, value.ToString(CultureInfo.InvariantCulture));
    }
}
