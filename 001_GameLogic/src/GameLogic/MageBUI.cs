/*
 * Runs the mage's attack button and charged fireball through a state machine held in curStep.
 * Button down casts the enter skill and goes straight to ChargeEnter, starting the charge at a
 * drop position from BattleManagerHelper. Holding long enough casts the loop skill and reaches
 * ChargeLoop. Release then plays the fireball and casts the strong release at the marker, aborts
 * from ChargeEnter, or schedules a deferred abort otherwise. Enter must run first to set the
 * attack id and thresholds, and ClearSkill resets the shared isInSkill, dragTime and curStep
 * together.
 */
using UnityEngine;
using Mango;
using Mango.GameData;
using GameLogic.BattleManagement;

namespace GameLogic {
    public class MageBUI : BUIBase {
        public const int NORMAL_ATTACK = 2011;
        
        private const int SKILLID_BLADE_ENTER   = 2001;      // 战士  - 剑 - 预备释放技能
        private const int SKILLID_BLADE_LOOP    = 2002;      // 战士  - 剑 - 强力主动技
        public const int SKILLID_RELEASE_SUCC  = 2003;       // 战士  - 剑 - 强力主动技
        public const int SKILLID_RELEASE_ABORT = 2004;       // 战士  - 剑 - 强力主动技

        public const int FXID_FIREBALL = 3002;																																																																												
        public const int FXID_FIREBALL_END = 3007;																																																																												
        
        public Step curStep;

        public enum Step : int {
            Unset            = 0,    
            Begin            = 1,
            ChargeEnter      = 2,
            ChargeLoop       = 3,
            /// <summary>
            /// ReleaseSucc, ReleaseFail and ReleaseAbort share the value 4, so comparisons cannot
            /// tell them apart; ClearSkill overwrites each to Unset right after it is set.
            /// </summary>
            ReleaseSucc      = 4,
            ReleaseFail      = 4,
            ReleaseAbort     = 4,
        }

        // 普通攻击的内部CD
        private const float ATTACK_INTERVAL = 0.15f;

        // 按下攻击按钮以后, 按住不放
        private float attackStartTime = 0;
        // 已发射攻击的次数
        private float attackCounter = 0;

        public MageBUI() {

            Register(BUICallbackType.BtnDown, OnAttackButtonDown);
            Register(BUICallbackType.BtnUp, OnAttackButtonUp);
            Register(BUICallbackType.BtnPress, OnAttackButtonPress);
            Register(BUICallbackType.SkillBtnDown, OnSkillBtnDown);
            Register(BUICallbackType.SkillBtnUp, OnSkillBtnUp);
            Register(BUICallbackType.SkillBtnPress, OnSkillBtnPress);

        }

        public override void Enter(EntityAvatar ent) {

            base.Enter(ent);
			
			attackSkill = MageBUI.NORMAL_ATTACK;

            int cid = GameData<SkillData>.GetData(SKILLID_RELEASE_SUCC).chargeID;
            chargeData = GameData<SkillChargeData>.GetData(cid);
            if (chargeData != null) {
                // Converted from milliseconds to seconds and scaled by FIX_FACTOR; a missing
                // record leaves both thresholds unchanged and only logs an error.
                CHARGE_ENTER_THRESHOLD = chargeData.min * 0.001f * FIX_FACTOR;
                CHARGE_FULL_THRESHOLD = chargeData.max * 0.001f * FIX_FACTOR;
                LoggerHelper.Debug("enterTime="
                                                + CHARGE_ENTER_THRESHOLD
                                                + ", fullTime="
                                                + CHARGE_FULL_THRESHOLD
                                                + ", weapon=" + ent.GetWeapon());
            }
            else {
                LoggerHelper.Error("charge data not exists, chargeId=" + cid);
            }
        }

        public override void Exit() {
            base.Exit();
        }

        private void ClearSkill(EntityAvatar avatar) {
            Singleton<BillBoardSystem>.Instance.ShowChargeBoardUI(avatar, false, 0);
            
            isInSkill = false;
            curStep = Step.Unset;
            dragTime = 0f;
        }
        
        private void OnAttackButtonDown() {
            attackCounter = 0;
            attackStartTime = Time.time;
        }

        public void OnAttackButtonUp() {
        }

        private void OnAttackButtonPress() {

            // Attacks fire about once per ATTACK_INTERVAL while held, the first on the first press
            // frame with a positive hold time.
            if (((Time.time - attackStartTime) / ATTACK_INTERVAL) > attackCounter) {

                attackCounter++;
                attack();
            }
        }

        public void OnSkillBtnDown() {
			
			// A press while a skill runs is ignored outright, and holding the button does not
			// retry it later.
			if (isInSkill) {
				return;
			}
			
			dragTime = 0;
			if (curStep == Step.Unset) {
                if (avatar.CastSkill(SKILLID_BLADE_ENTER)) {
                    LoggerHelper.Debug("有效移动, 进入蓄力");
                    
                    // 设置状态位
                    curStep = Step.ChargeEnter;
                    isInSkill = true;

                    // If this returns null, StartCharge places the marker on the avatar instead.
                    var pos = BattleManagerHelper.GetFireBallBestTargetPos(SKILLID_BLADE_ENTER);
                    avatar.StartCharge(pos);

                    Singleton<BillBoardSystem>.Instance.ShowChargeBoardUI(avatar, true, CHARGE_FULL_THRESHOLD);
                }
                else {
                    LoggerHelper.Debug("有效移动时, CD没过");
                }                           
            }  
       }

