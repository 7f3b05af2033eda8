// Stand-in for the Unity engine (not Unity's code): Gizmos and GUIStyle, which draw nothing (there is no renderer).
namespace UnityEngine
{
    /// <summary>
    /// Editor gizmos; the player draws none.
    /// </summary>
    public static class Gizmos
    {
        public static Color color { get; set; } = Color.white;

        public static void DrawLine(Vector3 from, Vector3 to)
        {
        }

        public static void DrawSphere(Vector3 center, float radius)
        {
        }
    }

    public enum FontStyle
    {
        Normal = 0,
        Bold = 1,
        Italic = 2,
        BoldAndItalic = 3,
    }

    /// <summary>
    /// A look of a GUI element.
    /// </summary>
    public class GUIStyleState
    {
        public Color textColor = Color.black;
        public Texture2D background;
    }

    /// <summary>
    /// The style of a GUI element.
    /// </summary>
    public class GUIStyle
    {
        public int fontSize;
        public FontStyle fontStyle;
        public GUIStyleState normal = new GUIStyleState();
    }
}
