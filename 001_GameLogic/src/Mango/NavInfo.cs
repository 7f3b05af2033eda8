/*
 * An editor gizmo viewer for an entity's navigation. Other code calls the Draw methods, which only
 * store the path, the target, the position sent by the server and the move direction. OnDrawGizmos
 * draws them in the scene view while showGizmo is true. Awake links the component to the entity's
 * transform and motor and registers it as entity.navInfo, and it removes itself if either is
 * missing. Vector3.zero means there is nothing to draw for a position.
 */
using UnityEngine;
using GameLogic;

namespace Mango
{
    public class NavInfo : MonoBehaviour
    {
        private const float GIZMO_ESTIMATE_LENGTH = 1.0f;
        private const float GIZMO_SPHERE_RADIUS = 0.5f;
        private const float GIZMO_PATHPOINT_RADIUS = 0.3f;

       // gizmo related
        private static readonly Color COLOR_PATH_AND_DEST = Color.green;    
        private static readonly Color COLOR_DEPART = Color.red;             
        private static readonly Color COLOR_NOW_POS_TO_PATH_FIRST = Color.yellow;             
        private static readonly Color COLOR_SERVER_SENT_POS = Color.blue;
        private static readonly Color COLOR_DIRECTION = Color.white;

        public MotorBase _motor;
        public Transform _curTransform;     // 玩家当前的Transform

        // turn on/off gizmos
        public bool showGizmo = false;
        // synchronizing/checking path changes.
        public int pathVersion = 0;
        /// <summary>
        /// Holds the path that targetPath replaced. It is compared with targetPath to decide when
        /// pathVersion goes up.
        /// </summary>
        public UnityEngine.NavMeshPath lastPath;
        public UnityEngine.NavMeshPath targetPath;
        // destination of movement.
        public Vector3 serverSentPos = Vector3.zero;
        public Vector3 targetMovePos = Vector3.zero;
        public Vector3 moveDirection = Vector3.zero;
        public Vector3 estimatePos = Vector3.zero;

        private void OnDrawGizmos()
        {
            if (!showGizmo)
            { return; }

            DoDrawGizmoTargetPos();
            DoDrawGizmoPath();
            DoDrawGizmoMoveDirection();
            DoDrawGizmoServerSentPos();
        }

        private void DoDrawGizmoMoveDirection()
        {
            // A zero estimatePos means DrawMoveDirection was given no direction, so no line is
            // drawn.
            if (estimatePos != Vector3.zero)
            {
                Gizmos.color = COLOR_DIRECTION; 
                Gizmos.DrawLine(_curTransform.position, estimatePos);
            }
        }

        private void DoDrawGizmoPath()
        {
            // Draws a line from the entity to the first corner, then a line between each pair of
            // corners with a sphere on the earlier one. With 3 corners, spheres go on corners 0
            // and 1 and lines run 0-1 and 1-2; the last corner gets no sphere.
            if (targetPath != null && targetPath.corners.Length > 0)
            {
                Vector3 curPos = _curTransform.position;

                Gizmos.color = COLOR_NOW_POS_TO_PATH_FIRST;
                Gizmos.DrawLine(curPos, targetPath.corners[0]);
                Gizmos.color = COLOR_PATH_AND_DEST;

                for (int index = 1; index < targetPath.corners.Length; index++)
                {
                    Gizmos.DrawSphere(targetPath.corners[index - 1], GIZMO_PATHPOINT_RADIUS);
                    Gizmos.DrawLine(targetPath.corners[index - 1], targetPath.corners[index]);
                }
            }
        }

        private void DoDrawGizmoTargetPos()
        {
            // A zero target means there is no destination, so neither the start sphere nor the
            // destination sphere is drawn.
            if (targetMovePos != Vector3.zero)
            {
                Gizmos.color = COLOR_DEPART;
                Gizmos.DrawSphere(_curTransform.position, GIZMO_SPHERE_RADIUS);

                // painting the destination
                Gizmos.color = COLOR_PATH_AND_DEST;
                Gizmos.DrawSphere(targetMovePos, GIZMO_SPHERE_RADIUS);
            }
        }

        private void DoDrawGizmoServerSentPos()
        {
            if (serverSentPos == Vector3.zero)
            { return; }

            Gizmos.color = COLOR_SERVER_SENT_POS;
            Gizmos.DrawSphere(serverSentPos, GIZMO_PATHPOINT_RADIUS);
        }

        public void DrawMoveDirection(Vector3 dir)
        {
            if (!_motor)
            { return; }

            // A zero direction clears both fields, which switches off the direction line.
            if (dir == Vector3.zero)
            {
                estimatePos = moveDirection = dir;
                return;
            }

            moveDirection = dir.normalized;

            Vector3 from = _curTransform.position;
            // Adds the entity's facing to the move direction at length 1. Facing +z with dir
            // (3,0,0) gives (0,0,1)+(1,0,0) = (1,0,1), so the line points halfway between facing
            // and movement and is about 1.41 long.
            Vector3 to = _curTransform.rotation * Vector3.forward + moveDirection * GIZMO_ESTIMATE_LENGTH;
            estimatePos = from + to;
        }

        public void DrawServerSentPos(float x, float z)
        {
            // Uses the entity's own height so the server position shows up level with the entity.
            serverSentPos = new Vector3(x, _curTransform.position.y,z);
        }

        public void DrawNavMeshPath(UnityEngine.NavMeshPath path, Vector3 targetPos)
        {
            // A null path or a zero target clears the current path, hides the gizmos and sets
            // pathVersion back to 0.
            if (path == null || targetPos == Vector3.zero)
            {
                lastPath = targetPath;
                targetPath = null;
                targetMovePos = Vector3.zero;

				showGizmo = false;
                pathVersion = 0;

                return;
            }

            // The version goes up only when targetPath differs from lastPath. At int.MaxValue it
            // jumps to int.MinValue before the increment, so the next value is int.MinValue + 1
            // and never overflows.
            if (targetPath != lastPath)
            {
                lastPath = targetPath;

                if (pathVersion == int.MaxValue)
                    pathVersion = int.MinValue;

                pathVersion++;
            }

            targetPath = path;
            targetMovePos = targetPos;

            // Any valid path turns the gizmos on, whatever showGizmo was set to in the Inspector.
            showGizmo = true;
        }

        void Awake()
        {
            ActorBase actor = gameObject.GetComponent<ActorBase>();
            EntityBase entity = actor.GetEntity();
            // Without an entity that has both a transform and a motor, nothing could be drawn, so
            // the component removes itself.
            if (!entity || !entity.Transform || !entity.motor)
            {
                Destroy(this);
                return;
            }

            _curTransform = entity.Transform;
            _motor = entity.motor;
            // Registers this component on the entity so navigation code can reach it and call the
            // Draw methods.
            entity.navInfo = this;
        }
    }
}
