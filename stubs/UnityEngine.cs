// Stand-in for the Unity engine (the host program, not rebuilt): objects, components, their messages,
// frames, Invoke, coroutines, Destroy, Instantiate and level loading, plainly enough for the game's scripts to run.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
#pragma warning disable 660, 661
    public class Object
    {
        public string name;
        internal bool destroyed;

        // As in Unity, a destroyed object compares equal to null.
        static bool Dead(Object o) => o is null || o.destroyed;
        public static bool operator ==(Object a, Object b) => Dead(a) ? Dead(b) : !Dead(b) && ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override string ToString() => name;
        internal Object Copy() => (Object)MemberwiseClone();

        public static void Destroy(Object obj) { if (!Dead(obj)) Host.doomed.Add(obj); }
        public static void DontDestroyOnLoad(Object target) => ((target as GameObject) ?? ((Component)target).gameObject).keep = true;
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => Host.Copy(original, position, rotation);
        /// <summary>
        /// Includes components on inactive objects, unlike Unity, which by default leaves out
        /// objects that are not active.
        /// </summary>
        public static T[] FindObjectsOfType<T>() where T : Component => Host.world.SelectMany(g => g.GetComponents<T>()).ToArray();
    }
#pragma warning restore 660, 661

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool active = true, keep;
        public string tag = "Untagged";
        public int layer;
        public Transform transform { get; internal set; }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this, name = name };
            components.Add(transform);
            Host.world.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this, name = name };
            components.Add(c);
            if (!Host.building && activeInHierarchy) Host.Wake(c);
            return c;
        }
        public T GetComponent<T>() where T : class => GetComponents<T>().FirstOrDefault();
        public T[] GetComponents<T>() where T : class => components.Where(c => !c.destroyed).OfType<T>().ToArray();
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);
        public bool CompareTag(string tag) => this.tag == tag;

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            active = value;
            if (!Host.building && was != activeInHierarchy) Host.Activate(this, value);
        }

        /// <summary>
        /// Any tag string is accepted here; Unity throws when asked for a tag that is not defined
        /// in its tag list.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => Host.world.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);

        public void SendMessage(string methodName, object value = null)
        {
            // A message that no component has is dropped silently, unlike Unity, whose SendMessage
            // logs an error by default when nothing receives it.
            if (activeInHierarchy)
                foreach (var c in components.ToArray()) Host.Send(c, methodName, value);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        internal bool awoken, started;
        public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();
        public T[] GetComponentsInChildren<T>() where T : class =>
            transform.Tree().Where(t => t.gameObject.activeInHierarchy).SelectMany(t => t.gameObject.GetComponents<T>()).ToArray();
        public bool CompareTag(string tag) => gameObject.CompareTag(tag);
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field: setting it sends neither OnEnable nor OnDisable, unlike Unity, where
        /// changing enabled does.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public void Invoke(string methodName, float time) => Host.invokes.Add((this, methodName, Time.clock + time));

        /// <summary>
        /// Returns nothing, unlike Unity, which hands back a Coroutine object.
        /// </summary>
        public void StartCoroutine(string methodName, object value)
        {
            // Runs to its first yield now, then one step a frame; `yield return 0` waits a frame.
            var routine = (IEnumerator)Host.Send(this, methodName, value);
            if (routine != null && routine.MoveNext()) Host.routines.Add((this, routine));
        }

        public static void print(object message) => Debug.Log(message);
    }

    public class Transform : Component
    {
        internal Transform parentField;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Quaternion localRotation = Quaternion.identity;

        // Reparenting keeps the world position and rotation, as in Unity.
        public Transform parent
        {
            get => parentField;
            set
            {
                var p = position;
                var r = rotation;
                parentField?.children.Remove(this);
                parentField = value;
                value?.children.Add(this);
                position = p;
                rotation = r;
            }
        }
        public Transform root => parent == null ? this : parent.root;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        public Vector3 position
        {
            // Parents' localScale is ignored here, unlike Unity, where a parent's scale also
            // stretches its children's offsets.
            get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
            set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
        }
        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value.x, value.y, value.z); }
        public Vector3 forward => rotation * new Vector3(0, 0, 1);

        public void Rotate(Vector3 eulers) => localRotation = localRotation * Quaternion.Euler(eulers.x, eulers.y, eulers.z);
        public void Translate(float x, float y, float z) => position += rotation * new Vector3(x, y, z);

        internal IEnumerable<Transform> Tree() => new[] { this }.Concat(children.ToArray().SelectMany(c => c.Tree()));
    }

    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        /// <summary>
        /// The type is ignored: adding this component adds nothing with it, unlike Unity, which
        /// adds the required component too.
        /// </summary>
        public RequireComponent(Type type) { }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Time
    {
        internal static double clock, real;
        public static float time => (float)clock;
        /// <summary>
        /// Keeps the frame's scaled length even inside FixedUpdate, unlike Unity, where it reads as
        /// fixedDeltaTime there.
        /// </summary>
        public static float deltaTime { get; internal set; }
        public static float timeScale = 1f;
        public static float realtimeSinceStartup => (float)real;
        public static float fixedDeltaTime = 0.02f;
    }

    public enum RuntimePlatform { LinuxPlayer, OSXWebPlayer, WindowsWebPlayer, WebGLPlayer }

    public static class Application
    {
        // The player this runs as; the host may run it as another (a test, as a web player).
        public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
        public static int loadedLevel { get; internal set; }
        public static void LoadLevel(int index) => Host.pending = index;
        /// <summary>
        /// Prints the script with a prefix, where Unity's web player would run it as JavaScript in
        /// the page.
        /// </summary>
        public static void ExternalEval(string script) => Console.WriteLine("[web page] " + script);
    }

    /// <summary>The host's side: registers each level's builder, loads levels and runs frames.</summary>
    public static class Host
    {
        internal static List<GameObject> world = new List<GameObject>();
        internal static List<Object> doomed = new List<Object>();
        internal static List<(MonoBehaviour who, string what, double when)> invokes = new List<(MonoBehaviour, string, double)>();
        internal static List<(MonoBehaviour who, IEnumerator routine)> routines = new List<(MonoBehaviour, IEnumerator)>();
        internal static bool building;
        internal static int? pending;
        static readonly Dictionary<int, Action> levels = new Dictionary<int, Action>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static double fixedClock;

        public static void Register(int index, Action build) => levels[index] = build;

        public static GameObject Find(string name) => world.FirstOrDefault(g => g.name == name);

        /// <summary>Takes an object out of the level as an asset (a prefab): it gets no messages until copied.</summary>
        public static void Prefab(GameObject g)
        {
            foreach (var t in g.transform.Tree()) world.Remove(t.gameObject);
        }

        public static void Reset()
        {
            foreach (var g in world.ToArray()) Kill(g);
            doomed.Clear(); invokes.Clear(); routines.Clear();
            pending = null;
            Time.clock = Time.real = fixedClock = 0;
            Time.timeScale = 1f;
            Application.platform = RuntimePlatform.LinuxPlayer;
            Input.Reset();
            AudioController.volumes.Clear();
            GameJolt.API.Scores.tables.Clear();
            GameJolt.API.Manager.Instance.CurrentUser = null;
        }

        /// <summary>Loads a level: every object not kept by DontDestroyOnLoad goes, the level is built and woken.</summary>
        public static void Load(int index, bool announce = false)
        {
            foreach (var g in world.ToArray())
                if (!g.destroyed && !g.transform.root.gameObject.keep) Kill(g);
            int first = world.Count;
            building = true;
            levels[index]();
            building = false;
            Application.loadedLevel = index;
            foreach (var g in world.Skip(first).Where(g => g.transform.parent == null && g.active).ToArray()) Activate(g, true);
            if (announce)
                foreach (var g in world.ToArray()) g.SendMessage("OnLevelWasLoaded", index);
        }

        /// <summary>Runs one frame of the given length in seconds.</summary>
        public static void Frame(float seconds)
        {
            Time.deltaTime = seconds * Time.timeScale;
            for (fixedClock += Time.deltaTime; fixedClock >= Time.fixedDeltaTime - 1e-5; fixedClock -= Time.fixedDeltaTime)
                foreach (var c in Live().Where(c => c.started).ToArray()) Send(c, "FixedUpdate");
            foreach (var i in invokes.Where(i => i.when <= Time.clock + 1e-4).OrderBy(i => i.when).ToArray())
            {
                invokes.Remove(i);
                if (i.who != null) Send(i.who, i.what);
            }
            foreach (var c in Live().Where(c => !c.started).ToArray())
                if (Alive(c))
                {
                    c.started = true;
                    Send(c, "Start");
                }
            foreach (var c in Live().Where(c => c.started).ToArray())
                if (Alive(c)) Send(c, "Update");
            foreach (var r in routines.ToArray())
                if (r.who == null || !r.routine.MoveNext()) routines.Remove(r);
            foreach (var o in doomed.ToArray())
            {
                if (o is GameObject g) { if (!g.destroyed) Kill(g); }
                else { o.destroyed = true; ((Component)o).gameObject.components.Remove((Component)o); }
            }
            doomed.Clear();
            Input.EndFrame();
            Time.clock += Time.deltaTime;
            Time.real += seconds;
            if (pending is int level)
            {
                pending = null;
                Load(level, true);
            }
        }

        /// <summary>Hands a contact between two objects to both, as physics would: `speed` is the impact speed.</summary>
        public static void Collide(GameObject a, GameObject b, float speed)
        {
            foreach (var (self, other) in new[] { (b, a), (a, b) })
            {
                var normal = (self.transform.position - other.transform.position).normalized;
                var point = (self.transform.position + other.transform.position) * 0.5f;
                self.SendMessage("OnCollisionEnter", new Collision
                {
                    gameObject = other, rigidbody = other.GetComponent<Rigidbody>(), relativeVelocity = normal * speed,
                    contacts = new[] { new ContactPoint { point = point, normal = normal } }
                });
            }
        }

        /// <summary>Hands a trigger entering or leaving to both objects.</summary>
        public static void Trigger(GameObject a, GameObject b, bool enter)
        {
            a.SendMessage(enter ? "OnTriggerEnter" : "OnTriggerExit", b.GetComponent<Collider>());
            b.SendMessage(enter ? "OnTriggerEnter" : "OnTriggerExit", a.GetComponent<Collider>());
        }

        // A component hidden or destroyed earlier in the frame gets no more messages in it.
        static bool Alive(Component c) => !c.destroyed && c.gameObject.activeInHierarchy && (!(c is Behaviour b) || b.enabled);
        static IEnumerable<Component> Live() => world.ToArray().SelectMany(g => g.components.ToArray()).Where(Alive);

        internal static void Wake(Component c)
        {
            if (!c.awoken)
            {
                c.awoken = true;
                Send(c, "Awake");
            }
            if (!(c is Behaviour b) || b.enabled) Send(c, "OnEnable");
        }

        internal static void Activate(GameObject g, bool on)
        {
            foreach (var c in g.components.ToArray())
                if (on) Wake(c);
                else if (!(c is Behaviour b) || b.enabled) Send(c, "OnDisable");
            foreach (var t in g.transform.children.ToArray())
                if (t.gameObject.active && (!on || t.gameObject.activeInHierarchy)) Activate(t.gameObject, on);
        }

        static void Kill(GameObject g)
        {
            if (g.activeInHierarchy) Activate(g, false);
            g.transform.parentField?.children.Remove(g.transform);
            foreach (var t in g.transform.Tree())
            {
                t.gameObject.destroyed = true;
                t.gameObject.components.ForEach(c => c.destroyed = true);
                world.Remove(t.gameObject);
            }
        }

        /// <summary>Calls a message by name on private or public methods, as Unity does; an exception is logged.</summary>
        internal static object Send(Component c, string name, object arg = null)
        {
            var type = c.GetType();
            if (!methods.TryGetValue((type, name), out var m))
            {
                for (var t = type; m == null && t != null; t = t.BaseType)
                    m = t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                        .FirstOrDefault(x => x.Name == name);
                methods[(type, name)] = m;
            }
            try
            {
                return m?.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { arg });
            }
            catch (TargetInvocationException e)
            {
                Console.WriteLine($"{e.InnerException.GetType().Name} in {type.Name}.{name}: {e.InnerException.Message}");
                return null;
            }
        }

        // Copies a GameObject with its children and components; fields that point inside it point at the copies.
        internal static T Copy<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            var map = new Dictionary<Object, Object>();
            var copy = Clone((original as GameObject) ?? (original as Component).gameObject, map);
            copy.transform.parentField = null;
            foreach (var o in map.Values)
                for (var t = o.GetType(); t != null; t = t.BaseType)
                    foreach (var f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    {
                        var v = f.GetValue(o);
                        if (v is Object x && map.TryGetValue(x, out var y)) f.SetValue(o, y);
                        else if (v is Object[] a)
                        {
                            var b = (Object[])a.Clone();
                            for (int i = 0; i < b.Length; i++)
                                if (b[i] is object && map.TryGetValue(b[i], out var z)) b[i] = z;
                            f.SetValue(o, b);
                        }
                    }
            copy.transform.localPosition = position;
            copy.transform.localRotation = rotation;
            if (copy.active && !building) Activate(copy, true);
            // The copy keeps the original's name, unlike Unity, which appends (Clone) to it.
            return (T)(original is GameObject ? copy : map[original]);
        }

        static GameObject Clone(GameObject g, Dictionary<Object, Object> map)
        {
            var n = (GameObject)g.Copy();
            map[g] = n;
            world.Add(n);
            n.components = new List<Component>();
            n.keep = false;
            foreach (var c in g.components)
            {
                var k = (Component)c.Copy();
                k.awoken = k.started = false;
                k.gameObject = n;
                map[c] = k;
                n.components.Add(k);
            }
            n.transform = (Transform)map[g.transform];
            n.transform.children = new List<Transform>();
            foreach (var child in g.transform.children)
            {
                var cc = Clone(child.gameObject, map);
                cc.transform.parentField = n.transform;
                n.transform.children.Add(cc.transform);
            }
            return n;
        }
    }
}

// The scripts import this namespace; nothing in it is called.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager { }
}
