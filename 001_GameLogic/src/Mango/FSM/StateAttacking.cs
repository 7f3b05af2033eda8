/*
 * Attack motion state. Enter marks the entity as attacking. Process stops blend motion, keeps the
 * skill id and casts the skill with its targets and properties. Exit then reports leaving that
 * skill and restores the normal weapon action. Process expects args[0] to be an int skill id and
 * args[1] a CastSkillArg.
 */
using GameLogic;
using Mango.GameData;
using System.Collections.Generic;

namespace Mango.FSM
{
    public class StateAttacking : IState
    {
        /// <summary>
        /// Kept from Process for Exit; while it is 0, Exit does nothing.
        /// </summary>
        private int skillID;

        public void Enter(EntityBase theOwner, params object[] args)
        {
            if (!(theOwner is EntityFightable))
            {
                LoggerHelper.Error("entity is not EntityFightable, eid=" + theOwner.eid);
                return;
            }

            theOwner.CurrentMotionState = "attacking";

            if (args.Length < 1)
            {
                LoggerHelper.Error("error spell id");
                return;
            }
        }

        public void Exit(EntityBase theOwner, params object[] args)
        {
            if (skillID != 0 && theOwner)
            {
                EntityFightable o = theOwner as EntityFightable;
                if (o != null) o.LeaveSkill(skillID);

                theOwner.SetWeaponAction(ActionConstants.WEAPON_NORMAL);
            }
        }

        public void Process(EntityBase Owner, params object[] args)
        {
            EntityFightable theOwner = Owner as EntityFightable;

            if (theOwner.motor)
            {
                theOwner.motor.SetBlendTreeSpeed(0);
            }

            skillID = (int) args[0];
            var castArg = args[1] as CastSkillArg;
            bool fromRpc = castArg.fromRpc;
            List<EntityBase> targets = castArg.targets;
            SkillData data = GameData<SkillData>.GetData(skillID);
            var propDic = castArg.atkerPropDic;

            // Casts that did not arrive by RPC use the owner's own properties instead of the
            // attacker properties carried in the argument.
            if (!fromRpc)
            {
                propDic = theOwner.propsDic;
            }

            theOwner.CastSkillAction(theOwner, data, targets, propDic);
        }
    }
}
