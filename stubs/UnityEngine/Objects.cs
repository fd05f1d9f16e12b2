// Stand-in for the Unity engine: objects, their components and the body's physics.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        //an active copy, its components copied field by field, put into play
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            var g = original as GameObject;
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

        public void AddRelativeForce(Vector3 relative) => force += transform.rotation * relative;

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
