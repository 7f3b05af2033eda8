/*
 * Publishes the player-property change event keys to Lua under
 * "GameLogic.LogicEvent.PropertyEvent". Register pairs nine field names with getters, passes null
 * for every setter, and hands the tables to LuaScriptMgr.RegisterLib together with the New and
 * GetClassType functions. Each getter pushes a constant string and reports one result, so reading
 * a field from Lua is a lookup with no state behind it. No constructor is exposed, and New only
 * raises an error.
 */
using System;
using LuaInterface;

public class GameLogic_LogicEvent_PropertyEventWrap
{
	public GameLogic_LogicEvent_PropertyEventWrap()
	{
	}
	private static Type classType = typeof(GameLogic.LogicEvent.PropertyEvent);
	public static void Register(IntPtr L)
	{
		LuaMethod[] array = new LuaMethod[]
		{
			new LuaMethod("New", new LuaInterface.LuaCSFunction(GameLogic_LogicEvent_PropertyEventWrap._CreateGameLogic_LogicEvent_PropertyEvent)),
			new LuaMethod("GetClassType", new LuaInterface.LuaCSFunction(GameLogic_LogicEvent_PropertyEventWrap.GetClassType))
		};
		// These are the Lua-side names, and several differ from the string their getter pushes:
		// DiamChanged gives a DiamondValueChanged key and GoldChanged gives a GoldValueChanged
		// key.
		LuaField[] fields = new LuaField[]
		{
			new LuaField("DiamChanged", new LuaInterface.LuaCSFunction(GameLogic_LogicEvent_PropertyEventWrap.get_DiamChanged), null),
			new LuaField("GoldChanged", new LuaInterface.LuaCSFunction(GameLogic_LogicEvent_PropertyEventWrap.get_GoldChanged), null),
			new LuaField("ScoreChanged", new LuaInterface.LuaCSFunction(GameLogic_LogicEvent_PropertyEventWrap.get_ScoreChanged), null),
			new LuaField("DefaultListIDChanged", new LuaInterface.LuaCSFunction(GameLogic_LogicEvent_PropertyEventWrap.get_DefaultListIDChanged), null),
			new LuaField("WeaponChanged", new LuaInterface.LuaCSFunction(GameLogic_LogicEvent_PropertyEventWrap.get_WeaponChanged), null),
			new LuaField("MinorWeaponChange", new LuaInterface.LuaCSFunction(GameLogic_LogicEvent_PropertyEventWrap.get_MinorWeaponChange), null),
			new LuaField("NickNameChanged", new LuaInterface.LuaCSFunction(GameLogic_LogicEvent_PropertyEventWrap.get_NickNameChanged), null),
			new LuaField("AvatarIconChanged", new LuaInterface.LuaCSFunction(GameLogic_LogicEvent_PropertyEventWrap.get_AvatarIconChanged), null),
			new LuaField("AvatarGrassChanged", new LuaInterface.LuaCSFunction(GameLogic_LogicEvent_PropertyEventWrap.get_AvatarGrassChanged), null)
		};
		LuaScriptMgr.RegisterLib(L, "GameLogic.LogicEvent.PropertyEvent", typeof(GameLogic.LogicEvent.PropertyEvent), array, fields, null);
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int _CreateGameLogic_LogicEvent_PropertyEvent(IntPtr L)
	{
		// luaL_error raises the message as a Lua error in the calling script, so New() from Lua
		// never yields an instance; the 0 return only satisfies the delegate signature.
		LuaDLL.luaL_error(L, "GameLogic.LogicEvent.PropertyEvent class does not have a constructor function");
		return 0;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, GameLogic_LogicEvent_PropertyEventWrap.classType);
		return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_DiamChanged(IntPtr L)
	{
		LuaScriptMgr.Push(L, "LogicEvent.PropertyEvent.DiamondValueChanged");
		return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_GoldChanged(IntPtr L)
	{
		LuaScriptMgr.Push(L, "LogicEvent.PropertyEvent.GoldValueChanged");
		return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_ScoreChanged(IntPtr L)
	{
		LuaScriptMgr.Push(L, "LogicEvent.PropertyEvent.ScoreValueChanged");
		return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_DefaultListIDChanged(IntPtr L)
	{
		LuaScriptMgr.Push(L, "LogicEvent.PropertyEvent.DefaultListIDChanged");
		return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_WeaponChanged(IntPtr L)
	{
		LuaScriptMgr.Push(L, "LogicEvent.PropertyEvent.WeaponChanged");
		return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_MinorWeaponChange(IntPtr L)
	{
		// MinorWeaponChange has no trailing d in both the field and the pushed key, unlike its
		// WeaponChanged neighbour, so listeners must use that exact spelling.
		LuaScriptMgr.Push(L, "LogicEvent.PropertyEvent.MinorWeaponChange");
		return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_NickNameChanged(IntPtr L)
	{
		LuaScriptMgr.Push(L, "LogicEvent.PropertyEvent.NickNameChanged");
		return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_AvatarIconChanged(IntPtr L)
	{
		LuaScriptMgr.Push(L, "LogicEvent.PropertyEvent.AvatarIconChanged");
		return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_AvatarGrassChanged(IntPtr L)
	{
		// Returning 1 tells Lua that exactly one value, the key string, was pushed for this field
		// read.
		LuaScriptMgr.Push(L, "LogicEvent.PropertyEvent.AvatarGrassChanged");
		return 1;
	}
}
