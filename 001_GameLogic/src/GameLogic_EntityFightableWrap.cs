/*
 * Exposes GameLogic.EntityFightable to Lua scripts. Register installs method callbacks and field
 * accessors under the Lua name GameLogic.EntityFightable, with GameLogic.EntityBase given as its
 * parent type. Each method callback receives the Lua state, takes the target entity from stack
 * slot 1 and the remaining arguments from the following slots, converts them to C# types, calls
 * the matching entity member, pushes any result and returns how many values it left on the stack.
 * Field getters read the object at slot 1 and push one value. Setters read the new value from slot
 * 3, where it sits in an indexed assignment of the form object, key, value. Register has to run
 * against a Lua state before scripts can reach any of these names.
 */
using System;
using System.Collections.Generic;
using LuaInterface;

public class GameLogic_EntityFightableWrap
{
	/// <summary>
	/// Builds the method and field tables and passes them to LuaScriptMgr.RegisterLib. The strings
	/// in these tables are the exact names Lua code uses, so renaming one here changes the
	/// script-side API without touching the C# member it calls. The type passed last,
	/// GameLogic.EntityBase, is handed to RegisterLib as the parent of this class.
	/// </summary>
	public static void Register(IntPtr L)
	{

		// Each entry pairs a Lua-visible name with one static callback below. "New" is routed to a
		// callback that raises an error on every call, so no entity can be constructed through
		// this binding. "GetClassType" hands scripts the System.Type of EntityFightable.
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("OnEnterWorld", OnEnterWorld),
			new LuaMethod("OnLeaveWorld", OnLeaveWorld),
			new LuaMethod("OnDead", OnDead),
			new LuaMethod("CheckDeadWhenCreateModel", CheckDeadWhenCreateModel),
			new LuaMethod("OnRelive", OnRelive),
			new LuaMethod("CheckBattleManager", CheckBattleManager),
			new LuaMethod("SetInBattle", SetInBattle),
			new LuaMethod("EnterGrass", EnterGrass),
			new LuaMethod("ExitGrass", ExitGrass),
			new LuaMethod("Update", Update),
			new LuaMethod("ClearAutoAimTarget", ClearAutoAimTarget),
			new LuaMethod("CastSkill", CastSkill),
			new LuaMethod("ClearSkill", ClearSkill),
			new LuaMethod("LeaveSkill", LeaveSkill),
			new LuaMethod("ResetMinorWeaponCD", ResetMinorWeaponCD),
			new LuaMethod("GetMinorWeaponUseTime", GetMinorWeaponUseTime),
			new LuaMethod("GetCommonCD", GetCommonCD),
			new LuaMethod("CastMinorWeaponSkill", CastMinorWeaponSkill),
			new LuaMethod("ClearHitAct", ClearHitAct),
			new LuaMethod("RemoveSfx", RemoveSfx),
			new LuaMethod("ActionChange", ActionChange),
			new LuaMethod("GetActionSeq", GetActionSeq),
			new LuaMethod("CastSkillAction", CastSkillAction),
			new LuaMethod("ClearObsoleteStateFx", ClearObsoleteStateFx),
			new LuaMethod("GetRemainFxDic", GetRemainFxDic),
			new LuaMethod("GetNeedAddFxList", GetNeedAddFxList),
			new LuaMethod("GetNeedRemoveFxList", GetNeedRemoveFxList),
			new LuaMethod("AddCallbackInFrames", AddCallbackInFrames),
			new LuaMethod("New", _CreateGameLogic_EntityFightable),
			new LuaMethod("GetClassType", GetClassType),
		};

		// Each entry pairs a Lua field name with a getter and an optional setter. Entries whose
		// setter is null (IsDead, state_in_battle, Grass, state_outOfRecoveryTime and the three
		// fightState_ entries) get no assignment callback from this table, so Lua can read them
		// but this wrapper offers no way to write them.
		LuaField[] fields = new LuaField[]
		{
			new LuaField("curHitActionID", get_curHitActionID, set_curHitActionID),
			new LuaField("ignoreCollisionTimer", get_ignoreCollisionTimer, set_ignoreCollisionTimer),
			new LuaField("skillExtraMoveTimer", get_skillExtraMoveTimer, set_skillExtraMoveTimer),
			new LuaField("hitRecoveryTime", get_hitRecoveryTime, set_hitRecoveryTime),
			new LuaField("curSkillID", get_curSkillID, set_curSkillID),
			new LuaField("curActionSeq", get_curActionSeq, set_curActionSeq),
			new LuaField("actionSeqCnt", get_actionSeqCnt, set_actionSeqCnt),
			new LuaField("skillActName", get_skillActName, set_skillActName),
			new LuaField("atkTimer", get_atkTimer, set_atkTimer),
			new LuaField("isHitedInTheAir", get_isHitedInTheAir, set_isHitedInTheAir),
			new LuaField("IsDead", get_IsDead, null),
			new LuaField("stateFlag", get_stateFlag, set_stateFlag),
			new LuaField("killerActionId", get_killerActionId, set_killerActionId),
			new LuaField("deathFlag", get_deathFlag, set_deathFlag),
			new LuaField("state_makeupBullet", get_state_makeupBullet, set_state_makeupBullet),
			new LuaField("shield", get_shield, set_shield),
			new LuaField("maxShield", get_maxShield, set_maxShield),
			new LuaField("state_in_battle", get_state_in_battle, null),
			new LuaField("Grass", get_Grass, null),
			new LuaField("state_outOfRecoveryTime", get_state_outOfRecoveryTime, null),
			new LuaField("fightState_Zombied", get_fightState_Zombied, null),
			new LuaField("fightState_moveByServer", get_fightState_moveByServer, null),
			new LuaField("fightState_HitAir", get_fightState_HitAir, null),
		};

