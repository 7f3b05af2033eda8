/*
 * Exposes Mango.LuaTable, a string-keyed table whose enumerator yields KeyValuePair<string,
 * object>, to Lua scripts through LuaInterface. Register maps Lua-visible names to static
 * callbacks and adds three read-only fields and a __tostring handler. It then registers them all
 * as "Mango.LuaTable". Instance callbacks take the table from stack slot 1 through
 * GetNetObjectSelf, read the remaining arguments by position, call the matching member and return
 * the number of results they pushed. Add is the one entry that chooses among overloads by argument
 * count and types; most other methods demand a fixed count through CheckArgsCount.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LuaInterface;
using UnityEngine;

public class Mango_LuaTableWrap
{
	public Mango_LuaTableWrap()
	{
	}

	private static Type classType = typeof(Mango.LuaTable);

	public static void Register(IntPtr L)
	{
		// get_Item and set_Item carry the indexer, and __tostring routes Lua's tostring() on an
		// instance to Lua_ToString rather than to the ToString entry.
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("get_Item", get_Item),
			new LuaMethod("set_Item", set_Item),
			new LuaMethod("Add", Add),
			new LuaMethod("Remove", Remove),
			new LuaMethod("Clear", Clear),
			new LuaMethod("IsKeyString", IsKeyString),
			new LuaMethod("IsLuaTable", IsLuaTable),
			new LuaMethod("GetLuaTable", GetLuaTable),
			new LuaMethod("TryGetValue", TryGetValue),
			new LuaMethod("ContainsKey", ContainsKey),
			new LuaMethod("ContainsValue", ContainsValue),
			new LuaMethod("GetEnumerator", GetEnumerator),
			new LuaMethod("ToString", ToString),
			new LuaMethod("New", _CreateMango_LuaTable),
			new LuaMethod("GetClassType", GetClassType),
			new LuaMethod("__tostring", Lua_ToString),
		};

		// Each field has a null setter, which leaves Count, Keys and Values read-only from Lua.
		LuaField[] fields = new LuaField[]
		{
			new LuaField("Count", get_Count, null),
			new LuaField("Keys", get_Keys, null),
			new LuaField("Values", get_Values, null),
		};

		LuaScriptMgr.RegisterLib(L, "Mango.LuaTable", typeof(Mango.LuaTable), regs, fields, typeof(object));
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int _CreateMango_LuaTable(IntPtr L)
	{
		int count = LuaDLL.lua_gettop(L);

		if (count == 0)
		{
			Mango.LuaTable obj = new Mango.LuaTable();
			LuaScriptMgr.PushObject(L, obj);
			return 1;
		}

		LuaDLL.luaL_error(L, "invalid arguments to method: Mango.LuaTable.New");
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_Count(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Mango.LuaTable obj = (Mango.LuaTable)o;

		// When slot 1 yields no object, the error text depends on what the slot holds: a plain Lua
		// table is reported as an unknown member name, and anything else as indexing a nil value;
		// get_Keys and get_Values repeat this check.
		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name Count");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index Count on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.Count);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_Keys(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Mango.LuaTable obj = (Mango.LuaTable)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name Keys");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index Keys on a nil value");
			}
		}

		// Keys is pushed as a .NET object through PushObject rather than being built into a Lua
		// table here; Values is handled the same way.
		LuaScriptMgr.PushObject(L, obj.Keys);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_Values(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Mango.LuaTable obj = (Mango.LuaTable)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name Values");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index Values on a nil value");
			}
		}

		LuaScriptMgr.PushObject(L, obj.Values);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int Lua_ToString(IntPtr L)
	{
		// Unlike the other instance entries, this does not require a Mango.LuaTable: any object in
		// slot 1 supplies its own ToString, and when slot 1 yields no object the fixed label below
		// is returned.
		object obj = LuaScriptMgr.GetLuaObject(L, 1);

		if (obj != null)
		{
			LuaScriptMgr.Push(L, obj.ToString());
		}
		else
		{
			LuaScriptMgr.Push(L, "Table: Mango.LuaTable");
		}

		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_Item(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		Mango.LuaTable obj = (Mango.LuaTable)LuaScriptMgr.GetNetObjectSelf(L, 1, "Mango.LuaTable");
		// The key is read as a string, so the indexer is reached only through the string-keyed
		// form.
		string key = LuaScriptMgr.GetLuaString(L, 2);
		object ret = obj[key];
		LuaScriptMgr.PushVarObject(L, ret);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_Item(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 3);
		Mango.LuaTable obj = (Mango.LuaTable)LuaScriptMgr.GetNetObjectSelf(L, 1, "Mango.LuaTable");
		string key = LuaScriptMgr.GetLuaString(L, 2);
		object val = LuaScriptMgr.GetVarObject(L, 3);
		obj[key] = val;
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int Add(IntPtr L)
	{
		int count = LuaDLL.lua_gettop(L);

		// Branches are tried in order: three arguments with a string key, then three with an
		// integer key, then any four-argument call; every other shape falls through to the error
		// below.
		if (count == 3 && LuaScriptMgr.CheckTypes(L, 1, typeof(Mango.LuaTable), typeof(string), typeof(object)))
		{
			Mango.LuaTable obj = (Mango.LuaTable)LuaScriptMgr.GetNetObjectSelf(L, 1, "Mango.LuaTable");
			string key = LuaScriptMgr.GetString(L, 2);
			object val = LuaScriptMgr.GetVarObject(L, 3);
			obj.Add(key, val);
			return 0;
		}
		else if (count == 3 && LuaScriptMgr.CheckTypes(L, 1, typeof(Mango.LuaTable), typeof(int), typeof(object)))
		{
			Mango.LuaTable obj = (Mango.LuaTable)LuaScriptMgr.GetNetObjectSelf(L, 1, "Mango.LuaTable");
			// lua_tonumber yields a double and the cast truncates toward zero, so a key of 2.7
			// becomes 2 and -1.5 becomes -1.
			int key = (int)LuaDLL.lua_tonumber(L, 2);
			object val = LuaScriptMgr.GetVarObject(L, 3);
			obj.Add(key, val);
			return 0;
		}
		else if (count == 4)
		{
			Mango.LuaTable obj = (Mango.LuaTable)LuaScriptMgr.GetNetObjectSelf(L, 1, "Mango.LuaTable");
			string key = LuaScriptMgr.GetLuaString(L, 2);
            bool flag = LuaScriptMgr.GetBoolean(L, 3);
			object val = LuaScriptMgr.GetVarObject(L, 4);
			obj.Add(key, flag, val);
			return 0;
		}

		LuaDLL.luaL_error(L, "invalid arguments to method: Mango.LuaTable.Add");
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int Remove(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		Mango.LuaTable obj = (Mango.LuaTable)LuaScriptMgr.GetNetObjectSelf(L, 1, "Mango.LuaTable");
		string key = LuaScriptMgr.GetLuaString(L, 2);
		obj.Remove(key);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int Clear(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		Mango.LuaTable obj = (Mango.LuaTable)LuaScriptMgr.GetNetObjectSelf(L, 1, "Mango.LuaTable");
		obj.Clear();
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int IsKeyString(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		Mango.LuaTable obj = (Mango.LuaTable)LuaScriptMgr.GetNetObjectSelf(L, 1, "Mango.LuaTable");
		string str = LuaScriptMgr.GetLuaString(L, 2);
		bool o = obj.IsKeyString(str);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int IsLuaTable(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		Mango.LuaTable obj = (Mango.LuaTable)LuaScriptMgr.GetNetObjectSelf(L, 1, "Mango.LuaTable");
		string str = LuaScriptMgr.GetLuaString(L, 2);
		bool o = obj.IsLuaTable(str);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetLuaTable(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		Mango.LuaTable obj = (Mango.LuaTable)LuaScriptMgr.GetNetObjectSelf(L, 1, "Mango.LuaTable");
		string str = LuaScriptMgr.GetLuaString(L, 2);
		Mango.LuaTable o = obj.GetLuaTable(str);
		LuaScriptMgr.PushObject(L, o);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int TryGetValue(IntPtr L)
	{
		// Three arguments are required, but only slots 1 and 2 are read; the third slot is never
		// used.
		LuaScriptMgr.CheckArgsCount(L, 3);
		Mango.LuaTable obj = (Mango.LuaTable)LuaScriptMgr.GetNetObjectSelf(L, 1, "Mango.LuaTable");
		string key = LuaScriptMgr.GetLuaString(L, 2);
		object val = null;
		bool o = obj.TryGetValue(key, out val);
		LuaScriptMgr.Push(L, o);
		LuaScriptMgr.PushVarObject(L, val);
		// Two results go back: first the boolean from TryGetValue, then the value it produced, so
		// a Lua caller receives both the found flag and the value.
		return 2;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int ContainsKey(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		Mango.LuaTable obj = (Mango.LuaTable)LuaScriptMgr.GetNetObjectSelf(L, 1, "Mango.LuaTable");
		string str = LuaScriptMgr.GetLuaString(L, 2);
		bool flag = obj.ContainsKey(str);
		LuaScriptMgr.Push(L, flag);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int ContainsValue(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		Mango.LuaTable obj = (Mango.LuaTable)LuaScriptMgr.GetNetObjectSelf(L, 1, "Mango.LuaTable");
		object val = LuaScriptMgr.GetVarObject(L, 2);
		bool o = obj.ContainsValue(val);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetEnumerator(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		Mango.LuaTable obj = (Mango.LuaTable)LuaScriptMgr.GetNetObjectSelf(L, 1, "Mango.LuaTable");
		IEnumerator<KeyValuePair<string, object>> o = obj.GetEnumerator();
		// Push receives the IEnumerator object itself; none of the table's entries are copied into
		// Lua here.
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int ToString(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		Mango.LuaTable obj = (Mango.LuaTable)LuaScriptMgr.GetNetObjectSelf(L, 1, "Mango.LuaTable");
		string o = obj.ToString();
		LuaScriptMgr.Push(L, o);
		return 1;
	}
}
