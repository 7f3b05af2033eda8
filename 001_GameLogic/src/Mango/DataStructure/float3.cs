using UnityEngine;

namespace Mango.DataStructure
{
    /// <summary>
    /// Three floats held by reference, so that a position may be passed as null (none given).
    /// </summary>
    public class float3
    {
        public float x;
        public float y;
        public float z;

        public float3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public float3(Vector3 v) : this(v.x, v.y, v.z)
        {
        }

        /// <summary>
        /// The value as a Vector3.
        /// </summary>
        public Vector3 GetVec3()
        {
            return new Vector3(x, y, z);
        }

        public override string ToString()
        {
            return GetVec3().ToString();
        }
    }
}
