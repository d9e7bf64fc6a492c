// Stand-in for Unity's object model (Object, GameObject, Component, MonoBehaviour, Transform),
// written from what src/ calls; nothing here is taken from Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using StandIn;

namespace UnityEngine
{
    /// <summary>
    /// Base of everything the scene holds.
    /// </summary>
    public class Object
    {
        public string name;

        /// <summary>
        /// Removes the object from the scene at the end of the frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            Host.Destroy((GameObject)obj);
        }

        /// <summary>
        /// Copies the object and each of its components into the scene; the copy wakes at once.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var copy = new GameObject(original.name) { tag = original.tag };
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            copy.transform.localScale = original.transform.localScale;
            foreach (var component in original.components)
            {
                copy.components.Add(component.CopyTo(copy));
            }
            foreach (var behaviour in copy.components.OfType<MonoBehaviour>())
            {
                behaviour.Call("Awake");
            }
            return copy;
        }

        public static void DontDestroyOnLoad(Object target)
        {
            ((GameObject)target).kept = true;
        }

        /// <summary>
        /// The live components of a type, in an array of that type.
        /// </summary>
        public static Object[] FindObjectsOfType(Type type)
        {
            var found = Host.Live().SelectMany(o => o.components).Where(type.IsInstanceOfType).ToArray();
            var result = Array.CreateInstance(type, found.Length);
            found.CopyTo(result, 0);
            return (Object[])result;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;
        internal bool kept;

        /// <summary>
        /// Makes an object with a transform; it joins the scene.
        /// </summary>
        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            Host.Scene.Add(this);
        }

        public Transform transform { get; }

        public bool activeSelf => active;

        public void SetActive(bool value)
        {
            active = value;
        }

        public bool CompareTag(string tag)
        {
            return this.tag == tag;
        }

        /// <summary>
        /// Adds a component; a MonoBehaviour gets Awake at once.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            (component as MonoBehaviour)?.Call("Awake");
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Host.Live().Where(o => o.tag == tag).ToArray();
        }

        /// <summary>
        /// Calls the named method, private or not, on each MonoBehaviour of the object.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            foreach (var behaviour in components.OfType<MonoBehaviour>().ToList())
            {
                behaviour.Call(methodName, value);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }

        internal Component CopyTo(GameObject owner)
        {
            var copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            return copy;
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        /// <summary>
        /// Runs the routine to its first yield now; the host resumes it when its wait is over.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            Host.Resume(new Host.Routine { owner = this, steps = routine });
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Host.Invokes.Add(new Host.Invoke { owner = this, method = methodName, due = Host.Frame + Host.Frames(time), rate = Host.Frames(repeatRate) });
        }

        public void CancelInvoke()
        {
            Host.Invokes.RemoveAll(i => i.owner == this);
        }

        /// <summary>
        /// Calls a method of the script by name, with the value where it takes one.
        /// </summary>
        internal void Call(string methodName, object value = null)
        {
            var method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            method?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : new[] { value }, null);
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Vector3 eulerAngles;

        public Quaternion rotation
        {
            get => new Quaternion { eulerAngles = eulerAngles };
            set => eulerAngles = value.eulerAngles;
        }

        public void Translate(Vector3 translation)
        {
            position += translation;
        }
    }
}
