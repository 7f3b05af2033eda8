/*
 * Exposes the static Mango.SystemDefine settings and its Init method to Lua scripts through
 * LuaInterface. Register builds a table of method callbacks and a table of field getters, then
 * hands both to LuaScriptMgr.RegisterLib under the name "Mango.SystemDefine". Each callback reads
 * or calls the static class directly, pushes any result onto the Lua stack and returns the number
 * of values it pushed. Register must run against a Lua state before scripts can reach these
 * members.
 */
using System;
using LuaInterface;

public class Mango_SystemDefineWrap
{
    /// <summary>
    /// Computed once and pushed by GetClassType.
    /// </summary>
    private static Type classType = typeof(Mango.SystemDefine);

    public static void Register (IntPtr L)
    {
        // Maps Lua-visible names to the callbacks below; "New" points to a function that only
        // raises an error, so scripts cannot construct this class.
        LuaMethod[] methods = new LuaMethod[]
        {
            new LuaMethod("Init", Init),
            new LuaMethod("New", _CreateMango_SystemDefine),
            new LuaMethod("GetClassType", GetClassType),
        };

        // Each field is given a getter and a null setter, so Lua can read these values but has no
        // setter to assign them.
        LuaField[] fields = new LuaField[]
        {
            new LuaField("isPublishProject", get_isPublishProject, null),
            new LuaField("isForceLoadAssetBundle", get_isForceLoadAssetBundle, null),
            new LuaField("isLoadXmlViaSetDataCode", get_isLoadXmlViaSetDataCode, null),
            new LuaField("isUseSdk", get_isUseSdk, null),
            new LuaField("maxDownloadRetryCount", get_maxDownloadRetryCount, null),
            new LuaField("cfg", get_cfg, null),
            new LuaField("serverIpAndPort", get_serverIpAndPort, null),
            new LuaField("isUseDoubleStick", get_isUseDoubleStick, null),
            new LuaField("isPrintRpcLogInEditor", get_isPrintRpcLogInEditor, null),
        };

        LuaScriptMgr.RegisterLib(L, "Mango.SystemDefine", typeof(Mango.SystemDefine), methods, fields, null);
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int _CreateMango_SystemDefine (IntPtr L)
    {
        // Raises a Lua error carrying this message for any script that calls New.
        LuaDLL.luaL_error(L, "Mango.SystemDefine class does not have a constructor function");
        return 0;
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int GetClassType (IntPtr L)
    {
        LuaScriptMgr.Push(L, classType);
        // Returns 1 because exactly one value, the Type, was pushed.
        return 1;
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int get_isPublishProject (IntPtr L)
    {
        // Each getter reads the static member at the moment of access, so Lua sees later changes
        // rather than a value captured at registration.
        LuaScriptMgr.Push(L, Mango.SystemDefine.isPublishProject);
        return 1;
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int get_isForceLoadAssetBundle (IntPtr L)
    {
        LuaScriptMgr.Push(L, Mango.SystemDefine.isForceLoadAssetBundle);
        return 1;
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int get_isLoadXmlViaSetDataCode (IntPtr L)
    {
        LuaScriptMgr.Push(L, Mango.SystemDefine.isLoadXmlViaSetDataCode);
        return 1;
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int get_isUseSdk (IntPtr L)
    {
        LuaScriptMgr.Push(L, Mango.SystemDefine.isUseSdk);
        return 1;
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int get_maxDownloadRetryCount (IntPtr L)
    {
        LuaScriptMgr.Push(L, Mango.SystemDefine.maxDownloadRetryCount);
        return 1;
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int get_cfg (IntPtr L)
    {
        LuaScriptMgr.Push(L, Mango.SystemDefine.cfg);
        return 1;
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int get_serverIpAndPort (IntPtr L)
    {
        LuaScriptMgr.Push(L, Mango.SystemDefine.serverIpAndPort);
        return 1;
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int get_isUseDoubleStick (IntPtr L)
    {
        LuaScriptMgr.Push(L, Mango.SystemDefine.isUseDoubleStick);
        return 1;
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int get_isPrintRpcLogInEditor (IntPtr L)
    {
        LuaScriptMgr.Push(L, Mango.SystemDefine.isPrintRpcLogInEditor);
        return 1;
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int Init (IntPtr L)
    {
        // Rejects any call that passes arguments; Init pushes nothing, so the callback returns 0.
        LuaScriptMgr.CheckArgsCount(L, 0);
        Mango.SystemDefine.Init();
        return 0;
    }
}
