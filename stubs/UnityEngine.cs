// Stand-in for the Unity engine (UnityEngine): objects, components and the script lifecycle that
// the game's scripts rest on, run by Host instead of the engine's player loop. Nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        [NonSerialized] internal bool destroyed;

        static bool Gone(Object o) => ReferenceEquals(o, null) || o.destroyed;
        // As in Unity, a destroyed object equals null and is false as a bool.
        public static bool operator ==(Object a, Object b) => Gone(a) ? Gone(b) : !Gone(b) && ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !Gone(o);

        /// <summary>
        /// Destruction without a delay happens at once here, so the object already equals null on
        /// the next line; Unity holds it back until the end of the current Update loop.
        /// </summary>
        public static void Destroy(Object o, float t = 0)
        {
            if (t > 0) { Host.timers.Add(new Host.Timer { due = Time.time + t, act = () => Destroy(o) }); return; }
            if (o is GameObject g) g.Remove();
            else if (o is Component c && !Gone(c)) c.Remove();
        }

        public static void DontDestroyOnLoad(Object o) => ((o as Component)?.gameObject ?? (GameObject)o).kept = true;

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject g = null;
            Host.Build(() =>
            {
                g = Instantiate(original);
                g.transform.position = position;
                g.transform.rotation = rotation;
            });
            return g;
        }

        /// <summary>A copy of the object with its children and its components' field values; references
        /// inside the copied hierarchy point at the copies, as in Unity.</summary>
        public static GameObject Instantiate(GameObject original)
        {
            var map = new Dictionary<Object, Object>();
            GameObject copy = null;
            Host.Build(() =>
            {
                copy = Clone(original, null, map);
                copy.name = original.name + "(Clone)";
                foreach (var pair in map)
                    if (pair.Key is Component c) CopyFields(c, (Component)pair.Value, map);
            });
            return copy;
        }

        static GameObject Clone(GameObject o, Transform parent, Dictionary<Object, Object> map)
        {
            var g = new GameObject(o.name) { tag = o.tag, self = o.self };
            g.transform.parent = parent;
            map[o] = g;
            map[o.transform] = g.transform;
            foreach (var c in o.components.Where(c => !(c is Transform)))
                map[c] = g.Add((Component)Activator.CreateInstance(c.GetType(), true));
            foreach (var child in o.transform.children.ToList())
                Clone(child.gameObject, g.transform, map);
            return g;
        }

        // Copies what Unity serializes: public fields of scripts, and the engine parts' own state.
        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            // Private fields marked SerializeField are not copied here, unlike Unity, which
            // serializes and copies them.
            for (var t = from.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if ((f.Attributes & FieldAttributes.NotSerialized) == 0 && (f.IsPublic || t.Assembly == typeof(Object).Assembly))
                        f.SetValue(to, Map(f.GetValue(from), map));
        }

        static object Map(object v, Dictionary<Object, Object> map)
        {
            if (v is Object o && map.TryGetValue(o, out var m)) return m;
            // A List<T> field is not rebuilt: the copy shares the original's list, and its
            // references are not redirected to the copies. Unity serializes lists and copies them
            // as it does arrays.
            if (v is Array a)
            {
                var copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) copy.SetValue(Map(a.GetValue(i), map), i);
                return copy;
            }
            return v;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        internal readonly List<Component> components = new List<Component>();
        internal bool self = true, asset, kept;
        public Transform transform { get; }

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            transform = (Transform)Add(new Transform());
            Host.objects.Add(this);
        }

        public bool activeSelf => self;
        public bool activeInHierarchy => self && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        // Scripts run only on live, active scene objects; a prefab (Host.Prefab) and what is below it do not.
        internal bool running => !destroyed && activeInHierarchy && !transform.root.gameObject.asset;

        public void SetActive(bool value)
        {
            self = value;
            Host.Refresh(this);
        }

        public T AddComponent<T>() where T : Component, new() => (T)Add(new T());

        internal Component Add(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            (c as MonoBehaviour)?.Refresh();
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        // The object itself or below it, switched off or not.
        public T GetComponentInChildren<T>() => Subtree().SelectMany(g => g.components.OfType<T>()).FirstOrDefault();

        internal IEnumerable<GameObject> Subtree() =>
            new[] { this }.Concat(transform.children.ToList().SelectMany(c => c.gameObject.Subtree()));

        /// <summary>
        /// A tag that is not defined gives null here, and an empty array from
        /// FindGameObjectsWithTag, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
        public static GameObject[] FindGameObjectsWithTag(string tag) => Host.objects.Where(g => g.tag == tag && g.running).ToArray();

        /// <summary>Calls the method of that name, private ones too, on each script of the object.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            // A message that no script answers is dropped silently, unlike Unity, which logs an
            // error by default.
            foreach (var mb in components.OfType<MonoBehaviour>().ToList()) Host.Call(mb, methodName, value);
        }

        internal void Remove()
        {
            if (destroyed) return;
            foreach (var g in Subtree().ToList())
            {
                g.destroyed = true;
                Host.objects.Remove(g);
                // Each script gets OnDisable through Refresh, but no OnDestroy is ever sent,
                // unlike Unity, which sends it to destroyed scripts that were awoken.
                foreach (var c in g.components.ToList()) c.Remove();
            }
            transform.parent?.children.Remove(transform);
        }
    }

    public class Component : Object
    {
        [NonSerialized] public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();

        internal void Remove()
        {
            destroyed = true;
            gameObject.components.Remove(this);
            (this as MonoBehaviour)?.Refresh();
        }
    }

    public class Behaviour : Component
    {
        bool on = true;
        public bool enabled { get => on; set { on = value; (this as MonoBehaviour)?.Refresh(); } }
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool awoken, live, started;

        // Awake when the object is first active; OnEnable/OnDisable as the script starts or stops running.
        internal void Refresh()
        {
            if (Host.building > 0) return;
            if (gameObject.running && !destroyed && !awoken) { awoken = true; Host.Call(this, "Awake"); }
            bool now = enabled && !destroyed && gameObject.running;
            if (now == live) return;
            live = now;
            if (!gameObject.running || destroyed) Host.timers.RemoveAll(t => t.owner == this && t.routine);
            Host.Call(this, now ? "OnEnable" : "OnDisable");
        }

        public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, 0);

        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            Host.timers.Add(new Host.Timer { due = Time.time + time, rate = repeatRate, owner = this, name = methodName, act = () => Host.Call(this, methodName) });

        public void CancelInvoke(string methodName) => Host.timers.RemoveAll(t => t.owner == this && !t.routine && t.name == methodName);

        /// <summary>Runs the routine to its first yield at once, then on as its waits end.</summary>
        public void StartCoroutine(IEnumerator routine)
        {
            // On an object that is not running, the routine is dropped silently, unlike Unity,
            // which logs an error and does not start it.
            if (!gameObject.running || !routine.MoveNext()) return;
            // Any yield other than WaitForSeconds, null among them, is a wait of zero. A routine
            // started in Update at time 2.0 gets a timer due at 2.0, and the same frame's timer
            // pass runs it. Unity resumes it only after the next frame's Update.
            float wait = routine.Current is WaitForSeconds w ? w.seconds : 0;
            Host.timers.Add(new Host.Timer { due = Time.time + wait, owner = this, routine = true, act = () => StartCoroutine(routine) });
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Transform : Component
    {
        Vector3 local;
        Quaternion localRotation = Quaternion.identity;
        [NonSerialized] Transform up;
        [NonSerialized] internal readonly List<Transform> children = new List<Transform>();

        /// <summary>Keeps the world pose, as Unity's parent setter does.</summary>
        public Transform parent
        {
            get => up;
            set
            {
                Vector3 p = position;
                Quaternion r = rotation;
                up?.children.Remove(this);
                up = value;
                up?.children.Add(this);
                position = p;
                rotation = r;
                Host.Refresh(gameObject);
            }
        }
        public Transform root => up == null ? this : up.root;
        public Vector3 position
        {
            get => up == null ? local : up.position + up.rotation * local;
            set => local = up == null ? value : Quaternion.Inverse(up.rotation) * (value - up.position);
        }
        public Quaternion rotation
        {
            get => up == null ? localRotation : up.rotation * localRotation;
            set => localRotation = up == null ? value : Quaternion.Inverse(up.rotation) * value;
        }
        public void Rotate(Vector3 eulers) => localRotation = localRotation * Quaternion.Euler(eulers.x, eulers.y, eulers.z);
        public void LookAt(Transform target) => rotation = Quaternion.LookRotation(target.position - position, Vector3.up);
        public Vector3 TransformDirection(Vector3 direction) => rotation * direction;
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float timeScale = 1;
    }

    /// <summary>
    /// Unity's part: the player loop. Frame runs one frame of the given length as the engine would
    /// (Start, Update, due invokes and coroutines, LateUpdate); Build holds Awake and OnEnable back
    /// until a scene's objects are built and wired, as a scene load does.
    /// </summary>
    public static class Host
    {
        internal class Timer
        {
            public float due, rate;
            public MonoBehaviour owner;
            public string name;
            public bool routine;
            public Action act;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Timer> timers = new List<Timer>();
        internal static int building;

        /// <summary>Marks an object as a prefab asset: its scripts do not run, its copies' do.</summary>
        public static GameObject Prefab(GameObject g)
        {
            g.asset = true;
            return g;
        }

        public static void Build(Action build)
        {
            building++;
            try { build(); }
            finally { building--; }
            if (building == 0)
                foreach (var mb in Scripts()) mb.Refresh();
        }

        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime * Time.timeScale;
            Time.time += Time.deltaTime;
            foreach (var mb in Scripts())
                if (mb.live && !mb.started) { mb.started = true; Call(mb, "Start"); }
            foreach (var mb in Scripts()) if (mb.live && mb.started) Call(mb, "Update");
            foreach (var t in timers.Where(t => t.due <= Time.time).OrderBy(t => t.due).ToList())
            {
                if (!timers.Contains(t)) continue;
                if (t.rate > 0) t.due += t.rate; else timers.Remove(t);
                if (t.owner is { destroyed: true }) timers.Remove(t);
                else t.act();
            }
            foreach (var mb in Scripts()) if (mb.live && mb.started) Call(mb, "LateUpdate");
            // The animator's state machine takes up the triggers set during the frame.
            foreach (var a in objects.SelectMany(g => g.components.OfType<Animator>())) a.triggers.Clear();
        }

        /// <summary>Runs frames for the given seconds; frame lengths that are powers of two keep time exact.</summary>
        public static void Run(float seconds, float deltaTime = 1 / 32f)
        {
            for (int i = (int)Math.Round(seconds / deltaTime); i > 0; i--) Frame(deltaTime);
        }

        /// <summary>A new run: no objects, timers, saved preferences, time or loaded scene.</summary>
        public static void Reset()
        {
            foreach (var g in objects.ToList()) Object.Destroy(g);
            timers.Clear();
            Time.time = 0;
            Time.timeScale = 1;
            PlayerPrefs.DeleteAll();
        }

        internal static void Refresh(GameObject g)
        {
            foreach (var o in g.Subtree()) foreach (var mb in o.components.OfType<MonoBehaviour>().ToList()) mb.Refresh();
        }

        static List<MonoBehaviour> Scripts() => objects.ToList().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();

        internal static void Call(MonoBehaviour mb, string name, object value = null)
        {
            for (var t = mb.GetType(); t != null; t = t.BaseType)
            {
                var m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
                if (m == null) continue;
                object[] args = m.GetParameters().Length == 0 ? null : new[] { value };
                m.Invoke(mb, BindingFlags.DoNotWrapExceptions, null, args, null);
                return;
            }
        }
    }
}
