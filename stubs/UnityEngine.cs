// Stand-in for Unity's engine: the scene of game objects, their components and the messages
// Unity sends them, frame time, scene loading, input and saved settings. Not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public static implicit operator bool(Object o) => o != null && !o.destroyed;

        public static void Destroy(Object obj, float t = 0) => Host.destroys.Add((obj, Time.now + t));

        /// <summary>Copies the whole hierarchy; references inside the copy point at the copy.</summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            var map = new Dictionary<Object, Object>();
            var copy = Copy((original as Component)?.gameObject ?? original as GameObject, map);
            foreach (var c in map.Values.OfType<Component>().Where(c => !(c is Transform)))
                for (var t = c.GetType(); t != typeof(Component); t = t.BaseType)
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (f.GetValue(c) is Object o && map.TryGetValue(o, out var mapped)) f.SetValue(c, mapped);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            Host.Activate(copy);
            return (T)map[original];
        }

        static GameObject Copy(GameObject o, Dictionary<Object, Object> map)
        {
            // The copy keeps the original's name, whereas Unity's Instantiate names it with
            // (Clone) appended.
            var g = new GameObject(o.name) { tag = o.tag, activeSelf = o.activeSelf };
            map[o] = g;
            map[o.transform] = g.transform;
            g.transform.local = o.transform.local;
            g.transform.localRot = o.transform.localRot;
            foreach (var c in o.components.Where(c => !(c is Transform)))
            {
                var k = (Component)c.MemberwiseClone();
                k.gameObject = g;
                if (k is MonoBehaviour m) m.started = false;
                g.components.Add(k);
                map[c] = k;
            }
            foreach (var child in o.transform.children)
            {
                var t = Copy(child.gameObject, map).transform;
                t._parent = g.transform;
                g.transform.children.Add(t);
            }
            return g;
        }
    }

    public class GameObject : Object
    {
        internal static List<GameObject> all = new List<GameObject>();
        internal List<Component> components = new List<Component>();
        internal bool awake;
        public string name;
        /// <summary>
        /// Any string is accepted as a tag here, whereas Unity throws when a tag the project has
        /// not defined is set.
        /// </summary>
        public string tag = "Untagged";
        public bool activeSelf = true;
        public Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            all.Add(this);
        }

        public GameObject gameObject => this;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (value == activeSelf) return;
            bool was = activeInHierarchy;
            activeSelf = value;
            if (Host.building) return;
            if (value) Host.Activate(this);
            else if (was) Host.Deactivate(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public Component GetComponent(string type) => components.FirstOrDefault(c => c.GetType().Name == type);

        internal static IEnumerable<GameObject> Active => all.Where(g => !g.destroyed && g.activeInHierarchy);
        public static GameObject Find(string name) => Active.FirstOrDefault(g => g.name == name);
        /// <summary>
        /// A tag that is not defined gives null in this stub, unlike Unity, which throws.
        /// FindGameObjectsWithTag below gives an empty array instead.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => Active.FirstOrDefault(g => g.tag == tag);
        public static GameObject[] FindGameObjectsWithTag(string tag) => Active.Where(g => g.tag == tag).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string name => gameObject.name;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public Component GetComponent(string type) => gameObject.GetComponent(type);
    }

    /// <summary>World pose kept relative to the parent, so a child rides with it.</summary>
    public class Transform : Component
    {
        internal Vector3 local;
        internal Quaternion localRot = Quaternion.identity;
        internal Transform _parent;
        internal List<Transform> children = new List<Transform>();

        public Vector3 position
        {
            get => _parent == null ? local : _parent.position + _parent.rotation * local;
            set => local = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * (value - _parent.position);
        }

        public Quaternion rotation
        {
            get => _parent == null ? localRot : _parent.rotation * localRot;
            set => localRot = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value;
        }

        public Transform parent
        {
            get => _parent;
            set
            {
                var (p, r) = (position, rotation);
                _parent?.children.Remove(this);
                _parent = value;
                value?.children.Add(this);
                (position, rotation) = (p, r);
            }
        }

        public Transform root => _parent == null ? this : _parent.root;
        public Vector3 forward => rotation * new Vector3(0, 0, 1);
        public void LookAt(Vector3 worldPosition) => rotation = Quaternion.LookRotation(worldPosition - position);
    }

    public class Behaviour : Component
    {
        bool _enabled = true;

        public bool enabled
        {
            get => _enabled;
            set
            {
                if (value == _enabled) return;
                _enabled = value;
                if (this is MonoBehaviour m && gameObject.awake && gameObject.activeInHierarchy)
                    Host.Call(m, value ? "OnEnable" : "OnDisable");
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        /// <summary>
        /// Writes straight to the console, whereas Unity's print goes through Debug.Log.
        /// </summary>
        public static void print(object message) => Console.WriteLine(message);
        public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, 0);
        public void InvokeRepeating(string methodName, float time, float repeatRate) => Host.timers.Add((this, methodName, Time.now + time, repeatRate));
        public void CancelInvoke(string methodName) => Host.timers.RemoveAll(t => t.owner == this && t.method == methodName);

        /// <summary>Runs the routine to its first yield at once.</summary>
        public void StartCoroutine(IEnumerator routine)
        {
            // StartCoroutine returns nothing here, whereas Unity's returns a Coroutine that can be
            // stopped or yielded on.
            var r = new Host.Routine { owner = this, body = routine };
            if (Host.Resume(r)) Host.routines.Add(r);
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public static class Time
    {
        internal static double now;
        public static float timeScale = 1;
        /// <summary>
        /// Every frame lasts a fixed 0.02 seconds before scaling, whereas Unity's deltaTime is the
        /// measured length of the last frame.
        /// </summary>
        public static float deltaTime => Host.frame * timeScale;
    }

    /// <summary>
    /// The host's part, not Unity's API: it plays frames, presses keys and builds scenes.
    /// </summary>
    public static class Host
    {
        public const float frame = 0.02f;
        /// <summary>Scene builders by build index, called by Application.LoadLevel.</summary>
        public static Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        internal static bool building;
        internal static List<(MonoBehaviour owner, string method, double due, float repeat)> timers = new();
        internal static List<(Object obj, double due)> destroys = new();
        internal static List<Routine> routines = new();
        static HashSet<KeyCode> pressed = new(), down = new();

        internal class Routine { public MonoBehaviour owner; public IEnumerator body; public double wake; }

        public static void Press(KeyCode key) => pressed.Add(key);
        internal static bool IsDown(KeyCode key) => down.Contains(key);

        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds / frame); i > 0; i--) Step();
        }

        /// <summary>One frame: wake new objects, FixedUpdate and physics unless time is frozen,
        /// Update, then invokes, coroutines and destroys that fall due in scaled time.</summary>
        public static void Step()
        {
            (down, pressed) = (pressed, down);
            foreach (var g in GameObject.all.ToArray())
                if (!g.awake && !g.destroyed && g.activeInHierarchy) Wake(g);
            // FixedUpdate runs once per frame whenever time runs, whereas Unity runs it on its
            // fixed timestep, so at a timeScale of 0.5 Unity calls it about every other frame.
            if (Time.timeScale > 0)
            {
                Each("FixedUpdate");
                Physics.Step();
            }
            Each("Update");
            Time.now += Time.deltaTime;
            foreach (var t in timers.Where(t => Due(t.due)).ToList())
            {
                if (!timers.Remove(t) || t.owner.destroyed) continue;
                if (t.repeat > 0) timers.Add((t.owner, t.method, t.due + t.repeat, t.repeat));
                Call(t.owner, t.method);
            }
            foreach (var r in routines.ToList())
                if (Due(r.wake) && (r.owner.destroyed || !Resume(r))) routines.Remove(r);
            foreach (var d in destroys.Where(d => Due(d.due)).ToList())
            {
                destroys.Remove(d);
                Remove((d.obj as Component)?.gameObject ?? d.obj as GameObject);
            }
            down.Clear();
        }

        static bool Due(double at) => at <= Time.now + 1e-6;

        internal static bool Resume(Routine r)
        {
            if (!r.body.MoveNext()) return false;
            r.wake = Time.now + (r.body.Current is WaitForSeconds w ? w.seconds : 0);
            return true;
        }

        static void Each(string message)
        {
            foreach (var g in GameObject.all.ToArray())
                foreach (var b in g.components.OfType<MonoBehaviour>().ToArray())
                {
                    if (g.destroyed || !g.awake || !g.activeInHierarchy || !b.enabled) continue;
                    if (!b.started) { b.started = true; Call(b, "Start"); }
                    Call(b, message);
                }
        }

        static void Wake(GameObject g)
        {
            g.awake = true;
            foreach (var b in g.components.OfType<MonoBehaviour>().ToArray())
            {
                Call(b, "Awake");
                if (b.enabled) Call(b, "OnEnable");
            }
        }

        internal static void Activate(GameObject g)
        {
            if (building || !g.activeInHierarchy) return;
            if (!g.awake) Wake(g);
            else foreach (var b in g.components.OfType<MonoBehaviour>().Where(b => b.enabled).ToArray()) Call(b, "OnEnable");
            foreach (var c in g.transform.children.ToArray()) Activate(c.gameObject);
        }

        internal static void Deactivate(GameObject g)
        {
            if (g.awake)
                foreach (var b in g.components.OfType<MonoBehaviour>().ToArray())
                {
                    routines.RemoveAll(r => r.owner == b);
                    if (b.enabled) Call(b, "OnDisable");
                }
            foreach (var c in g.transform.children.Where(c => c.gameObject.activeSelf).ToArray()) Deactivate(c.gameObject);
        }

        static void Remove(GameObject g)
        {
            if (g == null || g.destroyed) return;
            g.transform.parent?.children.Remove(g.transform);
            Destroyed(g);
        }

        static void Destroyed(GameObject g)
        {
            g.destroyed = true;
            GameObject.all.Remove(g);
            foreach (var c in g.components) c.destroyed = true;
            foreach (var c in g.transform.children) Destroyed(c.gameObject);
        }

        /// <summary>Calls a message by name, private ones too, with the argument if it takes one.</summary>
        internal static void Call(MonoBehaviour b, string message, object arg = null)
        {
            var m = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            m?.Invoke(b, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 1 ? new[] { arg } : null, null);
        }

        internal static void Load(int level)
        {
            foreach (var g in GameObject.all.ToArray()) Destroyed(g);
            timers.Clear();
            routines.Clear();
            destroys.Clear();
            // An index with no builder leaves an empty scene, unlike Unity, which logs an error
            // for a level that is not in the build.
            if (!scenes.TryGetValue(level, out var build)) return;
            building = true;
            try { build(); } finally { building = false; }
        }
    }

    public enum RuntimePlatform { LinuxPlayer, Android, IPhonePlayer }

    public static class Application
    {
        public static int loadedLevel;
        public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;

        /// <summary>Destroys every object and builds the scene registered for that index.</summary>
        public static void LoadLevel(int index)
        {
            loadedLevel = index;
            Host.Load(index);
        }

        /// <summary>
        /// Prints the address, whereas Unity opens it with the system.
        /// </summary>
        public static void OpenURL(string url) => Console.WriteLine("OpenURL " + url);
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) => Host.IsDown(key);
    }

    /// <summary>Saved settings, kept for the run.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, object> saved = new Dictionary<string, object>();

        static T Get<T>(string key, T defaultValue) => saved.TryGetValue(key, out var v) && v is T t ? t : defaultValue;
        public static int GetInt(string key, int defaultValue) => Get(key, defaultValue);
        public static float GetFloat(string key, float defaultValue) => Get(key, defaultValue);
        public static string GetString(string key, string defaultValue) => Get(key, defaultValue);
        public static void SetInt(string key, int value) => saved[key] = value;
        public static void SetFloat(string key, float value) => saved[key] = value;
        public static void SetString(string key, string value) => saved[key] = value;
        public static void DeleteAll() => saved.Clear();
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public class AudioClip : Object { }

    /// <summary>Plays nothing: there is no sound device here.</summary>
    public class AudioSource : Behaviour
    {
        public float volume = 1;
        public void PlayOneShot(AudioClip clip) { }
    }

    /// <summary>Animates nothing: there is no renderer here.</summary>
    public class Animator : Behaviour
    {
        public void SetBool(string name, bool value) { }
        public void SetTrigger(string name) { }
    }

    public class Camera : Behaviour
    {
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();
    }
}
