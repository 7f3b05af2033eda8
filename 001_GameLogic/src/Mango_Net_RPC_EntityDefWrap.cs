/*
 * Exposes EntityDef to Lua scripts through LuaScriptMgr. Register gathers the Lua-visible methods
 * and twelve read-write fields into arrays and registers them under the dotted name
 * "Mango.Net.RPC.EntityDef", so Lua code can reach these callbacks only after Register has run on
 * that state. Every callback receives the Lua state and reads its arguments from the stack, with
 * the instance at index 1. Getters push one value and return 1, setters read the new value from
 * index 3 and return 0, and the TryGet* wrappers choose a native overload from the count and types
 * of the arguments.
 */
using System;
using LuaInterface;

public class Mango_Net_RPC_EntityDefWrap
{
	/// <summary>
	/// Cached Type object that GetClassType pushes, so every call hands Lua the same Type instance.
	/// </summary>
	private static System.Type classType = typeof(Mango.Net.RPC.EntityDef);

	/// <summary>
	/// Must be called with the state before any script indexes this type; the arrays built here are
	/// only handed to RegisterLib, not kept.
	/// </summary>
	public static void Register(System.IntPtr L)
	{
		// Each entry maps a Lua-side name to a callback whose return value is the number of
		// results it left on the stack; "New" reaches the constructor wrapper and "__tostring"
		// lets Lua's tostring use Lua_ToString.
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("TryGetBaseMethod", TryGetBaseMethod),
			new LuaMethod("TryGetClientMethod", TryGetClientMethod),
			new LuaMethod("TryGetCellMethod", TryGetCellMethod),
			new LuaMethod("ToString", ToString),
			new LuaMethod("New", _CreateMango_Net_RPC_EntityDef),
			new LuaMethod("GetClassType", GetClassType),
			new LuaMethod("__tostring", Lua_ToString),
		};

		// Each field pairs a getter with a setter, so all twelve members can be both read and
		// assigned from Lua.
		LuaField[] fields = new LuaField[]
		{
			new LuaField("ID", get_ID, set_ID),
			new LuaField("Name", get_Name, set_Name),
			new LuaField("ParentName", get_ParentName, set_ParentName),
			new LuaField("Parent", get_Parent, set_Parent),
			new LuaField("Properties", get_Properties, set_Properties),
			new LuaField("AOIProperties", get_AOIProperties, set_AOIProperties),
			new LuaField("ClientMethodsByName", get_ClientMethodsByName, set_ClientMethodsByName),
			new LuaField("BaseMethodsByName", get_BaseMethodsByName, set_BaseMethodsByName),
			new LuaField("CellMethodsByName", get_CellMethodsByName, set_CellMethodsByName),
			new LuaField("ClientMethodsByID", get_ClientMethodsByID, set_ClientMethodsByID),
			new LuaField("BaseMethodsByID", get_BaseMethodsByID, set_BaseMethodsByID),
			new LuaField("CellMethodsByID", get_CellMethodsByID, set_CellMethodsByID),
		};

