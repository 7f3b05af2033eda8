// Stand-in for uLua (not uLua's code): LuaScriptMgr's push and read helpers, the overloads the project's
// wraps call, written from those callers and done on KeraLua (Lua 5.4).
using System;
using System.Collections;
using KeraLua;
using LuaInterface;
using LuaFunction = LuaInterface.LuaFunction;

public partial class LuaScriptMgr
{
    static ObjectTranslator Get(IntPtr L, out Lua state)
    {
        state = Lua.FromIntPtr(L);
        return ObjectTranslator.FromState(L);
    }

    static void PushVar(IntPtr L, object o)
    {
        Lua state;
        Get(L, out state).PushVar(state, o);
    }

    /// <summary>
    /// Pushes a string (nil for null).
    /// </summary>
    public static void Push(IntPtr L, string s)
    {
        PushVar(L, s);
    }

    /// <summary>
    /// Pushes a boolean.
    /// </summary>
    public static void Push(IntPtr L, bool b)
    {
        Lua.FromIntPtr(L).PushBoolean(b);
    }

    /// <summary>
    /// Pushes an integer.
    /// </summary>
    public static void Push(IntPtr L, int n)
    {
        Lua.FromIntPtr(L).PushInteger(n);
    }

    /// <summary>
    /// Pushes an integer.
    /// </summary>
    public static void Push(IntPtr L, uint n)
    {
        Lua.FromIntPtr(L).PushInteger(n);
    }

    /// <summary>
    /// Pushes an integer (wrapping above long's range).
    /// </summary>
    public static void Push(IntPtr L, ulong n)
    {
        Lua.FromIntPtr(L).PushInteger(unchecked((long)n));
    }

    /// <summary>
    /// Pushes a number (an integral one as a Lua integer).
    /// </summary>
    public static void Push(IntPtr L, float n)
    {
        ObjectTranslator.PushNumber(Lua.FromIntPtr(L), n);
    }

    /// <summary>
    /// Pushes a System.Type as userdata.
    /// </summary>
    public static void Push(IntPtr L, Type t)
    {
        PushVar(L, t);
    }

    /// <summary>
    /// Pushes an enum value as userdata (one per value while it lives, so it can key a table).
    /// </summary>
    public static void Push(IntPtr L, Enum e)
    {
        PushVar(L, e);
    }

    /// <summary>
    /// Pushes a delegate as userdata.
    /// </summary>
    public static void Push(IntPtr L, Delegate d)
    {
        PushVar(L, d);
    }

    /// <summary>
    /// Pushes an engine object as userdata; nil when it is null or destroyed.
    /// </summary>
    public static void Push(IntPtr L, UnityEngine.Object o)
    {
        PushVar(L, o);
    }

    /// <summary>
    /// Pushes an enumerator as userdata.
    /// </summary>
    public static void Push(IntPtr L, IEnumerator e)
    {
        PushVar(L, e);
    }

    /// <summary>
    /// Pushes a vector as a table {x, y}.
    /// </summary>
    public static void Push(IntPtr L, UnityEngine.Vector2 v)
    {
        PushVar(L, v);
    }

    /// <summary>
    /// Pushes a vector as a table {x, y, z}.
    /// </summary>
    public static void Push(IntPtr L, UnityEngine.Vector3 v)
    {
        PushVar(L, v);
    }

    /// <summary>
    /// Pushes the table itself.
    /// </summary>
    public static void Push(IntPtr L, LuaTable t)
    {
        PushVar(L, t);
    }

    /// <summary>
    /// Pushes an object as userdata (nil for null); strings, numbers and booleans as Lua values.
    /// </summary>
    public static void PushObject(IntPtr L, object o)
    {
        PushVar(L, o);
    }

    /// <summary>
    /// Pushes a boxed value (a struct such as DateTime or KeyValuePair) as userdata.
    /// </summary>
    public static void PushValue(IntPtr L, object o)
    {
        PushVar(L, o);
    }

    /// <summary>
    /// Pushes any value in the form Lua best holds it (see PushObject).
    /// </summary>
    public static void PushVarObject(IntPtr L, object o)
    {
        PushVar(L, o);
    }

