/// <summary>
/// Makes GameLogic.LuaGameDataControler available to Lua under the name
/// "GameLogic.LuaGameDataControler", with object as its base type. Register lists the instance
/// methods Init, GetData, GetDataItem and GetValue, a read-write dataMap field and a read-only
/// static Instance. The instance methods take self in slot 1 and the real arguments after it, so
/// Lua calls them with a colon. Init also turns Lua functions into C# delegates that call back into
/// the same Lua state. Values go back to Lua through PushObject or PushVarObject.
/// </summary>
public class GameLogic_LuaGameDataControlerWrap
{
    public GameLogic_LuaGameDataControlerWrap()
    {
    }
	
	static System.Type classType = typeof(GameLogic.LuaGameDataControler);
	
    public static void Register(System.IntPtr L) {
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("Init", new LuaInterface.LuaCSFunction(Init)),
            new LuaMethod("GetData", new LuaInterface.LuaCSFunction(GetData)),
            new LuaMethod("GetDataItem", new LuaInterface.LuaCSFunction(GetDataItem)),
            new LuaMethod("GetValue", new LuaInterface.LuaCSFunction(GetValue)),
            new LuaMethod("New", new LuaInterface.LuaCSFunction(_CreateGameLogic_LuaGameDataControler)),
            new LuaMethod("GetClassType", new LuaInterface.LuaCSFunction(GetClassType)),
		};
		
	    LuaField[] fields = new LuaField[]
		{
			new LuaField("dataMap", new LuaInterface.LuaCSFunction(get_dataMap), new LuaInterface.LuaCSFunction(set_dataMap)),
            new LuaField("Instance", new LuaInterface.LuaCSFunction(get_Instance), null),
		};