		// The instance table comes from regs and fields, and typeof(object) is given as the base
		// type.
		LuaScriptMgr.RegisterLib(L, "Mango.Net.RPC.EntityDef", typeof(Mango.Net.RPC.EntityDef), regs, fields, typeof(object));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int _CreateMango_Net_RPC_EntityDef(IntPtr L)
	{
		// lua_gettop returns the number of arguments on the stack; only a call with none builds an
		// object, so EntityDef.New() gives count 0 and one instance, while EntityDef.New(1) gives
		// count 1 and falls through to the error.
		int count = LuaDLL.lua_gettop(L);

		if (count == 0)
		{
			Mango.Net.RPC.EntityDef obj = new Mango.Net.RPC.EntityDef();
			// PushObject wraps the new instance as userdata so later field and method calls find
			// it at index 1.
			LuaScriptMgr.PushObject(L, obj);
			return 1;
		}

		// luaL_error raises a Lua error naming the method; the return statement after it is only
		// there so the method compiles.
		LuaDLL.luaL_error(L, "invalid arguments to method: Mango.Net.RPC.EntityDef.New");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetClassType(IntPtr L)
	{
		// Pushes the cached classType, giving Lua a System.Type rather than an instance.
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_ID(IntPtr L)
	{
		// Field access calls the getter with the object at index 1; the explicit cast lets null
		// through, and any non-null object of another type throws InvalidCastException.
		object obj = LuaScriptMgr.GetLuaObject(L, 1);
		Mango.Net.RPC.EntityDef o = (Mango.Net.RPC.EntityDef)obj;

		// A null target means either a plain Lua table without this member or a nil value, and the
		// message is chosen by the Lua type at index 1.
		if (o == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name ID");
			else
				LuaDLL.luaL_error(L, "attempt to index ID on a nil value");
		}

		// Reached when index 1 held an EntityDef; the UInt16 ID goes to Lua as a number through
		// Push.
		LuaScriptMgr.Push(L, o.ID);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_Name(IntPtr L)
	{
		object obj = LuaScriptMgr.GetLuaObject(L, 1);
		Mango.Net.RPC.EntityDef o = (Mango.Net.RPC.EntityDef)obj;

		if (o == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name Name");
			else
				LuaDLL.luaL_error(L, "attempt to index Name on a nil value");
		}

		// Name is a string, so it is pushed as a Lua string with Push and not wrapped by
		// PushObject.
		LuaScriptMgr.Push(L, o.Name);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_ParentName(IntPtr L)
	{
		object obj = LuaScriptMgr.GetLuaObject(L, 1);
		Mango.Net.RPC.EntityDef o = (Mango.Net.RPC.EntityDef)obj;

		if (o == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name ParentName");
			else
				LuaDLL.luaL_error(L, "attempt to index ParentName on a nil value");
		}

		// ParentName goes out as a string, unlike Parent below, which pushes the linked object
		// itself.
		LuaScriptMgr.Push(L, o.ParentName);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_Parent(IntPtr L)
	{
		object obj = LuaScriptMgr.GetLuaObject(L, 1);
		Mango.Net.RPC.EntityDef o = (Mango.Net.RPC.EntityDef)obj;

		if (o == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name Parent");
			else
				LuaDLL.luaL_error(L, "attempt to index Parent on a nil value");
		}

		// Parent is another EntityDef pushed with PushObject, so Lua can read its fields through
		// these same getters.
		LuaScriptMgr.PushObject(L, o.Parent);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_Properties(IntPtr L)
	{
		object obj = LuaScriptMgr.GetLuaObject(L, 1);
		Mango.Net.RPC.EntityDef o = (Mango.Net.RPC.EntityDef)obj;

		if (o == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name Properties");
			else
				LuaDLL.luaL_error(L, "attempt to index Properties on a nil value");
		}

		// Properties is a dictionary from UInt16 keys to EntityDefProperty, as the matching
		// setter's cast shows; it is pushed as one object, not copied into a Lua table.
		LuaScriptMgr.PushObject(L, o.Properties);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_AOIProperties(IntPtr L)
	{
		object obj = LuaScriptMgr.GetLuaObject(L, 1);
		Mango.Net.RPC.EntityDef o = (Mango.Net.RPC.EntityDef)obj;

		if (o == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name AOIProperties");
			else
				LuaDLL.luaL_error(L, "attempt to index AOIProperties on a nil value");
		}

		// AOIProperties has the same dictionary type as Properties and is pushed the same way.
		LuaScriptMgr.PushObject(L, o.AOIProperties);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_ClientMethodsByName(IntPtr L)
	{
		object obj = LuaScriptMgr.GetLuaObject(L, 1);
		Mango.Net.RPC.EntityDef o = (Mango.Net.RPC.EntityDef)obj;

		if (o == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name ClientMethodsByName");
			else
				LuaDLL.luaL_error(L, "attempt to index ClientMethodsByName on a nil value");
		}

		// The by-name method tables map string names to EntityDefMethod, and are pushed as .NET
		// objects.
		LuaScriptMgr.PushObject(L, o.ClientMethodsByName);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_BaseMethodsByName(IntPtr L)
	{
		object obj = LuaScriptMgr.GetLuaObject(L, 1);
		Mango.Net.RPC.EntityDef o = (Mango.Net.RPC.EntityDef)obj;

		if (o == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name BaseMethodsByName");
			else
				LuaDLL.luaL_error(L, "attempt to index BaseMethodsByName on a nil value");
		}

		// Same shape as ClientMethodsByName, for the base-side table.
		LuaScriptMgr.PushObject(L, o.BaseMethodsByName);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_CellMethodsByName(IntPtr L)
	{
		object obj = LuaScriptMgr.GetLuaObject(L, 1);
		Mango.Net.RPC.EntityDef o = (Mango.Net.RPC.EntityDef)obj;

		if (o == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name CellMethodsByName");
			else
				LuaDLL.luaL_error(L, "attempt to index CellMethodsByName on a nil value");
		}

		// Same shape as ClientMethodsByName, for the cell-side table.
		LuaScriptMgr.PushObject(L, o.CellMethodsByName);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_ClientMethodsByID(IntPtr L)
	{
		object obj = LuaScriptMgr.GetLuaObject(L, 1);
		Mango.Net.RPC.EntityDef o = (Mango.Net.RPC.EntityDef)obj;

		if (o == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name ClientMethodsByID");
			else
				LuaDLL.luaL_error(L, "attempt to index ClientMethodsByID on a nil value");
		}

		// The by-ID tables map UInt16 IDs to EntityDefMethod and are the counterparts of the
		// by-name tables.
		LuaScriptMgr.PushObject(L, o.ClientMethodsByID);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_BaseMethodsByID(IntPtr L)
	{
		object obj = LuaScriptMgr.GetLuaObject(L, 1);
		Mango.Net.RPC.EntityDef o = (Mango.Net.RPC.EntityDef)obj;

		if (o == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name BaseMethodsByID");
			else
				LuaDLL.luaL_error(L, "attempt to index BaseMethodsByID on a nil value");
		}

		// Same shape as ClientMethodsByID, for the base-side table.
		LuaScriptMgr.PushObject(L, o.BaseMethodsByID);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_CellMethodsByID(IntPtr L)
	{
		object obj = LuaScriptMgr.GetLuaObject(L, 1);
		Mango.Net.RPC.EntityDef o = (Mango.Net.RPC.EntityDef)obj;

		if (o == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name CellMethodsByID");
			else
				LuaDLL.luaL_error(L, "attempt to index CellMethodsByID on a nil value");
		}

		// Same shape as ClientMethodsByID, for the cell-side table.
		LuaScriptMgr.PushObject(L, o.CellMethodsByID);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_ID(IntPtr L)
	{
		// Assignment calls the setter with the object at index 1, the field name at 2 and the new
		// value at 3, so the value is read from index 3.
		object obj = LuaScriptMgr.GetLuaObject(L, 1);
		Mango.Net.RPC.EntityDef o = (Mango.Net.RPC.EntityDef)obj;

		if (o == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name ID");
			else
				LuaDLL.luaL_error(L, "attempt to index ID on a nil value");
		}

		// GetNumber yields a double, and the cast to UInt16 drops any fractional part, so
		// assigning 7.9 stores 7.
		o.ID = (System.UInt16)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_Name(IntPtr L)
	{
		object obj = LuaScriptMgr.GetLuaObject(L, 1);
		Mango.Net.RPC.EntityDef o = (Mango.Net.RPC.EntityDef)obj;

		if (o == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name Name");
			else
				LuaDLL.luaL_error(L, "attempt to index Name on a nil value");
		}

		// GetString reads the new name from index 3 and overwrites Name.
		o.Name = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_ParentName(IntPtr L)
	{
		object obj = LuaScriptMgr.GetLuaObject(L, 1);
		Mango.Net.RPC.EntityDef o = (Mango.Net.RPC.EntityDef)obj;

		if (o == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name ParentName");
			else
				LuaDLL.luaL_error(L, "attempt to index ParentName on a nil value");
		}

		// Only the name string changes here; Parent is a separate field and is not updated by this
		// setter.
		o.ParentName = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_Parent(IntPtr L)
	{
		object obj = LuaScriptMgr.GetLuaObject(L, 1);
		Mango.Net.RPC.EntityDef o = (Mango.Net.RPC.EntityDef)obj;

		if (o == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name Parent");
			else
				LuaDLL.luaL_error(L, "attempt to index Parent on a nil value");
		}

		// GetNetObject takes the value at index 3 with the EntityDef type check and stores it as
		// the new Parent.
		o.Parent = (Mango.Net.RPC.EntityDef)LuaScriptMgr.GetNetObject(L, 3, typeof(Mango.Net.RPC.EntityDef));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_Properties(IntPtr L)
	{
		object obj = LuaScriptMgr.GetLuaObject(L, 1);
		Mango.Net.RPC.EntityDef o = (Mango.Net.RPC.EntityDef)obj;

		if (o == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name Properties");
			else
				LuaDLL.luaL_error(L, "attempt to index Properties on a nil value");
		}

		// The whole dictionary reference is replaced, not merged; whatever Lua passes at index 3
		// becomes the new Properties object.
		o.Properties = (System.Collections.Generic.Dictionary<System.UInt16, Mango.Net.RPC.EntityDefProperty>)LuaScriptMgr.GetNetObject(L, 3, typeof(System.Collections.Generic.Dictionary<System.UInt16, Mango.Net.RPC.EntityDefProperty>));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_AOIProperties(IntPtr L)
	{
		object obj = LuaScriptMgr.GetLuaObject(L, 1);
		Mango.Net.RPC.EntityDef o = (Mango.Net.RPC.EntityDef)obj;

		if (o == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name AOIProperties");
			else
				LuaDLL.luaL_error(L, "attempt to index AOIProperties on a nil value");
		}

		// Replaces AOIProperties in the same way, with the same dictionary type as Properties.
		o.AOIProperties = (System.Collections.Generic.Dictionary<System.UInt16, Mango.Net.RPC.EntityDefProperty>)LuaScriptMgr.GetNetObject(L, 3, typeof(System.Collections.Generic.Dictionary<System.UInt16, Mango.Net.RPC.EntityDefProperty>));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_ClientMethodsByName(IntPtr L)
	{
		object obj = LuaScriptMgr.GetLuaObject(L, 1);
		Mango.Net.RPC.EntityDef o = (Mango.Net.RPC.EntityDef)obj;

		if (o == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name ClientMethodsByName");
			else
				LuaDLL.luaL_error(L, "attempt to index ClientMethodsByName on a nil value");
		}

		// Replaces the whole string-keyed client table with the dictionary at index 3.
		o.ClientMethodsByName = (System.Collections.Generic.Dictionary<System.String, Mango.Net.RPC.EntityDefMethod>)LuaScriptMgr.GetNetObject(L, 3, typeof(System.Collections.Generic.Dictionary<System.String, Mango.Net.RPC.EntityDefMethod>));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_BaseMethodsByName(IntPtr L)
	{
		object obj = LuaScriptMgr.GetLuaObject(L, 1);
		Mango.Net.RPC.EntityDef o = (Mango.Net.RPC.EntityDef)obj;

		if (o == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name BaseMethodsByName");
			else
				LuaDLL.luaL_error(L, "attempt to index BaseMethodsByName on a nil value");
		}

		// Same replacement for the string-keyed base table.
		o.BaseMethodsByName = (System.Collections.Generic.Dictionary<System.String, Mango.Net.RPC.EntityDefMethod>)LuaScriptMgr.GetNetObject(L, 3, typeof(System.Collections.Generic.Dictionary<System.String, Mango.Net.RPC.EntityDefMethod>));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_CellMethodsByName(IntPtr L)
	{
		object obj = LuaScriptMgr.GetLuaObject(L, 1);
		Mango.Net.RPC.EntityDef o = (Mango.Net.RPC.EntityDef)obj;

		if (o == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name CellMethodsByName");
			else
				LuaDLL.luaL_error(L, "attempt to index CellMethodsByName on a nil value");
		}

		// Same replacement for the string-keyed cell table.
		o.CellMethodsByName = (System.Collections.Generic.Dictionary<System.String, Mango.Net.RPC.EntityDefMethod>)LuaScriptMgr.GetNetObject(L, 3, typeof(System.Collections.Generic.Dictionary<System.String, Mango.Net.RPC.EntityDefMethod>));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_ClientMethodsByID(IntPtr L)
	{
		object obj = LuaScriptMgr.GetLuaObject(L, 1);
		Mango.Net.RPC.EntityDef o = (Mango.Net.RPC.EntityDef)obj;

		if (o == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name ClientMethodsByID");
			else
				LuaDLL.luaL_error(L, "attempt to index ClientMethodsByID on a nil value");
		}

		// Replaces the UInt16-keyed client table; the matching by-name table is a separate field
		// and is left unchanged.
		o.ClientMethodsByID = (System.Collections.Generic.Dictionary<System.UInt16, Mango.Net.RPC.EntityDefMethod>)LuaScriptMgr.GetNetObject(L, 3, typeof(System.Collections.Generic.Dictionary<System.UInt16, Mango.Net.RPC.EntityDefMethod>));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_BaseMethodsByID(IntPtr L)
	{
		object obj = LuaScriptMgr.GetLuaObject(L, 1);
		Mango.Net.RPC.EntityDef o = (Mango.Net.RPC.EntityDef)obj;

		if (o == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name BaseMethodsByID");
			else
				LuaDLL.luaL_error(L, "attempt to index BaseMethodsByID on a nil value");
		}

		// Same replacement for the UInt16-keyed base table.
		o.BaseMethodsByID = (System.Collections.Generic.Dictionary<System.UInt16, Mango.Net.RPC.EntityDefMethod>)LuaScriptMgr.GetNetObject(L, 3, typeof(System.Collections.Generic.Dictionary<System.UInt16, Mango.Net.RPC.EntityDefMethod>));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_CellMethodsByID(IntPtr L)
	{
		object obj = LuaScriptMgr.GetLuaObject(L, 1);
		Mango.Net.RPC.EntityDef o = (Mango.Net.RPC.EntityDef)obj;

		if (o == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name CellMethodsByID");
			else
				LuaDLL.luaL_error(L, "attempt to index CellMethodsByID on a nil value");
		}

		// Same replacement for the UInt16-keyed cell table.
		o.CellMethodsByID = (System.Collections.Generic.Dictionary<System.UInt16, Mango.Net.RPC.EntityDefMethod>)LuaScriptMgr.GetNetObject(L, 3, typeof(System.Collections.Generic.Dictionary<System.UInt16, Mango.Net.RPC.EntityDefMethod>));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Lua_ToString(IntPtr L)
	{
		// Backs the "__tostring" entry; a null result, such as for a value that is not a wrapped
		// object, gives the fixed "Table: Mango.Net.RPC.EntityDef" text.
		object obj = LuaScriptMgr.GetLuaObject(L, 1);

		if (obj != null)
			LuaScriptMgr.Push(L, obj.ToString());
		else
			LuaScriptMgr.Push(L, "Table: Mango.Net.RPC.EntityDef");

		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int TryGetBaseMethod(IntPtr L)
	{
		// Four overload shapes are accepted: (self, id), (self, name), (self, id, def) and (self,
		// id or name plus def); any other count or type ends in the error branch.
		int count = LuaDLL.lua_gettop(L);

		// CheckTypes starts at index 1, so self must be an EntityDef and index 2 a UInt16; this ID
		// form is tried before the string form.
		if (count == 2 && LuaScriptMgr.CheckTypes(L, 1, typeof(Mango.Net.RPC.EntityDef), typeof(System.UInt16)))
		{
			Mango.Net.RPC.EntityDef obj = (Mango.Net.RPC.EntityDef)LuaScriptMgr.GetNetObjectSelf(L, 1, "Mango.Net.RPC.EntityDef");
			// lua_tonumber gives a double, which the cast truncates to UInt16, so 3.0 looks up ID
			// 3.
			System.UInt16 arg0 = (System.UInt16)LuaDLL.lua_tonumber(L, 2);
			Mango.Net.RPC.EntityDefMethod o = obj.TryGetBaseMethod(arg0);
			// The result is pushed as an object whether or not a method was found.
			LuaScriptMgr.PushObject(L, o);
			return 1;
		}
		else if (count == 2 && LuaScriptMgr.CheckTypes(L, 1, typeof(Mango.Net.RPC.EntityDef), typeof(string)))
		{
			Mango.Net.RPC.EntityDef obj = (Mango.Net.RPC.EntityDef)LuaScriptMgr.GetNetObjectSelf(L, 1, "Mango.Net.RPC.EntityDef");
			// The name form reads index 2 as a string and calls the string overload.
			string arg0 = LuaScriptMgr.GetString(L, 2);
			Mango.Net.RPC.EntityDefMethod o = obj.TryGetBaseMethod(arg0);
			LuaScriptMgr.PushObject(L, o);
			return 1;
		}
		else if (count == 3 && LuaScriptMgr.CheckTypes(L, 1, typeof(Mango.Net.RPC.EntityDef), typeof(System.UInt16), typeof(Mango.Net.RPC.EntityDef)))
		{
			Mango.Net.RPC.EntityDef obj = (Mango.Net.RPC.EntityDef)LuaScriptMgr.GetNetObjectSelf(L, 1, "Mango.Net.RPC.EntityDef");
			System.UInt16 arg0 = (System.UInt16)LuaDLL.lua_tonumber(L, 2);
			// The third argument has already passed the EntityDef check and is passed through as
			// the second native argument.
			Mango.Net.RPC.EntityDef arg1 = (Mango.Net.RPC.EntityDef)LuaScriptMgr.GetLuaObject(L, 3);
			Mango.Net.RPC.EntityDefMethod o = obj.TryGetBaseMethod(arg0, arg1);
			LuaScriptMgr.PushObject(L, o);
			return 1;
		}
		else if (count == 3 && LuaScriptMgr.CheckTypes(L, 1, typeof(Mango.Net.RPC.EntityDef), typeof(string), typeof(Mango.Net.RPC.EntityDef)))
		{
			Mango.Net.RPC.EntityDef obj = (Mango.Net.RPC.EntityDef)LuaScriptMgr.GetNetObjectSelf(L, 1, "Mango.Net.RPC.EntityDef");
			string arg0 = LuaScriptMgr.GetString(L, 2);
			// Same three-argument call using the string key.
			Mango.Net.RPC.EntityDef arg1 = (Mango.Net.RPC.EntityDef)LuaScriptMgr.GetLuaObject(L, 3);
			Mango.Net.RPC.EntityDefMethod o = obj.TryGetBaseMethod(arg0, arg1);
			LuaScriptMgr.PushObject(L, o);
			return 1;
		}
		else
		{
			// Reached when no shape matched, for example a call with one argument or with a table
			// at index 2.
			LuaDLL.luaL_error(L, "invalid arguments to method: Mango.Net.RPC.EntityDef.TryGetBaseMethod");
			return 0;
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int TryGetClientMethod(IntPtr L)
	{
		// Same dispatch as TryGetBaseMethod, calling the TryGetClientMethod overloads instead.
		int count = LuaDLL.lua_gettop(L);

		if (count == 2 && LuaScriptMgr.CheckTypes(L, 1, typeof(Mango.Net.RPC.EntityDef), typeof(System.UInt16)))
		{
			Mango.Net.RPC.EntityDef obj = (Mango.Net.RPC.EntityDef)LuaScriptMgr.GetNetObjectSelf(L, 1, "Mango.Net.RPC.EntityDef");
			// The numeric key is truncated to UInt16 as in the base wrapper.
			System.UInt16 arg0 = (System.UInt16)LuaDLL.lua_tonumber(L, 2);
			Mango.Net.RPC.EntityDefMethod o = obj.TryGetClientMethod(arg0);
			LuaScriptMgr.PushObject(L, o);
			return 1;
		}
		else if (count == 2 && LuaScriptMgr.CheckTypes(L, 1, typeof(Mango.Net.RPC.EntityDef), typeof(string)))
		{
			Mango.Net.RPC.EntityDef obj = (Mango.Net.RPC.EntityDef)LuaScriptMgr.GetNetObjectSelf(L, 1, "Mango.Net.RPC.EntityDef");
			string arg0 = LuaScriptMgr.GetString(L, 2);
			Mango.Net.RPC.EntityDefMethod o = obj.TryGetClientMethod(arg0);
			LuaScriptMgr.PushObject(L, o);
			return 1;
		}
		else if (count == 3 && LuaScriptMgr.CheckTypes(L, 1, typeof(Mango.Net.RPC.EntityDef), typeof(System.UInt16), typeof(Mango.Net.RPC.EntityDef)))
		{
			Mango.Net.RPC.EntityDef obj = (Mango.Net.RPC.EntityDef)LuaScriptMgr.GetNetObjectSelf(L, 1, "Mango.Net.RPC.EntityDef");
			System.UInt16 arg0 = (System.UInt16)LuaDLL.lua_tonumber(L, 2);
			// Index 3 is read with GetLuaObject after CheckTypes confirmed its type.
			Mango.Net.RPC.EntityDef arg1 = (Mango.Net.RPC.EntityDef)LuaScriptMgr.GetLuaObject(L, 3);
			Mango.Net.RPC.EntityDefMethod o = obj.TryGetClientMethod(arg0, arg1);
			LuaScriptMgr.PushObject(L, o);
			return 1;
		}
		else if (count == 3 && LuaScriptMgr.CheckTypes(L, 1, typeof(Mango.Net.RPC.EntityDef), typeof(string), typeof(Mango.Net.RPC.EntityDef)))
		{
			Mango.Net.RPC.EntityDef obj = (Mango.Net.RPC.EntityDef)LuaScriptMgr.GetNetObjectSelf(L, 1, "Mango.Net.RPC.EntityDef");
			string arg0 = LuaScriptMgr.GetString(L, 2);
			Mango.Net.RPC.EntityDef arg1 = (Mango.Net.RPC.EntityDef)LuaScriptMgr.GetLuaObject(L, 3);
			Mango.Net.RPC.EntityDefMethod o = obj.TryGetClientMethod(arg0, arg1);
			LuaScriptMgr.PushObject(L, o);
			return 1;
		}
		else
		{
			// Raises the same kind of error as the other wrappers, naming this method.
			LuaDLL.luaL_error(L, "invalid arguments to method: Mango.Net.RPC.EntityDef.TryGetClientMethod");
			return 0;
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int TryGetCellMethod(IntPtr L)
	{
		// Same dispatch as TryGetBaseMethod, calling the TryGetCellMethod overloads instead.
		int count = LuaDLL.lua_gettop(L);

		if (count == 2 && LuaScriptMgr.CheckTypes(L, 1, typeof(Mango.Net.RPC.EntityDef), typeof(System.UInt16)))
		{
			Mango.Net.RPC.EntityDef obj = (Mango.Net.RPC.EntityDef)LuaScriptMgr.GetNetObjectSelf(L, 1, "Mango.Net.RPC.EntityDef");
			// The numeric key is truncated to UInt16 before the ID lookup.
			System.UInt16 arg0 = (System.UInt16)LuaDLL.lua_tonumber(L, 2);
			Mango.Net.RPC.EntityDefMethod o = obj.TryGetCellMethod(arg0);
			LuaScriptMgr.PushObject(L, o);
			return 1;
		}
		else if (count == 2 && LuaScriptMgr.CheckTypes(L, 1, typeof(Mango.Net.RPC.EntityDef), typeof(string)))
		{
			Mango.Net.RPC.EntityDef obj = (Mango.Net.RPC.EntityDef)LuaScriptMgr.GetNetObjectSelf(L, 1, "Mango.Net.RPC.EntityDef");
			string arg0 = LuaScriptMgr.GetString(L, 2);
			Mango.Net.RPC.EntityDefMethod o = obj.TryGetCellMethod(arg0);
			LuaScriptMgr.PushObject(L, o);
			return 1;
		}
		else if (count == 3 && LuaScriptMgr.CheckTypes(L, 1, typeof(Mango.Net.RPC.EntityDef), typeof(System.UInt16), typeof(Mango.Net.RPC.EntityDef)))
		{
			Mango.Net.RPC.EntityDef obj = (Mango.Net.RPC.EntityDef)LuaScriptMgr.GetNetObjectSelf(L, 1, "Mango.Net.RPC.EntityDef");
			System.UInt16 arg0 = (System.UInt16)LuaDLL.lua_tonumber(L, 2);
			Mango.Net.RPC.EntityDef arg1 = (Mango.Net.RPC.EntityDef)LuaScriptMgr.GetLuaObject(L, 3);
			Mango.Net.RPC.EntityDefMethod o = obj.TryGetCellMethod(arg0, arg1);
			LuaScriptMgr.PushObject(L, o);
			return 1;
		}
		else if (count == 3 && LuaScriptMgr.CheckTypes(L, 1, typeof(Mango.Net.RPC.EntityDef), typeof(string), typeof(Mango.Net.RPC.EntityDef)))
		{
			Mango.Net.RPC.EntityDef obj = (Mango.Net.RPC.EntityDef)LuaScriptMgr.GetNetObjectSelf(L, 1, "Mango.Net.RPC.EntityDef");
			string arg0 = LuaScriptMgr.GetString(L, 2);
			// The extra EntityDef argument is forwarded unchanged as the second native argument.
			Mango.Net.RPC.EntityDef arg1 = (Mango.Net.RPC.EntityDef)LuaScriptMgr.GetLuaObject(L, 3);
			Mango.Net.RPC.EntityDefMethod o = obj.TryGetCellMethod(arg0, arg1);
			LuaScriptMgr.PushObject(L, o);
			return 1;
		}
		else
		{
			LuaDLL.luaL_error(L, "invalid arguments to method: Mango.Net.RPC.EntityDef.TryGetCellMethod");
			return 0;
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int ToString(IntPtr L)
	{
		// Requires exactly one argument, the instance, as in obj:ToString().
		LuaScriptMgr.CheckArgsCount(L, 1);
		// GetNetObjectSelf fetches self from index 1, using the type name for its error text.
		Mango.Net.RPC.EntityDef obj = (Mango.Net.RPC.EntityDef)LuaScriptMgr.GetNetObjectSelf(L, 1, "Mango.Net.RPC.EntityDef");
		string o = obj.ToString();
		LuaScriptMgr.Push(L, o);
		return 1;
	}
}
