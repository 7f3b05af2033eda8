// Stand-in for the Unity engine (not Unity's code): the frame loop that the host (stubs/Player, the tests) drives.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// The engine's frame loop: Start before the first Update, then FixedUpdate, Update, coroutines,
    /// LateUpdate and the end-of-frame destroys, each frame.
    /// </summary>
    public static class EngineHost
    {
        internal static readonly List<GameObject> allObjects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Object> pendingDestroy = new List<Object>();
        static readonly Dictionary<KeyValuePair<Type, string>, MethodInfo> methodCache = new Dictionary<KeyValuePair<Type, string>, MethodInfo>();

        /// <summary>
        /// Set by Application.Quit: the host ends its loop.
        /// </summary>
        public static bool isQuitRequested { get; internal set; }

        /// <summary>
        /// Runs one frame.
        /// </summary>
        public static void RunFrame()
        {
            Time.BeginFrame();
            Input.BeginFrame();
            UnitySynchronizationContext.ExecuteTasks();
            List<MonoBehaviour> scripts = LiveScripts();
            foreach (MonoBehaviour s in scripts.Where(s => !s.started))
            {
                s.started = true;
                Invoke(s, "Start");
            }
            scripts = LiveScripts();
            foreach (MonoBehaviour s in scripts)
            {
                // FixedUpdate runs exactly once per frame here, tied to no fixed time step. Unity
                // may instead run it zero or several times in a frame to keep its fixed rate.
                Invoke(s, "FixedUpdate");
            }
            foreach (MonoBehaviour s in scripts)
            {
                Invoke(s, "Update");
            }
            foreach (Coroutine c in coroutines.ToArray())
            {
                // A coroutine whose object is active but whose script is disabled is held here
                // until the script is enabled again, unlike Unity, which keeps stepping coroutines
                // of a disabled script until it is destroyed or its object is deactivated.
                if (!c.isDone && !c.owner.isDestroyed && c.owner.isActiveAndEnabled && c.IsReady())
                {
                    c.Step();
                }
            }
            coroutines.RemoveAll(c => c.isDone || c.owner.isDestroyed);
            foreach (MonoBehaviour s in scripts)
            {
                Invoke(s, "LateUpdate");
            }
            foreach (Object o in pendingDestroy.ToArray())
            {
                o.DestroyNow();
            }
            pendingDestroy.Clear();
        }

        /// <summary>
        /// Ends the player: OnApplicationQuit on every live script, then every object is destroyed.
        /// </summary>
        public static void Shutdown()
        {
            foreach (MonoBehaviour s in LiveScripts())
            {
                Invoke(s, "OnApplicationQuit");
            }
            foreach (GameObject go in allObjects.ToArray())
            {
                if (go.transform.parent == null)
                {
                    go.DestroyNow();
                }
            }
        }

        static List<MonoBehaviour> LiveScripts()
        {
            return allObjects.ToArray().Where(go => go.activeInHierarchy)
                .SelectMany(go => go.components.ToArray()).OfType<MonoBehaviour>()
                .Where(s => s.enabled && s.awoken && !s.isDestroyed).ToList();
        }

        internal static void Awake(Component c)
        {
            if (c.awoken || c.isDestroyed)
            {
                return;
            }
            c.awoken = true;
            Invoke(c, "Awake");
            if (c is Behaviour b && b.enabled && !c.isDestroyed)
            {
                Invoke(c, "OnEnable");
            }
        }

        internal static void OnHierarchyActiveChanged(GameObject go, bool nowActive)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (nowActive)
                {
                    if (!c.awoken)
                    {
                        Awake(c);
                    }
                    else if (c is Behaviour b && b.enabled)
                    {
                        Invoke(c, "OnEnable");
                    }
                }
                else if (c.awoken && c is Behaviour b && b.enabled)
                {
                    if (c is MonoBehaviour m)
                    {
                        m.StopAllCoroutines();
                    }
                    Invoke(c, "OnDisable");
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                if (child.gameObject.activeSelf)
                {
                    OnHierarchyActiveChanged(child.gameObject, nowActive);
                }
            }
        }

        internal static void DestroyComponent(Component c, bool wasActive)
        {
            if (c.isDestroyed)
            {
                return;
            }
            if (wasActive && c.awoken && c is Behaviour b && b.enabled)
            {
                Invoke(c, "OnDisable");
            }
            if (c.awoken)
            {
                Invoke(c, "OnDestroy");
            }
            c.isDestroyed = true;
        }

        /// <summary>
        /// Calls a script's message by name, on the most derived class that declares it.
        /// </summary>
        internal static void Invoke(Component c, string methodName, object arg = null)
        {
            KeyValuePair<Type, string> key = new KeyValuePair<Type, string>(c.GetType(), methodName + (arg != null ? "`1" : ""));
            if (!methodCache.TryGetValue(key, out MethodInfo method))
            {
                for (Type t = c.GetType(); t != null && t != typeof(Component) && method == null; t = t.BaseType)
                {
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == (arg != null ? 1 : 0) && !m.IsGenericMethodDefinition);
                }
                methodCache[key] = method;
            }
            if (method == null)
            {
                return;
            }
            try
            {
                method.Invoke(c, arg != null ? new[] { arg } : null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }
    }

    /// <summary>
    /// A running coroutine; yield it to wait for it to finish.
    /// </summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        object waitingFor;
        int stepFrame;
        internal bool isDone;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            stack.Push(routine);
        }

        internal bool IsReady()
        {
            if (stepFrame == Time.frameCount)
            {
                return false;
            }
            switch (waitingFor)
            {
                case Coroutine c:
                    return c.isDone || c.owner.isDestroyed;
                case WWW www:
                    return www.isDone;
                case AsyncOperation op:
                    return op.isDone;
                default:
                    return true;
            }
        }

        internal void Step()
        {
            waitingFor = null;
            stepFrame = Time.frameCount;
            while (stack.Count > 0 && !isDone)
            {
                IEnumerator top = stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    isDone = true;
                    return;
                }
                if (!moved)
                {
                    stack.Pop();
                    continue;
                }
                object current = top.Current;
                if (current is IEnumerator nested)
                {
                    stack.Push(nested);
                    continue;
                }
                waitingFor = current;
                return;
            }
            isDone = true;
        }
    }

    /// <summary>
    /// Base of what a coroutine can wait for.
    /// </summary>
    public class YieldInstruction
    {
    }
}
