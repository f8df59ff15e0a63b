// Stand-in for the Unity engine: the frame loop, trigger physics, time, input, saved prefs and scene loading.
// The host calls Engine.Step to run a frame and fills SceneManager.builders, Input.axes and Input.keysDown.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        internal static List<Object> destroyQueue = new List<Object>();
        internal static int frame;
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        public static List<GameObject> Live() => objects.Where(g => g.activeInHierarchy).ToList();
        public static IEnumerable<T> Components<T>() => Live().SelectMany(g => g.components).OfType<T>();

        /// <summary>
        /// Awake runs in the first Step after an object is made, whereas Unity calls it as soon as
        /// an active object is created or a component is added.
        /// </summary>
        public static void Step(float seconds)
        {
            frame++;
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            // The conditions mark each behaviour as they go, so Awake and Start run once.
            Call("Awake", b => !b.awoken && (b.awoken = true));
            Call("Start", b => b.enabled && !b.started && (b.started = true));
            if (Time.deltaTime > 0) Physics();
            Call("Update", b => b.enabled && b.started);
            foreach (Coroutine c in coroutines.ToList())
            {
                if (c.owner == null || !c.owner.gameObject.activeInHierarchy) coroutines.Remove(c);
                else if (coroutines.Contains(c) && c.Due) c.Resume();
                if (c.done) coroutines.Remove(c);
            }
            Call("LateUpdate", b => b.enabled && b.started);
            foreach (Object o in destroyQueue)
            {
                if (o is GameObject g) Kill(g);
                else if (o is Component c && c.gameObject.components.Remove(c)) c.destroyed = true;
            }
            destroyQueue.Clear();
            SceneManagement.SceneManager.LoadPending();
            Input.keysDown.Clear();
        }

        static void Call(string message, Func<MonoBehaviour, bool> due)
        {
            foreach (MonoBehaviour b in Components<MonoBehaviour>().ToList())
                if (b.gameObject.activeInHierarchy && due(b)) Send(b, message);
        }

        internal static void Send(MonoBehaviour b, string message, params object[] args) =>
            b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(b, args);

        internal static void Kill(GameObject g)
        {
            foreach (GameObject child in g.Children()) Kill(child);
            g.destroyed = g.transform.destroyed = true;
            g.components.ForEach(c => c.destroyed = true);
            objects.Remove(g);
        }

        static void Physics()
        {
            foreach (Rigidbody2D body in Components<Rigidbody2D>())
                body.transform.position += (Vector3)body.velocity * Time.deltaTime;
            // Any two enabled colliders on different objects within their summed radii get trigger
            // messages here. Neither has to be a trigger or carry a Rigidbody2D, unlike in Unity.
            List<Collider2D> colliders = Components<Collider2D>().Where(c => c.enabled).ToList();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    if (a.gameObject != b.gameObject && (a.transform.position - b.transform.position).magnitude < a.radius + b.radius)
                        now.Add((a, b));
                }
            foreach ((Collider2D a, Collider2D b) in now)
                Touch(a, b, touching.Contains((a, b)) ? "OnTriggerStay2D" : "OnTriggerEnter2D");
            foreach ((Collider2D a, Collider2D b) in touching.Where(pair => !now.Contains(pair)))
                Touch(a, b, "OnTriggerExit2D");
            touching = now;
        }

        static void Touch(Collider2D a, Collider2D b, string message)
        {
            foreach ((GameObject self, Collider2D other) in new[] { (a.gameObject, b), (b.gameObject, a) })
                if (self != null && self.activeInHierarchy)
                    foreach (MonoBehaviour behaviour in self.components.OfType<MonoBehaviour>().ToList())
                        Send(behaviour, message, other);
        }
    }

    public static class Time
    {
        public static float deltaTime;
        public static float timeScale = 1;
        internal static double time;
    }

    public enum KeyCode { Space, Alpha1, Alpha2 }

    // Axes are held until changed; a key is down during the next frame only.
    public static class Input
    {
        public static Dictionary<string, float> axes = new Dictionary<string, float>();
        public static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        /// <summary>
        /// An axis that was never set reads as 0 here, whereas Unity throws for an axis name that
        /// is not set up in its input settings.
        /// </summary>
        public static float GetAxisRaw(string axisName) => axes.GetValueOrDefault(axisName);
        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
    }

    // Int values in memory; Save writes them to a file in the working directory that the next run reads back.
    public static class PlayerPrefs
    {
        const string FileName = "PlayerPrefs.txt";
        /// <summary>
        /// Prefs hold ints only and go to a plain text file, not to Unity's per-platform store.
        /// </summary>
        static Dictionary<string, int> values = File.Exists(FileName)
            ? File.ReadAllLines(FileName).Select(line => line.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
            : new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue) => values.GetValueOrDefault(key, defaultValue);
        public static void SetInt(string key, int value) => values[key] = value;
        public static void Save() => File.WriteAllLines(FileName, values.Select(p => p.Key + "=" + p.Value));
        public static void DeleteAll() => values.Clear();
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        public static bool quitRequested;

        public static void Quit()
        {
            PlayerPrefs.Save();
            quitRequested = true;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        public static Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static string active, pending;

        public static void LoadScene(string sceneName) => pending = sceneName;
        public static Scene GetActiveScene() => new Scene { name = active };

        // At the end of the frame every object not kept by DontDestroyOnLoad goes, then the scene's builder runs.
        internal static void LoadPending()
        {
            if (pending == null) return;
            foreach (GameObject g in Engine.objects.Where(g => g.transform.parent == null && !g.kept).ToList()) Engine.Kill(g);
            active = pending;
            pending = null;
            builders[active]();
        }
    }
}
