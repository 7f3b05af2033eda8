// Stand-in for the Unity engine (not Unity's code): the members the project calls, written from its callers.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Base of every engine object. A destroyed object compares equal to null, as in the engine.
    /// </summary>
    public partial class Object
    {
        internal bool isDestroyed;

        /// <summary>
        /// The object's name.
        /// </summary>
        public virtual string name { get; set; }

        /// <summary>
        /// Destroys the object at the end of the frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj != null)
            {
                EngineHost.pendingDestroy.Add(obj);
            }
        }

        /// <summary>
        /// Destroys the object now.
        /// </summary>
        public static void DestroyImmediate(Object obj)
        {
            if (obj != null)
            {
                obj.DestroyNow();
            }
        }

        internal virtual void DestroyNow()
        {
            isDestroyed = true;
        }

        /// <summary>
        /// Keeps the object when a scene is unloaded (only objects made by a scene load are unloaded).
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target is Component c ? c.gameObject : target as GameObject;
            if (go != null)
            {
                go.keptOnLoad = true;
            }
        }

        /// <summary>
        /// All live components of type T.
        /// </summary>
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return EngineHost.allObjects.Where(go => go != null).SelectMany(go => go.components).OfType<T>().Where(c => c != null).ToArray();
        }

        /// <summary>
        /// All live active objects (for typeof(GameObject)) or enabled components of a type, as Unity returns them.
        /// </summary>
        public static Object[] FindObjectsOfType(Type type)
        {
            if (type == typeof(GameObject))
            {
                return EngineHost.allObjects.Where(go => go != null && go.activeInHierarchy).ToArray();
            }
            return EngineHost.allObjects.Where(go => go != null && go.activeInHierarchy).SelectMany(go => go.components)
                .Where(c => c != null && type.IsInstanceOfType(c)).ToArray();
        }

        public static implicit operator bool(Object obj)
        {
            return !ReferenceEquals(obj, null) && !obj.isDestroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.isDestroyed;
            bool bNull = ReferenceEquals(b, null) || b.isDestroyed;
            if (aNull || bNull)
            {
                return aNull && bNull;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return other is Object o ? this == o : (other == null && isDestroyed);
        }

        public override int GetHashCode()
        {
            return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
        }

        public override string ToString()
        {
            return name + " (" + GetType().Name + ")";
        }
    }
}
