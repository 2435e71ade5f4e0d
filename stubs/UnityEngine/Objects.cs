// Plain stand-in for the Unity engine: the objects, components and values that the game's scripts use.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }
        internal bool destroyed;

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b) =>
            a is null || a.destroyed ? b is null || b.destroyed : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => other is Object o && this == o;
        public override int GetHashCode() => base.GetHashCode();

        /// <summary>Copies a prefab and its children into the scene; references among them point to the copies.</summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            var source = original as GameObject;
            var from = source.transform.position;
            var map = new Dictionary<Object, Object>();
            // The rotation argument is ignored here, unlike Unity, which applies it to the copy.
            var copy = Clone(source, new Vector3(position.x - from.x, position.y - from.y, position.z - from.z), map);
            copy.name = source.name + "(Clone)";
            foreach (var pair in map.Where(p => p.Key is Component))
                foreach (var field in pair.Key.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                {
                    var value = field.GetValue(pair.Key);
                    field.SetValue(pair.Value, value is Object o && map.TryGetValue(o, out var mapped) ? mapped : value);
                }
            return copy as T;
        }

        static GameObject Clone(GameObject source, Vector3 shift, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name) { tag = source.tag };
            map[source] = copy;
            var p = source.transform.position;
            copy.transform.position = new Vector3(p.x + shift.x, p.y + shift.y, p.z + shift.z);
            copy.transform.localScale = source.transform.localScale;
            foreach (var component in source.components)
                map[component] = copy.Attach((Component)Activator.CreateInstance(component.GetType()));
            foreach (var child in source.transform.children)
                Clone(child.gameObject, shift, map).transform.parent = copy.transform;
            return copy;
        }

        /// <summary>Removes a game object and its children at the end of the frame; null does nothing.</summary>
        public static void Destroy(Object obj)
        {
            // Only game objects are queued; destroying a component does nothing in this stub,
            // unlike Unity, which removes that component from its object.
            if (obj is GameObject g) Engine.doomed.Add(g);
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform = new Transform();
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform.gameObject = this;
            Engine.scene.Add(this);
        }

        public static GameObject Find(string name) => Engine.scene.FirstOrDefault(g => g.name == name);

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new() => (T)Attach(new T());

        internal Component Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            return component;
        }
    }

    public class Transform
    {
        /// <summary>
        /// Position is a plain world position: moving a parent leaves its children in place in this
        /// stub, unlike Unity, where children move with it.
        /// </summary>
        public Vector3 position;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Quaternion rotation;
        internal GameObject gameObject;
        internal readonly List<Transform> children = new List<Transform>();
        Transform up;

        public Transform parent
        {
            get => up;
            // Setting parent to null throws here, unlike Unity, where it detaches the transform,
            // and the old parent keeps this child in its list.
            set { up = value; value.children.Add(this); }
        }
    }

    public class Component : Object
    {
        internal GameObject gameObject;
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        /// <summary>Calls the named method of this script once the time has passed.</summary>
        public void Invoke(string methodName, float time) => Engine.Later(this, methodName, time);
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public Vector3(float x, float y) : this(x, y, 0) { }
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    }

    public struct Quaternion { }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1;

        /// <summary>Unity's default force mode on a body of mass 1: the force acts over one step.</summary>
        public void AddForce(Vector2 force)
        {
            velocity.x += force.x * Engine.Step;
            velocity.y += force.y * Engine.Step;
        }
    }

    /// <summary>A box of a size around its object's position.</summary>
    public class Collider2D : Component
    {
        public Vector2 size = new Vector2(1, 1);
        public bool isTrigger;

        internal bool Overlaps(Collider2D other)
        {
            Vector3 a = transform.position, b = other.transform.position;
            // The overlap ignores the transform's scale, unlike Unity, whose box colliders grow
            // and shrink with it.
            return Math.Abs(a.x - b.x) < (size.x + other.size.x) / 2 && Math.Abs(a.y - b.y) < (size.y + other.size.y) / 2;
        }
    }

    public class Animator : Component
    {
        /// <summary>The triggers set, for the host to read.</summary>
        public List<string> triggers { get; } = new List<string>();
        public void SetTrigger(string name) => triggers.Add(name);
    }

    public class AudioSource : Component
    {
        public void Play() => Engine.log("sound " + gameObject.name);
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }
}

namespace UnityEngine.SceneManagement
{
    // Only here so that the namespace, which the scripts name, exists.
    internal static class SceneManager { }
}
