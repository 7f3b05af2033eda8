/*
 * Shared movement for entities. Awake caches the entity, actor and animator. Each Update then
 * either walks toward the target set by MoveTo, or, while moveByClientOther is set, steps along
 * moveDir on terrain at normal plus extra speed. After a target is reached, owner.Idle is called
 * once half a second passes with no new target. DoSmoothMotion maps moveDir against the facing
 * into the animator's Speed and SpeedX, eased by acceleration, and ApplyRotation turns the yaw at
 * once or gradually. Subclasses may add a CharacterController through SetupCharacterController or
 * replace Update.
 */
using Mango;
using Mango.DataStructure;
using UnityEngine;

namespace GameLogic
{
    public class MotorBase : MonoBehaviour
    {
        /// <summary>
        /// Capsule size applied by SetupCharacterController: 1.75 units tall with a 0.001 radius.
        /// </summary>
        private const float DEFAULT_MODEL_HEIGHT = 1.75f;
        private const float DEFAULT_MODEL_RADIUS = 0.001f;

        /// <summary>
        /// Units per second; SetNormalMoveSpeed stores its input times 0.01, so 500 becomes 5.
        /// </summary>
        public float normalMoveSpeed;

        /// <summary>
        /// World travel direction, written by DoNormalMove, SetMoveDirection and MotorAvatar;
        /// DoSmoothMotion reads it for the blend.
        /// </summary>
        protected Vector3 moveDir;
        protected EntityBase owner;
        protected ActorBase actor;
        protected Animator animator;
        protected Transform cachedTransform;

        private bool _canMove = true;
        /// <summary>
        /// Walk target, or null when there is none.
        /// </summary>
        private float3 _curTargetPos;
        /// <summary>
        /// Set when a target is reached; Update then counts pendingStopTime up to 0.5 s before
        /// idling, and MoveTo cancels it.
        /// </summary>
        private bool isPendingStop = false;
        private float pendingStopTime = 0;
        protected CharacterController characterController;

        public bool isRotateImmediate = true;
        private int runRotateSpeed;
        /// <summary>
        /// Degrees per second for gradual turns in ApplyRotation; 0 makes every turn immediate.
        /// </summary>
        private float acturalAngularSpeed = 0f;
        /// <summary>
        /// True after a partial turn step and false after a full snap.
        /// </summary>
        protected bool isRotatingTo = false;
        /// <summary>
        /// Rate per second at which animatorSpeed and animatorSpeedX approach their targets.
        /// </summary>
        public float acceleration = 2;
        protected float targetZ;
        protected float targetX;

        //FSM控制如何播放骨骼动画
        public float animatorSpeed;
        /// <summary>
        /// animatorSpeed drives the forward axis and this the sideways axis, both eased by
        /// AccelerateSpeed.
        /// </summary>
        public float animatorSpeedX;
        /// <summary>
        /// Blend value DoSmoothMotion eases toward, such as 0.4 while walking or charging and 0
        /// when attacking.
        /// </summary>
        public float targetAnimatorSpeed;

        /// <summary>
        /// While set, the motor itself drives the entity along the move direction at the normal plus the extra
        /// speed (a charge), instead of toward a target.
        /// </summary>
        public bool moveByClientOther;
        /// <summary>
        /// Added to normalMoveSpeed only in self-driven moves (DoClientMove and
        /// MotorAvatar.DoMove).
        /// </summary>
        protected float extraSpeed;
        /// <summary>
        /// Written by DoClientMove or MotorAvatar.DoMove; IsSideCrash reports it only while
        /// moveByClientOther is set.
        /// </summary>
        protected bool sideCrash;

        public virtual bool canMove
        {
            get => _canMove;
            set => _canMove = value;
        }

        protected float3 curTargetPos
        {
            get => _curTargetPos;
            set => _curTargetPos = value;
        }

        protected virtual void Awake()
        {
            UpdateTransformNodes();
        }

        /// <summary>
        /// Needs an ActorBase on the same object; the entity and its animator come from it.
        /// </summary>
        public void UpdateTransformNodes()
        {
            cachedTransform = transform;
            actor = GetComponent<ActorBase>();
            owner = actor.GetEntity();
            animator = owner.animator;
        }

        protected void SetupCharacterController()
        {
            characterController = Utils.AddMissingComponent<CharacterController>(gameObject);
            characterController.radius = DEFAULT_MODEL_RADIUS;
            characterController.height = DEFAULT_MODEL_HEIGHT;

            // Centering at half height puts the capsule's base at the pivot: 1.75 gives 0.875. The
            // radius branch keeps the base there if height were below the diameter.
            var centerY = characterController.height > (characterController.radius * 2f)
                ? (characterController.height * 0.5f)
                : (characterController.radius);

            characterController.center = new Vector3(0f, centerY, 0f);
        }

