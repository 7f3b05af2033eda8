/*
 * Runs the warrior's attack button and charged run. Button down casts the run-start skill,
 * attaches a DistanceCheck whose callbacks report a frontal collision or a side crash, and enters
 * Run. The run ends with the collision, side-crash or timeout skill; the timeout is cast on button
 * release or when the hold reaches CHARGE_FULL_THRESHOLD. Each ending calls EndCharge and
 * ClearSkill only when its cast succeeds. Enter must run first to set the attack id and the full
 * threshold.
 */
using UnityEngine;
using Mango;
using Mango.GameData;
using System.Collections.Generic;
using GameLogic.BattlePhysical;

namespace GameLogic 
{
    public class WarriorBUI : BUIBase {
		public const int SKILLID_NORMAL_ATTACK = 1011;
		
		public const int SKILLID_RUN_START 			= 1001;			// 战士 - 剑, 冲锋技能 - 奔跑状态 
		public const int SKILLID_RUN_TIMEOUT 		= 1002;			// 战士 - 剑, 冲锋技能 - 冲锋结束且没有命中目标 
		public const int SKILLID_RUN_COLLISION 		= 1003;			// 战士 - 剑, 冲锋技能 - 冲锋结束且命中目标 
 	/// <summary>
 	/// This has the same id as SKILLID_RUN_TIMEOUT, so a side crash casts that skill.
 	/// </summary>
 	public const int SKILLID_SIDE_CRASH = 1002;

        // 蓄力冲刺状态, 这里有点误解
        public Step curStep;

        public enum Step : int {
            Unset = 0,
            Run = 2,
            Release = 4,
        }

        // 普通攻击的内部CD
        private const float ATTACK_INTERVAL = 0.15f;

        // 按下攻击按钮以后, 按住不放
        private float attackStartTime = 0;

        // 已发射攻击的次数
        private float attackCounter = 0;

        public WarriorBUI() {
            Register(BUICallbackType.BtnDown, OnAttackButtonDown);
            Register(BUICallbackType.BtnUp, OnAttackButtonUp);
            Register(BUICallbackType.BtnPress, OnAttackButtonPress);
            Register(BUICallbackType.SkillBtnDown, OnSkillBtnDown);
            Register(BUICallbackType.SkillBtnUp, OnSkillBtnUp);
            Register(BUICallbackType.SkillBtnPress, OnSkillBtnPress);

        }

        public override void Enter(EntityAvatar ent) {

            base.Enter(ent);
			
			attackSkill = SKILLID_NORMAL_ATTACK;

			SkillData skillData = GameData<SkillData>.GetData(SKILLID_RUN_START);
			// The charge record comes from timingID, and only the full threshold is set from it;
			// its rotateSpeed is also applied while running.
			chargeData = GameData<SkillChargeData>.GetData(skillData.timingID);

			//IMPORTANT 这里没有 CHARGE_ENTER_THRESHOLD
            CHARGE_FULL_THRESHOLD = chargeData.max * 0.001f * FIX_FACTOR;//FIX_FACTOR, IMPORTANT 
            LoggerHelper.Debug("enterTime="
                                            + CHARGE_ENTER_THRESHOLD
                                            + ", fullTime="
                                            + CHARGE_FULL_THRESHOLD
                                            + ", weapon=" + ent.GetWeapon());
            
        }

        public override void Exit() {
            base.Exit();
        }

        private void ClearSkill(EntityAvatar avatar) {
			
			Singleton<BillBoardSystem>.Instance.ShowChargeBoardUI(avatar, false, 0);
			
			// The rotation speed raised during the run is reset to zero here.
			avatar.motor.SetRotateSpeed(0);
			
			isInSkill = false;
			dragTime = 0f;
			curStep = Step.Unset;
        }
		
		
		// 以下是按钮触发逻辑--------------------------------------------
		
		private void OnAttackButtonDown() {
			attackCounter = 0;
			attackStartTime  = Time.time;
		}
		
		public void OnAttackButtonUp() {}
		
		private void OnAttackButtonPress() {
			
			if(((Time.time - attackStartTime) / ATTACK_INTERVAL) > attackCounter) {
			    attackCounter++;
			    attack();
			}
		}
		
		public void OnSkillBtnDown() {  
			
			if (isInSkill) {
				return;
			}
			
			clearComboCmd ();
			
			dragTime = 0;
			if(curStep == Step.Unset) {
							
				if(avatar.CastSkill(SKILLID_RUN_START)) {
                    DistanceCheck dc = Mango.Utils.AddMissingComponent<DistanceCheck>( avatar.GameObject );
					dc.Init(avatar, 0.5f, 0.5f, OnCollisionCallback, OnSideCrashCallBack);
                    dc.enabled = true;
					LoggerHelper.Debug("有效移动, 进入蓄力");
					
					avatar.StartCharge();
					// The rotation speed comes from the charge record and stays in effect until
					// ClearSkill sets it to 0.
					avatar.motor.SetRotateSpeed(chargeData.rotateSpeed);
					Singleton<BillBoardSystem>.Instance.ShowChargeBoardUI(avatar, true, CHARGE_FULL_THRESHOLD);
					
					curStep = Step.Run;
					isInSkill = true;
				}
				else {
					LoggerHelper.Debug("有效移动时, CD没过");
				}
			}
		}
		
		public void OnSkillBtnPress() {
			if (!isInSkill) {
				return;
			}
			
			dragTime += Time.deltaTime;
			// The timeout is not scaled by attack speed; with a full threshold of 2 s, the run
			// ends after 2 s of holding. If the cast fails, the state stays Run and the check
			// repeats on the next frame.
			if (curStep == Step.Run && dragTime >= CHARGE_FULL_THRESHOLD) {
				DecelerateWhenTimeout();
			}
		}

		public void OnSkillBtnUp() {
            // A release outside a skill does nothing, and there is no deferred path as in the
            // other classes.
            if (!isInSkill) {
                return;
            }

            if (curStep == Step.Run) {
				DecelerateWhenTimeout();
			}
        }

		// 碰撞减速
		private void DecelerateWhenCollision(List<EntityBase> list) {
			// The colliding entities are passed to the cast as its targets, with ITT_ALL and no
			// target point.
			if (avatar.CastSkill(SKILLID_RUN_COLLISION, false, (int) Mango.Constants.InvalidTargetType.ITT_ALL, null, list)) {
                avatar.EndCharge();
				curStep = Step.Release;
				ClearSkill(avatar);
			}
		}
		
		// 超时减速
		private void DecelerateWhenTimeout() {
			if(avatar.CastSkill(SKILLID_RUN_TIMEOUT)) {
                avatar.EndCharge();
				curStep = Step.Release;
				ClearSkill(avatar);
			}
		}

        private void OnCollisionCallback(List<EntityBase> list) {
            if (!avatar) {
                return;
            }
             
            // DistanceCheck stays attached and enabled after the run, so late callbacks are
            // dropped unless the avatar is still in Run.
            if (!isInSkill || curStep != Step.Run) {
                return;
            }

            
            // 1 更新状态
            DecelerateWhenCollision(list);
        }

        private void OnSideCrashCallBack() {
            if (!avatar) {
                return;
            }

            if (!isInSkill || curStep != Step.Run) {
                return;
            }

            if (avatar.CastSkill(SKILLID_SIDE_CRASH)) {
                avatar.EndCharge();
                curStep = Step.Release;
                ClearSkill(avatar);
            }
        }

    }

}