        public void OnSkillBtnPress() {
            dragTime += Time.deltaTime;

            // case 1: 超过拖动有效时长
            if (dragTime >= CHARGE_ENTER_THRESHOLD * avatar.atkSpeedReciprocal && curStep == Step.Begin) {
                if (avatar.CastSkill(SKILLID_BLADE_ENTER)) {
                    LoggerHelper.Debug("正式进入蓄力, dragTime=" + dragTime);
                    
                    // 设置状态位
                    curStep = Step.ChargeEnter;
                }
            }
			// case 2: 蓄力满了; 不完美条件: 超过配置时间才去判断, 改进条件点:需知道人物的状态
			else if (dragTime >= (CHARGE_ENTER_THRESHOLD + CHARGE_FULL_THRESHOLD) * avatar.atkSpeedReciprocal && curStep == Step.ChargeEnter) {
                // dragTime is reset on button down, so with enter 0.3 s, full 1.0 s and reciprocal
                // 1, the loop skill is cast after 1.3 s of holding.
                if (avatar.CastSkill(SKILLID_BLADE_LOOP)) {
                    LoggerHelper.Debug("蓄力已满, dragTime="+ dragTime + ", enterTime=" + CHARGE_ENTER_THRESHOLD + ", fullTime=" + CHARGE_FULL_THRESHOLD);
					
					// 设置状态位
					curStep = Step.ChargeLoop;
				}
			}
        }

        public void OnSkillBtnUp() {
            // The charge effect and highlights end first, on every release.
            avatar.EndCharge();

            // Unset and Begin take the deferred path, ChargeEnter aborts at once, and ChargeLoop
            // fires the charged shot.
            if (curStep == Step.Unset) {
                DoSkillFail();
            }
            else if (curStep == Step.Begin) {
                DoSkillFail();
            }
            else if (curStep == Step.ChargeEnter) {
                DoSkillAbort();
            }
            else if (curStep == Step.ChargeLoop) {
                DoSkillSuccFromChargeLoop();
            }


        }

        private void DoSkillFail() {
            // 避免释放失败的请求在前摇以前被发送出去, 需要等待人物前摇的动作时间
            // CHARGE_ENTER_THRESHOLD 从按下到进入有效拖动的时间
            float residualTime = Mathf.Max(CHARGE_ENTER_THRESHOLD - dragTime, 0f);
            // Waits only for the part of the enter threshold not yet held. A threshold of 0.3 s
            // and dragTime of 0.1 s leave 0.2 s, which is multiplied by 1000, FIX_FACTOR and
            // atkSpeedReciprocal to give milliseconds. A longer hold gives zero delay.
            uint leaveResidualTime = (uint)(residualTime * 1000 * FIX_FACTOR * avatar.atkSpeedReciprocal);
              
            avatar.timerManager.AddTimer<EntityAvatar>(leaveResidualTime, (owner) => {
                // The abort is cast only if the step is Begin when the timer fires, but state is
                // cleared either way.
                if (owner && curStep == Step.Begin) {
                    owner.CastSkill(SKILLID_RELEASE_ABORT);
                }

                // 设置状态位
                curStep = Step.ReleaseSucc;
                // 清除状态
                ClearSkill(owner);
            }, avatar);
        }

        private void DoSkillAbort() {

            // State is cleared only if the abort cast succeeds; otherwise the step stays
            // ChargeEnter.
            if (avatar && (curStep == Step.ChargeEnter)) { 
                if (avatar.CastSkill(SKILLID_RELEASE_ABORT)) {
                    // 设置状态位
                    curStep = Step.ReleaseSucc;
                    // 清除状态
                    ClearSkill(avatar);
                }                
            }
        }

        private void DoSkillSuccFromChargeLoop() {
						
			// The fireball effect and turn toward the target play before the cast, whether or not
			// the cast succeeds.
			DoChargeShot();
            // The marker position is wrapped in float3 and passed as the cast's target point,
            // along with ITT_ALL.
            Mango.DataStructure.float3 pos = new Mango.DataStructure.float3(avatar.GetChargeDropPos());
            if (avatar.CastSkill(SKILLID_RELEASE_SUCC, false, (int)(Mango.Constants.InvalidTargetType.ITT_ALL), pos)) {
                // 设置状态位
                curStep = Step.ReleaseSucc;
                // 清除状态
                ClearSkill(avatar);
            }
			
        }
        
        /// <summary>
        /// Turns the avatar toward the marker so the client-side fireball leaves facing its target.
        /// </summary>
        private void DoChargeShot() {
            // 客户端直接伴随发射
            Mango.Utils.RotateToTarget(avatar.Transform, avatar.GetChargeDropPos());

            GameLogic.BattlePhysical.BattlePhysicalUtils.PlayFireball(
                avatar.Transform.position, 
                avatar.GetChargeDropPos(), 
                FXID_FIREBALL, 
                FXID_FIREBALL_END
			);
        }
    }
}
