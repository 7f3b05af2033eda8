/*
 * Exposes EntityBox to Lua under "GameLogic.EntityBox" with EntityFightable as the base type. It
 * adds three instance methods, a zero-argument constructor and a read-only boxData field. Instance
 * calls fetch the receiver from slot 1 as a plain .NET object rather than a Unity object. Unlike
 * the actor wrappers, no __eq is registered here.
 */
using LuaInterface;
using System;
using GameLogic;

public class GameLogic_EntityBoxWrap
{
	public GameLogic_EntityBoxWrap() {}

	static Type classType = typeof(GameLogic.EntityBox);

	public static void Register(IntPtr L)
	{
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("OnEnterWorld", OnEnterWorld),
			new LuaMethod("OnLeaveWorld", OnLeaveWorld),
			new LuaMethod("CreateModel", CreateModel),
			new LuaMethod("New", _CreateGameLogic_EntityBox),
			new LuaMethod("GetClassType", GetClassType),
		};

		LuaField[] fields = new LuaField[]
		{
			new LuaField("boxData", get_boxData, null),
		};

		LuaScriptMgr.RegisterLib(L, "GameLogic.EntityBox", typeof(GameLogic.EntityBox), regs, fields, typeof(GameLogic.EntityFightable));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateGameLogic_EntityBox(IntPtr L)
	{
		// Only the argument count is checked. With zero arguments a new EntityBox is pushed, and
		// any other count raises an error.
		int count = LuaDLL.lua_gettop(L);

		if (count == 0)
		{
			GameLogic.EntityBox obj = new GameLogic.EntityBox();
			LuaScriptMgr.PushObject(L, obj);
			return 1;
		}
		LuaDLL.luaL_error(L, "invalid arguments to method: GameLogic.EntityBox.New");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_boxData(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityBox obj = (GameLogic.EntityBox)o;
		// A null target is reported as an unknown member when slot 1 is a table, and as a nil
		// index otherwise.
		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name boxData");
			else
				LuaDLL.luaL_error(L, "attempt to index boxData on a nil value");
		}
		LuaScriptMgr.PushObject(L, obj.boxData);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OnEnterWorld(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		// Exactly one argument, the receiver, is allowed. It is fetched as a .NET object by its
		// type name.
		GameLogic.EntityBox obj = (GameLogic.EntityBox)LuaScriptMgr.GetNetObjectSelf(L, 1, "GameLogic.EntityBox");
		obj.OnEnterWorld();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OnLeaveWorld(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		GameLogic.EntityBox obj = (GameLogic.EntityBox)LuaScriptMgr.GetNetObjectSelf(L, 1, "GameLogic.EntityBox");
		obj.OnLeaveWorld();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int CreateModel(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		// CreateModel takes no arguments beyond the receiver and pushes no result.
		GameLogic.EntityBox obj = (GameLogic.EntityBox)LuaScriptMgr.GetNetObjectSelf(L, 1, "GameLogic.EntityBox");
		obj.CreateModel();
		return 0;
	}
}
