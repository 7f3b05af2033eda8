// Stand-in for the Unity engine (not Unity's code): rendering members the project calls. Nothing is drawn; the
// values the game reads back (material properties, particle settings, pixels) are kept.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// A material: named shader properties.
    /// </summary>
    public class Material : Object
    {
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();

        public Material(Shader shader)
        {
            this.shader = shader;
        }

        public Material(Material source)
        {
            shader = source.shader;
            colors = new Dictionary<string, Color>(source.colors);
            floats = new Dictionary<string, float>(source.floats);
        }

        public Shader shader { get; set; }

        public bool HasProperty(string name)
        {
            return colors.ContainsKey(name) || floats.ContainsKey(name);
        }

        public Color GetColor(string name)
        {
            Color c;
            return colors.TryGetValue(name, out c) ? c : default(Color);
        }

        public void SetColor(string name, Color value)
        {
            colors[name] = value;
        }

        public float GetFloat(string name)
        {
            float f;
            return floats.TryGetValue(name, out f) ? f : 0f;
        }

        public void SetFloat(string name, float value)
        {
            floats[name] = value;
        }
    }

    /// <summary>
    /// A shader, known by name.
    /// </summary>
    public class Shader : Object
    {
        public static Shader Find(string name)
        {
            return new Shader { name = name };
        }
    }

    /// <summary>
    /// A mesh: it holds its vertices and triangles.
    /// </summary>
    public class Mesh : Object
    {
        /// <summary>
        /// The vertex positions, in the object's local space.
        /// </summary>
        public Vector3[] vertices { get; set; } = new Vector3[0];

        /// <summary>
        /// Three vertex indices a triangle.
        /// </summary>
        public int[] triangles { get; set; } = new int[0];
    }

    /// <summary>
    /// Gives its object a mesh.
    /// </summary>
    public class MeshFilter : Component
    {
        Mesh own;

        /// <summary>
        /// The object's own mesh, made empty on first use.
        /// </summary>
        public Mesh mesh
        {
            get { return own ?? (own = new Mesh()); }
        }
    }

    /// <summary>
    /// Draws an object; accessing material gives the renderer its own copy, as in Unity.
    /// </summary>
    public class Renderer : Component
    {
        Material own;

        public bool enabled { get; set; } = true;
        public Material sharedMaterial { get; set; }

        public Material material
        {
            get
            {
                if (own == null)
                {
                    own = sharedMaterial != null ? new Material(sharedMaterial) : new Material(Shader.Find("Standard"));
                }
                return own;
            }
            set { own = value; }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SkinnedMeshRenderer : Renderer
    {
        public Mesh sharedMesh { get; set; }
    }

    public class ParticleSystemRenderer : Renderer
    {
        public float lengthScale { get; set; } = 2f;
    }

    /// <summary>
    /// A particle emitter (Unity 5's flat settings).
    /// </summary>
    public class ParticleSystem : Component
    {
        public float startSize { get; set; } = 1f;
        public float startSpeed { get; set; } = 5f;
        public int maxParticles { get; set; } = 1000;
        public float emissionRate { get; set; } = 10f;
        public Color startColor { get; set; } = Color.white;
    }

    /// <summary>
    /// A texture in memory.
    /// </summary>
    public class Texture2D : Object
    {
        Color[] pixels;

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
            pixels = (Color[])colors.Clone();
        }

        public void Apply()
        {
        }
    }

    /// <summary>
    /// An image for the UI.
    /// </summary>
    public class Sprite : Object
    {
    }

    /// <summary>
    /// The quality levels of the player's settings.
    /// </summary>
    public static class QualitySettings
    {
        static int level = 2;

        public static int GetQualityLevel()
        {
            return level;
        }
    }

    /// <summary>
    /// How the device reaches the internet.
    /// </summary>
    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaCarrierDataNetwork,
        ReachableViaLocalAreaNetwork,
    }
}