        protected virtual void Update()
        {
            // With canMove off, everything stops here, including the pending idle countdown.
            if (!canMove || !animator || !owner)
            {
                return;
            }

            if (moveByClientOther)
            {
                // Self-driven moves skip target walking and the animator blending below.
                DoClientMove();
                return;
            }

            if (curTargetPos == null)
            {
                if (isPendingStop)
                {
                    pendingStopTime += Time.deltaTime;
                    // A MoveTo arriving within the 0.5 s keeps the entity walking with no idle in
                    // between.
                    if (pendingStopTime >= 0.5f)
                    {
                        isPendingStop = false;
                        owner.Idle();
                    }
                }

                return;
            }

            DoNormalMove();
            // Blending runs after the move so it sees this frame's moveDir.
            DoSmoothMotion();
        }

        protected void DoSmoothMotion()
        {
            targetX = 0;
            targetZ = 0;
            if (targetAnimatorSpeed > 0)
            {
                // Picks one axis from the angle between moveDir and facing. Within 45 degrees
                // drives Speed forward and beyond 135 drives it backward. Anything else is
                // measured against transform.right to drive SpeedX, so moving straight right gives
                // SpeedX at the target and Speed 0. A zero moveDir counts as forward.
                var ang = Vector3.Angle(moveDir == Vector3.zero ? transform.forward : moveDir, transform.forward);
                if (ang <= 45f)
                {
                    targetZ = targetAnimatorSpeed;
                }
                else if (ang > 135f)
                {
                    targetZ = -targetAnimatorSpeed;
                }
                else
                {
                    ang = Vector3.Angle(moveDir, transform.right);
                    if (ang <= 45f)
                    {
                        targetX = targetAnimatorSpeed;
                    }
                    else if (ang > 135f)
                    {
                        targetX = -targetAnimatorSpeed;
                    }
                }
            }

            // With targetAnimatorSpeed at 0 both targets stay 0, so the blend eases back to rest.
            animatorSpeed = AccelerateSpeed(animatorSpeed, targetZ);
            animatorSpeedX = AccelerateSpeed(animatorSpeedX, targetX);

            //update animator state
            if (animator && animator.runtimeAnimatorController)
            {
                animator.SetFloat("Speed", animatorSpeed);
                animator.SetFloat("SpeedX", animatorSpeedX);
            }
        }


        private void DoNormalMove()
        {
            if (curTargetPos != null)
            {
                // Moves by setting the position directly, bypassing any CharacterController; Y
                // stays because MoveTo copied the current height into the target.
                var targetPos = curTargetPos.GetVec3();
                //计算,方向与距离
                moveDir = (targetPos - cachedTransform.position).normalized;
                var dist = Vector3.Distance(cachedTransform.position, targetPos);

                var amount = normalMoveSpeed * Time.deltaTime;
                //接近目标点小于当前速度的话直接消除相互距离
                if (dist <= amount)
                {
                    // Reached when this frame's step would cover the rest. Speed 5 and deltaTime
                    // 0.02 give a 0.1 step, so a remaining 0.08 snaps and starts the idle
                    // countdown.
                    cachedTransform.position = targetPos;
                    curTargetPos = null;
                    isPendingStop = true;
                    pendingStopTime = 0;
                }
                else
                {
                    cachedTransform.position += (moveDir * amount);
                }
            }
        }

        /// <summary>
        /// One step of the motor's own move; a step that would leave the terrain is refused and counts as a side
        /// crash.
        /// </summary>
        private void DoClientMove()
        {
            // Only X and Z advance and the height is kept; a point that GetPointInTerrain rejects
            // blocks the step.
            Vector3 next = cachedTransform.position + moveDir * ((normalMoveSpeed + extraSpeed) * Time.deltaTime);
            Vector3 ground;
            sideCrash = !Utils.GetPointInTerrain(next.x, next.z, out ground);
            if (!sideCrash)
            {
                cachedTransform.position = new Vector3(next.x, cachedTransform.position.y, next.z);
            }
        }

        /// <summary>
        /// True when the motor's own last step was blocked.
        /// </summary>
        public bool IsSideCrash()
        {
            return moveByClientOther && sideCrash;
        }

        /// <summary>
        /// Speed added to the normal speed while the motor moves by itself, in units per second.
        /// </summary>
        public void SetExtraSpeed(float speed)
        {
            extraSpeed = speed;
        }

        /// <summary>
        /// Returns false while canMove is off; otherwise replaces the target at the current height
        /// and cancels any pending idle.
        /// </summary>
        public virtual bool MoveTo(Vector3 dest, bool needAjustY = true)
        {
            if (!canMove)
            {
                return false;
            }

            dest.y = cachedTransform.position.y;
            curTargetPos = new float3(dest);
            isPendingStop = false;

            return true;
        }

