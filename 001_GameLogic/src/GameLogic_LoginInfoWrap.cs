/*
 * Gives Lua read and write access to the static login settings held on GameLogic.LoginInfo,
 * registered as the library "GameLogic.LoginInfo". Register pairs each of eight fields with a
 * getter and a setter. Getters push the current static value and report one result, and setters
 * read the new value from stack slot 3 and store it straight into the static field. Because the
 * fields are static, no instance is taken from the stack, and a value written from Lua is what any
 * later reader of GameLogic.LoginInfo gets. New raises a Lua error, so Lua works only with the
 * class table.
 */
using System;
using LuaInterface;

public class GameLogic_LoginInfoWrap
{
	public GameLogic_LoginInfoWrap()
	{
	}
	private static Type classType = typeof(GameLogic.LoginInfo);
	public static void Register(IntPtr L)
	{
		LuaMethod[] array = new LuaMethod[]
		{
			new LuaMethod("New", new LuaInterface.LuaCSFunction(GameLogic_LoginInfoWrap._CreateGameLogic_LoginInfo)),
			new LuaMethod("GetClassType", new LuaInterface.LuaCSFunction(GameLogic_LoginInfoWrap.GetClassType))
		};
		// Unlike the event wrappers, each field here has a setter, so an assignment from Lua
		// writes through to GameLogic.LoginInfo.
		LuaField[] fields = new LuaField[]
		{
			new LuaField("serverId", new LuaInterface.LuaCSFunction(GameLogic_LoginInfoWrap.get_serverId), new LuaInterface.LuaCSFunction(GameLogic_LoginInfoWrap.set_serverId)),
			new LuaField("serverName", new LuaInterface.LuaCSFunction(GameLogic_LoginInfoWrap.get_serverName), new LuaInterface.LuaCSFunction(GameLogic_LoginInfoWrap.set_serverName)),
			new LuaField("baseIP", new LuaInterface.LuaCSFunction(GameLogic_LoginInfoWrap.get_baseIP), new LuaInterface.LuaCSFunction(GameLogic_LoginInfoWrap.set_baseIP)),
			new LuaField("basePort", new LuaInterface.LuaCSFunction(GameLogic_LoginInfoWrap.get_basePort), new LuaInterface.LuaCSFunction(GameLogic_LoginInfoWrap.set_basePort)),
			new LuaField("baseLoginKey", new LuaInterface.LuaCSFunction(GameLogic_LoginInfoWrap.get_baseLoginKey), new LuaInterface.LuaCSFunction(GameLogic_LoginInfoWrap.set_baseLoginKey)),
			new LuaField("uid", new LuaInterface.LuaCSFunction(GameLogic_LoginInfoWrap.get_uid), new LuaInterface.LuaCSFunction(GameLogic_LoginInfoWrap.set_uid)),
			new LuaField("username", new LuaInterface.LuaCSFunction(GameLogic_LoginInfoWrap.get_username), new LuaInterface.LuaCSFunction(GameLogic_LoginInfoWrap.set_username)),
			new LuaField("timestamp", new LuaInterface.LuaCSFunction(GameLogic_LoginInfoWrap.get_timestamp), new LuaInterface.LuaCSFunction(GameLogic_LoginInfoWrap.set_timestamp))
		};
		LuaScriptMgr.RegisterLib(L, "GameLogic.LoginInfo", typeof(GameLogic.LoginInfo), array, fields, null);
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int _CreateGameLogic_LoginInfo(IntPtr L)
	{
		LuaDLL.luaL_error(L, "GameLogic.LoginInfo class does not have a constructor function");
		return 0;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, GameLogic_LoginInfoWrap.classType);
		return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_serverId(IntPtr L)
	{
		LuaScriptMgr.Push(L, GameLogic.LoginInfo.serverId);
		return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_serverName(IntPtr L)
	{
		LuaScriptMgr.Push(L, GameLogic.LoginInfo.serverName);
		return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_baseIP(IntPtr L)
	{
		LuaScriptMgr.Push(L, GameLogic.LoginInfo.baseIP);
		return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_basePort(IntPtr L)
	{
		// basePort is pushed as a number, while uid and timestamp below are strings, so Lua cannot
		// treat those two as numbers without converting them.
		LuaScriptMgr.Push(L, GameLogic.LoginInfo.basePort);
		return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_baseLoginKey(IntPtr L)
	{
		LuaScriptMgr.Push(L, GameLogic.LoginInfo.baseLoginKey);
		return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_uid(IntPtr L)
	{
		LuaScriptMgr.Push(L, GameLogic.LoginInfo.uid);
		return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_username(IntPtr L)
	{
		LuaScriptMgr.Push(L, GameLogic.LoginInfo.username);
		return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_timestamp(IntPtr L)
	{
		LuaScriptMgr.Push(L, GameLogic.LoginInfo.timestamp);
		return 1;
	}
	/// <summary>
	/// Setters return 0 because they push nothing back to Lua.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_serverId(IntPtr L)
	{
		// Slot 3 holds the assigned value because a field write passes table, key and value in
		// that order. GetNumber gives a double and the cast drops the fraction, so a Lua 7.9
		// stores 7.
		GameLogic.LoginInfo.serverId = (int)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_serverName(IntPtr L)
	{
		GameLogic.LoginInfo.serverName = LuaScriptMgr.GetString(L, 3);
		return 0;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_baseIP(IntPtr L)
	{
		GameLogic.LoginInfo.baseIP = LuaScriptMgr.GetString(L, 3);
		return 0;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_basePort(IntPtr L)
	{
		// The same cast applies here: 8080.6 from Lua becomes 8080. No range test is made before
		// the cast, so 0 or a negative number is stored as given.
		GameLogic.LoginInfo.basePort = (int)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_baseLoginKey(IntPtr L)
	{
		// The login key is stored exactly as read from the stack, and get_baseLoginKey hands back
		// that same string.
		GameLogic.LoginInfo.baseLoginKey = LuaScriptMgr.GetString(L, 3);
		return 0;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_uid(IntPtr L)
	{
		GameLogic.LoginInfo.uid = LuaScriptMgr.GetString(L, 3);
		return 0;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_username(IntPtr L)
	{
		GameLogic.LoginInfo.username = LuaScriptMgr.GetString(L, 3);
		return 0;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_timestamp(IntPtr L)
	{
		// timestamp is stored as a string and read with GetString, like uid, username and the
		// other text fields.
		GameLogic.LoginInfo.timestamp = LuaScriptMgr.GetString(L, 3);
		return 0;
	}
}
