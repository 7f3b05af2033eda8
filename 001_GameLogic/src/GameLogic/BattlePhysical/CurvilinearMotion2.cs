/*
 * Moves its object from fromPos to toPos at the constant horizontal speed on a sine-shaped arc
 * whose height grows with distance, with a small random skew per shot, and destroys it on arrival.
 * The end effect comes from MotionBase.OnDestroy.
 */
using UnityEngine;
using Mango;

namespace GameLogic.BattlePhysical
{
    // 曲线运动
    public class CurvilinearMotion2 : MotionBase
    {
        private Vector3 relativeTarPos; // 目标点相对于起始点的坐标位置
        private float XZdistance;
        private float alpha;
        private Vector3 localCurPos;    // 当前位置相对于起始点的坐标位置
        private Vector3 curPos;         // 当前位置
        private Vector3 nextPos;        // 下个点位置
        private Vector3 speed; // x 和 z 是恒定的速度
        private float H;       // 最大高度
        private float totalTime;
        private float curTime;
        private InitFlag initFlag = InitFlag.uninitalized;
        
        private void Start()
        {
            initFlag = InitFlag.initalizing;
            this.cachedTransform = this.transform;
            toPos.y = fromPos.y; // 目标点跟起始点y 坐标要一致
            nextPos = curPos = fromPos;
            localCurPos = Vector3.zero;
            relativeTarPos = toPos - fromPos;
            
            // toPos.y was flattened above, so this equals the horizontal distance S that is used
            // to normalise progress.
            XZdistance = relativeTarPos.magnitude;
            
            float S = Utils.XZMagnitude(Vector3.zero, relativeTarPos);
            float vV = BattlePhysicalConstants.HORIZONTAL_SPEED;
            totalTime = S / vV; // 飞行的时间
            
            // Peak height is distance divided by π, so an S of 10 gives about 3.18.
            H = S / Mathf.PI ;
            // An alpha below 1 moves the peak earlier and one above 1 moves it later. The top sits
            // where t^alpha = 0.5, which is t ≈ 0.46 for 0.9 and ≈ 0.53 for 1.1. Frame parity
            // picks which side.
            bool isMin = Time.frameCount % 2 == 0;
            alpha = isMin ? Random.Range(0.85f, 0.95f):Random.Range(1.05f, 1.15f);
            
            float sita = Mathf.Atan(Mathf.Abs(relativeTarPos.z / relativeTarPos.x));    // 水平角（在平面x,z上）
            
            speed.x = vV * Mathf.Cos(sita);
            speed.z = vV * Mathf.Sin(sita);
            if (relativeTarPos.x < 0) speed.x *= -1;
            if (relativeTarPos.z < 0) speed.z *= -1;
            
            
            initFlag = InitFlag.finished;
            LoggerHelper.Error("开始运动, 起始点=" + fromPos + ", 终点=" + toPos + ", 直线距离=" + S + ", 直线速度=" + vV + ", 预计耗时=" + totalTime);
        }
        
        // Update is called once per frame
        private void Update()
        {
            if (initFlag != InitFlag.finished) return;
            
            curPos = nextPos;
            cachedTransform.position = curPos;
            curTime += Time.deltaTime;
            
            if (curTime >= totalTime)
            {
                // cachedTransform is left set because MotionBase.OnDestroy reads its position for
                // the end effect.
                initFlag = InitFlag.uninitalized;
                GameObject.Destroy(this.gameObject);
                return;
            }
            localCurPos.x = this.speed.x * curTime;
            localCurPos.z = this.speed.z * curTime;
            
            localCurPos.y = 0;
            // Fraction of the horizontal path covered: 0 at the start and near 1 on arrival. Since
            // sin(π·t^alpha) is 0 at both ends, the arc starts and ends at ground level.
            float t = localCurPos.magnitude /  XZdistance;
            localCurPos.y = H * Mathf.Sin(Mathf.Pow(t, alpha) * Mathf.PI);
            nextPos = fromPos + localCurPos;
            cachedTransform.LookAt(nextPos);
        }
        
    }
}
