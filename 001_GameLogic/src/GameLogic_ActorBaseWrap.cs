/*
 * Exposes GameLogic.ActorBase to Lua through LuaInterface. Register builds tables of method and
 * field callbacks and hands them to LuaScriptMgr.RegisterLib under the name GameLogic.ActorBase,
 * with UnityEngine.MonoBehaviour given as the base type. Each callback is a static LuaCSFunction.
 * It reads its arguments from the Lua stack of L, converts them, calls the matching ActorBase
 * member and pushes any result, then returns how many values it left for Lua. Field getters and
 * setters share one pattern: fetch the object at slot 1, raise a Lua error if none was found, then
 * read or write one field. Method wrappers fetch self with GetUnityObjectSelf instead.
 */
using System;
using LuaInterface;

public class GameLogic_ActorBaseWrap
{
	/// <summary>
	/// Type object that GetClassType returns to Lua; set once by the static initializer.
	/// </summary>
	private static Type classType = typeof(GameLogic.ActorBase);

	/// <summary>
	/// Each array's declared size must match its initializer count, 20 methods and 8 fields, or the
	/// code will not compile, so adding an entry means raising the size too.
	/// </summary>
	public static void Register(IntPtr L)
	{
		// The left-hand strings are the names Lua sees. "New" is wired to the constructor stub and
		// "__eq" to Lua_Eq, so Lua's == on two actors goes through Unity object equality.
		LuaMethod[] array = new LuaMethod[20]
		{
			new LuaMethod("GetEntity", GetEntity),
			new LuaMethod("RefreshTransformNodes", RefreshTransformNodes),
			new LuaMethod("Release", Release),
			new LuaMethod("LoadAndSetAnimatorController", LoadAndSetAnimatorController),
			new LuaMethod("SetAnimatorController", SetAnimatorController),
			new LuaMethod("LoadAndSetCloakAnimatorController", LoadAndSetCloakAnimatorController),
			new LuaMethod("SetCloakAnimatorController", SetCloakAnimatorController),
			new LuaMethod("ChangeWeaponAction", ChangeWeaponAction),
			new LuaMethod("OnStateEnter", OnStateEnter),
			new LuaMethod("OnStateUpdate", OnStateUpdate),
			new LuaMethod("OnStateExit", OnStateExit),
			new LuaMethod("ActChange", ActChange),
			new LuaMethod("AddCallbackInFrames", AddCallbackInFrames),
			new LuaMethod("Equip", Equip),
			new LuaMethod("EquipInUI", EquipInUI),
			new LuaMethod("OnTriggerEnter", OnTriggerEnter),
			new LuaMethod("OnTriggerExit", OnTriggerExit),
			new LuaMethod("New", _CreateGameLogic_ActorBase),
			new LuaMethod("GetClassType", GetClassType),
			new LuaMethod("__eq", Lua_Eq)
		};
		// Each entry pairs a getter, run on a read such as actor.lastAction, with a setter, run on
		// an assignment to the same name.
		LuaField[] array2 = new LuaField[8]
		{
			new LuaField("cachedTransform", get_cachedTransform, set_cachedTransform),
			new LuaField("billboardSlot", get_billboardSlot, set_billboardSlot),
			new LuaField("lastAction", get_lastAction, set_lastAction),
			new LuaField("lastActionSpeed", get_lastActionSpeed, set_lastActionSpeed),
			new LuaField("lastSetActionTime", get_lastSetActionTime, set_lastSetActionTime),
			new LuaField("ActChangeHandle", get_ActChangeHandle, set_ActChangeHandle),
			new LuaField("isOpenActChange", get_isOpenActChange, set_isOpenActChange),
			new LuaField("equipShowInUI", get_equipShowInUI, set_equipShowInUI)
		};
		LuaScriptMgr.RegisterLib(L, "GameLogic.ActorBase", typeof(GameLogic.ActorBase), array, array2, typeof(UnityEngine.MonoBehaviour));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int _CreateGameLogic_ActorBase(IntPtr L)
	{
		// Lua code cannot construct ActorBase, so calling New always raises this error. luaL_error
		// does not return, and the return 0 only satisfies the C# signature.
		LuaDLL.luaL_error(L, "GameLogic.ActorBase class does not have a constructor function");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetClassType(IntPtr L)
	{
		// One result: the cached System.Type.
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_cachedTransform(IntPtr L)
	{
		object luaObject = LuaScriptMgr.GetLuaObject(L, 1);
		// The cast throws InvalidCastException if slot 1 holds an object of another type; a null
		// passes through to the check below.
		GameLogic.ActorBase actorBase = (GameLogic.ActorBase)luaObject;
		// A null means slot 1 held no ActorBase. If slot 1 is a plain table, the member name
		// simply is not known there. Otherwise the caller indexed nil: for example, reading
		// actor.cachedTransform with actor = nil gives the second message.
		if (actorBase == null)
		{
			if (LuaDLL.lua_type(L, 1) == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name cachedTransform");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index cachedTransform on a nil value");
			}
		}
		// Returns 1 because the field value is the single result of the read.
		LuaScriptMgr.Push(L, actorBase.cachedTransform);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_billboardSlot(IntPtr L)
	{
		object luaObject = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.ActorBase actorBase = (GameLogic.ActorBase)luaObject;
		if (actorBase == null)
		{
			if (LuaDLL.lua_type(L, 1) == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name billboardSlot");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index billboardSlot on a nil value");
			}
		}
		LuaScriptMgr.Push(L, actorBase.billboardSlot);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_lastAction(IntPtr L)
	{
		object luaObject = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.ActorBase actorBase = (GameLogic.ActorBase)luaObject;
		if (actorBase == null)
		{
			if (LuaDLL.lua_type(L, 1) == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name lastAction");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index lastAction on a nil value");
			}
		}
		// The int is pushed as a Lua number.
		LuaScriptMgr.Push(L, actorBase.lastAction);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_lastActionSpeed(IntPtr L)
	{
		object luaObject = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.ActorBase actorBase = (GameLogic.ActorBase)luaObject;
		if (actorBase == null)
		{
			if (LuaDLL.lua_type(L, 1) == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name lastActionSpeed");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index lastActionSpeed on a nil value");
			}
		}
		// The float widens to a Lua number, so no precision is lost on the way out.
		LuaScriptMgr.Push(L, actorBase.lastActionSpeed);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_lastSetActionTime(IntPtr L)
	{
		object luaObject = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.ActorBase actorBase = (GameLogic.ActorBase)luaObject;
		if (actorBase == null)
		{
			if (LuaDLL.lua_type(L, 1) == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name lastSetActionTime");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index lastSetActionTime on a nil value");
			}
		}
		LuaScriptMgr.Push(L, actorBase.lastSetActionTime);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_ActChangeHandle(IntPtr L)
	{
		object luaObject = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.ActorBase actorBase = (GameLogic.ActorBase)luaObject;
		if (actorBase == null)
		{
			if (LuaDLL.lua_type(L, 1) == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name ActChangeHandle");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index ActChangeHandle on a nil value");
			}
		}
		// Returns the delegate now stored, which may be a wrapper built from a Lua function by
		// set_ActChangeHandle.
		LuaScriptMgr.Push(L, (Delegate)actorBase.ActChangeHandle);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_isOpenActChange(IntPtr L)
	{
		object luaObject = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.ActorBase actorBase = (GameLogic.ActorBase)luaObject;
		if (actorBase == null)
		{
			if (LuaDLL.lua_type(L, 1) == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name isOpenActChange");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index isOpenActChange on a nil value");
			}
		}
		// Pushed as a Lua boolean.
		LuaScriptMgr.Push(L, actorBase.isOpenActChange);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_equipShowInUI(IntPtr L)
	{
		object luaObject = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.ActorBase actorBase = (GameLogic.ActorBase)luaObject;
		if (actorBase == null)
		{
			if (LuaDLL.lua_type(L, 1) == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name equipShowInUI");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index equipShowInUI on a nil value");
			}
		}
		// Same pattern as isOpenActChange: a bool pushed as one result.
		LuaScriptMgr.Push(L, actorBase.equipShowInUI);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_cachedTransform(IntPtr L)
	{
		object luaObject = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.ActorBase actorBase = (GameLogic.ActorBase)luaObject;
		if (actorBase == null)
		{
			if (LuaDLL.lua_type(L, 1) == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name cachedTransform");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index cachedTransform on a nil value");
			}
		}
		// Setters read the new value from slot 3, the assigned value in a statement such as
		// actor.cachedTransform = t. Slot 2 is not read. They return 0 because an assignment
		// yields nothing to Lua.
		actorBase.cachedTransform = (UnityEngine.Transform)LuaScriptMgr.GetUnityObject(L, 3, typeof(UnityEngine.Transform));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_billboardSlot(IntPtr L)
	{
		object luaObject = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.ActorBase actorBase = (GameLogic.ActorBase)luaObject;
		if (actorBase == null)
		{
			if (LuaDLL.lua_type(L, 1) == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name billboardSlot");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index billboardSlot on a nil value");
			}
		}
		// Slot 3 is fetched as a UnityEngine.Transform, as in set_cachedTransform.
		actorBase.billboardSlot = (UnityEngine.Transform)LuaScriptMgr.GetUnityObject(L, 3, typeof(UnityEngine.Transform));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_lastAction(IntPtr L)
	{
		object luaObject = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.ActorBase actorBase = (GameLogic.ActorBase)luaObject;
		if (actorBase == null)
		{
			if (LuaDLL.lua_type(L, 1) == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name lastAction");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index lastAction on a nil value");
			}
		}
		// Lua numbers are doubles and this cast truncates toward zero, so 3.9 stores 3 and -1.5
		// stores -1.
		actorBase.lastAction = (int)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_lastActionSpeed(IntPtr L)
	{
		object luaObject = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.ActorBase actorBase = (GameLogic.ActorBase)luaObject;
		if (actorBase == null)
		{
			if (LuaDLL.lua_type(L, 1) == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name lastActionSpeed");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index lastActionSpeed on a nil value");
			}
		}
		// The double is narrowed to float and keeps only about seven significant digits.
		actorBase.lastActionSpeed = (float)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_lastSetActionTime(IntPtr L)
	{
		object luaObject = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.ActorBase actorBase = (GameLogic.ActorBase)luaObject;
		if (actorBase == null)
		{
			if (LuaDLL.lua_type(L, 1) == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name lastSetActionTime");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index lastSetActionTime on a nil value");
			}
		}
		// Narrowed to float as in set_lastActionSpeed.
		actorBase.lastSetActionTime = (float)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_ActChangeHandle(IntPtr L)
	{
		object luaObject = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.ActorBase actorBase = (GameLogic.ActorBase)luaObject;
		if (actorBase == null)
		{
			if (LuaDLL.lua_type(L, 1) == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name ActChangeHandle");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index ActChangeHandle on a nil value");
			}
		}
		// Two kinds of value are accepted. A Lua function is wrapped in a C# delegate; anything
		// else is fetched as a .NET Action<string, string> object.
		if (LuaDLL.lua_type(L, 3) == LuaTypes.LUA_TFUNCTION)
		{
			LuaFunction func = LuaScriptMgr.ToLuaFunction(L, 3);
			// The wrapper keeps the LuaFunction and the state L captured from this setter call.
			// Each time it is invoked, it pushes param0 and param1 and runs the Lua function with
			// those 2 arguments.
			actorBase.ActChangeHandle = delegate(string param0, string param1)
			{
				// The index returned by BeginPCall is passed to both PCall and EndPCall. The two
				// pushes must come after BeginPCall and before PCall so they become the call's
				// arguments.
				int num3 = func.BeginPCall();
				LuaScriptMgr.Push(L, param0);
				LuaScriptMgr.Push(L, param1);
				func.PCall(num3, 2);
				func.EndPCall(num3);
			};
		}
		else
		{
			actorBase.ActChangeHandle = (Action<string, string>)LuaScriptMgr.GetNetObject(L, 3, typeof(Action<string, string>));
		}
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_isOpenActChange(IntPtr L)
	{
		object luaObject = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.ActorBase actorBase = (GameLogic.ActorBase)luaObject;
		if (actorBase == null)
		{
			if (LuaDLL.lua_type(L, 1) == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name isOpenActChange");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index isOpenActChange on a nil value");
			}
		}
		// Slot 3 is converted to a C# bool by GetBoolean.
		actorBase.isOpenActChange = LuaScriptMgr.GetBoolean(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_equipShowInUI(IntPtr L)
	{
		object luaObject = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.ActorBase actorBase = (GameLogic.ActorBase)luaObject;
		if (actorBase == null)
		{
			if (LuaDLL.lua_type(L, 1) == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name equipShowInUI");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index equipShowInUI on a nil value");
			}
		}
		// Slot 3 is converted with GetBoolean, as in set_isOpenActChange.
		actorBase.equipShowInUI = LuaScriptMgr.GetBoolean(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetEntity(IntPtr L)
	{
		// Expects exactly one stack slot: self, as passed by actor:GetEntity().
		LuaScriptMgr.CheckArgsCount(L, 1);
		// Method wrappers fetch self with GetUnityObjectSelf, passing the Lua-facing type name,
		// instead of the getters' GetLuaObject followed by null checks.
		GameLogic.ActorBase actorBase = (GameLogic.ActorBase)LuaScriptMgr.GetUnityObjectSelf(L, 1, "GameLogic.ActorBase");
		GameLogic.EntityBase entity = actorBase.GetEntity();
		// The entity is pushed with PushObject and is the only result.
		LuaScriptMgr.PushObject(L, entity);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int RefreshTransformNodes(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		GameLogic.ActorBase actorBase = (GameLogic.ActorBase)LuaScriptMgr.GetUnityObjectSelf(L, 1, "GameLogic.ActorBase");
		// Nothing is pushed, so Lua receives no return values.
		actorBase.RefreshTransformNodes();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Release(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		GameLogic.ActorBase actorBase = (GameLogic.ActorBase)LuaScriptMgr.GetUnityObjectSelf(L, 1, "GameLogic.ActorBase");
		// Takes only self and returns nothing to Lua.
		actorBase.Release();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int LoadAndSetAnimatorController(IntPtr L)
	{
		// Two slots: self and the string from slot 2, which is passed on unchanged.
		LuaScriptMgr.CheckArgsCount(L, 2);
		GameLogic.ActorBase actorBase = (GameLogic.ActorBase)LuaScriptMgr.GetUnityObjectSelf(L, 1, "GameLogic.ActorBase");
		string luaString = LuaScriptMgr.GetLuaString(L, 2);
		actorBase.LoadAndSetAnimatorController(luaString);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int SetAnimatorController(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		GameLogic.ActorBase actorBase = (GameLogic.ActorBase)LuaScriptMgr.GetUnityObjectSelf(L, 1, "GameLogic.ActorBase");
		// Slot 2 is fetched as a RuntimeAnimatorController and passed straight to ActorBase.
		UnityEngine.RuntimeAnimatorController controller = (UnityEngine.RuntimeAnimatorController)LuaScriptMgr.GetUnityObject(L, 2, typeof(UnityEngine.RuntimeAnimatorController));
		actorBase.SetAnimatorController(controller);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int LoadAndSetCloakAnimatorController(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		GameLogic.ActorBase actorBase = (GameLogic.ActorBase)LuaScriptMgr.GetUnityObjectSelf(L, 1, "GameLogic.ActorBase");
		// Same layout as LoadAndSetAnimatorController: self plus one string.
		string luaString = LuaScriptMgr.GetLuaString(L, 2);
		actorBase.LoadAndSetCloakAnimatorController(luaString);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int SetCloakAnimatorController(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		GameLogic.ActorBase actorBase = (GameLogic.ActorBase)LuaScriptMgr.GetUnityObjectSelf(L, 1, "GameLogic.ActorBase");
		// Same layout as SetAnimatorController: self plus one controller object.
		UnityEngine.RuntimeAnimatorController controller = (UnityEngine.RuntimeAnimatorController)LuaScriptMgr.GetUnityObject(L, 2, typeof(UnityEngine.RuntimeAnimatorController));
		actorBase.SetCloakAnimatorController(controller);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int ChangeWeaponAction(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		GameLogic.ActorBase actorBase = (GameLogic.ActorBase)LuaScriptMgr.GetUnityObjectSelf(L, 1, "GameLogic.ActorBase");
		// The number is truncated toward zero, so 2.9 becomes state 2.
		int animationState = (int)LuaScriptMgr.GetNumber(L, 2);
		actorBase.ChangeWeaponAction(animationState);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int OnStateEnter(IntPtr L)
	{
		// Four slots: self, an Animator, a boxed AnimatorStateInfo and a layer number.
		LuaScriptMgr.CheckArgsCount(L, 4);
		GameLogic.ActorBase actorBase = (GameLogic.ActorBase)LuaScriptMgr.GetUnityObjectSelf(L, 1, "GameLogic.ActorBase");
		UnityEngine.Animator animator = (UnityEngine.Animator)LuaScriptMgr.GetUnityObject(L, 2, typeof(UnityEngine.Animator));
		// AnimatorStateInfo is a struct, so slot 3 must hold a boxed instance; unboxing a null
		// reference throws NullReferenceException.
		UnityEngine.AnimatorStateInfo animatorStateInfo = (UnityEngine.AnimatorStateInfo)LuaScriptMgr.GetNetObject(L, 3, typeof(UnityEngine.AnimatorStateInfo));
		// The layer is truncated toward zero, like the other int arguments here.
		int layer = (int)LuaScriptMgr.GetNumber(L, 4);
		actorBase.OnStateEnter(animator, animatorStateInfo, layer);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int OnStateUpdate(IntPtr L)
	{
		// Same four-slot layout and conversions as OnStateEnter.
		LuaScriptMgr.CheckArgsCount(L, 4);
		GameLogic.ActorBase actorBase = (GameLogic.ActorBase)LuaScriptMgr.GetUnityObjectSelf(L, 1, "GameLogic.ActorBase");
		UnityEngine.Animator animator = (UnityEngine.Animator)LuaScriptMgr.GetUnityObject(L, 2, typeof(UnityEngine.Animator));
		UnityEngine.AnimatorStateInfo animatorStateInfo = (UnityEngine.AnimatorStateInfo)LuaScriptMgr.GetNetObject(L, 3, typeof(UnityEngine.AnimatorStateInfo));
		int layer = (int)LuaScriptMgr.GetNumber(L, 4);
		actorBase.OnStateUpdate(animator, animatorStateInfo, layer);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int OnStateExit(IntPtr L)
	{
		// Same four-slot layout and conversions as OnStateEnter.
		LuaScriptMgr.CheckArgsCount(L, 4);
		GameLogic.ActorBase actorBase = (GameLogic.ActorBase)LuaScriptMgr.GetUnityObjectSelf(L, 1, "GameLogic.ActorBase");
		UnityEngine.Animator animator = (UnityEngine.Animator)LuaScriptMgr.GetUnityObject(L, 2, typeof(UnityEngine.Animator));
		UnityEngine.AnimatorStateInfo animatorStateInfo = (UnityEngine.AnimatorStateInfo)LuaScriptMgr.GetNetObject(L, 3, typeof(UnityEngine.AnimatorStateInfo));
		int layer = (int)LuaScriptMgr.GetNumber(L, 4);
		actorBase.OnStateExit(animator, animatorStateInfo, layer);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int ActChange(IntPtr L)
	{
		// Takes only self and returns nothing.
		LuaScriptMgr.CheckArgsCount(L, 1);
		GameLogic.ActorBase actorBase = (GameLogic.ActorBase)LuaScriptMgr.GetUnityObjectSelf(L, 1, "GameLogic.ActorBase");
		actorBase.ActChange();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int AddCallbackInFrames(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 3);
		GameLogic.ActorBase actorBase = (GameLogic.ActorBase)LuaScriptMgr.GetUnityObjectSelf(L, 1, "GameLogic.ActorBase");
		Action callback = null;
		// Slot 2 may be a Lua function, wrapped so that each invocation runs func.Call() with no
		// arguments, or a .NET Action object.
		if (LuaDLL.lua_type(L, 2) == LuaTypes.LUA_TFUNCTION)
		{
			LuaFunction func = LuaScriptMgr.GetLuaFunction(L, 2);
			callback = delegate
			{
				func.Call();
			};
		}
		else
		{
			callback = (Action)LuaScriptMgr.GetNetObject(L, 2, typeof(Action));
		}
		// The frame count is truncated toward zero, so 2.7 becomes 2.
		int num3 = (int)LuaScriptMgr.GetNumber(L, 3);
		actorBase.AddCallbackInFrames(callback, num3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Equip(IntPtr L)
	{
		// The overload is chosen by stack size. actor:Equip() leaves 1 slot and calls Equip();
		// actor:Equip(5) leaves 2 and calls Equip(5). Any other count falls through to the error.
		int num = LuaDLL.lua_gettop(L);
		if (num == 1)
		{
			GameLogic.ActorBase actorBase = (GameLogic.ActorBase)LuaScriptMgr.GetUnityObjectSelf(L, 1, "GameLogic.ActorBase");
			actorBase.Equip();
			return 0;
		}
		if (num == 2)
		{
			GameLogic.ActorBase actorBase2 = (GameLogic.ActorBase)LuaScriptMgr.GetUnityObjectSelf(L, 1, "GameLogic.ActorBase");
			int equipment = (int)LuaScriptMgr.GetNumber(L, 2);
			actorBase2.Equip(equipment);
			return 0;
		}
		// luaL_error does not return, so the return 0 below only satisfies the compiler.
		LuaDLL.luaL_error(L, "invalid arguments to method: GameLogic.ActorBase.Equip");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int EquipInUI(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		GameLogic.ActorBase actorBase = (GameLogic.ActorBase)LuaScriptMgr.GetUnityObjectSelf(L, 1, "GameLogic.ActorBase");
		// The equipment number is truncated toward zero before the call.
		int equipment = (int)LuaScriptMgr.GetNumber(L, 2);
		actorBase.EquipInUI(equipment);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int OnTriggerEnter(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		GameLogic.ActorBase actorBase = (GameLogic.ActorBase)LuaScriptMgr.GetUnityObjectSelf(L, 1, "GameLogic.ActorBase");
		// Slot 2 is fetched as a Collider; two slots in all, counting self.
		UnityEngine.Collider other = (UnityEngine.Collider)LuaScriptMgr.GetUnityObject(L, 2, typeof(UnityEngine.Collider));
		actorBase.OnTriggerEnter(other);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int OnTriggerExit(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		GameLogic.ActorBase actorBase = (GameLogic.ActorBase)LuaScriptMgr.GetUnityObjectSelf(L, 1, "GameLogic.ActorBase");
		// Same layout as OnTriggerEnter.
		UnityEngine.Collider other = (UnityEngine.Collider)LuaScriptMgr.GetUnityObject(L, 2, typeof(UnityEngine.Collider));
		actorBase.OnTriggerExit(other);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Lua_Eq(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		// The as operator yields null for any value that is not a UnityEngine.Object, so two such
		// values compare equal here.
		UnityEngine.Object unityObject = LuaScriptMgr.GetLuaObject(L, 1) as UnityEngine.Object;
		UnityEngine.Object unityObject2 = LuaScriptMgr.GetLuaObject(L, 2) as UnityEngine.Object;
		// Both operands are typed UnityEngine.Object, so Unity's overloaded == is used, and under
		// it a destroyed object equals null.
		bool flag = unityObject == unityObject2;
		// One result: the comparison as a Lua boolean.
		LuaScriptMgr.Push(L, flag);
		return 1;
	}
}
