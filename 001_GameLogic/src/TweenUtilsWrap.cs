using System;
using LuaInterface;

/// <summary>
/// Exposes the static tween helpers of TweenUtils to Lua. Each callback reads its arguments from
/// the Lua stack, starting at index 1, calls the matching TweenUtils method, pushes any result and
/// returns how many values it pushed.
/// </summary>
public class TweenUtilsWrap
{
	/// <summary>
	/// Must run before Lua script code uses any TweenUtils function. It registers a library named
	/// "TweenUtils" that has only functions and no fields.
	/// </summary>
	public static void Register(IntPtr L)
	{
		// Each entry pairs the name Lua calls with the C# callback below. "New" is the only name
		// that differs from its method name, and it maps to _CreateTweenUtils.
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("DOLocalMove", DOLocalMove),
			new LuaMethod("DOLocalMoveX", DOLocalMoveX),
			new LuaMethod("DOLocalMoveY", DOLocalMoveY),
			new LuaMethod("DOLocalMoveZ", DOLocalMoveZ),
			new LuaMethod("DOMove", DOMove),
			new LuaMethod("DOScale", DOScale),
			new LuaMethod("DOLocalRotate", DOLocalRotate),
			new LuaMethod("DOColor", DOColor),
			new LuaMethod("SetLoops", SetLoops),
			new LuaMethod("SetComplete", SetComplete),
			new LuaMethod("SetAutoKill", SetAutoKill),
			new LuaMethod("SetEase", SetEase),
			new LuaMethod("Pause", Pause),
			new LuaMethod("Restart", Restart),
			new LuaMethod("Play", Play),
			new LuaMethod("IsPlaying", IsPlaying),
			new LuaMethod("Kill", Kill),
			new LuaMethod("New", _CreateTweenUtils),
			new LuaMethod("GetClassType", GetClassType),
		};

		LuaField[] fields = new LuaField[0];

