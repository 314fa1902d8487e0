// Stand-in for the Unity engine (UnityEngine and UnityEngine.UI): a plain scene of objects and
// behaviours that the host runs a frame at a time, with no physics and no rendering. What a player
// would see goes to standard output, a line each; Debug.Log goes to standard error.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        bool destroyed;

        public static implicit operator bool(Object obj) => obj != null && !obj.destroyed;

        // Only components are destroyed here: the component leaves its object.
        public static void Destroy(Object obj)
        {
            // Destruction is immediate and applies only to components, so a GameObject passed here
            // fails the cast. Unity destroys either kind later in the frame.
            Component component = (Component)obj;
            component.destroyed = true;
            component.gameObject.components.Remove(component);
            Application.Show(component.name + " " + component.GetType().Name + " removed");
        }

        public static T FindObjectOfType<T>() where T : Component =>
            GameObject.scene.Where(obj => obj.activeSelf).Select(obj => obj.GetComponent<T>()).FirstOrDefault(found => found);
    }

    public class GameObject : Object
    {
        // The open scene: each new object joins it.
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        public string name;
        public string tag = "Untagged";
        public Transform transform;
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            scene.Add(this);
        }

        public void SetActive(bool value)
        {
            if (value != activeSelf) Application.Show(name + (value ? " shown" : " hidden"));
            activeSelf = value;
        }

        public static GameObject Find(string name) => scene.Find(obj => obj.activeSelf && obj.name == name);

        public T AddComponent<T>() where T : Component, new()
        {
            // Unlike Unity, this runs no Awake or OnEnable, so a new behaviour's first call is
            // Start in the next RunFrame.
            T component = new T { gameObject = this };
            components.Add(component);
            Application.Show(name + " " + typeof(T).Name + " added");
            return component;
        }

        public T GetComponent<T>() where T : Component => (T)components.Find(component => component is T);

        // Calls the method, private ones too, on each of the object's behaviours.
        public void SendMessage(string methodName, object value = null)
        {
            bool received = false;
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList())
                received |= behaviour.Call(methodName, value);
            if (!received) Debug.Log("SendMessage " + methodName + " has no receiver!");
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string name => gameObject.name;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }

        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation;
        // Objects have no parents here, so the local position is the position.
        public Vector3 localPosition { get => position; set => position = value; }
    }

    public class Behaviour : Component
    {
        bool on = true;

        public bool enabled
        {
            get => on;
            set { if (value != on) Application.Show(name + " " + GetType().Name + (value ? " on" : " off")); on = value; }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        readonly List<IEnumerator> routines = new List<IEnumerator>();
        internal bool started;

        public void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext()) routines.Add(routine);
        }

        internal void ResumeCoroutines()
        {
            foreach (IEnumerator routine in routines.ToList())
                if (!(routine.Current is WaitForSeconds wait && Time.time < wait.until) && !routine.MoveNext())
                    routines.Remove(routine);
        }

        internal bool Call(string methodName, object value = null)
        {
            MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            method?.Invoke(this, method.GetParameters().Length == 0 ? null : new[] { value });
            return method != null;
        }
    }

    public class WaitForSeconds
    {
        internal readonly float until;

        public WaitForSeconds(float seconds) { until = Time.time + seconds; }
    }

    public enum RuntimePlatform { LinuxPlayer, Android }

    public static class Application
    {
        /// <summary>
        /// Unity's default is -1. Here each RunFrame advances Time.time by exactly timeScale/60
        /// seconds rather than by measured time.
        /// </summary>
        public static int targetFrameRate = 60;
        public static int loadedLevel;
        // The host's part: the platform, and the hook that builds scene n when it loads.
        public static RuntimePlatform platform;
        public static Action<int> sceneBuilder;
        static bool building;

        public static void LoadLevel(int index)
        {
            // The scene is swapped at once, inside the caller, whereas Unity loads on the next
            // frame.
            GameObject.scene.Clear();
            loadedLevel = index;
            building = true;
            sceneBuilder(index);
            building = false;
            Show("scene " + index + " loaded");
        }

        public static void OpenURL(string url) => Show("open " + url);

        public static void Quit() => Show("quit");

        // The host's part: one frame. Start once, then Update, for the enabled behaviours of active
        // objects, then the coroutines whose WaitForSeconds has run out in scaled time.
        public static void RunFrame()
        {
            Time.deltaTime = Time.smoothDeltaTime = Time.timeScale / targetFrameRate;
            Time.time += Time.deltaTime;
            foreach (MonoBehaviour behaviour in Running().Where(behaviour => !behaviour.started))
            {
                behaviour.started = true;
                behaviour.Call("Start");
            }
            foreach (MonoBehaviour behaviour in Running()) behaviour.Call("Update");
            // Coroutines of disabled behaviours and inactive objects pause here and resume later.
            // Unity keeps the former running and stops the latter for good.
            foreach (MonoBehaviour behaviour in Running()) behaviour.ResumeCoroutines();
        }

        static List<MonoBehaviour> Running() =>
            GameObject.scene.Where(obj => obj.activeSelf).SelectMany(obj => obj.components.OfType<MonoBehaviour>())
                .Where(behaviour => behaviour.enabled).ToList();

        // What a player would see, once the scene is built.
        internal static void Show(string line)
        {
            if (!building) Console.WriteLine(line);
        }
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float time, deltaTime, smoothDeltaTime;
    }

    public static class AudioListener
    {
        public static bool pause;
    }

    public enum KeyCode { None, Escape }

    public static class Input
    {
        // The host's part: the keys held down.
        public static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();

        public static bool GetKey(KeyCode key) => held.Contains(key);
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Held in memory only, so values last only as long as the process; Unity saves PlayerPrefs
        /// to disk.
        /// </summary>
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue = 0) => ints.TryGetValue(key, out int value) ? value : defaultValue;

        public static void SetInt(string key, int value) => ints[key] = value;

        public static void DeleteAll() => ints.Clear();
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
    }

    public class WWW
    {
        public static string EscapeURL(string url) => System.Net.WebUtility.UrlEncode(url);
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
    }

    public struct Quaternion { }

    public struct Color
    {
        public float r, g, b, a;

        public static Color red => new Color { r = 1, a = 1 };

        public override string ToString() => $"RGBA({r:F3}, {g:F3}, {b:F3}, {a:F3})";
    }

    public class Collision
    {
        public GameObject gameObject;
    }

    /// <summary>
    /// Concrete here, so AddComponent&lt;Collider&gt;() works; Unity's Collider is abstract.
    /// </summary>
    public class Collider : Component { }

    public class Rigidbody : Component { }

    public class CharacterJoint : Component
    {
        Rigidbody body;

        public Rigidbody connectedBody
        {
            get => body;
            set { body = value; Application.Show(name + " joined to " + value.name); }
        }
    }

    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }

    public class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }

    public class MultilineAttribute : Attribute { }

    public class HideInInspector : Attribute { }
}

namespace UnityEngine.UI
{
    public class Slider : MonoBehaviour
    {
        /// <summary>
        /// A plain field here; Unity's Slider clamps the value to its range and raises
        /// onValueChanged on a change.
        /// </summary>
        public float value;
    }

    public class Text : MonoBehaviour
    {
        string shown;
        Color tint;

        public string text
        {
            get => shown;
            set { if (value != shown) Application.Show(name + ": " + value); shown = value; }
        }

        public Color color
        {
            get => tint;
            set { if (!value.Equals(tint)) Application.Show(name + " colour " + value); tint = value; }
        }
    }
}
