/*
 * Drives the player's avatar from the on-screen joysticks. Each frame CheckSticker reads the
 * joystick through LuaSystem and turns the stick vector into a world yaw relative to the main
 * camera. It then rotates the body, and DoMove pushes it through a CharacterController at normal
 * plus extra speed. While the skill stick drags and double sticks are enabled, the left stick
 * loses facing control and the body turns to rotateAngle, which SetRotateAngle supplies. GetFace
 * reports whichever of these angles currently governs facing. Update skips steering while
 * moveByClientOther is set and skips everything while enableMotor is false.
 */
using Mango;
using Mango.DataStructure;
using UnityEngine;

namespace GameLogic
{
    public class MotorAvatar : MotorBase
    {
        public enum BtnID
        {
            JoyStick = 1,
            Attack = 2,
            MinorWeapon1 = 3,
            MinorWeapon2 = 4,
            SuperWeapon = 5,
        }

        //提高技能体验
        private const float LEFT_STICK_EFFECT_TIME = 0.5f;

        /// <summary>
        /// Stick direction that maps to yaw 0 before the camera offset is added, which is pulling
        /// straight down.
        /// </summary>
        private static readonly Vector2 DEFAULT_ANGLE_V2 = new Vector2(0, -1);

        /// <summary>
        /// Set from a raw int by SetBtnID; CheckSticker only checks whether it equals Attack.
        /// </summary>
        private BtnID btnID = BtnID.JoyStick;
        /// <summary>
        /// False while the skill stick recently drove facing; CheckSticker clears it and Update
        /// restores it after LEFT_STICK_EFFECT_TIME seconds.
        /// </summary>
        public bool isLeftStickEffect = true;
        public bool isRotateEffect = true;
        public bool isSkillStickDragging = false;
        /// <summary>
        /// Skill-stick yaw in degrees as VecToAngle produced it, so it can be negative or above
        /// 360.
        /// </summary>
        public float rotateAngle;
        public float stickTimeStamp;

        /// <summary>
        /// When false, Update neither steers nor moves; StateCommonSkill turns it off for skills
        /// whose canMove is 0.
        /// </summary>
        public bool enableMotor = true;

        protected override void Awake()
        {
            base.Awake();
            SetupCharacterController();
        }

        /// <summary>
        /// Moving through the CharacterController lets collisions stop the avatar short of the
        /// destination; without one the position is set directly.
        /// </summary>
        public override void TeleportTo(Vector3 destination)
        {
            curTargetPos = null;

            if (characterController)
            {
                var mod = destination - cachedTransform.position;
                characterController.Move(mod);
            }
            else
            {
                cachedTransform.position = destination;
            }
        }

        public void SetRotateAngle(Vector2 vec)
        {
            rotateAngle = VecToAngle(vec);
        }

        public void SetBtnID(int btnId)
        {
            btnID = (BtnID) btnId;
        }
        
        /// <summary>
        /// The owner's stored face wins while the skill stick is idle and the left stick is in
        /// effect, or when rotation is turned off. Otherwise rotateAngle is wrapped once and
        /// truncated, so -30.7 becomes 329.
        /// </summary>
        public ushort GetFace()
        {
            if ((!isSkillStickDragging && isLeftStickEffect) || !isRotateEffect)
            {
                return owner.face;
            }
            //保证angle>=0&&angle<=360
            float angle = rotateAngle;
            if (angle < 0f) angle += 360f;
            return (ushort) angle;
        }

        protected override void ApplyRotation(float angle)
        {
            // Skips turning when there is no player or main camera.
            if (!GameWorld.Instance.thePlayer || !GameLogic.SceneManagement.SceneBase.GetMainCamera()) return;
            base.ApplyRotation(angle);
        }