		// Base type object means no further members are inherited beyond those registered here.
		LuaScriptMgr.RegisterLib(L, "GameLogic.LuaGameDataControler", typeof(GameLogic.LuaGameDataControler), regs, fields, typeof(object));
	}
	
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int _CreateGameLogic_LuaGameDataControler(System.IntPtr L) {
		// lua_gettop returns the number of arguments passed, so New() with a dot gives 0; calling
		// it with a colon passes the table and fails.
		int count = LuaInterface.LuaDLL.lua_gettop(L);

		if (count == 0){
			GameLogic.LuaGameDataControler obj = new GameLogic.LuaGameDataControler();
			LuaScriptMgr.PushObject(L, obj);
			return 1;
		}
		
		LuaInterface.LuaDLL.luaL_error(L, "invalid arguments to method: GameLogic.LuaGameDataControler.New");
		return 0;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetClassType(System.IntPtr L) {
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int get_dataMap(System.IntPtr L) {
		// Getter and setter share the same null handling: a table in slot 1 reports an unknown
		// member, and anything else reports indexing nil.
		object o = LuaScriptMgr.GetLuaObject(L, 1);
        GameLogic.LuaGameDataControler obj = (GameLogic.LuaGameDataControler)o;
        if (obj == null){
			LuaInterface.LuaTypes t = LuaInterface.LuaDLL.lua_type(L, 1);;
			if (t == LuaInterface.LuaTypes.LUA_TTABLE) {
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name dataMap");
			} else {
            	LuaInterface.LuaDLL.luaL_error(L, "attempt to index dataMap on a nil value");
			}
        }
		LuaScriptMgr.PushObject(L, obj.dataMap);
        return 1;
    }
	
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int get_Instance(System.IntPtr L) {
        // Static property: nothing is read from the stack, and no setter was registered, so
        // assigning Instance from Lua is rejected.
        LuaScriptMgr.PushObject(L, GameLogic.LuaGameDataControler.Instance);
        return 1;
    }
	
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int set_dataMap(System.IntPtr L) {
		object o = LuaScriptMgr.GetLuaObject(L, 1);
        GameLogic.LuaGameDataControler obj = (GameLogic.LuaGameDataControler)o;
        if (obj == null){
			LuaInterface.LuaTypes t = LuaInterface.LuaDLL.lua_type(L, 1);;
			if (t == LuaInterface.LuaTypes.LUA_TTABLE) {
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name dataMap");
			} else {
            	LuaInterface.LuaDLL.luaL_error(L, "attempt to index dataMap on a nil value");
			}
        }
		// The value in slot 3 must be a C# Dictionary<string, LuaGameData> object; a Lua table is
		// not converted to one here.
		obj.dataMap = (System.Collections.Generic.Dictionary<string,GameLogic.LuaGameData>)LuaScriptMgr.GetNetObject(L, 3, typeof(System.Collections.Generic.Dictionary<string,GameLogic.LuaGameData>));
        return 0;
    }
	
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int Init(System.IntPtr L) {
		// Four slots are self, the MonoBehaviour, the two-int callback and the no-argument
		// callback.
		LuaScriptMgr.CheckArgsCount(L, 4);
		GameLogic.LuaGameDataControler obj = (GameLogic.LuaGameDataControler)LuaScriptMgr.GetNetObjectSelf(L, 1, "GameLogic.LuaGameDataControler");
		UnityEngine.MonoBehaviour arg0 = (UnityEngine.MonoBehaviour)LuaScriptMgr.GetUnityObject(L, 2, typeof(UnityEngine.MonoBehaviour));
		System.Action<int,int> arg1 = null;
		LuaInterface.LuaTypes funcType3 = LuaInterface.LuaDLL.lua_type(L, 3);

		// Anything other than a Lua function is taken as an existing C# delegate; a Lua function
		// is wrapped in a lambda instead.
		if (funcType3 != LuaInterface.LuaTypes.LUA_TFUNCTION)
		{
			 arg1 = (System.Action<int,int>)LuaScriptMgr.GetNetObject(L, 3, typeof(System.Action<int,int>));
		}
		else
		{
			LuaInterface.LuaFunction func = LuaScriptMgr.GetLuaFunction(L, 3);
			// The lambda captures L and func, so every later invocation calls back into the Lua
			// state Init was called with.
			arg1 = (System.Int32 param0,System.Int32 param1) =>	{
				// BeginPCall returns a handle that must be passed on to PCall and EndPCall.
				// PCall(error, 2) passes the two ints just pushed as the function's arguments, for
				// example param0 = 3 and param1 = 7.
				int error = func.BeginPCall();
				LuaScriptMgr.Push(L, param0);
				LuaScriptMgr.Push(L, param1);
				func.PCall(error, 2);				
				func.EndPCall(error);
			};
		}

		System.Action arg2 = null;
		LuaInterface.LuaTypes funcType4 = LuaInterface.LuaDLL.lua_type(L, 4);

		if (funcType4 != LuaInterface.LuaTypes.LUA_TFUNCTION)
		{
			 arg2 = (System.Action)LuaScriptMgr.GetNetObject(L, 4, typeof(System.Action));
		}
		else
		{
			// The no-argument callback needs no pushed values, so func.Call() is enough.
			LuaInterface.LuaFunction func = LuaScriptMgr.GetLuaFunction(L, 4);
			arg2 = () =>	{
				func.Call();
			};
		}

		obj.Init(arg0,arg1,arg2);
		return 0;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetData(System.IntPtr L) {
		LuaScriptMgr.CheckArgsCount(L, 2);
		GameLogic.LuaGameDataControler obj = (GameLogic.LuaGameDataControler)LuaScriptMgr.GetNetObjectSelf(L, 1, "GameLogic.LuaGameDataControler");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		// Looks up the data set by its string key and pushes the LuaGameData result as an object.
		GameLogic.LuaGameData o = obj.GetData(arg0);
		LuaScriptMgr.PushObject(L, o);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetDataItem(System.IntPtr L) {
		LuaScriptMgr.CheckArgsCount(L, 3);
		GameLogic.LuaGameDataControler obj = (GameLogic.LuaGameDataControler)LuaScriptMgr.GetNetObjectSelf(L, 1, "GameLogic.LuaGameDataControler");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		// Lua numbers are doubles, so the cast truncates toward zero: 2.9 becomes 2 and -1.5
		// becomes -1.
		int arg1 = (int)LuaScriptMgr.GetNumber(L, 3);
		GameLogic.LuaGameDataItem o = obj.GetDataItem(arg0,arg1);
		LuaScriptMgr.PushObject(L, o);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetValue(System.IntPtr L) {
		// Slots are self, the data key, an integer id truncated as in GetDataItem, and a field
		// name.
		LuaScriptMgr.CheckArgsCount(L, 4);
		GameLogic.LuaGameDataControler obj = (GameLogic.LuaGameDataControler)LuaScriptMgr.GetNetObjectSelf(L, 1, "GameLogic.LuaGameDataControler");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		int arg1 = (int)LuaScriptMgr.GetNumber(L, 3);
		string arg2 = LuaScriptMgr.GetLuaString(L, 4);
		object o = obj.GetValue(arg0,arg1,arg2);
		// GetValue is typed object, so PushVarObject pushes the value according to its type at run
		// time.
		LuaScriptMgr.PushVarObject(L, o);
		return 1;
	}
}
