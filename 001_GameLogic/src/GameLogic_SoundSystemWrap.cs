/*
 * Exposes GameLogic.SoundSystem to Lua in the same way: Register collects method and field
 * wrappers and passes them to LuaScriptMgr.RegisterLib along with the Mango.Singleton type. The
 * instance wrappers, Init and Play, take the SoundSystem object as argument 1. BtnClick,
 * CardSelect, PlayBgMusic and the volume and enable setters call static members and read their
 * arguments from index 1 with no self. Play chooses between two C# overloads by the Lua argument
 * count, and VOLUME and BG_VOLUME are read as static values that Lua cannot write.
 */
using System;
using UnityEngine;
using LuaInterface;

public class GameLogic_SoundSystemWrap
{
	public GameLogic_SoundSystemWrap() { }
	private static Type classType = typeof(GameLogic.SoundSystem);

	public static void Register(IntPtr L)
	{
        LuaMethod[] regs = new LuaMethod[]
        {
            new LuaMethod("Init", Init),
            new LuaMethod("Play", Play),
			new LuaMethod("BtnClick", BtnClick),
			new LuaMethod("CardSelect", CardSelect),
			new LuaMethod("PlayBgMusic", PlayBgMusic),
			new LuaMethod("SetVolume", SetVolume),
			new LuaMethod("SetBGMVolume", SetBGMVolume),
			new LuaMethod("SetSoundEffectVolume", SetSoundEffectVolume),
			new LuaMethod("BGMEnable", BGMEnable),
			new LuaMethod("SoundEffectEnable", SoundEffectEnable),
			new LuaMethod("New", _CreateGameLogic_SoundSystem),
			new LuaMethod("GetClassType", GetClassType),
		};

        // Both fields have a getter and a null setter, so Lua can read them but not assign them.
        LuaField[] fields = new LuaField[]
        {
            new LuaField("VOLUME", get_VOLUME, null),
            new LuaField("BG_VOLUME", get_BG_VOLUME, null),
		};

		LuaScriptMgr.RegisterLib(L, "GameLogic.SoundSystem", typeof(GameLogic.SoundSystem), regs, fields, typeof(Mango.Singleton<GameLogic.SoundSystem>));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateGameLogic_SoundSystem(IntPtr L)
	{
		int count = LuaDLL.lua_gettop(L);

		if (count == 0)
		{
			GameLogic.SoundSystem obj = new GameLogic.SoundSystem();
			LuaScriptMgr.PushObject(L, obj);
			return 1;
		}
		else
		{
			LuaDLL.luaL_error(L, "invalid arguments to method: GameLogic.SoundSystem.New");
		}

		// Reached only after the error branch; luaL_error does not return normally, so this return
		// just completes the method.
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
	static int get_VOLUME(IntPtr L)
	{
		// The value is static, so no self object is read from the stack before it is pushed.
		LuaScriptMgr.Push(L, GameLogic.SoundSystem.VOLUME);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_BG_VOLUME(IntPtr L)
	{
		LuaScriptMgr.Push(L, GameLogic.SoundSystem.BG_VOLUME);
		return 1;
	}

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Init(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		GameLogic.SoundSystem obj = (GameLogic.SoundSystem)LuaScriptMgr.GetNetObjectSelf(L, 1, "GameLogic.SoundSystem");
		obj.Init();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Play(IntPtr L)
	{
		// The total argument count, self included, selects the overload: 3 maps to Play(int, bool)
		// and 5 to Play(int, AudioSource, bool, float), while 4 or any other count raises an
		// error.
		int count = LuaDLL.lua_gettop(L);

		if (count == 3)
		{
			GameLogic.SoundSystem obj = (GameLogic.SoundSystem)LuaScriptMgr.GetNetObjectSelf(L, 1, "GameLogic.SoundSystem");
			// The Lua number is cast to int, which truncates toward zero, so 2.9 becomes 2.
			int arg0 = (int)LuaScriptMgr.GetNumber(L, 2);
			bool arg1 = LuaScriptMgr.GetBoolean(L, 3);
			obj.Play(arg0, arg1);
			return 0;
		}
		else if (count == 5)
		{
			GameLogic.SoundSystem obj = (GameLogic.SoundSystem)LuaScriptMgr.GetNetObjectSelf(L, 1, "GameLogic.SoundSystem");
			int arg0 = (int)LuaScriptMgr.GetNumber(L, 2);
			UnityEngine.AudioSource arg1 = (UnityEngine.AudioSource)LuaScriptMgr.GetUnityObject(L, 3, typeof(UnityEngine.AudioSource));
			bool arg2 = LuaScriptMgr.GetBoolean(L, 4);
			// Narrowed to float for the fourth Play parameter.
			float arg3 = (float)LuaScriptMgr.GetNumber(L, 5);
			obj.Play(arg0, arg1, arg2, arg3);
			return 0;
		}
		else
		{
			LuaDLL.luaL_error(L, "invalid arguments to method: GameLogic.SoundSystem.Play");
		}

		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int BtnClick(IntPtr L)
	{
		// Zero arguments are required because the wrapped method is static; a colon call passes
		// the receiver as an extra argument and fails this check.
		LuaScriptMgr.CheckArgsCount(L, 0);
		GameLogic.SoundSystem.BtnClick();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int CardSelect(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 0);
		GameLogic.SoundSystem.CardSelect();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int PlayBgMusic(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		// Argument 1 is the AudioSource itself, since this static call has no self object.
		UnityEngine.AudioSource arg0 = (UnityEngine.AudioSource)LuaScriptMgr.GetUnityObject(L, 1, typeof(UnityEngine.AudioSource));
		GameLogic.SoundSystem.PlayBgMusic(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetVolume(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		// The volume is forwarded as given; this wrapper does no range check.
		float arg0 = (float)LuaScriptMgr.GetNumber(L, 1);
		GameLogic.SoundSystem.SetVolume(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetBGMVolume(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		float arg0 = (float)LuaScriptMgr.GetNumber(L, 1);
		GameLogic.SoundSystem.SetBGMVolume(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetSoundEffectVolume(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		float arg0 = (float)LuaScriptMgr.GetNumber(L, 1);
		GameLogic.SoundSystem.SetSoundEffectVolume(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int BGMEnable(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		// BGMEnable and SoundEffectEnable each take a single Lua boolean at index 1.
		bool arg0 = LuaScriptMgr.GetBoolean(L, 1);
		GameLogic.SoundSystem.BGMEnable(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SoundEffectEnable(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		bool arg0 = LuaScriptMgr.GetBoolean(L, 1);
		GameLogic.SoundSystem.SoundEffectEnable(arg0);
		return 0;
	}
}
