// Stand-in for the Unity engine (not Unity's code): UI graphics, buttons and pointer triggers the project calls.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>
    /// A coloured UI element.
    /// </summary>
    public class Graphic : MonoBehaviour
    {
        public Color color { get; set; } = Color.white;

        public RectTransform rectTransform
        {
            get { return transform as RectTransform; }
        }
    }

    /// <summary>
    /// A UI image; fillAmount is the filled part (0 to 1).
    /// </summary>
    public class Image : Graphic
    {
        float fill = 1f;

        public Sprite sprite { get; set; }

        public float fillAmount
        {
            get { return fill; }
            set { fill = Mathf.Clamp01(value); }
        }
    }

    /// <summary>
    /// A UI element that reacts to the pointer.
    /// </summary>
    public class Selectable : MonoBehaviour
    {
        public enum Transition
        {
            None,
            ColorTint,
            SpriteSwap,
            Animation,
        }

        public Transition transition { get; set; } = Transition.ColorTint;
    }

    public class Button : Selectable
    {
    }
}

namespace UnityEngine
{
    /// <summary>
    /// Screen and rectangle conversions for a screen-space UI (the canvas covers the screen).
    /// </summary>
    public static class RectTransformUtility
    {
        /// <summary>
        /// The screen point relative to the rectangle's position.
        /// </summary>
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            Vector3 p = rect.position;
            localPoint = new Vector2(screenPoint.x - p.x, screenPoint.y - p.y);
            return true;
        }
    }
}

namespace UnityEngine.EventSystems
{
    /// <summary>
    /// Receives the pointer events on its object; subclasses override the ones they need. Clicks reach it through
    /// ExecuteEvents.
    /// </summary>
    public class EventTrigger : MonoBehaviour, IPointerClickHandler
    {
        public virtual void OnPointerClick(PointerEventData eventData)
        {
        }

        public virtual void OnPointerDown(PointerEventData eventData)
        {
        }

        public virtual void OnPointerUp(PointerEventData eventData)
        {
        }

        public virtual void OnPointerEnter(PointerEventData eventData)
        {
        }

        public virtual void OnPointerExit(PointerEventData eventData)
        {
        }

        public virtual void OnBeginDrag(PointerEventData eventData)
        {
        }

        public virtual void OnDrag(PointerEventData eventData)
        {
        }

        public virtual void OnEndDrag(PointerEventData eventData)
        {
        }
    }
}
