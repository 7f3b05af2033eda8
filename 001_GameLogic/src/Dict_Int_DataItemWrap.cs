/// <summary>
/// Exposes a generic Dictionary keyed by int and holding GameLogic.LuaGameDataItem values to Lua
/// scripts through static callbacks that LuaScriptMgr calls with the Lua state pointer. Register
/// must run first: it pairs each Lua-visible name with a callback and gives Count, Comparer, Keys
/// and Values getters but no setters, so Lua can read these four fields but not assign them. Each
/// callback reads its receiver from stack slot 1 and any further arguments from slots 2 onward,
/// calls the matching .NET member, pushes its results, and returns how many values it pushed. The
/// only shared state is the cached Type that GetClassType hands back.
/// </summary>
public class Dict_Int_DataItemWrap
{
    public Dict_Int_DataItemWrap()
    {
    }
    /// <summary>
    /// Cached once per AppDomain so GetClassType can push the closed generic type without building
    /// it again on every call.
    /// </summary>
    static System.Type classType = typeof(System.Collections.Generic.Dictionary<int, GameLogic.LuaGameDataItem>);
    public static void Register(System.IntPtr L)
    {
        // Each entry binds a Lua-side name to a callback; "New" is the Lua name for the
        // constructor dispatcher, and the indexer appears as explicit get_Item and set_Item calls.
        LuaMethod[] regs = new LuaMethod[] {
            new LuaMethod("get_Item", get_Item),
            new LuaMethod("set_Item", set_Item),
            new LuaMethod("Add", Add),
            new LuaMethod("Clear", Clear),
            new LuaMethod("ContainsKey", ContainsKey),
            new LuaMethod("ContainsValue", ContainsValue),
            new LuaMethod("GetObjectData", GetObjectData),
            new LuaMethod("OnDeserialization", OnDeserialization),
            new LuaMethod("Remove", Remove),
            new LuaMethod("TryGetValue", TryGetValue),
            new LuaMethod("GetEnumerator", GetEnumerator),
            new LuaMethod("New", _CreateDict_Int_DataItem),
            new LuaMethod("GetClassType", GetClassType),
        };

        // The setter slot is null for all four fields, so only reads are bound; Keys and Values
        // hand Lua the dictionary's live collection views.
        LuaField[] fields = new LuaField[] {
            new LuaField("Count", get_Count, null),
            new LuaField("Comparer", get_Comparer, null),
            new LuaField("Keys", get_Keys, null),
            new LuaField("Values", get_Values, null),
        };

        // Registers the library under the Lua name Dict_Int_DataItem with System.Object as its
        // base type, joining the method and field tables built above.
        LuaScriptMgr.RegisterLib(L, "Dict_Int_DataItem", typeof(System.Collections.Generic.Dictionary<int, GameLogic.LuaGameDataItem>), regs, fields, typeof(System.Object));
    }

