// Stand-in for the Unity engine (not Unity's code): the plain Vector3 and Color that the Lua binding
// stand-in pushes and reads (fields and constructors only; the maths lives with the engine stand-in).
namespace UnityEngine
{
    /// <summary>
    /// A 3D vector: only its components here.
    /// </summary>
    public struct Vector3
    {
        /// <summary>
        /// X component.
        /// </summary>
        public float x;
        /// <summary>
        /// Y component.
        /// </summary>
        public float y;
        /// <summary>
        /// Z component.
        /// </summary>
        public float z;

        /// <summary>
        /// Makes the vector from its components.
        /// </summary>
        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }

    /// <summary>
    /// An RGBA colour with components from 0 to 1: only its components here.
    /// </summary>
    public struct Color
    {
        /// <summary>
        /// Red, 0 to 1.
        /// </summary>
        public float r;
        /// <summary>
        /// Green, 0 to 1.
        /// </summary>
        public float g;
        /// <summary>
        /// Blue, 0 to 1.
        /// </summary>
        public float b;
        /// <summary>
        /// Alpha, 0 to 1.
        /// </summary>
        public float a;

        /// <summary>
        /// Makes the colour from its components.
        /// </summary>
        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }
}
