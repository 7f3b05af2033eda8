/*
 * Registers Mango.Net.RPC.BaseAttachedInfo with Lua, passing AttachedInfo as its base type. It
 * follows the same constructor, ToString and __tostring pattern as that wrapper and adds one
 * read-write field, dbid. Field access from Lua runs through get_dbid and set_dbid. Both look up
 * the C# object behind stack slot 1 and raise a Lua error when there is none.
 */
using System;
using LuaInterface;
using LuaRef = LuaInterface.LuaTable;
using Mango.Net.RPC;

public class Mango_Net_RPC_BaseAttachedInfoWrap
{
	static Type classType = typeof(Mango.Net.RPC.BaseAttachedInfo);

	public static void Register(IntPtr L)
	{
		LuaMethod[] regs = new LuaMethod[]
		{		
			new LuaMethod("ToString", ToString),
			new LuaMethod("New", _CreateMango_Net_RPC_BaseAttachedInfo),
			new LuaMethod("GetClassType", GetClassType),
			new LuaMethod("__tostring", Lua_ToString),
		};

		LuaField[] fields = new LuaField[]
		{
			new LuaField("dbid", get_dbid, set_dbid),
		};

		LuaScriptMgr.RegisterLib(L, "Mango.Net.RPC.BaseAttachedInfo", typeof(Mango.Net.RPC.BaseAttachedInfo), regs, fields, typeof(Mango.Net.RPC.AttachedInfo));
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int _CreateMango_Net_RPC_BaseAttachedInfo(IntPtr L)
	{
		// Only a call with no arguments constructs an object. Any other count raises a Lua error.
		int count = LuaDLL.lua_gettop(L);

		if (count == 0)
		{
			Mango.Net.RPC.BaseAttachedInfo obj = new Mango.Net.RPC.BaseAttachedInfo();
			LuaScriptMgr.PushObject(L, obj);
			return 1;
		}
		else
		{
			LuaDLL.luaL_error(L, "invalid arguments to method: Mango.Net.RPC.BaseAttachedInfo.New");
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
	static int get_dbid(IntPtr L)
	{
		// Slot 1 holds the value being indexed, and GetLuaObject maps it back to its C# object.
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Mango.Net.RPC.BaseAttachedInfo obj = (Mango.Net.RPC.BaseAttachedInfo)o;

		if (obj == null)
		{
			// The error text depends on what was indexed: a table gives "unknown member name
			// dbid", while any other value, such as nil, gives the nil-index message.
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name dbid");
			else
				LuaDLL.luaL_error(L, "attempt to index dbid on a nil value");
		}

		LuaScriptMgr.Push(L, obj.dbid);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_dbid(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Mango.Net.RPC.BaseAttachedInfo obj = (Mango.Net.RPC.BaseAttachedInfo)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name dbid");
			else
				LuaDLL.luaL_error(L, "attempt to index dbid on a nil value");
		}

		// The assigned value is at slot 3, after the object and the key. Lua numbers are doubles,
		// which hold whole numbers exactly only up to 2^53, so a larger id such as 2^53+1 is
		// already rounded before the UInt64 cast. Any fractional part is dropped.
		obj.dbid = (UInt64)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int Lua_ToString(IntPtr L)
	{
		object obj = LuaScriptMgr.GetLuaObject(L, 1);

		if (obj != null)
		{
			LuaScriptMgr.Push(L, obj.ToString());
		}
		else
		{
			// Fallback label used when slot 1 maps to no C# object.
			LuaScriptMgr.Push(L, "Table: Mango.Net.RPC.BaseAttachedInfo");
		}

		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int ToString(IntPtr L)
	{
		// Requires a live BaseAttachedInfo at slot 1 and exactly one argument.
		LuaScriptMgr.CheckArgsCount(L, 1); 
		Mango.Net.RPC.BaseAttachedInfo obj = (Mango.Net.RPC.BaseAttachedInfo)LuaScriptMgr.GetNetObjectSelf(L, 1, "Mango.Net.RPC.BaseAttachedInfo");
		string o = obj.ToString();
		LuaScriptMgr.Push(L, o);
		return 1;
	}
}
