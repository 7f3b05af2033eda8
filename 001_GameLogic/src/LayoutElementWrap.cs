/*
 * Exposes UnityEngine.UI.LayoutElement to Lua under its full name, with UIBehaviour passed as the
 * base type. Scripts cannot create one, because New always raises an error, so instances come from
 * existing components. Seven layout properties get getter and setter callbacks, layoutPriority
 * gets only a getter, and two methods forward the layout input calculations. Getters read the
 * component from stack slot 1 and push one value. Setters read the component from slot 1 and the
 * new value from slot 3, push nothing and return 0. __eq compares two Lua values as Unity objects.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using LuaInterface;

public class LayoutElementWrap
{
	/// <summary>
	/// Cached Type object returned by GetClassType.
	/// </summary>
	static Type classType = typeof(LayoutElement);

	public static void Register(IntPtr L)
	{
		// __eq is installed so that Lua's == on two wrapped components goes through Lua_Eq.
		LuaMethod[] regs1 = new LuaMethod[]
		{
			new LuaMethod("CalculateLayoutInputHorizontal", CalculateLayoutInputHorizontal),
			new LuaMethod("CalculateLayoutInputVertical", CalculateLayoutInputVertical),
			new LuaMethod("New", _CreateLayoutElement),
			new LuaMethod("GetClassType", GetClassType),
			new LuaMethod("__eq", Lua_Eq),
		};

		// Each entry pairs a field name with a getter and a setter. layoutPriority has a null
		// setter, which makes it read-only from Lua.
		LuaField[] regs2 = new LuaField[]
		{
			new LuaField("ignoreLayout", get_ignoreLayout, set_ignoreLayout),
			new LuaField("minWidth", get_minWidth, set_minWidth),
			new LuaField("minHeight", get_minHeight, set_minHeight),
			new LuaField("preferredWidth", get_preferredWidth, set_preferredWidth),
			new LuaField("preferredHeight", get_preferredHeight, set_preferredHeight),
			new LuaField("flexibleWidth", get_flexibleWidth, set_flexibleWidth),
			new LuaField("flexibleHeight", get_flexibleHeight, set_flexibleHeight),
			new LuaField("layoutPriority", get_layoutPriority, null),
		};

		// UIBehaviour is passed as the parent type here, whereas the pair wrappers pass null.
		LuaScriptMgr.RegisterLib(L, "UnityEngine.UI.LayoutElement", typeof(LayoutElement), regs1, regs2, typeof(UIBehaviour));
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static Int32 _CreateLayoutElement(IntPtr L)
	{
		// A component cannot be constructed with new outside a GameObject, so New only raises a
		// Lua error.
		LuaDLL.luaL_error(L, "LayoutElement class does not have a constructor function");
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static Int32 GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static Int32 get_ignoreLayout(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		// The cast runs before the null check. A null passes through the cast as null, but a value
		// that is not a LayoutElement makes the cast throw InvalidCastException.
		LayoutElement obj = (LayoutElement)o;

		// Null means slot 1 is not a bound component. A table gets "unknown member name", and any
		// other value gets the nil-index message.
		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name ignoreLayout");
			else
				LuaDLL.luaL_error(L, "attempt to index ignoreLayout on a nil value");
		}

		// The bool is pushed as a Lua boolean.
		LuaScriptMgr.Push(L, obj.ignoreLayout);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static Int32 get_minWidth(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		LayoutElement obj = (LayoutElement)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name minWidth");
			else
				LuaDLL.luaL_error(L, "attempt to index minWidth on a nil value");
		}

		// The float widens to a Lua number, so 120f reaches the script as 120.
		LuaScriptMgr.Push(L, obj.minWidth);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static Int32 get_minHeight(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		LayoutElement obj = (LayoutElement)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name minHeight");
			else
				LuaDLL.luaL_error(L, "attempt to index minHeight on a nil value");
		}

		LuaScriptMgr.Push(L, obj.minHeight);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static Int32 get_preferredWidth(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		LayoutElement obj = (LayoutElement)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name preferredWidth");
			else
				LuaDLL.luaL_error(L, "attempt to index preferredWidth on a nil value");
		}

		LuaScriptMgr.Push(L, obj.preferredWidth);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static Int32 get_preferredHeight(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		LayoutElement obj = (LayoutElement)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name preferredHeight");
			else
				LuaDLL.luaL_error(L, "attempt to index preferredHeight on a nil value");
		}

		LuaScriptMgr.Push(L, obj.preferredHeight);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static Int32 get_flexibleWidth(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		LayoutElement obj = (LayoutElement)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name flexibleWidth");
			else
				LuaDLL.luaL_error(L, "attempt to index flexibleWidth on a nil value");
		}

		LuaScriptMgr.Push(L, obj.flexibleWidth);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static Int32 get_flexibleHeight(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		LayoutElement obj = (LayoutElement)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name flexibleHeight");
			else
				LuaDLL.luaL_error(L, "attempt to index flexibleHeight on a nil value");
		}

		LuaScriptMgr.Push(L, obj.flexibleHeight);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static Int32 get_layoutPriority(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		LayoutElement obj = (LayoutElement)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name layoutPriority");
			else
				LuaDLL.luaL_error(L, "attempt to index layoutPriority on a nil value");
		}

		// layoutPriority is an int, pushed as a Lua number.
		LuaScriptMgr.Push(L, obj.layoutPriority);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static Int32 set_ignoreLayout(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		LayoutElement obj = (LayoutElement)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name ignoreLayout");
			else
				LuaDLL.luaL_error(L, "attempt to index ignoreLayout on a nil value");
		}

		// Slot 3 holds the assigned value, as in elem.ignoreLayout = true. Slot 2 is not read
		// here.
		obj.ignoreLayout = LuaScriptMgr.GetBoolean(L, 3);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static Int32 set_minWidth(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		LayoutElement obj = (LayoutElement)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name minWidth");
			else
				LuaDLL.luaL_error(L, "attempt to index minWidth on a nil value");
		}

		// The Lua double is narrowed to float, so 0.1 is stored as the nearest float value.
		obj.minWidth = (float)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static Int32 set_minHeight(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		LayoutElement obj = (LayoutElement)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name minHeight");
			else
				LuaDLL.luaL_error(L, "attempt to index minHeight on a nil value");
		}

		// This setter uses the same slot layout as the others and pushes nothing, so it returns 0.
		obj.minHeight = (float)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static Int32 set_preferredWidth(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		LayoutElement obj = (LayoutElement)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name preferredWidth");
			else
				LuaDLL.luaL_error(L, "attempt to index preferredWidth on a nil value");
		}

		// No range check happens here, so a negative value reaches the component unchanged.
		obj.preferredWidth = (float)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static Int32 set_preferredHeight(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		LayoutElement obj = (LayoutElement)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name preferredHeight");
			else
				LuaDLL.luaL_error(L, "attempt to index preferredHeight on a nil value");
		}

		obj.preferredHeight = (float)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static Int32 set_flexibleWidth(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		LayoutElement obj = (LayoutElement)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name flexibleWidth");
			else
				LuaDLL.luaL_error(L, "attempt to index flexibleWidth on a nil value");
		}

		obj.flexibleWidth = (float)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static Int32 set_flexibleHeight(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		LayoutElement obj = (LayoutElement)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name flexibleHeight");
			else
				LuaDLL.luaL_error(L, "attempt to index flexibleHeight on a nil value");
		}

		// flexibleHeight is the last writable field; there is no set_layoutPriority.
		obj.flexibleHeight = (float)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static Int32 CalculateLayoutInputHorizontal(IntPtr L)
	{
		// The call takes exactly one argument, the component as self, as in
		// elem:CalculateLayoutInputHorizontal(). GetUnityObjectSelf uses the given name in its
		// error text.
		LuaScriptMgr.CheckArgsCount(L, 1);
		LayoutElement obj = (LayoutElement)LuaScriptMgr.GetUnityObjectSelf(L, 1, "LayoutElement");
		// The call is forwarded and nothing is returned to Lua.
		obj.CalculateLayoutInputHorizontal();
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static Int32 CalculateLayoutInputVertical(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		// This mirrors the horizontal call, with the same single self argument and no return
		// values.
		LayoutElement obj = (LayoutElement)LuaScriptMgr.GetUnityObjectSelf(L, 1, "LayoutElement");
		obj.CalculateLayoutInputVertical();
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static Int32 Lua_Eq(IntPtr L)
	{
		// Lua calls __eq with exactly two operands.
		LuaScriptMgr.CheckArgsCount(L, 2);
		// The "as" cast yields null for values that are not Unity objects, so two such values
		// compare as equal.
		UnityEngine.Object obj1 = LuaScriptMgr.GetLuaObject(L, 1) as UnityEngine.Object;
		UnityEngine.Object obj2 = LuaScriptMgr.GetLuaObject(L, 2) as UnityEngine.Object;
		// This uses UnityEngine.Object's == overload, under which a destroyed component compares
		// equal to null.
		bool o = obj1 == obj2;
		LuaScriptMgr.Push(L, o);
		return 1;
	}
}
