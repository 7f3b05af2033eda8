/*
 * Exposes a fixed set of string event keys to Lua under the table name Mango.Net.RPC.PlutoEvents.
 * Register builds the method and field arrays and passes them to LuaScriptMgr.RegisterLib. Every
 * field has only a getter, so scripts read them as constants, and each getter pushes one literal
 * string and reports one result. New always raises a Lua error, so scripts never get an instance,
 * while GetClassType hands back the wrapped .NET type.
 */
using System;
using LuaInterface;

public class Mango_Net_RPC_PlutoEventsWrap
{
	/// <summary>
	/// Cached once, so GetClassType pushes the same Type object on every call.
	/// </summary>
	static Type classType = typeof(Mango.Net.RPC.PlutoEvents);

	public static void Register(IntPtr L)
	{
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("New", _CreateMango_Net_RPC_PlutoEvents),
			new LuaMethod("GetClassType", GetClassType),
		};

		// The setter slot is null for every entry, so an assignment from Lua has no handler here.
		// Scripts use the name on the left, but the value they receive is the string pushed inside
		// the matching getter.
		LuaField[] fields = new LuaField[]
		{
			new LuaField("EntityAttached", get_EntityAttached, null),
			new LuaField("EntityCellAttached", get_EntityCellAttached, null),
			new LuaField("FrameAOI", get_FrameAOI, null),
			new LuaField("FrameDelete", get_FrameDelete, null),
			new LuaField("FrameUpdate", get_FrameUpdate, null),
			new LuaField("FrameAdd", get_FrameAdd, null),
			new LuaField("FrameAvatarUpdate", get_FrameAvatarUpdate, null),
			new LuaField("CheckDef", get_CheckDef, null),
			new LuaField("Login", get_Login, null),
			new LuaField("BaseLogin", get_BaseLogin, null),
			new LuaField("ReconnectKey", get_ReconnectKey, null),
			new LuaField("ReConnectRefuse", get_ReConnectRefuse, null),
			new LuaField("DefuseLogin", get_DefuseLogin, null),
			new LuaField("TimestampSyncReq", get_TimestampSyncReq, null),
			new LuaField("TimestampSyncResp", get_TimestampSyncResp, null),
			new LuaField("AvatarAttriSync", get_AvatarAttriSync, null),
			new LuaField("OtherAttriSync", get_OtherAttriSync, null),
		};

		LuaScriptMgr.RegisterLib(L, "Mango.Net.RPC.PlutoEvents", typeof(Mango.Net.RPC.PlutoEvents), regs, fields, null);
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int _CreateMango_Net_RPC_PlutoEvents(IntPtr L)
	{
		// Raising the Lua error ends the call, so the return value below only satisfies the
		// delegate signature.
		LuaDLL.luaL_error(L, "Mango.Net.RPC.PlutoEvents class does not have a constructor function");
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_EntityAttached(IntPtr L)
	{
		// Returning 1 tells Lua that exactly one value, the string just pushed, is the result.
		LuaScriptMgr.Push(L, "PlutoEvents.EntityAttached");
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_EntityCellAttached(IntPtr L)
	{
		// The pushed key need not match the field name: EntityCellAttached yields
		// "PlutoEvents.CellAttached", and the Frame* fields yield AOI-prefixed keys. Code that
		// compares against these keys must match the string, not the field name.
		LuaScriptMgr.Push(L, "PlutoEvents.CellAttached");
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_FrameAOI(IntPtr L)
	{
		LuaScriptMgr.Push(L, "PlutoEvents.AOI");
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_FrameDelete(IntPtr L)
	{
		LuaScriptMgr.Push(L, "PlutoEvents.AOIDelete");
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_FrameUpdate(IntPtr L)
	{
		LuaScriptMgr.Push(L, "PlutoEvents.AOIUpdate");
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_FrameAdd(IntPtr L)
	{
		LuaScriptMgr.Push(L, "PlutoEvents.AOIAdd");
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_FrameAvatarUpdate(IntPtr L)
	{
		LuaScriptMgr.Push(L, "PlutoEvents.AOIAvatarUpdate");
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_CheckDef(IntPtr L)
	{
		LuaScriptMgr.Push(L, "PlutoEvents.CheckDef");
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_Login(IntPtr L)
	{
		LuaScriptMgr.Push(L, "PlutoEvents.Login");
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_BaseLogin(IntPtr L)
	{
		LuaScriptMgr.Push(L, "PlutoEvents.BaseLogin");
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_ReconnectKey(IntPtr L)
	{
		LuaScriptMgr.Push(L, "PlutoEvents.ReconnectKey");
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_ReConnectRefuse(IntPtr L)
	{
		// This key is written in capitals with underscores, unlike the field name ReConnectRefuse,
		// and DefuseLogin below follows the same pattern.
		LuaScriptMgr.Push(L, "PlutoEvents.RECONNECT_REFUSE");
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_DefuseLogin(IntPtr L)
	{
		LuaScriptMgr.Push(L, "PlutoEvents.DEFUSE_LOGIN");
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_TimestampSyncReq(IntPtr L)
	{
		// The request and response keys share the "PlutoEvents.Timestamp." prefix and differ only
		// in their last segment.
		LuaScriptMgr.Push(L, "PlutoEvents.Timestamp.Req");
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_TimestampSyncResp(IntPtr L)
	{
		LuaScriptMgr.Push(L, "PlutoEvents.Timestamp.Resp");
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_AvatarAttriSync(IntPtr L)
	{
		LuaScriptMgr.Push(L, "PlutoEvents.AvatarAttriSync");
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_OtherAttriSync(IntPtr L)
	{
		// The key uses OtherEntityAttriSync, which is longer than the Lua field name
		// OtherAttriSync.
		LuaScriptMgr.Push(L, "PlutoEvents.OtherEntityAttriSync");
		return 1;
	}
}
