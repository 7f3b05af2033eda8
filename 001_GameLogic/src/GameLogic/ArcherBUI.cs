/*
 * Drives the archer's attack button and charged bow skill through a small state machine held in
 * curStep. The handlers registered in the constructor move curStep from Unset through Begin and
 * ChargeEnter to ChargeLoop as the skill button is held, casting one skill id at each step.
 * Releasing the skill button casts the abort or strong release skill, or schedules the weak
 * release on a timer. Enter must run first, because it sets the normal attack id and the charge
 * thresholds that every press check reads. dragTime, isInSkill and curStep are shared by all
 * handlers, and ClearSkill resets them together with the charge bar.
 */
using UnityEngine;
using Mango.GameData;
using Mango;

namespace GameLogic
{
    public class ArcherBUI : BUIBase {
        public const int NORMAL_ATTACK = 3011;

        private const int SKILLID_BEGIN = 3001;                // 弓箭手 - 弓箭, 蓄力技能 - 预备释放技能
        private const int SKILLID_BOW = 3002;                  // 弓箭手 - 弓箭, 蓄力技能 - 弓拉满技能
        private const int SKILLID_CHARGE_LOOP = 3003;          // 弓箭手 - 蓄力Loop技能
        public const int SKILLID_RELEASE_SUCC = 3004;          // 弓箭手 - 弓箭, 蓄力技能 - 强力主动技
        private const int SKILLID_RELEASE_FAIL = 3005;         // 弓箭手 - 弓箭, 蓄力技能 - 普通主动技
        private const int SKILLID_RELEASE_ABORT = 3006;        // 弓箭手 - 弓箭, 蓄力技能 - 滑动失败

        // 蓄力状态机
        private Step _chargeStep = Step.Unset;
        public Step curStep { get { return _chargeStep; } set {  _chargeStep = value; } }

        public enum Step : int {
            Unset            = 0,
            Begin            = 1,          
            ChargeEnter      = 2,                // 进入蓄力，Lock状态
            ChargeLoop       = 3,                // 已满状态
            SkillEnd         = 4,
        }

        // 普通攻击的内部CD
        private const float ATTACK_INTERVAL = 0.15f;

        // 按下攻击按钮以后, 按住不放
        private float attackStartTime = 0;
        // 已发射攻击的次数
        private float attackCounter = 0;
        // 每次进入Begin状态时递增, 用于识别延迟释放所属的蓄力
        private int chargeSerial = 0;

        public ArcherBUI() {

            Register(BUICallbackType.BtnDown, OnAttackButtonDown);
            Register(BUICallbackType.BtnUp, OnAttackButtonUp);
            Register(BUICallbackType.BtnPress, OnAttackButtonPress);
            Register(BUICallbackType.SkillBtnDown, OnSkillBtnDown);
            Register(BUICallbackType.SkillBtnUp, OnSkillBtnUp);
            Register(BUICallbackType.SkillBtnPress, OnSkillBtnPress);

        }

        public override void Enter(EntityAvatar ent) {

            base.Enter(ent);

            attackSkill = NORMAL_ATTACK;

            // The thresholds come from the charge record linked to the strong-release skill,
            // converted from milliseconds to seconds and scaled by FIX_FACTOR; for example min 300
            // gives 0.3 × FIX_FACTOR. If the record is missing, both thresholds are left unchanged
            // and only an error is logged.
            int cid = GameData<SkillData>.GetData(SKILLID_RELEASE_SUCC).chargeID;
            chargeData = GameData<SkillChargeData>.GetData(cid);
            if (chargeData != null) {
                CHARGE_ENTER_THRESHOLD = chargeData.min * 0.001f * FIX_FACTOR;
                CHARGE_FULL_THRESHOLD = chargeData.max * 0.001f * FIX_FACTOR;
                LoggerHelper.Debug("enterTime="
                                                + CHARGE_ENTER_THRESHOLD
                                                + ", fullTime="
                                                + CHARGE_FULL_THRESHOLD
                                                + ", weapon=" + ent.GetWeapon());
            } else {
                LoggerHelper.Error("charge data not exists, chargeId=" + cid);
            }

        }

        public override void Exit() {
            base.Exit();
        }

        /// <summary>
        /// Hides the charge bar and returns the state to Unset with no time held, so the next
        /// button down can cast the begin skill again.
        /// </summary>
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

        private void OnAttackButtonUp() {
        }

        private void OnAttackButtonPress() {

            // Fires once each time the hold passes another multiple of ATTACK_INTERVAL. At 0.01 s
            // the ratio is 0.07 > 0, so the first attack fires; the second waits until the ratio
            // exceeds 1 at 0.15 s. That gives about one attack per 0.15 s while the button is
            // held.
            if (((Time.time - attackStartTime) / ATTACK_INTERVAL) > attackCounter) {

                attackCounter++;
                attack();
            }
        }

