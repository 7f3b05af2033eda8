/*
 * Default weapon input handler. Holding the button casts through BUIBase.attack on each press
 * callback, and button-down only records the time.
 */
using UnityEngine;
using Mango.GameData;
using LuaInterface;

namespace GameLogic
{
    public class DefaultBUI : BUIBase
    {
        public const int NORMAL_ATTACK = 4001;
        private const float ATTACK_INTERVAL = 0.05f;


        private float attackStartTime;
        public DefaultBUI()
        {
            // Registered once per instance; a second Register of the same type would throw.
            Register(BUICallbackType.BtnDown, OnAttackButtonDown);
            Register(BUICallbackType.BtnPress, OnAttackButtonPress);
            Register(BUICallbackType.BtnUp, OnAttackButtonUp);
        }

        public override void Enter(EntityAvatar ent)
        {
            // 4001 is the fallback if the weapon row is missing. It is set before base.Enter,
            // which stores the avatar and builds the combo tables, and is then replaced by the
            // row's skills value, along with the rotate speed.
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
        }
    }
}
