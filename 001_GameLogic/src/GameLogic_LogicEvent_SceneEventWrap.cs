/*
 * Exposes scene lifecycle event keys to Lua as the read-only library
 * "GameLogic.LogicEvent.SceneEvent". Register wires five fields to getters that each push a
 * constant string. It also registers New, which only raises a Lua error, and GetClassType, which
 * returns the cached System.Type in classType.
 */
using System;
using LuaInterface;

public class GameLogic_LogicEvent_SceneEventWrap
{
	public GameLogic_LogicEvent_SceneEventWrap()
	{
	}
	private static Type classType = typeof(GameLogic.LogicEvent.SceneEvent);
	public static void Register(IntPtr L)
	{
		LuaMethod[] array = new LuaMethod[]
		{
			new LuaMethod("New", new LuaInterface.LuaCSFunction(GameLogic_LogicEvent_SceneEventWrap._CreateGameLogic_LogicEvent_SceneEvent)),
			new LuaMethod("GetClassType", new LuaInterface.LuaCSFunction(GameLogic_LogicEvent_SceneEventWrap.GetClassType))
		};
		// The Lua-side names describe timing (BeforeSceneUnload, AfterSceneLoaded), while the
		// pushed keys use other words, so scripts should compare against the field value, not its
		// name.
		LuaField[] fields = new LuaField[]
		{
			new LuaField("SceneIdChanged", new LuaInterface.LuaCSFunction(GameLogic_LogicEvent_SceneEventWrap.get_SceneIdChanged), null),
			new LuaField("BeforeSceneUnload", new LuaInterface.LuaCSFunction(GameLogic_LogicEvent_SceneEventWrap.get_BeforeSceneUnload), null),
			new LuaField("AfterSceneLoaded", new LuaInterface.LuaCSFunction(GameLogic_LogicEvent_SceneEventWrap.get_AfterSceneLoaded), null),
			new LuaField("EntityEnterWorld", new LuaInterface.LuaCSFunction(GameLogic_LogicEvent_SceneEventWrap.get_EntityEnterWorld), null),
			new LuaField("EntityLeaveWorld", new LuaInterface.LuaCSFunction(GameLogic_LogicEvent_SceneEventWrap.get_EntityLeaveWorld), null)
		};
		LuaScriptMgr.RegisterLib(L, "GameLogic.LogicEvent.SceneEvent", typeof(GameLogic.LogicEvent.SceneEvent), array, fields, null);
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int _CreateGameLogic_LogicEvent_SceneEvent(IntPtr L)
	{
		LuaDLL.luaL_error(L, "GameLogic.LogicEvent.SceneEvent class does not have a constructor function");
		return 0;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, GameLogic_LogicEvent_SceneEventWrap.classType);
		return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_SceneIdChanged(IntPtr L)
	{
		LuaScriptMgr.Push(L, "LogicEvent.SceneEvent.SceneIdChanged");
		return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_BeforeSceneUnload(IntPtr L)
	{
		// The key is spelled OldSceneUnloded as it stands, so any code that builds this key by
		// hand must use that exact spelling to match.
		LuaScriptMgr.Push(L, "LogicEvent.SceneEvent.OldSceneUnloded");
		return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_AfterSceneLoaded(IntPtr L)
	{
		LuaScriptMgr.Push(L, "LogicEvent.SceneEvent.NewSceneLoaded");
		return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_EntityEnterWorld(IntPtr L)
	{
		// EntityEnterWorld maps to a NewEntityEnteredWorld key, whereas EntityLeaveWorld below
		// keeps its own name in the key.
		LuaScriptMgr.Push(L, "LogicEvent.SceneEvent.NewEntityEnteredWorld");
		return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_EntityLeaveWorld(IntPtr L)
	{
		LuaScriptMgr.Push(L, "LogicEvent.SceneEvent.EntityLeaveWorld");
		return 1;
	}
}
