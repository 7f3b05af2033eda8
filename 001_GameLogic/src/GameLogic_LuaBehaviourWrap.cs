/// <summary>
/// Makes GameLogic.LuaBehaviour callable from Lua under the name "GameLogic.LuaBehaviour". Register
/// builds a table of method callbacks and a table of field accessors and passes them to
/// LuaScriptMgr.RegisterLib, with UnityEngine.MonoBehaviour as the base type. Each callback reads
/// its arguments from the Lua stack by position and forwards them to the static methods or the
/// bindLuaObj field of LuaBehaviour. It then pushes any result and returns the number of values it
/// pushed. Lua code cannot construct the type, because New only raises an error.
/// </summary>
public class GameLogic_LuaBehaviourWrap
{
    public GameLogic_LuaBehaviourWrap()
    {
    }
	
	/// <summary>
	/// Cached so that GetClassType can push the same Type object on every call.
	/// </summary>
	static System.Type classType = typeof(GameLogic.LuaBehaviour);
	
    public static void Register(System.IntPtr L) {
		// Names on the left are the names Lua code uses; "__eq" is the metamethod Lua invokes for
		// the == operator.
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("Bind", new LuaInterface.LuaCSFunction(Bind)),
            new LuaMethod("GetLuaBehaviour", new LuaInterface.LuaCSFunction(GetLuaBehaviour)),
            new LuaMethod("InitFunctions", new LuaInterface.LuaCSFunction(InitFunctions)),
            new LuaMethod("ReleaseFunctions", new LuaInterface.LuaCSFunction(ReleaseFunctions)),
            new LuaMethod("New", new LuaInterface.LuaCSFunction(_CreateGameLogic_LuaBehaviour)),
            new LuaMethod("GetClassType", new LuaInterface.LuaCSFunction(GetClassType)),
			new LuaMethod("__eq", new LuaInterface.LuaCSFunction(Lua_Eq)),
		};
		
	    // bindLuaObj has both a getter and a setter, so Lua can read and assign it.
	    LuaField[] fields = new LuaField[]
		{
			new LuaField("bindLuaObj", new LuaInterface.LuaCSFunction(get_bindLuaObj), new LuaInterface.LuaCSFunction(set_bindLuaObj)),
		};

		// Passing MonoBehaviour as the base type lets members not listed here be looked up on the
		// base registration.
		LuaScriptMgr.RegisterLib(L, "GameLogic.LuaBehaviour", typeof(GameLogic.LuaBehaviour), regs, fields, typeof(UnityEngine.MonoBehaviour));
	}
	
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int _CreateGameLogic_LuaBehaviour(System.IntPtr L) {
		// LuaBehaviour instances are obtained through Bind or GetLuaBehaviour, since New only
		// raises an error.
		LuaInterface.LuaDLL.luaL_error(L, "GameLogic.LuaBehaviour class does not have a constructor function");
		return 0;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetClassType(System.IntPtr L) {
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int get_bindLuaObj(System.IntPtr L) {
		// For field access, slot 1 holds the object being indexed.
		object o = LuaScriptMgr.GetLuaObject(L, 1);
        GameLogic.LuaBehaviour obj = (GameLogic.LuaBehaviour)o;
        if (obj == null){
			// A table in slot 1 means Lua indexed a plain table by this name, so the error reports
			// an unknown member rather than a nil value.
			LuaInterface.LuaTypes t = LuaInterface.LuaDLL.lua_type(L, 1);;
			if (t == LuaInterface.LuaTypes.LUA_TTABLE) {
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name bindLuaObj");
			} else {
            	LuaInterface.LuaDLL.luaL_error(L, "attempt to index bindLuaObj on a nil value");
			}
        }
		// Reached with a non-null obj, because luaL_error raises a Lua error instead of returning.
		LuaScriptMgr.Push(L, obj.bindLuaObj);
        return 1;
    }
	
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int set_bindLuaObj(System.IntPtr L) {
		object o = LuaScriptMgr.GetLuaObject(L, 1);
        GameLogic.LuaBehaviour obj = (GameLogic.LuaBehaviour)o;
        if (obj == null){
			LuaInterface.LuaTypes t = LuaInterface.LuaDLL.lua_type(L, 1);;
			if (t == LuaInterface.LuaTypes.LUA_TTABLE) {
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name bindLuaObj");
			} else {
            	LuaInterface.LuaDLL.luaL_error(L, "attempt to index bindLuaObj on a nil value");
			}
        }
		// In a field assignment Lua passes (object, key, value), so the new table is in slot 3,
		// not slot 2.
		obj.bindLuaObj = LuaScriptMgr.GetLuaTable(L, 3);
        return 0;
    }
	
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int Bind(System.IntPtr L) {
		// Expects exactly two arguments: the GameObject and the Lua table to bind.
		LuaScriptMgr.CheckArgsCount(L, 2);
		UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaScriptMgr.GetUnityObject(L, 1, typeof(UnityEngine.GameObject));
		LuaInterface.LuaTable arg1 = LuaScriptMgr.GetLuaTable(L, 2);
		// The LuaBehaviour that Bind returns is pushed back to the caller.
		GameLogic.LuaBehaviour o = GameLogic.LuaBehaviour.Bind(arg0,arg1);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetLuaBehaviour(System.IntPtr L) {
		// The second argument is read as a Lua string and passed to GetLuaBehaviour along with the
		// GameObject.
		LuaScriptMgr.CheckArgsCount(L, 2);
		UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaScriptMgr.GetUnityObject(L, 1, typeof(UnityEngine.GameObject));
		string arg1 = LuaScriptMgr.GetLuaString(L, 2);
		GameLogic.LuaBehaviour o = GameLogic.LuaBehaviour.GetLuaBehaviour(arg0,arg1);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int InitFunctions(System.IntPtr L) {
		// Takes no arguments, so it is called with a dot (LuaBehaviour.InitFunctions()), not with
		// a colon.
		LuaScriptMgr.CheckArgsCount(L, 0);
		GameLogic.LuaBehaviour.InitFunctions();
		return 0;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int ReleaseFunctions(System.IntPtr L) {
		LuaScriptMgr.CheckArgsCount(L, 0);
		GameLogic.LuaBehaviour.ReleaseFunctions();
		return 0;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int Lua_Eq(System.IntPtr L) {
		LuaScriptMgr.CheckArgsCount(L, 2);
		// Values that are not UnityEngine.Object become null through the as cast.
		UnityEngine.Object obj1 = LuaScriptMgr.GetLuaObject(L, 1) as UnityEngine.Object;
		UnityEngine.Object obj2 = LuaScriptMgr.GetLuaObject(L, 2) as UnityEngine.Object;
		// Uses UnityEngine.Object's == operator, so the comparison follows Unity equality rather
		// than plain reference equality; two non-Unity values both become null and compare equal.
		bool o = obj1 == obj2;
		LuaScriptMgr.Push(L, o);
		return 1;
	}
}