		// The base type is passed as typeof(object), so no other wrapped class sits between
		// TweenUtils and object.
		LuaScriptMgr.RegisterLib(L, "TweenUtils", typeof(TweenUtils), regs, fields, typeof(object));
	}

	/// <summary>
	/// The MonoPInvokeCallback attribute lets native Lua code call this static method under
	/// ahead-of-time compilation. Every callback in the class carries it for that reason.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateTweenUtils(IntPtr L)
	{
		// In a C function called from Lua, the stack height equals the number of arguments passed.
		int count = LuaDLL.lua_gettop(L);

		// Only a call with no arguments builds an instance, for example TweenUtils.New(). A call
		// with one or more arguments goes to the error branch.
		if (count == 0)
		{
			TweenUtils obj = new TweenUtils();
			LuaScriptMgr.PushObject(L, obj);
			return 1;
		}
		else
		{
			// luaL_error raises a Lua error, so the return after it only meets the C# signature.
			LuaDLL.luaL_error(L, "invalid arguments to method: TweenUtils.New");
			return 0;
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		// Pushes the System.Type from classType, which is set when the class is first used. Lua
		// then gets one value.
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int DOLocalMove(IntPtr L)
	{
		// The count is checked before any argument is read. The order of reads must match the Lua
		// call: transform, then two vectors, then a number.
		LuaScriptMgr.CheckArgsCount(L, 4);
		UnityEngine.Transform arg0 = (UnityEngine.Transform)LuaScriptMgr.GetUnityObject(L, 1, typeof(UnityEngine.Transform));
		UnityEngine.Vector3 arg1 = LuaScriptMgr.GetVector3(L, 2);
		UnityEngine.Vector3 arg2 = LuaScriptMgr.GetVector3(L, 3);
		// GetNumber's result is narrowed to float. Lua numbers wider than float lose precision
		// here.
		System.Single arg3 = (float)LuaScriptMgr.GetNumber(L, 4);
		DG.Tweening.Tweener o = TweenUtils.DOLocalMove(arg0, arg1, arg2, arg3);
		// The Tweener goes back to Lua as an object. Lua can then hand it to SetLoops, SetEase,
		// SetComplete, Pause or Kill in this class.
		LuaScriptMgr.PushObject(L, o);
		return 1;
	}

	/// <summary>
	/// DOLocalMoveX, DOLocalMoveY and DOLocalMoveZ share one layout. Each takes a transform
	/// followed by three plain numbers, all narrowed to float, in place of vectors.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int DOLocalMoveX(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 4);
		UnityEngine.Transform arg0 = (UnityEngine.Transform)LuaScriptMgr.GetUnityObject(L, 1, typeof(UnityEngine.Transform));
		System.Single arg1 = (float)LuaScriptMgr.GetNumber(L, 2);
		System.Single arg2 = (float)LuaScriptMgr.GetNumber(L, 3);
		System.Single arg3 = (float)LuaScriptMgr.GetNumber(L, 4);
		DG.Tweening.Tweener o = TweenUtils.DOLocalMoveX(arg0, arg1, arg2, arg3);
		LuaScriptMgr.PushObject(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int DOLocalMoveY(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 4);
		UnityEngine.Transform arg0 = (UnityEngine.Transform)LuaScriptMgr.GetUnityObject(L, 1, typeof(UnityEngine.Transform));
		System.Single arg1 = (float)LuaScriptMgr.GetNumber(L, 2);
		System.Single arg2 = (float)LuaScriptMgr.GetNumber(L, 3);
		System.Single arg3 = (float)LuaScriptMgr.GetNumber(L, 4);
		DG.Tweening.Tweener o = TweenUtils.DOLocalMoveY(arg0, arg1, arg2, arg3);
		LuaScriptMgr.PushObject(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int DOLocalMoveZ(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 4);
		UnityEngine.Transform arg0 = (UnityEngine.Transform)LuaScriptMgr.GetUnityObject(L, 1, typeof(UnityEngine.Transform));
		System.Single arg1 = (float)LuaScriptMgr.GetNumber(L, 2);
		System.Single arg2 = (float)LuaScriptMgr.GetNumber(L, 3);
		System.Single arg3 = (float)LuaScriptMgr.GetNumber(L, 4);
		DG.Tweening.Tweener o = TweenUtils.DOLocalMoveZ(arg0, arg1, arg2, arg3);
		LuaScriptMgr.PushObject(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int DOMove(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 4);
		UnityEngine.Transform arg0 = (UnityEngine.Transform)LuaScriptMgr.GetUnityObject(L, 1, typeof(UnityEngine.Transform));
		UnityEngine.Vector3 arg1 = LuaScriptMgr.GetVector3(L, 2);
		UnityEngine.Vector3 arg2 = LuaScriptMgr.GetVector3(L, 3);
		System.Single arg3 = (float)LuaScriptMgr.GetNumber(L, 4);
		DG.Tweening.Tweener o = TweenUtils.DOMove(arg0, arg1, arg2, arg3);
		LuaScriptMgr.PushObject(L, o);
		return 1;
	}

	/// <summary>
	/// DOScale and DOLocalRotate take the same four arguments as DOLocalMove: a transform, two
	/// Vector3 values and a float.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int DOScale(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 4);
		UnityEngine.Transform arg0 = (UnityEngine.Transform)LuaScriptMgr.GetUnityObject(L, 1, typeof(UnityEngine.Transform));
		UnityEngine.Vector3 arg1 = LuaScriptMgr.GetVector3(L, 2);
		UnityEngine.Vector3 arg2 = LuaScriptMgr.GetVector3(L, 3);
		System.Single arg3 = (float)LuaScriptMgr.GetNumber(L, 4);
		DG.Tweening.Tweener o = TweenUtils.DOScale(arg0, arg1, arg2, arg3);
		LuaScriptMgr.PushObject(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int DOLocalRotate(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 4);
		UnityEngine.Transform arg0 = (UnityEngine.Transform)LuaScriptMgr.GetUnityObject(L, 1, typeof(UnityEngine.Transform));
		UnityEngine.Vector3 arg1 = LuaScriptMgr.GetVector3(L, 2);
		UnityEngine.Vector3 arg2 = LuaScriptMgr.GetVector3(L, 3);
		System.Single arg3 = (float)LuaScriptMgr.GetNumber(L, 4);
		DG.Tweening.Tweener o = TweenUtils.DOLocalRotate(arg0, arg1, arg2, arg3);
		LuaScriptMgr.PushObject(L, o);
		return 1;
	}

	/// <summary>
	/// DOColor differs from the transform helpers. It takes a GameObject rather than a Transform,
	/// plus one Color and one float, for three arguments in all.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int DOColor(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 3);
		UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaScriptMgr.GetUnityObject(L, 1, typeof(UnityEngine.GameObject));
		UnityEngine.Color arg1 = LuaScriptMgr.GetColor(L, 2);
		System.Single arg2 = (float)LuaScriptMgr.GetNumber(L, 3);
		DG.Tweening.Tweener o = TweenUtils.DOColor(arg0, arg1, arg2);
		LuaScriptMgr.PushObject(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetLoops(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		DG.Tweening.Tweener arg0 = (DG.Tweening.Tweener)LuaScriptMgr.GetNetObject(L, 1, typeof(DG.Tweening.Tweener));
		// The enum is read as a .NET object and unboxed, so Lua must pass a value the wrapper can
		// unbox to LoopType. SetEase reads Ease the same way.
		DG.Tweening.LoopType arg1 = (DG.Tweening.LoopType)LuaScriptMgr.GetNetObject(L, 2, typeof(DG.Tweening.LoopType));
		DG.Tweening.Tweener o = TweenUtils.SetLoops(arg0, arg1);
		LuaScriptMgr.PushObject(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetComplete(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		DG.Tweening.Tweener arg0 = (DG.Tweening.Tweener)LuaScriptMgr.GetNetObject(L, 1, typeof(DG.Tweening.Tweener));
		System.Action arg1 = null;
		// The type of argument 2 decides how the completion callback is built.
		LuaTypes funcType2 = LuaDLL.lua_type(L, 2);

		if (funcType2 != LuaTypes.LUA_TFUNCTION)
		{
			 // Any non-function value is treated as a .NET System.Action object already known to
			 // the wrapper.
			 arg1 = (System.Action)LuaScriptMgr.GetNetObject(L, 2, typeof(System.Action));
		}
		else
		{
			LuaFunction func = LuaScriptMgr.GetLuaFunction(L, 2);
			// A Lua function is wrapped in a closure that captures func. The LuaFunction stays
			// referenced for as long as the delegate is held, and each run of the delegate calls
			// it with no arguments.
			arg1 = () =>{ func.Call(); };
		}

		// SetComplete follows the same convention as the other setters and returns a Tweener,
		// which is pushed back to Lua.
		DG.Tweening.Tweener o = TweenUtils.SetComplete(arg0, arg1);
		LuaScriptMgr.PushObject(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetAutoKill(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		DG.Tweening.Tweener arg0 = (DG.Tweening.Tweener)LuaScriptMgr.GetNetObject(L, 1, typeof(DG.Tweening.Tweener));
		// The second argument is read as a Lua boolean.
		System.Boolean arg1 = LuaScriptMgr.GetBoolean(L, 2);
		DG.Tweening.Tweener o = TweenUtils.SetAutoKill(arg0, arg1);
		LuaScriptMgr.PushObject(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetEase(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		DG.Tweening.Tweener arg0 = (DG.Tweening.Tweener)LuaScriptMgr.GetNetObject(L, 1, typeof(DG.Tweening.Tweener));
		DG.Tweening.Ease arg1 = (DG.Tweening.Ease)LuaScriptMgr.GetNetObject(L, 2, typeof(DG.Tweening.Ease));
		DG.Tweening.Tweener o = TweenUtils.SetEase(arg0, arg1);
		LuaScriptMgr.PushObject(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Pause(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		DG.Tweening.Tweener arg0 = (DG.Tweening.Tweener)LuaScriptMgr.GetNetObject(L, 1, typeof(DG.Tweening.Tweener));
		TweenUtils.Pause(arg0);
		// Pause pushes nothing, so the Lua call yields no values. Restart and Kill also return 0
		// for the same reason.
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Restart(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		DG.Tweening.Tweener arg0 = (DG.Tweening.Tweener)LuaScriptMgr.GetNetObject(L, 1, typeof(DG.Tweening.Tweener));
		TweenUtils.Restart(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Play(IntPtr L)
	{
		// Play needs exactly two arguments, a Tweener and a boolean. Omitting the boolean fails
		// the count check.
		LuaScriptMgr.CheckArgsCount(L, 2);
		DG.Tweening.Tweener arg0 = (DG.Tweening.Tweener)LuaScriptMgr.GetNetObject(L, 1, typeof(DG.Tweening.Tweener));
		System.Boolean arg1 = LuaScriptMgr.GetBoolean(L, 2);
		TweenUtils.Play(arg0, arg1);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int IsPlaying(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		DG.Tweening.Tweener arg0 = (DG.Tweening.Tweener)LuaScriptMgr.GetNetObject(L, 1, typeof(DG.Tweening.Tweener));
		System.Boolean o = TweenUtils.IsPlaying(arg0);
		// IsPlaying is the only tween callback that pushes a plain boolean rather than an object.
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Kill(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		DG.Tweening.Tweener arg0 = (DG.Tweening.Tweener)LuaScriptMgr.GetNetObject(L, 1, typeof(DG.Tweening.Tweener));
		TweenUtils.Kill(arg0);
		return 0;
	}

	/// <summary>
	/// Holds the type that GetClassType returns, so the value of typeof is worked out once per
	/// class rather than on every call.
	/// </summary>
	static Type classType = typeof(TweenUtils);
}
