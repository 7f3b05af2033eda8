/*
 * Wraps an Action<object> so it can be stored and run later; Execute does nothing while the action
 * is null.
 */
using System;


namespace GameLogic
{
    public class LuaAction
    {
        public Action<object> action;
        public LuaAction()
        {
        }

        public LuaAction(Action<object> _action)
        {
            action = _action;
        }

        public void Execute(object obj)
        {
            if (action != null)
            {
                action(obj);
            }
        }
    }
}
