/*
 * Registers "GameLogic.LogicEvent.PingEvent" as a Lua library whose one read-only field,
 * RefreshPing, yields a fixed event key string. GetClassType hands Lua the System.Type of the
 * wrapped class, and New only raises a Lua error.
 */
using System;
using LuaInterface;

public class GameLogic_LogicEvent_PingEventWrap
{
	public GameLogic_LogicEvent_PingEventWrap()
	{
	}
	private static Type classType = typeof(GameLogic.LogicEvent.PingEvent);
	public static void Register(IntPtr L)
	{
		LuaMethod[] array = new LuaMethod[]
		{
			new LuaMethod("New", new LuaInterface.LuaCSFunction(GameLogic_LogicEvent_PingEventWrap._CreateGameLogic_LogicEvent_PingEvent)),
			new LuaMethod("GetClassType", new LuaInterface.LuaCSFunction(GameLogic_LogicEvent_PingEventWrap.GetClassType))
		};
		LuaField[] fields = new LuaField[]
		{
			new LuaField("RefreshPing", new LuaInterface.LuaCSFunction(GameLogic_LogicEvent_PingEventWrap.get_RefreshPing), null)
		};
		LuaScriptMgr.RegisterLib(L, "GameLogic.LogicEvent.PingEvent", typeof(GameLogic.LogicEvent.PingEvent), array, fields, null);
	}
	/// <summary>
	/// MonoPInvokeCallback lets ahead-of-time compiled builds pass this static method to native Lua
	/// as a callback.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int _CreateGameLogic_LogicEvent_PingEvent(IntPtr L)
	{
		LuaDLL.luaL_error(L, "GameLogic.LogicEvent.PingEvent class does not have a constructor function");
		return 0;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, GameLogic_LogicEvent_PingEventWrap.classType);
		return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_RefreshPing(IntPtr L)
	{
		// The key pushed for RefreshPing ends in RefreshFPS, not RefreshPing, so Lua code should
		// read the field rather than spell the string itself.
		LuaScriptMgr.Push(L, "LogicEvent.PingEvent.RefreshFPS");
		return 1;
	}
}
