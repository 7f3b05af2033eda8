/*
 * Exposes GameLogic.EntityPlayer to Lua under that name, with EntityFightable passed as its base
 * type. The only field it exposes is the writable weapon value, alongside the model and
 * world-entry methods, New and GetClassType. Every callback reads the entity from stack slot 1 and
 * returns the count of values it pushed. A missing entity becomes a Lua error rather than a C#
 * exception.
 */
using System;
using LuaInterface;

public class GameLogic_EntityPlayerWrap
{
	private static Type classType = typeof(GameLogic.EntityPlayer);

	public static void Register(IntPtr L)
	{
		LuaMethod[] arrayMethod = new LuaMethod[]
		{
			new LuaMethod("CreateModel", new LuaCSFunction(GameLogic_EntityPlayerWrap.CreateModel)),
			new LuaMethod("SetModelActive", new LuaCSFunction(GameLogic_EntityPlayerWrap.SetModelActive)),
			new LuaMethod("OnEnterWorld", new LuaCSFunction(GameLogic_EntityPlayerWrap.OnEnterWorld)),
			new LuaMethod("OnLeaveWorld", new LuaCSFunction(GameLogic_EntityPlayerWrap.OnLeaveWorld)),
			new LuaMethod("New", new LuaCSFunction(GameLogic_EntityPlayerWrap._CreateGameLogic_EntityPlayer)),
			new LuaMethod("GetClassType", new LuaCSFunction(GameLogic_EntityPlayerWrap.GetClassType))
		};
		// weapon is registered with both a getter and a setter, so Lua can read and assign it.
		LuaField[] arrayField = new LuaField[]
		{
			new LuaField("weapon", new LuaCSFunction(GameLogic_EntityPlayerWrap.get_weapon), new LuaCSFunction(GameLogic_EntityPlayerWrap.set_weapon))
		};
		LuaScriptMgr.RegisterLib(L, "GameLogic.EntityPlayer", typeof(GameLogic.EntityPlayer), arrayMethod, arrayField, typeof(GameLogic.EntityFightable));
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int _CreateGameLogic_EntityPlayer(IntPtr L)
	{
		int num = LuaDLL.lua_gettop(L);
		// New only succeeds with an empty stack and returns 1 for the new player. Passing any
		// argument raises a Lua error.
		if (num == 0)
		{
			GameLogic.EntityPlayer o = new GameLogic.EntityPlayer();
			LuaScriptMgr.PushObject(L, o);
			return 1;
		}
		return LuaDLL.luaL_error(L, "invalid arguments to method: GameLogic.EntityPlayer.New");
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, GameLogic_EntityPlayerWrap.classType);
		return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_weapon(IntPtr L)
	{
		object luaObject = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityPlayer entityPlayer = (GameLogic.EntityPlayer)luaObject;
		// When slot 1 is a table, the error calls weapon an unknown member. For any other value it
		// reports indexing a nil value.
		if (entityPlayer == null)
		{
			LuaTypes luaTypes = LuaDLL.lua_type(L, 1);
			if (luaTypes == LuaTypes.LUA_TTABLE)
			{
				return LuaDLL.luaL_error(L, "unknown member name weapon");
			}
			return LuaDLL.luaL_error(L, "attempt to index weapon on a nil value");
		}
		LuaScriptMgr.Push(L, entityPlayer.weapon);
		return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_weapon(IntPtr L)
	{
		object luaObject = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityPlayer entityPlayer = (GameLogic.EntityPlayer)luaObject;
		if (entityPlayer == null)
		{
			LuaTypes luaTypes = LuaDLL.lua_type(L, 1);
			if (luaTypes == LuaTypes.LUA_TTABLE)
			{
				return LuaDLL.luaL_error(L, "unknown member name weapon");
			}
			return LuaDLL.luaL_error(L, "attempt to index weapon on a nil value");
		}
		// The new value is read from slot 3 as a Lua number. The cast to uint drops any fraction,
		// so 3.7 becomes 3.
		entityPlayer.weapon = (uint)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int CreateModel(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		GameLogic.EntityPlayer entityPlayer = (GameLogic.EntityPlayer)LuaScriptMgr.GetNetObjectSelf(L, 1, "GameLogic.EntityPlayer");
		entityPlayer.CreateModel();
		return 0;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int SetModelActive(IntPtr L)
	{
		// Two stack values are expected: the entity and the boolean flag passed to SetModelActive.
		LuaScriptMgr.CheckArgsCount(L, 2);
		GameLogic.EntityPlayer entityPlayer = (GameLogic.EntityPlayer)LuaScriptMgr.GetNetObjectSelf(L, 1, "GameLogic.EntityPlayer");
		bool boolean = LuaScriptMgr.GetBoolean(L, 2);
		entityPlayer.SetModelActive(boolean);
		return 0;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int OnEnterWorld(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		GameLogic.EntityPlayer entityPlayer = (GameLogic.EntityPlayer)LuaScriptMgr.GetNetObjectSelf(L, 1, "GameLogic.EntityPlayer");
		entityPlayer.OnEnterWorld();
		return 0;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int OnLeaveWorld(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		// Like the other method wrappers, this one pushes nothing and returns 0.
		GameLogic.EntityPlayer entityPlayer = (GameLogic.EntityPlayer)LuaScriptMgr.GetNetObjectSelf(L, 1, "GameLogic.EntityPlayer");
		entityPlayer.OnLeaveWorld();
		return 0;
	}
}
