/*
 * Exposes the static NoticeXml members to Lua. Register puts two static methods, a New entry, a
 * GetClassType entry and one noticeText field accessor into tables and passes them to
 * LuaScriptMgr.RegisterLib under the "RalvaTix.NoticeXml" name. Each callback reads its arguments
 * from the Lua stack at L and returns how many values it pushed.
 */
using System;
using LuaInterface;

public class NoticeXmlWrap
{
	private static Type classType = typeof(RalvaTix.NoticeXml);
    public static void Register(IntPtr L)
    {
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("Init", Init),
			new LuaMethod("GetNotice", GetNotice),
			new LuaMethod("New", _CreateNoticeXml),
			new LuaMethod("GetClassType", GetClassType),
		};

		LuaField[] fields = new LuaField[]
		{
			new LuaField("noticeText", get_noticeText, set_noticeText),
		};

		LuaScriptMgr.RegisterLib(L, "RalvaTix.NoticeXml", typeof(RalvaTix.NoticeXml), regs, fields, null);
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateNoticeXml(IntPtr L)
    {
		// New raises a Lua error instead of creating an instance, so scripts can only reach the
		// static members.
		LuaDLL.luaL_error(L, "NoticeXml class does not have a constructor function");
		return 0;
    }

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_noticeText(IntPtr L)
    {
		LuaScriptMgr.PushObject(L, RalvaTix.NoticeXml.noticeText);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_noticeText(IntPtr L)
    {
		// The assigned value is read from stack slot 3, after the table and key, and must convert
		// to a List of NoticeInfo.
		RalvaTix.NoticeXml.noticeText = (System.Collections.Generic.List<RalvaTix.NoticeInfo>)LuaScriptMgr.GetNetObject(L, 3, typeof(System.Collections.Generic.List<RalvaTix.NoticeInfo>));
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int Init(IntPtr L)
    {
        LuaScriptMgr.CheckArgsCount(L, 1);
        System.Action arg0 = null;
        LuaTypes funcType = LuaDLL.lua_type(L, 1);

        // Accepts either a Lua function, wrapped in an Action that calls it with no arguments, or
        // an object that converts to System.Action.
        if (funcType != LuaTypes.LUA_TFUNCTION)
        {
           arg0 = (System.Action)LuaScriptMgr.GetNetObject(L, 1, typeof(System.Action));
        }
        else
        {
          	LuaFunction func = LuaScriptMgr.GetLuaFunction(L, 1);
            arg0 = () =>
            {
                func.Call();
            };
        }

        RalvaTix.NoticeXml.Init(arg0);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int GetNotice(IntPtr L)
    {
        // Takes no arguments and pushes the string returned by NoticeXml.GetNotice as its single
        // result.
        LuaScriptMgr.CheckArgsCount(L, 0);
        string o = RalvaTix.NoticeXml.GetNotice();
        LuaScriptMgr.Push(L, o);
        return 1;
    }
}
