using UnityEngine;
using UnityEngine.EventSystems;

namespace RalvaTix.UI
{
    /// <summary>
    /// UIEventListener: hands a UI click to the assigned onClick
    /// </summary>
    public class UIEventListener : MonoBehaviour, IPointerClickHandler
    {
        public delegate void VoidDelegate(GameObject go);

        public VoidDelegate onClick;

        /// <summary>
        /// The object's listener, added when it has none.
        /// </summary>
        public static UIEventListener Get(GameObject go)
        {
            UIEventListener listener = go.GetComponent<UIEventListener>();
            if (listener == null)
            {
                listener = go.AddComponent<UIEventListener>();
            }
            return listener;
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            if (onClick != null)
            {
                onClick(gameObject);
            }
        }
    }
}
