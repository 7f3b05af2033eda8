/*
 * Idle motion state: Enter zeroes the motor's direction, speed and animator blend at once. Process
 * re-enables stick input when the motor can move, then plays the idle action.
 */
using GameLogic;
using Mango.GameData;
using UnityEngine;

namespace Mango.FSM
{
    public class StateIdle : IState
    {
        public void Enter(EntityBase theOwner, params object[] args)
        {
            var theMotorBase = theOwner.motor;
            if (theMotorBase != null)
            {
                theMotorBase.SetMoveDirection(Vector3.zero);
                theMotorBase.SetNormalMoveSpeed(0.0f);
                theMotorBase.ForceSetBlendTreeSpeed(0.0f);
            }

            theOwner.CurrentMotionState = "idle";
        }

        public void Exit(EntityBase theOwner, params object[] args)
        {
        }

        public void Process(EntityBase theOwner, params object[] args)
        {
            if (!theOwner)
            {
                return;
            }

            if (theOwner.motor && theOwner.motor.canMove)
            {
                theOwner.enableStick = true;
            }

            theOwner.SetAction(ActionConstants.IDLE);
        }
    }
}
