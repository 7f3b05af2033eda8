/*
 * Exposes KeyValuePair<Int32, Int32> to Lua as Kvp_Int_Int. Register publishes a method table
 * (New, ToString, GetClassType, __tostring) and a field table in which Key and Value have getters
 * but null setters, so pairs are read-only through these fields. Callbacks read their arguments
 * from Lua stack slots starting at 1 and return the number of values they pushed.
 */
using System;
using System.Collections.Generic;
using LuaInterface;

public class Kvp_Int_IntWrap
{
    static Type classType = typeof(KeyValuePair<Int32, Int32>);

    public static void Register(IntPtr L)
    {
        LuaMethod[] regs1 = new LuaMethod[]
        {
            new LuaMethod("ToString", ToString),
            new LuaMethod("New", _CreateKvp_Int_Int),
            new LuaMethod("GetClassType", GetClassType),
            new LuaMethod("__tostring", Lua_ToString),
        };

        LuaField[] regs2 = new LuaField[]
        {
            new LuaField("Key", get_Key, null),
            new LuaField("Value", get_Value, null),
        };

        LuaScriptMgr.RegisterLib(L, "Kvp_Int_Int", typeof(KeyValuePair<Int32, Int32>), regs1, regs2, null);
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static Int32 _CreateKvp_Int_Int(IntPtr L)
    {
        // The argument count selects the form: New(k, v), New() for the default pair, and any
        // other count is a Lua error.
        Int32 count = LuaDLL.lua_gettop(L);

        if (count == 2)
        {
            // Both numbers are truncated toward zero, so New(2.5, -1.5) yields Key 2 and Value -1.
            Int32 arg0 = (Int32)LuaScriptMgr.GetNumber(L, 1);
            Int32 arg1 = (Int32)LuaScriptMgr.GetNumber(L, 2);
            KeyValuePair<Int32, Int32> obj = new KeyValuePair<Int32, Int32>(arg0, arg1);
            LuaScriptMgr.PushValue(L, obj);
            return 1;
        }
        else if (count == 0)
        {
            // The default pair is Key 0, Value 0.
            LuaScriptMgr.PushValue(L, new KeyValuePair<Int32, Int32>());
            return 1;
        }
        else
        {
            LuaDLL.luaL_error(L, "invalid arguments to method: KeyValuePair<int,int>.New");
        }

        return 0;
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static Int32 GetClassType(IntPtr L)
    {
        LuaScriptMgr.Push(L, classType);
        return 1;
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static Int32 get_Key(IntPtr L)
    {
        // GetLuaObject maps slot 1 back to the boxed pair. A null result takes the error branch,
        // worded by whether slot 1 is a table.
        object o = LuaScriptMgr.GetLuaObject(L, 1);

        if (o == null)
        {
            LuaTypes types = LuaDLL.lua_type(L, 1);

            if (types == LuaTypes.LUA_TTABLE)
                LuaDLL.luaL_error(L, "unknown member name Key");
            else
                LuaDLL.luaL_error(L, "attempt to index Key on a nil value");
        }

        // Unboxing copies the struct, so the getter reads a snapshot of the pair.
        KeyValuePair<Int32, Int32> pair = (KeyValuePair<Int32, Int32>)o;
        LuaScriptMgr.Push(L, pair.Key);
        return 1;
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static Int32 get_Value(IntPtr L)
    {
        object o = LuaScriptMgr.GetLuaObject(L, 1);

        if (o == null)
        {
            LuaTypes types = LuaDLL.lua_type(L, 1);

            if (types == LuaTypes.LUA_TTABLE)
                LuaDLL.luaL_error(L, "unknown member name Value");
            else
                LuaDLL.luaL_error(L, "attempt to index Value on a nil value");
        }

        KeyValuePair<Int32, Int32> pair = (KeyValuePair<Int32, Int32>)o;
        // Here Value is numeric, so it also goes out through Push.
        LuaScriptMgr.Push(L, pair.Value);
        return 1;
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static Int32 Lua_ToString(IntPtr L)
    {
        // This is used as __tostring. A bound pair prints like "[2, -1]"; otherwise the fixed
        // fallback text is printed.
        object obj = LuaScriptMgr.GetLuaObject(L, 1);

        if (obj != null)
            LuaScriptMgr.Push(L, obj.ToString());
        else
            LuaScriptMgr.Push(L, "Table: Kvp_Int_Int");

        return 1;
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static Int32 ToString(IntPtr L)
    {
        LuaScriptMgr.CheckArgsCount(L, 1);

        // CheckArgsCount has already required exactly one argument, and that argument must be the
        // pair itself.
        KeyValuePair<Int32, Int32> obj = (KeyValuePair<Int32, Int32>)LuaScriptMgr.GetNetObjectSelf(L, 1, "KeyValuePair<int,int>");
        string str = obj.ToString();
        LuaScriptMgr.Push(L, str);
        return 1;
    }
}
