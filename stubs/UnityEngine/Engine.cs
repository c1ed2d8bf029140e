// Stands in for the Unity engine's player loop: the host's side, which runs frames in Unity's
// order and holds the objects of the loaded scene.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly HashSet<GameObject> kept = new HashSet<GameObject>();
        internal static readonly HashSet<GameObject> doomed = new HashSet<GameObject>();
        internal static readonly List<(MonoBehaviour behaviour, string method, float time)> invocations =
            new List<(MonoBehaviour, string, float)>();

        // Physics steps of 0.02 s, Unity's default: FixedUpdate runs once for each step the frames pass.
        const float fixedDeltaTime = 0.02f;
        static float fixedTime;

        // A prefab: an object outside the scene, whose components Instantiate copies.
        public static GameObject Prefab(string name)
        {
            return new GameObject(name, false);
        }

        // Back to a new start: no objects, no saved preferences, no input, no scene.
        public static void Reset()
        {
            kept.Clear();
            Unload();
            invocations.Clear();
            SceneManager.Reset();
            PlayerPrefs.DeleteAll();
            Input.Clear();
            Time.time = 0;
            fixedTime = 0;
        }

        public static void RunFrame(float deltaTime)
        {
            SceneManager.LoadPending();
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;

            foreach (MonoBehaviour behaviour in behaviours.ToArray())
            {
                if (!behaviour.started)
                {
                    behaviour.started = true;
                    Call(behaviour, "Start");
                }
            }
            while (fixedTime + fixedDeltaTime <= Time.time)
            {
                fixedTime += fixedDeltaTime;
                Send("FixedUpdate");
            }
            foreach (GameObject obj in objects)
            {
                Rigidbody2D body = obj.GetComponent<Rigidbody2D>();
                if (body != null)
                {
                    // Bodies move here once per frame by velocity times frame time, not on Unity's
                    // fixed physics steps, and only their velocity moves them.
                    body.position += body.velocity * deltaTime;
                }
            }
            Send("Update");
            foreach (var due in invocations.FindAll(i => i.time <= Time.time))
            {
                invocations.Remove(due);
                if (due.behaviour)
                {
                    Call(due.behaviour, due.method);
                }
            }
            Send("LateUpdate");

            foreach (GameObject obj in doomed)
            {
                Remove(obj);
            }
            doomed.Clear();
            Input.pressed.Clear();
            Input.released.Clear();
        }

        static void Send(string method)
        {
            foreach (MonoBehaviour behaviour in behaviours.ToArray())
            {
                if (behaviour.started)
                {
                    Call(behaviour, method);
                }
            }
        }

        // Unity's messages: a method found by name, private ones too, with or without its value.
        internal static void Call(MonoBehaviour behaviour, string method, object value = null)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            MethodInfo info = behaviour.GetType().GetMethod(method, flags);
            if (info != null)
            {
                object[] args = info.GetParameters().Length == 0 ? null : new[] { value };
                // An exception from a script leaves the whole frame at once, while Unity logs it
                // and goes on with the other scripts.
                info.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, args, null);
            }
        }

        internal static void Unload()
        {
            foreach (GameObject obj in objects.ToArray())
            {
                if (!kept.Contains(obj))
                {
                    Remove(obj);
                }
            }
            doomed.Clear();
        }

        static void Remove(GameObject obj)
        {
            obj.destroyed = true;
            foreach (Component component in obj.components)
            {
                component.destroyed = true;
                behaviours.Remove(component as MonoBehaviour);
            }
            objects.Remove(obj);
            kept.Remove(obj);
        }
    }
}
