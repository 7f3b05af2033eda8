/*
 * Lets Lua scripts construct GameLogic.LuaGameDataItem objects, read and write their owner, id and
 * propertyValues fields, and call GetValue. Register builds the method and field tables that
 * LuaScriptMgr installs under one class name with System.Object as base. Every field getter and
 * setter first resolves the userdata in stack slot 1. If that lookup yields null, they raise a Lua
 * error before touching the instance.
 */
using System;
using LuaInterface;

public class GameLogic_LuaGameDataItemWrap
{
	public GameLogic_LuaGameDataItemWrap()
	{
	}
	private static Type classType = typeof(GameLogic.LuaGameDataItem);

	public static void Register(IntPtr L)
	{
		LuaMethod[] _func = new LuaMethod[]
		{
			new LuaMethod("GetValue", GetValue),
			new LuaMethod("New", _CreateGameLogic_LuaGameDataItem),
			new LuaMethod("GetClassType", GetClassType),
		};

		// Each field pairs a getter, called on read with (object, key), and a setter, called on
		// assignment with (object, key, value).
		LuaField[] _fields = new LuaField[]
		{
			new LuaField("owner", get_owner, set_owner),
			new LuaField("id", get_id, set_id),
			new LuaField("propertyValues", get_propertyValues, set_propertyValues),
		};

		// Unlike the static bridge wrapper, this overload also passes the wrapped type, the field
		// table and a base type, so instances pushed with PushObject can be indexed from Lua.
		LuaScriptMgr.RegisterLib(L, "GameLogic.LuaGameDataItem", typeof(GameLogic.LuaGameDataItem), _func, _fields, typeof(System.Object));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int _CreateGameLogic_LuaGameDataItem(IntPtr L)
	{
		int count = LuaDLL.lua_gettop(L);

		// New accepts exactly two arguments, an owner LuaGameData and an id-to-properties pair;
		// any other count, including zero, raises an error.
		if (count == 2)
		{
			GameLogic.LuaGameData owner = (GameLogic.LuaGameData)LuaScriptMgr.GetNetObject(L, 1, typeof(GameLogic.LuaGameData));
			System.Collections.Generic.KeyValuePair<int, System.Collections.Generic.Dictionary<string, string>> luaObject = (System.Collections.Generic.KeyValuePair<int, System.Collections.Generic.Dictionary<string, string>>)LuaScriptMgr.GetNetObject(L, 2, typeof(System.Collections.Generic.KeyValuePair<int, System.Collections.Generic.Dictionary<string, string>>));
			GameLogic.LuaGameDataItem obj = new GameLogic.LuaGameDataItem(owner, luaObject);
			LuaScriptMgr.PushObject(L, obj);
			return 1;
		}

		LuaDLL.luaL_error(L, "invalid arguments to method: GameLogic.LuaGameDataItem.New");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_owner(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.LuaGameDataItem obj = (GameLogic.LuaGameDataItem)o;

		// When slot 1 is not a LuaGameDataItem, the message tells apart a plain Lua table, which
		// simply lacks this member, from nil or another value; luaL_error does not return, so the
		// dereference below runs only for a real instance.
		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name owner");
			else
				LuaDLL.luaL_error(L, "attempt to index owner on a nil value");
		}

		// PushObject is used because owner is a reference type that Lua should receive as
		// userdata; id, an int, goes through Push instead.
		LuaScriptMgr.PushObject(L, obj.owner);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_id(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.LuaGameDataItem obj = (GameLogic.LuaGameDataItem)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name id");
			else
				LuaDLL.luaL_error(L, "attempt to index id on a nil value");
		}

		LuaScriptMgr.Push(L, obj.id);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_propertyValues(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.LuaGameDataItem obj = (GameLogic.LuaGameDataItem)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name propertyValues");
			else
				LuaDLL.luaL_error(L, "attempt to index propertyValues on a nil value");
		}

		LuaScriptMgr.PushObject(L, obj.propertyValues);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_owner(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.LuaGameDataItem obj = (GameLogic.LuaGameDataItem)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name owner");
			else
				LuaDLL.luaL_error(L, "attempt to index owner on a nil value");
		}

		// Setters take the assigned value from stack slot 3, because assignment passes (object,
		// key, value); the owner value is fetched as a LuaGameData.
		obj.owner = (GameLogic.LuaGameData)LuaScriptMgr.GetNetObject(L, 3, typeof(GameLogic.LuaGameData));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_id(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.LuaGameDataItem obj = (GameLogic.LuaGameDataItem)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name id");
			else
				LuaDLL.luaL_error(L, "attempt to index id on a nil value");
		}

		// The Lua number is cast to int, so a fractional value such as 2.9 is truncated to 2.
		obj.id = (int)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_propertyValues(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.LuaGameDataItem obj = (GameLogic.LuaGameDataItem)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name propertyValues");
			else
				LuaDLL.luaL_error(L, "attempt to index propertyValues on a nil value");
		}

		obj.propertyValues = (System.Collections.Generic.Dictionary<string, object>)LuaScriptMgr.GetNetObject(L, 3, typeof(System.Collections.Generic.Dictionary<string, object>));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetValue(IntPtr L)
	{
		// Two arguments are required because a colon call item:GetValue(name) passes the instance
		// in slot 1 and the attribute name in slot 2.
		LuaScriptMgr.CheckArgsCount(L, 2);
		GameLogic.LuaGameDataItem obj = (GameLogic.LuaGameDataItem)LuaScriptMgr.GetNetObjectSelf(L, 1, "GameLogic.LuaGameDataItem");
		string attrName = LuaScriptMgr.GetLuaString(L, 2);
		object o = obj.GetValue(attrName);
		// The result's type is only known at run time, so PushVarObject is used to push it in
		// whatever form suits that type.
		LuaScriptMgr.PushVarObject(L, o);
		return 1;
	}
}
