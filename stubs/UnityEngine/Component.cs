// Stand-in for the Unity engine (not Unity's code): the members the project calls, written from its callers.
using System;
using System.Collections;

namespace UnityEngine
{
    /// <summary>
    /// A part of a GameObject.
    /// </summary>
    public class Component : Object
    {
        internal bool awoken;
        internal bool started;

        /// <summary>
        /// The object the component is on.
        /// </summary>
        public GameObject gameObject { get; internal set; }

        /// <summary>
        /// The object's Transform.
        /// </summary>
        public Transform transform
        {
            get { return gameObject.transform; }
        }

        /// <summary>
        /// The object's name.
        /// </summary>
        /// <summary>
        /// The object's tag.
        /// </summary>
        public string tag
        {
            get { return gameObject.tag; }
            set { gameObject.tag = value; }
        }

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            return transform.CollectInChildren<T>(includeInactive);
        }
    }

    /// <summary>
    /// A component that can be enabled.
    /// </summary>
    public class Behaviour : Component
    {
        bool isEnabled = true;

        /// <summary>
        /// Enabled behaviours are updated; changing it calls OnEnable/OnDisable.
        /// </summary>
        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value)
                {
                    return;
                }
                isEnabled = value;
                if (awoken && gameObject.activeInHierarchy)
                {
                    EngineHost.Invoke(this, value ? "OnEnable" : "OnDisable");
                }
            }
        }

        /// <summary>
        /// Enabled and on an active object.
        /// </summary>
        public bool isActiveAndEnabled
        {
            get { return isEnabled && gameObject.activeInHierarchy; }
        }
    }

    /// <summary>
    /// Base of the project's scripts: its messages (Awake, Start, Update ...) are called by the frame loop.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        /// <summary>
        /// Starts a coroutine; it runs at once up to its first yield.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine c = new Coroutine(this, routine);
            EngineHost.coroutines.Add(c);
            c.Step();
            return c;
        }

        /// <summary>
        /// Stops every coroutine of this script.
        /// </summary>
        public void StopAllCoroutines()
        {
            foreach (Coroutine c in EngineHost.coroutines)
            {
                if (c.owner == this)
                {
                    c.isDone = true;
                }
            }
        }
    }
}
