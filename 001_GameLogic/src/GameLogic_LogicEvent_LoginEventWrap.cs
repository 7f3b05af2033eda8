/*
 * Exposes the login event keys to Lua as a read-only library table registered under
 * "GameLogic.LogicEvent.LoginEvent". Register builds the method and field tables and hands them to
 * LuaScriptMgr.RegisterLib. Each field getter pushes one fixed string, so every read of a field
 * from Lua gives the same key. New only raises a Lua error, since no constructor is exposed for
 * the wrapped type, and GetClassType pushes its System.Type.
 */
using System;
using LuaInterface;

public class GameLogic_LogicEvent_LoginEventWrap
{
	public GameLogic_LogicEvent_LoginEventWrap()
	{
	}
	private static Type classType = typeof(GameLogic.LogicEvent.LoginEvent);
	public static void Register(IntPtr L)
	{
		LuaMethod[] array = new LuaMethod[]
		{
			new LuaMethod("New", new LuaInterface.LuaCSFunction(GameLogic_LogicEvent_LoginEventWrap._CreateGameLogic_LogicEvent_LoginEvent)),
			new LuaMethod("GetClassType", new LuaInterface.LuaCSFunction(GameLogic_LogicEvent_LoginEventWrap.GetClassType))
		};
		// Each field has a getter and a null setter, so only reading is wired from Lua.
		LuaField[] fields = new LuaField[]
		{
			new LuaField("ENTITY_ATTACH_OK", new LuaInterface.LuaCSFunction(GameLogic_LogicEvent_LoginEventWrap.get_ENTITY_ATTACH_OK), null),
			new LuaField("ENTITY_ATTACH_FAIL", new LuaInterface.LuaCSFunction(GameLogic_LogicEvent_LoginEventWrap.get_ENTITY_ATTACH_FAIL), null),
			new LuaField("ENTITY_FINISH", new LuaInterface.LuaCSFunction(GameLogic_LogicEvent_LoginEventWrap.get_ENTITY_FINISH), null),
			new LuaField("START_GAME", new LuaInterface.LuaCSFunction(GameLogic_LogicEvent_LoginEventWrap.get_START_GAME), null)
		};
		LuaScriptMgr.RegisterLib(L, "GameLogic.LogicEvent.LoginEvent", typeof(GameLogic.LogicEvent.LoginEvent), array, fields, null);
	}
	/// <summary>
	/// Each callback returns how many values it left on the Lua stack: 0 here, and 1 for the
	/// getters below.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int _CreateGameLogic_LogicEvent_LoginEvent(IntPtr L)
	{
		LuaDLL.luaL_error(L, "GameLogic.LogicEvent.LoginEvent class does not have a constructor function");
		return 0;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, GameLogic_LogicEvent_LoginEventWrap.classType);
		return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_ENTITY_ATTACH_OK(IntPtr L)
	{
		LuaScriptMgr.Push(L, "LogicEvent.LoginEvent.EntityAttachOK");
		return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_ENTITY_ATTACH_FAIL(IntPtr L)
	{
		LuaScriptMgr.Push(L, "LogicEvent.LoginEvent.EntityAttachFail");
		return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_ENTITY_FINISH(IntPtr L)
	{
		// The pushed string differs from the field name (ENTITY_FINISH yields an EntityLoaded
		// key), so Lua must read the field rather than build a key from its name.
		LuaScriptMgr.Push(L, "LogicEvent.LoginEvent.EntityLoaded");
		return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_START_GAME(IntPtr L)
	{
		LuaScriptMgr.Push(L, "LogicEvent.LoginEvent.START_GAME");
		return 1;
	}
}
