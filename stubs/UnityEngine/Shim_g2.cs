// Stand-in for the Unity engine (not Unity's code): types g2's files need that no other stand-in file holds yet.
// Gizmos and GUIStyle draw nothing (there is no renderer); Texture2D keeps its pixels. The lead may move them.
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

    /// <summary>
    /// A texture: its size and pixels.
    /// </summary>
    public class Texture2D : Object
    {
        readonly Color[] pixels;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
            pixels = new Color[width * height];
        }

        public int width { get; private set; }

        public int height { get; private set; }

        public Color[] GetPixels()
        {
            return (Color[])pixels.Clone();
        }

        public void SetPixels(Color[] colors)
        {
            System.Array.Copy(colors, pixels, System.Math.Min(colors.Length, pixels.Length));
        }

        public void Apply()
        {
        }
    }
}
