/*
 * Rocket gun input handler. Holding the button only plays action 36, and the shot is cast through
 * BUIBase.attack when the button is released.
 */
using UnityEngine;
using Mango.GameData;
using LuaInterface;

namespace GameLogic
{
    public class RocketgunBUI : BUIBase
    {
        public const int NORMAL_ATTACK = 4001;
        private const float ATTACK_INTERVAL = 0.05f;
        private float attackStartTime;
        public RocketgunBUI()
        {
            Register(BUICallbackType.BtnDown, OnAttackButtonDown);
            Register(BUICallbackType.BtnPress, OnAttackButtonPress);
            Register(BUICallbackType.BtnUp, OnAttackButtonUp);
        }

        public override void Enter(EntityAvatar ent)
        {
            // Same weapon-data setup as the other handlers: 4001 unless the WeaponData row
            // supplies skills, with the rotate speed taken from that row too.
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
            if (!avatar.state_makeupBullet)
            {
                //都播放同一个循环攻击动作，不管几个火箭弹
                avatar.SetAction(36, 1.0f);
            }
        }

        private void OnAttackButtonUp()
        {
            // Release is the only path to a cast for this weapon. Its timing still goes through
            // the CD and combo checks in attack.
            attack();
        }
    }
}
