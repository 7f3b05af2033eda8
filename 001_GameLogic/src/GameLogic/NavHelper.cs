/*
 * Computes navigation mesh paths from a fixed transform's current position across all areas. Every
 * call overwrites and returns the same NavMeshPath object, so callers must copy the corners before
 * calling again.
 */
using UnityEngine;

namespace GameLogic
{
    public class NavHelper
    {
        private readonly Transform m_parent;
        private readonly NavMeshPath m_path;

        public NavHelper(Transform parent)
        {
            m_parent = parent;
            m_path = new NavMeshPath();
        }

        public NavMeshPath GetPathByTarget(Vector3 target)
        {
            NavMesh.CalculatePath(m_parent.position, target, NavMesh.AllAreas, m_path);
            return m_path;
        }
    }
}
