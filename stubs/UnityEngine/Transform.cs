// Stand-in for the Unity engine (not Unity's code): the members the project calls, written from its callers.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// The hierarchy node of a GameObject.
    /// </summary>
    public partial class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;

        /// <summary>
        /// The parent, or null for a root object.
        /// </summary>
        public Transform parent
        {
            get { return parentTransform; }
            set { SetParent(value); }
        }

        /// <summary>
        /// Moves the object under a new parent, keeping its world position and rotation unless told not to.
        /// </summary>
        public void SetParent(Transform newParent, bool worldPositionStays = true)
        {
            bool wasActive = gameObject.activeInHierarchy;
            Vector3 worldPosition = position;
            Quaternion worldRotation = rotation;
            if (parentTransform != null)
            {
                parentTransform.children.Remove(this);
            }
            parentTransform = newParent;
            if (newParent != null)
            {
                newParent.children.Add(this);
            }
            if (worldPositionStays)
            {
                position = worldPosition;
                rotation = worldRotation;
            }
            if (wasActive != gameObject.activeInHierarchy)
            {
                EngineHost.OnHierarchyActiveChanged(gameObject, gameObject.activeInHierarchy);
            }
        }

        /// <summary>
        /// Finds a child by name or by an "a/b" path; inactive children are found too.
        /// </summary>
        public Transform Find(string path)
        {
            Transform current = this;
            foreach (string part in path.Split('/'))
            {
                current = current.children.FirstOrDefault(c => c.gameObject.name == part);
                if (current == null)
                {
                    return null;
                }
            }
            return current;
        }

        /// <summary>
        /// The old name of Find.
        /// </summary>
        public Transform FindChild(string path)
        {
            return Find(path);
        }

        /// <summary>
        /// The object's "a/b/c" path from its root.
        /// </summary>
        public string GetPath()
        {
            return parentTransform == null ? name : parentTransform.GetPath() + "/" + name;
        }

        internal T[] CollectInChildren<T>(bool includeInactive)
        {
            List<T> found = new List<T>();
            Collect(found, includeInactive);
            return found.ToArray();
        }

        void Collect<T>(List<T> found, bool includeInactive)
        {
            if (!includeInactive && !gameObject.activeInHierarchy)
            {
                return;
            }
            found.AddRange(gameObject.GetComponents<T>());
            foreach (Transform child in children)
            {
                child.Collect(found, includeInactive);
            }
        }

        public IEnumerator GetEnumerator()
        {
            return children.ToList().GetEnumerator();
        }
    }

    /// <summary>
    /// The Transform of a UI object.
    /// </summary>
    public class RectTransform : Transform
    {
        /// <summary>
        /// The size of the rectangle.
        /// </summary>
        public Vector2 sizeDelta { get; set; }

        /// <summary>
        /// The rectangle in local space, centred on the pivot.
        /// </summary>
        public Rect rect
        {
            get { return new Rect(-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y); }
        }

        /// <summary>
        /// The position within the parent rectangle (the local x and y).
        /// </summary>
        public Vector2 anchoredPosition
        {
            get { return localPosition; }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }
    }
}
