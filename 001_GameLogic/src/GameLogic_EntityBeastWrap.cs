/*
 * Exposes GameLogic.EntityBeast to Lua scripts through static callbacks that LuaInterface calls
 * with a raw Lua state. Register must run first: it binds three instance methods, a constructor, a
 * type query and two properties to Lua names under "GameLogic.EntityBeast". Each callback reads
 * its arguments from the Lua stack, calls into the C# object and returns how many values it pushed
 * back. The instance calls and property accessors all expect the entity itself in stack slot 1.
 */
using System;
using LuaInterface;

public class GameLogic_EntityBeastWrap {
	public GameLogic_EntityBeastWrap() {
	}

	/// <summary>
	/// Cached once per class and pushed by GetClassType, so Lua code can get the C# Type without
	/// reflection.
	/// </summary>
	private static Type classType = typeof(GameLogic.EntityBeast);

	public static void Register(IntPtr L) {
		LuaMethod[] regs = new LuaMethod[]{
			new LuaMethod("CreateModel", CreateModel),
			new LuaMethod("OnEnterWorld", OnEnterWorld),
			new LuaMethod("OnLeaveWorld", OnLeaveWorld),
			new LuaMethod("New", _CreateGameLogic_EntityBeast),
			new LuaMethod("GetClassType", GetClassType),
		};

		// beastData gets a null setter, so Lua can read it but not assign it; nickName is readable
		// and writable.
		LuaField[] fields = new LuaField[]{
			new LuaField("beastData", get_beastData, null),
			new LuaField("nickName", get_nickName, set_nickName),
		};

		// EntityFightable is passed as the base type of the registered library.
		LuaScriptMgr.RegisterLib(L, "GameLogic.EntityBeast", typeof(GameLogic.EntityBeast), regs, fields, typeof(GameLogic.EntityFightable));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int _CreateGameLogic_EntityBeast(IntPtr L) {
		// The argument count on the stack decides which constructor form applies.
		int count = LuaDLL.lua_gettop(L);

		// Only the parameterless form is accepted, so New(x) with any argument raises a Lua error.
		if (count == 0) {
			GameLogic.EntityBeast obj = new GameLogic.EntityBeast();
			LuaScriptMgr.PushObject(L, obj);
			return 1;
		}
		else
		{
			LuaDLL.luaL_error(L, "invalid arguments to method: GameLogic.EntityBeast.New");
		}

		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetClassType(IntPtr L) {
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_beastData(IntPtr L) {
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityBeast obj = (GameLogic.EntityBeast)o;

		if (obj == null)
		{
			// The message depends on the type in slot 1: a table gives "unknown member name",
			// anything else gives "attempt to index … on a nil value".
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name beastData");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index beastData on a nil value");
			}
		}

		LuaScriptMgr.PushObject(L, obj.beastData);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_nickName(IntPtr L) {
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityBeast obj = (GameLogic.EntityBeast)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name nickName");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index nickName on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.nickName);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_nickName(IntPtr L) {
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityBeast obj = (GameLogic.EntityBeast)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name nickName");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index nickName on a nil value");
			}
		}

		// Slot 1 holds the entity and slot 3 the new value, so the string is read from index 3.
		obj.nickName = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int CreateModel(IntPtr L) {
		// Exactly one argument is required, the receiver itself, so a call like obj:CreateModel()
		// passes the check.
		LuaScriptMgr.CheckArgsCount(L, 1);
		GameLogic.EntityBeast obj = (GameLogic.EntityBeast)LuaScriptMgr.GetNetObjectSelf(L, 1, "GameLogic.EntityBeast");
		obj.CreateModel();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int OnEnterWorld(IntPtr L) {
		LuaScriptMgr.CheckArgsCount(L, 1);
		GameLogic.EntityBeast obj = (GameLogic.EntityBeast)LuaScriptMgr.GetNetObjectSelf(L, 1, "GameLogic.EntityBeast");
		obj.OnEnterWorld();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int OnLeaveWorld(IntPtr L) {
		LuaScriptMgr.CheckArgsCount(L, 1);
		GameLogic.EntityBeast obj = (GameLogic.EntityBeast)LuaScriptMgr.GetNetObjectSelf(L, 1, "GameLogic.EntityBeast");
		obj.OnLeaveWorld();
		return 0;
	}
}