    /// <summary>
    /// Pushes an array as a 1-based table (nil for null).
    /// </summary>
    public static void PushArray(IntPtr L, Array array)
    {
        PushVar(L, array);
    }

    /// <summary>
    /// The C# object of the userdata at index; null when the value is not such a userdata.
    /// </summary>
    public static object GetLuaObject(IntPtr L, int index)
    {
        Lua state;
        return Get(L, out state).GetObject(state, index);
    }

    /// <summary>
    /// The value at index as type t (numbers converted, enums from numbers, tables to arrays); null
    /// for nil; a Lua error when it cannot be a t.
    /// </summary>
    public static object GetNetObject(IntPtr L, int index, Type t)
    {
        Lua state;
        return Get(L, out state).GetAs(state, index, t);
    }

    /// <summary>
    /// The object a method is called on; a Lua error when it is not a C# object.
    /// </summary>
    public static object GetNetObjectSelf(IntPtr L, int index, string typeName)
    {
        Lua state;
        object o = Get(L, out state).GetObject(state, index);
        if (o == null)
        {
            throw new LuaScriptException(string.Format("expected {0} as self, got {1}", typeName, state.TypeName(index)));
        }
        return o;
    }

    /// <summary>
    /// The engine object at index as type t; null for nil.
    /// </summary>
    public static UnityEngine.Object GetUnityObject(IntPtr L, int index, Type t)
    {
        return (UnityEngine.Object)GetNetObject(L, index, t);
    }

    /// <summary>
    /// The engine object a method is called on; a Lua error when it is missing or destroyed.
    /// </summary>
    public static object GetUnityObjectSelf(IntPtr L, int index, string typeName)
    {
        object o = GetNetObjectSelf(L, index, typeName);
        UnityEngine.Object unityObject = o as UnityEngine.Object;
        if (unityObject != null && unityObject == null)
        {
            throw new LuaScriptException(typeName + " object has been destroyed");
        }
        return o;
    }

    /// <summary>
    /// The number at index; a Lua error when it is not a number.
    /// </summary>
    public static double GetNumber(IntPtr L, int index)
    {
        Lua state = Lua.FromIntPtr(L);
        if (!state.IsNumber(index))
        {
            throw new LuaScriptException(string.Format("bad argument #{0} (number expected, got {1})", index, state.TypeName(index)));
        }
        return state.ToNumber(index);
    }

    /// <summary>
    /// The boolean at index (nil reads as false); a Lua error for other types.
    /// </summary>
    public static bool GetBoolean(IntPtr L, int index)
    {
        Lua state = Lua.FromIntPtr(L);
        LuaType type = state.Type(index);
        if (type != LuaType.Boolean && type != LuaType.Nil && type != LuaType.None)
        {
            throw new LuaScriptException(string.Format("bad argument #{0} (boolean expected, got {1})", index, state.TypeName(index)));
        }
        return state.ToBoolean(index);
    }

    /// <summary>
    /// The value at index as text: strings and numbers as Lua writes them, booleans, C# objects by
    /// ToString; null for nil.
    /// </summary>
    public static string GetLuaString(IntPtr L, int index)
    {
        Lua state;
        ObjectTranslator translator = Get(L, out state);
        switch (state.Type(index))
        {
            case LuaType.String:
                return state.ToString(index, false);
            case LuaType.Number:
                state.PushCopy(index);
                string text = state.ToString(-1, false);
                state.Pop(1);
                return text;
            case LuaType.Boolean:
                return state.ToBoolean(index) ? "true" : "false";
            case LuaType.Nil:
            case LuaType.None:
                return null;
            default:
                object o = translator.GetObject(state, index);
                return o != null ? o.ToString() : state.TypeName(index);
        }
    }

    /// <summary>
    /// The string (or number, as text) at index; null for nil; a Lua error for other types.
    /// </summary>
    public static string GetString(IntPtr L, int index)
    {
        Lua state = Lua.FromIntPtr(L);
        LuaType type = state.Type(index);
        if (type != LuaType.String && type != LuaType.Number && type != LuaType.Nil && type != LuaType.None)
        {
            throw new LuaScriptException(string.Format("bad argument #{0} (string expected, got {1})", index, state.TypeName(index)));
        }
        return GetLuaString(L, index);
    }

