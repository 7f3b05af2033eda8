/*
 * Exposes the static members of GameLogic.LuaEventDispatcherBridge to Lua as a function table.
 * Each callback reads its arguments from the Lua stack, forwards them to the bridge, and returns
 * the number of values it pushed back. Apart from GetClassType, every callback returns nothing to
 * Lua.
 */
using System;
using LuaInterface;

public class GameLogic_LuaEventDispatcherBridgeWrap
{
	public GameLogic_LuaEventDispatcherBridgeWrap()
	{
	}
	private static Type classType = typeof(GameLogic.LuaEventDispatcherBridge);

	/// <summary>
	/// Binds each Lua-visible name to its callback under the global name
	/// GameLogic.LuaEventDispatcherBridge, so scripts call these as static functions with no
	/// instance argument.
	/// </summary>
	public static void Register(IntPtr L)
	{
		LuaMethod[] _func = new LuaMethod[]
		{
			new LuaMethod("InitFunctions", InitFunctions),
			new LuaMethod("ReleaseFunctions", ReleaseFunctions),
			new LuaMethod("AddListener", AddListener),
			new LuaMethod("RemoveListener", RemoveListener),
			new LuaMethod("Trigger", Trigger),
			new LuaMethod("New", _CreateGameLogic_LuaEventDispatcherBridge),
			new LuaMethod("GetClassType", GetClassType),
		};

		LuaScriptMgr.RegisterLib(L, "GameLogic.LuaEventDispatcherBridge", _func);
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int _CreateGameLogic_LuaEventDispatcherBridge(IntPtr L)
	{
		// Calling New from Lua raises a Lua error rather than building an instance, since
		// luaL_error does not return normally.
		LuaDLL.luaL_error(L, "GameLogic.LuaEventDispatcherBridge class does not have a constructor function");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int InitFunctions(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 0);
		GameLogic.LuaEventDispatcherBridge.InitFunctions();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int ReleaseFunctions(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 0);
		GameLogic.LuaEventDispatcherBridge.ReleaseFunctions();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int AddListener(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		string eventName = LuaScriptMgr.GetLuaString(L, 1);
		GameLogic.LuaEventDispatcherBridge.AddListener(eventName);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int RemoveListener(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		string eventName = LuaScriptMgr.GetLuaString(L, 1);
		GameLogic.LuaEventDispatcherBridge.RemoveListener(eventName);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Trigger(IntPtr L)
	{
		// Trigger has no argument-count check: stack slot 1 is the event name and every slot after
		// it becomes a parameter, so a call with a name plus three values gives top 4 and a
		// three-element param array.
		int count = LuaDLL.lua_gettop(L);
		string eventName = LuaScriptMgr.GetLuaString(L, 1);
		object[] param = LuaScriptMgr.GetParamsObject(L, 2, count - 1);
		GameLogic.LuaEventDispatcherBridge.Trigger(eventName, param);
		return 0;
	}
}
