/*
 * Walking motion state: Enter resets animator playback to normal speed. Process sets a 0.4 blend
 * and the owner's default move speed. Exit zeroes the move speed, so leaving walking halts any
 * walk toward a target.
 */
using GameLogic;
using UnityEngine;

namespace Mango.FSM
{
    public class StateWalking : IState
    {
        public void Enter(EntityBase theOwner, params object[] args)
        {
            theOwner.CurrentMotionState = "walking";
            if (theOwner.animator)
            {
                theOwner.animator.speed = 1.0f;
            }
        }

        public void Exit(EntityBase theOwner, params object[] args)
        {
            if (theOwner == null || !theOwner.motor)
            {
                return;
            }

            theOwner.motor.SetNormalMoveSpeed(0.0f);
            if (theOwner.animator)
            {
                theOwner.animator.speed = 1.0f;
            }
        }

        public void Process(EntityBase theOwner, params object[] args)
        {
            var theMotorBase = theOwner.motor;
            theMotorBase.SetBlendTreeSpeed(0.4f);
            theMotorBase.SetMoveSpeedToDefault();
        }
    }
}
