using UnityEngine;

namespace GameLogic
{
    /// <summary>
    /// Builds a flat quad into its object's mesh for a charge marker: it starts at the object's origin, runs `length`
    /// along local y and is `width` wide along local x (the object is laid flat, so local y points forward). Pooled
    /// effects carry it, so Reset returns it to a unit quad.
    /// </summary>
    public class CustomQuadMeshTool : MonoBehaviour, IPoolScriptable
    {
        /// <summary>
        /// The two triangles over the corners (back left, back right, front right, front left), clockwise seen from
        /// above (local -z), the side that is drawn.
        /// </summary>
        static readonly int[] TRIANGLES = { 0, 2, 1, 0, 3, 2 };

        Mesh mesh;

        /// <summary>
        /// Makes the quad, 1 by 1, in the mesh of the object's MeshFilter.
        /// </summary>
        public void Init()
        {
            mesh = GetComponent<MeshFilter>().mesh;
            SetSize(1f, 1f);
            mesh.triangles = TRIANGLES;
        }

        /// <summary>
        /// Stretches the quad to a length and width.
        /// </summary>
        public void SetSize(float length, float width)
        {
            float half = width * 0.5f;
            mesh.vertices = new[]
            {
                new Vector3(-half, 0, 0),
                new Vector3(half, 0, 0),
                new Vector3(half, length, 0),
                new Vector3(-half, length, 0),
            };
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
