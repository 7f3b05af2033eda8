// Stand-in for the Unity engine (not Unity's code): colliders, the character controller, navigation and Space,
// only the members the game calls. There is no physics world: a CharacterController moves its transform freely.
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
        /// Triggers report OnTriggerEnter/Exit instead of blocking.
        /// </summary>
        public bool isTrigger;

        /// <summary>
        /// Whether the collider takes part.
        /// </summary>
        public bool enabled = true;
    }

    /// <summary>
    /// A capsule that moves its object; with no physics world nothing blocks it.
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
        /// Moves the object by the given world offset.
        /// </summary>
        public CollisionFlags Move(Vector3 motion)
        {
            if (!enabled)
            {
                return CollisionFlags.None;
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
