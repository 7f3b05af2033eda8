/*
 * Exposes GameLogic.EntityBase to Lua scripts through the LuaInterface binding layer. Register
 * builds two tables and hands both to LuaScriptMgr.RegisterLib under the name
 * GameLogic.EntityBase: one maps Lua method names to static callbacks, the other pairs each Lua
 * field name with a getter and an optional setter. Each callback receives only the raw Lua state
 * pointer and takes its C# receiver from stack slot 1. It converts the remaining slots to C#
 * values, forwards them to the matching EntityBase member, and returns how many values it pushed
 * back. Lua cannot construct an entity through these names, so instances must already exist on the
 * C# side and be pushed in.
 */
using System;
using LuaInterface;

/// <summary>
/// Holds only static callbacks and one static Type field, with no per-entity state, so each call
/// works solely from the Lua stack it is handed.
/// </summary>
public class GameLogic_EntityBaseWrap
{
	public GameLogic_EntityBaseWrap()
	{
	}

	/// <summary>
	/// Read only by GetClassType, which pushes this same Type object to Lua on every call.
	/// </summary>
	static Type classType = typeof(GameLogic.EntityBase);

	/// <summary>
	/// Builds the method and field tables for one Lua state and registers them there. A callback
	/// that is not listed in these arrays is never passed to RegisterLib, so it cannot be reached
	/// through this registration. Adding an EntityBase member for scripts therefore needs both a
	/// callback below and an entry here.
	/// </summary>
	public static void Register(IntPtr L)
	{
		// Method table. Each LuaMethod pairs the name scripts use with a static callback. Besides
		// EntityBase's own methods it lists New (which only raises an error), GetClassType, and
		// __tostring, the metamethod Lua consults when tostring or print is applied to a value.
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("RpcCall", RpcCall),
			new LuaMethod("ToString", ToString),
			new LuaMethod("SetEntityInfo", SetEntityInfo),
			new LuaMethod("SetEntityCellInfo", SetEntityCellInfo),
			new LuaMethod("SynEntityAttrs", SynEntityAttrs),
			new LuaMethod("OnEnterWorld", OnEnterWorld),
			new LuaMethod("OnLeaveWorld", OnLeaveWorld),
			new LuaMethod("Update", Update),
			new LuaMethod("SetBlendTreeSpeed", SetBlendTreeSpeed),
			new LuaMethod("ChangeMotionState", ChangeMotionState),
			new LuaMethod("PlayFx", PlayFx),
			new LuaMethod("RemoveFx", RemoveFx),
			new LuaMethod("CreateModel", CreateModel),
			new LuaMethod("RefreshGameObjectName", RefreshGameObjectName),
			new LuaMethod("SetModelActive", SetModelActive),
			new LuaMethod("SetAction", SetAction),
			new LuaMethod("SetWeaponAction", SetWeaponAction),
			new LuaMethod("SetCharge", SetCharge),
			new LuaMethod("IsInTransition", IsInTransition),
			new LuaMethod("SetActionImmediate", SetActionImmediate),
			new LuaMethod("ResetAnimator", ResetAnimator),
			new LuaMethod("GetAvatarModelData", GetAvatarModelData),
			new LuaMethod("GetAvatarModelScale", GetAvatarModelScale),
			new LuaMethod("GetAvatarModelWide", GetAvatarModelWide),
			new LuaMethod("GetPlayerUpgradeData", GetPlayerUpgradeData),
			new LuaMethod("PlaySound", PlaySound),
			new LuaMethod("StopSound", StopSound),
			new LuaMethod("PlayHitSound", PlayHitSound),
			new LuaMethod("LoadAndCombineSkin", LoadAndCombineSkin),
			new LuaMethod("ShowShadow", ShowShadow),
			new LuaMethod("UpdatePosition", UpdatePosition),
			new LuaMethod("RefreshFace", RefreshFace),
			new LuaMethod("Idle", Idle),
			new LuaMethod("MoveTo_FromServer", MoveTo_FromServer),
			new LuaMethod("Move", Move),
			new LuaMethod("SyncPos", SyncPos),
			new LuaMethod("SpeedTest", SpeedTest),
			new LuaMethod("New", _CreateGameLogic_EntityBase),
			new LuaMethod("GetClassType", GetClassType),
			new LuaMethod("__tostring", Lua_ToString),
		};

		// Field table. Each LuaField gives the Lua name, a getter and a setter. The entries for
		// lastInBattleTime, IsDead, atkSpeedRatio, atkSpeedReciprocal, hairModel, headModel,
		// dressModel and curWeaponID pass null as the setter, so those names can be read from Lua
		// but have no write callback here.
		LuaField[] fields = new LuaField[]
		{
			new LuaField("entityType", get_entityType, set_entityType),
			new LuaField("actor", get_actor, set_actor),
			new LuaField("sfxHandler", get_sfxHandler, set_sfxHandler),
			new LuaField("motor", get_motor, set_motor),
			new LuaField("animator", get_animator, set_animator),
			new LuaField("cloakAnimator", get_cloakAnimator, set_cloakAnimator),
			new LuaField("weaponAnimators", get_weaponAnimators, set_weaponAnimators),
			new LuaField("timerManager", get_timerManager, set_timerManager),
			new LuaField("battleManager", get_battleManager, set_battleManager),
			new LuaField("isLeavingWorld", get_isLeavingWorld, set_isLeavingWorld),
			new LuaField("Transform", get_Transform, set_Transform),
			new LuaField("GameObject", get_GameObject, set_GameObject),
			new LuaField("FxRoot", get_FxRoot, set_FxRoot),
			new LuaField("navInfo", get_navInfo, set_navInfo),
			new LuaField("createdFrame", get_createdFrame, set_createdFrame),
			new LuaField("receivedFrame", get_receivedFrame, set_receivedFrame),
			new LuaField("AOIFrameId", get_AOIFrameId, set_AOIFrameId),
			new LuaField("lastSetAction", get_lastSetAction, set_lastSetAction),
			new LuaField("position", get_position, set_position),
			new LuaField("rotation", get_rotation, set_rotation),
			new LuaField("state_directTranslate", get_state_directTranslate, set_state_directTranslate),
			new LuaField("state_inverseDirection", get_state_inverseDirection, set_state_inverseDirection),
			new LuaField("state_immuneShift", get_state_immuneShift, set_state_immuneShift),
			new LuaField("state_canAttack", get_state_canAttack, set_state_canAttack),
			new LuaField("state_moveSpeedRate", get_state_moveSpeedRate, set_state_moveSpeedRate),
			new LuaField("isGettingUpFromDeath", get_isGettingUpFromDeath, set_isGettingUpFromDeath),
			new LuaField("entityDefType", get_entityDefType, set_entityDefType),
			new LuaField("entity", get_entity, set_entity),
			new LuaField("preScore", get_preScore, set_preScore),
			new LuaField("showJoystickGuide", get_showJoystickGuide, set_showJoystickGuide),
			new LuaField("needShowStarChangeEffect", get_needShowStarChangeEffect, set_needShowStarChangeEffect),
			new LuaField("ObjectAttrs", get_ObjectAttrs, set_ObjectAttrs),
			new LuaField("IntAttrs", get_IntAttrs, set_IntAttrs),
			new LuaField("DoubleAttrs", get_DoubleAttrs, set_DoubleAttrs),
			new LuaField("StringAttrs", get_StringAttrs, set_StringAttrs),
			new LuaField("CurrentMotionState", get_CurrentMotionState, set_CurrentMotionState),
			new LuaField("lastInBattleTime", get_lastInBattleTime, null),
			new LuaField("lastUseSkillTime", get_lastUseSkillTime, set_lastUseSkillTime),
			new LuaField("lastHurtTime", get_lastHurtTime, set_lastHurtTime),
			new LuaField("lastAttacker", get_lastAttacker, set_lastAttacker),
			new LuaField("lastDeadTime", get_lastDeadTime, set_lastDeadTime),
			new LuaField("enableStick", get_enableStick, set_enableStick),
			new LuaField("dbid", get_dbid, set_dbid),
			new LuaField("eid", get_eid, set_eid),
			new LuaField("etype", get_etype, set_etype),
			new LuaField("nickName", get_nickName, set_nickName),
			new LuaField("avatar", get_avatar, set_avatar),
			new LuaField("level", get_level, set_level),
			new LuaField("exp", get_exp, set_exp),
			new LuaField("diamond", get_diamond, set_diamond),
			new LuaField("gold", get_gold, set_gold),
			new LuaField("score", get_score, set_score),
			new LuaField("face", get_face, set_face),
			new LuaField("speed", get_speed, set_speed),
			new LuaField("configId", get_configId, set_configId),
			new LuaField("line", get_line, set_line),
			new LuaField("hp", get_hp, set_hp),
			new LuaField("maxHp", get_maxHp, set_maxHp),
			new LuaField("IsDead", get_IsDead, null),
			new LuaField("factionID", get_factionID, set_factionID),
			new LuaField("atkSpeedRatio", get_atkSpeedRatio, null),
			new LuaField("atkSpeedReciprocal", get_atkSpeedReciprocal, null),
			new LuaField("account", get_account, set_account),
			new LuaField("sceneID", get_sceneID, set_sceneID),
			new LuaField("firstRoomID", get_firstRoomID, set_firstRoomID),
			new LuaField("propsDic", get_propsDic, set_propsDic),
			new LuaField("hair", get_hair, set_hair),
			new LuaField("hairModel", get_hairModel, null),
			new LuaField("head", get_head, set_head),
			new LuaField("headModel", get_headModel, null),
			new LuaField("dress", get_dress, set_dress),
			new LuaField("dressModel", get_dressModel, null),
			new LuaField("weapon", get_weapon, set_weapon),
			new LuaField("curWeaponID", get_curWeaponID, null),
			new LuaField("star", get_star, set_star),
		};

