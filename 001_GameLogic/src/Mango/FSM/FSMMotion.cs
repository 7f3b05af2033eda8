/*
 * Motion state machine for entities. It registers seven named states and switches an entity by
 * calling the old state's Exit, then the new state's Enter and Process, all with the same
 * arguments. Re-entering the current state is ignored, except for the four loop states, which run
 * again.
 */
using System.Collections.Generic;
using GameLogic;
using Mango.GameData;
using UnityEngine;

namespace Mango.FSM
{
    public class FSMMotion : FSMBase
    {
        /// <summary>
        /// States that may restart from themselves; a second hit while already in hit replays the
        /// reaction.
        /// </summary>
        private readonly HashSet<string> loopStates = new HashSet<string>(); 

        public FSMMotion()
        {
            AddState("idle", new StateIdle());
            AddState("walking", new StateWalking());
            AddState("dead", new StateDead());
            AddState("attacking", new StateAttacking());
            AddState("hit", new StateHit());
            AddState("charging", new StateCharging());
            AddState("commonSkill", new StateCommonSkill());

            loopStates.Add("hit");
            loopStates.Add("attacking");
            loopStates.Add("walking");
            loopStates.Add("charging");
        }

        private void AddState<T>(string stateName, T state)
            where T : IState, new()
        {
            theFSM.Add(stateName, new T());
        }

        public override void ChangeStatus(EntityBase theOwner, string newState, params object[] args)
        {
            //从一个新的状态,切换到一个相同的状态,直接返回
            if (theOwner.CurrentMotionState == newState && !loopStates.Contains(newState))
            {
                return;
            }

            // Unknown names are logged and ignored, leaving the entity's state as it was.
            if (!theFSM.ContainsKey(newState))
            {
                LoggerHelper.Error("error state in Motion FSM.");
                return;
            }

            // The old state's Exit receives the new state's arguments; each Enter writes
            // CurrentMotionState itself.
            theFSM[theOwner.CurrentMotionState].Exit(theOwner, args);
            theFSM[newState].Enter(theOwner, args);
            theFSM[newState].Process(theOwner, args);
        }
    }
}
