/*
 * Flies a bullet straight along its forward direction from its spawn point. The position comes
 * from the time elapsed since owner.CureateTime rather than from summed frame steps. Past
 * readyDistance the bullet's visual model is shown, and at range the owner is told the flight has
 * finished. Both calls repeat every later frame until StopMove.
 */
using UnityEngine;

namespace GameLogic
{
    public class MotorBullet : MonoBehaviour
    {
        /// <summary>
        /// A bullet's path (BulletData.motionType); 0 is the plain flight.
        /// </summary>
        public enum MotionType
        {
            MOVE_BY_CURVE = 1,
            MOVE_BY_LINE = 2,
            MOVE_BY_CENTER = 3,
        }

        /// <summary>
        /// Extra flight seconds: range 6 at speed 20 stretches 0.3 s to 0.45 s, so speed drops to
        /// about 13.3.
        /// </summary>
        private const float ADD_MOVE_TIME = 0.15f;

        private EntityBullet owner;
        private float range;
        private float speed;
        private float readyDis; // 依麻蛋需要在飞的距离超过readyDis时刷出来
        private bool canMove;
        private float totalMoveDis;

        private Vector3 spawnPos;

        public void SetOwner(EntityBullet bullet)
        {
            owner = bullet;
            range = (float) bullet.range * 0.01f;
            speed = bullet.bulletData.speed * 0.01f;

            // 根据最终的成型伤害飞行时间和飞行距离, 核定飞行速度
            var time = range / speed;
            time += ADD_MOVE_TIME;

            speed = range / time;
            readyDis = bullet.bulletData.readyDistance * 0.01f;
            canMove = true;
            totalMoveDis = 0;
        }

        public void StopMove()
        {
            canMove = false;
        }

        // 添加此函数后, 不需要调用Reset函数了。
        private void Start()
        {
            // spawnPos is captured once when Unity first starts the component, so the bullet must
            // already be positioned by then.
            spawnPos = transform.position;
        }

        private void Update()
        {
            if (!canMove || owner == null)
            {
                return;
            }

            // Recomputing from elapsed time means a long frame jumps ahead instead of falling
            // behind.
            totalMoveDis = (Time.time - owner.CureateTime) * speed;
            transform.position = spawnPos + transform.forward * totalMoveDis;
            if (totalMoveDis >= readyDis)
            {
                owner.ShowBulletFxModel();
            }

            if (totalMoveDis >= range)
            {
                owner.FakeMoveFinished();
            }
        }
    }
}
