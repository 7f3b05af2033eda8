/*
 * Death motion state: Process plays the die action and jumps the animator straight into the die
 * state. It also disables an avatar's stick input and removes all effects. Enter only records the
 * state and Exit does nothing.
 */
using GameLogic;
using Mango.GameData;
using UnityEngine;

namespace Mango.FSM
{
    public class StateDead : IState
    {
        public void Enter(EntityBase theOwner, params object[] args)
        {
            theOwner.CurrentMotionState = "dead";
        }

        public void Exit(EntityBase theOwner, params object[] args)
        {
        }

        public void Process(EntityBase theOwner, params object[] args)
        {
            const int dieMotionID = ActionConstants.DIE;
            theOwner.SetAction(dieMotionID);
            theOwner.SetActionImmediate("Base Layer.die");

            if (theOwner.entityType == EntityType.Avatar)
            {
                theOwner.enableStick = false;
            }

            if (theOwner.sfxHandler)
            {
                theOwner.sfxHandler.RemoveAllFX();
            }
        }
    }
}
