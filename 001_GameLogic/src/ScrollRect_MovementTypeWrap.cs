/// <summary>
/// Exposes Unity's ScrollRect.MovementType enum to Lua by registering a library under the enum's
/// full name whose functions each push one enum value, plus IntToEnum to turn a Lua number into the
/// enum. Every callback returns 1, the number of results left on the Lua stack.
/// </summary>
public class ScrollRect_MovementTypeWrap
{
	public ScrollRect_MovementTypeWrap()
	{
	}

	/// <summary>
	/// Each name here becomes the key Lua scripts use to reach the paired callback.
	/// </summary>
	private static LuaMethod[] enums = new LuaMethod[]
	{
		new LuaMethod("Unrestricted", new LuaInterface.LuaCSFunction(ScrollRect_MovementTypeWrap.GetUnrestricted)),
		new LuaMethod("Elastic", new LuaInterface.LuaCSFunction(ScrollRect_MovementTypeWrap.GetElastic)),
		new LuaMethod("Clamped", new LuaInterface.LuaCSFunction(ScrollRect_MovementTypeWrap.GetClamped)),
		new LuaMethod("IntToEnum", new LuaInterface.LuaCSFunction(ScrollRect_MovementTypeWrap.IntToEnum))
	};

	public static void Register(System.IntPtr L)
	{
		// Must run against a Lua state before scripts can use these names.
		LuaScriptMgr.RegisterLib(L, "UnityEngine.UI.ScrollRect.MovementType", typeof(UnityEngine.UI.ScrollRect.MovementType), ScrollRect_MovementTypeWrap.enums);
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int GetUnrestricted(System.IntPtr L)
	{
		LuaScriptMgr.Push(L, UnityEngine.UI.ScrollRect.MovementType.Unrestricted);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int GetElastic(System.IntPtr L)
	{
		LuaScriptMgr.Push(L, UnityEngine.UI.ScrollRect.MovementType.Elastic);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int GetClamped(System.IntPtr L)
	{
		LuaScriptMgr.Push(L, UnityEngine.UI.ScrollRect.MovementType.Clamped);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int IntToEnum(System.IntPtr L)
	{
		// The Lua number arrives as a double and the cast truncates toward zero, so 2.7 becomes 2.
		int num = (int)LuaInterface.LuaDLL.lua_tonumber(L, 1);
		UnityEngine.UI.ScrollRect.MovementType o = (UnityEngine.UI.ScrollRect.MovementType)num;
		LuaScriptMgr.Push(L, o);
		return 1;
	}
}