    /// <summary>
    /// Any value at index: numbers as double, strings, booleans, LuaTable, LuaFunction, C# objects.
    /// </summary>
    public static object GetVarObject(IntPtr L, int index)
    {
        Lua state;
        return Get(L, out state).GetVar(state, index);
    }

    /// <summary>
    /// The count values from index start on, read as by GetVarObject.
    /// </summary>
    public static object[] GetParamsObject(IntPtr L, int start, int count)
    {
        object[] values = new object[Math.Max(count, 0)];
        for (int i = 0; i < values.Length; i++)
        {
            values[i] = GetVarObject(L, start + i);
        }
        return values;
    }

    /// <summary>
    /// The count values from index start on, read as by GetLuaString.
    /// </summary>
    public static string[] GetParamsString(IntPtr L, int start, int count)
    {
        string[] values = new string[Math.Max(count, 0)];
        for (int i = 0; i < values.Length; i++)
        {
            values[i] = GetLuaString(L, start + i);
        }
        return values;
    }

    /// <summary>
    /// The 1-based table of numbers at index as an array of T; null for nil.
    /// </summary>
    public static T[] GetArrayNumber<T>(IntPtr L, int index)
    {
        Lua state;
        return (T[])Get(L, out state).GetArray(state, index, typeof(T));
    }

    /// <summary>
    /// The Lua function at index, to call later and Release; null for nil.
    /// </summary>
    public static LuaFunction GetLuaFunction(IntPtr L, int index)
    {
        return (LuaFunction)GetNetObject(L, index, typeof(LuaFunction));
    }

    /// <summary>
    /// The Lua function at index (as GetLuaFunction).
    /// </summary>
    public static LuaFunction ToLuaFunction(IntPtr L, int index)
    {
        return GetLuaFunction(L, index);
    }

    /// <summary>
    /// The Lua table at index, to read later and Release; null for nil.
    /// </summary>
    public static LuaTable GetLuaTable(IntPtr L, int index)
    {
        return (LuaTable)GetNetObject(L, index, typeof(LuaTable));
    }

    /// <summary>
    /// The table {x, y} at index as a vector.
    /// </summary>
    public static UnityEngine.Vector2 GetVector2(IntPtr L, int index)
    {
        return new UnityEngine.Vector2(GetField(L, index, "x"), GetField(L, index, "y"));
    }

    /// <summary>
    /// The table {x, y, z} at index as a vector.
    /// </summary>
    public static UnityEngine.Vector3 GetVector3(IntPtr L, int index)
    {
        return new UnityEngine.Vector3(GetField(L, index, "x"), GetField(L, index, "y"), GetField(L, index, "z"));
    }

    /// <summary>
    /// The table {r, g, b, a} at index as a colour (a missing a is 1).
    /// </summary>
    public static UnityEngine.Color GetColor(IntPtr L, int index)
    {
        Lua state = Lua.FromIntPtr(L);
        float a = 1f;
        if (state.Type(index) == LuaType.Table)
        {
            int table = state.AbsIndex(index);
            state.PushString("a");
            state.RawGet(table);
            if (state.IsNumber(-1))
            {
                a = (float)state.ToNumber(-1);
            }
            state.Pop(1);
        }
        return new UnityEngine.Color(GetField(L, index, "r"), GetField(L, index, "g"), GetField(L, index, "b"), a);
    }

    /// <summary>
    /// A numeric field of the table at index; a Lua error when the value is not such a table.
    /// </summary>
    static float GetField(IntPtr L, int index, string name)
    {
        Lua state = Lua.FromIntPtr(L);
        if (state.Type(index) != LuaType.Table)
        {
            throw new LuaScriptException(string.Format("bad argument #{0} (table expected, got {1})", index, state.TypeName(index)));
        }
        int table = state.AbsIndex(index);
        state.PushString(name);
        state.RawGet(table);
        double value = state.IsNumber(-1) ? state.ToNumber(-1) : 0;
        state.Pop(1);
        return (float)value;
    }
}
