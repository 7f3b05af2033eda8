/// <summary>
/// Exposes GameLogic.LuaGameData to Lua scripts through static callbacks that read their arguments
/// from the Lua stack and push their results back onto it. Register builds a table of methods
/// (GetDataItem, GetValue, the New constructor and GetClassType) and a table of get/set accessor
/// pairs for three fields, then hands both to LuaScriptMgr.RegisterLib under the name
/// "GameLogic.LuaGameData". Each callback returns how many values it pushed: 1 for getters and
/// methods, 0 for setters. The accessors share one null check that reports a Lua error before
/// touching the object.
/// </summary>
public class GameLogic_LuaGameDataWrap
{
	public GameLogic_LuaGameDataWrap()
	{
	}

	/// <summary>
	/// Cached Type that GetClassType pushes, so Lua can get the wrapped type without building it
	/// each call.
	/// </summary>
	private static System.Type classType = typeof(GameLogic.LuaGameData);

	public static void Register(System.IntPtr L)
	{
		// The Lua names here are what scripts call; each is bound to the static callback of the
		// same role below.
		LuaMethod[] reg = new LuaMethod[]
		{
			new LuaMethod("GetDataItem", GetDataItem),
			new LuaMethod("GetValue", GetValue),
			new LuaMethod("New", _CreateGameLogic_LuaGameData),
			new LuaMethod("GetClassType", GetClassType),
		};

		// Each field pairs a getter and a setter, so Lua can both read and assign these members.
		LuaField[] fields = new LuaField[]
		{
			new LuaField("dataClassName", get_dataClassName, set_dataClassName),
			new LuaField("propertyTypes", get_propertyTypes, set_propertyTypes),
			new LuaField("dataMap", get_dataMap, set_dataMap),
		};

		// Passing typeof(object) as the last argument registers object as the base type of the
		// library.
		LuaScriptMgr.RegisterLib(L, "GameLogic.LuaGameData", typeof(GameLogic.LuaGameData), reg, fields, typeof(object));
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int _CreateGameLogic_LuaGameData(System.IntPtr L)
	{
		// The argument count is the current Lua stack height, so extra or missing arguments change
		// it.
		int count = LuaInterface.LuaDLL.lua_gettop(L);

		// Only an exact count of three builds an object; with two or four arguments control falls
		// through to the error below.
		if (count == 3)
		{
			string arg0 = LuaScriptMgr.GetLuaString(L, 1);
			System.Collections.Generic.Dictionary<string, string> arg1 = (System.Collections.Generic.Dictionary<string, string>)LuaScriptMgr.GetNetObject(L, 2, typeof(System.Collections.Generic.Dictionary<string, string>));
			System.Collections.Generic.Dictionary<int, System.Collections.Generic.Dictionary<string, string>> arg2 = (System.Collections.Generic.Dictionary<int, System.Collections.Generic.Dictionary<string, string>>)LuaScriptMgr.GetNetObject(L, 3, typeof(System.Collections.Generic.Dictionary<int, System.Collections.Generic.Dictionary<string, string>>));
			GameLogic.LuaGameData obj = new GameLogic.LuaGameData(arg0, arg1, arg2);
			LuaScriptMgr.PushObject(L, obj);
			return 1;
		}

		// Reached for any argument count other than three.
		LuaInterface.LuaDLL.luaL_error(L, "invalid arguments to method: GameLogic.LuaGameData.New");
		return 0;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int GetClassType(System.IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_dataClassName(System.IntPtr L)
	{
		// Slot 1 holds the Lua value being indexed; the cast gives null when no wrapped object is
		// found there.
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.LuaGameData obj = (GameLogic.LuaGameData)o;
		if (obj == null)
		{
			// The Lua type picks the message: a table means the member lookup failed, anything
			// else is reported as indexing nil.
			LuaInterface.LuaTypes types = LuaInterface.LuaDLL.lua_type(L, 1);

			if (types == LuaInterface.LuaTypes.LUA_TTABLE)
			{
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name dataClassName");
			}
			else
			{
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index dataClassName on a nil value");
			}
		}

		// The string field goes through Push, while the dictionary fields below go through
		// PushObject.
		LuaScriptMgr.Push(L, obj.dataClassName);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_propertyTypes(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.LuaGameData obj = (GameLogic.LuaGameData)o;
		if (obj == null)
		{
			LuaInterface.LuaTypes types = LuaInterface.LuaDLL.lua_type(L, 1);

			if (types == LuaInterface.LuaTypes.LUA_TTABLE)
			{
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name propertyTypes");
			}
			else
			{
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index propertyTypes on a nil value");
			}
		}

		LuaScriptMgr.PushObject(L, obj.propertyTypes);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_dataMap(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.LuaGameData obj = (GameLogic.LuaGameData)o;
		if (obj == null)
		{
			LuaInterface.LuaTypes types = LuaInterface.LuaDLL.lua_type(L, 1);

			if (types == LuaInterface.LuaTypes.LUA_TTABLE)
			{
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name dataMap");
			}
			else
			{
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index dataMap on a nil value");
			}
		}

		LuaScriptMgr.PushObject(L, obj.dataMap);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_dataClassName(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.LuaGameData obj = (GameLogic.LuaGameData)o;
		if (obj == null)
		{
			LuaInterface.LuaTypes types = LuaInterface.LuaDLL.lua_type(L, 1);

			if (types == LuaInterface.LuaTypes.LUA_TTABLE)
			{
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name dataClassName");
			}
			else
			{
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index dataClassName on a nil value");
			}
		}

		// Setters read the new value from slot 3, after the object in slot 1; slot 2 is not read.
		obj.dataClassName = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_propertyTypes(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.LuaGameData obj = (GameLogic.LuaGameData)o;
		if (obj == null)
		{
			LuaInterface.LuaTypes types = LuaInterface.LuaDLL.lua_type(L, 1);

			if (types == LuaInterface.LuaTypes.LUA_TTABLE)
			{
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name propertyTypes");
			}
			else
			{
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index propertyTypes on a nil value");
			}
		}

		// The value is fetched as a Dictionary<string, Type> and cast to that type before
		// assignment.
		obj.propertyTypes = (System.Collections.Generic.Dictionary<string, System.Type>)LuaScriptMgr.GetNetObject(L, 3, typeof(System.Collections.Generic.Dictionary<string, System.Type>));
		return 0;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_dataMap(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.LuaGameData obj = (GameLogic.LuaGameData)o;
		if (obj == null)
		{
			LuaInterface.LuaTypes types = LuaInterface.LuaDLL.lua_type(L, 1);

			if (types == LuaInterface.LuaTypes.LUA_TTABLE)
			{
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name dataMap");
			}
			else
			{
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index dataMap on a nil value");
			}
		}

		// Unlike the constructor, whose third argument is a dictionary of string dictionaries,
		// this setter takes a dictionary of LuaGameDataItem values.
		obj.dataMap = (System.Collections.Generic.Dictionary<int, GameLogic.LuaGameDataItem>)LuaScriptMgr.GetNetObject(L, 3, typeof(System.Collections.Generic.Dictionary<int, GameLogic.LuaGameDataItem>));
		return 0;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int GetDataItem(System.IntPtr L)
	{
		// Requires exactly two stack values: the object and the numeric key.
		LuaScriptMgr.CheckArgsCount(L, 2);
		// Slot 1 is fetched as the method's target object, checked against the type name
		// "GameLogic.LuaGameData".
		GameLogic.LuaGameData obj = (GameLogic.LuaGameData)LuaScriptMgr.GetNetObjectSelf(L, 1, "GameLogic.LuaGameData");
		// Lua numbers arrive as floating point and the cast truncates toward zero, so 3.7 becomes
		// key 3.
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 2);
		GameLogic.LuaGameDataItem o = obj.GetDataItem(arg0);
		LuaScriptMgr.PushObject(L, o);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int GetValue(System.IntPtr L)
	{
		// Requires three stack values: the object, a numeric key and a string naming the value to
		// read.
		LuaScriptMgr.CheckArgsCount(L, 3);
		GameLogic.LuaGameData obj = (GameLogic.LuaGameData)LuaScriptMgr.GetNetObjectSelf(L, 1, "GameLogic.LuaGameData");
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 2);
		string arg1 = LuaScriptMgr.GetLuaString(L, 3);
		object o = obj.GetValue(arg0, arg1);
		// PushVarObject is used because the result is typed object and may be of any runtime type.
		LuaScriptMgr.PushVarObject(L, o);
		return 1;
	}
}
