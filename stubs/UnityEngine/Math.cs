// Stand-in for the Unity engine (not Unity's code): the members the project calls, written from its callers.
using System;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 zero
        {
            get { return new Vector2(0f, 0f); }
        }

        /// <summary>
        /// The unsigned angle in degrees between two vectors (0 when either is zero).
        /// </summary>
        public static float Angle(Vector2 from, Vector2 to)
        {
            double d = Math.Sqrt((double)(from.x * from.x + from.y * from.y) * (to.x * to.x + to.y * to.y));
            if (d < 1e-15)
            {
                return 0f;
            }
            double cos = Math.Max(-1.0, Math.Min(1.0, (from.x * to.x + from.y * to.y) / d));
            return (float)(Math.Acos(cos) * 180.0 / Math.PI);
        }

        public override string ToString()
        {
            return string.Format("({0:F1}, {1:F1})", x, y);
        }
    }

    public static partial class Mathf
    {
        public const float PI = (float)Math.PI;

        public static float Clamp01(float value)
        {
            return value < 0f ? 0f : (value > 1f ? 1f : value);
        }

        public static float Clamp(float value, float min, float max)
        {
            return value < min ? min : (value > max ? max : value);
        }
    }
}
