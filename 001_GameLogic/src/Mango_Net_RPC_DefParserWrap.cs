/*
 * Exposes DefParser to Lua scripts through LuaInterface: Register builds a table of callable
 * methods and a table of read-only fields and passes both to LuaScriptMgr.RegisterLib under the
 * name "Mango.Net.RPC.DefParser". Each callback reads its arguments from the Lua stack L, calls
 * into DefParser, pushes any result back and returns how many values it pushed. Members that act
 * on an object expect the DefParser at stack slot 1, so Lua calls them with colon syntax. The name
 * and flag getters push fixed values and read nothing from the stack.
 */
using System;
using LuaInterface;
using Mango.Net.RPC;

public class Mango_Net_RPC_DefParserWrap
{
	public static void Register(IntPtr L)
	{
		LuaMethod[] array = new LuaMethod[]
		{
			new LuaMethod("Init", new LuaCSFunction(Mango_Net_RPC_DefParserWrap.Init)),
			new LuaMethod("GetEntityByName", new LuaCSFunction(Mango_Net_RPC_DefParserWrap.GetEntityByName)),
			new LuaMethod("GetEntityByID", new LuaCSFunction(Mango_Net_RPC_DefParserWrap.GetEntityByID)),
			new LuaMethod("New", new LuaCSFunction(Mango_Net_RPC_DefParserWrap._CreateMango_Net_RPC_DefParser)),
			new LuaMethod("GetClassType", new LuaCSFunction(Mango_Net_RPC_DefParserWrap.GetClassType))
		};
		// Each field gets only a getter; the null third argument gives it no setter.
		LuaField[] fields = new LuaField[]
		{
			new LuaField("AVATAR_NAME", new LuaCSFunction(Mango_Net_RPC_DefParserWrap.get_AVATAR_NAME), null),
			new LuaField("FLAG_CLIENT", new LuaCSFunction(Mango_Net_RPC_DefParserWrap.get_FLAG_CLIENT), null),
			new LuaField("FLAG_NEED_MD5", new LuaCSFunction(Mango_Net_RPC_DefParserWrap.get_FLAG_NEED_MD5), null),
			new LuaField("FLAG_SAVE_DB", new LuaCSFunction(Mango_Net_RPC_DefParserWrap.get_FLAG_SAVE_DB), null),
			new LuaField("Instance", new LuaCSFunction(Mango_Net_RPC_DefParserWrap.get_Instance), null),
			new LuaField("EntitysByName", new LuaCSFunction(Mango_Net_RPC_DefParserWrap.get_EntitysByName), null),
			new LuaField("DefMd5", new LuaCSFunction(Mango_Net_RPC_DefParserWrap.get_DefMd5), null)
		};
		LuaScriptMgr.RegisterLib(L, "Mango.Net.RPC.DefParser", typeof(DefParser), array, fields, typeof(object));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int _CreateMango_Net_RPC_DefParser(IntPtr L)
	{
		int num = LuaDLL.lua_gettop(L);
		int result;
		// Only a call with no arguments builds a DefParser; for example DefParser.New(x) takes the
		// error branch.
		if (num == 0)
		{
			DefParser obj = new DefParser();
			LuaScriptMgr.PushObject(L, obj);
			result = 1;
		}
		else
		{
			LuaDLL.luaL_error(L, "invalid arguments to method: Mango.Net.RPC.DefParser.New");
			result = 0;
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, Mango_Net_RPC_DefParserWrap.classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_AVATAR_NAME(IntPtr L)
	{
		// The avatar name is a fixed string pushed on every read, not a value taken from a
		// DefParser object.
		LuaScriptMgr.Push(L, "Player");
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_FLAG_CLIENT(IntPtr L)
	{
		// The three flags are pushed as the constants 0, 1 and 2.
		LuaScriptMgr.Push(L, 0);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_FLAG_NEED_MD5(IntPtr L)
	{
		LuaScriptMgr.Push(L, 1);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_FLAG_SAVE_DB(IntPtr L)
	{
		LuaScriptMgr.Push(L, 2);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_Instance(IntPtr L)
	{
		LuaScriptMgr.PushObject(L, DefParser.Instance);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_EntitysByName(IntPtr L)
	{
		object obj = LuaScriptMgr.GetLuaObject(L, 1);
		DefParser defParser = (DefParser)obj;
		// The error text separates a table at slot 1 that is not a DefParser from a nil or other
		// non-table value there.
		if (defParser == null)
		{
			LuaTypes luaTypes = LuaDLL.lua_type(L, 1);
			if (luaTypes == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name EntitysByName");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index EntitysByName on a nil value");
			}
		}
		LuaScriptMgr.PushObject(L, defParser.EntitysByName);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_DefMd5(IntPtr L)
	{
		object obj = LuaScriptMgr.GetLuaObject(L, 1);
		DefParser defParser = (DefParser)obj;
		if (defParser == null)
		{
			LuaTypes luaTypes = LuaDLL.lua_type(L, 1);
			if (luaTypes == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name DefMd5");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index DefMd5 on a nil value");
			}
		}
		// DefMd5 goes out through PushArray rather than PushObject, so Lua receives it by the
		// array path.
		LuaScriptMgr.PushArray(L, defParser.DefMd5);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Init(IntPtr L)
	{
		// Exactly two stack values are required: the DefParser at slot 1 and the completion
		// callback at slot 2.
		LuaScriptMgr.CheckArgsCount(L, 2);
		DefParser defParser = (DefParser)LuaScriptMgr.GetNetObjectSelf(L, 1, "Mango.Net.RPC.DefParser");
		Action action = null;
		LuaTypes luaTypes = LuaDLL.lua_type(L, 2);
		// A Lua function is wrapped in a parameterless delegate that calls it with no arguments;
		// any other value at slot 2 must already be a .NET Action.
		if (luaTypes != LuaTypes.LUA_TFUNCTION)
		{
			action = (Action)LuaScriptMgr.GetNetObject(L, 2, typeof(Action));
		}
		else
		{
			LuaFunction func = LuaScriptMgr.GetLuaFunction(L, 2);
			action = delegate()
			{
				func.Call();
			};
		}
		defParser.Init(action);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetEntityByName(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		DefParser defParser = (DefParser)LuaScriptMgr.GetNetObjectSelf(L, 1, "Mango.Net.RPC.DefParser");
		// The name at slot 2 is read as a Lua string and the EntityDef found is pushed back as an
		// object.
		string luaString = LuaScriptMgr.GetLuaString(L, 2);
		EntityDef entityByName = defParser.GetEntityByName(luaString);
		LuaScriptMgr.PushObject(L, entityByName);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetEntityByID(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		DefParser defParser = (DefParser)LuaScriptMgr.GetNetObjectSelf(L, 1, "Mango.Net.RPC.DefParser");
		// The Lua number is cast to ushort, which drops any fractional part; for example 3.7
		// becomes id 3.
		ushort id = (ushort)LuaScriptMgr.GetNumber(L, 2);
		EntityDef entityByID = defParser.GetEntityByID(id);
		LuaScriptMgr.PushObject(L, entityByID);
		return 1;
	}

	/// <summary>
	/// GetClassType pushes this value so Lua can obtain the System.Type of DefParser.
	/// </summary>
	private static Type classType = typeof(DefParser);
}
