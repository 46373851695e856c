// Stand-in for the game engine: the members the scripts and the example call, and a frame loop (Engine).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    /// <summary>
    /// Reads as false once null or destroyed.
    /// </summary>
    public class Object
    {
        internal bool destroyed;

        public static implicit operator bool(Object o) => o is not null && !o.destroyed;

        public static void Destroy(Object o)
        {
            // Destruction takes effect at once here and leaves child objects in place; Unity
            // delays it to the end of the frame and destroys the children too.
            o.destroyed = true;
            (o as GameObject)?.components.ForEach(c => Engine.Call(c, "OnDestroy"));
            Engine.Objects.Remove(o as GameObject);
        }

        /// <summary>
        /// Only a GameObject is accepted here; Unity also takes a component and keeps its object.
        /// </summary>
        public static void DontDestroyOnLoad(Object o) => ((GameObject)o).kept = true;
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component
    {
        internal bool started;
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new();

        public Transform parent { get; private set; }

        public void SetParent(Transform value)
        {
            parent = value;
            // Here the old parent keeps this child in its list; Unity moves the child.
            value?.children.Add(this);
        }

        public Transform GetChild(int index) => children[index];
    }

    public class GameObject : Object
    {
        public string name;
        public readonly Transform transform;
        internal readonly List<Component> components = new();
        internal bool activeSelf = true, kept;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            Engine.Objects.Add(this);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        string path => transform.parent == null ? name : transform.parent.gameObject.path + "/" + name;

        public void SetActive(bool value) => activeSelf = value;

        /// <summary>
        /// Unity calls Awake inside AddComponent on an active object; here Awake waits for
        /// Engine.Wake and comes just before Start.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>
        /// The first active object whose path ends with the name, as "UI/Timer/Text" does.
        /// </summary>
        public static GameObject Find(string name) =>
            Engine.Objects.FirstOrDefault(o => o.activeInHierarchy && ("/" + o.path).EndsWith("/" + name));
    }

    /// <summary>
    /// The engine's own part: the loaded objects, the scenes by index, and the frames.
    /// </summary>
    public static class Engine
    {
        public static readonly List<GameObject> Objects = new();
        public static readonly Dictionary<int, Action> Scenes = new();
        public static bool HasQuit;
        internal static bool escapeDown;
        internal static int sceneToLoad = -1;

        /// <summary>
        /// The scripts on live, active objects, each judged when reached.
        /// </summary>
        public static IEnumerable<MonoBehaviour> Scripts() =>
            Objects.ToList().Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>().ToList());

        internal static void Call(Component script, string method) =>
            script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(script, null);

        /// <summary>
        /// Gives Awake and Start to each active script that has not had them.
        /// </summary>
        static void Wake()
        {
            while (Scripts().FirstOrDefault(s => !s.started) is MonoBehaviour script)
            {
                script.started = true;
                Call(script, "Awake");
                Call(script, "Start");
            }
        }

        /// <summary>
        /// Awake and Start where due, every Update, then the scene load asked for.
        /// </summary>
        public static void Frame(float seconds, bool escape = false)
        {
            Time.deltaTime = seconds * Time.timeScale;
            escapeDown = escape;
            Wake();
            foreach (MonoBehaviour script in Scripts().Where(s => s.started))
            {
                Call(script, "Update");
            }
            escapeDown = false;
            if (sceneToLoad >= 0)
            {
                Load(sceneToLoad);
            }
        }

        /// <summary>
        /// Destroys all that DontDestroyOnLoad does not keep, then builds the scene.
        /// </summary>
        public static void Load(int index)
        {
            sceneToLoad = -1;
            Objects.Where(o => !o.kept).ToList().ForEach(Object.Destroy);
            Scenes[index]();
            Wake();
        }
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new();

        /// <summary>
        /// Values live only in memory here; Unity saves them between runs.
        /// </summary>
        public static int GetInt(string key) => values.GetValueOrDefault(key) is int value ? value : 0;
        public static string GetString(string key) => values.GetValueOrDefault(key) as string ?? "";
        public static void SetInt(string key, int value) => values[key] = value;
        public static void SetString(string key, string value) => values[key] = value;
        public static void DeleteAll() => values.Clear();
    }

    public static class Random
    {
        static System.Random random = new();

        public static int Range(int min, int max) => random.Next(min, max);
        public static void InitState(int seed) => random = new(seed);
    }

    public record struct Color(float r, float g, float b);

    public static class Time
    {
        public static float timeScale = 1f;
        public static float deltaTime { get; internal set; }
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        /// <summary>
        /// The key argument is ignored: any key reads the Escape flag that Frame sets.
        /// </summary>
        public static bool GetKeyDown(KeyCode key) => Engine.escapeDown;
    }

    public static class Resources
    {
        public static void UnloadUnusedAssets() { }
    }

    public static class Application
    {
        public static void OpenURL(string url) => Console.WriteLine("Opens " + url);

        public static void Quit()
        {
            Console.WriteLine("Quits");
            Engine.HasQuit = true;
        }
    }

    public class Animation : Component
    {
        /// <summary>
        /// Plays nothing here; Unity plays the default clip.
        /// </summary>
        public void Play() { }
    }

    public class AudioSource : Component
    {
        public void Play() => Console.WriteLine("Sound: " + gameObject.name);
    }

    public class WaitForSeconds
    {
        public WaitForSeconds(float seconds) { }
    }

    /// <summary>
    /// Hands each call to the active platform; before one is activated nobody is signed in.
    /// </summary>
    public static class Social
    {
        public static ISocialPlatform Active;

        public static ILocalUser localUser => Active?.localUser ?? new Nobody();

        public static void ReportScore(long score, string board, Action<bool> callback) => Active?.ReportScore(score, board, callback);

        public static void ShowLeaderboardUI() => Active?.ShowLeaderboardUI();

        class Nobody : ILocalUser
        {
            public bool authenticated => false;
            public void Authenticate(Action<bool> callback) => callback(false);
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : Component
    {
        public Color color;
    }

    public class Text : Component
    {
        public string text = "";
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex) => Engine.sceneToLoad = sceneBuildIndex;
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        bool authenticated { get; }
        void Authenticate(Action<bool> callback);
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void ReportScore(long score, string board, Action<bool> callback);
        void ShowLeaderboardUI();
    }
}