		private void OnSkillBtnDown() {
			
			// A down press during a skill is ignored, but a hold that starts here can still begin
			// the skill later through the first case of OnSkillBtnPress.
			if (isInSkill) {
				return;
			}
			
			dragTime = 0;
			if (curStep == Step.Unset) {
				if (avatar.CastSkill(SKILLID_BEGIN)) {
					// 设置状态位
					curStep = Step.Begin;
					// A new serial marks this charge, so a pending weak-release timer from an
					// earlier press sees that it is stale and does nothing.
					chargeSerial++;
					isInSkill = true;
				}
			}
		}

        private void OnSkillBtnPress() {
            dragTime += Time.deltaTime;

			// case 1: 尚未进入技能时一直按住, 需等上一个技能结束后才进入有效拖动
			if (!isInSkill && dragTime >= CHARGE_ENTER_THRESHOLD * avatar.atkSpeedReciprocal && curStep == Step.Unset) {
				// This case covers a hold that began while another skill blocked the button down.
				// The begin skill is cast once the hold exceeds the last skill's duration plus the
				// scaled enter threshold. For example, threshold 0.3 s, atkSpeedReciprocal 1 and
				// duration 0.5 s need a dragTime above 0.8 s.
				float duration = 0;
				bool ret = GetLastSkillDuration(avatar, out duration);
				if (ret) {
					if (dragTime - duration > CHARGE_ENTER_THRESHOLD * avatar.atkSpeedReciprocal) {
						if (avatar.CastSkill(SKILLID_BEGIN)) {
							LoggerHelper.Debug("一直按住时, 进入了有效拖动, dragTime=" + dragTime + ", duration=" + duration + ", threshold=" + CHARGE_ENTER_THRESHOLD + ", currentTime:" + Time.time);
							// 设置状态位
							curStep = Step.Begin;
							chargeSerial++;
							isInSkill = true;
							
							// Restarts the hold timer so the following cases measure from the
							// begin cast rather than from the original press.
							dragTime = 0;
						}
					}
				}
			}
			// case 2: 超过拖动有效时长, 进入蓄力状态
			else if (dragTime >= CHARGE_ENTER_THRESHOLD * avatar.atkSpeedReciprocal && curStep == Step.Begin) {
				// Drawing the bow also starts the charge effect and shows the charge bar, sized by
				// the full threshold.
				if (avatar.CastSkill(SKILLID_BOW)) {					
					// 设置状态位
					curStep = Step.ChargeEnter;
					
					avatar.StartCharge();
					
					Singleton<BillBoardSystem>.Instance.ShowChargeBoardUI(avatar, true, CHARGE_FULL_THRESHOLD);
				}
			}
			// case 3: 蓄力满了; 不完美条件: 超过配置时间才去判断, 改进条件点:需知道人物的状态
			else if (dragTime >= (CHARGE_ENTER_THRESHOLD + CHARGE_FULL_THRESHOLD) * avatar.atkSpeedReciprocal && curStep == Step.ChargeEnter) {
				// dragTime counts from the button down, so the loop is reached after the enter
				// time plus the full time. With 0.3 s, 1.0 s and reciprocal 1, that is 1.3 s of
				// holding.
				if (avatar.CastSkill(SKILLID_CHARGE_LOOP)) {					
					// 设置状态位
					curStep = Step.ChargeLoop;
				}
			}
        }

        private void OnSkillBtnUp() {
            
            // The charge effect is ended before branching, so it stops on every release whatever
            // the step.
            avatar.EndCharge();
                       
            // The ChargeEnter and ChargeLoop branches set SkillEnd and clear state whether or not
            // their cast succeeds; ClearSkill then sets the step back to Unset.
            if (curStep == Step.Unset) {
                DoSkillFail();
            }
            else if (curStep == Step.Begin) {
                DoSkillFail();
            }
            else if (curStep == Step.ChargeEnter) {
                avatar.CastSkill(SKILLID_RELEASE_ABORT);
                curStep = Step.SkillEnd;
                ClearSkill(avatar);
            }
            else if (curStep == Step.ChargeLoop) {
                avatar.CastSkill(SKILLID_RELEASE_SUCC);

                curStep = Step.SkillEnd;
                // 清除状态
                ClearSkill(avatar);

            }
        }

        /// <summary>
        /// The delay is the full scaled enter threshold in milliseconds, not the time still left to
        /// hold. For example, 0.3 s with reciprocal 1 gives 300 ms, however long the button was
        /// held.
        /// </summary>
        private void DoSkillFail() {
            // 避免释放失败的请求在前摇以前被发送出去, 需要等待人物前摇的动作时间
            // "主动技unlockTime" + 蓄力拒绝时间
            uint enterTime = (uint)(CHARGE_ENTER_THRESHOLD * 1000 * avatar.atkSpeedReciprocal);
            int serial = chargeSerial;

            avatar.timerManager.AddTimer<EntityAvatar>(enterTime, (owner) => {
                // The weak release is only cast if the step is still Begin when the timer fires.
                // Step and state are cleared in either case, unless a newer charge has begun.
                if (serial != chargeSerial) {
                    return;
                }
                if (owner && curStep == Step.Begin) {
                    owner.CastSkill(SKILLID_RELEASE_FAIL);
                }

                // 设置状态位
                curStep = Step.SkillEnd;
                // 清除状态
                ClearSkill(avatar);
            }, avatar);
            
        }
    }
}
