/*
 * Routes attack-button input for the player's weapon to a handler chosen for that weapon, and
 * turns presses into skill casts that can chain into combos. BUIFSM keeps one BUIBase subclass per
 * Weapon and one current handler; SwitchTo exits the old handler and enters the new one with the
 * avatar. Input reaches the current handler through TryCall and Call. Call drops the input unless
 * the avatar's state allows it, then runs the callback registered for that BUICallbackType. attack
 * picks the next skill from combo tables that each handler builds from SkillData on its first
 * Enter.
 */
using System;
using System.Collections.Generic;
using Mango;
using Mango.GameData;
using UnityEngine;

namespace GameLogic
{
    public static class BUIExtension
    {
        public static void TryCall(this BUIBase bui, BUICallbackType type)
        {
            // A null handler is ignored, so BUIFSM.TryCall does nothing before the first SwitchTo.
            if (bui == null) return;

            bui.Call(type);
        }
    }


    public sealed class BUIFSM
    {
        /// <summary>
        /// Handlers are created once and reused across switches, so their registered callbacks and
        /// combo tables persist.
        /// </summary>
        private readonly Dictionary<Weapon, BUIBase> fsm = new Dictionary<Weapon, BUIBase>();
        private BUIBase curBUI;

        public BUIFSM()
        {
            fsm.Add(Weapon.Shotgun,     new DefaultBUI());
            fsm.Add(Weapon.Flamegun,    new DefaultBUI());
            fsm.Add(Weapon.Rocketgun,   new RocketgunBUI());
            fsm.Add(Weapon.Powerhammer, new DefaultBUI());
            fsm.Add(Weapon.Gatling,     new GatlingBUI());
        }

        public void SwitchTo(Weapon weapon,EntityAvatar avatar)
        {
            if (curBUI != null)
            {
                // Exit clears the old handler's avatar. Switching to the same weapon still runs
                // Exit and then Enter on the same instance.
                curBUI.Exit();
            }

            // A weapon without an entry gets a DefaultBUI, which is kept for later switches.
            if (!fsm.ContainsKey(weapon))
            {
                fsm.Add(weapon, new DefaultBUI());
            }

            curBUI = fsm[weapon];
            curBUI.Enter(avatar);
        }
        
        public void TryCall(BUICallbackType actType)
        {
            curBUI.TryCall(actType);
        }
    }

    public abstract class BUIBase : IBUI
    {
        protected float CHARGE_ENTER_THRESHOLD;
        protected float CHARGE_FULL_THRESHOLD;
        protected SkillChargeData chargeData;
        protected bool isChargeValid;
        protected bool isInSkill;
        protected float dragTime;
        protected bool isDraging;

        /// <summary>
        /// Holds one action per callback type. Register uses Add, so registering the same type
        /// twice throws.
        /// </summary>
        private readonly Dictionary<BUICallbackType, Action> callbackDic = new Dictionary<BUICallbackType, Action>();
        protected EntityAvatar avatar;
        
        //连击技能各项数据存储
        protected float FIX_FACTOR = 0.95f;
        protected int attackSkill = 4001;       //基础普通攻击ID
        /// <summary>
        /// Counts presses that arrive while in a skill or still inside the current skill's CD.
        /// clearComboCmd resets it to 0.
        /// </summary>
        protected int attackCmdCount;           //普通攻击的命令数量
        protected Dictionary<int, int> comboSkillDic;   //动效ID与连击动效Dic
        protected Dictionary<int, List<int>> comboTime;       //连击技能边界时间Dic
        
        public virtual void Enter(EntityAvatar ent)
        {
            // A null entity is only logged and is stored anyway. Call then returns early because
            // the avatar check fails.
            if (!ent)
            {
                LoggerHelper.Error("entity is null");
            }
            avatar = ent;
            initComboData();
        }

        public virtual void Exit()
        {
            avatar = null;
        }

        public void Call(BUICallbackType actType)
        {
            // Input is dropped when the avatar is missing, cannot attack, is not out of recovery
            // time or has state_makeupBullet set. Types with no registered callback are ignored.
            if (!avatar || !avatar.state_canAttack || !avatar.state_outOfRecoveryTime || avatar.state_makeupBullet)
                return;

            if (callbackDic.ContainsKey(actType))
            {
                callbackDic[actType]();
            }
        }

