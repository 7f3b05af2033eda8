// Stand-in for uLua (not uLua's code): LuaScriptMgr, LuaMethod and LuaField in the global namespace, as
// the project's wraps and LuaSystem call them, written from those callers and done on KeraLua (Lua 5.4).
// Scripts come from Lua.zip in <persistentDataPath>/AssetBundles/, for DoFile and for require.
using System;
using System.Collections;
using System.IO;
using KeraLua;
using LuaInterface;
using LuaFunction = LuaInterface.LuaFunction;

/// <summary>
/// A C# function registered under a name (a method of a wrapped type, or a static function).
/// </summary>
public class LuaMethod
{
    /// <summary>
    /// The name Lua calls it by.
    /// </summary>
    public string name;

    /// <summary>
    /// The function; it reads its arguments from the stack and returns how many results it pushed.
    /// </summary>
    public LuaCSFunction func;

    /// <summary>
    /// Pairs the name with the function.
    /// </summary>
    public LuaMethod(string name, LuaCSFunction func)
    {
        this.name = name;
        this.func = func;
    }
}

/// <summary>
/// A field of a wrapped type: the getter is called as (self, key), the setter as (self, key, value).
/// </summary>
public class LuaField
{
    /// <summary>
    /// The field's name in Lua.
    /// </summary>
    public string name;

    /// <summary>
    /// Pushes the value; self is at index 1.
    /// </summary>
    public LuaCSFunction getter;

    /// <summary>
    /// Reads the value at index 3; null for a read-only field.
    /// </summary>
    public LuaCSFunction setter;

    /// <summary>
    /// Pairs the name with its accessors.
    /// </summary>
    public LuaField(string name, LuaCSFunction getter, LuaCSFunction setter)
    {
        this.name = name;
        this.getter = getter;
        this.setter = setter;
    }
}

/// <summary>
/// Owns one Lua state: loads scripts from Lua.zip, calls Lua functions from C#, and (statically) gives
/// the wraps their registration, push and read helpers.
/// </summary>
public partial class LuaScriptMgr
{
    readonly ObjectTranslator translator;

    /// <summary>
    /// The state's globals by dotted path, and new tables.
    /// </summary>
    public LuaState lua;

    /// <summary>
    /// Opens a Lua 5.4 state with the standard libraries and the C# object support; require and
    /// DoFile read from &lt;persistentDataPath&gt;/AssetBundles/Lua.zip. Strings cross in UTF-8.
    /// </summary>
    public LuaScriptMgr()
    {
        string zipPath = Path.Combine(UnityEngine.Application.persistentDataPath, "AssetBundles", "Lua.zip");
        translator = new ObjectTranslator(new Lua(true) { Encoding = System.Text.Encoding.UTF8 }, zipPath);
        lua = new LuaState(translator);
    }

    /// <summary>
    /// Registers the wraps through the project's LuaBinder.
    /// </summary>
    public void Start()
    {
        LuaBinder.Bind(translator.lua.Handle);
    }

    /// <summary>
    /// Runs a script from Lua.zip (a path such as "GameLogic/LuaDefine.lua") and returns its results.
    /// A missing file or a Lua error is thrown as LuaScriptException.
    /// </summary>
    public object[] DoFile(string fileName)
    {
        byte[] source = translator.ReadScript(fileName);
        if (source == null)
        {
            throw new LuaScriptException("cannot open " + fileName + " in Lua.zip");
        }
        Lua state = translator.lua;
        int oldTop = state.GetTop();
        translator.PushTraceback(state);
        LuaStatus status = state.LoadBuffer(source, "@" + fileName);
        if (status == LuaStatus.OK)
        {
            status = state.PCall(0, -1, oldTop + 1);
        }
        if (status != LuaStatus.OK)
        {
            string message = state.ToString(-1, false);
            state.SetTop(oldTop);
            throw new LuaScriptException(message, true);
        }
        object[] results = new object[state.GetTop() - oldTop - 1];
        for (int i = 0; i < results.Length; i++)
        {
            results[i] = translator.GetVar(state, oldTop + 2 + i);
        }
        state.SetTop(oldTop);
        return results;
    }

