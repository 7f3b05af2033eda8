/*
 * Exposes GameLogic.GameWorld to Lua scripts through LuaInterface. Register builds a table of
 * callable methods and a table of property accessors, and hands both to LuaScriptMgr.RegisterLib
 * under the name GameLogic.GameWorld. Each exposed method is a static callback: it reads its
 * arguments from the Lua stack, converts them to .NET types, calls the matching GameWorld member
 * and returns how many values it pushed back. Instance accessors take the world object from stack
 * slot 1 and raise a Lua error when that slot holds no GameWorld. Accessors for static members
 * skip that check and read or write GameWorld's shared state directly, and every setter takes the
 * new value from slot 3.
 */
using System;
using LuaInterface;

public class GameLogic_GameWorldWrap
{
	/// <summary>
	/// The constructor keeps no state; every callback in this class is static, so creating an
	/// instance does not change the binding.
	/// </summary>
	public GameLogic_GameWorldWrap() { }
	/// <summary>
	/// Cached once so that GetClassType pushes the same Type object on every call.
	/// </summary>
	private static Type classType = typeof(GameLogic.GameWorld);
	/// <summary>
	/// Needs a live Lua state pointer. The strings in regs and fields are the names scripts use, so
	/// renaming an entry here changes the script-side API even when the C# member keeps its name.
	/// </summary>
	public static void Register(System.IntPtr L)
	{
		// Each entry pairs a Lua-visible name with its callback; New and GetClassType sit in the
		// same table as the instance methods.
		LuaMethod[] regs = new LuaMethod[]
        {
			new LuaMethod("ClearGameWorldCache", new LuaInterface.LuaCSFunction(ClearGameWorldCache)),
			new LuaMethod("OnEntityEnterWorld", new LuaInterface.LuaCSFunction(OnEntityEnterWorld)),
			new LuaMethod("OnOtherEntityAttriSync", new LuaInterface.LuaCSFunction(OnOtherEntityAttriSync)),
			new LuaMethod("AttachPlayer", new LuaInterface.LuaCSFunction(AttachPlayer)),
			new LuaMethod("ChooseWeaponAndStartGame", new LuaInterface.LuaCSFunction(ChooseWeaponAndStartGame)),
			new LuaMethod("DetachPlayer", new LuaInterface.LuaCSFunction(DetachPlayer)),
			new LuaMethod("Update", new LuaInterface.LuaCSFunction(Update)),
			new LuaMethod("Init", new LuaInterface.LuaCSFunction(Init)),
			new LuaMethod("Release", new LuaInterface.LuaCSFunction(Release)),
			new LuaMethod("GetEntity", new LuaInterface.LuaCSFunction(GetEntity)),
			new LuaMethod("GetEntitiesButSelf", new LuaInterface.LuaCSFunction(GetEntitiesButSelf)),
			new LuaMethod("GetTimerManager", new LuaInterface.LuaCSFunction(GetTimerManager)),
			new LuaMethod("SwitchScene", new LuaInterface.LuaCSFunction(SwitchScene)),
			new LuaMethod("StartFrame", new LuaInterface.LuaCSFunction(StartFrame)),
			new LuaMethod("RequestServerTimestamp", new LuaInterface.LuaCSFunction(RequestServerTimestamp)),
			new LuaMethod("OnGetServerTimestamp", new LuaInterface.LuaCSFunction(OnGetServerTimestamp)),
			new LuaMethod("Invoke", new LuaInterface.LuaCSFunction(Invoke)),
			new LuaMethod("BeginReconnect", new LuaInterface.LuaCSFunction(BeginReconnect)),
			new LuaMethod("New", _CreateGameLogic_GameWorld),
			new LuaMethod("GetClassType", GetClassType),
		};

		// Each field gets a getter and, where allowed, a setter. AOI_FRAME_INTERVAL,
		// TotalModelCountInScene, theTransform, curMapData and curMapType are passed a null
		// setter. The list mixes instance members, which are read through slot 1, with static
		// GameWorld members such as Instance, Entities and Bullets.
		LuaField[] fields = new LuaField[]
        {
			new LuaField("AOI_FRAME_INTERVAL", get_AOI_FRAME_INTERVAL, null),
			new LuaField("GamePlayRate", get_GamePlayRate, set_GamePlayRate),
			new LuaField("thePlayer", get_thePlayer, set_thePlayer),
			new LuaField("Instance", get_Instance, set_Instance),
			new LuaField("StartTime", get_StartTime, set_StartTime),
			new LuaField("Entities", get_Entities, set_Entities),
			new LuaField("Bullets", get_Bullets, set_Bullets),
			new LuaField("cachedHitQueue", get_cachedHitQueue, set_cachedHitQueue),
			new LuaField("isReconneting", get_isReconneting, set_isReconneting),
			new LuaField("curMapId", get_curMapId, set_curMapId),
			new LuaField("lastSceneId", get_lastSceneId, set_lastSceneId),
			new LuaField("isLoadingScene", get_isLoadingScene, set_isLoadingScene),
			new LuaField("aoiFrameStart", get_aoiFrameStart, set_aoiFrameStart),
			new LuaField("curScene", get_curScene, set_curScene),
			new LuaField("MonsterCount", get_MonsterCount, set_MonsterCount),
			new LuaField("OtherPlayerCount", get_OtherPlayerCount, set_OtherPlayerCount),
			new LuaField("BulletCount", get_BulletCount, set_BulletCount),
			new LuaField("TotalModelCountInScene", get_TotalModelCountInScene, null),
			new LuaField("theTransform", get_theTransform, null),
			new LuaField("curMapData", get_curMapData, null),
			new LuaField("curMapType", get_curMapType, null),
		};

		// object is passed to RegisterLib as the base type of the registered library.
		LuaScriptMgr.RegisterLib(L, "GameLogic.GameWorld", typeof(GameLogic.GameWorld), regs, fields, typeof(object));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateGameLogic_GameWorld(IntPtr L)
	{
		// lua_gettop gives the number of values on the stack, which here is the number of
		// arguments passed to New.
		int count = LuaDLL.lua_gettop(L);

		// Only the parameterless constructor is bound, so a call such as New(x) with any argument
		// falls through to the error below.
		if (count == 0)
		{
			GameLogic.GameWorld obj = new GameLogic.GameWorld();
			LuaScriptMgr.PushObject(L, obj);
			// Returning 1 tells Lua that one value, the new GameWorld, was pushed.
			return 1;
		}

		// Reports the bad call to the script as a Lua error naming GameLogic.GameWorld.New.
		LuaDLL.luaL_error(L, "invalid arguments to method: GameLogic.GameWorld.New");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		// Pushes the cached Type, so scripts can obtain the .NET type without creating a
		// GameWorld.
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_AOI_FRAME_INTERVAL(IntPtr L)
	{
		// AOI_FRAME_INTERVAL is static, so no object is read from the stack. Register gives this
		// field no setter.
		LuaScriptMgr.Push(L, GameLogic.GameWorld.AOI_FRAME_INTERVAL);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_GamePlayRate(IntPtr L)
	{
		// Slot 1 holds the value the field was read from; GetLuaObject returns the .NET object it
		// wraps.
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.GameWorld obj = (GameLogic.GameWorld)o;

		// A null here means slot 1 wrapped no GameWorld. The error text depends on whether the
		// script indexed a plain Lua table or some other value.
		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			// A table in slot 1 means a Lua table was indexed with this name, so the member is
			// reported as unknown instead of as an index on nil.
			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name GamePlayRate");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index GamePlayRate on a nil value");
			}
		}

		// GamePlayRate is pushed as a Lua number. Every instance getter below repeats this
		// check-then-push shape and differs only in the member name and the push call.
		LuaScriptMgr.Push(L, obj.GamePlayRate);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_thePlayer(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.GameWorld obj = (GameLogic.GameWorld)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name thePlayer");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index thePlayer on a nil value");
			}
		}

		// PushObject hands thePlayer to Lua as a wrapped .NET object instead of a plain value.
		LuaScriptMgr.PushObject(L, obj.thePlayer);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Instance(IntPtr L)
	{
		// Instance is static, so this getter reads nothing from the stack and needs no object in
		// slot 1.
		LuaScriptMgr.PushObject(L, GameLogic.GameWorld.Instance);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_StartTime(IntPtr L)
	{
		// StartTime is static and is pushed as a number without checking slot 1.
		LuaScriptMgr.Push(L, GameLogic.GameWorld.StartTime);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Entities(IntPtr L)
	{
		// Entities is a static member of GameWorld, so the same dictionary is returned whichever
		// object the field is read through.
		LuaScriptMgr.PushObject(L, GameLogic.GameWorld.Entities);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Bullets(IntPtr L)
	{
		// Bullets is static like Entities and is pushed as a .NET object.
		LuaScriptMgr.PushObject(L, GameLogic.GameWorld.Bullets);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_cachedHitQueue(IntPtr L)
	{
		// cachedHitQueue is static, so reading it needs no GameWorld in slot 1.
		LuaScriptMgr.PushObject(L, GameLogic.GameWorld.cachedHitQueue);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_isReconneting(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.GameWorld obj = (GameLogic.GameWorld)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name isReconneting");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index isReconneting on a nil value");
			}
		}

		// isReconneting is an instance flag and reaches Lua as a boolean.
		LuaScriptMgr.Push(L, obj.isReconneting);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_curMapId(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.GameWorld obj = (GameLogic.GameWorld)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name curMapId");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index curMapId on a nil value");
			}
		}

		// curMapId is a uint and reaches Lua as a number.
		LuaScriptMgr.Push(L, obj.curMapId);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_lastSceneId(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.GameWorld obj = (GameLogic.GameWorld)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name lastSceneId");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index lastSceneId on a nil value");
			}
		}

		// lastSceneId is read per instance, unlike isLoadingScene below, which is static.
		LuaScriptMgr.Push(L, obj.lastSceneId);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_isLoadingScene(IntPtr L)
	{
		// isLoadingScene is static, so this getter skips the slot 1 check that instance getters
		// perform.
		LuaScriptMgr.Push(L, GameLogic.GameWorld.isLoadingScene);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_aoiFrameStart(IntPtr L)
	{
		// aoiFrameStart is also static and is pushed as a boolean.
		LuaScriptMgr.Push(L, GameLogic.GameWorld.aoiFrameStart);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_curScene(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.GameWorld obj = (GameLogic.GameWorld)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name curScene");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index curScene on a nil value");
			}
		}

		// curScene is pushed with Push rather than PushObject; its setter converts the incoming
		// value with GetUnityObject.
		LuaScriptMgr.Push(L, obj.curScene);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_MonsterCount(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.GameWorld obj = (GameLogic.GameWorld)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name MonsterCount");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index MonsterCount on a nil value");
			}
		}

		// MonsterCount, OtherPlayerCount and BulletCount are int members and reach Lua as numbers.
		LuaScriptMgr.Push(L, obj.MonsterCount);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_OtherPlayerCount(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.GameWorld obj = (GameLogic.GameWorld)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name OtherPlayerCount");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index OtherPlayerCount on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.OtherPlayerCount);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_BulletCount(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.GameWorld obj = (GameLogic.GameWorld)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name BulletCount");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index BulletCount on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.BulletCount);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_TotalModelCountInScene(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.GameWorld obj = (GameLogic.GameWorld)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name TotalModelCountInScene");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index TotalModelCountInScene on a nil value");
			}
		}

		// Register pairs this getter with no setter, so TotalModelCountInScene can only be read
		// from Lua.
		LuaScriptMgr.Push(L, obj.TotalModelCountInScene);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_theTransform(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.GameWorld obj = (GameLogic.GameWorld)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name theTransform");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index theTransform on a nil value");
			}
		}

		// theTransform has no setter in Register and is pushed with Push.
		LuaScriptMgr.Push(L, obj.theTransform);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_curMapData(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.GameWorld obj = (GameLogic.GameWorld)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name curMapData");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index curMapData on a nil value");
			}
		}

		// curMapData is pushed with PushObject as a .NET object and cannot be assigned from Lua.
		LuaScriptMgr.PushObject(L, obj.curMapData);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_curMapType(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.GameWorld obj = (GameLogic.GameWorld)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name curMapType");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index curMapType on a nil value");
			}
		}

		// curMapType is read-only from Lua and is pushed with Push.
		LuaScriptMgr.Push(L, obj.curMapType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_GamePlayRate(IntPtr L)
	{
		// Setters use the same slot 1 check as the getters. Slot 1 is the object and slot 3 is the
		// assigned value; slot 2 is not read.
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.GameWorld obj = (GameLogic.GameWorld)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name GamePlayRate");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index GamePlayRate on a nil value");
			}
		}

		// Lua numbers arrive as double, and the cast narrows the value to float.
		obj.GamePlayRate = (float)LuaScriptMgr.GetNumber(L, 3);
		// Setters push nothing, so they return 0.
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_thePlayer(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.GameWorld obj = (GameLogic.GameWorld)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name thePlayer");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index thePlayer on a nil value");
			}
		}

		// GetNetObject is told to convert slot 3 to EntityAvatar before the value is stored as
		// thePlayer.
		obj.thePlayer = (GameLogic.EntityAvatar)LuaScriptMgr.GetNetObject(L, 3, typeof(GameLogic.EntityAvatar));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_Instance(IntPtr L)
	{
		// Replaces the static Instance seen by every caller of GameWorld.Instance. No slot 1 check
		// is done because no object is needed.
		GameLogic.GameWorld.Instance = (GameLogic.GameWorld)LuaScriptMgr.GetNetObject(L, 3, typeof(GameLogic.GameWorld));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_StartTime(IntPtr L)
	{
		// StartTime is static and stored as float, so the double from Lua is narrowed.
		GameLogic.GameWorld.StartTime = (float)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_Entities(IntPtr L)
	{
		// Assigns a whole new dictionary to the static Entities field instead of editing the
		// existing dictionary's contents.
		GameLogic.GameWorld.Entities = (System.Collections.Generic.Dictionary<uint, GameLogic.EntityBase>)LuaScriptMgr.GetNetObject(L, 3, typeof(System.Collections.Generic.Dictionary<uint, GameLogic.EntityBase>));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_Bullets(IntPtr L)
	{
		// Replaces the static Bullets dictionary in the same way.
		GameLogic.GameWorld.Bullets = (System.Collections.Generic.Dictionary<uint, GameLogic.EntityBullet>)LuaScriptMgr.GetNetObject(L, 3, typeof(System.Collections.Generic.Dictionary<uint, GameLogic.EntityBullet>));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_cachedHitQueue(IntPtr L)
	{
		// Replaces the static hit queue with the Queue passed from Lua.
		GameLogic.GameWorld.cachedHitQueue = (System.Collections.Generic.Queue<GameLogic.HitArg>)LuaScriptMgr.GetNetObject(L, 3, typeof(System.Collections.Generic.Queue<GameLogic.HitArg>));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_isReconneting(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.GameWorld obj = (GameLogic.GameWorld)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name isReconneting");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index isReconneting on a nil value");
			}
		}

		// GetBoolean converts slot 3 to a C# bool.
		obj.isReconneting = LuaScriptMgr.GetBoolean(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_curMapId(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.GameWorld obj = (GameLogic.GameWorld)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name curMapId");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index curMapId on a nil value");
			}
		}

		// The double is cast to uint, which drops any fraction; for example, 12.9 becomes 12.
		obj.curMapId = (uint)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_lastSceneId(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.GameWorld obj = (GameLogic.GameWorld)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name lastSceneId");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index lastSceneId on a nil value");
			}
		}

		// lastSceneId is converted from a Lua number the same way as curMapId.
		obj.lastSceneId = (uint)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_isLoadingScene(IntPtr L)
	{
		// isLoadingScene is static, so setting it through any GameWorld, or with no object,
		// changes the one shared flag.
		GameLogic.GameWorld.isLoadingScene = LuaScriptMgr.GetBoolean(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_aoiFrameStart(IntPtr L)
	{
		// aoiFrameStart is static and is set from slot 3 as a boolean.
		GameLogic.GameWorld.aoiFrameStart = LuaScriptMgr.GetBoolean(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_curScene(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.GameWorld obj = (GameLogic.GameWorld)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name curScene");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index curScene on a nil value");
			}
		}

		// Slot 3 is converted with GetUnityObject to SceneBase before it is stored.
		obj.curScene = (GameLogic.SceneManagement.SceneBase)LuaScriptMgr.GetUnityObject(L, 3, typeof(GameLogic.SceneManagement.SceneBase));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_MonsterCount(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.GameWorld obj = (GameLogic.GameWorld)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name MonsterCount");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index MonsterCount on a nil value");
			}
		}

		// The cast to int drops any fraction; for example, 4.6 becomes 4.
		obj.MonsterCount = (int)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_OtherPlayerCount(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.GameWorld obj = (GameLogic.GameWorld)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name OtherPlayerCount");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index OtherPlayerCount on a nil value");
			}
		}

		// OtherPlayerCount is truncated from the Lua number the same way.
		obj.OtherPlayerCount = (int)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_BulletCount(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.GameWorld obj = (GameLogic.GameWorld)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name BulletCount");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index BulletCount on a nil value");
			}
		}

		// BulletCount is truncated to int like the other counters.
		obj.BulletCount = (int)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ClearGameWorldCache(IntPtr L)
	{
		// The count includes self, so 1 means a call like world:ClearGameWorldCache() with no
		// further arguments; any other count is rejected.
		LuaScriptMgr.CheckArgsCount(L, 1);
		// GetNetObjectSelf reads the GameWorld from slot 1 and is given the type name used for
		// this binding.
		GameLogic.GameWorld obj = (GameLogic.GameWorld)LuaScriptMgr.GetNetObjectSelf(L, 1, "GameLogic.GameWorld");
		obj.ClearGameWorldCache();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OnEntityEnterWorld(IntPtr L)
	{
		// Two values are expected: self and the entity.
		LuaScriptMgr.CheckArgsCount(L, 2);
		GameLogic.GameWorld obj = (GameLogic.GameWorld)LuaScriptMgr.GetNetObjectSelf(L, 1, "GameLogic.GameWorld");
		// Slot 2 is converted to EntityBase before it is passed to OnEntityEnterWorld.
		GameLogic.EntityBase arg0 = (GameLogic.EntityBase)LuaScriptMgr.GetNetObject(L, 2, typeof(GameLogic.EntityBase));
		obj.OnEntityEnterWorld(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OnOtherEntityAttriSync(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		GameLogic.GameWorld obj = (GameLogic.GameWorld)LuaScriptMgr.GetNetObjectSelf(L, 1, "GameLogic.GameWorld");
		// Slot 2 is converted to AttachedInfo.
		Mango.Net.RPC.AttachedInfo arg0 = (Mango.Net.RPC.AttachedInfo)LuaScriptMgr.GetNetObject(L, 2, typeof(Mango.Net.RPC.AttachedInfo));
		obj.OnOtherEntityAttriSync(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int AttachPlayer(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		GameLogic.GameWorld obj = (GameLogic.GameWorld)LuaScriptMgr.GetNetObjectSelf(L, 1, "GameLogic.GameWorld");
		// AttachPlayer takes BaseAttachedInfo, while OnOtherEntityAttriSync above takes
		// AttachedInfo.
		Mango.Net.RPC.BaseAttachedInfo arg0 = (Mango.Net.RPC.BaseAttachedInfo)LuaScriptMgr.GetNetObject(L, 2, typeof(Mango.Net.RPC.BaseAttachedInfo));
		obj.AttachPlayer(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ChooseWeaponAndStartGame(IntPtr L)
	{
		// Three values are expected: self, then two numbers.
		LuaScriptMgr.CheckArgsCount(L, 3);
		GameLogic.GameWorld obj = (GameLogic.GameWorld)LuaScriptMgr.GetNetObjectSelf(L, 1, "GameLogic.GameWorld");
		// A call such as world:ChooseWeaponAndStartGame(2, 1001) gives a byte of 2 here and a uint
		// of 1001 on the next line; fractions are dropped by both casts.
		byte arg0 = (byte)LuaScriptMgr.GetNumber(L, 2);
		uint arg1 = (uint)LuaScriptMgr.GetNumber(L, 3);
		obj.ChooseWeaponAndStartGame(arg0, arg1);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int DetachPlayer(IntPtr L)
	{
		// Only self is expected.
		LuaScriptMgr.CheckArgsCount(L, 1);
		GameLogic.GameWorld obj = (GameLogic.GameWorld)LuaScriptMgr.GetNetObjectSelf(L, 1, "GameLogic.GameWorld");
		obj.DetachPlayer();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Update(IntPtr L)
	{
		// Update takes no arguments beyond self, so the count must be exactly 1.
		LuaScriptMgr.CheckArgsCount(L, 1);
		GameLogic.GameWorld obj = (GameLogic.GameWorld)LuaScriptMgr.GetNetObjectSelf(L, 1, "GameLogic.GameWorld");
		obj.Update();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Init(IntPtr L)
	{
		// Init takes only self.
		LuaScriptMgr.CheckArgsCount(L, 1);
		GameLogic.GameWorld obj = (GameLogic.GameWorld)LuaScriptMgr.GetNetObjectSelf(L, 1, "GameLogic.GameWorld");
		obj.Init();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Release(IntPtr L)
	{
		// Release takes only self, like Init.
		LuaScriptMgr.CheckArgsCount(L, 1);
		GameLogic.GameWorld obj = (GameLogic.GameWorld)LuaScriptMgr.GetNetObjectSelf(L, 1, "GameLogic.GameWorld");
		obj.Release();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetEntity(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		GameLogic.GameWorld obj = (GameLogic.GameWorld)LuaScriptMgr.GetNetObjectSelf(L, 1, "GameLogic.GameWorld");
		// The Lua number is cast to uint to form the entity id.
		uint arg0 = (uint)LuaScriptMgr.GetNumber(L, 2);
		GameLogic.EntityBase o = obj.GetEntity(arg0);
		// The result of GetEntity is pushed as the single return value.
		LuaScriptMgr.PushObject(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetEntitiesButSelf(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		GameLogic.GameWorld obj = (GameLogic.GameWorld)LuaScriptMgr.GetNetObjectSelf(L, 1, "GameLogic.GameWorld");
		// The list returned by GetEntitiesButSelf is pushed with PushObject as a .NET object.
		System.Collections.Generic.List<GameLogic.EntityBase> o = obj.GetEntitiesButSelf();
		LuaScriptMgr.PushObject(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetTimerManager(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		GameLogic.GameWorld obj = (GameLogic.GameWorld)LuaScriptMgr.GetNetObjectSelf(L, 1, "GameLogic.GameWorld");
		// The TimerManager from GameWorld is pushed as one result.
		Mango.TimerManager o = obj.GetTimerManager();
		LuaScriptMgr.PushObject(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SwitchScene(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		GameLogic.GameWorld obj = (GameLogic.GameWorld)LuaScriptMgr.GetNetObjectSelf(L, 1, "GameLogic.GameWorld");
		// The scene id comes from slot 2 and is cast to uint.
		uint arg0 = (uint)LuaScriptMgr.GetNumber(L, 2);
		obj.SwitchScene(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int StartFrame(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		GameLogic.GameWorld obj = (GameLogic.GameWorld)LuaScriptMgr.GetNetObjectSelf(L, 1, "GameLogic.GameWorld");
		// StartFrame takes only self and returns nothing to Lua.
		obj.StartFrame();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int RequestServerTimestamp(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		GameLogic.GameWorld obj = (GameLogic.GameWorld)LuaScriptMgr.GetNetObjectSelf(L, 1, "GameLogic.GameWorld");
		// RequestServerTimestamp takes only self; its answer is not returned here.
		obj.RequestServerTimestamp();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OnGetServerTimestamp(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 3);
		GameLogic.GameWorld obj = (GameLogic.GameWorld)LuaScriptMgr.GetNetObjectSelf(L, 1, "GameLogic.GameWorld");
		// Same layout as ChooseWeaponAndStartGame: a byte from slot 2, then a uint from slot 3.
		byte arg0 = (byte)LuaScriptMgr.GetNumber(L, 2);
		uint arg1 = (uint)LuaScriptMgr.GetNumber(L, 3);
		obj.OnGetServerTimestamp(arg0,arg1);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Invoke(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		GameLogic.GameWorld obj = (GameLogic.GameWorld)LuaScriptMgr.GetNetObjectSelf(L, 1, "GameLogic.GameWorld");
		// arg0 is filled by one of two branches, depending on what kind of value slot 2 holds.
		System.Action arg0 = null;
		LuaTypes funcType2 = LuaDLL.lua_type(L, 2);

		// When slot 2 is not a Lua function, it is treated as a .NET Action already wrapped for
		// Lua.
		if (funcType2 != LuaTypes.LUA_TFUNCTION)
		{
			arg0 = (System.Action)LuaScriptMgr.GetNetObject(L, 2, typeof(System.Action));
		}
		else
		{
			// When slot 2 is a Lua function, it is wrapped in a closure that calls it with no
			// arguments whenever GameWorld runs the Action.
			LuaFunction func = LuaScriptMgr.GetLuaFunction(L, 2);
			arg0 = () =>
			{
				func.Call();
			};
		}

		// Whichever form was passed, GameWorld.Invoke receives a plain System.Action.
		obj.Invoke(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int BeginReconnect(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		GameLogic.GameWorld obj = (GameLogic.GameWorld)LuaScriptMgr.GetNetObjectSelf(L, 1, "GameLogic.GameWorld");
		// The bool from BeginReconnect is pushed back as a Lua boolean, which is the method's one
		// result.
		bool o = obj.BeginReconnect();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

}
