/*
 * Flies a bomb along a parabola from its start point to its end point. SetOwner scales the bomb's
 * coordinates and speed by 0.01 and lengthens the flight by ADD_MOVE_TIME. It also precomputes the
 * horizontal velocity, initial vertical speed and gravity, so the arc peaks at the chosen height
 * at mid-flight. Update places the bomb at the point computed the previous frame, advances time
 * and aims at the next point. StopMove halts it at the end point.
 */
using Mango;
using UnityEngine;

namespace GameLogic
{
    public class MotorBombCurve : MotorBombBase
    {
        private const float ADD_MOVE_TIME = 0.15f;
        private EntityBomb owner;

        private Vector3 startPos;
        private Vector3 endPos;
        private Vector3 curPos;
        private Vector3 nextPos;
        private Vector3 localCurPos;

        // 水平移动速度
        private float speed;

        // x, 水平x方向速度
        // y, 垂直方向初速度
        // z, 水平z方向速度
        private Vector3 speedVec;

        // 重力加速度
        private float g;

        // 总共运动时间
        private float totalMoveTime;
        private float curTime;

        //是否可以移动
        private bool canMove;

        // Bomb的高度
        private float height;

        public override void SetOwner(EntityBomb bomb)
        {
            owner = bomb;

            // The start is raised 0.6 above the current height while the end keeps it, so the arc
            // lands 0.6 lower than it starts.
            startPos = new Vector3(bomb.startx * 0.01f, this.transform.position.y + 0.6f, bomb.starty * 0.01f);
            endPos = new Vector3(bomb.endx * 0.01f, this.transform.position.y, bomb.endy * 0.01f);
            speed = bomb.speed * 0.01f;
            this.transform.position = startPos;

            // 根据伤害总共时间, 和弹道飞行速度核定飞行时间
            var totalX = Utils.XZMagnitude(startPos, endPos);

            // 3 units at speed 10 take 0.3 s, which becomes 0.45 s with the added time, so speed
            // drops to about 6.67.
            totalMoveTime = totalX / speed;
            totalMoveTime += ADD_MOVE_TIME;
            speed = totalX / totalMoveTime;

            // （跟算法无关的策划配置）实际的飞行高度，通常是原高度的最大值
            int motionValue = owner.bulletData.motionValue;
            // Peak height grows with the throw's share of bombData.distance; Mathf.Lerp clamps the
            // share at 1, so long throws peak at motionValue.
            height = Mathf.Lerp(0, motionValue, totalX / owner.bombData.distance);

            // 追逐运动的初始化状态
            nextPos = curPos = startPos;
            localCurPos = Vector3.zero;

            // 提前计算公式里抛体运动的各个速度值
            var delta = endPos - startPos;
            // With y(t) = vy*t - g*t*t/2, vy = 4h/T and g = 8h/T^2 put the peak h at T/2 and
            // return to the start height at T.
            speedVec.y = 4 * height / totalMoveTime;
            g = 2 * speedVec.y / totalMoveTime;

            // Angle from the x axis; splitting speed by its cosine and sine keeps the horizontal
            // speed equal to speed, and the signs are restored below.
            var theta = Mathf.Atan(Mathf.Abs(delta.z / delta.x));

            // swept surface vertical up
            speedVec.x = delta.x == 0 ? 0 : speed * Mathf.Cos(theta);
            speedVec.z = delta.z == 0 ? 0 : speed * Mathf.Sin(theta);
            if (delta.x < 0)
            {
                speedVec.x *= -1;
            }

            if (delta.z < 0)
            {
                speedVec.z *= -1;
            }

            canMove = true;
        }

        public override void StopMove()
        {
            canMove = false;

            if (this.transform)
            {
                this.transform.position = endPos;
            }
        }

        private void Update()
        {
            if (!canMove)
            {
                return;
            }

            // The position shown is the one computed last frame, so it trails by a frame. Once
            // curTime reaches totalMoveTime, nextPos stops changing and the bomb rests at its last
            // point.
            curPos = nextPos;
            this.transform.position = curPos;

            curTime += Time.deltaTime;

            if (curTime >= totalMoveTime)
            {
                return;
            }

            localCurPos.x = speedVec.x * curTime;
            localCurPos.z = speedVec.z * curTime;
            localCurPos.y = speedVec.y * curTime - 0.5f * g * Utils.Square(curTime);

            nextPos = startPos + localCurPos;

            // Facing the next point makes the model tilt along the arc.
            this.transform.LookAt(nextPos);

            // 如果有就下特效
            if (owner.bombData.effectiveRangeFxCanMove == 1 && owner.dropFx)
            {
                owner.dropFx.transform.position = this.transform.position;
            }
        }
    }
}
