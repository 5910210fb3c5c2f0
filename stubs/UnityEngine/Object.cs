// Stands in for the Unity engine: objects, game objects, components and behaviours.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string objectName = string.Empty;
        internal bool destroyed;

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        static bool IsNull(Object o)
        {
            return ReferenceEquals(o, null) || o.destroyed;
        }

        // A destroyed object equals null, as in Unity.
        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a);
            bool bn = IsNull(b);
            if (an || bn)
            {
                return an && bn;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object exists)
        {
            return !IsNull(exists);
        }

        public override bool Equals(object other)
        {
            return other == null ? IsNull(this) : ReferenceEquals(this, other);
        }

        public override int GetHashCode()
        {
            return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
        }

        public override string ToString()
        {
            return name;
        }

        public static void Destroy(Object obj)
        {
            Host.Destroy(obj, 0f);
        }

        public static void Destroy(Object obj, float t)
        {
            Host.Destroy(obj, t);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null)
            {
                go.transform.root.gameObject.keep = true;
            }
        }

        /// <summary>
        /// Unity can also instantiate a component and clone its game object, but this stub casts to
        /// GameObject, so passing a component throws InvalidCastException.
        /// </summary>
        public static Object Instantiate(Object original)
        {
            return Host.Instantiate((GameObject)original);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject go = Host.Instantiate((GameObject)original);
            go.transform.position = position;
            go.transform.rotation = rotation;
            return go;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool templateRoot;
        internal bool keep;
        public string tag = "Untagged";

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            Add(new Transform());
            Host.Register(this);
        }

        public Transform transform { get { return (Transform)components[0]; } }

        public GameObject gameObject { get { return this; } }

        // A prefab, or a part of one.
        internal bool template
        {
            get { return templateRoot || (transform.parent != null && transform.parent.gameObject.template); }
        }

        internal Component Add(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = (T)Add(new T());
            Host.Added(c);
            return c;
        }

        public T GetComponent<T>() where T : Component
        {
            foreach (Component c in components)
            {
                if (c is T t && !c.destroyed)
                {
                    return t;
                }
            }
            return null;
        }

        public T[] GetComponentsInChildren<T>() where T : Component
        {
            List<T> list = new List<T>();
            foreach (Transform t in transform.Hierarchy())
            {
                foreach (Component c in t.gameObject.components)
                {
                    if (c is T found && !c.destroyed)
                    {
                        list.Add(found);
                    }
                }
            }
            return list.ToArray();
        }

        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
        public Animation animation { get { return GetComponent<Animation>(); } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }
        public Light light { get { return GetComponent<Light>(); } }
        public Camera camera { get { return GetComponent<Camera>(); } }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform { get { return gameObject.transform; } }

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public string tag
        {
            get { return gameObject.tag; }
            set { gameObject.tag = value; }
        }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }

        public T[] GetComponentsInChildren<T>() where T : Component
        {
            return gameObject.GetComponentsInChildren<T>();
        }

        public Renderer renderer { get { return gameObject.renderer; } }
        public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
        public Animation animation { get { return gameObject.animation; } }
        public AudioSource audio { get { return gameObject.audio; } }
        public Light light { get { return gameObject.light; } }
        public Camera camera { get { return gameObject.camera; } }

        // What Instantiate copies into a new component of the same type; `map` points references
        // into the original's hierarchy at the copy's own objects.
        internal virtual void CopyFrom(Component original, Func<object, object> map)
        {
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;
        public bool useGUILayout = true;

        /// <summary>
        /// Unity sends this to Debug.Log, while this stub writes the message to standard error.
        /// </summary>
        public static void print(object message)
        {
            Console.Error.WriteLine(message);
        }

        // Instantiate copies the public fields, as Unity copies what a scene or prefab stores.
        internal override void CopyFrom(Component original, Func<object, object> map)
        {
            for (Type t = GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
                {
                    f.SetValue(this, map(f.GetValue(original)));
                }
            }
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName)
        {
        }
    }
}
