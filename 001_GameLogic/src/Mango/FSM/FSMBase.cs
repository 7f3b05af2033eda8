/*
 * Abstract state-machine base keeping states by name; ChangeStatus is virtual and does nothing
 * here.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using GameLogic;

namespace Mango.FSM
{
  public abstract class FSMBase
  {
    protected Dictionary<string, IState> theFSM = new Dictionary<string, IState>();
    
    public virtual void ChangeStatus(EntityBase theOwner, string newState, params object[] args)
    {

    }
  }
}
