// Stand-in for the Unity engine (not Unity's code): the members the project calls, written from its callers.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// A scene object: a Transform and the components added to it.
    /// </summary>
    public sealed partial class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        bool active = true;
        internal bool keptOnLoad;

        /// <summary>
        /// Creates an active root object; a RectTransform among the types replaces its Transform.
        /// </summary>
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            Transform t = components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            t.gameObject = this;
            this.components.Add(t);
            transform = t;
            EngineHost.allObjects.Add(this);
            foreach (Type type in components.Where(c => !typeof(Transform).IsAssignableFrom(c)))
            {
                AddComponent(type);
            }
        }

        public GameObject() : this("New Game Object")
        {
        }

        /// <summary>
        /// The object's Transform.
        /// </summary>
        public Transform transform { get; private set; }

        /// <summary>
        /// The object itself.
        /// </summary>
        public GameObject gameObject
        {
            get { return this; }
        }

        /// <summary>
        /// Whether the object itself is set active.
        /// </summary>
        public bool activeSelf
        {
            get { return active; }
        }

        /// <summary>
        /// Whether the object and all its parents are active.
        /// </summary>
        public bool activeInHierarchy
        {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        /// <summary>
        /// Activates or deactivates the object; components get OnEnable/OnDisable as the hierarchy changes.
        /// </summary>
        public void SetActive(bool value)
        {
            if (active == value)
            {
                return;
            }
            bool wasActive = activeInHierarchy;
            active = value;
            if (wasActive != activeInHierarchy)
            {
                EngineHost.OnHierarchyActiveChanged(this, activeInHierarchy);
            }
        }

        /// <summary>
        /// Adds a component of the type; Awake and OnEnable run at once when the object is active.
        /// </summary>
        public Component AddComponent(Type componentType)
        {
            Component c = (Component)Activator.CreateInstance(componentType, true);
            c.gameObject = this;
            components.Add(c);
            if (activeInHierarchy)
            {
                EngineHost.Awake(c);
            }
            return c;
        }

        /// <summary>
        /// Adds a component of type T.
        /// </summary>
        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        /// <summary>
        /// The first component assignable to the type, or null.
        /// </summary>
        public Component GetComponent(Type type)
        {
            return components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.isDestroyed);
        }

        /// <summary>
        /// The first component of type T, or null.
        /// </summary>
        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        /// <summary>
        /// The components of type T on this object.
        /// </summary>
        public T[] GetComponents<T>()
        {
            return components.Where(c => !c.isDestroyed).OfType<T>().ToArray();
        }

        /// <summary>
        /// The components of type T on this object and its children.
        /// </summary>
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            return transform.CollectInChildren<T>(includeInactive);
        }

        /// <summary>
        /// Finds an active object by name or by an "a/b" path from a root.
        /// </summary>
        public static GameObject Find(string name)
        {
            string[] parts = name.TrimStart('/').Split(new[] { '/' }, 2);
            foreach (GameObject go in EngineHost.allObjects.ToArray())
            {
                if (go == null || !go.activeInHierarchy)
                {
                    continue;
                }
                if (parts.Length == 1 && go.name == name)
                {
                    return go;
                }
                if (parts.Length == 2 && go.transform.parent == null && go.name == parts[0])
                {
                    Transform child = go.transform.Find(parts[1]);
                    if (child != null && child.gameObject.activeInHierarchy)
                    {
                        return child.gameObject;
                    }
                }
            }
            return null;
        }

        internal override void DestroyNow()
        {
            if (isDestroyed)
            {
                return;
            }
            foreach (Transform child in transform.children.ToArray())
            {
                child.gameObject.DestroyNow();
            }
            bool wasActive = activeInHierarchy;
            foreach (Component c in components.ToArray())
            {
                EngineHost.DestroyComponent(c, wasActive);
            }
            if (transform.parent != null)
            {
                transform.parent.children.Remove(transform);
            }
            EngineHost.allObjects.Remove(this);
            base.DestroyNow();
        }
    }
}
