/*
 * Charging motion state: Process sets a 0.4 blend and the owner's default move speed, the same as
 * walking. Enter only records the state and Exit does nothing.
 */
using GameLogic;
using Mango.GameData;
using UnityEngine;

namespace Mango.FSM
{
    public class StateCharging : IState
    {
        public void Enter(EntityBase theOwner, params object[] args)
        {
            theOwner.CurrentMotionState = "charging";
        }

        public void Exit(EntityBase theOwner, params object[] args)
        {
        }

        public void Process(EntityBase theOwner, params object[] args)
        {
            if (!theOwner.motor || !theOwner.Transform)
            {
                return;
            }

            var self = theOwner.motor;
            self.SetBlendTreeSpeed(0.4f);
            self.SetMoveSpeedToDefault();
        }
    }
}
