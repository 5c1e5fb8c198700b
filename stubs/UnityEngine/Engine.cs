// Stand-in for the Unity engine: a plain replacement, not Unity itself, with only the members that
// the game's scripts and the start call. PlayerLoop runs the behaviours as Unity does, frame by frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Component
    {
        public GameObject gameObject;

        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        public Transform parent;

        public void SetParent(Transform newParent) => parent = newParent;
    }

    public class GameObject
    {
        public string name;
        public readonly Transform transform;
        public bool activeSelf = true;
        readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
        }

        // Hidden when it or any parent is inactive.
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component, new()
        {
            // No Awake or OnEnable is called here, unlike Unity, which calls Awake as soon as
            // AddComponent runs; this loop only ever looks up Start and Update.
            var component = new T { gameObject = this };
            components.Add(component);
            if (component is MonoBehaviour behaviour) PlayerLoop.Add(behaviour);
            return component;
        }

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();
    }

    public class MonoBehaviour : Component
    {
        public void StartCoroutine(IEnumerator routine) => PlayerLoop.Step(routine);

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            PlayerLoop.Repeat(() => method.Invoke(this, null), time, repeatRate);
        }
    }

    public class WaitForSeconds
    {
        public readonly float Seconds;

        public WaitForSeconds(float seconds) => Seconds = seconds;
    }

    // Unity's player loop, in frames of a fixed step counted as whole frames, so game time never drifts.
    public static class PlayerLoop
    {
        const int FramesPerSecond = 50;
        static long frameCount;

        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<MonoBehaviour> notStarted = new List<MonoBehaviour>();
        static readonly List<(long due, Action run)> timers = new List<(long, Action)>();

        public static void Reset()
        {
            behaviours.Clear();
            notStarted.Clear();
            timers.Clear();
            frameCount = 0;
        }

        internal static void Add(MonoBehaviour behaviour)
        {
            behaviours.Add(behaviour);
            notStarted.Add(behaviour);
        }

        // One frame: Start for new behaviours, then every Update, then the coroutines and invokes that are due.
        public static void Frame()
        {
            var starting = notStarted.ToList();
            notStarted.Clear();
            // Start and Update are called on every registered behaviour even when its GameObject
            // is inactive. Unity skips both for inactive objects.
            foreach (var behaviour in starting) Call(behaviour, "Start");
            foreach (var behaviour in behaviours.ToList()) Call(behaviour, "Update");
            var due = timers.Where(t => t.due <= frameCount).ToList();
            timers.RemoveAll(t => t.due <= frameCount);
            foreach (var timer in due) timer.run();
            frameCount++;
        }

        public static void Run(double seconds)
        {
            for (long i = Frames(seconds); i > 0; i--) Frame();
        }

        internal static void Step(IEnumerator routine)
        {
            if (!routine.MoveNext()) return;
            long wait = routine.Current is WaitForSeconds w ? Math.Max(1, Frames(w.Seconds)) : 1;
            timers.Add((frameCount + wait, () => Step(routine)));
        }

        internal static void Repeat(Action run, float time, float repeatRate)
        {
            timers.Add((frameCount + Frames(time), () =>
            {
                run();
                Repeat(run, repeatRate, repeatRate);
            }));
        }

        static long Frames(double seconds) => (long)Math.Round(seconds * FramesPerSecond);

        static void Call(MonoBehaviour behaviour, string name) =>
            behaviour.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)
                ?.Invoke(behaviour, null);
    }

    // Kept in memory and written to a file by Save, as Unity does when the game quits.
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        static string path;

        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0f) => values.TryGetValue(key, out var v) && v is float f ? f : defaultValue;
        public static void SetInt(string key, int value) => values[key] = value;
        public static void SetFloat(string key, float value) => values[key] = value;

        // Stand-in only: where Save writes, and what was saved there before.
        public static void Load(string file)
        {
            path = file;
            values.Clear();
            if (!File.Exists(file)) return;
            foreach (var line in File.ReadAllLines(file))
            {
                var parts = line.Split('\t');
                var number = parts[2];
                values[parts[0]] = parts[1] == "int"
                    ? (object)int.Parse(number, CultureInfo.InvariantCulture)
                    : float.Parse(number, CultureInfo.InvariantCulture);
            }
        }

        public static void Save() => File.WriteAllLines(path, values.Select(pair =>
            pair.Key + "\t" + (pair.Value is int ? "int" : "float") + "\t" + Convert.ToString(pair.Value, CultureInfo.InvariantCulture)));
    }

    public static class Mathf
    {
        public static float Round(float f) => (float)Math.Round(f);
        public static float Pow(float f, float p) => (float)Math.Pow(f, p);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    // No art: a blank placeholder with a name.
    public class Sprite
    {
        public string name;
    }

    // Plays nothing; counts each Play so that a pop can be seen.
    public class ParticleSystem : Component
    {
        public int Plays;

        public void Play() => Plays++;
    }

    public class AudioSource : Component
    {
        public int Plays;

        public void Play() => Plays++;
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) => listeners.Add(call);

        public void Invoke()
        {
            foreach (var call in listeners.ToList()) call();
        }
    }
}
