/*
 * Exposes ActorBase<EntityBox> to Lua. Register builds a method table and one field accessor pair,
 * then registers them under the Lua name "GameLogic.ActorBase_EntityBox" with ActorBase as the
 * base type. Register must run on a Lua state before scripts can reach these names. Each callback
 * reads its inputs from the Lua stack and returns how many values it pushed back.
 */
using LuaInterface;
using System;
using GameLogic;

public class GameLogic_ActorBase_EntityBoxWrap
{
	public GameLogic_ActorBase_EntityBoxWrap() {}

	static Type classType = typeof(GameLogic.ActorBase<GameLogic.EntityBox>);

	public static void Register(IntPtr L)
	{
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("GetEntity", GetEntity),
			new LuaMethod("New", _CreateGameLogic_ActorBase_EntityBox),
			new LuaMethod("GetClassType", GetClassType),
			new LuaMethod("__eq", Lua_Eq),
		};

		LuaField[] fields = new LuaField[]
		{
			new LuaField("theEntity", get_theEntity, set_theEntity),
		};

		// The Lua-side name uses an underscore in place of the generic brackets.
		LuaScriptMgr.RegisterLib(L, "GameLogic.ActorBase_EntityBox", typeof(GameLogic.ActorBase<GameLogic.EntityBox>), regs, fields, typeof(GameLogic.ActorBase));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateGameLogic_ActorBase_EntityBox(IntPtr L)
	{
		// Scripts cannot construct this type, so New always reports a Lua error.
		LuaDLL.luaL_error(L, "GameLogic.ActorBase<GameLogic.EntityBox> class does not have a constructor function");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_theEntity(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.ActorBase<GameLogic.EntityBox> obj = (GameLogic.ActorBase<GameLogic.EntityBox>)o;
		// A null target gets one of two messages. If slot 1 is a Lua table, the member is unknown
		// on it. Otherwise it is nil.
		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name theEntity");
			else
				LuaDLL.luaL_error(L, "attempt to index theEntity on a nil value");
		}
		LuaScriptMgr.PushObject(L, obj.theEntity);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_theEntity(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.ActorBase<GameLogic.EntityBox> obj = (GameLogic.ActorBase<GameLogic.EntityBox>)o;
		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name theEntity");
			else
				LuaDLL.luaL_error(L, "attempt to index theEntity on a nil value");
		}
		// The value is read from stack slot 3 and slot 2 is skipped. It is converted to EntityBox.
		obj.theEntity = (EntityBox)LuaScriptMgr.GetNetObject(L, 3, typeof(GameLogic.EntityBox));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetEntity(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		// The receiver is taken as a Unity object named by its full generic type.
		GameLogic.ActorBase<GameLogic.EntityBox> obj = (GameLogic.ActorBase<GameLogic.EntityBox>)LuaScriptMgr.GetUnityObjectSelf(L, 1, "GameLogic.ActorBase<GameLogic.EntityBox>");
		// GetEntity returns an EntityBase, which is pushed to Lua as a plain object.
		GameLogic.EntityBase o = obj.GetEntity();
		LuaScriptMgr.PushObject(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Lua_Eq(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		UnityEngine.Object obj1 = LuaScriptMgr.GetLuaObject(L, 1) as UnityEngine.Object;
		UnityEngine.Object obj2 = LuaScriptMgr.GetLuaObject(L, 2) as UnityEngine.Object;
		// Both operands go through `as UnityEngine.Object`, so any non-Unity value becomes null.
		// Two such values compare equal.
		bool o = obj1 == obj2;
		LuaScriptMgr.Push(L, o);
		return 1;
	}
}
