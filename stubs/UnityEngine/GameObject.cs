// Stand-in for the Unity engine's GameObject: a named holder of components in the scene.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Engine.objects.Add(this);
        }

        public Transform transform { get; }

        public GameObject gameObject { get { return this; } }

        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy
        {
            get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            if (activeInHierarchy)
            {
                Engine.Awake(component);
            }
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public void SetActive(bool value)
        {
            bool wasActive = activeInHierarchy;
            active = value;
            if (!wasActive && activeInHierarchy)
            {
                Engine.Activated(this);
            }
            else if (wasActive && !activeInHierarchy)
            {
                Engine.StopCoroutines();
            }
        }

        public static GameObject Find(string name)
        {
            // Compares the whole name only, unlike Unity, where a name containing '/' is followed
            // as a path through the hierarchy.
            return Engine.objects.FirstOrDefault(o => o.activeInHierarchy && o.name == name);
        }

        /// <summary>
        /// Calls the method of that name on every component of this object; an error when none has it.
        /// </summary>
        public void SendMessage(string methodName)
        {
            bool received = false;
            foreach (Component component in components.ToArray())
            {
                received |= Engine.Call(component, methodName);
            }
            if (!received)
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
            }
        }
    }
}
