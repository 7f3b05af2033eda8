/// <summary>
/// Exposes Mango.Net.ServerProxy to Lua scripts through the LuaScriptMgr binding layer. Register
/// builds two tables of named static callbacks, one for methods and one for fields, and hands both
/// to RegisterLib under the script name "Mango.Net.ServerProxy". Each callback reads its arguments
/// from the Lua stack L, calls the matching ServerProxy member and pushes any result back. The int
/// it returns is how many values it pushed. Instance members take the proxy object from stack slot
/// 1, and field setters take the new value from slot 3.
/// </summary>
public class Mango_Net_ServerProxyWrap
{
    public Mango_Net_ServerProxyWrap()
    {
    }

    /// <summary>
    /// Cached once so that GetClassType can push the Type object without calling typeof on every
    /// call.
    /// </summary>
    private static System.Type classType = typeof(Mango.Net.ServerProxy);

    public static void Register(System.IntPtr L)
    {
        // Each entry pairs the name scripts call with the static callback that runs. "New" maps to
        // _CreateMango_Net_ServerProxy rather than to a ServerProxy method, so scripts build an
        // instance with ServerProxy.New().
        LuaMethod[] regs = new LuaMethod[]
        {
            new LuaMethod("Connect", new LuaInterface.LuaCSFunction(Connect)),
            new LuaMethod("Disconnect", new LuaInterface.LuaCSFunction(Disconnect)),
            new LuaMethod("RpcCall", new LuaInterface.LuaCSFunction(RpcCall)),
            new LuaMethod("Login", new LuaInterface.LuaCSFunction(Login)),
            new LuaMethod("BaseLogin", new LuaInterface.LuaCSFunction(BaseLogin)),
            new LuaMethod("Move", new LuaInterface.LuaCSFunction(Move)),
            new LuaMethod("CheckDefMD5", new LuaInterface.LuaCSFunction(CheckDefMD5)),
            new LuaMethod("StartFrame", new LuaInterface.LuaCSFunction(StartFrame)),
            new LuaMethod("GetTimestamp", new LuaInterface.LuaCSFunction(GetTimestamp)),
            new LuaMethod("CheckAndUpdateCellWhenRelogin", new LuaInterface.LuaCSFunction(CheckAndUpdateCellWhenRelogin)),
            new LuaMethod("Update", new LuaInterface.LuaCSFunction(Update)),
            new LuaMethod("SendReConnectKey", new LuaInterface.LuaCSFunction(SendReConnectKey)),
            new LuaMethod("ReConnectKeyHandler", new LuaInterface.LuaCSFunction(ReConnectKeyHandler)),
            new LuaMethod("New", new LuaInterface.LuaCSFunction(_CreateMango_Net_ServerProxy)),
            new LuaMethod("GetClassType", new LuaInterface.LuaCSFunction(GetClassType)),
		};

        // Each field has a getter and a setter callback. Instance and Connected get a null setter,
        // so only a getter is registered for them. DEFAULT_TIMEOUT, INFINITY_TIMEOUT and Instance
        // are static on ServerProxy, so their getters never read stack slot 1.
        LuaField[] fields = new LuaField[]
        {
            new LuaField("DEFAULT_TIMEOUT", new LuaInterface.LuaCSFunction(get_DEFAULT_TIMEOUT), new LuaInterface.LuaCSFunction(set_DEFAULT_TIMEOUT)),
            new LuaField("INFINITY_TIMEOUT", new LuaInterface.LuaCSFunction(get_INFINITY_TIMEOUT), new LuaInterface.LuaCSFunction(set_INFINITY_TIMEOUT)),
            new LuaField("reConnectKey", new LuaInterface.LuaCSFunction(get_reConnectKey), new LuaInterface.LuaCSFunction(set_reConnectKey)),
            new LuaField("Instance", new LuaInterface.LuaCSFunction(get_Instance), null),
            new LuaField("Connected", new LuaInterface.LuaCSFunction(get_Connected), null),
            new LuaField("closeTimeout", new LuaInterface.LuaCSFunction(get_closeTimeout), new LuaInterface.LuaCSFunction(set_closeTimeout)),
		};

		// The script name, the ServerProxy type and both tables are registered together. Renaming
		// an entry in either table changes the name scripts must use.
		LuaScriptMgr.RegisterLib(L, "Mango.Net.ServerProxy", typeof(Mango.Net.ServerProxy), regs, fields, typeof(object));
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    private static int _CreateMango_Net_ServerProxy(System.IntPtr L)
    {
        // lua_gettop gives the number of arguments the script passed.
        int count = LuaInterface.LuaDLL.lua_gettop(L);

        // Only a call with no arguments builds an object. For example, ServerProxy.New(5) gives a
        // count of 1 and falls through to the error.
        if (count == 0)
        {
			Mango.Net.ServerProxy obj = new Mango.Net.ServerProxy();
            LuaScriptMgr.PushObject(L, obj);
            return 1;
        }

        // luaL_error raises a Lua error. The return that follows exists so the C# method has a
        // value on every path.
        LuaInterface.LuaDLL.luaL_error(L, "invalid arguments to method: Mango.Net.ServerProxy.New");
        return 0;
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    private static int GetClassType(System.IntPtr L)
    {
		LuaScriptMgr.Push(L, classType);
        return 1;
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    private static int get_DEFAULT_TIMEOUT(System.IntPtr L)
    {
		// Reads the static value, so the getter works whatever object or table was indexed.
		LuaScriptMgr.Push(L, Mango.Net.ServerProxy.DEFAULT_TIMEOUT);
        return 1;
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    private static int get_INFINITY_TIMEOUT(System.IntPtr L)
    {
		LuaScriptMgr.Push(L, Mango.Net.ServerProxy.INFINITY_TIMEOUT);
        return 1;
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    private static int get_reConnectKey(System.IntPtr L)
    {
		// Slot 1 holds whatever value the script indexed. It is cast to ServerProxy, and a null
		// result is handled below.
		object obj = LuaScriptMgr.GetLuaObject(L, 1);

		Mango.Net.ServerProxy o = (Mango.Net.ServerProxy)obj;

		// The message depends on what sat in slot 1. A Lua table reports an unknown member;
		// anything else, such as nil, reports indexing a nil value.
		if (o == null)
        {
			LuaInterface.LuaTypes argType = LuaInterface.LuaDLL.lua_type(L, 1);

			if (argType == LuaInterface.LuaTypes.LUA_TTABLE)
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name reConnectKey");
			else
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index reConnectKey on a nil value");
        }

        LuaScriptMgr.Push(L, o.reConnectKey);

        return 1;
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    private static int get_Instance(System.IntPtr L)
    {
		LuaScriptMgr.PushObject(L, Mango.Net.ServerProxy.Instance);
        return 1;
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    private static int get_Connected(System.IntPtr L)
    {
		object obj = LuaScriptMgr.GetLuaObject(L, 1);

		Mango.Net.ServerProxy o = (Mango.Net.ServerProxy)obj;

		if (o == null)
        {
			LuaInterface.LuaTypes argType = LuaInterface.LuaDLL.lua_type(L, 1);

			if (argType == LuaInterface.LuaTypes.LUA_TTABLE)
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name Connected");
			else
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index Connected on a nil value");
        }

        // Pushes the instance's Connected value. Lua can only read it, because no setter is
        // registered.
        LuaScriptMgr.Push(L, o.Connected);

        return 1;
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    private static int get_closeTimeout(System.IntPtr L)
    {
		object obj = LuaScriptMgr.GetLuaObject(L, 1);

		Mango.Net.ServerProxy o = (Mango.Net.ServerProxy)obj;

		if (o == null)
        {
			LuaInterface.LuaTypes argType = LuaInterface.LuaDLL.lua_type(L, 1);

			if (argType == LuaInterface.LuaTypes.LUA_TTABLE)
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name closeTimeout");
			else
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index closeTimeout on a nil value");
        }

        // Pushes the instance's current closeTimeout after the same null check as the other
        // instance getters.
        LuaScriptMgr.Push(L, o.closeTimeout);

        return 1;
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    private static int set_DEFAULT_TIMEOUT(System.IntPtr L)
    {
		// For a field assignment the stack holds the object, the key and then the value, so the
		// new value is read from slot 3. The cast to int truncates toward zero; for example, 2.9
		// becomes 2.
		Mango.Net.ServerProxy.DEFAULT_TIMEOUT = (int)LuaScriptMgr.GetNumber(L, 3);
        return 0;
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    private static int set_INFINITY_TIMEOUT(System.IntPtr L)
    {
		// Same slot-3 read and truncation as DEFAULT_TIMEOUT. It changes a static value, so every
		// ServerProxy sees the new value.
		Mango.Net.ServerProxy.INFINITY_TIMEOUT = (int)LuaScriptMgr.GetNumber(L, 3);
        return 0;
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    private static int set_reConnectKey(System.IntPtr L)
    {
		object obj = LuaScriptMgr.GetLuaObject(L, 1);

		Mango.Net.ServerProxy o = (Mango.Net.ServerProxy)obj;

		if (o == null)
        {
			LuaInterface.LuaTypes argType = LuaInterface.LuaDLL.lua_type(L, 1);

			if (argType == LuaInterface.LuaTypes.LUA_TTABLE)
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name reConnectKey");
			else
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index reConnectKey on a nil value");
        }

		// The new key is read as a string from slot 3, the value side of the assignment.
		o.reConnectKey = LuaScriptMgr.GetString(L, 3);
        return 0;
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    private static int set_closeTimeout(System.IntPtr L)
    {
		object obj = LuaScriptMgr.GetLuaObject(L, 1);

		Mango.Net.ServerProxy o = (Mango.Net.ServerProxy)obj;

		if (o == null)
        {
			LuaInterface.LuaTypes argType = LuaInterface.LuaDLL.lua_type(L, 1);

			if (argType == LuaInterface.LuaTypes.LUA_TTABLE)
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name closeTimeout");
			else
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index closeTimeout on a nil value");
        }

		// Truncated to int the same way as the static timeout setters.
		o.closeTimeout = (int)LuaScriptMgr.GetNumber(L, 3);
        return 0;
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    private static int Connect(System.IntPtr L)
    {
        // The count covers the object plus three arguments, so proxy:Connect(s, a, b) passes
        // exactly 4.
        LuaScriptMgr.CheckArgsCount(L, 4);
        Mango.Net.ServerProxy obj = (Mango.Net.ServerProxy)LuaScriptMgr.GetNetObjectSelf(L, 1, "Mango.Net.ServerProxy");
        string arg0 = LuaScriptMgr.GetLuaString(L, 2);
        // Both numeric arguments are truncated to int before the call.
        int arg1 = (int)LuaScriptMgr.GetNumber(L, 3);
        int arg2 = (int)LuaScriptMgr.GetNumber(L, 4);
        bool o = obj.Connect(arg0, arg1, arg2);
        // The bool result is pushed, so this callback returns one value to Lua.
        LuaScriptMgr.Push(L, o);
        return 1;
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    private static int Disconnect(System.IntPtr L)
    {
        LuaScriptMgr.CheckArgsCount(L, 1);
        Mango.Net.ServerProxy obj = (Mango.Net.ServerProxy)LuaScriptMgr.GetNetObjectSelf(L, 1, "Mango.Net.ServerProxy");
        obj.Disconnect();
        return 0;
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    private static int RpcCall(System.IntPtr L)
    {
        // RpcCall takes a variable number of arguments, so it checks no fixed count.
        int count = LuaInterface.LuaDLL.lua_gettop(L);
        Mango.Net.ServerProxy obj = (Mango.Net.ServerProxy)LuaScriptMgr.GetNetObjectSelf(L, 1, "Mango.Net.ServerProxy");
        string arg0 = LuaScriptMgr.GetLuaString(L, 2);
        // The count includes the object and the name, so count - 2 values from slot 3 onward
        // become the object array. For example, proxy:RpcCall("x", 1, "a") gives a count of 4 and
        // two parameters.
        object[] objs1 = LuaScriptMgr.GetParamsObject(L, 3, count - 2);
        obj.RpcCall(arg0, objs1);
        return 0;
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    private static int Login(System.IntPtr L)
    {
        int count = LuaInterface.LuaDLL.lua_gettop(L);
        Mango.Net.ServerProxy obj = (Mango.Net.ServerProxy)LuaScriptMgr.GetNetObjectSelf(L, 1, "Mango.Net.ServerProxy");
        // Only the object is fixed, so count - 1 strings from slot 2 onward are collected. A call
        // with no strings asks for zero of them.
        string[] objs0 = LuaScriptMgr.GetParamsString(L, 2, count - 1);
        obj.Login(objs0);
        return 0;
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    private static int BaseLogin(System.IntPtr L)
    {
        // Exactly the object plus one string.
        LuaScriptMgr.CheckArgsCount(L, 2);
        Mango.Net.ServerProxy obj = (Mango.Net.ServerProxy)LuaScriptMgr.GetNetObjectSelf(L, 1, "Mango.Net.ServerProxy");
        string arg0 = LuaScriptMgr.GetLuaString(L, 2);
        obj.BaseLogin(arg0);
        return 0;
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    private static int Move(System.IntPtr L)
    {
        LuaScriptMgr.CheckArgsCount(L, 4);
        Mango.Net.ServerProxy obj = (Mango.Net.ServerProxy)LuaScriptMgr.GetNetObjectSelf(L, 1, "Mango.Net.ServerProxy");
        // The first number is truncated toward zero and narrowed to ushort, so only values within
        // 0..65535 arrive unchanged. The next two are truncated to int.
        ushort arg0 = (ushort)LuaScriptMgr.GetNumber(L, 2);
        int arg1 = (int)LuaScriptMgr.GetNumber(L, 3);
        int arg2 = (int)LuaScriptMgr.GetNumber(L, 4);
        obj.Move(arg0, arg1, arg2);
        return 0;
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    private static int CheckDefMD5(System.IntPtr L)
    {
        LuaScriptMgr.CheckArgsCount(L, 2);
        Mango.Net.ServerProxy obj = (Mango.Net.ServerProxy)LuaScriptMgr.GetNetObjectSelf(L, 1, "Mango.Net.ServerProxy");
        // Slot 2 is read as an array of numbers, each converted to a byte.
        byte[] arg0 = LuaScriptMgr.GetArrayNumber<byte>(L, 2);
        obj.CheckDefMD5(arg0);
        return 0;
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    private static int StartFrame(System.IntPtr L)
    {
        LuaScriptMgr.CheckArgsCount(L, 2);
        Mango.Net.ServerProxy obj = (Mango.Net.ServerProxy)LuaScriptMgr.GetNetObjectSelf(L, 1, "Mango.Net.ServerProxy");
        // Slot 2 is narrowed to uint, so only non-negative whole numbers arrive unchanged.
        uint arg0 = (uint)LuaScriptMgr.GetNumber(L, 2);
        obj.StartFrame(arg0);
        return 0;
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    private static int GetTimestamp(System.IntPtr L)
    {
        LuaScriptMgr.CheckArgsCount(L, 1);
        Mango.Net.ServerProxy obj = (Mango.Net.ServerProxy)LuaScriptMgr.GetNetObjectSelf(L, 1, "Mango.Net.ServerProxy");
        // The call's result, if any, is not pushed, so the script receives no return value.
        obj.GetTimestamp();
        return 0;
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    private static int CheckAndUpdateCellWhenRelogin(System.IntPtr L)
    {
        LuaScriptMgr.CheckArgsCount(L, 1);
        Mango.Net.ServerProxy obj = (Mango.Net.ServerProxy)LuaScriptMgr.GetNetObjectSelf(L, 1, "Mango.Net.ServerProxy");
        // Takes no arguments beyond the object and returns nothing to Lua.
        obj.CheckAndUpdateCellWhenRelogin();
        return 0;
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    private static int Update(System.IntPtr L)
    {
        LuaScriptMgr.CheckArgsCount(L, 1);
        Mango.Net.ServerProxy obj = (Mango.Net.ServerProxy)LuaScriptMgr.GetNetObjectSelf(L, 1, "Mango.Net.ServerProxy");
        // Takes only the object. The script must call it itself whenever it wants the proxy's
        // Update to run.
        obj.Update();
        return 0;
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    private static int SendReConnectKey(System.IntPtr L)
    {
        LuaScriptMgr.CheckArgsCount(L, 1);
        Mango.Net.ServerProxy obj = (Mango.Net.ServerProxy)LuaScriptMgr.GetNetObjectSelf(L, 1, "Mango.Net.ServerProxy");
        // The bool result is pushed, so the script can test whether the call succeeded.
        bool o = obj.SendReConnectKey();
        LuaScriptMgr.Push(L, o);
        return 1;
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    private static int ReConnectKeyHandler(System.IntPtr L)
    {
        LuaScriptMgr.CheckArgsCount(L, 2);
        Mango.Net.ServerProxy obj = (Mango.Net.ServerProxy)LuaScriptMgr.GetNetObjectSelf(L, 1, "Mango.Net.ServerProxy");
        // The single string argument from slot 2 is passed straight through to the handler.
        string arg0 = LuaScriptMgr.GetLuaString(L, 2);
        obj.ReConnectKeyHandler(arg0);
        return 0;
    }
}
