/*
 * Moves its object along a parabola from fromPos to toPos at the constant horizontal speed,
 * peaking MAX_RELATIVE_HEIGHT above the start, and destroys the object on arrival.
 */
using UnityEngine;
using Mango;

namespace GameLogic.BattlePhysical
{
    // 曲线运动
    public class CurvilinearMotion : MotionBase
    {
        private Vector3 relativeTarPos; // 目标点相对于起始点的坐标位置
        private Vector3 localCurPos;    // 当前位置相对于起始点的坐标位置
        private Vector3 curPos;         // 当前位置
        private Vector3 nextPos;        // 下个点位置
        private Vector3 speed; // y是初速度, x 和 z 是恒定的速度，公式之2nd floor
        private float g;       // 模拟重力，加速度，公式之x,z恒定为水平速度，y方向初速度为上面的speed.y
        private float totalTime;
        private float curTime;
        private InitFlag initFlag = InitFlag.uninitalized;
        
        private void Start()
        {
            initFlag = InitFlag.initalizing;
            this.cachedTransform = transform;
            toPos.y = fromPos.y; // 目标点跟起始点y 坐标要一致
            nextPos = curPos = fromPos;
            localCurPos = Vector3.zero;
            relativeTarPos = toPos - fromPos;

            float vV = BattlePhysicalConstants.HORIZONTAL_SPEED;    // 初速度
            // Flight time comes from horizontal distance. For example, a distance of 16 at speed 8
            // gives 2 s.
            totalTime = Utils.XZMagnitude(Vector3.zero, relativeTarPos) / vV; // 飞行的时间
            float H = BattlePhysicalConstants.MAX_RELATIVE_HEIGHT;
            // Choosing vy = 4H/T and g = 2vy/T makes the height return to zero at T and reach H at
            // T/2. With H 4 and T 2, vy is 8 and g is 8.
            speed.y = (4.0f * H) / totalTime;   // 3rd floor
            g = (2.0f * speed.y) / totalTime;   // 重力与飞行的时间高度相关
            float sita = Mathf.Atan(Mathf.Abs(relativeTarPos.z / relativeTarPos.x));    // 水平角（在平面x,z上）
            speed.x = vV * Mathf.Cos(sita);
            speed.z = vV * Mathf.Sin(sita);
            // Atan of the absolute ratio gives a first-quadrant angle. The signs of the offset
            // then restore the real direction.
            if (relativeTarPos.x < 0) speed.x *= -1;
            if (relativeTarPos.z < 0) speed.z *= -1;

            initFlag = InitFlag.finished;
            LoggerHelper.Error("开始运动, speed=" + speed + ", relativeTarPos=" + relativeTarPos);
        }
        
        // Update is called once per frame
        private void Update()
        {
            if (initFlag != InitFlag.finished) return;
            
            // Applies the position computed on the previous frame, then computes the next one. The
            // object runs one frame behind, so LookAt can face where it goes next.
            curPos = nextPos;
            cachedTransform.position = curPos;
            curTime += Time.deltaTime;
            
            if (curTime >= totalTime)
            {
                initFlag = InitFlag.uninitalized;
                cachedTransform = null;
                GameObject.Destroy(this.gameObject);
                return;
            }
            localCurPos.x = this.speed.x * curTime;
            localCurPos.z = this.speed.z * curTime;
            // At t = 1 in the example above: 8 − 0.5·8·1 = 4, which is the peak.
            localCurPos.y = (this.speed.y * curTime - 0.5f * g * Utils.Square(curTime));
            nextPos = fromPos + localCurPos;
            cachedTransform.LookAt(nextPos);
        }
    }
}
