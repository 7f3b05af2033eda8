/*
 * Lets Lua scripts read and write the four fields of an existing Mango.Net.RPC.ServerAttri object
 * and call its TryGetPosition. Register maps each field name to a getter and setter pair and
 * passes typeof(object) as the base type to RegisterLib. New always errors, so instances must be
 * created in C# and handed to Lua. Every accessor takes the target from stack slot 1, and when
 * that is null it raises an error whose text depends on whether slot 1 is a table. Getters push
 * one value, while setters read the new value from slot 3 and return none.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LuaInterface;

public class Mango_Net_RPC_ServerAttriWrap
{
	/// <summary>
	/// Cached once, so GetClassType always pushes the same Type object.
	/// </summary>
	static Type classType = typeof(Mango.Net.RPC.ServerAttri);

	public static void Register(IntPtr L)
	{
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("TryGetPosition", TryGetPosition),
			new LuaMethod("New", _CreateMango_Net_RPC_ServerAttri),
			new LuaMethod("GetClassType", GetClassType),
		};

		// Unlike the event-key wrapper, every field here has both a getter and a setter, so
		// scripts can assign them.
		LuaField[] fields = new LuaField[]
		{
			new LuaField("eid", get_eid, set_eid),
			new LuaField("etype", get_etype, set_etype),
			new LuaField("entity", get_entity, set_entity),
			new LuaField("props", get_props, set_props),
		};

		LuaScriptMgr.RegisterLib(L, "Mango.Net.RPC.ServerAttri", typeof(Mango.Net.RPC.ServerAttri), regs, fields, typeof(object));
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int _CreateMango_Net_RPC_ServerAttri(IntPtr L)
	{
		// The error stops the call, so scripts must receive ServerAttri objects that were created
		// in C#.
		LuaDLL.luaL_error(L, "Mango.Net.RPC.ServerAttri class does not have a constructor function");
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_eid(IntPtr L)
	{
		// The explicit cast lets a null through to the check below, but a non-null object of
		// another type makes the cast throw.
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Mango.Net.RPC.ServerAttri obj = (Mango.Net.RPC.ServerAttri)o;

		if (obj == null)
		{
			// A table in slot 1 gets the unknown-member message, and any other type, including
			// nil, gets the nil-value message.
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name eid");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index eid on a nil value");
			}
		}

		// obj is non-null here because luaL_error, as in the Lua C API, does not return to this
		// point.
		LuaScriptMgr.Push(L, obj.eid);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_etype(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Mango.Net.RPC.ServerAttri obj = (Mango.Net.RPC.ServerAttri)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name etype");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index etype on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.etype);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_entity(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Mango.Net.RPC.ServerAttri obj = (Mango.Net.RPC.ServerAttri)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name entity");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index entity on a nil value");
			}
		}

		// entity and props go through PushObject, whereas eid and etype use the Push overloads.
		LuaScriptMgr.PushObject(L, obj.entity);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_props(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Mango.Net.RPC.ServerAttri obj = (Mango.Net.RPC.ServerAttri)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name props");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index props on a nil value");
			}
		}

		LuaScriptMgr.PushObject(L, obj.props);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_eid(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Mango.Net.RPC.ServerAttri obj = (Mango.Net.RPC.ServerAttri)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name eid");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index eid on a nil value");
			}
		}

		// Slot 1 holds the object, slot 2 the key and slot 3 the assigned value. Casting the Lua
		// number to uint drops the fraction, so assigning 7.8 stores 7.
		obj.eid = (uint)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_etype(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Mango.Net.RPC.ServerAttri obj = (Mango.Net.RPC.ServerAttri)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name etype");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index etype on a nil value");
			}
		}

		// The value is truncated the same way into a ushort, so 12.5 stores 12.
		obj.etype = (ushort)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_entity(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Mango.Net.RPC.ServerAttri obj = (Mango.Net.RPC.ServerAttri)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name entity");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index entity on a nil value");
			}
		}

		// GetNetObject is told the expected type, and its result is cast to EntityDef before it is
		// stored.
		obj.entity = (Mango.Net.RPC.EntityDef)LuaScriptMgr.GetNetObject(L, 3, typeof(Mango.Net.RPC.EntityDef));
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_props(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Mango.Net.RPC.ServerAttri obj = (Mango.Net.RPC.ServerAttri)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name props");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index props on a nil value");
			}
		}

		// The whole list reference is replaced. Nothing is merged into the existing list.
		obj.props = (List<Mango.Net.RPC.EntityPropertyValue>)LuaScriptMgr.GetNetObject(L, 3, typeof(List<Mango.Net.RPC.EntityPropertyValue>));
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int TryGetPosition(IntPtr L)
	{
		// Two arguments are checked: the ServerAttri in slot 1 and a Vector3 in slot 2.
		LuaScriptMgr.CheckArgsCount(L, 2);
		Mango.Net.RPC.ServerAttri obj = (Mango.Net.RPC.ServerAttri)LuaScriptMgr.GetNetObjectSelf(L, 1, "Mango.Net.RPC.ServerAttri");
		Vector3 position = LuaScriptMgr.GetVector3(L, 2);
		// The vector from Lua is only the starting value. Because it is passed by ref, the method
		// may overwrite it.
		bool found = obj.TryGetPosition(ref position);
		LuaScriptMgr.Push(L, found);
		LuaScriptMgr.Push(L, position);
		// Returning 2 gives Lua the found flag and then the position, for example local ok, pos =
		// attri:TryGetPosition(v).
		return 2;
	}
}
