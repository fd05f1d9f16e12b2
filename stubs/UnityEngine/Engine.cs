// Stand-in for the Unity engine: what is in play, and the frame that the host runs.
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
}
