// Stand-in for the Unity engine's input, physics, animator and screen components (UnityEngine and
// UnityEngine.UI): plain data and simple behaviour. Contacts and triggers are handed in by the host.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum KeyCode { None, A, D, E, J, Q, S, W, Space }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
    }

    /// <summary>The keys and fingers the host holds down; the host sets them between frames.</summary>
    public static class Input
    {
        static HashSet<KeyCode> held = new HashSet<KeyCode>(), before = new HashSet<KeyCode>();
        static readonly SortedDictionary<int, Vector2> fingers = new SortedDictionary<int, Vector2>();

        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => held.Contains(key) && !before.Contains(key);
        public static bool GetKeyUp(KeyCode key) => !held.Contains(key) && before.Contains(key);
        public static Touch[] touches => fingers.Select(f => new Touch { fingerId = f.Key, position = f.Value }).ToArray();

        public static void SetKey(KeyCode key, bool down) { if (down) held.Add(key); else held.Remove(key); }
        /// <summary>Puts a finger down or moves it; null lifts it.</summary>
        public static void SetTouch(int fingerId, Vector2? position) { if (position is Vector2 p) fingers[fingerId] = p; else fingers.Remove(fingerId); }
        internal static void EndFrame() => before = new HashSet<KeyCode>(held);
        internal static void Reset() { held.Clear(); before.Clear(); fingers.Clear(); }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool isKinematic, detectCollisions = true;
        public float mass = 1f, drag, angularDrag = 0.05f;
        Vector3 force, torque, spin; // spin in degrees a second
        bool sleeping;

        public void AddForce(Vector3 f) { force += f; sleeping = false; }
        public void AddTorque(float x, float y, float z) { torque += new Vector3(x, y, z); sleeping = false; }
        public void Sleep() { velocity = spin = Vector3.zero; sleeping = true; }
        public bool IsSleeping() => sleeping;

        // Each fixed step the forces gathered since the last one move the body.
        void FixedUpdate()
        {
            float dt = Time.fixedDeltaTime;
            if (!isKinematic)
            {
                // No gravity and no collisions here, unlike Unity, where a non-kinematic body
                // falls under gravity by default; only forces, torque and drag move it.
                velocity = (velocity + force * (dt / mass)) * Math.Max(0f, 1f - drag * dt);
                spin = (spin + torque * (dt / mass)) * Math.Max(0f, 1f - angularDrag * dt);
                if (spin.magnitude > 401f) spin = spin.normalized * 401f; // Unity's 7 radians a second
                transform.position += velocity * dt;
                transform.rotation = Quaternion.Euler(spin.x * dt, spin.y * dt, spin.z * dt) * transform.rotation;
            }
            force = torque = Vector3.zero;
        }
    }

    /// <summary>A sphere of `radius` around its object, for raycasts.</summary>
    public class Collider : Component
    {
        public bool enabled = true;
        /// <summary>
        /// Unity's Collider has no radius; here each collider, capsule and character controller
        /// included, is a sphere of this radius.
        /// </summary>
        public float radius = 0.5f;
    }
    public class CapsuleCollider : Collider { }
    public class CharacterController : Collider { }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
        public float distance;
    }

    public struct ContactPoint
    {
        public Vector3 point, normal;
    }

    public class Collision
    {
        public GameObject gameObject;
        public Rigidbody rigidbody;
        public Transform transform => gameObject.transform;
        public ContactPoint[] contacts;
        public Vector3 relativeVelocity;
    }

    public static class Physics
    {
        /// <summary>The nearest active collider on the mask's layers that the ray passes within `maxDistance`.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default;
            var d = direction.normalized;
            foreach (var c in Host.world.Where(g => g.activeInHierarchy && (layerMask & 1 << g.layer) != 0)
                         .SelectMany(g => g.GetComponents<Collider>()).Where(c => c.enabled))
            {
                var to = c.transform.position - origin;
                float along = to.x * d.x + to.y * d.y + to.z * d.z;
                // The hit point is the ray's closest point to the centre, not the surface point
                // Unity gives. A sphere containing the origin still counts if its centre is ahead,
                // which Unity skips.
                if (along >= 0 && along <= maxDistance && (to - d * along).sqrMagnitude <= c.radius * c.radius)
                {
                    maxDistance = along;
                    hitInfo = new RaycastHit { collider = c, point = origin + d * along, distance = along };
                }
            }
            return hitInfo.collider != null;
        }
    }

    public struct AnimatorStateInfo { }

    public abstract class StateMachineBehaviour
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        readonly List<(string parameter, float length, StateMachineBehaviour behaviour)> states = new List<(string, float, StateMachineBehaviour)>();
        (string parameter, float length, StateMachineBehaviour behaviour)? current;
        float left;

        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out var v) && v;
        public void SetFloat(string name, float value) => floats[name] = value;
        public float GetFloat(string name) => floats.TryGetValue(name, out var v) ? v : 0f;

        /// <summary>The host's set-up: a state entered while its bool parameter is true and left after `length` seconds.</summary>
        public void AddState(string boolParameter, float length, StateMachineBehaviour behaviour) => states.Add((boolParameter, length, behaviour));

        void Update()
        {
            if (current.HasValue)
            {
                if ((left -= Time.deltaTime) > 0f) return;
                var running = current.Value.behaviour;
                current = null;
                running.OnStateExit(this, default, 0);
            }
            foreach (var s in states.Where(s => GetBool(s.parameter)).Take(1))
            {
                current = s;
                left = s.length;
                s.behaviour.OnStateEnter(this, default, 0);
            }
        }

        public override string ToString() => string.Join(" ", bools.Select(p => $"{p.Key}={p.Value}").Concat(floats.Select(p => $"{p.Key}={p.Value:0.##}")));
    }

    public class ParticleSystem : Component
    {
        public float emissionRate;
        public int particleCount;
        /// <summary>
        /// Emit only raises the count, which never falls, unlike Unity, where particles die after
        /// their lifetime.
        /// </summary>
        public void Emit(int count) => particleCount += count;
    }

    public class Material : Object
    {
        public Color color;
    }

    public class Renderer : Component
    {
        /// <summary>
        /// A plain shared field, unlike Unity, whose Renderer.material gives the renderer its own
        /// copy on first use.
        /// </summary>
        public Material material;
    }

    public class TextMesh : Component
    {
        public string text;
        public Color color = Color.white;
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Color color = Color.white;
    }

    public class Text : Behaviour
    {
        public string text = "";
        public Color color = Color.white;
        public int fontSize = 14;
    }

    public class InputField : Behaviour
    {
        public string text = "";
        public Text textComponent;
        // Typing comes from the host, which sets `text`.
        public void ActivateInputField() { }
    }
}
