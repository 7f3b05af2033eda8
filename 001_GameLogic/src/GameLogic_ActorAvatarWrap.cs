/*
 * Exposes GameLogic.ActorAvatar to Lua through LuaInterface. Register builds tables of method and
 * field callbacks and passes them to LuaScriptMgr.RegisterLib under the name
 * "GameLogic.ActorAvatar". Each callback reads its arguments from fixed Lua stack slots and calls
 * the matching member on the C# object. It then returns how many values it pushed back to Lua. The
 * field getters and setters all share the same null check on slot 1 before they touch the object.
 */
using LuaInterface;

public class GameLogic_ActorAvatarWrap
{
	/// <summary>
	/// Cached once and handed to Lua by GetClassType, so the type is not looked up on each call.
	/// </summary>
	private static System.Type classType = typeof(GameLogic.ActorAvatar);

	public static void Register(System.IntPtr L)
	{
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("OnTriggerEnter", OnTriggerEnter),
			new LuaMethod("OnTriggerExit", OnTriggerExit),
			new LuaMethod("OnStateEnter", OnStateEnter),
			new LuaMethod("OnStateUpdate", OnStateUpdate),
			new LuaMethod("OnStateExit", OnStateExit),
			new LuaMethod("New", _CreateGameLogic_ActorAvatar),
			new LuaMethod("GetClassType", GetClassType),
			new LuaMethod("__eq", Lua_Eq),
		};

		// Each entry pairs a getter with a setter, so Lua reads and writes of isMoving and motor
		// go through the callbacks below.
		LuaField[] fields = new LuaField[]
		{
			new LuaField("isMoving", get_isMoving, set_isMoving),
			new LuaField("motor", get_motor, set_motor),
		};

		// The final argument registers ActorPlayer<EntityAvatar> as the base type of this library.
		LuaScriptMgr.RegisterLib(L, "GameLogic.ActorAvatar", typeof(GameLogic.ActorAvatar), regs, fields, typeof(GameLogic.ActorPlayer<GameLogic.EntityAvatar>));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateGameLogic_ActorAvatar(System.IntPtr L)
	{
		// Calling New from Lua always raises a Lua error, so scripts cannot construct an
		// ActorAvatar through this binding.
		LuaDLL.luaL_error(L, "GameLogic.ActorAvatar class does not have a constructor function");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(System.IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		// Returning 1 tells Lua that one value, the pushed type, is the result.
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_isMoving(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.ActorAvatar obj = (GameLogic.ActorAvatar)o;

		// A null object gets one of two messages. If slot 1 is a table, the member name is
		// reported as unknown; for any other type, the error reports indexing a nil value.
		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name isMoving");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index isMoving on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.isMoving);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_motor(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.ActorAvatar obj = (GameLogic.ActorAvatar)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name motor");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index motor on a nil value");
			}
		}