		// Registers the tables under the dotted name GameLogic.EntityFightable.
		// typeof(GameLogic.EntityFightable) ties them to the C# type that every callback below
		// casts its self argument to.
		LuaScriptMgr.RegisterLib(L, "GameLogic.EntityFightable", typeof(GameLogic.EntityFightable), regs, fields, typeof(GameLogic.EntityBase));
	}

	/// <summary>
	/// Bound to "New". It raises a Lua error whatever arguments are passed, and the 0 it returns
	/// means it leaves no values on the stack.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateGameLogic_EntityFightable(IntPtr L)
	{
		LuaDLL.luaL_error(L, "GameLogic.EntityFightable class does not have a constructor function");
		return 0;
	}

	/// <summary>
	/// Pushes the cached Type object as the single result, so Lua receives the C# type itself
	/// rather than a name string.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

    /// <summary>
    /// Read by GetClassType. As a static field initializer it runs during type initialization,
    /// before GetClassType can read it, even though it is declared after that method.
    /// </summary>
    static Type classType = typeof(GameLogic.EntityFightable);

	/// <summary>
	/// Getter for curHitActionID, which every other getter copies. Slot 1 holds the object being
	/// indexed. GetLuaObject returns null when that slot carries no C# object, and the cast then
	/// also yields null. If the slot carries a C# object of some other type, the cast throws
	/// instead.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_curHitActionID(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityFightable obj = (GameLogic.EntityFightable)o;

		// The error text depends on what was indexed: a plain Lua table gets the "unknown member
		// name" message, and any other value, such as nil, gets the nil-index message. This makes
		// script mistakes read like ordinary Lua indexing errors.
		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name curHitActionID");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index curHitActionID on a nil value");
			}
		}

		// Push converts the field to a Lua value, and the 1 that is returned tells Lua that one
		// result is on the stack.
		LuaScriptMgr.Push(L, obj.curHitActionID);
		return 1;
    }
    	/// <summary>
    	/// Same pattern as get_curHitActionID for ignoreCollisionTimer. The value reaches Lua as a
    	/// plain number, so script arithmetic on it works on a copy and does not change the entity.
    	/// </summary>
    	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_ignoreCollisionTimer(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityFightable obj = (GameLogic.EntityFightable)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name ignoreCollisionTimer");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index ignoreCollisionTimer on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.ignoreCollisionTimer);
		return 1;
    }
    	/// <summary>
    	/// Same pattern for skillExtraMoveTimer. Use set_skillExtraMoveTimer to write the result
    	/// back after changing the value in Lua.
    	/// </summary>
    	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_skillExtraMoveTimer(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityFightable obj = (GameLogic.EntityFightable)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name skillExtraMoveTimer");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index skillExtraMoveTimer on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.skillExtraMoveTimer);
		return 1;
    }
    	/// <summary>
    	/// Same pattern for hitRecoveryTime. The setter stores this field as a float, so a value
    	/// read here may differ in its last digits from the double that Lua wrote.
    	/// </summary>
    	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_hitRecoveryTime(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityFightable obj = (GameLogic.EntityFightable)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name hitRecoveryTime");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index hitRecoveryTime on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.hitRecoveryTime);
		return 1;
    }
    	/// <summary>
    	/// Same pattern for curSkillID, the number a script compares against skill ids when it
    	/// passes them to CastSkill or LeaveSkill.
    	/// </summary>
    	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_curSkillID(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityFightable obj = (GameLogic.EntityFightable)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name curSkillID");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index curSkillID on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.curSkillID);
		return 1;
    }
    	/// <summary>
    	/// Same pattern for curActionSeq. Its setter casts to ulong, and the value reaches Lua as a
    	/// number, which is a double in standard Lua 5.1.
    	/// </summary>
    	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_curActionSeq(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityFightable obj = (GameLogic.EntityFightable)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name curActionSeq");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index curActionSeq on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.curActionSeq);
		return 1;
    }
    	/// <summary>
    	/// Same pattern for actionSeqCnt, which the setter also stores as a ulong.
    	/// </summary>
    	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_actionSeqCnt(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityFightable obj = (GameLogic.EntityFightable)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name actionSeqCnt");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index actionSeqCnt on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.actionSeqCnt);
		return 1;
    }
    	/// <summary>
    	/// Same pattern for skillActName, pushed as a Lua string. The Push overload chosen for the
    	/// field type decides what a null name turns into on the Lua side.
    	/// </summary>
    	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_skillActName(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityFightable obj = (GameLogic.EntityFightable)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name skillActName");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index skillActName on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.skillActName);
		return 1;
    }
    	/// <summary>
    	/// Getter for atkTimer, with the same null handling as the others.
    	/// </summary>
    	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_atkTimer(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityFightable obj = (GameLogic.EntityFightable)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name atkTimer");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index atkTimer on a nil value");
			}
		}

		// Uses PushObject rather than Push because atkTimer is a List<uint>. Lua receives it as a
		// wrapped C# object instead of a converted value. set_atkTimer replaces the list reference
		// as a whole.
		LuaScriptMgr.PushObject(L, obj.atkTimer);
		return 1;
    }
    	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_isHitedInTheAir(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityFightable obj = (GameLogic.EntityFightable)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name isHitedInTheAir");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index isHitedInTheAir on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.isHitedInTheAir);
		return 1;
    }
    	/// <summary>
    	/// IsDead is read-only from Lua: this getter is its only entry in the field table.
    	/// </summary>
    	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_IsDead(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityFightable obj = (GameLogic.EntityFightable)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name IsDead");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index IsDead on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.IsDead);
		return 1;
    }
    	/// <summary>
    	/// Same pattern for stateFlag, which the setter stores as a ulong. Any bit tests a script
    	/// performs work on the number pushed here.
    	/// </summary>
    	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_stateFlag(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityFightable obj = (GameLogic.EntityFightable)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name stateFlag");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index stateFlag on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.stateFlag);
		return 1;
    }
    	/// <summary>
    	/// Same pattern for killerActionId, which the setter stores as an int.
    	/// </summary>
    	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_killerActionId(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityFightable obj = (GameLogic.EntityFightable)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name killerActionId");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index killerActionId on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.killerActionId);
		return 1;
    }
    	/// <summary>
    	/// Same pattern for deathFlag, which the setter stores through a byte cast.
    	/// </summary>
    	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_deathFlag(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityFightable obj = (GameLogic.EntityFightable)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name deathFlag");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index deathFlag on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.deathFlag);
		return 1;
    }
    	/// <summary>
    	/// Same pattern for the bool state_makeupBullet, which reaches Lua as true or false.
    	/// </summary>
    	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_state_makeupBullet(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityFightable obj = (GameLogic.EntityFightable)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name state_makeupBullet");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index state_makeupBullet on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.state_makeupBullet);
		return 1;
    }
    	/// <summary>
    	/// Same pattern for shield. The setter stores it as a uint, so Lua sees a number of zero or
    	/// more.
    	/// </summary>
    	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_shield(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityFightable obj = (GameLogic.EntityFightable)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name shield");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index shield on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.shield);
		return 1;
    }
    	/// <summary>
    	/// Same pattern for maxShield. Nothing here keeps it at or above shield, because each
    	/// setter writes only its own field.
    	/// </summary>
    	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_maxShield(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityFightable obj = (GameLogic.EntityFightable)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name maxShield");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index maxShield on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.maxShield);
		return 1;
    }
    	/// <summary>
    	/// Read-only binding for state_in_battle: the field table gives it no setter.
    	/// </summary>
    	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_state_in_battle(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityFightable obj = (GameLogic.EntityFightable)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name state_in_battle");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index state_in_battle on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.state_in_battle);
		return 1;
    }
    	/// <summary>
    	/// Read-only binding for Grass. The value pushed depends on what EnterGrass and ExitGrass
    	/// leave on the entity.
    	/// </summary>
    	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Grass(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityFightable obj = (GameLogic.EntityFightable)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name Grass");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index Grass on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.Grass);
		return 1;
    }
    	/// <summary>
    	/// Read-only binding for state_outOfRecoveryTime.
    	/// </summary>
    	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_state_outOfRecoveryTime(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityFightable obj = (GameLogic.EntityFightable)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name state_outOfRecoveryTime");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index state_outOfRecoveryTime on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.state_outOfRecoveryTime);
		return 1;
    }
    	/// <summary>
    	/// Read-only binding for fightState_Zombied.
    	/// </summary>
    	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_fightState_Zombied(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityFightable obj = (GameLogic.EntityFightable)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name fightState_Zombied");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index fightState_Zombied on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.fightState_Zombied);
		return 1;
    }
    	/// <summary>
    	/// Read-only binding for fightState_moveByServer.
    	/// </summary>
    	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_fightState_moveByServer(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityFightable obj = (GameLogic.EntityFightable)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name fightState_moveByServer");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index fightState_moveByServer on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.fightState_moveByServer);
		return 1;
    }
    	/// <summary>
    	/// Read-only binding for fightState_HitAir. Unlike isHitedInTheAir, scripts cannot assign
    	/// to it.
    	/// </summary>
    	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_fightState_HitAir(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityFightable obj = (GameLogic.EntityFightable)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name fightState_HitAir");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index fightState_HitAir on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.fightState_HitAir);
		return 1;
    }

    /// <summary>
    /// Setter for curHitActionID, which every other setter copies. Lua passes the object at slot 1,
    /// the key at slot 2 and the new value at slot 3, which is why the value is read from index 3.
    /// The null check and its messages match the getters. It returns 0 because an assignment yields
    /// no values.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int set_curHitActionID(IntPtr L)
    {
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        GameLogic.EntityFightable obj = (GameLogic.EntityFightable)o;

        if (obj == null)
        {
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name curHitActionID");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index curHitActionID on a nil value");
			}
		}

		// GetNumber yields a double, and the int cast drops any fraction toward zero: 3.9 stores 3
		// and -3.9 stores -3.
		obj.curHitActionID = (int)LuaScriptMgr.GetNumber(L, 3);
        return 0;
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int set_ignoreCollisionTimer(IntPtr L)
    {
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        GameLogic.EntityFightable obj = (GameLogic.EntityFightable)o;

        if (obj == null)
        {
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name ignoreCollisionTimer");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index ignoreCollisionTimer on a nil value");
			}
		}

		// The uint cast drops any fraction, so 1500.6 stores 1500. Pass whole numbers of zero or
		// more.
		obj.ignoreCollisionTimer = (uint)LuaScriptMgr.GetNumber(L, 3);
        return 0;
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int set_skillExtraMoveTimer(IntPtr L)
    {
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        GameLogic.EntityFightable obj = (GameLogic.EntityFightable)o;

        if (obj == null)
        {
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name skillExtraMoveTimer");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index skillExtraMoveTimer on a nil value");
			}
		}

		// Same truncation as ignoreCollisionTimer: 250.9 stores 250.
		obj.skillExtraMoveTimer = (uint)LuaScriptMgr.GetNumber(L, 3);
        return 0;
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int set_hitRecoveryTime(IntPtr L)
    {
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        GameLogic.EntityFightable obj = (GameLogic.EntityFightable)o;

        if (obj == null)
        {
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name hitRecoveryTime");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index hitRecoveryTime on a nil value");
			}
		}

		// Narrows the double to a float, so digits beyond a float's precision of about seven
		// significant digits are lost. For example, 0.123456789 is stored as roughly 0.1234568.
		obj.hitRecoveryTime = (float)LuaScriptMgr.GetNumber(L, 3);
        return 0;
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int set_curSkillID(IntPtr L)
    {
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        GameLogic.EntityFightable obj = (GameLogic.EntityFightable)o;

        if (obj == null)
        {
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name curSkillID");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index curSkillID on a nil value");
			}
		}

		// The int cast truncates, so 1001.5 stores skill id 1001.
		obj.curSkillID = (int)LuaScriptMgr.GetNumber(L, 3);
        return 0;
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int set_curActionSeq(IntPtr L)
    {
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        GameLogic.EntityFightable obj = (GameLogic.EntityFightable)o;

        if (obj == null)
        {
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name curActionSeq");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index curActionSeq on a nil value");
			}
		}

		// The value travels as a double before the ulong cast, so only whole numbers up to 2^53
		// are carried exactly.
		obj.curActionSeq = (ulong)LuaScriptMgr.GetNumber(L, 3);
        return 0;
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int set_actionSeqCnt(IntPtr L)
    {
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        GameLogic.EntityFightable obj = (GameLogic.EntityFightable)o;

        if (obj == null)
        {
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name actionSeqCnt");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index actionSeqCnt on a nil value");
			}
		}

		// Same double-to-ulong path as curActionSeq, with the same 2^53 limit on exact values.
		obj.actionSeqCnt = (ulong)LuaScriptMgr.GetNumber(L, 3);
        return 0;
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int set_skillActName(IntPtr L)
    {
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        GameLogic.EntityFightable obj = (GameLogic.EntityFightable)o;

        if (obj == null)
        {
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name skillActName");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index skillActName on a nil value");
			}
		}

		// GetString reads slot 3 as a string and replaces the current skillActName.
		obj.skillActName = LuaScriptMgr.GetString(L, 3);
        return 0;
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int set_atkTimer(IntPtr L)
    {
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        GameLogic.EntityFightable obj = (GameLogic.EntityFightable)o;

        if (obj == null)
        {
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name atkTimer");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index atkTimer on a nil value");
			}
		}

		// Slot 3 must hold a wrapped List<uint>. The list passed in becomes the field itself, so
		// later changes made through that object from Lua show up in atkTimer.
		obj.atkTimer = (List<uint>)LuaScriptMgr.GetNetObject(L, 3, typeof(List<uint>));
        return 0;
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int set_isHitedInTheAir(IntPtr L)
    {
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        GameLogic.EntityFightable obj = (GameLogic.EntityFightable)o;

        if (obj == null)
        {
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name isHitedInTheAir");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index isHitedInTheAir on a nil value");
			}
		}

		// GetBoolean reads slot 3 as a bool and stores it directly.
		obj.isHitedInTheAir = LuaScriptMgr.GetBoolean(L, 3);
        return 0;
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int set_stateFlag(IntPtr L)
    {
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        GameLogic.EntityFightable obj = (GameLogic.EntityFightable)o;

        if (obj == null)
        {
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name stateFlag");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index stateFlag on a nil value");
			}
		}

		// Whole numbers up to 2^53 reach the ulong exactly, which bounds the flag bits a script
		// can set through this path.
		obj.stateFlag = (ulong)LuaScriptMgr.GetNumber(L, 3);
        return 0;
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int set_killerActionId(IntPtr L)
    {
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        GameLogic.EntityFightable obj = (GameLogic.EntityFightable)o;

        if (obj == null)
        {
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name killerActionId");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index killerActionId on a nil value");
			}
		}

		// Truncated to int like curHitActionID: 7.2 stores 7.
		obj.killerActionId = (int)LuaScriptMgr.GetNumber(L, 3);
        return 0;
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int set_deathFlag(IntPtr L)
    {
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        GameLogic.EntityFightable obj = (GameLogic.EntityFightable)o;

        if (obj == null)
        {
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name deathFlag");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index deathFlag on a nil value");
			}
		}

		// The byte cast keeps only values meant to lie between 0 and 255; pass whole numbers in
		// that range.
		obj.deathFlag = (byte)LuaScriptMgr.GetNumber(L, 3);
        return 0;
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int set_state_makeupBullet(IntPtr L)
    {
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        GameLogic.EntityFightable obj = (GameLogic.EntityFightable)o;

        if (obj == null)
        {
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name state_makeupBullet");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index state_makeupBullet on a nil value");
			}
		}

		// Stored directly as the bool read from slot 3.
		obj.state_makeupBullet = LuaScriptMgr.GetBoolean(L, 3);
        return 0;
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int set_shield(IntPtr L)
    {
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        GameLogic.EntityFightable obj = (GameLogic.EntityFightable)o;

        if (obj == null)
        {
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name shield");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index shield on a nil value");
			}
		}

		// Truncated to uint, so 99.9 stores 99. Pass whole numbers of zero or more.
		obj.shield = (uint)LuaScriptMgr.GetNumber(L, 3);
        return 0;
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int set_maxShield(IntPtr L)
    {
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        GameLogic.EntityFightable obj = (GameLogic.EntityFightable)o;

        if (obj == null)
        {
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name maxShield");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index maxShield on a nil value");
			}
		}

		// Truncated to uint like shield. It is written on its own, so a script that lowers it
		// should also adjust shield if the two are meant to stay ordered.
		obj.maxShield = (uint)LuaScriptMgr.GetNumber(L, 3);
        return 0;
    }

	/// <summary>
	/// CheckArgsCount(L, 1) counts the entity itself, because a Lua colon call passes self as the
	/// first argument. GetNetObjectSelf then reads that self from slot 1, and the type name passed
	/// with it identifies the expected class. Any other number of arguments is rejected before the
	/// entity is touched.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OnEnterWorld(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		GameLogic.EntityFightable obj = (GameLogic.EntityFightable)LuaScriptMgr.GetNetObjectSelf(L, 1, "GameLogic.EntityFightable");
		obj.OnEnterWorld();
		return 0;
	}

	/// <summary>
	/// Self-only call with the same argument check as OnEnterWorld. It pushes nothing back.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OnLeaveWorld(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		GameLogic.EntityFightable obj = (GameLogic.EntityFightable)LuaScriptMgr.GetNetObjectSelf(L, 1, "GameLogic.EntityFightable");
		obj.OnLeaveWorld();
		return 0;
	}

	/// <summary>
	/// Takes two slots: self, and a number passed to OnDead as slotType after an int cast, so 2.0
	/// and 2.7 both arrive as 2.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OnDead(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		GameLogic.EntityFightable obj = (GameLogic.EntityFightable)LuaScriptMgr.GetNetObjectSelf(L, 1, "GameLogic.EntityFightable");
		int slotType = (int)LuaScriptMgr.GetNumber(L, 2);
		obj.OnDead(slotType);
		return 0;
	}

	/// <summary>
	/// Self-only forwarder. No result is returned to Lua.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int CheckDeadWhenCreateModel(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		GameLogic.EntityFightable obj = (GameLogic.EntityFightable)LuaScriptMgr.GetNetObjectSelf(L, 1, "GameLogic.EntityFightable");
		obj.CheckDeadWhenCreateModel();
		return 0;
	}

	/// <summary>
	/// Self-only forwarder for OnRelive.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OnRelive(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		GameLogic.EntityFightable obj = (GameLogic.EntityFightable)LuaScriptMgr.GetNetObjectSelf(L, 1, "GameLogic.EntityFightable");
		obj.OnRelive();
		return 0;
	}

	/// <summary>
	/// Self-only forwarder for CheckBattleManager.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int CheckBattleManager(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		GameLogic.EntityFightable obj = (GameLogic.EntityFightable)LuaScriptMgr.GetNetObjectSelf(L, 1, "GameLogic.EntityFightable");
		obj.CheckBattleManager();
		return 0;
	}

	/// <summary>
	/// Self-only forwarder. SetInBattle takes no arguments from Lua.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetInBattle(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		GameLogic.EntityFightable obj = (GameLogic.EntityFightable)LuaScriptMgr.GetNetObjectSelf(L, 1, "GameLogic.EntityFightable");
		obj.SetInBattle();
		return 0;
	}

	/// <summary>
	/// Takes two slots: self and a string read with GetLuaString, which is passed on to EnterGrass
	/// unchanged.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int EnterGrass(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		GameLogic.EntityFightable obj = (GameLogic.EntityFightable)LuaScriptMgr.GetNetObjectSelf(L, 1, "GameLogic.EntityFightable");
		string name = LuaScriptMgr.GetLuaString(L, 2);
		obj.EnterGrass(name);
		return 0;
	}

	/// <summary>
	/// Takes three slots: self, the name string and the keepWeapon bool. Exactly three are
	/// required, so scripts must pass keepWeapon explicitly rather than leave it out.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ExitGrass(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 3);
		GameLogic.EntityFightable obj = (GameLogic.EntityFightable)LuaScriptMgr.GetNetObjectSelf(L, 1, "GameLogic.EntityFightable");
		string name = LuaScriptMgr.GetLuaString(L, 2);
		bool keepWeapon = LuaScriptMgr.GetBoolean(L, 3);
		obj.ExitGrass(name, keepWeapon);
		return 0;
	}

	/// <summary>
	/// Self-only forwarder for Update. Each call from Lua runs Update once.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Update(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		GameLogic.EntityFightable obj = (GameLogic.EntityFightable)LuaScriptMgr.GetNetObjectSelf(L, 1, "GameLogic.EntityFightable");
		obj.Update();
		return 0;
	}

	/// <summary>
	/// Self-only forwarder for ClearAutoAimTarget.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ClearAutoAimTarget(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		GameLogic.EntityFightable obj = (GameLogic.EntityFightable)LuaScriptMgr.GetNetObjectSelf(L, 1, "GameLogic.EntityFightable");
		obj.ClearAutoAimTarget();
		return 0;
	}

	/// <summary>
	/// Takes seven slots: self, skill id, main-skill flag, a ushort parameter, a float3 position
	/// and two C# collections. GetNetObject fetches the position and both collections by type, so
	/// scripts must pass wrapped C# objects for them rather than Lua tables. The bool from
	/// CastSkill is pushed as the single result.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int CastSkill(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 7);
		GameLogic.EntityFightable obj = (GameLogic.EntityFightable)LuaScriptMgr.GetNetObjectSelf(L, 1, "GameLogic.EntityFightable");
		int skillId = (int)LuaScriptMgr.GetNumber(L, 2);
		bool isMainSkill = LuaScriptMgr.GetBoolean(L, 3);
		// The ushort cast keeps only values that fit 0 to 65535, so pass whole numbers in that
		// range.
		ushort param = (ushort)LuaScriptMgr.GetNumber(L, 4);
		Mango.DataStructure.float3 pos = (Mango.DataStructure.float3)LuaScriptMgr.GetNetObject(L, 5, typeof(Mango.DataStructure.float3));
		List<GameLogic.EntityBase> collisionEntity = (List<GameLogic.EntityBase>)LuaScriptMgr.GetNetObject(L, 6, typeof(List<GameLogic.EntityBase>));
		Dictionary<string, float> hitInfo = (Dictionary<string, float>)LuaScriptMgr.GetNetObject(L, 7, typeof(Dictionary<string, float>));
		bool o = obj.CastSkill(skillId, isMainSkill, param, pos, collisionEntity, hitInfo);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	/// <summary>
	/// Takes three slots: self and two bools that choose what ClearSkill clears. Both are required.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ClearSkill(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 3);
		GameLogic.EntityFightable obj = (GameLogic.EntityFightable)LuaScriptMgr.GetNetObjectSelf(L, 1, "GameLogic.EntityFightable");
		bool clearHitAct2 = LuaScriptMgr.GetBoolean(L, 2);
		bool clearComboChain = LuaScriptMgr.GetBoolean(L, 3);
		obj.ClearSkill(clearHitAct2, clearComboChain);
		return 0;
	}

	/// <summary>
	/// Passes a skill id truncated to int and pushes the bool that LeaveSkill returns.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int LeaveSkill(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		GameLogic.EntityFightable obj = (GameLogic.EntityFightable)LuaScriptMgr.GetNetObjectSelf(L, 1, "GameLogic.EntityFightable");
		int skillId2 = (int)LuaScriptMgr.GetNumber(L, 2);
		bool o = obj.LeaveSkill(skillId2);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	/// <summary>
	/// Self-only forwarder for ResetMinorWeaponCD.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ResetMinorWeaponCD(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		GameLogic.EntityFightable obj = (GameLogic.EntityFightable)LuaScriptMgr.GetNetObjectSelf(L, 1, "GameLogic.EntityFightable");
		obj.ResetMinorWeaponCD();
		return 0;
	}

	/// <summary>
	/// Passes the skill id truncated to int and pushes the float result as a Lua number.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetMinorWeaponUseTime(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		GameLogic.EntityFightable obj = (GameLogic.EntityFightable)LuaScriptMgr.GetNetObjectSelf(L, 1, "GameLogic.EntityFightable");
		int skillId = (int)LuaScriptMgr.GetNumber(L, 2);
		float o = obj.GetMinorWeaponUseTime(skillId);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	/// <summary>
	/// Takes four slots. _time goes through an int cast, while origCDTime and oldExpireTime keep
	/// their fractions as floats. For example, Lua arguments 12.5, 3.0 and 10.25 arrive as 12, 3f
	/// and 10.25f. The float result is pushed back.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetCommonCD(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 4);
		GameLogic.EntityFightable obj = (GameLogic.EntityFightable)LuaScriptMgr.GetNetObjectSelf(L, 1, "GameLogic.EntityFightable");
		int _time = (int)LuaScriptMgr.GetNumber(L, 2);
		float origCDTime = (float)LuaScriptMgr.GetNumber(L, 3);
		float oldExpireTime = (float)LuaScriptMgr.GetNumber(L, 4);
		float o = obj.GetCommonCD(_time, origCDTime, oldExpireTime);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	/// <summary>
	/// Takes seven slots like CastSkill, but slots 5 to 7 are all wrapped float3 values: position,
	/// target direction and shoot direction, in that order. The bool result is pushed back.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int CastMinorWeaponSkill(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 7);
		GameLogic.EntityFightable obj = (GameLogic.EntityFightable)LuaScriptMgr.GetNetObjectSelf(L, 1, "GameLogic.EntityFightable");
		int skillId = (int)LuaScriptMgr.GetNumber(L, 2);
		bool isMainSkill = LuaScriptMgr.GetBoolean(L, 3);
		ushort param = (ushort)LuaScriptMgr.GetNumber(L, 4);
		Mango.DataStructure.float3 pos = (Mango.DataStructure.float3)LuaScriptMgr.GetNetObject(L, 5, typeof(Mango.DataStructure.float3));
		Mango.DataStructure.float3 targetDir = (Mango.DataStructure.float3)LuaScriptMgr.GetNetObject(L, 6, typeof(Mango.DataStructure.float3));
		Mango.DataStructure.float3 shootDir = (Mango.DataStructure.float3)LuaScriptMgr.GetNetObject(L, 7, typeof(Mango.DataStructure.float3));
		bool o = obj.CastMinorWeaponSkill(skillId, isMainSkill, param, pos, targetDir, shootDir);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	/// <summary>
	/// Passes one bool to ClearHitAct. Two slots are required, counting self.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ClearHitAct(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		GameLogic.EntityFightable obj = (GameLogic.EntityFightable)LuaScriptMgr.GetNetObjectSelf(L, 1, "GameLogic.EntityFightable");
		bool clearIgnoreCollisionTimer = LuaScriptMgr.GetBoolean(L, 2);
		obj.ClearHitAct(clearIgnoreCollisionTimer);
		return 0;
	}

	/// <summary>
	/// RemoveSfx has two C# overloads. Instead of a fixed count check, this callback reads the
	/// stack size and picks the overload from the type in slot 2. The SkillData test runs first, so
	/// a wrapped SkillData goes to RemoveSfx(SkillData) and a Lua number goes to RemoveSfx(int).
	/// Any other count or type raises the invalid-arguments error.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int RemoveSfx(IntPtr L)
	{
		int count = LuaDLL.lua_gettop(L);

		// CheckTypes starts at slot 1 and matches each listed type in order, so self and the
		// argument are checked together before either is fetched.
		if (count == 2 && LuaScriptMgr.CheckTypes(L, 1, typeof(GameLogic.EntityFightable), typeof(Mango.GameData.SkillData)))
		{
			GameLogic.EntityFightable obj = (GameLogic.EntityFightable)LuaScriptMgr.GetNetObjectSelf(L, 1, "GameLogic.EntityFightable");
			// Slot 2 has already passed the SkillData type check, so it is read with GetLuaObject
			// and cast without a second lookup.
			Mango.GameData.SkillData data = (Mango.GameData.SkillData)LuaScriptMgr.GetLuaObject(L, 2);
			obj.RemoveSfx(data);
			return 0;
		}
		else if (count == 2 && LuaScriptMgr.CheckTypes(L, 1, typeof(GameLogic.EntityFightable), typeof(int)))
		{
			GameLogic.EntityFightable obj = (GameLogic.EntityFightable)LuaScriptMgr.GetNetObjectSelf(L, 1, "GameLogic.EntityFightable");
			// lua_tonumber reads the raw double, and the int cast truncates it, so 4.8 removes sfx
			// 4.
			int sfxId = (int)LuaDLL.lua_tonumber(L, 2);
			obj.RemoveSfx(sfxId);
			return 0;
		}
		else
		{
			LuaDLL.luaL_error(L, "invalid arguments to method: GameLogic.EntityFightable.RemoveSfx");
		}

		return 0;
	}

	/// <summary>
	/// Takes three slots: two strings passed to ActionChange in slot order, DefaultAct first and
	/// act second. Swapping them in Lua swaps the roles.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ActionChange(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 3);
		GameLogic.EntityFightable obj = (GameLogic.EntityFightable)LuaScriptMgr.GetNetObjectSelf(L, 1, "GameLogic.EntityFightable");
		string DefaultAct = LuaScriptMgr.GetLuaString(L, 2);
		string act = LuaScriptMgr.GetLuaString(L, 3);
		obj.ActionChange(DefaultAct, act);
		return 0;
	}

	/// <summary>
	/// Pushes the ulong from GetActionSeq as the single result. It reaches Lua as a number.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetActionSeq(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		GameLogic.EntityFightable obj = (GameLogic.EntityFightable)LuaScriptMgr.GetNetObjectSelf(L, 1, "GameLogic.EntityFightable");
		ulong o = obj.GetActionSeq();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	/// <summary>
	/// Takes five slots. Unlike self, the target in slot 2 is fetched with GetNetObject by type, as
	/// are the SkillData and both collections. CastSkillAction returns nothing to Lua.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int CastSkillAction(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 5);
		GameLogic.EntityFightable obj = (GameLogic.EntityFightable)LuaScriptMgr.GetNetObjectSelf(L, 1, "GameLogic.EntityFightable");
		GameLogic.EntityFightable target = (GameLogic.EntityFightable)LuaScriptMgr.GetNetObject(L, 2, typeof(GameLogic.EntityFightable));
		Mango.GameData.SkillData dat = (Mango.GameData.SkillData)LuaScriptMgr.GetNetObject(L, 3, typeof(Mango.GameData.SkillData));
		List<GameLogic.EntityBase> collisionEntity = (List<GameLogic.EntityBase>)LuaScriptMgr.GetNetObject(L, 4, typeof(List<GameLogic.EntityBase>));
		Dictionary<string, float> hitInfo = (Dictionary<string, float>)LuaScriptMgr.GetNetObject(L, 5, typeof(Dictionary<string, float>));
		obj.CastSkillAction(target, dat, collisionEntity, hitInfo);
		return 0;
	}

	/// <summary>
	/// Self-only forwarder for ClearObsoleteStateFx.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ClearObsoleteStateFx(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		GameLogic.EntityFightable obj = (GameLogic.EntityFightable)LuaScriptMgr.GetNetObjectSelf(L, 1, "GameLogic.EntityFightable");
		obj.ClearObsoleteStateFx();
		return 0;
	}

	/// <summary>
	/// PushObject hands Lua the Dictionary&lt;int, int&gt; as a wrapped C# object rather than a
	/// converted Lua table, so scripts use C# dictionary members on it.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetRemainFxDic(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		GameLogic.EntityFightable obj = (GameLogic.EntityFightable)LuaScriptMgr.GetNetObjectSelf(L, 1, "GameLogic.EntityFightable");
		Dictionary<int, int> o = obj.GetRemainFxDic();
		LuaScriptMgr.PushObject(L, o);
		return 1;
	}

	/// <summary>
	/// Same as GetRemainFxDic, but for the Dictionary&lt;int, bool&gt; that GetNeedAddFxList
	/// returns.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetNeedAddFxList(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		GameLogic.EntityFightable obj = (GameLogic.EntityFightable)LuaScriptMgr.GetNetObjectSelf(L, 1, "GameLogic.EntityFightable");
		Dictionary<int, bool> o = obj.GetNeedAddFxList();
		LuaScriptMgr.PushObject(L, o);
		return 1;
	}

	/// <summary>
	/// Same as GetNeedAddFxList, for the Dictionary&lt;int, bool&gt; that GetNeedRemoveFxList
	/// returns.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetNeedRemoveFxList(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		GameLogic.EntityFightable obj = (GameLogic.EntityFightable)LuaScriptMgr.GetNetObjectSelf(L, 1, "GameLogic.EntityFightable");
		Dictionary<int, bool> o = obj.GetNeedRemoveFxList();
		LuaScriptMgr.PushObject(L, o);
		return 1;
	}

	/// <summary>
	/// Slot 2 may hold either a Lua function or an Action delegate already wrapped for Lua. Slot 3
	/// holds the delay in frames. Both forms are turned into one Action before reaching
	/// AddCallbackInFrames.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int AddCallbackInFrames(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 3);
		GameLogic.EntityFightable obj = (GameLogic.EntityFightable)LuaScriptMgr.GetNetObjectSelf(L, 1, "GameLogic.EntityFightable");
		Action act=null;
		LuaTypes funcType2 = LuaDLL.lua_type(L, 2);

		// Any value that is not a Lua function is treated as a wrapped Action and fetched by type.
		if (funcType2 != LuaTypes.LUA_TFUNCTION)
		{
			 act = (Action)LuaScriptMgr.GetNetObject(L, 2, typeof(Action));
		}
		else
		{
			// The Lua function is kept as a LuaFunction reference and captured by a closure. When
			// the callback fires, the function is invoked with no arguments, and any value it
			// returns is ignored.
			LuaFunction func = (LuaInterface.LuaFunction)LuaScriptMgr.GetLuaFunction(L, 2);
			act = () =>
			{
			    func.Call();
			};
		}

		// The delay is truncated to int, so 2.5 passes 2 frames to AddCallbackInFrames.
		int delayFrames = (int)LuaScriptMgr.GetNumber(L, 3);
		obj.AddCallbackInFrames(act, delayFrames);
		return 0;
	}
}
