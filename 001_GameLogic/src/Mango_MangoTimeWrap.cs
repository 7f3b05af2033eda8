/*
 * Exposes Mango.MangoTime to Lua scripts: Register builds a table of named C# callbacks and one
 * Instance field, then hands them to LuaScriptMgr.RegisterLib under the name "Mango.MangoTime".
 * Each callback reads its arguments from the Lua stack, calls the matching MangoTime member,
 * pushes any result, and returns how many values it pushed. Instance methods expect the MangoTime
 * object at stack slot 1, as in a colon call, with their arguments starting at slot 2. Static
 * methods read their arguments from slot 1. Lua cannot construct the class through New, so scripts
 * reach the shared object through the Instance field.
 */
using System;
using LuaInterface;
using LuaRef = LuaInterface.LuaTable;
using Mango;

public class Mango_MangoTimeWrap
{
	/// <summary>
	/// Type object that GetClassType pushes to Lua. It is the class itself, not an instance.
	/// </summary>
	static Type classType = typeof(Mango.MangoTime);

	public static void Register(IntPtr L)
	{
		// The strings are the names Lua code calls, and each maps to a callback below. "New" maps
		// to a stub that only raises an error.
		LuaMethod[] regs = new LuaMethod[]
		{		
			new LuaMethod("ReleaseMangoTimeData", ReleaseMangoTimeData),
			new LuaMethod("GetTimeFromServer", GetTimeFromServer),
			new LuaMethod("InitTimeFromServer", InitTimeFromServer),
			new LuaMethod("GetTimeZoneFromServer", GetTimeZoneFromServer),
			new LuaMethod("SetTimeFromServer", SetTimeFromServer),
			new LuaMethod("SetEscapeTimeFromServer", SetEscapeTimeFromServer),
			new LuaMethod("SetServerOpenTime", SetServerOpenTime),
			new LuaMethod("GetServerOpenTime", GetServerOpenTime),
			new LuaMethod("SetTimeZone", SetTimeZone),
			new LuaMethod("GetSecond", GetSecond),
			new LuaMethod("GetEscapeSecond", GetEscapeSecond),
			new LuaMethod("GetTimeZone", GetTimeZone),
			new LuaMethod("GetCurrentDateTime", GetCurrentDateTime),
			new LuaMethod("GetCurrentEscapeDateTime", GetCurrentEscapeDateTime),
			new LuaMethod("GetDateTimeBySecond", GetDateTimeBySecond),
			new LuaMethod("CalculateTimeSpanSecond", CalculateTimeSpanSecond),
			new LuaMethod("CalculateTimeSpanDateTime", CalculateTimeSpanDateTime),
			new LuaMethod("GetTimeFromUnixTimestamp", GetTimeFromUnixTimestamp),
			new LuaMethod("GetTimeStamp", GetTimeStamp),
			new LuaMethod("IntToCountdownString", IntToCountdownString),
			new LuaMethod("GetNextDatetimeFromInterval", GetNextDatetimeFromInterval),
			new LuaMethod("New", _CreateMango_MangoTime),
			new LuaMethod("GetClassType", GetClassType),
		};

		// Instance is the only field exposed. Reads from Lua go through get_Instance and writes go
		// through set_Instance.
		LuaField[] fields = new LuaField[]
		{
			new LuaField("Instance", get_Instance, set_Instance),
		};

		// The final argument passes System.Object where the other wrappers pass the wrapped
		// class's parent type.
		LuaScriptMgr.RegisterLib(L, "Mango.MangoTime", typeof(Mango.MangoTime), regs, fields, typeof(System.Object));
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int _CreateMango_MangoTime(IntPtr L)
	{
		// Any Lua call to New ends in a Lua error, so scripts must use the Instance field instead.
		LuaDLL.luaL_error(L, "Mango.MangoTime class does not have a constructor function");
        return 0;
	}	

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		// Pushes one value, the System.Type, which is why the method returns 1.
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_Instance(IntPtr L)
	{
		// Reads the static Instance on every access, so Lua always sees whatever object is current
		// at that moment.
		LuaScriptMgr.PushObject(L, Mango.MangoTime.Instance);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int set_Instance(IntPtr L)
	{
		// The new value sits at stack slot 3, after the table and the key, as in a Lua __newindex
		// call. Assigning it replaces the shared static instance for every C# and Lua caller.
		Mango.MangoTime.Instance = (Mango.MangoTime)LuaScriptMgr.GetNetObject(L, 3, typeof(Mango.MangoTime));
        return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int ReleaseMangoTimeData(IntPtr L)
	{
		// Exactly one stack value is allowed, the self object, so Lua must call
		// obj:ReleaseMangoTimeData() with colon syntax. GetNetObjectSelf reads slot 1 as a
		// MangoTime.
		LuaScriptMgr.CheckArgsCount(L, 1);
		Mango.MangoTime obj = (Mango.MangoTime)LuaScriptMgr.GetNetObjectSelf(L, 1, "Mango.MangoTime");
		obj.ReleaseMangoTimeData();
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetTimeFromServer(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		Mango.MangoTime obj = (Mango.MangoTime)LuaScriptMgr.GetNetObjectSelf(L, 1, "Mango.MangoTime");
		// Returns 0, so Lua receives no value from this call. The other wrappers that take no
		// argument and return nothing follow the same shape.
		obj.GetTimeFromServer();
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int InitTimeFromServer(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		Mango.MangoTime obj = (Mango.MangoTime)LuaScriptMgr.GetNetObjectSelf(L, 1, "Mango.MangoTime");
		obj.InitTimeFromServer();
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetTimeZoneFromServer(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		Mango.MangoTime obj = (Mango.MangoTime)LuaScriptMgr.GetNetObjectSelf(L, 1, "Mango.MangoTime");
		obj.GetTimeZoneFromServer();
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int SetTimeFromServer(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		Mango.MangoTime obj = (Mango.MangoTime)LuaScriptMgr.GetNetObjectSelf(L, 1, "Mango.MangoTime");
		// Lua numbers arrive as doubles and the cast to int truncates toward zero, so 28800.7
		// becomes 28800. Values outside int range give an unspecified result.
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 2);
		obj.SetTimeFromServer(arg0);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int SetEscapeTimeFromServer(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		Mango.MangoTime obj = (Mango.MangoTime)LuaScriptMgr.GetNetObjectSelf(L, 1, "Mango.MangoTime");
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 2);
		obj.SetEscapeTimeFromServer(arg0);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int SetServerOpenTime(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		Mango.MangoTime obj = (Mango.MangoTime)LuaScriptMgr.GetNetObjectSelf(L, 1, "Mango.MangoTime");
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 2);
		obj.SetServerOpenTime(arg0);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetServerOpenTime(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		Mango.MangoTime obj = (Mango.MangoTime)LuaScriptMgr.GetNetObjectSelf(L, 1, "Mango.MangoTime");
		// The int result is pushed as a Lua number, and the return of 1 tells Lua that one value
		// is on the stack.
		int o = obj.GetServerOpenTime();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int SetTimeZone(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		Mango.MangoTime obj = (Mango.MangoTime)LuaScriptMgr.GetNetObjectSelf(L, 1, "Mango.MangoTime");
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 2);
		obj.SetTimeZone(arg0);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetSecond(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		Mango.MangoTime obj = (Mango.MangoTime)LuaScriptMgr.GetNetObjectSelf(L, 1, "Mango.MangoTime");
		// Same pattern as GetServerOpenTime, with no arguments beyond self.
		int o = obj.GetSecond();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetEscapeSecond(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		Mango.MangoTime obj = (Mango.MangoTime)LuaScriptMgr.GetNetObjectSelf(L, 1, "Mango.MangoTime");
		int o = obj.GetEscapeSecond();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetTimeZone(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		Mango.MangoTime obj = (Mango.MangoTime)LuaScriptMgr.GetNetObjectSelf(L, 1, "Mango.MangoTime");
		int o = obj.GetTimeZone();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetCurrentDateTime(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		Mango.MangoTime obj = (Mango.MangoTime)LuaScriptMgr.GetNetObjectSelf(L, 1, "Mango.MangoTime");
		// DateTime is a struct, so the result goes through PushValue rather than Push. The same
		// holds for every DateTime and TimeSpan result below.
		System.DateTime o = obj.GetCurrentDateTime();
		LuaScriptMgr.PushValue(L, o);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetCurrentEscapeDateTime(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		Mango.MangoTime obj = (Mango.MangoTime)LuaScriptMgr.GetNetObjectSelf(L, 1, "Mango.MangoTime");
		System.DateTime o = obj.GetCurrentEscapeDateTime();
		LuaScriptMgr.PushValue(L, o);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetDateTimeBySecond(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		Mango.MangoTime obj = (Mango.MangoTime)LuaScriptMgr.GetNetObjectSelf(L, 1, "Mango.MangoTime");
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 2);
		// The seconds value is truncated to int before the call, exactly as in the setters above.
		System.DateTime o = obj.GetDateTimeBySecond(arg0);
		LuaScriptMgr.PushValue(L, o);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int CalculateTimeSpanSecond(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		Mango.MangoTime obj = (Mango.MangoTime)LuaScriptMgr.GetNetObjectSelf(L, 1, "Mango.MangoTime");
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 2);
		// Takes one int after self and returns an int. CalculateTimeSpanDateTime takes the same
		// kind of argument but returns a TimeSpan.
		int o = obj.CalculateTimeSpanSecond(arg0);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int CalculateTimeSpanDateTime(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		Mango.MangoTime obj = (Mango.MangoTime)LuaScriptMgr.GetNetObjectSelf(L, 1, "Mango.MangoTime");
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 2);
		System.TimeSpan o = obj.CalculateTimeSpanDateTime(arg0);
		LuaScriptMgr.PushValue(L, o);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetTimeFromUnixTimestamp(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		// A static method has no self, so its single argument is at slot 1. Casting to long keeps
		// whole numbers such as 5000000000, which an int cast could not hold.
		long arg0 = (long)LuaScriptMgr.GetNumber(L, 1);
		System.DateTime o = Mango.MangoTime.GetTimeFromUnixTimestamp(arg0);
		LuaScriptMgr.PushValue(L, o);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetTimeStamp(IntPtr L)
	{
		// Chooses an overload by argument count: lua_gettop gives the number of stack values. A
		// count of 3 selects the three-int overload and 6 selects the six-int one. No self is
		// read, so Lua calls it with dot syntax.
		int count = LuaDLL.lua_gettop(L); 

		if (count == 3)
		{
			int arg0 = (int)LuaScriptMgr.GetNumber(L, 1);
			int arg1 = (int)LuaScriptMgr.GetNumber(L, 2);
			int arg2 = (int)LuaScriptMgr.GetNumber(L, 3);
			int o = Mango.MangoTime.GetTimeStamp(arg0,arg1,arg2);
			LuaScriptMgr.Push(L, o);
			return 1;
		}
		else if (count == 6)
		{
			int arg0 = (int)LuaScriptMgr.GetNumber(L, 1);
			int arg1 = (int)LuaScriptMgr.GetNumber(L, 2);
			int arg2 = (int)LuaScriptMgr.GetNumber(L, 3);
			int arg3 = (int)LuaScriptMgr.GetNumber(L, 4);
			int arg4 = (int)LuaScriptMgr.GetNumber(L, 5);
			int arg5 = (int)LuaScriptMgr.GetNumber(L, 6);
			int o = Mango.MangoTime.GetTimeStamp(arg0,arg1,arg2,arg3,arg4,arg5);
			LuaScriptMgr.Push(L, o);
			return 1;
		}

		// Reached for every count other than 3 or 6, including 0.
		LuaDLL.luaL_error(L, "invalid arguments to method: Mango.MangoTime.GetTimeStamp");
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int IntToCountdownString(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 1);
		// Static, so the single int argument is at slot 1 and the resulting string is pushed back
		// to Lua.
		string o = Mango.MangoTime.IntToCountdownString(arg0);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetNextDatetimeFromInterval(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		// Slot 1 is read as a .NET object and cast to DateTime, so it should be a value pushed
		// from C#, such as a GetCurrentDateTime result. Slot 2 holds the int interval.
		System.DateTime arg0 = (System.DateTime)LuaScriptMgr.GetNetObject(L, 1, typeof(System.DateTime));
		int arg1 = (int)LuaScriptMgr.GetNumber(L, 2);
		System.DateTime o = Mango.MangoTime.GetNextDatetimeFromInterval(arg0,arg1);
		LuaScriptMgr.PushValue(L, o);
		return 1;
	}
}