    /// <summary>
    /// Picks a Dictionary constructor from the number and types of the Lua arguments, testing the
    /// branches in order so the first match wins; a lone number is tried as a capacity before the
    /// IDictionary and comparer tests run. Pushes the new dictionary and returns 1, or raises a Lua
    /// error when nothing matches.
    /// </summary>
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int _CreateDict_Int_DataItem(System.IntPtr L)
    {
        int count = LuaInterface.LuaDLL.lua_gettop(L);

        // No arguments gives an empty dictionary with the default int comparer.
        if (count == 0)
        {
            System.Collections.Generic.Dictionary<int, GameLogic.LuaGameDataItem> obj = new System.Collections.Generic.Dictionary<int, GameLogic.LuaGameDataItem>();
            LuaScriptMgr.PushObject(L, obj);
            return 1;
        }
        else if (count == 1 && LuaScriptMgr.CheckTypes(L, 1, typeof(int)))
        {
            // Lua passes a number, and the int cast drops any fraction, so New(10.7) asks for an
            // initial capacity of 10; a negative capacity makes the Dictionary constructor throw.
            int arg0 = (int)LuaScriptMgr.GetNumber(L, 1);
            System.Collections.Generic.Dictionary<int, GameLogic.LuaGameDataItem> obj = new System.Collections.Generic.Dictionary<int, GameLogic.LuaGameDataItem>(arg0);
            LuaScriptMgr.PushObject(L, obj);
            return 1;
        }
        else if (count == 1 && LuaScriptMgr.CheckTypes(L, 1, typeof(System.Collections.Generic.IDictionary<int, GameLogic.LuaGameDataItem>)))
        {
            // Copies every entry of the given dictionary into the new one, so later changes to
            // either leave the other alone; a duplicate key under the new comparer makes the
            // constructor throw.
            System.Collections.Generic.IDictionary<int, GameLogic.LuaGameDataItem> arg0 = (System.Collections.Generic.IDictionary<int, GameLogic.LuaGameDataItem>)LuaScriptMgr.GetNetObject(L, 1, typeof(System.Collections.Generic.IDictionary<int, GameLogic.LuaGameDataItem>));
            System.Collections.Generic.Dictionary<int, GameLogic.LuaGameDataItem> obj = new System.Collections.Generic.Dictionary<int, GameLogic.LuaGameDataItem>(arg0);
            LuaScriptMgr.PushObject(L, obj);
            return 1;
        }
        else if (count == 1 && LuaScriptMgr.CheckTypes(L, 1, typeof(System.Collections.Generic.IEqualityComparer<int>)))
        {
            // A single comparer argument sets how int keys are matched while keeping the default
            // capacity.
            System.Collections.Generic.IEqualityComparer<int> arg0 = (System.Collections.Generic.IEqualityComparer<int>)LuaScriptMgr.GetNetObject(L, 1, typeof(System.Collections.Generic.IEqualityComparer<int>));
            System.Collections.Generic.Dictionary<int, GameLogic.LuaGameDataItem> obj = new System.Collections.Generic.Dictionary<int, GameLogic.LuaGameDataItem>(arg0);
            LuaScriptMgr.PushObject(L, obj);
            return 1;
        }
        else if (count == 2 && LuaScriptMgr.CheckTypes(L, 1, typeof(int), typeof(System.Collections.Generic.IEqualityComparer<int>)))
        {
            // Two arguments, a capacity and then a comparer, in that order; reversed arguments
            // fail every branch and fall through to the error.
            int arg0 = (int)LuaScriptMgr.GetNumber(L, 1);
            System.Collections.Generic.IEqualityComparer<int> arg1 = (System.Collections.Generic.IEqualityComparer<int>)LuaScriptMgr.GetNetObject(L, 2, typeof(System.Collections.Generic.IEqualityComparer<int>));
            System.Collections.Generic.Dictionary<int, GameLogic.LuaGameDataItem> obj = new System.Collections.Generic.Dictionary<int, GameLogic.LuaGameDataItem>(arg0, arg1);
            LuaScriptMgr.PushObject(L, obj);
            return 1;
        }
        else if (count == 2 && LuaScriptMgr.CheckTypes(L, 1, typeof(System.Collections.Generic.IDictionary<int, GameLogic.LuaGameDataItem>), typeof(System.Collections.Generic.IEqualityComparer<int>)))
        {
            // Copies the source entries while using the supplied comparer for the new dictionary's
            // key matching.
            System.Collections.Generic.IDictionary<int, GameLogic.LuaGameDataItem> arg0 = (System.Collections.Generic.IDictionary<int, GameLogic.LuaGameDataItem>)LuaScriptMgr.GetNetObject(L, 1, typeof(System.Collections.Generic.IDictionary<int, GameLogic.LuaGameDataItem>));
            System.Collections.Generic.IEqualityComparer<int> arg1 = (System.Collections.Generic.IEqualityComparer<int>)LuaScriptMgr.GetNetObject(L, 2, typeof(System.Collections.Generic.IEqualityComparer<int>));
            System.Collections.Generic.Dictionary<int, GameLogic.LuaGameDataItem> obj = new System.Collections.Generic.Dictionary<int, GameLogic.LuaGameDataItem>(arg0, arg1);
            LuaScriptMgr.PushObject(L, obj);
            return 1;
        }

        // Reached only when no overload matched; the message names the Lua-visible method so the
        // script author can see which call failed.
        LuaInterface.LuaDLL.luaL_error(L, "invalid arguments to method: Dictionary<int,GameLogic.LuaGameDataItem>.New");
        return 0;
    }

    /// <summary>
    /// Pushes the cached closed Dictionary type so Lua code can hand it to APIs that take a
    /// System.Type.
    /// </summary>
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int GetClassType(System.IntPtr L)
    {
        LuaScriptMgr.Push(L, classType);
        return 1;
    }

