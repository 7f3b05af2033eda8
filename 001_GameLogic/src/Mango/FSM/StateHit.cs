/*
 * Hit-reaction state. Enter stamps lastHurtTime. Process disables stick input, plays the victim
 * action of the hitting skill and sets a 200-unit timer that ends the reaction. Each new hit
 * restamps lastHurtTime, so only the latest hit's timer acts and repeated hits extend the
 * reaction.
 */
using GameLogic;
using Mango;
using Mango.GameData;
using UnityEngine;

namespace Mango.FSM
{
    public class StateHit : IState
    {
        public void Enter(EntityBase theOwner, params object[] args)
        {
            theOwner.CurrentMotionState = "hit";

            theOwner.lastHurtTime = Time.time;
        }

        public void Exit(EntityBase theOwner, params object[] args)
        {
        }

        public void Process(EntityBase theOwner, params object[] args)
        {
            if (!theOwner || !theOwner.Transform)
            {
                return;
            }

            if (args.Length < 1)
            {
                LoggerHelper.Error("error param count");
                return;
            }

            if (theOwner.motor)
            {
                theOwner.enableStick = false;
            }

            // args[0] must be a HitArg whose configId names a SkillData entry.
            HitArg hitInf = args[0] as HitArg;
            var victimAction = GameData<SkillData>.GetData(hitInf.configId).victimAction;
            theOwner.SetAction(victimAction);
            var hurtTime = theOwner.lastHurtTime;

            theOwner.timerManager.AddTimer(200, (owner) =>
                {
                    // Ends the reaction only if no later hit arrived and the entity is still in
                    // hit.
                    if (owner && owner.lastHurtTime == hurtTime && owner.CurrentMotionState == "hit")
                    {
                        if (owner.motor)
                        {
                            if (theOwner.entityType == EntityType.Avatar)
                            {
                                // Avatars also have their move direction cleared so they do not
                                // drift after the hit.
                                owner.motor.SetMoveDirection(Vector3.zero);
                            }
                            theOwner.enableStick = true;
                        }

                        if (owner.IsDead)
                        {
                            owner.ChangeMotionState("dead");
                        }
                        else
                        {
                            // Writes the state name directly instead of calling ChangeMotionState,
                            // so StateIdle's Enter and Process do not run here.
                            owner.CurrentMotionState = "idle";
                        }
                    }
                }, theOwner
            );
        }
    }
}