        public virtual void TeleportTo(Vector3 destination)
        {
            curTargetPos = null;
            cachedTransform.position = destination;
        }

        /// <summary>
        /// Also turns canMove off, so MoveTo fails until something sets canMove again.
        /// </summary>
        public virtual void StopMove()
        {
            canMove = false;
            curTargetPos = null;
        }


        /// <summary>
        /// Normalizes first, so a zero vector stays zero; Self space rotates the vector by the
        /// transform's rotation.
        /// </summary>
        public void SetMoveDirection(Vector3 dir, Space space = Space.World)
        {
            dir = dir.normalized;
            switch (space)
            {
                case Space.Self:
                {
                    moveDir = cachedTransform.TransformDirection(dir);
                }
                    break;
                case Space.World:
                {
                    moveDir = dir;
                }
                    break;
            }
        }

        public virtual void SetBlendTreeSpeed(float _speed)
        {
            targetAnimatorSpeed = _speed;
        }

        /// <summary>
        /// Writes both animator axes at once with the same value, skipping easing; animatorSpeed
        /// and animatorSpeedX keep their old values for the next DoSmoothMotion.
        /// </summary>
        public virtual void ForceSetBlendTreeSpeed(float _speed)
        {
            targetAnimatorSpeed = _speed;
            if (animator)
            {
                animator.SetFloat("Speed", _speed);
                animator.SetFloat("SpeedX", _speed);
            }
        }

        /// <summary>
        /// owner.speed goes through the same 0.01 scaling.
        /// </summary>
        public void SetMoveSpeedToDefault()
        {
            if (owner)
            {
                SetNormalMoveSpeed(owner.speed);
            }
        }

        public virtual void SetNormalMoveSpeed(float _speed)
        {
            normalMoveSpeed = _speed * 0.01f;
        }

        public void SetRotateSpeed(float speed)
        {
            acturalAngularSpeed = speed;
        }

        protected virtual void ApplyRotation(float targetAngleY)
        {
            float CurrentAngleY;
            //convert angles to (0,360]
            targetAngleY = targetAngleY % 360;
            // Both angles are wrapped into [0,360), then one gains 360 so the difference lies in
            // [-180,180], taking the short way round. Target 10 and current 350 become 370 and
            // 350, a turn of +20.
            CurrentAngleY = cachedTransform.eulerAngles.y % 360;
            if (targetAngleY < 0)
            {
                targetAngleY += 360;
            }

            if (CurrentAngleY < 0)
            {
                CurrentAngleY += 360;
            }

            //[-180,180]
            if (targetAngleY - CurrentAngleY < -180)
            {
                targetAngleY += 360;
            }

            if (targetAngleY - CurrentAngleY > 180)
            {
                CurrentAngleY += 360;
            }

            //spec is [-180,180]
            var spec = targetAngleY - CurrentAngleY;

            // The lerp fraction is this frame's degrees over the remaining gap. Speed 180,
            // deltaTime 0.02 and a 36-degree gap give 0.1, which is 3.6 degrees; Mathf.Lerp clamps
            // fractions above 1 to the target.
            if (!isRotateImmediate && acturalAngularSpeed != 0)
            {
                //calculate rotate amount
                var rotateAmount = (Time.deltaTime * acturalAngularSpeed) / spec;
                if (rotateAmount < 0) rotateAmount = -rotateAmount;

                //lerp
                var newAngleY = Mathf.Lerp(CurrentAngleY, targetAngleY, rotateAmount);
                cachedTransform.eulerAngles = new Vector3(0, newAngleY, 0);
                isRotatingTo = true;
            }
            else
            {
                cachedTransform.eulerAngles = new Vector3(0, targetAngleY, 0);
                isRotatingTo = false;
            }
        }

        /// <summary>
        /// Steps toward the target by acceleration times deltaTime and snaps when closer than one
        /// step. At acceleration 2 and deltaTime 0.02 the step is 0.04, so 0.38 toward 0.4 snaps
        /// and 0 toward 0.4 takes ten frames.
        /// </summary>
        protected float AccelerateSpeed(float originalSpeed, float _targetSpeed)
        {
            if (Mathf.Abs(originalSpeed - _targetSpeed) < (acceleration * Time.deltaTime))
            {
                originalSpeed = _targetSpeed;
            }
            else if ((originalSpeed - _targetSpeed) > 0)
            {
                originalSpeed -= acceleration * Time.deltaTime;
            }
            else
            {
                originalSpeed += acceleration * Time.deltaTime;
            }

            return originalSpeed;
        }
    }
}
