// Stand-in of the Unity engine API (UnityEngine), written from this game's calls: objects,
// components, the script lifecycle, coroutines and game time. Unity is not here; the example
// host and the tests tick the frames through EngineLoop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string objectName;
        public virtual string name { get { return objectName; } set { objectName = value; } }
        public override string ToString() { return name; }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;
        internal bool awoken;
        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                if (!awoken || !gameObject.activeInHierarchy) return;
                EngineLoop.Invoke(this, value ? "OnEnable" : "OnDisable");
            }
        }
        public bool isActiveAndEnabled { get { return isEnabled && gameObject.activeInHierarchy; } }
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal float resumeAt;
        internal int startFrame;
        internal bool done;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = this, routine = routine, startFrame = EngineLoop.frame };
            EngineLoop.routines.Add(c);
            EngineLoop.Advance(c);
            return c;
        }

        public void StopCoroutine(IEnumerator routine)
        {
            foreach (var c in EngineLoop.routines)
                if (c.owner == this && c.routine == routine) c.done = true;
        }

        // Only coroutines started by name stop here; this game starts none by name.
        public void StopCoroutine(string methodName) { }

        /// <summary>
        /// Internal in this stub, so the game's scripts can't call it, unlike Unity, where
        /// StopAllCoroutines is public.
        /// </summary>
        internal void StopAllCoroutines()
        {
            foreach (var c in EngineLoop.routines)
                if (c.owner == this) c.done = true;
        }

        public static void print(object message) { Debug.Log(message); }
    }

    public class GameObject : Object
    {
        public Transform transform { get; }
        public string tag { get; set; } = "Untagged";
        internal readonly List<Component> components = new List<Component>();
        bool active = true;

        public GameObject(string name) : this(name, true) { }

        internal GameObject(string name, bool isSceneRoot)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            if (isSceneRoot) EngineLoop.roots.Add(this);
        }

        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy
        {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (active == value) return;
            bool was = activeInHierarchy;
            active = value;
            if (was != activeInHierarchy) Propagate(this, value, true);
        }

        static void Propagate(GameObject go, bool on, bool first)
        {
            if (!first && !go.active) return;
            foreach (var c in go.components.ToArray())
            {
                if (on) EngineLoop.Wake(c);
                else if (c is Behaviour b && b.awoken)
                {
                    if (b.enabled) EngineLoop.Invoke(b, "OnDisable");
                    if (b is MonoBehaviour mb) mb.StopAllCoroutines();
                }
            }
            foreach (var child in go.transform.children.ToArray()) Propagate(child.gameObject, on, false);
        }

        public T AddComponent<T>() { return (T)(object)AddComponent(typeof(T)); }

        // enabled false: the script is added unticked, as a scene can hold it (Awake only).
        public Component AddComponent(Type type, bool enabled = true)
        {
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            if (c is MonoBehaviour && type.Assembly != typeof(Object).Assembly) EngineLoop.FillSceneFields(c);
            if (c is Behaviour b) { b.enabled = enabled; EngineLoop.behaviours.Add(b); }
            if (activeInHierarchy) EngineLoop.Wake(c);
            return c;
        }

        // A scene carries the components its scripts ask for: an object without a T gets a blank T.
        public T GetComponent<T>()
        {
            foreach (var c in components)
                if (c is T t) return t;
            return (T)(object)AddComponent(typeof(T));
        }

        public T[] GetComponents<T>()
        {
            var list = new List<T>();
            foreach (var c in components)
                if (c is T t) list.Add(t);
            return list.ToArray();
        }

        /// <summary>
        /// A message that no component has passes silently in this stub; Unity's SendMessage by
        /// default logs an error when nothing receives it.
        /// </summary>
        public void SendMessage(string methodName, object value)
        {
            foreach (var c in components.ToArray())
            {
                var m = c.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (c is MonoBehaviour && m != null) EngineLoop.Call(c, m, value);
            }
        }

        public static GameObject Find(string name)
        {
            foreach (var root in EngineLoop.roots.ToArray())
            {
                var found = FindActive(root, name);
                if (found != null) return found;
            }
            return null;
        }

        static GameObject FindActive(GameObject go, string name)
        {
            if (!go.active) return null;
            if (go.name == name) return go;
            foreach (var child in go.transform.children)
            {
                var found = FindActive(child.gameObject, name);
                if (found != null) return found;
            }
            return null;
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Vector3 local;
        public Transform parent { get; private set; }
        public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }

        public Vector3 localPosition { get { return local; } set { local = value; } }
        public Vector3 position
        {
            // Adds only the parent's position and ignores its scale and rotation, whereas Unity's
            // world position applies the parent's full transform.
            get { return parent == null ? local : parent.position + local; }
            set { local = parent == null ? value : value - parent.position; }
        }

        /// <summary>
        /// Keeps the local position, so the world position moves with the new parent, whereas
        /// Unity's SetParent keeps the world position by default; nor does a change in the parent's
        /// active state send OnEnable or OnDisable here, as it does in Unity.
        /// </summary>
        public void SetParent(Transform newParent)
        {
            if (parent != null) parent.children.Remove(this);
            else EngineLoop.roots.Remove(gameObject);
            parent = newParent;
            if (parent != null) parent.children.Add(this);
            else EngineLoop.roots.Add(gameObject);
        }

        // Finds a child by a path such as "a/b", active or not. Scenes are not written here: a
        // name the scene lacks gets a blank inactive child of that name.
        public Transform Find(string path)
        {
            var t = this;
            foreach (var part in path.Split('/'))
            {
                var next = t.children.Find(c => c.gameObject.name == part);
                if (next == null)
                {
                    var go = new GameObject(part, false);
                    go.SetActive(false);
                    go.transform.SetParentQuiet(t);
                    next = go.transform;
                }
                t = next;
            }
            return t;
        }

        internal void SetParentQuiet(Transform newParent)
        {
            parent = newParent;
            newParent.children.Add(this);
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Time
    {
        public static float timeScale = 1f;
    }

    // Plays Unity's part for the host and the tests: frames, game time, the scripts' lifecycle
    // messages, coroutines, scene placeholders and what the engine prints.
    public static class EngineLoop
    {
        public const float FrameStep = 1f / 30f;
        public static TextWriter Out = Console.Out;
        public static readonly List<string> Errors = new List<string>();
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Behaviour> behaviours = new List<Behaviour>();
        internal static readonly List<Coroutine> routines = new List<Coroutine>();
        static readonly List<KeyValuePair<int, Action>> later = new List<KeyValuePair<int, Action>>();
        internal static int frame;
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        public static float time { get; private set; }
        public static IReadOnlyList<GameObject> Roots { get { return roots; } }

        public static void Print(string line) { Out.WriteLine(line); }

        public static void Reset()
        {
            roots.Clear();
            behaviours.Clear();
            routines.Clear();
            Errors.Clear();
            time = 0;
            frame = 0;
            Time.timeScale = 1f;
            AudioListener.pause = false;
            PlayerPrefs.DeleteAll();
            Input.Reset();
            Screen.width = 1024;
            Screen.height = 768;
            Random.Reset();
            later.Clear();
            Advertisements.Advertisement.Reset();
            AppLovin.Reset();
        }

        // Runs an action after that many frames, whatever the time scale.
        internal static void After(int frames, Action action)
        {
            later.Add(new KeyValuePair<int, Action>(frame + frames, action));
        }

        public static void RunSeconds(float seconds)
        {
            int frames = (int)Math.Round(seconds / FrameStep);
            for (int i = 0; i < frames; i++) Step();
        }

        public static void Step()
        {
            frame++;
            time += FrameStep * Time.timeScale;
            foreach (var b in behaviours.ToArray())
                if (b is MonoBehaviour mb && !mb.started && mb.awoken && mb.isActiveAndEnabled)
                {
                    mb.started = true;
                    Invoke(mb, "Start");
                }
            foreach (var b in behaviours.ToArray())
                if (b is MonoBehaviour mb && mb.started && mb.isActiveAndEnabled) Invoke(mb, "Update");
            foreach (var c in routines.ToArray())
                if (!c.done && c.startFrame < frame && time >= c.resumeAt - 0.0001f) Advance(c);
            routines.RemoveAll(c => c.done);
            foreach (var due in later.FindAll(d => d.Key <= frame))
            {
                later.Remove(due);
                due.Value();
            }
            Input.EndFrame();
        }

        internal static void Wake(Component c)
        {
            if (!(c is Behaviour b)) return;
            if (!b.awoken)
            {
                b.awoken = true;
                Invoke(b, "Awake");
            }
            if (b.enabled) Invoke(b, "OnEnable");
        }

        internal static void Advance(Coroutine c)
        {
            try
            {
                if (!c.routine.MoveNext()) { c.done = true; return; }
                var wait = c.routine.Current as WaitForSeconds;
                // Any yielded value other than WaitForSeconds, a nested IEnumerator or Coroutine
                // included, waits one frame here; Unity waits for a nested coroutine to finish.
                c.resumeAt = time + (wait == null ? 0 : wait.seconds);
                c.startFrame = frame;
            }
            catch (Exception e)
            {
                c.done = true;
                Fail(c.owner, e);
            }
        }

        internal static void Invoke(Behaviour b, string message)
        {
            var type = b.GetType();
            if (!messages.TryGetValue((type, message), out var m))
            {
                for (var t = type; t != null && m == null; t = t.BaseType)
                    m = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                messages[(type, message)] = m;
            }
            if (m == null) return;
            try
            {
                var result = m.Invoke(b, null);
                // Any message that returns IEnumerator is run as a coroutine here; Unity runs
                // Start this way but not Awake or Update.
                if (result is IEnumerator routine) ((MonoBehaviour)b).StartCoroutine(routine);
            }
            catch (TargetInvocationException e) { Fail(b, e.InnerException); }
        }

        internal static void Call(Component c, MethodInfo m, object value)
        {
            try { m.Invoke(c, new[] { value }); }
            catch (TargetInvocationException e) { Fail(c, e.InnerException); }
        }

        static void Fail(Component where, Exception e)
        {
            string line = e.GetType().Name + ": " + e.Message + " (" + where.GetType().Name + " on " + where.name + ")\n" + e.StackTrace;
            Errors.Add(line);
            Print("[exception] " + line);
        }

        // A script the host loads gets each unset public scene field filled with a blank inactive
        // placeholder named after the field; arrays get 100 of them.
        internal static void FillSceneFields(object script)
        {
            foreach (var f in script.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                if (f.GetValue(script) != null) continue;
                var type = f.FieldType;
                if (type.IsArray && IsSceneType(type.GetElementType()))
                {
                    var array = Array.CreateInstance(type.GetElementType(), 100);
                    for (int i = 0; i < array.Length; i++) array.SetValue(Placeholder(type.GetElementType(), f.Name + "[" + i + "]"), i);
                    f.SetValue(script, array);
                }
                else if (IsSceneType(type)) f.SetValue(script, Placeholder(type, f.Name));
            }
        }

        static bool IsSceneType(Type t)
        {
            return t == typeof(GameObject) || t == typeof(Sprite) || t == typeof(AudioClip) || (typeof(Component).IsAssignableFrom(t) && t.Assembly == typeof(Object).Assembly);
        }

        static object Placeholder(Type type, string name)
        {
            if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
            {
                var go = new GameObject(name, false);
                go.SetActive(false);
                return type == typeof(GameObject) ? go : (object)go.AddComponent(type);
            }
            var o = (Object)Activator.CreateInstance(type);
            o.name = name;
            return o;
        }
    }
}
