// Stand-in for the Unity engine (not Unity's code): the members the project calls, written from its callers.
namespace UnityEngine
{
    /// <summary>
    /// A rectangle: position and size.
    /// </summary>
    public struct Rect
    {
        public float x;
        public float y;
        public float width;
        public float height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }

        public override string ToString()
        {
            return string.Format("(x:{0:F2}, y:{1:F2}, width:{2:F2}, height:{3:F2})", x, y, width, height);
        }
    }

    /// <summary>
    /// The immediate-mode GUI of OnGUI. The stand-in has no renderer and never calls OnGUI: it holds the colours and
    /// draws nothing.
    /// </summary>
    public static class GUI
    {
        /// <summary>
        /// A button; never drawn, so never clicked.
        /// </summary>
        public static bool Button(Rect position, string text)
        {
            return false;
        }

        public static Color backgroundColor { get; set; } = Color.white;

        public static Color contentColor { get; set; } = Color.white;

        /// <summary>
        /// A box with a text (not drawn).
        /// </summary>
        public static void Box(Rect position, string text)
        {
        }
    }
}