		// The cast to UnityEngine.Object picks the Push overload meant for Unity objects.
		LuaScriptMgr.Push(L, (UnityEngine.Object)obj.motor);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_isMoving(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.ActorAvatar obj = (GameLogic.ActorAvatar)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name isMoving");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index isMoving on a nil value");
			}
		}

		// The new value is read from stack slot 3; slot 2 is not read by this setter.
		obj.isMoving = LuaScriptMgr.GetBoolean(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_motor(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameLogic.ActorAvatar obj = (GameLogic.ActorAvatar)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name motor");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index motor on a nil value");
			}
		}

		// Slot 3 is fetched as a Unity object of type MotorBase and then cast to that type.
		obj.motor = (GameLogic.MotorBase)LuaScriptMgr.GetUnityObject(L, 3, typeof(GameLogic.MotorBase));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OnTriggerEnter(System.IntPtr L)
	{
		// Two arguments are required: the avatar itself in slot 1 and the collider in slot 2.
		LuaScriptMgr.CheckArgsCount(L, 2);
		// Reads the receiver from slot 1 as a Unity object and passes the type name along with it.
		GameLogic.ActorAvatar obj = (GameLogic.ActorAvatar)LuaScriptMgr.GetUnityObjectSelf(L, 1, "GameLogic.ActorAvatar");
		UnityEngine.Collider arg0 = (UnityEngine.Collider)LuaScriptMgr.GetUnityObject(L, 2, typeof(UnityEngine.Collider));
		obj.OnTriggerEnter(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OnTriggerExit(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		GameLogic.ActorAvatar obj = (GameLogic.ActorAvatar)LuaScriptMgr.GetUnityObjectSelf(L, 1, "GameLogic.ActorAvatar");
		UnityEngine.Collider arg0 = (UnityEngine.Collider)LuaScriptMgr.GetUnityObject(L, 2, typeof(UnityEngine.Collider));
		obj.OnTriggerExit(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OnStateEnter(System.IntPtr L)
	{
		// Four arguments are expected: self, the Animator, the state info and a number in slot 4.
		// The cast to int truncates that number, so 1.7 becomes 1.
		LuaScriptMgr.CheckArgsCount(L, 4);
		GameLogic.ActorAvatar obj = (GameLogic.ActorAvatar)LuaScriptMgr.GetUnityObjectSelf(L, 1, "GameLogic.ActorAvatar");
		UnityEngine.Animator arg0 = (UnityEngine.Animator)LuaScriptMgr.GetUnityObject(L, 2, typeof(UnityEngine.Animator));
		// AnimatorStateInfo is a struct, so it is fetched as a boxed .NET object and unboxed by
		// the cast.
		UnityEngine.AnimatorStateInfo arg1 = (UnityEngine.AnimatorStateInfo)LuaScriptMgr.GetNetObject(L, 3, typeof(UnityEngine.AnimatorStateInfo));
		int arg2 = (int)LuaScriptMgr.GetNumber(L, 4);
		obj.OnStateEnter(arg0, arg1, arg2);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OnStateUpdate(System.IntPtr L)
	{
		// Same slot layout and int truncation as OnStateEnter.
		LuaScriptMgr.CheckArgsCount(L, 4);
		GameLogic.ActorAvatar obj = (GameLogic.ActorAvatar)LuaScriptMgr.GetUnityObjectSelf(L, 1, "GameLogic.ActorAvatar");
		UnityEngine.Animator arg0 = (UnityEngine.Animator)LuaScriptMgr.GetUnityObject(L, 2, typeof(UnityEngine.Animator));
		UnityEngine.AnimatorStateInfo arg1 = (UnityEngine.AnimatorStateInfo)LuaScriptMgr.GetNetObject(L, 3, typeof(UnityEngine.AnimatorStateInfo));
		int arg2 = (int)LuaScriptMgr.GetNumber(L, 4);
		obj.OnStateUpdate(arg0, arg1, arg2);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OnStateExit(System.IntPtr L)
	{
		// Same slot layout and int truncation as OnStateEnter.
		LuaScriptMgr.CheckArgsCount(L, 4);
		GameLogic.ActorAvatar obj = (GameLogic.ActorAvatar)LuaScriptMgr.GetUnityObjectSelf(L, 1, "GameLogic.ActorAvatar");
		UnityEngine.Animator arg0 = (UnityEngine.Animator)LuaScriptMgr.GetUnityObject(L, 2, typeof(UnityEngine.Animator));
		UnityEngine.AnimatorStateInfo arg1 = (UnityEngine.AnimatorStateInfo)LuaScriptMgr.GetNetObject(L, 3, typeof(UnityEngine.AnimatorStateInfo));
		int arg2 = (int)LuaScriptMgr.GetNumber(L, 4);
		obj.OnStateExit(arg0, arg1, arg2);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Lua_Eq(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		// The `as` cast yields null for any value that is not a UnityEngine.Object.
		UnityEngine.Object obj1 = LuaScriptMgr.GetLuaObject(L, 1) as UnityEngine.Object;
		UnityEngine.Object obj2 = LuaScriptMgr.GetLuaObject(L, 2) as UnityEngine.Object;
		// This comparison uses Unity's overloaded equality operator, so a destroyed object
		// compares equal to null. Two non-Unity values both become null and therefore compare
		// true.
		bool o = obj1 == obj2;
		LuaScriptMgr.Push(L, o);
		return 1;
	}

}
