// Stand-in for the Unity engine (not Unity's code): colliders, ray casts, the character controller, navigation and
// Space, only the members the game calls. There is no physics simulation: a ray hits the scene's box colliders, and a
// CharacterController moves its transform freely, except that while it stands on a collider it does not walk off it.
using System;

namespace UnityEngine
{
    /// <summary>
    /// The space a direction or a rotation is given in.
    /// </summary>
    public enum Space
    {
        World = 0,
        Self = 1,
    }

    /// <summary>
    /// Which sides a CharacterController.Move touched.
    /// </summary>
    [Flags]
    public enum CollisionFlags
    {
        None = 0,
        Sides = 1,
        Above = 2,
        Below = 4,
    }

    /// <summary>
    /// A collider; its object and whether it is a trigger.
    /// </summary>
    public class Collider : Component
    {
        /// <summary>
        /// Whether the collider takes part.
        /// </summary>
        public bool enabled = true;
    }

    /// <summary>
    /// A box collider: the unit box centred on its object, sized, turned and placed by its transform.
    /// </summary>
    public class BoxCollider : Collider
    {
        /// <summary>
        /// Where the ray from origin along the unit direction first meets the box, within maxDistance.
        /// </summary>
        internal bool Intersect(Vector3 origin, Vector3 direction, float maxDistance, out float distance)
        {
            // In the box's own space the ray is origin' + direction' * t, t in world units, and the box is +-0.5.
            Vector3 o = transform.InverseTransformPoint(origin);
            Vector3 d = transform.InverseTransformPoint(origin + direction) - o;
            float enter = 0f;
            float exit = maxDistance;
            distance = 0f;
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(d[i]) < 1e-9f)
                {
                    if (o[i] < -0.5f || o[i] > 0.5f)
                    {
                        return false;
                    }
                    continue;
                }
                float t0 = (-0.5f - o[i]) / d[i];
                float t1 = (0.5f - o[i]) / d[i];
                enter = Math.Max(enter, Math.Min(t0, t1));
                exit = Math.Min(exit, Math.Max(t0, t1));
            }
            distance = enter;
            return enter <= exit;
        }
    }

    /// <summary>
    /// What a ray hit.
    /// </summary>
    public struct RaycastHit
    {
        /// <summary>
        /// The point where the ray met the collider, in world space.
        /// </summary>
        public Vector3 point;
    }

    /// <summary>
    /// Ray casts against the scene's box colliders.
    /// </summary>
    public static class Physics
    {
        /// <summary>
        /// Casts a ray against the enabled box colliders of active objects on the layers of layerMask; true, with the
        /// nearest hit, when one lies within maxDistance.
        /// </summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit();
            direction = direction.normalized;
            bool hit = false;
            foreach (BoxCollider box in Object.FindObjectsOfType<BoxCollider>())
            {
                float distance;
                if (box.enabled && box.gameObject.activeInHierarchy && ((1 << box.gameObject.layer) & layerMask) != 0
                    && box.Intersect(origin, direction, maxDistance, out distance))
                {
                    maxDistance = distance;
                    hitInfo.point = origin + direction * distance;
                    hit = true;
                }
            }
            return hit;
        }
    }

    /// <summary>
    /// A capsule that moves its object; no collider blocks it, but one that it stands on keeps it from walking off.
    /// </summary>
    public class CharacterController : Collider
    {
        /// <summary>
        /// The capsule's radius.
        /// </summary>
        public float radius = 0.5f;

        /// <summary>
        /// The capsule's height.
        /// </summary>
        public float height = 2f;

        /// <summary>
        /// The capsule's centre, relative to the object.
        /// </summary>
        public Vector3 center;

        /// <summary>
        /// Whether the last move ended on the ground.
        /// </summary>
        public bool isGrounded { get; private set; } = true;

        /// <summary>
        /// Moves the object by the given world offset. While a collider lies below it, a move to where none does is
        /// refused and touches the sides, as at a wall on the collider's edge.
        /// </summary>
        public CollisionFlags Move(Vector3 motion)
        {
            if (!enabled)
            {
                return CollisionFlags.None;
            }
            RaycastHit hit;
            Vector3 top = Vector3.up * height;
            if (Physics.Raycast(transform.position + top, Vector3.down, out hit, float.PositiveInfinity, ~0)
                && !Physics.Raycast(transform.position + motion + top, Vector3.down, out hit, float.PositiveInfinity, ~0))
            {
                return CollisionFlags.Sides;
            }
            transform.position = transform.position + motion;
            isGrounded = true;
            return CollisionFlags.Below;
        }
    }

    /// <summary>
    /// A path across the navigation mesh: its corners.
    /// </summary>
    public class NavMeshPath
    {
        /// <summary>
        /// The path's corners, start to end.
        /// </summary>
        public Vector3[] corners { get; internal set; } = new Vector3[0];
    }

    /// <summary>
    /// The navigation mesh. With no baked mesh, every point is reachable in a straight line.
    /// </summary>
    public static class NavMesh
    {
        /// <summary>
        /// Every area.
        /// </summary>
        public const int AllAreas = -1;

        /// <summary>
        /// Fills the path with a straight line from source to target.
        /// </summary>
        public static bool CalculatePath(Vector3 sourcePosition, Vector3 targetPosition, int areaMask, NavMeshPath path)
        {
            path.corners = new[] { sourcePosition, targetPosition };
            return true;
        }
    }

    /// <summary>
    /// Marks a script that also runs in the editor; the player ignores it.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute
    {
    }
}