		// Registers both tables under the dotted name GameLogic.EntityBase for the C# type
		// EntityBase. The last argument names System.Object as the base type, so no more specific
		// wrapped parent class is given to RegisterLib by this call.
		LuaScriptMgr.RegisterLib(L, "GameLogic.EntityBase", typeof(GameLogic.EntityBase), regs, fields, typeof(object));
	}

	/// <summary>
	/// Bound to the Lua name New. It only raises an error, so a script calling
	/// GameLogic.EntityBase.New() gets the message below and no entity is created.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateGameLogic_EntityBase(IntPtr L)
	{
		// luaL_error raises a Lua error and does not return to its caller, per the Lua C API.
		LuaDLL.luaL_error(L, "GameLogic.EntityBase class does not have a constructor function");
		// Not reached once luaL_error has raised; it exists because the C# signature must return
		// an int.
		return 0;
	}

	/// <summary>
	/// Reads nothing from the stack and leaves exactly one result, the cached Type, for the script.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		// Pushes the Type object itself; the return value 1 tells Lua one result is on the stack.
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	/// <summary>
	/// MonoPInvokeCallback marks a static method that native Lua calls through a function pointer,
	/// which ahead-of-time compiled Mono platforms require; each callback in this class carries it.
	/// This getter answers a read of entityType with the receiver in slot 1.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_entityType(IntPtr L)
	{
		// GetLuaObject maps the value in slot 1 back to its C# object. The cast below yields null
		// for null but throws InvalidCastException if slot 1 maps to a non-null object of some
		// other type.
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityBase obj = (GameLogic.EntityBase)o;

		// A null receiver means slot 1 did not map to a C# object. The message depends on what was
		// there: a Lua table produces "unknown member name", anything else, such as nil, produces
		// the nil-index message. Because luaL_error raises, the push below runs only for a
		// resolved object.
		if (obj == null)
		{
			if (LuaDLL.lua_type(L, 1) == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name entityType");
			else
				LuaDLL.luaL_error(L, "attempt to index entityType on a nil value");
		}

		// Pushes the current value and returns 1, the number of results left on the stack for the
		// caller.
		LuaScriptMgr.Push(L, obj.entityType);
		return 1;
	}

	/// <summary>
	/// Same steps as get_entityType: resolve slot 1, reject a null receiver with the same two
	/// messages, then push one value. From here on only the member read and the name inside the
	/// messages change between getters.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_actor(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityBase obj = (GameLogic.EntityBase)o;

		if (obj == null)
		{
			if (LuaDLL.lua_type(L, 1) == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name actor");
			else
				LuaDLL.luaL_error(L, "attempt to index actor on a nil value");
		}

		// The matching setter reads actor through GetUnityObject as GameLogic.ActorBase, and this
		// getter pushes it with Push rather than PushObject.
		LuaScriptMgr.Push(L, obj.actor);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_sfxHandler(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityBase obj = (GameLogic.EntityBase)o;

		if (obj == null)
		{
			if (LuaDLL.lua_type(L, 1) == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name sfxHandler");
			else
				LuaDLL.luaL_error(L, "attempt to index sfxHandler on a nil value");
		}

		// sfxHandler is written through GetUnityObject as GameLogic.SfxHandler, like actor and
		// motor.
		LuaScriptMgr.Push(L, obj.sfxHandler);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_motor(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityBase obj = (GameLogic.EntityBase)o;

		if (obj == null)
		{
			if (LuaDLL.lua_type(L, 1) == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name motor");
			else
				LuaDLL.luaL_error(L, "attempt to index motor on a nil value");
		}

		// motor is written through GetUnityObject as GameLogic.MotorBase and pushed back here with
		// Push.
		LuaScriptMgr.Push(L, obj.motor);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_animator(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityBase obj = (GameLogic.EntityBase)o;

		if (obj == null)
		{
			if (LuaDLL.lua_type(L, 1) == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name animator");
			else
				LuaDLL.luaL_error(L, "attempt to index animator on a nil value");
		}

		// Pushes the entity's main Animator; cloakAnimator and weaponAnimators are separate
		// members read by their own getters.
		LuaScriptMgr.Push(L, obj.animator);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_cloakAnimator(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityBase obj = (GameLogic.EntityBase)o;

		if (obj == null)
		{
			if (LuaDLL.lua_type(L, 1) == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name cloakAnimator");
			else
				LuaDLL.luaL_error(L, "attempt to index cloakAnimator on a nil value");
		}

		// A second Animator reference, independent of animator; reading or writing one does not
		// touch the other in this wrapper.
		LuaScriptMgr.Push(L, obj.cloakAnimator);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_weaponAnimators(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityBase obj = (GameLogic.EntityBase)o;

		if (obj == null)
		{
			if (LuaDLL.lua_type(L, 1) == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name weaponAnimators");
			else
				LuaDLL.luaL_error(L, "attempt to index weaponAnimators on a nil value");
		}

		// Uses PushObject, as the getters for timerManager, battleManager, entity, the four
		// attribute dictionaries and propsDic also do, instead of Push.
		LuaScriptMgr.PushObject(L, obj.weaponAnimators);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_timerManager(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityBase obj = (GameLogic.EntityBase)o;

		if (obj == null)
		{
			if (LuaDLL.lua_type(L, 1) == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name timerManager");
			else
				LuaDLL.luaL_error(L, "attempt to index timerManager on a nil value");
		}

		// The setter accepts a Mango.TimerManager through GetNetObject, so this getter hands back
		// whatever object was last assigned that way or set on the C# side.
		LuaScriptMgr.PushObject(L, obj.timerManager);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_battleManager(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityBase obj = (GameLogic.EntityBase)o;

		if (obj == null)
		{
			if (LuaDLL.lua_type(L, 1) == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name battleManager");
			else
				LuaDLL.luaL_error(L, "attempt to index battleManager on a nil value");
		}

		// Pushed with PushObject; the setter expects a
		// GameLogic.BattleManagement.BattleManagerBase.
		LuaScriptMgr.PushObject(L, obj.battleManager);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_isLeavingWorld(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityBase obj = (GameLogic.EntityBase)o;

		if (obj == null)
		{
			if (LuaDLL.lua_type(L, 1) == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name isLeavingWorld");
			else
				LuaDLL.luaL_error(L, "attempt to index isLeavingWorld on a nil value");
		}

		// A bool; its setter reads slot 3 with GetBoolean.
		LuaScriptMgr.Push(L, obj.isLeavingWorld);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Transform(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityBase obj = (GameLogic.EntityBase)o;

		if (obj == null)
		{
			if (LuaDLL.lua_type(L, 1) == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name Transform");
			else
				LuaDLL.luaL_error(L, "attempt to index Transform on a nil value");
		}

		// Pushes the member named Transform; FxRoot is a separate member of the same Unity type.
		LuaScriptMgr.Push(L, obj.Transform);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_GameObject(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityBase obj = (GameLogic.EntityBase)o;

		if (obj == null)
		{
			if (LuaDLL.lua_type(L, 1) == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name GameObject");
			else
				LuaDLL.luaL_error(L, "attempt to index GameObject on a nil value");
		}

		// The setter reads this through GetUnityObject as UnityEngine.GameObject.
		LuaScriptMgr.Push(L, obj.GameObject);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_FxRoot(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityBase obj = (GameLogic.EntityBase)o;

		if (obj == null)
		{
			if (LuaDLL.lua_type(L, 1) == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name FxRoot");
			else
				LuaDLL.luaL_error(L, "attempt to index FxRoot on a nil value");
		}

		// FxRoot is also written as a UnityEngine.Transform, but as a separate member from
		// Transform, so assigning one leaves the other as it was.
		LuaScriptMgr.Push(L, obj.FxRoot);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_navInfo(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityBase obj = (GameLogic.EntityBase)o;

		if (obj == null)
		{
			if (LuaDLL.lua_type(L, 1) == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name navInfo");
			else
				LuaDLL.luaL_error(L, "attempt to index navInfo on a nil value");
		}

		// navInfo is written through GetUnityObject as Mango.NavInfo, the same path the
		// component-typed members use.
		LuaScriptMgr.Push(L, obj.navInfo);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_createdFrame(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityBase obj = (GameLogic.EntityBase)o;

		if (obj == null)
		{
			if (LuaDLL.lua_type(L, 1) == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name createdFrame");
			else
				LuaDLL.luaL_error(L, "attempt to index createdFrame on a nil value");
		}

		// Its setter narrows the incoming number to int.
		LuaScriptMgr.Push(L, obj.createdFrame);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_receivedFrame(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityBase obj = (GameLogic.EntityBase)o;

		if (obj == null)
		{
			if (LuaDLL.lua_type(L, 1) == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name receivedFrame");
			else
				LuaDLL.luaL_error(L, "attempt to index receivedFrame on a nil value");
		}

		// Like createdFrame, receivedFrame is written by truncating a Lua number to int.
		LuaScriptMgr.Push(L, obj.receivedFrame);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_AOIFrameId(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityBase obj = (GameLogic.EntityBase)o;

		if (obj == null)
		{
			if (LuaDLL.lua_type(L, 1) == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name AOIFrameId");
			else
				LuaDLL.luaL_error(L, "attempt to index AOIFrameId on a nil value");
		}

		// The setter narrows to ulong, so only non-negative whole numbers are written meaningfully
		// through Lua.
		LuaScriptMgr.Push(L, obj.AOIFrameId);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_lastSetAction(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityBase obj = (GameLogic.EntityBase)o;

		if (obj == null)
		{
			if (LuaDLL.lua_type(L, 1) == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name lastSetAction");
			else
				LuaDLL.luaL_error(L, "attempt to index lastSetAction on a nil value");
		}

		// The setter stores this as an int obtained by truncating the Lua number.
		LuaScriptMgr.Push(L, obj.lastSetAction);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_position(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityBase obj = (GameLogic.EntityBase)o;

		if (obj == null)
		{
			if (LuaDLL.lua_type(L, 1) == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name position");
			else
				LuaDLL.luaL_error(L, "attempt to index position on a nil value");
		}

		// Position and rotation are both written with GetVector3, so each is a three-component
		// vector on the C# side.
		LuaScriptMgr.Push(L, obj.position);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_rotation(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityBase obj = (GameLogic.EntityBase)o;

		if (obj == null)
		{
			if (LuaDLL.lua_type(L, 1) == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name rotation");
			else
				LuaDLL.luaL_error(L, "attempt to index rotation on a nil value");
		}

		// Pushes the member named rotation, which its setter fills from a Vector3 (three
		// components), not from a quaternion.
		LuaScriptMgr.Push(L, obj.rotation);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_state_directTranslate(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityBase obj = (GameLogic.EntityBase)o;

		if (obj == null)
		{
			if (LuaDLL.lua_type(L, 1) == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name state_directTranslate");
			else
				LuaDLL.luaL_error(L, "attempt to index state_directTranslate on a nil value");
		}

		// The first of four state_ flags, each a bool written with GetBoolean; state_moveSpeedRate
		// is the numeric state member.
		LuaScriptMgr.Push(L, obj.state_directTranslate);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_state_inverseDirection(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityBase obj = (GameLogic.EntityBase)o;

		if (obj == null)
		{
			if (LuaDLL.lua_type(L, 1) == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name state_inverseDirection");
			else
				LuaDLL.luaL_error(L, "attempt to index state_inverseDirection on a nil value");
		}

		// Same bool read as state_directTranslate, for the state_inverseDirection member.
		LuaScriptMgr.Push(L, obj.state_inverseDirection);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_state_immuneShift(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityBase obj = (GameLogic.EntityBase)o;

		if (obj == null)
		{
			if (LuaDLL.lua_type(L, 1) == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name state_immuneShift");
			else
				LuaDLL.luaL_error(L, "attempt to index state_immuneShift on a nil value");
		}

		// Bool flag written through GetBoolean like the other state_ flags.
		LuaScriptMgr.Push(L, obj.state_immuneShift);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_state_canAttack(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityBase obj = (GameLogic.EntityBase)o;

		if (obj == null)
		{
			if (LuaDLL.lua_type(L, 1) == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name state_canAttack");
			else
				LuaDLL.luaL_error(L, "attempt to index state_canAttack on a nil value");
		}

		// Bool flag; scripts read it here and can overwrite it through set_state_canAttack.
		LuaScriptMgr.Push(L, obj.state_canAttack);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_state_moveSpeedRate(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityBase obj = (GameLogic.EntityBase)o;

		if (obj == null)
		{
			if (LuaDLL.lua_type(L, 1) == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name state_moveSpeedRate");
			else
				LuaDLL.luaL_error(L, "attempt to index state_moveSpeedRate on a nil value");
		}

		// The only numeric state_ member; its setter narrows the Lua number to float.
		LuaScriptMgr.Push(L, obj.state_moveSpeedRate);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_isGettingUpFromDeath(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityBase obj = (GameLogic.EntityBase)o;

		if (obj == null)
		{
			if (LuaDLL.lua_type(L, 1) == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name isGettingUpFromDeath");
			else
				LuaDLL.luaL_error(L, "attempt to index isGettingUpFromDeath on a nil value");
		}

		// Bool read; writes go through GetBoolean in set_isGettingUpFromDeath.
		LuaScriptMgr.Push(L, obj.isGettingUpFromDeath);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_entityDefType(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityBase obj = (GameLogic.EntityBase)o;

		if (obj == null)
		{
			if (LuaDLL.lua_type(L, 1) == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name entityDefType");
			else
				LuaDLL.luaL_error(L, "attempt to index entityDefType on a nil value");
		}

		// A string; its setter reads slot 3 with GetString.
		LuaScriptMgr.Push(L, obj.entityDefType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_entity(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityBase obj = (GameLogic.EntityBase)o;

		if (obj == null)
		{
			if (LuaDLL.lua_type(L, 1) == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name entity");
			else
				LuaDLL.luaL_error(L, "attempt to index entity on a nil value");
		}

		// Pushed with PushObject; the setter expects a Mango.Net.RPC.EntityDef from GetNetObject.
		LuaScriptMgr.PushObject(L, obj.entity);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_preScore(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityBase obj = (GameLogic.EntityBase)o;

		if (obj == null)
		{
			if (LuaDLL.lua_type(L, 1) == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name preScore");
			else
				LuaDLL.luaL_error(L, "attempt to index preScore on a nil value");
		}

		// Its setter truncates the Lua number to ulong.
		LuaScriptMgr.Push(L, obj.preScore);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_showJoystickGuide(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityBase obj = (GameLogic.EntityBase)o;

		if (obj == null)
		{
			if (LuaDLL.lua_type(L, 1) == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name showJoystickGuide");
			else
				LuaDLL.luaL_error(L, "attempt to index showJoystickGuide on a nil value");
		}

		// Bool; written from Lua through GetBoolean.
		LuaScriptMgr.Push(L, obj.showJoystickGuide);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_needShowStarChangeEffect(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityBase obj = (GameLogic.EntityBase)o;

		if (obj == null)
		{
			if (LuaDLL.lua_type(L, 1) == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name needShowStarChangeEffect");
			else
				LuaDLL.luaL_error(L, "attempt to index needShowStarChangeEffect on a nil value");
		}

		// Another bool flag read and written the same way as showJoystickGuide.
		LuaScriptMgr.Push(L, obj.needShowStarChangeEffect);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_ObjectAttrs(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityBase obj = (GameLogic.EntityBase)o;

		if (obj == null)
		{
			if (LuaDLL.lua_type(L, 1) == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name ObjectAttrs");
			else
				LuaDLL.luaL_error(L, "attempt to index ObjectAttrs on a nil value");
		}

		// ObjectAttrs, IntAttrs, DoubleAttrs and StringAttrs are string-keyed dictionaries whose
		// value types are object, int, double and string. Each is pushed with PushObject and
		// replaced as a whole by its setter.
		LuaScriptMgr.PushObject(L, obj.ObjectAttrs);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_IntAttrs(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityBase obj = (GameLogic.EntityBase)o;

		if (obj == null)
		{
			if (LuaDLL.lua_type(L, 1) == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name IntAttrs");
			else
				LuaDLL.luaL_error(L, "attempt to index IntAttrs on a nil value");
		}

		// The string-to-int attribute dictionary, pushed with PushObject.
		LuaScriptMgr.PushObject(L, obj.IntAttrs);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_DoubleAttrs(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityBase obj = (GameLogic.EntityBase)o;

		if (obj == null)
		{
			if (LuaDLL.lua_type(L, 1) == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name DoubleAttrs");
			else
				LuaDLL.luaL_error(L, "attempt to index DoubleAttrs on a nil value");
		}

		// The string-to-double attribute dictionary, pushed with PushObject.
		LuaScriptMgr.PushObject(L, obj.DoubleAttrs);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_StringAttrs(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityBase obj = (GameLogic.EntityBase)o;

		if (obj == null)
		{
			if (LuaDLL.lua_type(L, 1) == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name StringAttrs");
			else
				LuaDLL.luaL_error(L, "attempt to index StringAttrs on a nil value");
		}

		// The string-to-string attribute dictionary, pushed with PushObject.
		LuaScriptMgr.PushObject(L, obj.StringAttrs);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_CurrentMotionState(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityBase obj = (GameLogic.EntityBase)o;

		if (obj == null)
		{
			if (LuaDLL.lua_type(L, 1) == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name CurrentMotionState");
			else
				LuaDLL.luaL_error(L, "attempt to index CurrentMotionState on a nil value");
		}

		// A string member; set_CurrentMotionState assigns it directly with GetString, without
		// going through ChangeMotionState.
		LuaScriptMgr.Push(L, obj.CurrentMotionState);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_lastInBattleTime(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityBase obj = (GameLogic.EntityBase)o;

		if (obj == null)
		{
			if (LuaDLL.lua_type(L, 1) == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name lastInBattleTime");
			else
				LuaDLL.luaL_error(L, "attempt to index lastInBattleTime on a nil value");
		}

		// Read-only from Lua, because its field entry has no setter.
		LuaScriptMgr.Push(L, obj.lastInBattleTime);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_lastUseSkillTime(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityBase obj = (GameLogic.EntityBase)o;

		if (obj == null)
		{
			if (LuaDLL.lua_type(L, 1) == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name lastUseSkillTime");
			else
				LuaDLL.luaL_error(L, "attempt to index lastUseSkillTime on a nil value");
		}

		// Its setter narrows the Lua number to float.
		LuaScriptMgr.Push(L, obj.lastUseSkillTime);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_lastHurtTime(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityBase obj = (GameLogic.EntityBase)o;

		if (obj == null)
		{
			if (LuaDLL.lua_type(L, 1) == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name lastHurtTime");
			else
				LuaDLL.luaL_error(L, "attempt to index lastHurtTime on a nil value");
		}

		// Written as float, like lastUseSkillTime and lastDeadTime.
		LuaScriptMgr.Push(L, obj.lastHurtTime);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_lastAttacker(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityBase obj = (GameLogic.EntityBase)o;

		if (obj == null)
		{
			if (LuaDLL.lua_type(L, 1) == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name lastAttacker");
			else
				LuaDLL.luaL_error(L, "attempt to index lastAttacker on a nil value");
		}

		// Its setter truncates to uint.
		LuaScriptMgr.Push(L, obj.lastAttacker);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_lastDeadTime(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityBase obj = (GameLogic.EntityBase)o;

		if (obj == null)
		{
			if (LuaDLL.lua_type(L, 1) == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name lastDeadTime");
			else
				LuaDLL.luaL_error(L, "attempt to index lastDeadTime on a nil value");
		}

		// Float time value, written through set_lastDeadTime.
		LuaScriptMgr.Push(L, obj.lastDeadTime);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_enableStick(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityBase obj = (GameLogic.EntityBase)o;

		if (obj == null)
		{
			if (LuaDLL.lua_type(L, 1) == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name enableStick");
			else
				LuaDLL.luaL_error(L, "attempt to index enableStick on a nil value");
		}

		// Bool, written through GetBoolean.
		LuaScriptMgr.Push(L, obj.enableStick);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_dbid(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityBase obj = (GameLogic.EntityBase)o;

		if (obj == null)
		{
			if (LuaDLL.lua_type(L, 1) == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name dbid");
			else
				LuaDLL.luaL_error(L, "attempt to index dbid on a nil value");
		}

		// Its setter narrows the Lua number to ulong.
		LuaScriptMgr.Push(L, obj.dbid);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_eid(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityBase obj = (GameLogic.EntityBase)o;

		if (obj == null)
		{
			if (LuaDLL.lua_type(L, 1) == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name eid");
			else
				LuaDLL.luaL_error(L, "attempt to index eid on a nil value");
		}

		// Its setter narrows to uint; lastAttacker is written the same way.
		LuaScriptMgr.Push(L, obj.eid);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_etype(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityBase obj = (GameLogic.EntityBase)o;

		if (obj == null)
		{
			if (LuaDLL.lua_type(L, 1) == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name etype");
			else
				LuaDLL.luaL_error(L, "attempt to index etype on a nil value");
		}

		// Its setter narrows to ushort, so only 0 to 65535 fit.
		LuaScriptMgr.Push(L, obj.etype);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_nickName(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityBase obj = (GameLogic.EntityBase)o;

		if (obj == null)
		{
			if (LuaDLL.lua_type(L, 1) == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name nickName");
			else
				LuaDLL.luaL_error(L, "attempt to index nickName on a nil value");
		}

		// A string member, written through GetString.
		LuaScriptMgr.Push(L, obj.nickName);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_avatar(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityBase obj = (GameLogic.EntityBase)o;

		if (obj == null)
		{
			if (LuaDLL.lua_type(L, 1) == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name avatar");
			else
				LuaDLL.luaL_error(L, "attempt to index avatar on a nil value");
		}

		// Its setter truncates to int.
		LuaScriptMgr.Push(L, obj.avatar);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_level(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityBase obj = (GameLogic.EntityBase)o;

		if (obj == null)
		{
			if (LuaDLL.lua_type(L, 1) == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name level");
			else
				LuaDLL.luaL_error(L, "attempt to index level on a nil value");
		}

		// Its setter narrows to byte, so only 0 to 255 fit.
		LuaScriptMgr.Push(L, obj.level);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_exp(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityBase obj = (GameLogic.EntityBase)o;

		if (obj == null)
		{
			if (LuaDLL.lua_type(L, 1) == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name exp");
			else
				LuaDLL.luaL_error(L, "attempt to index exp on a nil value");
		}

		// Written as ulong, like diamond, gold and score.
		LuaScriptMgr.Push(L, obj.exp);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_diamond(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityBase obj = (GameLogic.EntityBase)o;

		if (obj == null)
		{
			if (LuaDLL.lua_type(L, 1) == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name diamond");
			else
				LuaDLL.luaL_error(L, "attempt to index diamond on a nil value");
		}

		// Its setter truncates the Lua number to ulong.
		LuaScriptMgr.Push(L, obj.diamond);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_gold(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityBase obj = (GameLogic.EntityBase)o;

		if (obj == null)
		{
			if (LuaDLL.lua_type(L, 1) == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name gold");
			else
				LuaDLL.luaL_error(L, "attempt to index gold on a nil value");
		}

		// Its setter truncates the Lua number to ulong.
		LuaScriptMgr.Push(L, obj.gold);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_score(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityBase obj = (GameLogic.EntityBase)o;

		if (obj == null)
		{
			if (LuaDLL.lua_type(L, 1) == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name score");
			else
				LuaDLL.luaL_error(L, "attempt to index score on a nil value");
		}

		// Its setter truncates the Lua number to ulong; preScore is a separate member with its own
		// getter.
		LuaScriptMgr.Push(L, obj.score);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_face(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityBase obj = (GameLogic.EntityBase)o;

		if (obj == null)
		{
			if (LuaDLL.lua_type(L, 1) == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name face");
			else
				LuaDLL.luaL_error(L, "attempt to index face on a nil value");
		}

		// Narrowed to ushort by its setter.
		LuaScriptMgr.Push(L, obj.face);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_speed(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityBase obj = (GameLogic.EntityBase)o;

		if (obj == null)
		{
			if (LuaDLL.lua_type(L, 1) == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name speed");
			else
				LuaDLL.luaL_error(L, "attempt to index speed on a nil value");
		}

		// Narrowed to ushort by its setter, which limits written values to 0 to 65535.
		LuaScriptMgr.Push(L, obj.speed);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_configId(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityBase obj = (GameLogic.EntityBase)o;

		if (obj == null)
		{
			if (LuaDLL.lua_type(L, 1) == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name configId");
			else
				LuaDLL.luaL_error(L, "attempt to index configId on a nil value");
		}

		// Narrowed to uint by its setter.
		LuaScriptMgr.Push(L, obj.configId);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_line(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityBase obj = (GameLogic.EntityBase)o;

		if (obj == null)
		{
			if (LuaDLL.lua_type(L, 1) == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name line");
			else
				LuaDLL.luaL_error(L, "attempt to index line on a nil value");
		}

		// Narrowed to uint by its setter.
		LuaScriptMgr.Push(L, obj.line);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_hp(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityBase obj = (GameLogic.EntityBase)o;

		if (obj == null)
		{
			if (LuaDLL.lua_type(L, 1) == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name hp");
			else
				LuaDLL.luaL_error(L, "attempt to index hp on a nil value");
		}

		// Narrowed to uint by its setter; hp and maxHp are separate members with separate setters.
		LuaScriptMgr.Push(L, obj.hp);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_maxHp(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityBase obj = (GameLogic.EntityBase)o;

		if (obj == null)
		{
			if (LuaDLL.lua_type(L, 1) == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name maxHp");
			else
				LuaDLL.luaL_error(L, "attempt to index maxHp on a nil value");
		}

		// Narrowed to uint by its setter.
		LuaScriptMgr.Push(L, obj.maxHp);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_IsDead(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityBase obj = (GameLogic.EntityBase)o;

		if (obj == null)
		{
			if (LuaDLL.lua_type(L, 1) == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name IsDead");
			else
				LuaDLL.luaL_error(L, "attempt to index IsDead on a nil value");
		}

		// Read-only from Lua: the field table gives IsDead a getter and no setter.
		LuaScriptMgr.Push(L, obj.IsDead);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_factionID(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityBase obj = (GameLogic.EntityBase)o;

		if (obj == null)
		{
			if (LuaDLL.lua_type(L, 1) == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name factionID");
			else
				LuaDLL.luaL_error(L, "attempt to index factionID on a nil value");
		}

		// Its setter narrows the Lua number to ulong.
		LuaScriptMgr.Push(L, obj.factionID);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_atkSpeedRatio(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityBase obj = (GameLogic.EntityBase)o;

		if (obj == null)
		{
			if (LuaDLL.lua_type(L, 1) == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name atkSpeedRatio");
			else
				LuaDLL.luaL_error(L, "attempt to index atkSpeedRatio on a nil value");
		}

		// Read-only from Lua; no setter is registered for atkSpeedRatio.
		LuaScriptMgr.Push(L, obj.atkSpeedRatio);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_atkSpeedReciprocal(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityBase obj = (GameLogic.EntityBase)o;

		if (obj == null)
		{
			if (LuaDLL.lua_type(L, 1) == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name atkSpeedReciprocal");
			else
				LuaDLL.luaL_error(L, "attempt to index atkSpeedReciprocal on a nil value");
		}

		// Read-only from Lua; no setter is registered for atkSpeedReciprocal either.
		LuaScriptMgr.Push(L, obj.atkSpeedReciprocal);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_account(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityBase obj = (GameLogic.EntityBase)o;

		if (obj == null)
		{
			if (LuaDLL.lua_type(L, 1) == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name account");
			else
				LuaDLL.luaL_error(L, "attempt to index account on a nil value");
		}

		// A string member, written through GetString.
		LuaScriptMgr.Push(L, obj.account);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_sceneID(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityBase obj = (GameLogic.EntityBase)o;

		if (obj == null)
		{
			if (LuaDLL.lua_type(L, 1) == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name sceneID");
			else
				LuaDLL.luaL_error(L, "attempt to index sceneID on a nil value");
		}

		// Narrowed to uint by its setter.
		LuaScriptMgr.Push(L, obj.sceneID);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_firstRoomID(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityBase obj = (GameLogic.EntityBase)o;

		if (obj == null)
		{
			if (LuaDLL.lua_type(L, 1) == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name firstRoomID");
			else
				LuaDLL.luaL_error(L, "attempt to index firstRoomID on a nil value");
		}

		// Narrowed to ulong by its setter.
		LuaScriptMgr.Push(L, obj.firstRoomID);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_propsDic(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityBase obj = (GameLogic.EntityBase)o;

		if (obj == null)
		{
			if (LuaDLL.lua_type(L, 1) == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name propsDic");
			else
				LuaDLL.luaL_error(L, "attempt to index propsDic on a nil value");
		}

		// Pushed with PushObject; the setter expects a Dictionary<string, float>.
		LuaScriptMgr.PushObject(L, obj.propsDic);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_hair(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityBase obj = (GameLogic.EntityBase)o;

		if (obj == null)
		{
			if (LuaDLL.lua_type(L, 1) == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name hair");
			else
				LuaDLL.luaL_error(L, "attempt to index hair on a nil value");
		}

		// hair is writable as a uint; the related hairModel name below is read-only.
		LuaScriptMgr.Push(L, obj.hair);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_hairModel(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityBase obj = (GameLogic.EntityBase)o;

		if (obj == null)
		{
			if (LuaDLL.lua_type(L, 1) == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name hairModel");
			else
				LuaDLL.luaL_error(L, "attempt to index hairModel on a nil value");
		}

		// Read-only from Lua; only hair has a setter.
		LuaScriptMgr.Push(L, obj.hairModel);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_head(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityBase obj = (GameLogic.EntityBase)o;

		if (obj == null)
		{
			if (LuaDLL.lua_type(L, 1) == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name head");
			else
				LuaDLL.luaL_error(L, "attempt to index head on a nil value");
		}

		// head is writable as a uint; headModel is its read-only companion name.
		LuaScriptMgr.Push(L, obj.head);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_headModel(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityBase obj = (GameLogic.EntityBase)o;

		if (obj == null)
		{
			if (LuaDLL.lua_type(L, 1) == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name headModel");
			else
				LuaDLL.luaL_error(L, "attempt to index headModel on a nil value");
		}

		// Read-only from Lua; only head has a setter.
		LuaScriptMgr.Push(L, obj.headModel);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_dress(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityBase obj = (GameLogic.EntityBase)o;

		if (obj == null)
		{
			if (LuaDLL.lua_type(L, 1) == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name dress");
			else
				LuaDLL.luaL_error(L, "attempt to index dress on a nil value");
		}

		// dress is writable as a uint; dressModel is read-only.
		LuaScriptMgr.Push(L, obj.dress);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_dressModel(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityBase obj = (GameLogic.EntityBase)o;

		if (obj == null)
		{
			if (LuaDLL.lua_type(L, 1) == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name dressModel");
			else
				LuaDLL.luaL_error(L, "attempt to index dressModel on a nil value");
		}

		// Read-only from Lua; only dress has a setter.
		LuaScriptMgr.Push(L, obj.dressModel);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_weapon(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityBase obj = (GameLogic.EntityBase)o;

		if (obj == null)
		{
			if (LuaDLL.lua_type(L, 1) == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name weapon");
			else
				LuaDLL.luaL_error(L, "attempt to index weapon on a nil value");
		}

		// weapon is writable as a uint; curWeaponID is a separate read-only name.
		LuaScriptMgr.Push(L, obj.weapon);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_curWeaponID(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityBase obj = (GameLogic.EntityBase)o;

		if (obj == null)
		{
			if (LuaDLL.lua_type(L, 1) == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name curWeaponID");
			else
				LuaDLL.luaL_error(L, "attempt to index curWeaponID on a nil value");
		}

		// Read-only from Lua, because its field entry passes null as the setter.
		LuaScriptMgr.Push(L, obj.curWeaponID);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_star(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityBase obj = (GameLogic.EntityBase)o;

		if (obj == null)
		{
			if (LuaDLL.lua_type(L, 1) == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name star");
			else
				LuaDLL.luaL_error(L, "attempt to index star on a nil value");
		}

		// Last getter in the field table; its setter narrows to uint.
		LuaScriptMgr.Push(L, obj.star);
		return 1;
	}

	/// <summary>
	/// Setter for entityType. The receiver is in slot 1 and the new value is read from slot 3, with
	/// the key between them as in Lua's __newindex convention; each setter below reads slot 3 the
	/// same way. It returns 0 because nothing is pushed.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_entityType(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityBase obj = (GameLogic.EntityBase)o;

		if (obj == null)
		{
			if (LuaDLL.lua_type(L, 1) == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name entityType");
			else
				LuaDLL.luaL_error(L, "attempt to index entityType on a nil value");
		}

		// GetNetObject returns the value boxed as object. It is unboxed as int and then cast to
		// EntityType, so the boxed value must unbox as int or the cast throws
		// InvalidCastException.
		obj.entityType = (GameLogic.EntityType)(int)LuaScriptMgr.GetNetObject(L, 3, typeof(GameLogic.EntityType));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_actor(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityBase obj = (GameLogic.EntityBase)o;

		if (obj == null)
		{
			if (LuaDLL.lua_type(L, 1) == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name actor");
			else
				LuaDLL.luaL_error(L, "attempt to index actor on a nil value");
		}

		// Reads slot 3 as a Unity object of type GameLogic.ActorBase before assigning it.
		obj.actor = (GameLogic.ActorBase)LuaScriptMgr.GetUnityObject(L, 3, typeof(GameLogic.ActorBase));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_sfxHandler(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityBase obj = (GameLogic.EntityBase)o;

		if (obj == null)
		{
			if (LuaDLL.lua_type(L, 1) == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name sfxHandler");
			else
				LuaDLL.luaL_error(L, "attempt to index sfxHandler on a nil value");
		}

		// Same Unity-object path as actor, typed GameLogic.SfxHandler.
		obj.sfxHandler = (GameLogic.SfxHandler)LuaScriptMgr.GetUnityObject(L, 3, typeof(GameLogic.SfxHandler));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_motor(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityBase obj = (GameLogic.EntityBase)o;

		if (obj == null)
		{
			if (LuaDLL.lua_type(L, 1) == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name motor");
			else
				LuaDLL.luaL_error(L, "attempt to index motor on a nil value");
		}

		// Reads a GameLogic.MotorBase through GetUnityObject.
		obj.motor = (GameLogic.MotorBase)LuaScriptMgr.GetUnityObject(L, 3, typeof(GameLogic.MotorBase));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_animator(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityBase obj = (GameLogic.EntityBase)o;

		if (obj == null)
		{
			if (LuaDLL.lua_type(L, 1) == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name animator");
			else
				LuaDLL.luaL_error(L, "attempt to index animator on a nil value");
		}

		// animator and cloakAnimator are both read as UnityEngine.Animator, but each setter writes
		// only its own member.
		obj.animator = (UnityEngine.Animator)LuaScriptMgr.GetUnityObject(L, 3, typeof(UnityEngine.Animator));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_cloakAnimator(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityBase obj = (GameLogic.EntityBase)o;

		if (obj == null)
		{
			if (LuaDLL.lua_type(L, 1) == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name cloakAnimator");
			else
				LuaDLL.luaL_error(L, "attempt to index cloakAnimator on a nil value");
		}

		obj.cloakAnimator = (UnityEngine.Animator)LuaScriptMgr.GetUnityObject(L, 3, typeof(UnityEngine.Animator));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_weaponAnimators(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityBase obj = (GameLogic.EntityBase)o;

		if (obj == null)
		{
			if (LuaDLL.lua_type(L, 1) == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name weaponAnimators");
			else
				LuaDLL.luaL_error(L, "attempt to index weaponAnimators on a nil value");
		}

		// Assigns whatever List<Animator> GetNetObject yields as the new weaponAnimators value in
		// one step.
		obj.weaponAnimators = (System.Collections.Generic.List<UnityEngine.Animator>)LuaScriptMgr.GetNetObject(L, 3, typeof(System.Collections.Generic.List<UnityEngine.Animator>));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_timerManager(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityBase obj = (GameLogic.EntityBase)o;

		if (obj == null)
		{
			if (LuaDLL.lua_type(L, 1) == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name timerManager");
			else
				LuaDLL.luaL_error(L, "attempt to index timerManager on a nil value");
		}

		// timerManager is read with GetNetObject, not GetUnityObject, as Mango.TimerManager.
		obj.timerManager = (Mango.TimerManager)LuaScriptMgr.GetNetObject(L, 3, typeof(Mango.TimerManager));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_battleManager(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityBase obj = (GameLogic.EntityBase)o;

		if (obj == null)
		{
			if (LuaDLL.lua_type(L, 1) == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name battleManager");
			else
				LuaDLL.luaL_error(L, "attempt to index battleManager on a nil value");
		}

		// Reads a BattleManagerBase through GetNetObject.
		obj.battleManager = (GameLogic.BattleManagement.BattleManagerBase)LuaScriptMgr.GetNetObject(L, 3, typeof(GameLogic.BattleManagement.BattleManagerBase));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_isLeavingWorld(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityBase obj = (GameLogic.EntityBase)o;

		if (obj == null)
		{
			if (LuaDLL.lua_type(L, 1) == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name isLeavingWorld");
			else
				LuaDLL.luaL_error(L, "attempt to index isLeavingWorld on a nil value");
		}

		// GetBoolean turns slot 3 into a C# bool for the flag.
		obj.isLeavingWorld = LuaScriptMgr.GetBoolean(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_Transform(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityBase obj = (GameLogic.EntityBase)o;

		if (obj == null)
		{
			if (LuaDLL.lua_type(L, 1) == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name Transform");
			else
				LuaDLL.luaL_error(L, "attempt to index Transform on a nil value");
		}

		// Reads a UnityEngine.Transform; set_FxRoot reads the same type but writes a different
		// member.
		obj.Transform = (UnityEngine.Transform)LuaScriptMgr.GetUnityObject(L, 3, typeof(UnityEngine.Transform));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_GameObject(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityBase obj = (GameLogic.EntityBase)o;

		if (obj == null)
		{
			if (LuaDLL.lua_type(L, 1) == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name GameObject");
			else
				LuaDLL.luaL_error(L, "attempt to index GameObject on a nil value");
		}

		// Reads slot 3 as UnityEngine.GameObject.
		obj.GameObject = (UnityEngine.GameObject)LuaScriptMgr.GetUnityObject(L, 3, typeof(UnityEngine.GameObject));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_FxRoot(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityBase obj = (GameLogic.EntityBase)o;

		if (obj == null)
		{
			if (LuaDLL.lua_type(L, 1) == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name FxRoot");
			else
				LuaDLL.luaL_error(L, "attempt to index FxRoot on a nil value");
		}

		// Writes FxRoot only; the member named Transform is unaffected.
		obj.FxRoot = (UnityEngine.Transform)LuaScriptMgr.GetUnityObject(L, 3, typeof(UnityEngine.Transform));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_navInfo(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityBase obj = (GameLogic.EntityBase)o;

		if (obj == null)
		{
			if (LuaDLL.lua_type(L, 1) == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name navInfo");
			else
				LuaDLL.luaL_error(L, "attempt to index navInfo on a nil value");
		}

		// Mango.NavInfo goes through GetUnityObject like the components above.
		obj.navInfo = (Mango.NavInfo)LuaScriptMgr.GetUnityObject(L, 3, typeof(Mango.NavInfo));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_createdFrame(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityBase obj = (GameLogic.EntityBase)o;

		if (obj == null)
		{
			if (LuaDLL.lua_type(L, 1) == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name createdFrame");
			else
				LuaDLL.luaL_error(L, "attempt to index createdFrame on a nil value");
		}

		// The Lua number is truncated toward zero by the int cast: 12.9 becomes 12 and -2.5
		// becomes -2.
		obj.createdFrame = (int)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_receivedFrame(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityBase obj = (GameLogic.EntityBase)o;

		if (obj == null)
		{
			if (LuaDLL.lua_type(L, 1) == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name receivedFrame");
			else
				LuaDLL.luaL_error(L, "attempt to index receivedFrame on a nil value");
		}

		// Same int truncation as createdFrame.
		obj.receivedFrame = (int)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_AOIFrameId(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityBase obj = (GameLogic.EntityBase)o;

		if (obj == null)
		{
			if (LuaDLL.lua_type(L, 1) == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name AOIFrameId");
			else
				LuaDLL.luaL_error(L, "attempt to index AOIFrameId on a nil value");
		}

		// The cast to ulong drops any fractional part, so 7.9 becomes 7.
		obj.AOIFrameId = (ulong)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_lastSetAction(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityBase obj = (GameLogic.EntityBase)o;

		if (obj == null)
		{
			if (LuaDLL.lua_type(L, 1) == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name lastSetAction");
			else
				LuaDLL.luaL_error(L, "attempt to index lastSetAction on a nil value");
		}

		// Truncated to int before assignment.
		obj.lastSetAction = (int)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_position(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityBase obj = (GameLogic.EntityBase)o;

		if (obj == null)
		{
			if (LuaDLL.lua_type(L, 1) == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name position");
			else
				LuaDLL.luaL_error(L, "attempt to index position on a nil value");
		}

		// GetVector3 converts slot 3 into a UnityEngine.Vector3 for the position member.
		obj.position = LuaScriptMgr.GetVector3(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_rotation(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityBase obj = (GameLogic.EntityBase)o;

		if (obj == null)
		{
			if (LuaDLL.lua_type(L, 1) == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name rotation");
			else
				LuaDLL.luaL_error(L, "attempt to index rotation on a nil value");
		}

		// Also read as a Vector3, so a rotation is supplied as three components.
		obj.rotation = LuaScriptMgr.GetVector3(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_state_directTranslate(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityBase obj = (GameLogic.EntityBase)o;

		if (obj == null)
		{
			if (LuaDLL.lua_type(L, 1) == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name state_directTranslate");
			else
				LuaDLL.luaL_error(L, "attempt to index state_directTranslate on a nil value");
		}

		// Each state_ bool setter reads slot 3 with GetBoolean and assigns it unchanged.
		obj.state_directTranslate = LuaScriptMgr.GetBoolean(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_state_inverseDirection(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityBase obj = (GameLogic.EntityBase)o;

		if (obj == null)
		{
			if (LuaDLL.lua_type(L, 1) == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name state_inverseDirection");
			else
				LuaDLL.luaL_error(L, "attempt to index state_inverseDirection on a nil value");
		}

		// Bool read through GetBoolean.
		obj.state_inverseDirection = LuaScriptMgr.GetBoolean(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_state_immuneShift(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityBase obj = (GameLogic.EntityBase)o;

		if (obj == null)
		{
			if (LuaDLL.lua_type(L, 1) == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name state_immuneShift");
			else
				LuaDLL.luaL_error(L, "attempt to index state_immuneShift on a nil value");
		}

		// Bool read through GetBoolean.
		obj.state_immuneShift = LuaScriptMgr.GetBoolean(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_state_canAttack(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityBase obj = (GameLogic.EntityBase)o;

		if (obj == null)
		{
			if (LuaDLL.lua_type(L, 1) == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name state_canAttack");
			else
				LuaDLL.luaL_error(L, "attempt to index state_canAttack on a nil value");
		}

		// Bool read through GetBoolean.
		obj.state_canAttack = LuaScriptMgr.GetBoolean(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_state_moveSpeedRate(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityBase obj = (GameLogic.EntityBase)o;

		if (obj == null)
		{
			if (LuaDLL.lua_type(L, 1) == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name state_moveSpeedRate");
			else
				LuaDLL.luaL_error(L, "attempt to index state_moveSpeedRate on a nil value");
		}

		// Narrowed from the Lua number to float, so a value like 0.1 is stored as the nearest
		// float, about 0.100000001.
		obj.state_moveSpeedRate = (float)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_isGettingUpFromDeath(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityBase obj = (GameLogic.EntityBase)o;

		if (obj == null)
		{
			if (LuaDLL.lua_type(L, 1) == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name isGettingUpFromDeath");
			else
				LuaDLL.luaL_error(L, "attempt to index isGettingUpFromDeath on a nil value");
		}

		// Bool read through GetBoolean.
		obj.isGettingUpFromDeath = LuaScriptMgr.GetBoolean(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_entityDefType(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityBase obj = (GameLogic.EntityBase)o;

		if (obj == null)
		{
			if (LuaDLL.lua_type(L, 1) == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name entityDefType");
			else
				LuaDLL.luaL_error(L, "attempt to index entityDefType on a nil value");
		}

		// Stores the string from slot 3 as entityDefType.
		obj.entityDefType = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_entity(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityBase obj = (GameLogic.EntityBase)o;

		if (obj == null)
		{
			if (LuaDLL.lua_type(L, 1) == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name entity");
			else
				LuaDLL.luaL_error(L, "attempt to index entity on a nil value");
		}

		// Reads a Mango.Net.RPC.EntityDef through GetNetObject and assigns it as entity.
		obj.entity = (Mango.Net.RPC.EntityDef)LuaScriptMgr.GetNetObject(L, 3, typeof(Mango.Net.RPC.EntityDef));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_preScore(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityBase obj = (GameLogic.EntityBase)o;

		if (obj == null)
		{
			if (LuaDLL.lua_type(L, 1) == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name preScore");
			else
				LuaDLL.luaL_error(L, "attempt to index preScore on a nil value");
		}

		// Truncated to ulong; 99.5 becomes 99.
		obj.preScore = (ulong)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_showJoystickGuide(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityBase obj = (GameLogic.EntityBase)o;

		if (obj == null)
		{
			if (LuaDLL.lua_type(L, 1) == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name showJoystickGuide");
			else
				LuaDLL.luaL_error(L, "attempt to index showJoystickGuide on a nil value");
		}

		// Bool read through GetBoolean.
		obj.showJoystickGuide = LuaScriptMgr.GetBoolean(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_needShowStarChangeEffect(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityBase obj = (GameLogic.EntityBase)o;

		if (obj == null)
		{
			if (LuaDLL.lua_type(L, 1) == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name needShowStarChangeEffect");
			else
				LuaDLL.luaL_error(L, "attempt to index needShowStarChangeEffect on a nil value");
		}

		// Bool read through GetBoolean.
		obj.needShowStarChangeEffect = LuaScriptMgr.GetBoolean(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_ObjectAttrs(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityBase obj = (GameLogic.EntityBase)o;

		if (obj == null)
		{
			if (LuaDLL.lua_type(L, 1) == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name ObjectAttrs");
			else
				LuaDLL.luaL_error(L, "attempt to index ObjectAttrs on a nil value");
		}

		// Replaces the entire ObjectAttrs dictionary with the one resolved from slot 3 instead of
		// merging entries into the existing one.
		obj.ObjectAttrs = (System.Collections.Generic.Dictionary<string, object>)LuaScriptMgr.GetNetObject(L, 3, typeof(System.Collections.Generic.Dictionary<string, object>));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_IntAttrs(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityBase obj = (GameLogic.EntityBase)o;

		if (obj == null)
		{
			if (LuaDLL.lua_type(L, 1) == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name IntAttrs");
			else
				LuaDLL.luaL_error(L, "attempt to index IntAttrs on a nil value");
		}

		// Replaces the whole string-to-int dictionary.
		obj.IntAttrs = (System.Collections.Generic.Dictionary<string, int>)LuaScriptMgr.GetNetObject(L, 3, typeof(System.Collections.Generic.Dictionary<string, int>));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_DoubleAttrs(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityBase obj = (GameLogic.EntityBase)o;

		if (obj == null)
		{
			if (LuaDLL.lua_type(L, 1) == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name DoubleAttrs");
			else
				LuaDLL.luaL_error(L, "attempt to index DoubleAttrs on a nil value");
		}

		// Replaces the whole string-to-double dictionary.
		obj.DoubleAttrs = (System.Collections.Generic.Dictionary<string, double>)LuaScriptMgr.GetNetObject(L, 3, typeof(System.Collections.Generic.Dictionary<string, double>));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_StringAttrs(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityBase obj = (GameLogic.EntityBase)o;

		if (obj == null)
		{
			if (LuaDLL.lua_type(L, 1) == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name StringAttrs");
			else
				LuaDLL.luaL_error(L, "attempt to index StringAttrs on a nil value");
		}

		// Replaces the whole string-to-string dictionary.
		obj.StringAttrs = (System.Collections.Generic.Dictionary<string, string>)LuaScriptMgr.GetNetObject(L, 3, typeof(System.Collections.Generic.Dictionary<string, string>));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_CurrentMotionState(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityBase obj = (GameLogic.EntityBase)o;

		if (obj == null)
		{
			if (LuaDLL.lua_type(L, 1) == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name CurrentMotionState");
			else
				LuaDLL.luaL_error(L, "attempt to index CurrentMotionState on a nil value");
		}

		// Assigns the state name string directly; ChangeMotionState is the separate method entry
		// point that also takes extra arguments.
		obj.CurrentMotionState = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_lastUseSkillTime(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityBase obj = (GameLogic.EntityBase)o;

		if (obj == null)
		{
			if (LuaDLL.lua_type(L, 1) == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name lastUseSkillTime");
			else
				LuaDLL.luaL_error(L, "attempt to index lastUseSkillTime on a nil value");
		}

		// Narrowed to float before assignment.
		obj.lastUseSkillTime = (float)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_lastHurtTime(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityBase obj = (GameLogic.EntityBase)o;

		if (obj == null)
		{
			if (LuaDLL.lua_type(L, 1) == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name lastHurtTime");
			else
				LuaDLL.luaL_error(L, "attempt to index lastHurtTime on a nil value");
		}

		// Narrowed to float before assignment.
		obj.lastHurtTime = (float)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_lastAttacker(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityBase obj = (GameLogic.EntityBase)o;

		if (obj == null)
		{
			if (LuaDLL.lua_type(L, 1) == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name lastAttacker");
			else
				LuaDLL.luaL_error(L, "attempt to index lastAttacker on a nil value");
		}

		// Truncated to uint; a fractional value such as 15.6 is stored as 15.
		obj.lastAttacker = (uint)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_lastDeadTime(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityBase obj = (GameLogic.EntityBase)o;

		if (obj == null)
		{
			if (LuaDLL.lua_type(L, 1) == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name lastDeadTime");
			else
				LuaDLL.luaL_error(L, "attempt to index lastDeadTime on a nil value");
		}

		// Narrowed to float before assignment.
		obj.lastDeadTime = (float)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_enableStick(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityBase obj = (GameLogic.EntityBase)o;

		if (obj == null)
		{
			if (LuaDLL.lua_type(L, 1) == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name enableStick");
			else
				LuaDLL.luaL_error(L, "attempt to index enableStick on a nil value");
		}

		// Bool read through GetBoolean.
		obj.enableStick = LuaScriptMgr.GetBoolean(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_dbid(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityBase obj = (GameLogic.EntityBase)o;

		if (obj == null)
		{
			if (LuaDLL.lua_type(L, 1) == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name dbid");
			else
				LuaDLL.luaL_error(L, "attempt to index dbid on a nil value");
		}

		// Truncated to ulong before assignment.
		obj.dbid = (ulong)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_eid(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityBase obj = (GameLogic.EntityBase)o;

		if (obj == null)
		{
			if (LuaDLL.lua_type(L, 1) == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name eid");
			else
				LuaDLL.luaL_error(L, "attempt to index eid on a nil value");
		}

		// Truncated to uint before assignment.
		obj.eid = (uint)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_etype(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityBase obj = (GameLogic.EntityBase)o;

		if (obj == null)
		{
			if (LuaDLL.lua_type(L, 1) == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name etype");
			else
				LuaDLL.luaL_error(L, "attempt to index etype on a nil value");
		}

		// Narrowed to ushort, whose range is 0 to 65535.
		obj.etype = (ushort)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_nickName(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityBase obj = (GameLogic.EntityBase)o;

		if (obj == null)
		{
			if (LuaDLL.lua_type(L, 1) == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name nickName");
			else
				LuaDLL.luaL_error(L, "attempt to index nickName on a nil value");
		}

		// Stores the string from slot 3 as nickName.
		obj.nickName = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_avatar(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityBase obj = (GameLogic.EntityBase)o;

		if (obj == null)
		{
			if (LuaDLL.lua_type(L, 1) == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name avatar");
			else
				LuaDLL.luaL_error(L, "attempt to index avatar on a nil value");
		}

		// Truncated to int before assignment.
		obj.avatar = (int)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_level(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityBase obj = (GameLogic.EntityBase)o;

		if (obj == null)
		{
			if (LuaDLL.lua_type(L, 1) == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name level");
			else
				LuaDLL.luaL_error(L, "attempt to index level on a nil value");
		}

		// Narrowed to byte, so only 0 to 255 fit; 42.8 is stored as 42.
		obj.level = (byte)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_exp(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityBase obj = (GameLogic.EntityBase)o;

		if (obj == null)
		{
			if (LuaDLL.lua_type(L, 1) == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name exp");
			else
				LuaDLL.luaL_error(L, "attempt to index exp on a nil value");
		}

		// Truncated to ulong before assignment.
		obj.exp = (ulong)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_diamond(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityBase obj = (GameLogic.EntityBase)o;

		if (obj == null)
		{
			if (LuaDLL.lua_type(L, 1) == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name diamond");
			else
				LuaDLL.luaL_error(L, "attempt to index diamond on a nil value");
		}

		// Truncated to ulong before assignment.
		obj.diamond = (ulong)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_gold(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityBase obj = (GameLogic.EntityBase)o;

		if (obj == null)
		{
			if (LuaDLL.lua_type(L, 1) == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name gold");
			else
				LuaDLL.luaL_error(L, "attempt to index gold on a nil value");
		}

		// Truncated to ulong before assignment.
		obj.gold = (ulong)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_score(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityBase obj = (GameLogic.EntityBase)o;

		if (obj == null)
		{
			if (LuaDLL.lua_type(L, 1) == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name score");
			else
				LuaDLL.luaL_error(L, "attempt to index score on a nil value");
		}

		// Truncated to ulong; preScore has its own setter and is not changed here.
		obj.score = (ulong)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_face(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityBase obj = (GameLogic.EntityBase)o;

		if (obj == null)
		{
			if (LuaDLL.lua_type(L, 1) == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name face");
			else
				LuaDLL.luaL_error(L, "attempt to index face on a nil value");
		}

		// Narrowed to ushort before assignment.
		obj.face = (ushort)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_speed(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityBase obj = (GameLogic.EntityBase)o;

		if (obj == null)
		{
			if (LuaDLL.lua_type(L, 1) == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name speed");
			else
				LuaDLL.luaL_error(L, "attempt to index speed on a nil value");
		}

		// Narrowed to ushort before assignment.
		obj.speed = (ushort)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_configId(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityBase obj = (GameLogic.EntityBase)o;

		if (obj == null)
		{
			if (LuaDLL.lua_type(L, 1) == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name configId");
			else
				LuaDLL.luaL_error(L, "attempt to index configId on a nil value");
		}

		// Truncated to uint before assignment.
		obj.configId = (uint)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_line(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityBase obj = (GameLogic.EntityBase)o;

		if (obj == null)
		{
			if (LuaDLL.lua_type(L, 1) == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name line");
			else
				LuaDLL.luaL_error(L, "attempt to index line on a nil value");
		}

		// Truncated to uint before assignment.
		obj.line = (uint)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_hp(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityBase obj = (GameLogic.EntityBase)o;

		if (obj == null)
		{
			if (LuaDLL.lua_type(L, 1) == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name hp");
			else
				LuaDLL.luaL_error(L, "attempt to index hp on a nil value");
		}

		// Stores hp as given after truncation to uint; this callback does not compare it with
		// maxHp.
		obj.hp = (uint)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_maxHp(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityBase obj = (GameLogic.EntityBase)o;

		if (obj == null)
		{
			if (LuaDLL.lua_type(L, 1) == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name maxHp");
			else
				LuaDLL.luaL_error(L, "attempt to index maxHp on a nil value");
		}

		// Truncated to uint before assignment.
		obj.maxHp = (uint)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_factionID(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityBase obj = (GameLogic.EntityBase)o;

		if (obj == null)
		{
			if (LuaDLL.lua_type(L, 1) == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name factionID");
			else
				LuaDLL.luaL_error(L, "attempt to index factionID on a nil value");
		}

		// Truncated to ulong before assignment.
		obj.factionID = (ulong)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_account(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityBase obj = (GameLogic.EntityBase)o;

		if (obj == null)
		{
			if (LuaDLL.lua_type(L, 1) == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name account");
			else
				LuaDLL.luaL_error(L, "attempt to index account on a nil value");
		}

		// Stores the string from slot 3 as account.
		obj.account = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_sceneID(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityBase obj = (GameLogic.EntityBase)o;

		if (obj == null)
		{
			if (LuaDLL.lua_type(L, 1) == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name sceneID");
			else
				LuaDLL.luaL_error(L, "attempt to index sceneID on a nil value");
		}

		// Truncated to uint before assignment.
		obj.sceneID = (uint)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_firstRoomID(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityBase obj = (GameLogic.EntityBase)o;

		if (obj == null)
		{
			if (LuaDLL.lua_type(L, 1) == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name firstRoomID");
			else
				LuaDLL.luaL_error(L, "attempt to index firstRoomID on a nil value");
		}

		// Truncated to ulong before assignment.
		obj.firstRoomID = (ulong)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_propsDic(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityBase obj = (GameLogic.EntityBase)o;

		if (obj == null)
		{
			if (LuaDLL.lua_type(L, 1) == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name propsDic");
			else
				LuaDLL.luaL_error(L, "attempt to index propsDic on a nil value");
		}

		// Replaces the whole Dictionary<string, float> held in propsDic.
		obj.propsDic = (System.Collections.Generic.Dictionary<string, float>)LuaScriptMgr.GetNetObject(L, 3, typeof(System.Collections.Generic.Dictionary<string, float>));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_hair(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityBase obj = (GameLogic.EntityBase)o;

		if (obj == null)
		{
			if (LuaDLL.lua_type(L, 1) == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name hair");
			else
				LuaDLL.luaL_error(L, "attempt to index hair on a nil value");
		}

		// Truncated to uint; hairModel has no setter and is not written here.
		obj.hair = (uint)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_head(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityBase obj = (GameLogic.EntityBase)o;

		if (obj == null)
		{
			if (LuaDLL.lua_type(L, 1) == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name head");
			else
				LuaDLL.luaL_error(L, "attempt to index head on a nil value");
		}

		// Truncated to uint before assignment.
		obj.head = (uint)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_dress(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityBase obj = (GameLogic.EntityBase)o;

		if (obj == null)
		{
			if (LuaDLL.lua_type(L, 1) == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name dress");
			else
				LuaDLL.luaL_error(L, "attempt to index dress on a nil value");
		}

		// Truncated to uint before assignment.
		obj.dress = (uint)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_weapon(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityBase obj = (GameLogic.EntityBase)o;

		if (obj == null)
		{
			if (LuaDLL.lua_type(L, 1) == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name weapon");
			else
				LuaDLL.luaL_error(L, "attempt to index weapon on a nil value");
		}

		// Truncated to uint; curWeaponID has no setter and is not written here.
		obj.weapon = (uint)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_star(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityBase obj = (GameLogic.EntityBase)o;

		if (obj == null)
		{
			if (LuaDLL.lua_type(L, 1) == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name star");
			else
				LuaDLL.luaL_error(L, "attempt to index star on a nil value");
		}

		// Truncated to uint before assignment.
		obj.star = (uint)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	/// <summary>
	/// Backs the __tostring metamethod. Unlike the ToString method entry, it does not require slot
	/// 1 to resolve to an entity.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Lua_ToString(IntPtr L)
	{
		object obj = LuaScriptMgr.GetLuaObject(L, 1);

		// A resolved object reports its own ToString. Otherwise, for example when slot 1 is a
		// plain Lua table, the fixed text below is pushed, so printing never raises here.
		if (obj != null)
			LuaScriptMgr.Push(L, obj.ToString());
		else
			LuaScriptMgr.Push(L, "Table: GameLogic.EntityBase");

		return 1;
	}

	/// <summary>
	/// Variadic entry: scripts call obj:RpcCall(name, ...) with any number of trailing values.
	/// Argument count is therefore read from the stack rather than checked against a fixed number.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int RpcCall(IntPtr L)
	{
		// lua_gettop counts every argument including self. For obj:RpcCall(name, 5, true) it gives
		// 4, and count - 2 = 2 trailing values are gathered from slot 3 onward.
		int count = LuaDLL.lua_gettop(L);
		// GetNetObjectSelf resolves the receiver from slot 1, given the class name; every method
		// entry below starts this way.
		GameLogic.EntityBase obj = (GameLogic.EntityBase)LuaScriptMgr.GetNetObjectSelf(L, 1, "GameLogic.EntityBase");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		// Packs slots 3 to count into an object array. With only self and the name, the count
		// passed is 0.
		object[] objs1 = LuaScriptMgr.GetParamsObject(L, 3, count - 2);
		obj.RpcCall(arg0, objs1);
		return 0;
	}

	/// <summary>
	/// Explicit ToString entry that requires exactly the receiver and returns one string.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ToString(IntPtr L)
	{
		// CheckArgsCount counts self, so 1 means obj:ToString() with no further arguments.
		LuaScriptMgr.CheckArgsCount(L, 1);
		GameLogic.EntityBase obj = (GameLogic.EntityBase)LuaScriptMgr.GetNetObjectSelf(L, 1, "GameLogic.EntityBase");
		string o = obj.ToString();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	/// <summary>
	/// Takes one BaseAttachedInfo after self, hence the count of 2.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetEntityInfo(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		GameLogic.EntityBase obj = (GameLogic.EntityBase)LuaScriptMgr.GetNetObjectSelf(L, 1, "GameLogic.EntityBase");
		// The info object is read from slot 2 by GetNetObject as Mango.Net.RPC.BaseAttachedInfo.
		Mango.Net.RPC.BaseAttachedInfo arg0 = (Mango.Net.RPC.BaseAttachedInfo)LuaScriptMgr.GetNetObject(L, 2, typeof(Mango.Net.RPC.BaseAttachedInfo));
		obj.SetEntityInfo(arg0);
		return 0;
	}

	/// <summary>
	/// Same shape as SetEntityInfo but takes a Mango.Net.RPC.CellAttachedInfo.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetEntityCellInfo(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		GameLogic.EntityBase obj = (GameLogic.EntityBase)LuaScriptMgr.GetNetObjectSelf(L, 1, "GameLogic.EntityBase");
		Mango.Net.RPC.CellAttachedInfo arg0 = (Mango.Net.RPC.CellAttachedInfo)LuaScriptMgr.GetNetObject(L, 2, typeof(Mango.Net.RPC.CellAttachedInfo));
		obj.SetEntityCellInfo(arg0);
		return 0;
	}

	/// <summary>
	/// Picks between two SynEntityAttrs overloads by checking the Lua types of the two arguments at
	/// run time.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SynEntityAttrs(IntPtr L)
	{
		int count = LuaDLL.lua_gettop(L);

		// CheckTypes tests slots 1 and 2 against EntityBase and AOIUpdateInfo in order. The
		// AOIUpdateInfo branch is tried first, so a value that would pass both checks always
		// reaches that overload; swapping the branches changes that choice.
		if (count == 2 && LuaScriptMgr.CheckTypes(L, 1, typeof(GameLogic.EntityBase), typeof(Mango.Net.RPC.AOIUpdateInfo)))
		{
			GameLogic.EntityBase obj = (GameLogic.EntityBase)LuaScriptMgr.GetNetObjectSelf(L, 1, "GameLogic.EntityBase");
			// Slot 2 already passed the type check above, so it is fetched with GetLuaObject and
			// cast directly.
			Mango.Net.RPC.AOIUpdateInfo arg0 = (Mango.Net.RPC.AOIUpdateInfo)LuaScriptMgr.GetLuaObject(L, 2);
			obj.SynEntityAttrs(arg0);
			return 0;
		}
		else if (count == 2 && LuaScriptMgr.CheckTypes(L, 1, typeof(GameLogic.EntityBase), typeof(Mango.Net.RPC.AttachedInfo)))
		{
			GameLogic.EntityBase obj = (GameLogic.EntityBase)LuaScriptMgr.GetNetObjectSelf(L, 1, "GameLogic.EntityBase");
			Mango.Net.RPC.AttachedInfo arg0 = (Mango.Net.RPC.AttachedInfo)LuaScriptMgr.GetLuaObject(L, 2);
			obj.SynEntityAttrs(arg0);
			return 0;
		}

		// Any other argument count or types, for example three arguments or a string in slot 2,
		// falls through to this error.
		LuaDLL.luaL_error(L, "invalid arguments to method: GameLogic.EntityBase.SynEntityAttrs");
		return 0;
	}

	/// <summary>
	/// Takes only the receiver, as do OnLeaveWorld, Update and several methods below.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OnEnterWorld(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		GameLogic.EntityBase obj = (GameLogic.EntityBase)LuaScriptMgr.GetNetObjectSelf(L, 1, "GameLogic.EntityBase");
		obj.OnEnterWorld();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OnLeaveWorld(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		GameLogic.EntityBase obj = (GameLogic.EntityBase)LuaScriptMgr.GetNetObjectSelf(L, 1, "GameLogic.EntityBase");
		obj.OnLeaveWorld();
		return 0;
	}

	/// <summary>
	/// Forwards a call to Update on the entity; the wrapper adds no timing of its own.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Update(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		GameLogic.EntityBase obj = (GameLogic.EntityBase)LuaScriptMgr.GetNetObjectSelf(L, 1, "GameLogic.EntityBase");
		obj.Update();
		return 0;
	}

	/// <summary>
	/// Passes a single float after self; the Lua number is narrowed to float.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetBlendTreeSpeed(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		GameLogic.EntityBase obj = (GameLogic.EntityBase)LuaScriptMgr.GetNetObjectSelf(L, 1, "GameLogic.EntityBase");
		float arg0 = (float)LuaScriptMgr.GetNumber(L, 2);
		obj.SetBlendTreeSpeed(arg0);
		return 0;
	}

	/// <summary>
	/// Variadic like RpcCall: slot 2 is the state name and slots 3 onward become the object array.
	/// For obj:ChangeMotionState(s, a, b), count is 4 and two extras are passed.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ChangeMotionState(IntPtr L)
	{
		int count = LuaDLL.lua_gettop(L);
		GameLogic.EntityBase obj = (GameLogic.EntityBase)LuaScriptMgr.GetNetObjectSelf(L, 1, "GameLogic.EntityBase");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		object[] objs1 = LuaScriptMgr.GetParamsObject(L, 3, count - 2);
		obj.ChangeMotionState(arg0, objs1);
		return 0;
	}

	/// <summary>
	/// Expects obj:PlayFx(id, arg). The id is truncated to int and arg must resolve to a
	/// GameLogic.FxPlayArg.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int PlayFx(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 3);
		GameLogic.EntityBase obj = (GameLogic.EntityBase)LuaScriptMgr.GetNetObjectSelf(L, 1, "GameLogic.EntityBase");
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 2);
		GameLogic.FxPlayArg arg1 = (GameLogic.FxPlayArg)LuaScriptMgr.GetNetObject(L, 3, typeof(GameLogic.FxPlayArg));
		obj.PlayFx(arg0, arg1);
		return 0;
	}

	/// <summary>
	/// Takes one id after self, truncated to int.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int RemoveFx(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		GameLogic.EntityBase obj = (GameLogic.EntityBase)LuaScriptMgr.GetNetObjectSelf(L, 1, "GameLogic.EntityBase");
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 2);
		obj.RemoveFx(arg0);
		return 0;
	}

	/// <summary>
	/// Takes no arguments besides the receiver and returns nothing to Lua.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int CreateModel(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		GameLogic.EntityBase obj = (GameLogic.EntityBase)LuaScriptMgr.GetNetObjectSelf(L, 1, "GameLogic.EntityBase");
		obj.CreateModel();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int RefreshGameObjectName(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		GameLogic.EntityBase obj = (GameLogic.EntityBase)LuaScriptMgr.GetNetObjectSelf(L, 1, "GameLogic.EntityBase");
		return 0;
	}

	/// <summary>
	/// One bool after self, read with GetBoolean.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetModelActive(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		GameLogic.EntityBase obj = (GameLogic.EntityBase)LuaScriptMgr.GetNetObjectSelf(L, 1, "GameLogic.EntityBase");
		bool arg0 = LuaScriptMgr.GetBoolean(L, 2);
		obj.SetModelActive(arg0);
		return 0;
	}

	/// <summary>
	/// Expects obj:SetAction(id, value). The id is truncated to int and the second number narrowed
	/// to float, giving the argument count of 3.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetAction(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 3);
		GameLogic.EntityBase obj = (GameLogic.EntityBase)LuaScriptMgr.GetNetObjectSelf(L, 1, "GameLogic.EntityBase");
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 2);
		float arg1 = (float)LuaScriptMgr.GetNumber(L, 3);
		obj.SetAction(arg0, arg1);
		return 0;
	}

	/// <summary>
	/// One int after self, truncated from the Lua number.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetWeaponAction(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		GameLogic.EntityBase obj = (GameLogic.EntityBase)LuaScriptMgr.GetNetObjectSelf(L, 1, "GameLogic.EntityBase");
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 2);
		obj.SetWeaponAction(arg0);
		return 0;
	}

	/// <summary>
	/// One int after self, truncated from the Lua number.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetCharge(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		GameLogic.EntityBase obj = (GameLogic.EntityBase)LuaScriptMgr.GetNetObjectSelf(L, 1, "GameLogic.EntityBase");
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 2);
		obj.SetCharge(arg0);
		return 0;
	}

	/// <summary>
	/// Returns the bool from the entity as a single Lua result.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int IsInTransition(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		GameLogic.EntityBase obj = (GameLogic.EntityBase)LuaScriptMgr.GetNetObjectSelf(L, 1, "GameLogic.EntityBase");
		bool o = obj.IsInTransition();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	/// <summary>
	/// Takes a string via GetLuaString, unlike SetAction, which takes a number.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetActionImmediate(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		GameLogic.EntityBase obj = (GameLogic.EntityBase)LuaScriptMgr.GetNetObjectSelf(L, 1, "GameLogic.EntityBase");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		obj.SetActionImmediate(arg0);
		return 0;
	}

	/// <summary>
	/// Receiver only; nothing is returned to Lua.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ResetAnimator(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		GameLogic.EntityBase obj = (GameLogic.EntityBase)LuaScriptMgr.GetNetObjectSelf(L, 1, "GameLogic.EntityBase");
		obj.ResetAnimator();
		return 0;
	}

	/// <summary>
	/// Returns a Mango.GameData.ModelData to Lua via PushObject.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetAvatarModelData(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		GameLogic.EntityBase obj = (GameLogic.EntityBase)LuaScriptMgr.GetNetObjectSelf(L, 1, "GameLogic.EntityBase");
		Mango.GameData.ModelData o = obj.GetAvatarModelData();
		LuaScriptMgr.PushObject(L, o);
		return 1;
	}

	/// <summary>
	/// Returns a single float result.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetAvatarModelScale(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		GameLogic.EntityBase obj = (GameLogic.EntityBase)LuaScriptMgr.GetNetObjectSelf(L, 1, "GameLogic.EntityBase");
		float o = obj.GetAvatarModelScale();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	/// <summary>
	/// Returns a single float result.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetAvatarModelWide(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		GameLogic.EntityBase obj = (GameLogic.EntityBase)LuaScriptMgr.GetNetObjectSelf(L, 1, "GameLogic.EntityBase");
		float o = obj.GetAvatarModelWide();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	/// <summary>
	/// Returns a Mango.GameData.PlayerUpgradeData via PushObject.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetPlayerUpgradeData(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		GameLogic.EntityBase obj = (GameLogic.EntityBase)LuaScriptMgr.GetNetObjectSelf(L, 1, "GameLogic.EntityBase");
		Mango.GameData.PlayerUpgradeData o = obj.GetPlayerUpgradeData();
		LuaScriptMgr.PushObject(L, o);
		return 1;
	}

	/// <summary>
	/// Expects obj:PlaySound(id, kind, flag), which with self gives the count of 4.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int PlaySound(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 4);
		GameLogic.EntityBase obj = (GameLogic.EntityBase)LuaScriptMgr.GetNetObjectSelf(L, 1, "GameLogic.EntityBase");
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 2);
		// Like the entityType setter, the boxed value from slot 3 is unboxed as int and cast to
		// the nested EntityBase.SoundType enum.
		GameLogic.EntityBase.SoundType arg1 = (GameLogic.EntityBase.SoundType)(int)LuaScriptMgr.GetNetObject(L, 3, typeof(GameLogic.EntityBase.SoundType));
		bool arg2 = LuaScriptMgr.GetBoolean(L, 4);
		obj.PlaySound(arg0, arg1, arg2);
		return 0;
	}

	/// <summary>
	/// Takes one SoundType after self, converted through the same unbox-as-int path.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int StopSound(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		GameLogic.EntityBase obj = (GameLogic.EntityBase)LuaScriptMgr.GetNetObjectSelf(L, 1, "GameLogic.EntityBase");
		GameLogic.EntityBase.SoundType arg0 = (GameLogic.EntityBase.SoundType)(int)LuaScriptMgr.GetNetObject(L, 2, typeof(GameLogic.EntityBase.SoundType));
		obj.StopSound(arg0);
		return 0;
	}

	/// <summary>
	/// Expects an int then a bool after self.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int PlayHitSound(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 3);
		GameLogic.EntityBase obj = (GameLogic.EntityBase)LuaScriptMgr.GetNetObjectSelf(L, 1, "GameLogic.EntityBase");
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 2);
		bool arg1 = LuaScriptMgr.GetBoolean(L, 3);
		obj.PlayHitSound(arg0, arg1);
		return 0;
	}

	/// <summary>
	/// Accepts either a ready .NET Action&lt;GameObject&gt; or a Lua function as the callback
	/// argument.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int LoadAndCombineSkin(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		GameLogic.EntityBase obj = (GameLogic.EntityBase)LuaScriptMgr.GetNetObjectSelf(L, 1, "GameLogic.EntityBase");
		System.Action<UnityEngine.GameObject> arg0 = null;
		// The Lua type of slot 2 decides how the callback is built.
		LuaTypes funcType2 = LuaDLL.lua_type(L, 2);

		if (funcType2 != LuaTypes.LUA_TFUNCTION)
		{
			 // Not a Lua function: slot 2 is resolved by GetNetObject as an existing
			 // Action<GameObject>.
			 arg0 = (System.Action<UnityEngine.GameObject>)LuaScriptMgr.GetNetObject(L, 2, typeof(System.Action<UnityEngine.GameObject>));
		}
		else
		{
			// A Lua function is wrapped as a LuaFunction and adapted into a C# Action.
			LuaFunction func = LuaScriptMgr.GetLuaFunction(L, 2);
			// The lambda captures func and the state L from this call, so whenever the entity
			// later invokes it, it pushes onto that same Lua state.
			arg0 = (param0) =>
			{
				// BeginPCall records the stack top, the GameObject is pushed as the only argument,
				// and PCall receives the recorded top with a count of 1 matching that push.
				// EndPCall then returns the stack to the recorded top.
				int top = func.BeginPCall();
				LuaScriptMgr.Push(L, param0);
				func.PCall(top, 1);
				func.EndPCall(top);
			};
		}

		// The entity receives the delegate; when and how often it is invoked is up to
		// LoadAndCombineSkin itself.
		obj.LoadAndCombineSkin(arg0);
		return 0;
	}

	/// <summary>
	/// One bool after self, read with GetBoolean.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ShowShadow(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		GameLogic.EntityBase obj = (GameLogic.EntityBase)LuaScriptMgr.GetNetObjectSelf(L, 1, "GameLogic.EntityBase");
		bool arg0 = LuaScriptMgr.GetBoolean(L, 2);
		obj.ShowShadow(arg0);
		return 0;
	}

	/// <summary>
	/// Receiver only, no arguments or results.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int UpdatePosition(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		GameLogic.EntityBase obj = (GameLogic.EntityBase)LuaScriptMgr.GetNetObjectSelf(L, 1, "GameLogic.EntityBase");
		obj.UpdatePosition();
		return 0;
	}

	/// <summary>
	/// Receiver only, no arguments or results.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int RefreshFace(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		GameLogic.EntityBase obj = (GameLogic.EntityBase)LuaScriptMgr.GetNetObjectSelf(L, 1, "GameLogic.EntityBase");
		obj.RefreshFace();
		return 0;
	}

	/// <summary>
	/// Receiver only, no arguments or results.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Idle(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		GameLogic.EntityBase obj = (GameLogic.EntityBase)LuaScriptMgr.GetNetObjectSelf(L, 1, "GameLogic.EntityBase");
		obj.Idle();
		return 0;
	}

	/// <summary>
	/// Expects obj:MoveTo_FromServer(a, b, flag). The two numbers are narrowed to float and the
	/// flag is read as a bool, giving a count of 4.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int MoveTo_FromServer(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 4);
		GameLogic.EntityBase obj = (GameLogic.EntityBase)LuaScriptMgr.GetNetObjectSelf(L, 1, "GameLogic.EntityBase");
		float arg0 = (float)LuaScriptMgr.GetNumber(L, 2);
		float arg1 = (float)LuaScriptMgr.GetNumber(L, 3);
		bool arg2 = LuaScriptMgr.GetBoolean(L, 4);
		obj.MoveTo_FromServer(arg0, arg1, arg2);
		return 0;
	}

	/// <summary>
	/// Receiver only, no arguments or results.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Move(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		GameLogic.EntityBase obj = (GameLogic.EntityBase)LuaScriptMgr.GetNetObjectSelf(L, 1, "GameLogic.EntityBase");
		obj.Move();
		return 0;
	}

	/// <summary>
	/// Receiver only, no arguments or results.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SyncPos(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		GameLogic.EntityBase obj = (GameLogic.EntityBase)LuaScriptMgr.GetNetObjectSelf(L, 1, "GameLogic.EntityBase");
		obj.SyncPos();
		return 0;
	}

	/// <summary>
	/// One bool after self, read with GetBoolean.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SpeedTest(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		GameLogic.EntityBase obj = (GameLogic.EntityBase)LuaScriptMgr.GetNetObjectSelf(L, 1, "GameLogic.EntityBase");
		bool arg0 = LuaScriptMgr.GetBoolean(L, 2);
		obj.SpeedTest(arg0);
		return 0;
	}
}