    /// <summary>
    /// Getter for Count: slot 1 holds the receiver, and a null result picks an error message by the
    /// Lua type of that slot, since a plain table means a missing member and anything else means
    /// indexing nil.
    /// </summary>
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int get_Count(System.IntPtr L)
    {
        // GetLuaObject fetches the .NET object behind slot 1; the following cast throws if that
        // object is some other type.
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        System.Collections.Generic.Dictionary<int, GameLogic.LuaGameDataItem> obj = (System.Collections.Generic.Dictionary<int, GameLogic.LuaGameDataItem>)o;

        if (obj == null)
        {
            LuaInterface.LuaTypes types = LuaInterface.LuaDLL.lua_type(L, 1);

            // A table in slot 1 means the script indexed an ordinary Lua table instead of a
            // wrapped dictionary, so the message reports an unknown member.
            if (types == LuaInterface.LuaTypes.LUA_TTABLE)
            {
                LuaInterface.LuaDLL.luaL_error(L, "unknown member name Count");
            }
            else
            {
                LuaInterface.LuaDLL.luaL_error(L, "attempt to index Count on a nil value");
            }
        }

        LuaScriptMgr.Push(L, obj.Count);
        return 1;
    }

    /// <summary>
    /// Getter for Comparer, with the same null handling as get_Count; a dictionary built with no
    /// comparer reports the default one for int.
    /// </summary>
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int get_Comparer(System.IntPtr L)
    {
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        System.Collections.Generic.Dictionary<int, GameLogic.LuaGameDataItem> obj = (System.Collections.Generic.Dictionary<int, GameLogic.LuaGameDataItem>)o;

        if (obj == null)
        {
            LuaInterface.LuaTypes types = LuaInterface.LuaDLL.lua_type(L, 1);

            if (types == LuaInterface.LuaTypes.LUA_TTABLE)
            {
                LuaInterface.LuaDLL.luaL_error(L, "unknown member name Comparer");
            }
            else
            {
                LuaInterface.LuaDLL.luaL_error(L, "attempt to index Comparer on a nil value");
            }
        }

        LuaScriptMgr.PushObject(L, obj.Comparer);
        return 1;
    }

    /// <summary>
    /// Getter for Keys: the pushed KeyCollection is a live view, so keys added later through Add or
    /// set_Item show up in it too.
    /// </summary>
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int get_Keys(System.IntPtr L)
    {
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        System.Collections.Generic.Dictionary<int, GameLogic.LuaGameDataItem> obj = (System.Collections.Generic.Dictionary<int, GameLogic.LuaGameDataItem>)o;

        if (obj == null)
        {
            LuaInterface.LuaTypes types = LuaInterface.LuaDLL.lua_type(L, 1);

            if (types == LuaInterface.LuaTypes.LUA_TTABLE)
            {
                LuaInterface.LuaDLL.luaL_error(L, "unknown member name Keys");
            }
            else
            {
                LuaInterface.LuaDLL.luaL_error(L, "attempt to index Keys on a nil value");
            }
        }

        LuaScriptMgr.PushObject(L, obj.Keys);
        return 1;
    }

    /// <summary>
    /// Getter for Values: a live ValueCollection, with the same receiver checks as the other
    /// getters.
    /// </summary>
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int get_Values(System.IntPtr L)
    {
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        System.Collections.Generic.Dictionary<int, GameLogic.LuaGameDataItem> obj = (System.Collections.Generic.Dictionary<int, GameLogic.LuaGameDataItem>)o;

        if (obj == null)
        {
            LuaInterface.LuaTypes types = LuaInterface.LuaDLL.lua_type(L, 1);

            if (types == LuaInterface.LuaTypes.LUA_TTABLE)
            {
                LuaInterface.LuaDLL.luaL_error(L, "unknown member name Values");
            }
            else
            {
                LuaInterface.LuaDLL.luaL_error(L, "attempt to index Values on a nil value");
            }
        }

        LuaScriptMgr.PushObject(L, obj.Values);
        return 1;
    }

    /// <summary>
    /// Indexer read: needs exactly the receiver and a key.
    /// </summary>
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int get_Item(System.IntPtr L)
    {
        LuaScriptMgr.CheckArgsCount(L, 2);
        System.Collections.Generic.Dictionary<int, GameLogic.LuaGameDataItem> obj = (System.Collections.Generic.Dictionary<int, GameLogic.LuaGameDataItem>)LuaScriptMgr.GetNetObjectSelf(L, 1, "Dictionary<int,GameLogic.LuaGameDataItem>");
        // The key is truncated to int, so a Lua key of 3.9 reads entry 3.
        int arg0 = (int)LuaScriptMgr.GetNumber(L, 2);
        // The Dictionary indexer throws KeyNotFoundException for a missing key; TryGetValue is the
        // call that does not throw.
        GameLogic.LuaGameDataItem o = obj[arg0];
        LuaScriptMgr.PushObject(L, o);
        return 1;
    }

