/*
 * Wraps GameLogic.LuaAction, a holder of an Action<object>, so that Lua can build one, read or
 * replace its delegate, and run it. New and the action setter accept either a .NET Action<object>
 * or a Lua function. A Lua function is wrapped in a C# closure that calls it with the single
 * object argument. Execute forwards one value from Lua to LuaAction.Execute, and this library
 * registers typeof(object) as its base type.
 */
using System;
using LuaInterface;

public class GameLogic_LuaActionWrap
{
	public GameLogic_LuaActionWrap()
	{
	}
	private static Type classType = typeof(GameLogic.LuaAction);
	public static void Register(IntPtr L)
	{
		LuaMethod[] array = new LuaMethod[]
		{
			new LuaMethod("Execute", new LuaInterface.LuaCSFunction(GameLogic_LuaActionWrap.Execute)),
			new LuaMethod("New", new LuaInterface.LuaCSFunction(GameLogic_LuaActionWrap._CreateGameLogic_LuaAction)),
			new LuaMethod("GetClassType", new LuaInterface.LuaCSFunction(GameLogic_LuaActionWrap.GetClassType))
		};
		LuaField[] fields = new LuaField[]
		{
			new LuaField("action", new LuaInterface.LuaCSFunction(GameLogic_LuaActionWrap.get_action), new LuaInterface.LuaCSFunction(GameLogic_LuaActionWrap.set_action))
		};
		LuaScriptMgr.RegisterLib(L, "GameLogic.LuaAction", typeof(GameLogic.LuaAction), array, fields, typeof(object));
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int _CreateGameLogic_LuaAction(IntPtr L)
	{
		// Dispatches on argument count: 0 builds an empty LuaAction, 1 builds one around a
		// delegate, and any other count raises a Lua error.
		int num = LuaDLL.lua_gettop(L);
		int result;
		if (num == 0)
		{
			GameLogic.LuaAction o = new GameLogic.LuaAction();
			LuaScriptMgr.PushObject(L, o);
			result = 1;
		}
		else if (num == 1)
		{
			Action<object> action2;
			// Anything that is not a Lua function is fetched as a .NET object of type
			// Action<object>.
			if (LuaDLL.lua_type(L, 1) != LuaTypes.LUA_TFUNCTION)
			{
				action2 = (Action<object>)LuaScriptMgr.GetNetObject(L, 1, typeof(Action<object>));
			}
			else
			{
				LuaFunction func = LuaScriptMgr.GetLuaFunction(L, 1);
				// The closure captures both the Lua function and the state pointer L. Each later
				// call marks the stack top with BeginPCall, pushes the argument, runs PCall with
				// one argument, then restores the stack with EndPCall.
				action2 = delegate(object param0)
				{
					int top = func.BeginPCall();
					LuaScriptMgr.PushVarObject(L, param0);
					func.PCall(top, 1);
					func.EndPCall(top);
				};
			}
			GameLogic.LuaAction o2 = new GameLogic.LuaAction(action2);
			LuaScriptMgr.PushObject(L, o2);
			result = 1;
		}
		else
		{
			LuaDLL.luaL_error(L, "invalid arguments to method: GameLogic.LuaAction.New");
			result = 0;
		}
		return result;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, GameLogic_LuaActionWrap.classType);
		return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_action(IntPtr L)
	{
		object luaObject = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.LuaAction luaAction = (GameLogic.LuaAction)luaObject;
		// A missing self is reported as an unknown member when slot 1 is a table and as a nil
		// index otherwise, so the Lua message tells the two mistakes apart.
		if (luaAction == null)
		{
			LuaTypes luaTypes = LuaDLL.lua_type(L, 1);
			if (luaTypes == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name action");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index action on a nil value");
			}
		}
		LuaScriptMgr.Push(L, (Delegate)luaAction.action);
		return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_action(IntPtr L)
	{
		object luaObject = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.LuaAction luaAction = (GameLogic.LuaAction)luaObject;
		if (luaAction == null)
		{
			LuaTypes luaTypes = LuaDLL.lua_type(L, 1);
			if (luaTypes == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name action");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index action on a nil value");
			}
		}
		// Slot 3 is the assigned value, and the same two branches as in New decide whether it is a
		// .NET delegate or a Lua function to wrap.
		LuaTypes luaTypes2 = LuaDLL.lua_type(L, 3);
		if (luaTypes2 != LuaTypes.LUA_TFUNCTION)
		{
			luaAction.action = (Action<object>)LuaScriptMgr.GetNetObject(L, 3, typeof(Action<object>));
		}
		else
		{
			LuaFunction func = LuaScriptMgr.ToLuaFunction(L, 3);
			luaAction.action = delegate(object param0)
			{
				int top = func.BeginPCall();
				LuaScriptMgr.PushVarObject(L, param0);
				func.PCall(top, 1);
				func.EndPCall(top);
			};
		}
		return 0;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Execute(IntPtr L)
	{
		// Execute takes exactly two Lua arguments: the LuaAction as self, and the value to pass,
		// which GetVarObject converts to a plain object.
		LuaScriptMgr.CheckArgsCount(L, 2);
		GameLogic.LuaAction luaAction = (GameLogic.LuaAction)LuaScriptMgr.GetNetObjectSelf(L, 1, "GameLogic.LuaAction");
		object varObject = LuaScriptMgr.GetVarObject(L, 2);
		luaAction.Execute(varObject);
		return 0;
	}
}
