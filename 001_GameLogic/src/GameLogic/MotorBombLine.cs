/*
 * Moves a bomb straight along its own forward direction at constant speed. Update advances it
 * while canMove is set and carries the drop effect with it when configured; nothing here stops it
 * at a distance.
 */
using UnityEngine;

namespace GameLogic
{
    public class MotorBombLine : MotorBombBase
    {
        private const float ADD_MOVE_TIME = 0.15f;

        private Vector3 startPos;
        private Vector3 endPos;
        private float speed;
        private bool canMove;

        public override void SetOwner(EntityBomb bomb)
        {
            this.bomb = bomb;

            startPos = new Vector3(bomb.startx * 0.01f, this.transform.position.y, bomb.starty * 0.01f);
            endPos = new Vector3(bomb.endx * 0.01f, this.transform.position.y, bomb.endy * 0.01f);
            speed = bomb.speed * 0.01f;

            // Same slowdown as the curve motor: distance 3 at speed 10 becomes 0.45 s, giving a
            // speed of about 6.67.
            var distance = bomb.bombData.distance;
            var time = distance / speed;
            time += ADD_MOVE_TIME;
            speed = distance / time;

            canMove = true;
        }

        private void Update()
        {
            if (!canMove)
            {
                return;
            }

            var amount = Time.deltaTime * speed;
            this.transform.position += (this.transform.forward * amount);

            // 如果有就下特效
            if (bomb.bombData.effectiveRangeFxCanMove == 1 && bomb.dropFx)
            {
                bomb.dropFx.transform.position = this.transform.position;
            }
        }
    }
}