    /// <summary>
    /// Calls the function at a dotted path ("Module.Func") with the arguments and returns its results;
    /// null, with an error logged, when there is no such function.
    /// </summary>
    public object[] CallLuaFunction(string name, params object[] args)
    {
        LuaFunction function = GetLuaFunction(name);
        if (function == null)
        {
            UnityEngine.Debug.LogError("Lua function " + name + " not found");
            return null;
        }
        try
        {
            return function.Call(args);
        }
        finally
        {
            function.Release();
        }
    }

    /// <summary>
    /// The function at a dotted path, to call later and Release; null when there is none.
    /// </summary>
    public LuaFunction GetLuaFunction(string name)
    {
        return lua.GetFunction(name);
    }

    /// <summary>
    /// Per-frame work: a step of Lua's garbage collector, which also lets go of C# objects.
    /// </summary>
    public void Update()
    {
        translator.lua.GarbageCollector(LuaGC.Step, 0);
    }

    /// <summary>
    /// Late per-frame work: none in this stand-in.
    /// </summary>
    public void LateUpate()
    {
    }

    /// <summary>
    /// Fixed-step work: none in this stand-in.
    /// </summary>
    public void FixedUpdate()
    {
    }

    /// <summary>
    /// Closes the state; the manager is unusable afterwards.
    /// </summary>
    public void Destroy()
    {
        if (!translator.isDestroyed)
        {
            translator.lua.Close();
            translator.Destroy();
        }
        lua = null;
    }

    /// <summary>
    /// Registers a type: a class table at the dotted libName holding regs (with "New" also reached
    /// by calling the table) and the static fields, and the metatable of t's objects, whose methods
    /// and fields fall back to those of the nearest registered baseType.
    /// </summary>
    public static void RegisterLib(IntPtr L, string libName, Type t, LuaMethod[] regs, LuaField[] fields, Type baseType)
    {
        ObjectTranslator.FromState(L).Register(libName, t, regs, fields, baseType);
    }

    /// <summary>
    /// Registers a table of static functions at the dotted libName.
    /// </summary>
    public static void RegisterLib(IntPtr L, string libName, LuaMethod[] regs)
    {
        ObjectTranslator.FromState(L).RegisterStatic(libName, regs);
    }

    /// <summary>
    /// Registers an enum: every entry but the last is a value read as a field (Vocation.Mage), the
    /// last is the IntToEnum function.
    /// </summary>
    public static void RegisterLib(IntPtr L, string libName, Type enumType, LuaMethod[] enums)
    {
        LuaField[] fields = new LuaField[enums.Length - 1];
        for (int i = 0; i < fields.Length; i++)
        {
            fields[i] = new LuaField(enums[i].name, enums[i].func, null);
        }
        LuaMethod[] regs = new LuaMethod[] { enums[enums.Length - 1] };
        ObjectTranslator.FromState(L).Register(libName, enumType, regs, fields, null);
    }

    /// <summary>
    /// Throws a Lua error unless the call has exactly count arguments.
    /// </summary>
    public static void CheckArgsCount(IntPtr L, int count)
    {
        int top = Lua.FromIntPtr(L).GetTop();
        if (top != count)
        {
            throw new LuaScriptException(string.Format("no overload for method takes '{0}' arguments", top));
        }
    }

    /// <summary>
    /// Whether the values from index begin on can be read as the types, one by one (picks overloads).
    /// </summary>
    public static bool CheckTypes(IntPtr L, int begin, params Type[] types)
    {
        Lua state = Lua.FromIntPtr(L);
        ObjectTranslator translator = ObjectTranslator.FromState(L);
        for (int i = 0; i < types.Length; i++)
        {
            if (!translator.Matches(state, begin + i, types[i]))
            {
                return false;
            }
        }
        return true;
    }
}
