// Stand-in for the Unity engine: objects and their components, what is in play, and the frame
// that the host runs.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public static List<GameObject> play = new();
        public static string scene;
        internal static string loading;
        internal static readonly Dictionary<(MonoBehaviour, string), (float due, float rate)> invokes = new();
        internal static readonly Dictionary<GameObject, float> destroys = new();
        static readonly HashSet<MonoBehaviour> started = new();
        static HashSet<(Collider, Collider)> touching = new();

        public static void Frame()
        {
            if (loading != null)
            {
                play = SceneManagement.SceneManager.buildSettings[scene = loading]().ToList();
                loading = null;
                invokes.Clear();
                destroys.Clear();
                started.Clear();
            }
            foreach (var b in InPlay<MonoBehaviour>())
                if (started.Add(b)) Call(b, "Start");
            // Physics and FixedUpdate run once a frame and only at time scale 1, whereas Unity
            // runs FixedUpdate as often as scaled time calls for, at any nonzero scale.
            if (Time.timeScale == 1)
            {
                Time.fixedStep = true;
                Send("FixedUpdate");
                Time.fixedStep = false;
                foreach (var body in InPlay<Rigidbody>()) body.Step();
                var colliders = InPlay<Collider>();
                var now = new HashSet<(Collider, Collider)>();
                for (int i = 0; i < colliders.Count; i++)
                    for (int j = i + 1; j < colliders.Count; j++)
                    {
                        var (a, b) = (colliders[i], colliders[j]);
                        // Any two overlapping spheres send OnTriggerEnter to both objects when
                        // they start touching; in Unity this message needs a trigger collider and
                        // a Rigidbody on one of the two.
                        if ((a.transform.position - b.transform.position).magnitude < a.radius + b.radius && now.Add((a, b)) && !touching.Contains((a, b)))
                        {
                            Message(a.gameObject, b);
                            Message(b.gameObject, a);
                        }
                    }
                touching = now;
            }
            Send("Update");
            foreach (var ((b, name), (due, rate)) in invokes.ToList())
                if (due <= Time.time + 0.001f)
                {
                    invokes[(b, name)] = (due + rate, rate);
                    Call(b, name);
                }
            Send("LateUpdate");
            foreach (var (g, due) in destroys.ToList())
                if (due <= Time.time + 0.001f)
                {
                    play.Remove(g);
                    destroys.Remove(g);
                }
            Time.time += 0.02f * Time.timeScale;
            Input.before = new(Input.held);
        }

        internal static List<T> InPlay<T>() => play.Where(g => g.activeSelf).SelectMany(g => g.components).OfType<T>().ToList();

        static void Send(string name) => InPlay<MonoBehaviour>().ForEach(b => Call(b, name));

        static void Message(GameObject g, Collider other) => g.components.OfType<MonoBehaviour>().ToList().ForEach(b => Call(b, "OnTriggerEnter", other));

        static void Call(MonoBehaviour b, string name, params object[] args)
        {
            if (b.gameObject.activeSelf && play.Contains(b.gameObject))
                b.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(b, args);
        }
    }

    public class Object
    {
        //an active copy, its components copied field by field, put into play
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            var g = original as GameObject;
            // The copy is always active and its components are copied field by field with no
            // remapping of references, while Unity keeps the original's active state and remaps
            // references inside the cloned hierarchy.
            var copy = new GameObject(g.name) { tag = g.tag, transform = { position = position, rotation = rotation } };
            copy.components.AddRange(g.components.Select(c => c.Copy(copy)));
            Engine.play.Add(copy);
            return copy as T;
        }

        //taken out of play t seconds of scaled time later
        public static void Destroy(Object obj, float t) => Engine.destroys[obj as GameObject] = Time.time + t;

        public static T FindObjectOfType<T>() where T : Object => Engine.InPlay<T>().FirstOrDefault();
    }

    public class GameObject : Object
    {
        public string name, tag = "Untagged";
        public readonly Transform transform = new();
        public bool activeSelf = true;
        internal readonly List<Component> components = new();

        public GameObject(string name) { this.name = name; }

        public bool CompareTag(string tag) => this.tag == tag;
        public void SetActive(bool value) => activeSelf = value;
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            return c;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal Component Copy(GameObject owner)
        {
            var c = (Component)MemberwiseClone();
            c.gameObject = owner;
            return c;
        }
    }

    public class Transform
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;

        public void RotateAround(Vector3 point, Vector3 axis, float angle) =>
            position = point + Quaternion.AngleAxis(angle, axis) * (position - point);
    }

    public class MonoBehaviour : Component
    {
        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            Engine.invokes[(this, methodName)] = (Time.time + time, repeatRate);

        public void CancelInvoke(string methodName) => Engine.invokes.Remove((this, methodName));
    }

    //mass 1, no drag, no gravity
    public class Rigidbody : Component
    {
        private Vector3 velocity, force;

        public void AddForce(Vector3 force) => this.force += force;

        internal void Step()
        {
            velocity += force * 0.02f;
            transform.position += velocity * 0.02f;
            force = new Vector3();
        }
    }

    //a sphere
    public class Collider : Component
    {
        public float radius;
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }
}
