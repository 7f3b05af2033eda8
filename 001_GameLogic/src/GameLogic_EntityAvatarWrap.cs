/*
 * Exposes GameLogic.EntityAvatar to Lua through LuaInterface. Register builds one list of method
 * callbacks and one list of field getter/setter pairs, then hands both to LuaScriptMgr.RegisterLib
 * under the Lua name "GameLogic.EntityAvatar", with GameLogic.EntityPlayer given as the base type.
 * Each callback is static and receives only the raw Lua state pointer. It reads its arguments off
 * the Lua stack, checks their count or types, acts on the avatar found at stack index 1, and
 * returns how many results it left on the stack. The only state kept here is the cached Type
 * handed out by GetClassType, so Lua code can reach these members only after Register has run for
 * that Lua state.
 */
using LuaInterface;

public class GameLogic_EntityAvatarWrap
{
	/// <summary>
	/// Holds nothing; every binding below is static and works only through the Lua state pointer it
	/// is given.
	/// </summary>
	public GameLogic_EntityAvatarWrap() {}

	/// <summary>
	/// Type object computed once and pushed by GetClassType, so repeated calls hand Lua the same
	/// Type instance.
	/// </summary>
	static System.Type classType = typeof(GameLogic.EntityAvatar);

	/// <summary>
	/// Each LuaMethod pairs a Lua-visible name with a static callback, and the two need not match.
	/// The Lua name "New" is served by _CreateGameLogic_EntityAvatar, so scripts keep calling New
	/// even if that callback is renamed, as long as this entry is updated with it.
	/// </summary>
	public static void Register(System.IntPtr L)
	{
		LuaMethod[] member = new LuaMethod[]{
			new LuaMethod("SynEntityAttrs", SynEntityAttrs),
			new LuaMethod("OnLeaveWorld", OnLeaveWorld),
			new LuaMethod("CreateModel", CreateModel),
			new LuaMethod("ShowAuxiliaryLine", ShowAuxiliaryLine),
			new LuaMethod("GotoPreparePosition", GotoPreparePosition),
			new LuaMethod("SpeedTest", SpeedTest),
			new LuaMethod("EnterOrExitBattleScene", EnterOrExitBattleScene),
			new LuaMethod("OnAttackButtonDown", OnAttackButtonDown),
			new LuaMethod("OnAttackButtonUp", OnAttackButtonUp),
			new LuaMethod("OnAttackButtonDrag", OnAttackButtonDrag),
			new LuaMethod("OnAttackButtonPress", OnAttackButtonPress),
			new LuaMethod("OnMinorStickDown", OnMinorStickDown),
			new LuaMethod("OnMinorStickUp", OnMinorStickUp),
			new LuaMethod("OnMinorStickDrag", OnMinorStickDrag),
			new LuaMethod("OnMinorStickPress", OnMinorStickPress),
			new LuaMethod("OnDead", OnDead),
			new LuaMethod("OnEnterWorld", OnEnterWorld),
			new LuaMethod("Move", Move),
			new LuaMethod("Idle", Idle),
			new LuaMethod("SyncPos", SyncPos),
			new LuaMethod("StopSkillActionReq", StopSkillActionReq),
			new LuaMethod("GetServerTimeStampReq", GetServerTimeStampReq),
			new LuaMethod("GetServerTimeEscapeReq", GetServerTimeEscapeReq),
			new LuaMethod("GetServerOpenTimeReq", GetServerOpenTimeReq),
			new LuaMethod("GetServerTimeZoneReq", GetServerTimeZoneReq),
			new LuaMethod("GetServerTickReq", GetServerTickReq),
			new LuaMethod("GetProp", GetProp),
			new LuaMethod("New", _CreateGameLogic_EntityAvatar),
			new LuaMethod("GetClassType", GetClassType),
		};

		// Each LuaField supplies both a getter and a setter, so every field listed here is
		// readable and assignable from Lua. The C# member an accessor touches is hard-coded in its
		// body, not looked up by this name, so a renamed member needs both the entry and its two
		// accessors changed together.
		LuaField[] field = new LuaField[]{
			new LuaField("battleUserInteraction", get_battleUserInteraction, set_battleUserInteraction),
			new LuaField("mwController", get_mwController, set_mwController),
			new LuaField("isAttacking", get_isAttacking, set_isAttacking),
			new LuaField("isAttackWithDrag", get_isAttackWithDrag, set_isAttackWithDrag),
			new LuaField("propHasInitSet", get_propHasInitSet, set_propHasInitSet),
			new LuaField("nextSceneID", get_nextSceneID, set_nextSceneID),
			new LuaField("syncInfo", get_syncInfo, set_syncInfo),
			new LuaField("weapon", get_weapon, set_weapon),
			new LuaField("score", get_score, set_score),
			new LuaField("diamond", get_diamond, set_diamond),
			new LuaField("gold", get_gold, set_gold),
			new LuaField("sceneID", get_sceneID, set_sceneID),
			new LuaField("MinorWeapon01", get_MinorWeapon01, set_MinorWeapon01),
			new LuaField("MinorWeapon02", get_MinorWeapon02, set_MinorWeapon02),
			new LuaField("SuperWeapon", get_SuperWeapon, set_SuperWeapon),
			new LuaField("defaultListID", get_defaultListID, set_defaultListID),
			new LuaField("curBullet", get_curBullet, set_curBullet),
			new LuaField("maxBullet", get_maxBullet, set_maxBullet),
			new LuaField("curEnergy", get_curEnergy, set_curEnergy),
			new LuaField("maxEnergy", get_maxEnergy, set_maxEnergy),
		};

		// The string is the name Lua scripts use, separate from the C# class name; the last
		// argument records GameLogic.EntityPlayer as the base type of this registration.
		LuaScriptMgr.RegisterLib(L, "GameLogic.EntityAvatar", typeof(GameLogic.EntityAvatar), member, field, typeof(GameLogic.EntityPlayer));
	}

