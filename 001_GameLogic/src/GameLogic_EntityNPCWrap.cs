/*
 * Exposes GameLogic.EntityNPC to Lua under that name, with EntityFightable passed as its base
 * type. It offers CreateModel, OnEnterWorld, OnLeaveWorld, New and GetClassType, but no
 * SetModelActive. Each callback takes the entity from stack slot 1 and returns the number of
 * values it pushed. The field accessors report a missing entity as a Lua error, and the method
 * wrappers validate the argument count first.
 */
using System;
using LuaInterface;

public class GameLogic_EntityNPCWrap
{
	private static Type classType = typeof(GameLogic.EntityNPC);

	/// <summary>
	/// npcData is registered without a setter, so it is read-only from Lua. nickName has both a
	/// getter and a setter.
	/// </summary>
	public static void Register(IntPtr L)
	{
		LuaMethod[] arrayMethod = new LuaMethod[]
		{
			new LuaMethod("CreateModel", new LuaCSFunction(GameLogic_EntityNPCWrap.CreateModel)),
			new LuaMethod("OnEnterWorld", new LuaCSFunction(GameLogic_EntityNPCWrap.OnEnterWorld)),
			new LuaMethod("OnLeaveWorld", new LuaCSFunction(GameLogic_EntityNPCWrap.OnLeaveWorld)),
			new LuaMethod("New", new LuaCSFunction(GameLogic_EntityNPCWrap._CreateGameLogic_EntityNPC)),
			new LuaMethod("GetClassType", new LuaCSFunction(GameLogic_EntityNPCWrap.GetClassType))
		};
		LuaField[] arrayField = new LuaField[]
		{
			new LuaField("npcData", new LuaCSFunction(GameLogic_EntityNPCWrap.get_npcData), null),
			new LuaField("nickName", new LuaCSFunction(GameLogic_EntityNPCWrap.get_nickName), new LuaCSFunction(GameLogic_EntityNPCWrap.set_nickName))
		};
		LuaScriptMgr.RegisterLib(L, "GameLogic.EntityNPC", typeof(GameLogic.EntityNPC), arrayMethod, arrayField, typeof(GameLogic.EntityFightable));
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int _CreateGameLogic_EntityNPC(IntPtr L)
	{
		int num = LuaDLL.lua_gettop(L);
		// Only a call with no arguments creates an NPC, and it returns 1 for the pushed object.
		// Any other count raises an error naming EntityNPC.New.
		if (num == 0)
		{
			GameLogic.EntityNPC o = new GameLogic.EntityNPC();
			LuaScriptMgr.PushObject(L, o);
			return 1;
		}
		return LuaDLL.luaL_error(L, "invalid arguments to method: GameLogic.EntityNPC.New");
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, GameLogic_EntityNPCWrap.classType);
		return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_npcData(IntPtr L)
	{
		object luaObject = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityNPC entityNPC = (GameLogic.EntityNPC)luaObject;
		// A null entity is reported in one of two ways: as an unknown member when slot 1 is a
		// table, or as indexing a nil value otherwise.
		if (entityNPC == null)
		{
			LuaTypes luaTypes = LuaDLL.lua_type(L, 1);
			if (luaTypes == LuaTypes.LUA_TTABLE)
			{
				return LuaDLL.luaL_error(L, "unknown member name npcData");
			}
			return LuaDLL.luaL_error(L, "attempt to index npcData on a nil value");
		}
		// The value is pushed as an object, and returning 1 tells Lua one result is on the stack.
		LuaScriptMgr.PushObject(L, entityNPC.npcData);
		return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_nickName(IntPtr L)
	{
		object luaObject = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityNPC entityNPC = (GameLogic.EntityNPC)luaObject;
		if (entityNPC == null)
		{
			LuaTypes luaTypes = LuaDLL.lua_type(L, 1);
			if (luaTypes == LuaTypes.LUA_TTABLE)
			{
				return LuaDLL.luaL_error(L, "unknown member name nickName");
			}
			return LuaDLL.luaL_error(L, "attempt to index nickName on a nil value");
		}
		LuaScriptMgr.Push(L, entityNPC.nickName);
		return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_nickName(IntPtr L)
	{
		object luaObject = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityNPC entityNPC = (GameLogic.EntityNPC)luaObject;
		if (entityNPC == null)
		{
			LuaTypes luaTypes = LuaDLL.lua_type(L, 1);
			if (luaTypes == LuaTypes.LUA_TTABLE)
			{
				return LuaDLL.luaL_error(L, "unknown member name nickName");
			}
			return LuaDLL.luaL_error(L, "attempt to index nickName on a nil value");
		}
		// The new value sits in slot 3, behind the entity in slot 1. The return of 0 tells Lua
		// that nothing is pushed.
		entityNPC.nickName = LuaScriptMgr.GetString(L, 3);
		return 0;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int CreateModel(IntPtr L)
	{
		// The expected count of 1 is the entity itself.
		LuaScriptMgr.CheckArgsCount(L, 1);
		GameLogic.EntityNPC entityNPC = (GameLogic.EntityNPC)LuaScriptMgr.GetNetObjectSelf(L, 1, "GameLogic.EntityNPC");
		entityNPC.CreateModel();
		return 0;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int OnEnterWorld(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		// OnEnterWorld and OnLeaveWorld both take only the entity and return no values to Lua.
		GameLogic.EntityNPC entityNPC = (GameLogic.EntityNPC)LuaScriptMgr.GetNetObjectSelf(L, 1, "GameLogic.EntityNPC");
		entityNPC.OnEnterWorld();
		return 0;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int OnLeaveWorld(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		GameLogic.EntityNPC entityNPC = (GameLogic.EntityNPC)LuaScriptMgr.GetNetObjectSelf(L, 1, "GameLogic.EntityNPC");
		entityNPC.OnLeaveWorld();
		return 0;
	}
}