    /// <summary>
    /// Indexer write taking receiver, key and value; it adds the key or overwrites an existing
    /// entry, and pushes nothing.
    /// </summary>
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int set_Item(System.IntPtr L)
    {
        LuaScriptMgr.CheckArgsCount(L, 3);
        System.Collections.Generic.Dictionary<int, GameLogic.LuaGameDataItem> obj = (System.Collections.Generic.Dictionary<int, GameLogic.LuaGameDataItem>)LuaScriptMgr.GetNetObjectSelf(L, 1, "Dictionary<int,GameLogic.LuaGameDataItem>");
        int arg0 = (int)LuaScriptMgr.GetNumber(L, 2);
        // GetNetObject unwraps slot 3 as LuaGameDataItem, so Lua nil stores a null value under the
        // key.
        GameLogic.LuaGameDataItem arg1 = (GameLogic.LuaGameDataItem)LuaScriptMgr.GetNetObject(L, 3, typeof(GameLogic.LuaGameDataItem));
        obj[arg0] = arg1;
        return 0;
    }

    /// <summary>
    /// Unlike set_Item, Dictionary.Add throws ArgumentException when the key is already present, so
    /// obj[5] = x succeeds twice while Add(5, x) twice fails the second time.
    /// </summary>
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int Add(System.IntPtr L)
    {
        LuaScriptMgr.CheckArgsCount(L, 3);
        System.Collections.Generic.Dictionary<int, GameLogic.LuaGameDataItem> obj = (System.Collections.Generic.Dictionary<int, GameLogic.LuaGameDataItem>)LuaScriptMgr.GetNetObjectSelf(L, 1, "Dictionary<int,GameLogic.LuaGameDataItem>");
        int arg0 = (int)LuaScriptMgr.GetNumber(L, 2);
        GameLogic.LuaGameDataItem arg1 = (GameLogic.LuaGameDataItem)LuaScriptMgr.GetNetObject(L, 3, typeof(GameLogic.LuaGameDataItem));
        obj.Add(arg0, arg1);
        return 0;
    }

    /// <summary>
    /// Removes every entry and leaves the comparer unchanged; collection views taken earlier
    /// through Keys or Values become empty as well.
    /// </summary>
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int Clear(System.IntPtr L)
    {
        LuaScriptMgr.CheckArgsCount(L, 1);
        System.Collections.Generic.Dictionary<int, GameLogic.LuaGameDataItem> obj = (System.Collections.Generic.Dictionary<int, GameLogic.LuaGameDataItem>)LuaScriptMgr.GetNetObjectSelf(L, 1, "Dictionary<int,GameLogic.LuaGameDataItem>");
        obj.Clear();
        return 0;
    }

    /// <summary>
    /// Pushes a Lua boolean; it uses the dictionary's key comparer, so a custom comparer from New
    /// can change which keys count as equal.
    /// </summary>
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int ContainsKey(System.IntPtr L)
    {
        LuaScriptMgr.CheckArgsCount(L, 2);
        System.Collections.Generic.Dictionary<int, GameLogic.LuaGameDataItem> obj = (System.Collections.Generic.Dictionary<int, GameLogic.LuaGameDataItem>)LuaScriptMgr.GetNetObjectSelf(L, 1, "Dictionary<int,GameLogic.LuaGameDataItem>");
        int arg0 = (int)LuaScriptMgr.GetNumber(L, 2);
        bool o = obj.ContainsKey(arg0);
        LuaScriptMgr.Push(L, o);
        return 1;
    }

    /// <summary>
    /// Dictionary.ContainsValue walks every entry, so its cost grows with Count; values are
    /// compared with the default equality comparer for LuaGameDataItem.
    /// </summary>
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int ContainsValue(System.IntPtr L)
    {
        LuaScriptMgr.CheckArgsCount(L, 2);
        System.Collections.Generic.Dictionary<int, GameLogic.LuaGameDataItem> obj = (System.Collections.Generic.Dictionary<int, GameLogic.LuaGameDataItem>)LuaScriptMgr.GetNetObjectSelf(L, 1, "Dictionary<int,GameLogic.LuaGameDataItem>");
        GameLogic.LuaGameDataItem arg0 = (GameLogic.LuaGameDataItem)LuaScriptMgr.GetNetObject(L, 2, typeof(GameLogic.LuaGameDataItem));
        bool o = obj.ContainsValue(arg0);
        LuaScriptMgr.Push(L, o);
        return 1;
    }

