// Stand-in for the Unity engine, a host that is not rebuilt here: the object model, the frame loop,
// coroutines and scene loading that the scripts in src/ use, and a small entry for the host program.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    /// <summary>
    /// Imitates Unity's object model and frame loop inside one process. Nothing moves until
    /// Engine.Frame is called, and each frame is 0.02 s of game time times Time.timeScale rather
    /// than measured time.
    /// </summary>
    public class Object
    {
        /// <summary>
        /// Destroy acts at once, sends no OnDestroy and accepts only a GameObject. Unity delays
        /// destruction to the end of the frame, sends OnDestroy, and can also destroy a single
        /// component.
        /// </summary>
        public static void Destroy(Object obj) => Engine.Destroy((GameObject)obj);
        public static void DontDestroyOnLoad(Object target) => ((target as Component)?.gameObject ?? (GameObject)target).kept = true;
        public static T FindObjectOfType<T>() where T : Object =>
            Engine.All().Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().FirstOrDefault();
    }

    public class GameObject : Object
    {
        public string name;
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        internal bool kept, destroyed;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.roots.Add(this);
        }

        public bool activeInHierarchy => !destroyed && activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public T AddComponent<T>() where T : Component, new() => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            return component;
        }
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public IEnumerable<Component> GetComponents() => components;

        public void SetActive(bool value)
        {
            if (value == activeSelf) return;
            bool was = activeInHierarchy;
            activeSelf = value;
            if (was != activeInHierarchy && !Engine.building) { if (value) Engine.Wake(this); else Engine.Sleep(this); }
        }

        public static GameObject Find(string name) => Engine.All().FirstOrDefault(g => g.activeInHierarchy && g.name == name);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;
        internal bool awoken, live, started;
        public bool enabled
        {
            get => isEnabled;
            set
            {
                isEnabled = value;
                if (awoken && gameObject.activeInHierarchy && value != live) Engine.Switch(this, value);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public void StartCoroutine(IEnumerator routine) => Engine.Advance(new Engine.Routine { owner = this, steps = routine });
        public static void print(object message) => Debug.Log(message);
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        public Transform parent { get; private set; }
        /// <summary>
        /// Position is each object's own field and does not follow the parent; in Unity, moving a
        /// parent moves its children.
        /// </summary>
        public Vector3 position;
        public Quaternion rotation = new Quaternion(0, 0, 0, 1);

        public Transform GetChild(int index) => children[index];
        public void SetParent(Transform newParent)
        {
            if (parent == null) Engine.roots.Remove(gameObject); else parent.children.Remove(this);
            parent = newParent;
            if (parent == null) Engine.roots.Add(gameObject); else parent.children.Add(this);
        }
        /// <summary>Turns by Euler angles in degrees, about the object's own axes.</summary>
        public void Rotate(float xAngle, float yAngle, float zAngle) => rotation = rotation * Quaternion.Euler(xAngle, yAngle, zAngle);
    }

    /// <summary>
    /// The host's side: scenes registered by name with the code that builds their objects, and the
    /// frame loop that sends the scripts their messages.
    /// </summary>
    public static class Engine
    {
        public const float Step = 0.02f;
        public static string Scene { get; private set; }
        public static bool Quit;
        /// <summary>What the engine and the ad stand-in told the player, a line each.</summary>
        public static readonly List<string> Log = new List<string>();
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static bool building;
        internal static int frame;
        static double clock;
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly List<Routine> routines = new List<Routine>();
        static string pendingScene;

        internal class Routine { public MonoBehaviour owner; public IEnumerator steps; public double until; public int frame; }

        public static void Register(string scene, Action build) => scenes[scene] = build;

        /// <summary>Drops every object, kept ones too, resets time and loads the first scene.</summary>
        public static void Start(string scene)
        {
            foreach (var root in roots.ToList()) Destroy(root);
            routines.Clear();
            Log.Clear();
            Quit = false;
            Time.timeScale = 1;
            clock = 0;
            Load(scene);
        }

        public static void Say(string line)
        {
            Log.Add(line);
            Console.WriteLine(line);
        }

        /// <summary>Start, FixedUpdate and Update on live components, then coroutines, then a pending scene load.</summary>
        public static void Frame()
        {
            frame++;
            Time.deltaTime = Step * Time.timeScale;
            clock += Time.deltaTime;
            var all = All().SelectMany(g => g.components).OfType<Behaviour>().ToList();
            foreach (var b in all) if (b.live && !b.started) { b.started = true; Send(b, "Start"); }
            // FixedUpdate runs once per frame here, where Unity runs it as often as its fixed rate
            // needs, and LateUpdate is never sent.
            foreach (var b in all) if (b.live && b.started) Send(b, "FixedUpdate");
            foreach (var b in all) if (b.live && b.started) Send(b, "Update");
            foreach (var r in routines.ToList())
            {
                if (!r.owner.gameObject.activeInHierarchy) routines.Remove(r);
                else if (r.frame != frame && clock >= r.until - 1e-4) Advance(r);
            }
            if (pendingScene != null) Load(pendingScene);
        }

        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds / Step); i > 0 && !Quit; i--) Frame();
        }

        /// <summary>The physics stand-in: a collider enters a trigger.</summary>
        public static void Trigger(GameObject trigger, Collider other)
        {
            // Only the trigger's live behaviours get OnTriggerEnter; Unity also sends it to the
            // entering object's scripts.
            foreach (var b in trigger.components.OfType<Behaviour>().ToList()) if (b.live) Send(b, "OnTriggerEnter", other);
        }

        /// <summary>Every object, in hierarchy order.</summary>
        public static IEnumerable<GameObject> All()
        {
            var found = new List<GameObject>();
            void Walk(GameObject g) { found.Add(g); foreach (var c in g.transform.children) Walk(c.gameObject); }
            foreach (var root in roots) Walk(root);
            return found;
        }

        internal static void RequestLoad(string scene) => pendingScene = scene;

        static void Load(string scene)
        {
            pendingScene = null;
            foreach (var root in roots.Where(r => !r.kept).ToList()) Destroy(root);
            building = true;
            try { scenes[scene](); } finally { building = false; }
            Scene = scene;
            Say("scene " + scene);
            foreach (var root in roots.ToList()) if (root.activeInHierarchy) Wake(root);
        }

        internal static void Wake(GameObject g)
        {
            foreach (var b in g.components.OfType<Behaviour>().ToList())
            {
                if (!b.awoken) { b.awoken = true; Send(b, "Awake"); }
                if (b.enabled && !b.live && g.activeInHierarchy) Switch(b, true);
            }
            foreach (var child in g.transform.children.ToList()) if (child.gameObject.activeInHierarchy) Wake(child.gameObject);
        }

        internal static void Sleep(GameObject g)
        {
            foreach (var b in g.components.OfType<Behaviour>().ToList()) if (b.live) Switch(b, false);
            foreach (var child in g.transform.children.ToList()) Sleep(child.gameObject);
        }

        internal static void Switch(Behaviour b, bool on)
        {
            b.live = on;
            Send(b, on ? "OnEnable" : "OnDisable");
        }

        internal static void Destroy(GameObject g)
        {
            Sleep(g);
            g.destroyed = true;
            if (g.transform.parent == null) roots.Remove(g); else g.transform.parent.children.Remove(g.transform);
        }

        internal static void Advance(Routine r)
        {
            r.frame = frame;
            if (r.steps.MoveNext())
            {
                r.until = clock + (r.steps.Current is WaitForSeconds wait ? wait.seconds : 0);
                if (!routines.Contains(r)) routines.Add(r);
            }
            else routines.Remove(r);
        }

        static void Send(Behaviour b, string message, params object[] args)
        {
            var method = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method == null) return;
            // An exception from a script ends the whole frame here, while Unity logs it and
            // carries on with the other scripts.
            try { method.Invoke(b, method.GetParameters().Length == 0 ? null : args); }
            catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
        }
    }
}
