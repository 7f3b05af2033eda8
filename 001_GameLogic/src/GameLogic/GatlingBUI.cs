/*
 * Gatling input handler. It shares DefaultBUI's setup and press-to-attack behaviour, but releasing
 * the button asks the avatar to stop its skill action.
 */
using UnityEngine;
using Mango.GameData;
using LuaInterface;

namespace GameLogic
{
    public class GatlingBUI : BUIBase
    {
        public const int NORMAL_ATTACK = 4001;
        private const float ATTACK_INTERVAL = 0.05f;
        private float attackStartTime;
        public GatlingBUI()
        {
            Register(BUICallbackType.BtnDown, OnAttackButtonDown);
            Register(BUICallbackType.BtnPress, OnAttackButtonPress);
            Register(BUICallbackType.BtnUp, OnAttackButtonUp);
        }

        public override void Enter(EntityAvatar ent)
        {
            // attackSkill starts at 4001 and is replaced by the skills value of the WeaponData row
            // for curWeaponID when that row exists.
            attackSkill = NORMAL_ATTACK;
            base.Enter(ent);
            LuaGameDataItem weapon = LuaGameDataControler.Instance.GetDataItem("WeaponData", ent.curWeaponID);
            if (weapon != null)
            {
                ent.motor.SetRotateSpeed(weapon.GetValue<int>("rotateSpeed"));
                attackSkill = weapon.GetValue<int>("skills");
            }
        }

        public override void Exit()
        {
            base.Exit();
        }
        
        private void ClearSkill(EntityAvatar avatar)
        {
            isInSkill = false;
            dragTime = 0f;
        }

        private void OnAttackButtonDown()
        {
            attackStartTime = Time.time;
        }

        private void OnAttackButtonPress()
        {
            attack();
        }

        private void OnAttackButtonUp()
        {
            // BtnUp also passes through BUIBase.Call's guards. No stop request goes out while the
            // avatar cannot attack, is not out of recovery time or has state_makeupBullet set.
            avatar.StopSkillActionReq();
        }
    }
}