    /// <summary>
    /// Forwards the .NET serialization hook; slot 3 is unboxed into the StreamingContext struct,
    /// and nothing is pushed back.
    /// </summary>
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int GetObjectData(System.IntPtr L)
    {
        LuaScriptMgr.CheckArgsCount(L, 3);
        System.Collections.Generic.Dictionary<int, GameLogic.LuaGameDataItem> obj = (System.Collections.Generic.Dictionary<int, GameLogic.LuaGameDataItem>)LuaScriptMgr.GetNetObjectSelf(L, 1, "Dictionary<int,GameLogic.LuaGameDataItem>");
        System.Runtime.Serialization.SerializationInfo arg0 = (System.Runtime.Serialization.SerializationInfo)LuaScriptMgr.GetNetObject(L, 2, typeof(System.Runtime.Serialization.SerializationInfo));
        System.Runtime.Serialization.StreamingContext arg1 = (System.Runtime.Serialization.StreamingContext)LuaScriptMgr.GetNetObject(L, 3, typeof(System.Runtime.Serialization.StreamingContext));
        obj.GetObjectData(arg0, arg1);
        return 0;
    }

    /// <summary>
    /// GetVarObject accepts any Lua value as the sender object, which is passed straight to the
    /// dictionary's deserialization callback.
    /// </summary>
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int OnDeserialization(System.IntPtr L)
    {
        LuaScriptMgr.CheckArgsCount(L, 2);
        System.Collections.Generic.Dictionary<int, GameLogic.LuaGameDataItem> obj = (System.Collections.Generic.Dictionary<int, GameLogic.LuaGameDataItem>)LuaScriptMgr.GetNetObjectSelf(L, 1, "Dictionary<int,GameLogic.LuaGameDataItem>");
        object arg0 = LuaScriptMgr.GetVarObject(L, 2);
        obj.OnDeserialization(arg0);
        return 0;
    }

    /// <summary>
    /// Pushes true when the key was found and removed, false when it was absent, so removing a
    /// missing key is not an error.
    /// </summary>
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int Remove(System.IntPtr L)
    {
        LuaScriptMgr.CheckArgsCount(L, 2);
        System.Collections.Generic.Dictionary<int, GameLogic.LuaGameDataItem> obj = (System.Collections.Generic.Dictionary<int, GameLogic.LuaGameDataItem>)LuaScriptMgr.GetNetObjectSelf(L, 1, "Dictionary<int,GameLogic.LuaGameDataItem>");
        int arg0 = (int)LuaScriptMgr.GetNumber(L, 2);
        bool o = obj.Remove(arg0);
        LuaScriptMgr.Push(L, o);
        return 1;
    }

    /// <summary>
    /// Requires three Lua arguments although only the receiver and key are read; the third slot
    /// exists only to satisfy the count check.
    /// </summary>
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int TryGetValue(System.IntPtr L)
    {
        LuaScriptMgr.CheckArgsCount(L, 3);
        System.Collections.Generic.Dictionary<int, GameLogic.LuaGameDataItem> obj = (System.Collections.Generic.Dictionary<int, GameLogic.LuaGameDataItem>)LuaScriptMgr.GetNetObjectSelf(L, 1, "Dictionary<int,GameLogic.LuaGameDataItem>");
        int arg0 = (int)LuaScriptMgr.GetNumber(L, 2);
        // Out parameter; Dictionary.TryGetValue leaves it null when the key is missing.
        GameLogic.LuaGameDataItem arg1 = null;
        bool o = obj.TryGetValue(arg0, out arg1);
        LuaScriptMgr.Push(L, o);
        LuaScriptMgr.PushObject(L, arg1);
        // Two results reach Lua in push order, the found flag and then the item, so a script
        // writes ok, item = d:TryGetValue(k, nil) and gets item as nil on a miss.
        return 2;
    }

    /// <summary>
    /// Hands Lua an enumerator over the dictionary's key/value pairs.
    /// </summary>
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int GetEnumerator(System.IntPtr L)
    {
        LuaScriptMgr.CheckArgsCount(L, 1);
        System.Collections.Generic.Dictionary<int, GameLogic.LuaGameDataItem> obj = (System.Collections.Generic.Dictionary<int, GameLogic.LuaGameDataItem>)LuaScriptMgr.GetNetObjectSelf(L, 1, "Dictionary<int,GameLogic.LuaGameDataItem>");
        System.Collections.Generic.Dictionary<int, GameLogic.LuaGameDataItem>.Enumerator o = obj.GetEnumerator();
        // Casting the struct Enumerator to IEnumerator boxes it, so Lua holds one shared boxed
        // copy that MoveNext advances; changing the dictionary during the walk makes the next
        // MoveNext throw.
        LuaScriptMgr.Push(L, (System.Collections.IEnumerator)o);
        return 1;
    }
}
