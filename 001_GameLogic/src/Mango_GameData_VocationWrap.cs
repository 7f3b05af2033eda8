/*
 * Exposes the Vocation enum to Lua: Register installs a library named Mango.GameData.Vocation
 * whose functions each push one member, plus IntToEnum for converting numbers.
 */
using System;
using Mango.GameData;
using LuaInterface;

public class Mango_GameData_VocationWrap
{
	/// <summary>
	/// Name-to-callback table handed to RegisterLib; each Lua name maps to the getter that pushes
	/// that member.
	/// </summary>
	private static LuaMethod[] enums = new LuaMethod[]
	{
		new LuaMethod("Invalid", GetInvalid),
		new LuaMethod("Warrior", GetWarrior),
		new LuaMethod("Mage", GetMage),
		new LuaMethod("Archer", GetArcher),
		new LuaMethod("Assassin", GetAssassin),
		new LuaMethod("Others", GetOthers),
		new LuaMethod("IntToEnum", IntToEnum),
	};

	public static void Register(IntPtr L)
	{
		LuaScriptMgr.RegisterLib(L, "Mango.GameData.Vocation", typeof(Mango.GameData.Vocation), enums);
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int GetInvalid(IntPtr L)
	{
        LuaScriptMgr.Push(L, Mango.GameData.Vocation.Invalid);
        // Returning 1 tells Lua that one value was pushed as the result.
        return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int GetWarrior(IntPtr L)
	{
        LuaScriptMgr.Push(L, Mango.GameData.Vocation.Warrior);
        return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int GetMage(IntPtr L)
	{
        LuaScriptMgr.Push(L, Mango.GameData.Vocation.Mage);
        return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int GetArcher(IntPtr L)
	{
        LuaScriptMgr.Push(L, Mango.GameData.Vocation.Archer);
        return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int GetAssassin(IntPtr L)
	{
        LuaScriptMgr.Push(L, Mango.GameData.Vocation.Assassin);
        return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int GetOthers(IntPtr L)
	{
        LuaScriptMgr.Push(L, Mango.GameData.Vocation.Others);
        return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int IntToEnum(IntPtr L)
	{
		// Reads the first Lua argument as a number and truncates it, so 2.7 gives 2, Mage.
		int arg0 = (int)LuaDLL.lua_tonumber(L, 1);
        // There is no range check: a number with no named member still becomes a Vocation value.
        Mango.GameData.Vocation o = (Mango.GameData.Vocation)arg0;
        LuaScriptMgr.Push(L, o);
        return 1;
	}
}
