using UnityEngine;

namespace GameLogic
{
    /// <summary>
    /// Builds a flat quad for a charge marker: it starts at the object's origin, runs `length` along local y and is
    /// `width` wide along local x (the object is laid flat, so local y points forward). Pooled effects carry it, so
    /// Reset returns it to a unit quad.
    /// </summary>
    public class CustomQuadMeshTool : MonoBehaviour, IPoolScriptable
    {
        /// <summary>
        /// The quad's corners, in local space: back left, back right, front right, front left.
        /// </summary>
        public Vector3[] vertices;

        /// <summary>
        /// Makes the quad, 1 by 1.
        /// </summary>
        public void Init()
        {
            vertices = new Vector3[4];
            SetSize(1f, 1f);
        }

        /// <summary>
        /// Stretches the quad to a length and width.
        /// </summary>
        public void SetSize(float length, float width)
        {
            if (vertices == null)
            {
                vertices = new Vector3[4];
            }
            float half = width * 0.5f;
            vertices[0] = new Vector3(-half, 0, 0);
            vertices[1] = new Vector3(half, 0, 0);
            vertices[2] = new Vector3(half, length, 0);
            vertices[3] = new Vector3(-half, length, 0);
        }

        /// <summary>
        /// Back to a unit quad before reuse.
        /// </summary>
        public void Reset()
        {
            SetSize(1f, 1f);
        }
    }
}
