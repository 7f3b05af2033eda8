/*
 * Registers the settings event keys, GameQualitySwitch and RefreshFPS, as read-only fields of the
 * Lua library "GameLogic.LogicEvent.SettingEvent". Each getter pushes one constant string, New
 * only raises a Lua error, and GetClassType returns the wrapped type.
 */
using System;
using LuaInterface;

public class GameLogic_LogicEvent_SettingEventWrap
{
	public GameLogic_LogicEvent_SettingEventWrap()
	{
	}
	private static Type classType = typeof(GameLogic.LogicEvent.SettingEvent);
	public static void Register(IntPtr L)
	{
		LuaMethod[] array = new LuaMethod[]
		{
			new LuaMethod("New", new LuaInterface.LuaCSFunction(GameLogic_LogicEvent_SettingEventWrap._CreateGameLogic_LogicEvent_SettingEvent)),
			new LuaMethod("GetClassType", new LuaInterface.LuaCSFunction(GameLogic_LogicEvent_SettingEventWrap.GetClassType))
		};
		LuaField[] fields = new LuaField[]
		{
			new LuaField("GameQualitySwitch", new LuaInterface.LuaCSFunction(GameLogic_LogicEvent_SettingEventWrap.get_GameQualitySwitch), null),
			new LuaField("RefreshFPS", new LuaInterface.LuaCSFunction(GameLogic_LogicEvent_SettingEventWrap.get_RefreshFPS), null)
		};
		LuaScriptMgr.RegisterLib(L, "GameLogic.LogicEvent.SettingEvent", typeof(GameLogic.LogicEvent.SettingEvent), array, fields, null);
	}
	/// <summary>
	/// Returns 0 because nothing is pushed; the Lua error from luaL_error is what the caller sees.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int _CreateGameLogic_LogicEvent_SettingEvent(IntPtr L)
	{
		LuaDLL.luaL_error(L, "GameLogic.LogicEvent.SettingEvent class does not have a constructor function");
		return 0;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, GameLogic_LogicEvent_SettingEventWrap.classType);
		return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_GameQualitySwitch(IntPtr L)
	{
		LuaScriptMgr.Push(L, "LogicEvent.SettingEvent.GameQualitySwitch");
		return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_RefreshFPS(IntPtr L)
	{
		// This key shares its RefreshFPS suffix with the key behind PingEvent's RefreshPing field,
		// but the different prefix makes the two distinct strings.
		LuaScriptMgr.Push(L, "LogicEvent.SettingEvent.RefreshFPS");
		return 1;
	}
}
