// Stand-in for the Unity engine (UnityEngine): only the types and members that the game's scripts
// call, and the engine rules they lean on. Members marked "host's" are not Unity's: the host
// (example/, tests) uses them to play the Unity player's part.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        static bool Alive(Object o) { return !(o is null) && !o.destroyed; }
        // As in Unity, a destroyed object equals null and tests false.
        public static implicit operator bool(Object o) { return Alive(o); }
        public static bool operator ==(Object a, Object b) { return Alive(a) || Alive(b) ? ReferenceEquals(a, b) : true; }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return o is Object u ? this == u : o is null && !Alive(this); }
        public override int GetHashCode() { return base.GetHashCode(); }

        // The object leaves its parent and the scene at the end of the frame.
        public static void Destroy(Object obj) { Host.toDestroy.Add((GameObject)obj); }
        public static void DestroyObject(Object obj) { Destroy(obj); }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        // Runs the coroutine at once up to its first yield, as Unity does.
        public void StartCoroutine(IEnumerator routine) { Host.Step(new Host.Routine { owner = this, body = routine }, true); }
        // Stops only coroutines started by that name string; the scripts start none that way.
        public void StopCoroutine(string methodName) { }
        public void StopAllCoroutines() { Host.routines.ForEach(r => r.stopped |= r.owner == this); }
        public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, 0); }
        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Host.invokes.Add(new Host.Invocation { owner = this, method = methodName, due = Host.time + time, every = repeatRate, frame = Host.frame });
        }
    }

    public class Collider : Component { }
    public class Collision { public GameObject gameObject; public Collision(GameObject other) { gameObject = other; } }
    public class Rigidbody : Component { public bool isKinematic; public Vector3 velocity; }
    public class Animation : Component { public bool isPlaying; public void Play() { isPlaying = true; } }
    // The host hears a sound as a line naming its object.
    public class AudioSource : Component
    {
        public bool isPlaying;
        public void Play() { isPlaying = true; Console.WriteLine(gameObject.name + " plays"); }
        public void Stop() { if (isPlaying) Console.WriteLine(gameObject.name + " stops"); isPlaying = false; }
    }
    public class Animator : Component
    {
        Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public void SetBool(string name, bool value) { bools[name] = value; }
        public bool GetBool(string name) { return bools.TryGetValue(name, out bool v) && v; }
    }

    public struct RaycastHit { public Collider collider; public Transform transform; }

    public class GameObject : Object
    {
        public string name;
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            Host.objects.Add(this);
            Host.roots.Add(transform);
        }

        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return active && !destroyed && (transform.parent is null || transform.parent.gameObject.activeInHierarchy); } }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T { gameObject = this };
            components.Add(c);
            if (activeInHierarchy && !Host.loading) Host.Wake(this);
            return c;
        }
        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
        public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }

        // An object that becomes active in the hierarchy wakes at once.
        public void SetActive(bool value)
        {
            active = value;
            if (activeInHierarchy && !Host.loading) Host.Wake(this);
        }

        public static GameObject Find(string name) { return Host.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy); }
        public static GameObject FindGameObjectWithTag(string tag) { return Host.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy); }
        public static GameObject[] FindGameObjectsWithTag(string tag) { return Host.objects.Where(o => o.tag == tag && o.activeInHierarchy).ToArray(); }
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);

        // Setting the parent makes the object the parent's last child; null makes it a scene root.
        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                (parentTransform is null ? Host.roots : parentTransform.children).Remove(this);
                parentTransform = value;
                (value is null ? Host.roots : value.children).Add(this);
            }
        }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }
        public Transform Find(string name) { return children.FirstOrDefault(c => c.gameObject.name == name); }
        public Vector3 forward { get { return rotation * Vector3.forward; } }
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime;
    }

    public class WaitForSeconds { internal float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }

    public static class PlayerPrefs
    {
        internal static SortedDictionary<string, int> values = new SortedDictionary<string, int>();
        public static int GetInt(string key) { return values.TryGetValue(key, out int v) ? v : 0; }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static void DeleteAll() { values.Clear(); }
        // host's: the saved keys, for the host to show.
        public static IEnumerable<KeyValuePair<string, int>> All { get { return values; } }
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        // host's to set: the device's tilt, lying flat until the host says otherwise.
        public static Vector3 acceleration = new Vector3(0, 0, -1);
        public static bool GetKeyDown(KeyCode key) { return Host.keysDown.Contains(key); }
    }

    public static class Physics
    {
        const float Radius = 0.5f;

        // Nearest active collider whose position lies along the ray, within the distance and a
        // small fixed radius of it.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance)
        {
            hit = new RaycastHit();
            Vector3 dir = direction.normalized;
            float best = float.MaxValue;
            foreach (GameObject o in Host.objects.Where(o => o.activeInHierarchy))
            {
                Collider c = o.GetComponent<Collider>();
                Vector3 v = o.transform.position - origin;
                float along = Vector3.Dot(v, dir);
                if (c && along > 0 && along <= maxDistance && along < best && (v - dir * along).magnitude <= Radius)
                {
                    best = along;
                    hit = new RaycastHit { collider = c, transform = o.transform };
                }
            }
            return hit.collider;
        }
    }

    public static class AudioListener { public static float volume = 1; }
    public static class SleepTimeout { public const int NeverSleep = -1; }
    public static class Screen { public static int sleepTimeout; }

    public static class Application
    {
        public static void Quit() { Host.quit = true; }
        public static int loadedLevel { get { return SceneManager.GetActiveScene().buildIndex; } }
        public static void LoadLevel(int index) { SceneManager.LoadScene(index); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }

    // host's: the Unity player's loop. The host lays out each scene (SceneManager.sceneLoaded),
    // runs frames and delivers key presses, triggers and collisions.
    public static class Host
    {
        public const float FrameTime = 1f / 30;
        public static string[] buildScenes = new string[0];
        public static bool quit;
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Transform> roots = new List<Transform>();
        internal static List<GameObject> toDestroy = new List<GameObject>();
        internal static List<Routine> routines = new List<Routine>();
        internal static List<Invocation> invokes = new List<Invocation>();
        internal static HashSet<KeyCode> keysDown = new HashSet<KeyCode>(), keysPressed = new HashSet<KeyCode>();
        internal static bool loading;
        internal static int? sceneToLoad;
        internal static int frame;
        internal static double time;
        static Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

        internal class Routine { public MonoBehaviour owner; public IEnumerator body; public double due; public int frame; public bool stopped; }
        internal class Invocation { public MonoBehaviour owner; public string method; public double due; public float every; public int frame; }

        public static void PressKey(KeyCode key) { keysPressed.Add(key); }

        // Delivers a message, such as OnTriggerEnter with the other object's Collider, to the
        // object's scripts; an object inactive in the hierarchy gets none.
        public static void Send(GameObject target, string message, object arg)
        {
            if (!target.activeInHierarchy) return;
            foreach (MonoBehaviour b in target.components.OfType<MonoBehaviour>().ToList()) Call(b, message, arg);
        }

        // Loads a scene at once: the host's first load. Scripts load at the end of a frame.
        public static void Load(int index)
        {
            foreach (GameObject o in objects) o.destroyed = true;
            objects.Clear(); roots.Clear(); toDestroy.Clear(); routines.Clear(); invokes.Clear();
            SceneManager.active = index;
            loading = true;
            SceneManager.Loaded();
            loading = false;
            foreach (GameObject o in objects.ToList()) if (o.activeInHierarchy) Wake(o);
            RunStarts();
        }

        // One frame: every Update, then due coroutines and invokes, then Destroys and a scene load.
        public static void Frame()
        {
            frame++;
            Time.deltaTime = FrameTime * Time.timeScale;
            time += Time.deltaTime;
            keysDown = keysPressed;
            keysPressed = new HashSet<KeyCode>();
            RunStarts();
            foreach (MonoBehaviour b in Behaviours()) if (b.started && b.enabled && b.gameObject.activeInHierarchy) Call(b, "Update", null);
            foreach (Routine r in routines.ToList()) if (r.frame < frame && time >= r.due - 1e-6) Step(r, false);
            foreach (Invocation i in invokes.ToList())
            {
                if (!i.owner) { invokes.Remove(i); continue; }
                if (i.frame >= frame || time < i.due - 1e-6) continue;
                if (i.every > 0) i.due += i.every; else invokes.Remove(i);
                Call(i.owner, i.method, null);
            }
            foreach (GameObject o in toDestroy.ToList()) if (o) DestroyNow(o);
            toDestroy.Clear();
            keysDown.Clear();
            if (sceneToLoad is int index) { sceneToLoad = null; Load(index); }
        }

        static List<MonoBehaviour> Behaviours() { return objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList(); }

        static void RunStarts()
        {
            for (bool again = true; again; )
            {
                again = false;
                foreach (MonoBehaviour b in Behaviours())
                    if (!b.started && b.enabled && b.gameObject.activeInHierarchy)
                    {
                        Wake(b.gameObject);
                        b.started = again = true;
                        Call(b, "Start", null);
                    }
            }
        }

        internal static void Wake(GameObject o)
        {
            if (!o.activeInHierarchy) return;
            foreach (MonoBehaviour b in o.components.OfType<MonoBehaviour>().ToList())
                if (!b.awoken) { b.awoken = true; Call(b, "Awake", null); }
            foreach (Transform c in o.transform.children.ToList()) Wake(c.gameObject);
        }

        static void DestroyNow(GameObject o)
        {
            o.transform.parent = null;
            roots.Remove(o.transform);
            MarkDestroyed(o);
        }

        static void MarkDestroyed(GameObject o)
        {
            o.destroyed = true;
            objects.Remove(o);
            o.components.ForEach(c => c.destroyed = true);
            o.transform.children.ForEach(c => MarkDestroyed(c.gameObject));
        }

        // A coroutine waits for WaitForSeconds in scaled time, or for the next frame; it stops with
        // its object.
        internal static void Step(Routine r, bool first)
        {
            if (first) routines.Add(r);
            bool more = false;
            try { more = r.owner && r.owner.gameObject.activeInHierarchy && !r.stopped && r.body.MoveNext(); }
            catch (Exception e) { Report(e); }
            if (!more || r.stopped) { routines.Remove(r); return; }
            r.frame = frame;
            r.due = time + ((r.body.Current as WaitForSeconds)?.seconds ?? 0);
        }

        // Calls a script's method by name, private ones included, as Unity sends its messages.
        internal static void Call(MonoBehaviour b, string name, object arg)
        {
            int count = arg == null ? 0 : 1;
            var key = (b.GetType(), name, count);
            if (!methods.TryGetValue(key, out MethodInfo m))
                methods[key] = m = b.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == count);
            if (m == null) return;
            try { m.Invoke(b, arg == null ? null : new[] { arg }); }
            catch (TargetInvocationException e) { Report(e.InnerException); }
        }

        // As in Unity, an exception in a script is logged and the frame goes on.
        static void Report(Exception e)
        {
            Console.WriteLine(e.GetType().Name + ": " + e.Message + " " + e.StackTrace?.Split('\n')[0].Trim());
        }
    }
}
