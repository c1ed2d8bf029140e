// Stands in for the Unity engine: objects, components and behaviours. Own code, written from the
// callers in src/; Engine.cs runs them.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            // Only a GameObject can be cloned here; Unity's Instantiate also takes a component and
            // clones that component's object.
            GameObject prefab = (GameObject)original;
            GameObject clone = new GameObject(prefab.name + "(Clone)");
            clone.tag = prefab.tag;
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            clone.transform.localScale = prefab.transform.localScale;
            foreach (Component component in prefab.components)
            {
                if (!(component is Transform))
                {
                    clone.Attach(component.Copy());
                }
            }
            return clone;
        }

        public static void Destroy(Object obj)
        {
            // Only a GameObject is accepted: destroying a component, which Unity allows and which
            // removes just that component, fails the cast here.
            Engine.doomed.Add((GameObject)obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            Engine.kept.Add((GameObject)target);
        }

        // A destroyed object compares equal to null and tests false, as in Unity.
        public static implicit operator bool(Object obj)
        {
            return !ReferenceEquals(obj, null) && !obj.destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            if (!a || !b)
            {
                return !a && !b;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return base.Equals(other);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }

    public class GameObject : Object
    {
        /// <summary>
        /// Any string is taken as a tag, where Unity throws for a tag that is not defined in the
        /// project.
        /// </summary>
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        internal readonly bool inScene;

        public GameObject(string name) : this(name, true)
        {
        }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            this.inScene = inScene;
            transform = (Transform)Attach(new Transform());
            if (inScene)
            {
                Engine.objects.Add(this);
            }
        }

        internal Component Attach(Component component)
        {
            component.owner = this;
            components.Add(component);
            // Awake runs at once in the scene; a prefab's behaviours wait for their clones.
            if (inScene && component is MonoBehaviour behaviour)
            {
                Engine.behaviours.Add(behaviour);
                Engine.Call(behaviour, "Awake");
            }
            return component;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            return (T)Attach(new T());
        }

        public T GetComponent<T>() where T : class
        {
            foreach (Component component in components)
            {
                if (component is T found)
                {
                    return found;
                }
            }
            return null;
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            GameObject[] found = FindGameObjectsWithTag(tag);
            // A tag nothing carries gives null here even when no such tag is defined, where Unity
            // throws for an undefined tag.
            return found.Length > 0 ? found[0] : null;
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Engine.objects.FindAll(o => o.tag == tag).ToArray();
        }

        public static GameObject Find(string name)
        {
            return Engine.objects.Find(o => o.name == name);
        }
    }

    public class Component : Object
    {
        internal GameObject owner;

        public GameObject gameObject
        {
            get { return owner; }
        }

        public Transform transform
        {
            get { return owner.transform; }
        }

        public new string name
        {
            get { return owner.name; }
        }

        public string tag
        {
            get { return owner.tag; }
        }

        public T GetComponent<T>() where T : class
        {
            return owner.GetComponent<T>();
        }

        // Calls the method of that name, private ones too, on every behaviour of this object.
        public void SendMessage(string methodName, object value)
        {
            foreach (Component component in owner.components.ToArray())
            {
                if (component is MonoBehaviour behaviour)
                {
                    Engine.Call(behaviour, methodName, value);
                }
            }
        }

        internal Component Copy()
        {
            return (Component)MemberwiseClone();
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        public void Invoke(string methodName, float time)
        {
            Engine.invocations.Add((this, methodName, Time.time + time));
        }
    }

    public enum Space
    {
        World
    }

    public struct Quaternion
    {
        // Only the rotation's angles: the scripts only pass rotations on.
        public Vector3 eulerAngles;
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Vector3 localScale = new Vector3(1, 1, 1);
        Vector3 angles;

        // Read back between 0 and 360, as Unity does.
        public Vector3 eulerAngles
        {
            get { return new Vector3(Repeat(angles.x), Repeat(angles.y), Repeat(angles.z)); }
            set { angles = value; }
        }

        public Quaternion rotation
        {
            get { return new Quaternion { eulerAngles = eulerAngles }; }
            set { angles = value.eulerAngles; }
        }

        // The object's local y axis, turned by the rotation about z.
        public Vector3 up
        {
            get
            {
                float angle = angles.z * Mathf.Deg2Rad;
                return new Vector3(-Mathf.Sin(angle), Mathf.Cos(angle), 0);
            }
        }

        public void Translate(float x, float y, float z, Space relativeTo)
        {
            position += new Vector3(x, y, z);
        }

        public void Rotate(Vector3 eulers)
        {
            angles += eulers;
        }

        static float Repeat(float angle)
        {
            return ((angle % 360) + 360) % 360;
        }
    }
}
