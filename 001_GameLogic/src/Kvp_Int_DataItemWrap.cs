/*
 * Exposes KeyValuePair<Int32, GameLogic.LuaGameDataItem> to Lua under the global name
 * Kvp_Int_DataItem. Register passes RegisterLib two tables. The method table holds New, ToString,
 * GetClassType and the __tostring metamethod. The field table holds Key and Value, whose setter
 * slots are null, so scripts can read a pair but not assign to either half. Every callback
 * receives the Lua state L, reads its arguments from stack slots starting at 1, pushes its results
 * and returns how many values it pushed.
 */
using System;
using System.Collections.Generic;
using LuaInterface;

public class Kvp_Int_DataItemWrap
{
    /// <summary>
    /// Cached Type object that GetClassType pushes, so every call hands scripts the same instance.
    /// </summary>
    static Type classType = typeof(KeyValuePair<Int32, GameLogic.LuaGameDataItem>);

    public static void Register(IntPtr L)
    {
        LuaMethod[] regs1 = new LuaMethod[]
        {
            new LuaMethod("ToString", ToString),
            new LuaMethod("New", _CreateKvp_Int_DataItem),
            new LuaMethod("GetClassType", GetClassType),
            new LuaMethod("__tostring", Lua_ToString),
        };

        LuaField[] regs2 = new LuaField[]
        {
            new LuaField("Key", get_Key, null),
            new LuaField("Value", get_Value, null),
        };

        // The trailing null means no base type is registered for the pair.
        LuaScriptMgr.RegisterLib(L, "Kvp_Int_DataItem", typeof(KeyValuePair<Int32, GameLogic.LuaGameDataItem>), regs1, regs2, null);
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static Int32 _CreateKvp_Int_DataItem(IntPtr L)
    {
        // The argument count picks the form: 2 builds a filled pair, 0 a default pair, and any
        // other count raises a Lua error.
        Int32 count = LuaDLL.lua_gettop(L);

        if (count == 2)
        {
            // A Lua number arrives as a double and the cast truncates toward zero, so New(7.9,
            // item) gives Key 7.
            Int32 arg0 = (Int32)LuaScriptMgr.GetNumber(L, 1);
            GameLogic.LuaGameDataItem arg1 = (GameLogic.LuaGameDataItem)LuaScriptMgr.GetNetObject(L, 2, typeof(GameLogic.LuaGameDataItem));
            KeyValuePair<Int32, GameLogic.LuaGameDataItem> obj = new KeyValuePair<Int32, GameLogic.LuaGameDataItem>(arg0, arg1);
            LuaScriptMgr.PushValue(L, obj);
            return 1;
        }
        else if (count == 0)
        {
            // A default pair has Key 0 and Value null.
            LuaScriptMgr.PushValue(L, new KeyValuePair<Int32, GameLogic.LuaGameDataItem>());
            return 1;
        }
        else
        {
            LuaDLL.luaL_error(L, "invalid arguments to method: KeyValuePair<int,GameLogic.LuaGameDataItem>.New");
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
        object o = LuaScriptMgr.GetLuaObject(L, 1);

        // A null here means slot 1 holds no bound pair. A plain table is reported as an unknown
        // member, and any other value, such as nil, as indexing nil.
        if (o == null)
        {
            LuaTypes types = LuaDLL.lua_type(L, 1);

            if (types == LuaTypes.LUA_TTABLE)
                LuaDLL.luaL_error(L, "unknown member name Key");
            else
                LuaDLL.luaL_error(L, "attempt to index Key on a nil value");
        }

        KeyValuePair<Int32, GameLogic.LuaGameDataItem> pair = (KeyValuePair<Int32, GameLogic.LuaGameDataItem>)o;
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

        KeyValuePair<Int32, GameLogic.LuaGameDataItem> pair = (KeyValuePair<Int32, GameLogic.LuaGameDataItem>)o;
        // Key goes out as an Int32 through Push, while Value goes out as an object through
        // PushObject.
        LuaScriptMgr.PushObject(L, pair.Value);
        return 1;
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static Int32 Lua_ToString(IntPtr L)
    {
        // This backs __tostring. A bound pair prints through its .NET ToString, and anything else
        // prints the fixed fallback text.
        object obj = LuaScriptMgr.GetLuaObject(L, 1);

        if (obj != null)
            LuaScriptMgr.Push(L, obj.ToString());
        else
            LuaScriptMgr.Push(L, "Table: Kvp_Int_DataItem");

        return 1;
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static Int32 ToString(IntPtr L)
    {
        LuaScriptMgr.CheckArgsCount(L, 1);

        // GetNetObjectSelf reads slot 1 as self and uses the given type name in its error text.
        // .NET formats a pair as "[key, value]", so Key 3 prints as "[3, " followed by the item's
        // own ToString and "]".
        KeyValuePair<Int32, GameLogic.LuaGameDataItem> obj = (KeyValuePair<Int32, GameLogic.LuaGameDataItem>)LuaScriptMgr.GetNetObjectSelf(L, 1, "KeyValuePair<int,GameLogic.LuaGameDataItem>");
        string str = obj.ToString();
        LuaScriptMgr.Push(L, str);
        return 1;
    }
}
