/*
 * Registers Mango.Net.RPC.AttachedInfo with Lua under its full name, passing ServerAttri as its
 * base type. It exposes a constructor that takes no arguments, ToString, GetClassType and a
 * __tostring metamethod, but no fields. Construction from Lua creates a new C# object and pushes
 * it as the result.
 */
using System;
using LuaInterface;
using LuaRef = LuaInterface.LuaTable;
using Mango.Net.RPC;

public class Mango_Net_RPC_AttachedInfoWrap
{
	static Type classType = typeof(Mango.Net.RPC.AttachedInfo);

	public static void Register(IntPtr L)
	{
		LuaMethod[] regs = new LuaMethod[]
		{		
			new LuaMethod("ToString", ToString),
			new LuaMethod("New", _CreateMango_Net_RPC_AttachedInfo),
			new LuaMethod("GetClassType", GetClassType),
			new LuaMethod("__tostring", Lua_ToString),
		};

		// Empty: no fields of this class are readable or writable from Lua.
		LuaField[] fields = new LuaField[]
		{
		};

		LuaScriptMgr.RegisterLib(L, "Mango.Net.RPC.AttachedInfo", typeof(Mango.Net.RPC.AttachedInfo), regs, fields, typeof(Mango.Net.RPC.ServerAttri));
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int _CreateMango_Net_RPC_AttachedInfo(IntPtr L)
	{
		// Only a call with no arguments succeeds. For example, AttachedInfo.New(1) gives a count
		// of 1 and raises a Lua error.
		int count = LuaDLL.lua_gettop(L);

		if (count == 0)
		{
			Mango.Net.RPC.AttachedInfo obj = new Mango.Net.RPC.AttachedInfo();
			LuaScriptMgr.PushObject(L, obj);
			return 1;
		}
		else
		{
			LuaDLL.luaL_error(L, "invalid arguments to method: Mango.Net.RPC.AttachedInfo.New");
		}

		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int Lua_ToString(IntPtr L)
	{
		// When slot 1 maps to no C# object, __tostring still returns a string, a fixed label,
		// instead of raising an error.
		object obj = LuaScriptMgr.GetLuaObject(L, 1);

		if (obj != null)
		{
			LuaScriptMgr.Push(L, obj.ToString());
		}
		else
		{
			LuaScriptMgr.Push(L, "Table: Mango.Net.RPC.AttachedInfo");
		}

		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int ToString(IntPtr L)
	{
		// Unlike __tostring, this requires a live instance at slot 1 and exactly one argument.
		LuaScriptMgr.CheckArgsCount(L, 1); 
		Mango.Net.RPC.AttachedInfo obj = (Mango.Net.RPC.AttachedInfo)LuaScriptMgr.GetNetObjectSelf(L, 1, "Mango.Net.RPC.AttachedInfo");
		string o = obj.ToString();
		LuaScriptMgr.Push(L, o);
		return 1;
	}
}