	/// <summary>
	/// MonoPInvokeCallback marks the static method as one invoked from native Lua code through a
	/// function pointer, which Mono ahead-of-time targets require for such callbacks; every
	/// callback below carries it for the same reason.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateGameLogic_EntityAvatar(System.IntPtr L)
	{
		// lua_gettop gives the number of values passed. Only a call with none builds an object, so
		// New must be called with dot syntax: EntityAvatar:New() would pass the library table as
		// an argument, the count would be 1, and the error branch would be taken.
		int count = LuaDLL.lua_gettop(L);

		if (count == 0)
		{
			GameLogic.EntityAvatar obj = new GameLogic.EntityAvatar();
			// The new avatar goes to Lua as a wrapped object, and returning 1 tells Lua that one
			// result is on the stack.
			LuaScriptMgr.PushObject(L, obj);
			return 1;
		}
		else
		{
			// luaL_error raises a Lua error and does not return normally, so the return 0 below is
			// reached only in form.
			LuaDLL.luaL_error(L, "invalid arguments to method: GameLogic.EntityAvatar.New");
		}

		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(System.IntPtr L)
	{
		// Takes no arguments and checks none; anything passed is ignored and the cached Type is
		// pushed as the single result.
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_battleUserInteraction(System.IntPtr L)
	{
		// Field getter: the object being indexed is at index 1 and the field name at index 2,
		// which this code does not need because the member is fixed. A null lookup leads to the
		// error branch below.
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityAvatar obj = (GameLogic.EntityAvatar)o;

		if (obj == null)
		{
			// The message depends on what was indexed: a plain Lua table gets "unknown member
			// name", any other value gets "attempt to index ... on a nil value". In both cases
			// luaL_error stops the call before the dereference below.
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name battleUserInteraction");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index battleUserInteraction on a nil value");
			}
		}

		// Reached only with a non-null avatar. PushObject hands Lua the BUIFSM reference itself as
		// a wrapped object, and set_battleUserInteraction accepts the same type back.
		LuaScriptMgr.PushObject(L, obj.battleUserInteraction);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_mwController(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityAvatar obj = (GameLogic.EntityAvatar)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name mwController");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index mwController on a nil value");
			}
		}

		// Pushes the controller reference; set_mwController takes back only a
		// GameLogic.MinorWeaponController.
		LuaScriptMgr.PushObject(L, obj.mwController);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_isAttacking(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityAvatar obj = (GameLogic.EntityAvatar)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name isAttacking");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index isAttacking on a nil value");
			}
		}

		// Push is the overload chosen at compile time for the member's type, so the flag reaches
		// Lua as a boolean; set_isAttacking reads it back with GetBoolean from index 3.
		LuaScriptMgr.Push(L, obj.isAttacking);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_isAttackWithDrag(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityAvatar obj = (GameLogic.EntityAvatar)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name isAttackWithDrag");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index isAttackWithDrag on a nil value");
			}
		}

		// isAttackWithDrag and isAttacking are separate flags; neither accessor checks or changes
		// the other.
		LuaScriptMgr.Push(L, obj.isAttackWithDrag);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_propHasInitSet(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityAvatar obj = (GameLogic.EntityAvatar)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name propHasInitSet");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index propHasInitSet on a nil value");
			}
		}

		// Uses PushObject rather than Push, so Lua gets the HashSet<int> object itself rather than
		// a table copy. Set operations from Lua therefore act on the avatar's own set, while
		// set_propHasInitSet swaps in a whole new set.
		LuaScriptMgr.PushObject(L, obj.propHasInitSet);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_nextSceneID(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityAvatar obj = (GameLogic.EntityAvatar)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name nextSceneID");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index nextSceneID on a nil value");
			}
		}

		// nextSceneID and sceneID are both plain numbers here; nothing in these accessors copies
		// one into the other.
		LuaScriptMgr.Push(L, obj.nextSceneID);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_syncInfo(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityAvatar obj = (GameLogic.EntityAvatar)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name syncInfo");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index syncInfo on a nil value");
			}
		}

		// PushArray hands the uint array to Lua. Its setter rebuilds an array from the Lua value
		// with GetArrayNumber<uint>, so assigning syncInfo from Lua replaces the whole array
		// rather than editing elements.
		LuaScriptMgr.PushArray(L, obj.syncInfo);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_weapon(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityAvatar obj = (GameLogic.EntityAvatar)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name weapon");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index weapon on a nil value");
			}
		}

		// weapon, MinorWeapon01, MinorWeapon02 and SuperWeapon share one round trip: pushed as a
		// number here and truncated back to uint by their setters.
		LuaScriptMgr.Push(L, obj.weapon);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_score(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityAvatar obj = (GameLogic.EntityAvatar)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name score");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index score on a nil value");
			}
		}

		// score is stored through a ulong cast of a Lua number, so it round-trips exactly only for
		// whole numbers up to 2^53, the range a double holds exactly.
		LuaScriptMgr.Push(L, obj.score);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_diamond(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityAvatar obj = (GameLogic.EntityAvatar)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name diamond");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index diamond on a nil value");
			}
		}

		// diamond follows the same ulong round trip as score; for example, 1500 read here and
		// assigned back stays 1500.
		LuaScriptMgr.Push(L, obj.diamond);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_gold(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityAvatar obj = (GameLogic.EntityAvatar)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name gold");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index gold on a nil value");
			}
		}

		// Like every accessor here, this repeats the full null check instead of sharing a helper.
		// A new field needs its own copy of the block, with its own name in both error messages.
		LuaScriptMgr.Push(L, obj.gold);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_sceneID(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityAvatar obj = (GameLogic.EntityAvatar)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name sceneID");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index sceneID on a nil value");
			}
		}

		// sceneID is stored by its setter through a uint cast, the same as nextSceneID.
		LuaScriptMgr.Push(L, obj.sceneID);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_MinorWeapon01(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityAvatar obj = (GameLogic.EntityAvatar)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name MinorWeapon01");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index MinorWeapon01 on a nil value");
			}
		}

		// First of the three secondary weapon slots; each slot has its own getter and setter, and
		// none checks the others.
		LuaScriptMgr.Push(L, obj.MinorWeapon01);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_MinorWeapon02(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityAvatar obj = (GameLogic.EntityAvatar)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name MinorWeapon02");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index MinorWeapon02 on a nil value");
			}
		}

		// Second slot, handled exactly like MinorWeapon01.
		LuaScriptMgr.Push(L, obj.MinorWeapon02);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_SuperWeapon(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityAvatar obj = (GameLogic.EntityAvatar)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name SuperWeapon");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index SuperWeapon on a nil value");
			}
		}

		// SuperWeapon is a separate number from the two secondary slots and from weapon.
		LuaScriptMgr.Push(L, obj.SuperWeapon);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_defaultListID(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityAvatar obj = (GameLogic.EntityAvatar)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name defaultListID");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index defaultListID on a nil value");
			}
		}

		// The setter narrows the value to byte, so only whole numbers 0 through 255 are
		// meaningful; for example, assigning 7.6 stores 7.
		LuaScriptMgr.Push(L, obj.defaultListID);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_curBullet(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityAvatar obj = (GameLogic.EntityAvatar)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name curBullet");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index curBullet on a nil value");
			}
		}

		// curBullet and maxBullet are independent ulong values; neither accessor keeps curBullet
		// at or below maxBullet.
		LuaScriptMgr.Push(L, obj.curBullet);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_maxBullet(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityAvatar obj = (GameLogic.EntityAvatar)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name maxBullet");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index maxBullet on a nil value");
			}
		}

		// Reads maxBullet as stored; no accessor here derives it from or limits it by curBullet.
		LuaScriptMgr.Push(L, obj.maxBullet);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_curEnergy(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityAvatar obj = (GameLogic.EntityAvatar)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name curEnergy");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index curEnergy on a nil value");
			}
		}

		// curEnergy and maxEnergy have the same independence as the bullet pair; the setters store
		// whatever number Lua assigns.
		LuaScriptMgr.Push(L, obj.curEnergy);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_maxEnergy(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityAvatar obj = (GameLogic.EntityAvatar)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name maxEnergy");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index maxEnergy on a nil value");
			}
		}

		// Last getter; like the others, it returns 1 because it pushes one value.
		LuaScriptMgr.Push(L, obj.maxEnergy);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_battleUserInteraction(System.IntPtr L)
	{
		// Field setter: an assignment from Lua arrives as object, field name and new value at
		// indices 1, 2 and 3, which is why every setter reads its value from index 3. The null
		// check and its two messages mirror the getters.
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityAvatar obj = (GameLogic.EntityAvatar)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name battleUserInteraction");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index battleUserInteraction on a nil value");
			}
		}

		// GetNetObject fetches index 3 as a GameLogic.BUIFSM and the whole reference is replaced.
		// Setters return 0 because an assignment produces no results.
		obj.battleUserInteraction = (GameLogic.BUIFSM)LuaScriptMgr.GetNetObject(L, 3, typeof(GameLogic.BUIFSM));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_mwController(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityAvatar obj = (GameLogic.EntityAvatar)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name mwController");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index mwController on a nil value");
			}
		}

		// Replaces the controller reference outright; the previous controller is not touched here.
		obj.mwController = (GameLogic.MinorWeaponController)LuaScriptMgr.GetNetObject(L, 3, typeof(GameLogic.MinorWeaponController));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_isAttacking(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityAvatar obj = (GameLogic.EntityAvatar)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name isAttacking");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index isAttacking on a nil value");
			}
		}

		// GetBoolean reads index 3 as a Lua boolean for the flag.
		obj.isAttacking = LuaScriptMgr.GetBoolean(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_isAttackWithDrag(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityAvatar obj = (GameLogic.EntityAvatar)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name isAttackWithDrag");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index isAttackWithDrag on a nil value");
			}
		}

		// Same boolean read as set_isAttacking, stored in its own flag.
		obj.isAttackWithDrag = LuaScriptMgr.GetBoolean(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_propHasInitSet(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityAvatar obj = (GameLogic.EntityAvatar)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name propHasInitSet");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index propHasInitSet on a nil value");
			}
		}

		// The new value must be a HashSet<int> object from the C# side, since GetNetObject is
		// asked for that type; a Lua table is not converted into a set here.
		obj.propHasInitSet = (System.Collections.Generic.HashSet<int>)LuaScriptMgr.GetNetObject(L, 3, typeof(System.Collections.Generic.HashSet<int>));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_nextSceneID(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityAvatar obj = (GameLogic.EntityAvatar)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name nextSceneID");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index nextSceneID on a nil value");
			}
		}

		// The cast drops any fractional part; for example, 12.8 is stored as 12.
		obj.nextSceneID = (uint)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_syncInfo(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityAvatar obj = (GameLogic.EntityAvatar)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name syncInfo");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index syncInfo on a nil value");
			}
		}

		// GetArrayNumber<uint> builds a fresh uint array from the Lua value at index 3; Lua code
		// that still holds the old array no longer affects the avatar.
		obj.syncInfo = LuaScriptMgr.GetArrayNumber<uint>(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_weapon(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityAvatar obj = (GameLogic.EntityAvatar)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name weapon");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index weapon on a nil value");
			}
		}

		// Truncated to uint like the other weapon fields; for example, 3.9 becomes 3.
		obj.weapon = (uint)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_score(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityAvatar obj = (GameLogic.EntityAvatar)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name score");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index score on a nil value");
			}
		}

		// Cast to ulong; whole numbers up to 2^53 come through exactly.
		obj.score = (ulong)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_diamond(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityAvatar obj = (GameLogic.EntityAvatar)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name diamond");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index diamond on a nil value");
			}
		}

		// Same ulong conversion as score.
		obj.diamond = (ulong)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_gold(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityAvatar obj = (GameLogic.EntityAvatar)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name gold");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index gold on a nil value");
			}
		}

		// Same ulong conversion as score and diamond.
		obj.gold = (ulong)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_sceneID(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityAvatar obj = (GameLogic.EntityAvatar)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name sceneID");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index sceneID on a nil value");
			}
		}

		// Truncated to uint; for example, 5.5 becomes 5.
		obj.sceneID = (uint)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_MinorWeapon01(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityAvatar obj = (GameLogic.EntityAvatar)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name MinorWeapon01");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index MinorWeapon01 on a nil value");
			}
		}

		// Stored through the same uint cast as weapon.
		obj.MinorWeapon01 = (uint)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_MinorWeapon02(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityAvatar obj = (GameLogic.EntityAvatar)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name MinorWeapon02");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index MinorWeapon02 on a nil value");
			}
		}

		// Stored through the same uint cast as MinorWeapon01.
		obj.MinorWeapon02 = (uint)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_SuperWeapon(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityAvatar obj = (GameLogic.EntityAvatar)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name SuperWeapon");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index SuperWeapon on a nil value");
			}
		}

		// Stored through the same uint cast as the two secondary slots.
		obj.SuperWeapon = (uint)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_defaultListID(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityAvatar obj = (GameLogic.EntityAvatar)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name defaultListID");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index defaultListID on a nil value");
			}
		}

		// Narrowed to byte; values meant for this field must stay within 0 through 255.
		obj.defaultListID = (byte)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_curBullet(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityAvatar obj = (GameLogic.EntityAvatar)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name curBullet");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index curBullet on a nil value");
			}
		}

		// Cast to ulong with no comparison against maxBullet.
		obj.curBullet = (ulong)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_maxBullet(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityAvatar obj = (GameLogic.EntityAvatar)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name maxBullet");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index maxBullet on a nil value");
			}
		}

		// Cast to ulong; lowering it here leaves curBullet unchanged.
		obj.maxBullet = (ulong)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_curEnergy(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityAvatar obj = (GameLogic.EntityAvatar)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name curEnergy");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index curEnergy on a nil value");
			}
		}

		// Cast to ulong with no comparison against maxEnergy.
		obj.curEnergy = (ulong)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_maxEnergy(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.EntityAvatar obj = (GameLogic.EntityAvatar)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name maxEnergy");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index maxEnergy on a nil value");
			}
		}

		// Cast to ulong; lowering it here leaves curEnergy unchanged.
		obj.maxEnergy = (ulong)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SynEntityAttrs(System.IntPtr L)
	{
		// Two C# overloads share this one Lua name, so the callback picks one by the runtime types
		// of the arguments.
		int count = LuaDLL.lua_gettop(L);

		// CheckTypes starts at index 1, so it checks the avatar and the argument together. The
		// AOIUpdateInfo form is tried first and the AttachedInfo form second; any other count or
		// type combination ends in the error below.
		if (count == 2 && LuaScriptMgr.CheckTypes(L, 1, typeof(GameLogic.EntityAvatar), typeof(Mango.Net.RPC.AOIUpdateInfo)))
		{
			GameLogic.EntityAvatar obj = (GameLogic.EntityAvatar)LuaScriptMgr.GetNetObjectSelf(L, 1, "GameLogic.EntityAvatar");
			// Index 2 has already passed the type check, so the cast is expected to succeed, and
			// its static type selects the AOIUpdateInfo overload at compile time.
			Mango.Net.RPC.AOIUpdateInfo arg0 = (Mango.Net.RPC.AOIUpdateInfo)LuaScriptMgr.GetLuaObject(L, 2);
			obj.SynEntityAttrs(arg0);
			return 0;
		}
		else if (count == 2 && LuaScriptMgr.CheckTypes(L, 1, typeof(GameLogic.EntityAvatar), typeof(Mango.Net.RPC.AttachedInfo)))
		{
			GameLogic.EntityAvatar obj = (GameLogic.EntityAvatar)LuaScriptMgr.GetNetObjectSelf(L, 1, "GameLogic.EntityAvatar");
			// Here the cast's static type selects the AttachedInfo overload instead.
			Mango.Net.RPC.AttachedInfo arg0 = (Mango.Net.RPC.AttachedInfo)LuaScriptMgr.GetLuaObject(L, 2);
			obj.SynEntityAttrs(arg0);
			return 0;
		}
		else
		{
			LuaDLL.luaL_error(L, "invalid arguments to method: GameLogic.EntityAvatar.SynEntityAttrs");
		}

		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OnLeaveWorld(System.IntPtr L)
	{
		// CheckArgsCount counts the avatar itself, so 1 means a colon call such as
		// obj:OnLeaveWorld() with no further arguments. GetNetObjectSelf then reads that avatar
		// from index 1.
		LuaScriptMgr.CheckArgsCount(L, 1);
		GameLogic.EntityAvatar obj = (GameLogic.EntityAvatar)LuaScriptMgr.GetNetObjectSelf(L, 1, "GameLogic.EntityAvatar");
		obj.OnLeaveWorld();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int CreateModel(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		GameLogic.EntityAvatar obj = (GameLogic.EntityAvatar)LuaScriptMgr.GetNetObjectSelf(L, 1, "GameLogic.EntityAvatar");
		// Takes no arguments beyond the avatar and pushes nothing back.
		obj.CreateModel();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ShowAuxiliaryLine(System.IntPtr L)
	{
		// Expects the avatar, a boolean at index 2 and a string at index 3, passed to
		// ShowAuxiliaryLine in that order.
		LuaScriptMgr.CheckArgsCount(L, 3);
		GameLogic.EntityAvatar obj = (GameLogic.EntityAvatar)LuaScriptMgr.GetNetObjectSelf(L, 1, "GameLogic.EntityAvatar");
		bool arg0 = LuaScriptMgr.GetBoolean(L, 2);
		string arg1 = LuaScriptMgr.GetLuaString(L, 3);
		obj.ShowAuxiliaryLine(arg0, arg1);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GotoPreparePosition(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		GameLogic.EntityAvatar obj = (GameLogic.EntityAvatar)LuaScriptMgr.GetNetObjectSelf(L, 1, "GameLogic.EntityAvatar");
		obj.GotoPreparePosition();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SpeedTest(System.IntPtr L)
	{
		// Expects the avatar plus one boolean.
		LuaScriptMgr.CheckArgsCount(L, 2);
		GameLogic.EntityAvatar obj = (GameLogic.EntityAvatar)LuaScriptMgr.GetNetObjectSelf(L, 1, "GameLogic.EntityAvatar");
		bool arg0 = LuaScriptMgr.GetBoolean(L, 2);
		obj.SpeedTest(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int EnterOrExitBattleScene(System.IntPtr L)
	{
		// Expects the avatar plus one boolean, which is forwarded unchanged to
		// EnterOrExitBattleScene.
		LuaScriptMgr.CheckArgsCount(L, 2);
		GameLogic.EntityAvatar obj = (GameLogic.EntityAvatar)LuaScriptMgr.GetNetObjectSelf(L, 1, "GameLogic.EntityAvatar");
		bool arg0 = LuaScriptMgr.GetBoolean(L, 2);
		obj.EnterOrExitBattleScene(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OnAttackButtonDown(System.IntPtr L)
	{
		// The four attack-button callbacks take only the avatar; no touch position or button data
		// crosses from Lua here.
		LuaScriptMgr.CheckArgsCount(L, 1);
		GameLogic.EntityAvatar obj = (GameLogic.EntityAvatar)LuaScriptMgr.GetNetObjectSelf(L, 1, "GameLogic.EntityAvatar");
		obj.OnAttackButtonDown();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OnAttackButtonUp(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		GameLogic.EntityAvatar obj = (GameLogic.EntityAvatar)LuaScriptMgr.GetNetObjectSelf(L, 1, "GameLogic.EntityAvatar");
		// Same shape as OnAttackButtonDown, forwarding to the release handler.
		obj.OnAttackButtonUp();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OnAttackButtonDrag(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		GameLogic.EntityAvatar obj = (GameLogic.EntityAvatar)LuaScriptMgr.GetNetObjectSelf(L, 1, "GameLogic.EntityAvatar");
		// Same shape, forwarding to the drag handler.
		obj.OnAttackButtonDrag();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OnAttackButtonPress(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		GameLogic.EntityAvatar obj = (GameLogic.EntityAvatar)LuaScriptMgr.GetNetObjectSelf(L, 1, "GameLogic.EntityAvatar");
		// Same shape, forwarding to the press handler.
		obj.OnAttackButtonPress();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OnMinorStickDown(System.IntPtr L)
	{
		// Expects the avatar and a button id. Unlike the other minor-stick callbacks, Down takes
		// no boolean.
		LuaScriptMgr.CheckArgsCount(L, 2);
		GameLogic.EntityAvatar obj = (GameLogic.EntityAvatar)LuaScriptMgr.GetNetObjectSelf(L, 1, "GameLogic.EntityAvatar");
		// The value at index 2 is fetched as a BtnID object, unboxed as int and cast back to the
		// enum before the call.
		GameLogic.MotorAvatar.BtnID arg0 = (GameLogic.MotorAvatar.BtnID)(int)LuaScriptMgr.GetNetObject(L, 2, typeof(GameLogic.MotorAvatar.BtnID));
		obj.OnMinorStickDown(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OnMinorStickUp(System.IntPtr L)
	{
		// Expects the avatar, a BtnID at index 2 and a boolean at index 3, in that order.
		LuaScriptMgr.CheckArgsCount(L, 3);
		GameLogic.EntityAvatar obj = (GameLogic.EntityAvatar)LuaScriptMgr.GetNetObjectSelf(L, 1, "GameLogic.EntityAvatar");
		GameLogic.MotorAvatar.BtnID arg0 = (GameLogic.MotorAvatar.BtnID)(int)LuaScriptMgr.GetNetObject(L, 2, typeof(GameLogic.MotorAvatar.BtnID));
		bool arg1 = LuaScriptMgr.GetBoolean(L, 3);
		obj.OnMinorStickUp(arg0, arg1);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OnMinorStickDrag(System.IntPtr L)
	{
		// Same three-argument layout as OnMinorStickUp.
		LuaScriptMgr.CheckArgsCount(L, 3);
		GameLogic.EntityAvatar obj = (GameLogic.EntityAvatar)LuaScriptMgr.GetNetObjectSelf(L, 1, "GameLogic.EntityAvatar");
		GameLogic.MotorAvatar.BtnID arg0 = (GameLogic.MotorAvatar.BtnID)(int)LuaScriptMgr.GetNetObject(L, 2, typeof(GameLogic.MotorAvatar.BtnID));
		bool arg1 = LuaScriptMgr.GetBoolean(L, 3);
		obj.OnMinorStickDrag(arg0, arg1);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OnMinorStickPress(System.IntPtr L)
	{
		// Same three-argument layout as OnMinorStickUp, forwarding to the press handler.
		LuaScriptMgr.CheckArgsCount(L, 3);
		GameLogic.EntityAvatar obj = (GameLogic.EntityAvatar)LuaScriptMgr.GetNetObjectSelf(L, 1, "GameLogic.EntityAvatar");
		GameLogic.MotorAvatar.BtnID arg0 = (GameLogic.MotorAvatar.BtnID)(int)LuaScriptMgr.GetNetObject(L, 2, typeof(GameLogic.MotorAvatar.BtnID));
		bool arg1 = LuaScriptMgr.GetBoolean(L, 3);
		obj.OnMinorStickPress(arg0, arg1);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OnDead(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		GameLogic.EntityAvatar obj = (GameLogic.EntityAvatar)LuaScriptMgr.GetNetObjectSelf(L, 1, "GameLogic.EntityAvatar");
		// The Lua number is cast to int, dropping any fraction; for example, 2.7 passes 2.
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 2);
		obj.OnDead(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OnEnterWorld(System.IntPtr L)
	{
		// Takes only the avatar; the counterpart OnLeaveWorld binding has the same shape.
		LuaScriptMgr.CheckArgsCount(L, 1);
		GameLogic.EntityAvatar obj = (GameLogic.EntityAvatar)LuaScriptMgr.GetNetObjectSelf(L, 1, "GameLogic.EntityAvatar");
		obj.OnEnterWorld();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Move(System.IntPtr L)
	{
		// Move, Idle and SyncPos take no arguments beyond the avatar and return nothing to Lua.
		LuaScriptMgr.CheckArgsCount(L, 1);
		GameLogic.EntityAvatar obj = (GameLogic.EntityAvatar)LuaScriptMgr.GetNetObjectSelf(L, 1, "GameLogic.EntityAvatar");
		obj.Move();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Idle(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		GameLogic.EntityAvatar obj = (GameLogic.EntityAvatar)LuaScriptMgr.GetNetObjectSelf(L, 1, "GameLogic.EntityAvatar");
		obj.Idle();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SyncPos(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		GameLogic.EntityAvatar obj = (GameLogic.EntityAvatar)LuaScriptMgr.GetNetObjectSelf(L, 1, "GameLogic.EntityAvatar");
		obj.SyncPos();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int StopSkillActionReq(System.IntPtr L)
	{
		// This and the GetServer...Req callbacks below push no result, so the Lua call itself
		// returns nothing, whatever the C# method does.
		LuaScriptMgr.CheckArgsCount(L, 1);
		GameLogic.EntityAvatar obj = (GameLogic.EntityAvatar)LuaScriptMgr.GetNetObjectSelf(L, 1, "GameLogic.EntityAvatar");
		obj.StopSkillActionReq();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetServerTimeStampReq(System.IntPtr L)
	{
		// Avatar-only call with no result pushed.
		LuaScriptMgr.CheckArgsCount(L, 1);
		GameLogic.EntityAvatar obj = (GameLogic.EntityAvatar)LuaScriptMgr.GetNetObjectSelf(L, 1, "GameLogic.EntityAvatar");
		obj.GetServerTimeStampReq();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetServerTimeEscapeReq(System.IntPtr L)
	{
		// Avatar-only call with no result pushed.
		LuaScriptMgr.CheckArgsCount(L, 1);
		GameLogic.EntityAvatar obj = (GameLogic.EntityAvatar)LuaScriptMgr.GetNetObjectSelf(L, 1, "GameLogic.EntityAvatar");
		obj.GetServerTimeEscapeReq();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetServerOpenTimeReq(System.IntPtr L)
	{
		// Avatar-only call with no result pushed.
		LuaScriptMgr.CheckArgsCount(L, 1);
		GameLogic.EntityAvatar obj = (GameLogic.EntityAvatar)LuaScriptMgr.GetNetObjectSelf(L, 1, "GameLogic.EntityAvatar");
		obj.GetServerOpenTimeReq();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetServerTimeZoneReq(System.IntPtr L)
	{
		// Avatar-only call with no result pushed.
		LuaScriptMgr.CheckArgsCount(L, 1);
		GameLogic.EntityAvatar obj = (GameLogic.EntityAvatar)LuaScriptMgr.GetNetObjectSelf(L, 1, "GameLogic.EntityAvatar");
		obj.GetServerTimeZoneReq();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetServerTickReq(System.IntPtr L)
	{
		// Avatar-only call with no result pushed.
		LuaScriptMgr.CheckArgsCount(L, 1);
		GameLogic.EntityAvatar obj = (GameLogic.EntityAvatar)LuaScriptMgr.GetNetObjectSelf(L, 1, "GameLogic.EntityAvatar");
		obj.GetServerTickReq();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetProp(System.IntPtr L)
	{
		// Expects the avatar and a property name string; this is one of only two callbacks in this
		// class that return a value to Lua, the other being New.
		LuaScriptMgr.CheckArgsCount(L, 2);
		GameLogic.EntityAvatar obj = (GameLogic.EntityAvatar)LuaScriptMgr.GetNetObjectSelf(L, 1, "GameLogic.EntityAvatar");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		float o = obj.GetProp(arg0);
		// The float result is pushed as a Lua number, and returning 1 makes it the call's single
		// result.
		LuaScriptMgr.Push(L, o);
		return 1;
	}
}
