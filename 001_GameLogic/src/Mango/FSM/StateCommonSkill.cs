/*
 * Motion state for common skills. Process plays the skill's action and effects, and freezes
 * movement when the skill's canMove is 0. It then schedules a timer for actionDuration, or 100 if
 * unset, that unfreezes the avatar and returns the entity to idle or dead. Enter only records the
 * state and Exit does nothing. args[0] must be an int skill id.
 */
using GameLogic;
using Mango.GameData;
using UnityEngine;

namespace Mango.FSM
{
    public class StateCommonSkill : IState
    {
        private int minorSkillID;

        public void Enter(EntityBase theOwner, params object[] args)
        {
            if (!(theOwner is EntityFightable))
            {
                LoggerHelper.Error("entity is not EntityFightable, eid=" + theOwner.eid);
                return;
            }

            theOwner.CurrentMotionState = "commonSkill";

            if (args.Length < 1)
            {
                LoggerHelper.Error("error spell id");
                return;
            }
        }

        public void Exit(EntityBase theOwner, params object[] args)
        {
        }

        public void Process(EntityBase Owner, params object[] args)
        {
            var theOwner = Owner as EntityFightable;
            minorSkillID = (int) args[0];
            var arg = args.Length > 1 ? args[1] as CastMinorWeaponSkillArg : null;

            var skillData = GameData<SkillData>.GetData(minorSkillID);
            if (skillData.useAction != 0)
            {
                theOwner.SetAction(skillData.useAction);
            }

            if (!skillData.sfx.IsNullOrEmpty())
            {
                var keys = skillData.sfx.Keys;
                foreach (var k in keys)
                {
                    theOwner.PlayFx(k, null);
                }
            }

            // canMove 0 stops movement: avatars turn off MotorAvatar.enableMotor, and every
            // motor's blend is forced to 0 at once.
            if (skillData.canMove == 0)
            {
                if (Owner.entityType == EntityType.Avatar)
                {
                    (Owner.motor as MotorAvatar).enableMotor = false;
                }

                Owner.motor.ForceSetBlendTreeSpeed(0);
            }

            uint delayTime = 100;

            if (skillData.actionDuration != 0)
            {
                delayTime = (uint) skillData.actionDuration;
            }

            theOwner.timerManager.AddTimer(delayTime,
                (owner) =>
                {
                    // The motor is re-enabled whatever the state has become. Idle or dead is
                    // chosen only if the entity is still in commonSkill, so a newer state is not
                    // overridden.
                    if (owner)
                    {
                        if (skillData.canMove == 0)
                        {
                            if (Owner.entityType == EntityType.Avatar)
                            {
                                (Owner.motor as MotorAvatar).enableMotor = true;
                            }
                        }

                        if (owner.CurrentMotionState == "commonSkill")
                        {
                            if (owner.IsDead)
                            {
                                owner.ChangeMotionState("dead");
                            }
                            else
                            {
                                owner.ChangeMotionState("idle");
                            }
                        }

                        // Also resets the animation to idle when another transition left the
                        // entity walking.
                        if (owner.CurrentMotionState == "walking" || owner.CurrentMotionState == "idle")
                        {
                            owner.SetAction(ActionConstants.IDLE);
                        }
                    }
                }, theOwner
            );
        }
    }
}
