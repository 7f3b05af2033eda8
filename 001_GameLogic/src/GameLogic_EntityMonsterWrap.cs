/*
 * Exposes GameLogic.EntityMonster to Lua. Register publishes a table named GameLogic.EntityMonster
 * whose methods and fields map onto the static callbacks below, and it passes EntityFightable as
 * the base type. Each callback receives the Lua state and reads its arguments from the stack, with
 * slot 1 holding the entity. It then calls into the entity and returns how many values it pushed
 * back onto the stack. The field accessors turn a missing entity into a Lua error, and the method
 * callbacks first check the argument count, which includes the entity itself.
 */
using System;
using LuaInterface;

public class GameLogic_EntityMonsterWrap
{
	/// <summary>
	/// Type object cached once, which GetClassType hands back to Lua.
	/// </summary>
	private static Type classType = typeof(GameLogic.EntityMonster);

	/// <summary>
	/// This must run against a live Lua state before any script uses GameLogic.EntityMonster.
	/// monsterData is registered with a null setter, so Lua can read it but has no setter to assign
	/// it.
	/// </summary>
	public static void Register(IntPtr L)
	{
		LuaMethod[] arrayMethod = new LuaMethod[]
		{
			new LuaMethod("CreateModel", new LuaCSFunction(GameLogic_EntityMonsterWrap.CreateModel)),
			new LuaMethod("SetModelActive", new LuaCSFunction(GameLogic_EntityMonsterWrap.SetModelActive)),
			new LuaMethod("OnEnterWorld", new LuaCSFunction(GameLogic_EntityMonsterWrap.OnEnterWorld)),
			new LuaMethod("OnLeaveWorld", new LuaCSFunction(GameLogic_EntityMonsterWrap.OnLeaveWorld)),
			new LuaMethod("New", new LuaCSFunction(GameLogic_EntityMonsterWrap._CreateGameLogic_EntityMonster)),
			new LuaMethod("GetClassType", new LuaCSFunction(GameLogic_EntityMonsterWrap.GetClassType))
		};
		LuaField[] arrayField = new LuaField[]
		{
			new LuaField("monsterData", new LuaCSFunction(GameLogic_EntityMonsterWrap.get_monsterData), null),
			new LuaField("nickName", new LuaCSFunction(GameLogic_EntityMonsterWrap.get_nickName), new LuaCSFunction(GameLogic_EntityMonsterWrap.set_nickName))
		};
		LuaScriptMgr.RegisterLib(L, "GameLogic.EntityMonster", typeof(GameLogic.EntityMonster), arrayMethod, arrayField, typeof(GameLogic.EntityFightable));
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int _CreateGameLogic_EntityMonster(IntPtr L)
	{
		int num = LuaDLL.lua_gettop(L);
		// New accepts no arguments. With an empty stack it builds a monster and returns 1 for the
		// one object pushed. Any argument, as in New(5), raises a Lua error instead.
		if (num == 0)
		{
			GameLogic.EntityMonster o = new GameLogic.EntityMonster();
			LuaScriptMgr.PushObject(L, o);
			return 1;
		}
		return LuaDLL.luaL_error(L, "invalid arguments to method: GameLogic.EntityMonster.New");
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, GameLogic_EntityMonsterWrap.classType);
		return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_monsterData(IntPtr L)
	{
		object luaObject = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityMonster entityMonster = (GameLogic.EntityMonster)luaObject;
		// A null here means slot 1 held no entity. A table in that slot is reported as an unknown
		// member, and anything else as indexing a nil value.
		if (entityMonster == null)
		{
			LuaTypes luaTypes = LuaDLL.lua_type(L, 1);
			if (luaTypes == LuaTypes.LUA_TTABLE)
			{
				return LuaDLL.luaL_error(L, "unknown member name monsterData");
			}
			return LuaDLL.luaL_error(L, "attempt to index monsterData on a nil value");
		}
		LuaScriptMgr.PushObject(L, entityMonster.monsterData);
		return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_nickName(IntPtr L)
	{
		object luaObject = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityMonster entityMonster = (GameLogic.EntityMonster)luaObject;
		if (entityMonster == null)
		{
			LuaTypes luaTypes = LuaDLL.lua_type(L, 1);
			if (luaTypes == LuaTypes.LUA_TTABLE)
			{
				return LuaDLL.luaL_error(L, "unknown member name nickName");
			}
			return LuaDLL.luaL_error(L, "attempt to index nickName on a nil value");
		}
		// Returning 1 tells Lua that exactly one value, the name, was pushed.
		LuaScriptMgr.Push(L, entityMonster.nickName);
		return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_nickName(IntPtr L)
	{
		object luaObject = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityMonster entityMonster = (GameLogic.EntityMonster)luaObject;
		if (entityMonster == null)
		{
			LuaTypes luaTypes = LuaDLL.lua_type(L, 1);
			if (luaTypes == LuaTypes.LUA_TTABLE)
			{
				return LuaDLL.luaL_error(L, "unknown member name nickName");
			}
			return LuaDLL.luaL_error(L, "attempt to index nickName on a nil value");
		}
		// Slot 1 holds the entity and slot 3 the new value. Nothing is pushed back, hence the
		// return of 0.
		entityMonster.nickName = LuaScriptMgr.GetString(L, 3);
		return 0;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int CreateModel(IntPtr L)
	{
		// The count of 1 is the entity alone, since CreateModel takes no further arguments.
		LuaScriptMgr.CheckArgsCount(L, 1);
		GameLogic.EntityMonster entityMonster = (GameLogic.EntityMonster)LuaScriptMgr.GetNetObjectSelf(L, 1, "GameLogic.EntityMonster");
		entityMonster.CreateModel();
		return 0;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int SetModelActive(IntPtr L)
	{
		// Two values are expected: the entity in slot 1 and the flag in slot 2, which is read as a
		// Lua boolean.
		LuaScriptMgr.CheckArgsCount(L, 2);
		GameLogic.EntityMonster entityMonster = (GameLogic.EntityMonster)LuaScriptMgr.GetNetObjectSelf(L, 1, "GameLogic.EntityMonster");
		bool boolean = LuaScriptMgr.GetBoolean(L, 2);
		entityMonster.SetModelActive(boolean);
		return 0;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int OnEnterWorld(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		// GetNetObjectSelf is given the Lua type name, which is used when slot 1 does not hold a
		// usable EntityMonster.
		GameLogic.EntityMonster entityMonster = (GameLogic.EntityMonster)LuaScriptMgr.GetNetObjectSelf(L, 1, "GameLogic.EntityMonster");
		entityMonster.OnEnterWorld();
		return 0;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int OnLeaveWorld(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		GameLogic.EntityMonster entityMonster = (GameLogic.EntityMonster)LuaScriptMgr.GetNetObjectSelf(L, 1, "GameLogic.EntityMonster");
		entityMonster.OnLeaveWorld();
		return 0;
	}
}
