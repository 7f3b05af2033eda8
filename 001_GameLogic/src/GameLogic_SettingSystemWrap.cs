/*
 * Exposes GameLogic.SettingSystem to Lua. Register builds a method table and a read-only field
 * table and hands both to LuaScriptMgr.RegisterLib under the name GameLogic.SettingSystem, passing
 * the Mango.Singleton type as the final argument. Each callback reads its arguments from the Lua
 * stack, calls the matching C# member and returns how many values it pushed back. Instance calls
 * expect the SettingSystem object as argument 1, which a Lua colon call supplies.
 */
using System;
using UnityEngine;
using LuaInterface;

public class GameLogic_SettingSystemWrap
{
	public GameLogic_SettingSystemWrap() { }
	private static Type classType = typeof(GameLogic.SettingSystem);

	public static void Register(IntPtr L)
	{
        LuaMethod[] regs = new LuaMethod[]
        {
            new LuaMethod("Init", Init),
            new LuaMethod("Update", Update),
			new LuaMethod("SwitchGameQuality", SwitchGameQuality),
			new LuaMethod("SetGameObjectQuality", SetGameObjectQuality),
			new LuaMethod("New", _CreateGameLogic_SettingSystem),
			new LuaMethod("GetClassType", GetClassType),
		};

        // The null setter lets Lua read CurQualityEffect but not assign it.
        LuaField[] fields = new LuaField[]
        {
            new LuaField("CurQualityEffect", get_CurQualityEffect, null),
		};

		LuaScriptMgr.RegisterLib(L, "GameLogic.SettingSystem", typeof(GameLogic.SettingSystem), regs, fields, typeof(Mango.Singleton<GameLogic.SettingSystem>));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateGameLogic_SettingSystem(IntPtr L)
	{
		int count = LuaDLL.lua_gettop(L);

		// New takes no arguments; any other argument count raises a Lua error instead of building
		// an object.
		if (count == 0)
		{
			GameLogic.SettingSystem obj = new GameLogic.SettingSystem();
			LuaScriptMgr.PushObject(L, obj);
			return 1;
		}
		else
		{
			LuaDLL.luaL_error(L, "invalid arguments to method: GameLogic.SettingSystem.New");
		}

		// luaL_error does not return normally, so this line only completes the method.
		return 0;
	}

	/// <summary>
	/// Push the type to lua stack.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_CurQualityEffect(IntPtr L)
	{
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        GameLogic.SettingSystem obj = (GameLogic.SettingSystem)o;

        // A missing object is reported in one of two ways: a table at argument 1 means the member
        // name is unknown, and anything else is treated as indexing nil.
        if (obj == null)
        {
            LuaTypes types = LuaDLL.lua_type(L, 1);

            if (types == LuaTypes.LUA_TTABLE)
            {
                LuaDLL.luaL_error(L, "unknown member name CurQualityEffect");
            }
            else
            {
                LuaDLL.luaL_error(L, "attempt to index CurQualityEffect on a nil value");
            }
        }

		// Returns 1 because exactly one value, the current quality effect, is left on the stack.
		LuaScriptMgr.Push(L, (Enum)obj.CurQualityEffect);
        return 1;
	}

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Init(IntPtr L)
	{
		// Exactly one argument, the SettingSystem self, is allowed, because Init and Update take
		// nothing else.
		LuaScriptMgr.CheckArgsCount(L, 1);
		GameLogic.SettingSystem obj = (GameLogic.SettingSystem)LuaScriptMgr.GetNetObjectSelf(L, 1, "GameLogic.SettingSystem");
		obj.Init();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Update(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		GameLogic.SettingSystem obj = (GameLogic.SettingSystem)LuaScriptMgr.GetNetObjectSelf(L, 1, "GameLogic.SettingSystem");
		obj.Update();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SwitchGameQuality(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		GameLogic.SettingSystem obj = (GameLogic.SettingSystem)LuaScriptMgr.GetNetObjectSelf(L, 1, "GameLogic.SettingSystem");
		GameLogic.GameQualityEffect arg0 = (GameLogic.GameQualityEffect)LuaScriptMgr.GetNetObject(L, 2, typeof(GameLogic.GameQualityEffect));
		obj.SwitchGameQuality(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetGameObjectQuality(IntPtr L)
	{
		// Expects self, then a GameObject at argument 2, then a boolean at argument 3, in that
		// order.
		LuaScriptMgr.CheckArgsCount(L, 3);
		GameLogic.SettingSystem obj = (GameLogic.SettingSystem)LuaScriptMgr.GetNetObjectSelf(L, 1, "GameLogic.SettingSystem");
		UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaScriptMgr.GetUnityObject(L, 2, typeof(UnityEngine.GameObject));
		bool arg1 = LuaScriptMgr.GetBoolean(L, 3);
		obj.SetGameObjectQuality(arg0, arg1);
		return 0;
	}
}