        private float VecToAngle(Vector2 dir)
        {
            //防止游戏结束前还发送虚拟摇杆请求并进入这里
            if (!GameWorld.Instance.thePlayer || !GameLogic.SceneManagement.SceneBase.GetMainCamera()) return 0;
            
            // Vector2.Angle is unsigned (0 to 180), so the sign of x picks the side. With camera
            // yaw 0, stick (1,0) gives 90, (-1,0) gives -90, (0,-1) gives 0 and (0,1) gives -180.
            int flag = dir.x > 0f ? 1 : -1;
            //以y轴正方向为angle=0,进行顺时针偏移
            float offsetAngle = GameLogic.SceneManagement.SceneBase.GetMainCamera().transform.eulerAngles.y;
            float angle = flag * Vector2.Angle(DEFAULT_ANGLE_V2, dir) + offsetAngle;
            // The player's inverse-direction state flips the result by 180 degrees.
            if (GameWorld.Instance.thePlayer.state_inverseDirection) angle += 180f;
            return angle;
        }

        protected override void Update()
        {
            // Runs before the null and enable checks, so the left stick regains control after 0.5
            // s even while the motor does nothing else.
            if (!isLeftStickEffect && Time.time - stickTimeStamp > LEFT_STICK_EFFECT_TIME)
            {
                isLeftStickEffect = true;
            }

            if (!animator || !owner)
            {
                return;
            }

            if (!enableMotor)
            {
                return;
            }

            // While the motor drives itself (a charge), the stick does not steer.
            if (!moveByClientOther)
                CheckSticker();

            //角色可移动的情况下
            if (canMove)
            {
                DoMove();
            }
        }

        private void CheckSticker()
        {
            bool isDragging;
            Vector2 vec;
            // isMoving and isDragging both come from the Lua joystick; moveDir is rewritten only
            // while the left stick drags.
            var isMoving = LuaSystem.Instance.GetJoystickParams(out isDragging, out vec);

            // 角度刷新分为是(虚拟摇杆)否
            // 是怪的时候是不会走进去的
            if (isMoving && isDragging)
            {
                // Converts the yaw to a world XZ direction: 0 degrees is +Z and 90 is +X.
                var ang = VecToAngle(vec);
                var rad = ang / 180f * Mathf.PI;
                moveDir = new Vector3(Mathf.Sin(rad), 0f, Mathf.Cos(rad));
            }

            // Double-stick mode needs the global switch and an active skill-stick drag.
            var isAllowDoubleStick = SystemDefine.isUseDoubleStick && isSkillStickDragging;

            // Left-stick steering turns the body at once, cancels any walk target, then moves
            // along the new forward.
            if (isMoving && isDragging && !isAllowDoubleStick && isLeftStickEffect)
            {
                curTargetPos = null;
                isRotateImmediate = true;
                if (isRotateEffect)
                {
                    ApplyRotation(VecToAngle(vec));
                }

                // If isRotateEffect is false the body did not turn, so the stick direction is
                // replaced by the current facing.
                moveDir = cachedTransform.forward;
            }
            else if (isAllowDoubleStick)
            {
                // Skill-stick steering keeps the stick direction already in moveDir, so the avatar
                // can strafe while facing rotateAngle. Every frame here restarts the left-stick
                // lockout.
                isLeftStickEffect = false;
                stickTimeStamp = Time.time;
                curTargetPos = null;
                if (btnID == BtnID.Attack)
                {
                    // Attack uses gradual rotation, so ApplyRotation lerps at the motor's angular
                    // speed instead of snapping.
                    isRotateImmediate = false; // 冲刺类技能会导致转向失效从而无法朝目标进行闪移
                }
                else
                {
                    isRotateImmediate = true;
                }

                if (isRotateEffect)
                {
                    ApplyRotation(rotateAngle);
                }
            }
        }

        private void DoMove()
        {
            DoSmoothMotion();
            var mod = (normalMoveSpeed + extraSpeed) * moveDir * Time.deltaTime;
            // DoSmoothMotion first derives the blend floats from moveDir versus facing. The move
            // then goes through the CharacterController, and sideCrash records whether it touched
            // something at the sides.
            sideCrash = (characterController.Move(mod) & CollisionFlags.Sides) != 0;
        }
    }
}
