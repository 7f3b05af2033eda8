/*
 * Exposes the static logging API of Mango.LoggerHelper to Lua scripts through the LuaInterface
 * binding layer. Register builds a list of name-to-callback pairs and one read/write field, then
 * hands them to LuaScriptMgr.RegisterLib under the name "Mango.LoggerHelper". Each callback reads
 * its arguments from the Lua stack by position and forwards them to the matching static method.
 * Each callback returns how many values it pushed back, which is zero for the logging calls.
 */
using System;
using LuaInterface;
using UnityEngine;

public class Mango_LoggerHelperWrap
{
	public Mango_LoggerHelperWrap()
	{
	}

	/// <summary>
	/// Cached once and handed back by GetClassType.
	/// </summary>
	private static Type classType = typeof(Mango.LoggerHelper);

	public static void Register(IntPtr L)
	{
		// These names are the keys Lua code calls, each mapped to a static callback below; "New"
		// builds an instance even though every logging entry is static.
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("Init", Init),
			new LuaMethod("Release", Release),
			new LuaMethod("Debug", Debug),
			new LuaMethod("RedDebug", RedDebug),
			new LuaMethod("Info", Info),
			new LuaMethod("Warning", Warning),
			new LuaMethod("Error", Error),
			new LuaMethod("Critical", Critical),
			new LuaMethod("Except", Except),
			new LuaMethod("New", _CreateMango_LoggerHelper),
			new LuaMethod("GetClassType", GetClassType),
		};

		// CurrentLogLevels has both a getter and a setter, so Lua can read and assign the level
		// directly.
		LuaField[] fields = new LuaField[]
		{
			new LuaField("CurrentLogLevels", get_CurrentLogLevels, set_CurrentLogLevels),
		};

		// The final typeof(object) is passed as the base type of the registered library.
		LuaScriptMgr.RegisterLib(L, "Mango.LoggerHelper", typeof(Mango.LoggerHelper), regs, fields, typeof(object));
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int _CreateMango_LoggerHelper(IntPtr L)
	{
		int count = LuaDLL.lua_gettop(L);

		// Only the zero-argument form is accepted; passing any argument makes New raise a Lua
		// error with the message below.
		if (count == 0)
		{
			Mango.LoggerHelper obj = new Mango.LoggerHelper();
			LuaScriptMgr.PushObject(L, obj);
			// Returns 1 because exactly one value, the new object, was pushed for the Lua caller.
			return 1;
		}

		LuaDLL.luaL_error(L, "invalid arguments to method: Mango.LoggerHelper.New");
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_CurrentLogLevels(IntPtr L)
	{
		LuaScriptMgr.Push(L, Mango.LoggerHelper.CurrentLogLevels);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_CurrentLogLevels(IntPtr L)
	{
		// The assigned value is read from stack slot 3 and converted to Mango.LogLevel; slots 1
		// and 2 are not read here.
		Mango.LoggerHelper.CurrentLogLevels = (Mango.LogLevel)LuaScriptMgr.GetNetObject(L, 3, typeof(Mango.LogLevel));
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int Init(IntPtr L)
	{
		// CheckArgsCount rejects any call that passes arguments; Release below uses the same
		// check.
		LuaScriptMgr.CheckArgsCount(L, 0);
		Mango.LoggerHelper.Init();
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int Release(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 0);
		Mango.LoggerHelper.Release();
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int Debug(IntPtr L)
	{
		// Exactly two arguments are required: the message as any Lua value, then a boolean
		// forwarded as isFirstLog; Info, Warning, Error and Critical follow the same layout.
		LuaScriptMgr.CheckArgsCount(L, 2);
		object message = LuaScriptMgr.GetVarObject(L, 1);
		bool isFirstLog = LuaScriptMgr.GetBoolean(L, 2);
		Mango.LoggerHelper.Debug(message, isFirstLog);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int RedDebug(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		object message = LuaScriptMgr.GetVarObject(L, 1);
		bool isFirstLog = LuaScriptMgr.GetBoolean(L, 2);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int Info(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		object message = LuaScriptMgr.GetVarObject(L, 1);
		bool isFirstLog = LuaScriptMgr.GetBoolean(L, 2);
		Mango.LoggerHelper.Info(message, isFirstLog);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int Warning(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		object message = LuaScriptMgr.GetVarObject(L, 1);
		bool isFirstLog = LuaScriptMgr.GetBoolean(L, 2);
		Mango.LoggerHelper.Warning(message, isFirstLog);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int Error(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		object message = LuaScriptMgr.GetVarObject(L, 1);
		bool isFirstLog = LuaScriptMgr.GetBoolean(L, 2);
		Mango.LoggerHelper.Error(message, isFirstLog);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int Critical(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		object message = LuaScriptMgr.GetVarObject(L, 1);
		bool isFirstLog = LuaScriptMgr.GetBoolean(L, 2);
		Mango.LoggerHelper.Critical(message, isFirstLog);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int Except(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		// Unlike the other logging entries, slot 1 holds an Exception object and the message moves
		// to slot 2.
		Exception e = (Exception)LuaScriptMgr.GetNetObject(L, 1, typeof(Exception));
		object message = LuaScriptMgr.GetVarObject(L, 2);
		Mango.LoggerHelper.Except(e, message);
		return 0;
	}
}
