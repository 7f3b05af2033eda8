/*
 * Registers ActorBox with Lua under "GameLogic.ActorBox" with an empty field list. It adds only
 * New, GetClassType and __eq.
 */
using LuaInterface;
using System;
using GameLogic;

public class GameLogic_ActorBoxWrap
{
	public GameLogic_ActorBoxWrap() {}

	static Type classType = typeof(GameLogic.ActorBox);

	public static void Register(IntPtr L)
	{
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("New", _CreateGameLogic_ActorBox),
			new LuaMethod("GetClassType", GetClassType),
			new LuaMethod("__eq", Lua_Eq),
		};

		LuaField[] fields = new LuaField[]
		{

		};

		// ActorBase<EntityBox> is given as the base type, which links ActorBox to that wrapper's
		// registration.
		LuaScriptMgr.RegisterLib(L, "GameLogic.ActorBox", typeof(GameLogic.ActorBox), regs, fields, typeof(GameLogic.ActorBase<GameLogic.EntityBox>));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateGameLogic_ActorBox(IntPtr L)
	{
		// ActorBox has no script-side constructor, so New always raises a Lua error.
		LuaDLL.luaL_error(L, "GameLogic.ActorBox class does not have a constructor function");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Lua_Eq(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		UnityEngine.Object obj1 = LuaScriptMgr.GetLuaObject(L, 1) as UnityEngine.Object;
		UnityEngine.Object obj2 = LuaScriptMgr.GetLuaObject(L, 2) as UnityEngine.Object;
		// Comparison uses Unity object equality. Values that are not UnityEngine.Object become
		// null and compare equal.
		bool o = obj1 == obj2;
		LuaScriptMgr.Push(L, o);
		return 1;
	}
}