        public virtual void Register(BUICallbackType actionType, Action callback)
        {
            if (callback == null)
                return;

            callbackDic.Add(actionType, callback);
        }

        protected virtual void attack(List<EntityBase> targetList = null)
        {
            if (avatar.IsDead) return;
            //为当前普攻指令添加下一个普攻技能ID，进行检测
            if (isInSkill)
            {
                attackCmdCount += 1;
                return;
            }
            // Milliseconds since the avatar's last skill. For example, a last skill at 10.0 s and
            // a time now of 10.5 s give 500.
            int timer = (int)((Time.time - avatar.lastUseSkillTime) * 1000);
			int curSkillCD = getSkillCD(avatar.curSkillID);
			// Presses inside the current skill's CD are only counted, not cast. With a CD of 300,
			// the 500 above passes.
			if (timer < curSkillCD)
			{
			    attackCmdCount += 1;
				return;
			}
			int comboSkill = getComboSkill(timer);
			if (avatar.CastSkill(comboSkill, false, ushort.MaxValue, null, targetList, null))
            {
                // The follow-up timer uses the CD of the skill that was current before this cast,
                // plus 30 ms.
                avatar.timerManager.AddTimer((uint)(curSkillCD +30), 0, executeCmd);
            }
        }

        //根据数据获得连击技能
        protected virtual int getComboSkill(int interval)
        {
            // Chains only while nextSkill is positive and the gap is under the second comboTimes
            // value. For example, with comboTimes [300, 800] and nextSkill 4002, a gap of 500
            // casts 4002 and a gap of 900 falls back to attackSkill.
            if (comboSkillDic.ContainsKey(avatar.curSkillID))
            {
                int nextCombo = comboSkillDic[avatar.curSkillID];
                int lastComboTime = comboTime[avatar.curSkillID][1];
                if (nextCombo > 0 && interval < lastComboTime)
                {
                    return nextCombo;
                }
            }
            return attackSkill;
        }

        //获得当前技能的CD
        private int getSkillCD(int skillID)
        {
            // No current skill means no CD. Otherwise the avatar's cd property is the default,
            // replaced by the first comboTimes value for combo skills. Combo lists therefore need
            // at least two entries: index 0 is read here and index 1 in getComboSkill.
            if (skillID <= 0) return 0;
            int CD_fix_head_per = (int)avatar.GetProp("cd");
            if (comboTime.ContainsKey(skillID))
            {
                CD_fix_head_per = comboTime[skillID][0];
            }
            return CD_fix_head_per;
        }

        private void executeCmd()
        {
        }

        protected void clearComboCmd()
        {
            attackCmdCount = 0;
        }

        private void initComboData()
        {
            // Built only on this instance's first Enter. Only skills with a nonzero nextSkill are
            // stored, keyed by skill id.
            if (comboSkillDic == null)
            {
                comboSkillDic = new Dictionary<int, int>();
                comboTime = new Dictionary<int, List<int>>();
                foreach (var skillData in GameData<SkillData>.dataMap)
                {
                    if (skillData.Value.nextSkill != 0)
                    {
                        comboSkillDic.Add(skillData.Value.id, skillData.Value.nextSkill);
                        comboTime.Add(skillData.Value.id, skillData.Value.comboTimes);
                    }
                }
            }
        }
        
        /// <param name="duration"> 秒单位</param>
        protected bool GetLastSkillDuration(EntityAvatar avatar, out float duration)
        {
            // Every false return leaves duration at 99 seconds.
            duration = 99.0f;
            if (!avatar)
                return false;

            int skillId = avatar.curSkillID;
            if (skillId == 0)
                return false;

            SkillData skillData = GameData<SkillData>.GetData(skillId);
            if (skillData == null)
                return false;

            // actionDuration is in milliseconds, so 1500 gives 1.5.
            duration = skillData.actionDuration * 0.001f;
            return true;
        }
    }
}
