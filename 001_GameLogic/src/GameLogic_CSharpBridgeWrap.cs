/*
 * Exposes the static methods of GameLogic.CSharpBridge to Lua scripts through the LuaInterface
 * binding layer. Register builds a table of Lua-name-to-callback pairs and installs it as the
 * library "GameLogic.CSharpBridge" on a given Lua state, after which each Lua call lands in one of
 * the static wrappers below. Every wrapper reads its arguments from the Lua stack by position,
 * converts them to C# types through LuaScriptMgr, calls the bridge method of the same name, and
 * pushes any result. It then returns how many values it pushed, which is the number of results the
 * Lua caller receives. The wrappers keep no state between calls; the only field is the cached
 * bridge type.
 */
using System;
using LuaInterface;

public class GameLogic_CSharpBridgeWrap
{
	public GameLogic_CSharpBridgeWrap() {}
	/// <summary>
	/// Computed once when the class is first used and handed back unchanged by GetClassType, so
	/// every Lua call receives the same Type object.
	/// </summary>
	private static System.Type classType = typeof(GameLogic.CSharpBridge);

	/// <summary>
	/// Scripts on a Lua state cannot reach any of the functions below until this has run on that
	/// state, because the wrappers are only reachable through the table it installs.
	/// </summary>
	public static void Register(IntPtr L)
	{
		// Each string is the name Lua code calls, so renaming one breaks scripts that use the old
		// name, and a wrapper left out of this array cannot be reached from Lua at all. "New" is
		// bound to a function that only raises an error, which stops scripts from constructing the
		// bridge.
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("String_Format", String_Format),
			new LuaMethod("VersionManager_GetCurrentVersion", VersionManager_GetCurrentVersion),
			new LuaMethod("ULuaTable_ToMangoLuaTable", ULuaTable_ToMangoLuaTable),
			new LuaMethod("MangoLuaTable_ToULuaTable", MangoLuaTable_ToULuaTable),
			new LuaMethod("GameWorld_GetAvatar", GameWorld_GetAvatar),
			new LuaMethod("Entity_SetAction", Entity_SetAction),
			new LuaMethod("Entity_RpcCall", Entity_RpcCall),
			new LuaMethod("Entity_CastSkill", Entity_CastSkill),
			new LuaMethod("UI_CastSkillPanel_Button_Down", UI_CastSkillPanel_Button_Down),
			new LuaMethod("UI_CastSkillPanel_Button_Up", UI_CastSkillPanel_Button_Up),
			new LuaMethod("UI_CastSkillPanel_Button_Drag", UI_CastSkillPanel_Button_Drag),
			new LuaMethod("UI_CastSkillPanel_Button_Press", UI_CastSkillPanel_Button_Press),
			new LuaMethod("UI_CastSkillPanel_MinorStick_Down", UI_CastSkillPanel_MinorStick_Down),
			new LuaMethod("UI_CastSkillPanel_MinorStick_Up", UI_CastSkillPanel_MinorStick_Up),
			new LuaMethod("UI_CastSkillPanel_MinorStick_Drag", UI_CastSkillPanel_MinorStick_Drag),
			new LuaMethod("UI_CastSkillPanel_MinorStick_Press", UI_CastSkillPanel_MinorStick_Press),
			new LuaMethod("SetAvatarRotate", SetAvatarRotate),
			new LuaMethod("SceneBase_GetMainCamera", SceneBase_GetMainCamera),
			new LuaMethod("Screen_GetRatio", Screen_GetRatio),
			new LuaMethod("ScreenPoint2LocalPoint", ScreenPoint2LocalPoint),
			new LuaMethod("SetMainCameraGray", SetMainCameraGray),
			new LuaMethod("SetTwirlEffect", SetTwirlEffect),
			new LuaMethod("StopTwirlEffect", StopTwirlEffect),
			new LuaMethod("CallSDKFunc", CallSDKFunc),
			new LuaMethod("CanUseVoiceTalkSystem", CanUseVoiceTalkSystem),
			new LuaMethod("VoiceTalkEndAndSend", VoiceTalkEndAndSend),
			new LuaMethod("DownloadVoiceAndPlay", DownloadVoiceAndPlay),
			new LuaMethod("RemoveObsoleteAudio", RemoveObsoleteAudio),
			new LuaMethod("SetRectTransformSizeDeltaXY", SetRectTransformSizeDeltaXY),
			new LuaMethod("SetRectTransformSizeDeltaWidth", SetRectTransformSizeDeltaWidth),
			new LuaMethod("SetAnchoredPositionXY", SetAnchoredPositionXY),
			new LuaMethod("SetAnchoredPositionX", SetAnchoredPositionX),
			new LuaMethod("SendTextFilter", SendTextFilter),
			new LuaMethod("IsContainIllegalWord", IsContainIllegalWord),
			new LuaMethod("Pay", Pay),
			new LuaMethod("AvatarPlayFx", AvatarPlayFx),
			new LuaMethod("GetSmallEmojiCount", GetSmallEmojiCount),
			new LuaMethod("DeleteSmallEmojiText", DeleteSmallEmojiText),
			new LuaMethod("IsOnlyChineseAndEnglish", IsOnlyChineseAndEnglish),
			new LuaMethod("IsEditor", IsEditor),
			new LuaMethod("IsPCStandalone", IsPCStandalone),
			new LuaMethod("IsWebPlayer", IsWebPlayer),
			new LuaMethod("IsEditorDebug", IsEditorDebug),
			new LuaMethod("New", _CreateGameLogic_CSharpBridge),
			new LuaMethod("GetClassType", GetClassType),
		};

		// The dotted name is the path under which scripts find these functions.
		LuaScriptMgr.RegisterLib(L, "GameLogic.CSharpBridge", regs);
	}

	/// <summary>
	/// This attribute marks the static method as a native callback target, which ahead-of-time
	/// compiled platforms such as iOS require. Every wrapper here carries it and is static for the
	/// same reason.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateGameLogic_CSharpBridge(IntPtr L)
	{
		// luaL_error raises a Lua error in the calling script rather than returning normally. The
		// return below reports zero results only if control does come back.
		LuaDLL.luaL_error(L, "GameLogic.CSharpBridge class does not have a constructor function");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		// One value is pushed, so the script receives exactly one result: the Type object cached
		// in classType.
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int String_Format(IntPtr L)
	{
		// lua_gettop gives the number of values on the stack, which at entry is the number of
		// arguments passed. This wrapper accepts a variable count, so it uses gettop instead of a
		// fixed CheckArgsCount.
		int count = LuaDLL.lua_gettop(L);
		string arg0 = LuaScriptMgr.GetLuaString(L, 1);
		// Every argument after the format string is gathered as a params array. Example: a call
		// with a format and two values gives count 3, so two objects are read starting at stack
		// index 2.
		object[] arg1 = LuaScriptMgr.GetParamsObject(L, 2, count - 1);
		string o = GameLogic.CSharpBridge.String_Format(arg0, arg1);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int VersionManager_GetCurrentVersion(IntPtr L)
	{
		// Fixed-arity wrappers pass their expected argument count to CheckArgsCount before reading
		// any argument; here that count is 0.
		LuaScriptMgr.CheckArgsCount(L, 0);
		string o = GameLogic.CSharpBridge.VersionManager_GetCurrentVersion();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ULuaTable_ToMangoLuaTable(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		LuaInterface.LuaTable arg0 = LuaScriptMgr.GetLuaTable(L, 1);
		Mango.LuaTable o = GameLogic.CSharpBridge.ULuaTable_ToMangoLuaTable(arg0);
		// PushObject is used for plain .NET objects such as Mango.LuaTable, while Push is used for
		// strings, numbers, vectors and native Lua tables.
		LuaScriptMgr.PushObject(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int MangoLuaTable_ToULuaTable(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		// GetNetObject is given the expected type, so the userdata at index 1 can be checked
		// against Mango.LuaTable before the cast. The second argument, by contrast, is read as a
		// native Lua table.
		Mango.LuaTable arg0 = (Mango.LuaTable)LuaScriptMgr.GetNetObject(L, 1, typeof(Mango.LuaTable));
		LuaInterface.LuaTable arg1 = LuaScriptMgr.GetLuaTable(L, 2);
		LuaInterface.LuaTable o = GameLogic.CSharpBridge.MangoLuaTable_ToULuaTable(arg0, arg1);
		// The converted table returned by the bridge is pushed as the single result.
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GameWorld_GetAvatar(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 0);
		GameLogic.EntityAvatar o = GameLogic.CSharpBridge.GameWorld_GetAvatar();
		// The avatar is returned to Lua as an object reference through PushObject. It can then be
		// passed back into wrappers such as Entity_SetAction, which read it with GetNetObject.
		LuaScriptMgr.PushObject(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Entity_SetAction(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		GameLogic.EntityBase arg0 = (GameLogic.EntityBase)LuaScriptMgr.GetNetObject(L, 1, typeof(GameLogic.EntityBase));
		// Lua numbers arrive as doubles, and the cast to int drops the fractional part toward
		// zero, so 2.7 becomes 2 and -1.5 becomes -1.
		int arg1 = (int)LuaScriptMgr.GetNumber(L, 2);
		GameLogic.CSharpBridge.Entity_SetAction(arg0, arg1);
		// Returns 0 because the bridge method is void, so the Lua call yields no values.
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Entity_RpcCall(IntPtr L)
	{
		// The count of extra RPC arguments is variable, so it is derived from the stack size
		// instead of being checked.
		int count = LuaDLL.lua_gettop(L);
		GameLogic.EntityBase arg0 = (GameLogic.EntityBase)LuaScriptMgr.GetNetObject(L, 1, typeof(GameLogic.EntityBase));
		string arg1 = LuaScriptMgr.GetLuaString(L, 2);
		// The first two positions hold the entity and the name, so the remaining count - 2 values
		// start at index 3. Example: entity, name and three values gives count 5, so three objects
		// are read.
		object[] arg2 = LuaScriptMgr.GetParamsObject(L, 3, count - 2);
		GameLogic.CSharpBridge.Entity_RpcCall(arg0, arg1, arg2);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Entity_CastSkill(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 4);
		// The entity must be an EntityFightable, not just an EntityBase as in the other entity
		// wrappers.
		GameLogic.EntityFightable arg0 = (GameLogic.EntityFightable)LuaScriptMgr.GetNetObject(L, 1, typeof(GameLogic.EntityFightable));
		int arg1 = (int)LuaScriptMgr.GetNumber(L, 2);
		bool arg2 = LuaScriptMgr.GetBoolean(L, 3);
		// The fourth argument is truncated to a byte, so 3.9 becomes 3; only values from 0 to 255
		// fit that type.
		byte arg3 = (byte)LuaScriptMgr.GetNumber(L, 4);
		GameLogic.CSharpBridge.Entity_CastSkill(arg0, arg1, arg2, arg3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int UI_CastSkillPanel_Button_Down(IntPtr L)
	{
		// The four button wrappers take no arguments and only forward the event kind. The event
		// order is decided entirely by the Lua caller and the bridge.
		LuaScriptMgr.CheckArgsCount(L, 0);
		GameLogic.CSharpBridge.UI_CastSkillPanel_Button_Down();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int UI_CastSkillPanel_Button_Up(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 0);
		GameLogic.CSharpBridge.UI_CastSkillPanel_Button_Up();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int UI_CastSkillPanel_Button_Drag(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 0);
		GameLogic.CSharpBridge.UI_CastSkillPanel_Button_Drag();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int UI_CastSkillPanel_Button_Press(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 0);
		GameLogic.CSharpBridge.UI_CastSkillPanel_Button_Press();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int UI_CastSkillPanel_MinorStick_Down(IntPtr L)
	{
		// Down takes only the int, while the Up, Drag and Press wrappers below each read a second,
		// boolean argument.
		LuaScriptMgr.CheckArgsCount(L, 1);
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 1);
		GameLogic.CSharpBridge.UI_CastSkillPanel_MinorStick_Down(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int UI_CastSkillPanel_MinorStick_Up(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 1);
		bool arg1 = LuaScriptMgr.GetBoolean(L, 2);
		GameLogic.CSharpBridge.UI_CastSkillPanel_MinorStick_Up(arg0, arg1);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int UI_CastSkillPanel_MinorStick_Drag(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 1);
		bool arg1 = LuaScriptMgr.GetBoolean(L, 2);
		GameLogic.CSharpBridge.UI_CastSkillPanel_MinorStick_Drag(arg0, arg1);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int UI_CastSkillPanel_MinorStick_Press(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 1);
		bool arg1 = LuaScriptMgr.GetBoolean(L, 2);
		GameLogic.CSharpBridge.UI_CastSkillPanel_MinorStick_Press(arg0, arg1);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetAvatarRotate(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 4);
		bool arg0 = LuaScriptMgr.GetBoolean(L, 1);
		bool arg1 = LuaScriptMgr.GetBoolean(L, 2);
		// The third argument must be a Lua value that GetVector2 can read as a
		// UnityEngine.Vector2. The fourth argument is truncated to int like the other numeric
		// arguments.
		UnityEngine.Vector2 arg2 = LuaScriptMgr.GetVector2(L, 3);
		int arg3 = (int)LuaScriptMgr.GetNumber(L, 4);
		GameLogic.CSharpBridge.SetAvatarRotate(arg0, arg1, arg2, arg3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SceneBase_GetMainCamera(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 0);
		UnityEngine.Camera o = GameLogic.CSharpBridge.SceneBase_GetMainCamera();
		// The cast to UnityEngine.Object steers the call to the Push overload for Unity objects
		// instead of the overload that would match Camera itself.
		LuaScriptMgr.Push(L, (UnityEngine.Object)o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Screen_GetRatio(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		// Each double is narrowed to float, so very precise Lua values can lose digits before they
		// reach the bridge.
		float arg0 = (float)LuaScriptMgr.GetNumber(L, 1);
		float arg1 = (float)LuaScriptMgr.GetNumber(L, 2);
		UnityEngine.Vector2 o = GameLogic.CSharpBridge.Screen_GetRatio(arg0, arg1);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ScreenPoint2LocalPoint(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 3);
		// Unity components and objects are read with GetUnityObject rather than GetNetObject, with
		// the expected Unity type passed in for each position.
		UnityEngine.RectTransform arg0 = (UnityEngine.RectTransform)LuaScriptMgr.GetUnityObject(L, 1, typeof(UnityEngine.RectTransform));
		UnityEngine.Vector2 arg1 = LuaScriptMgr.GetVector2(L, 2);
		UnityEngine.Camera arg2 = (UnityEngine.Camera)LuaScriptMgr.GetUnityObject(L, 3, typeof(UnityEngine.Camera));
		UnityEngine.Vector2 o = GameLogic.CSharpBridge.ScreenPoint2LocalPoint(arg0, arg1, arg2);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetMainCameraGray(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		bool arg0 = LuaScriptMgr.GetBoolean(L, 1);
		GameLogic.CSharpBridge.SetMainCameraGray(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetTwirlEffect(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		// The twirl effect takes a vector and a float. StopTwirlEffect below takes nothing and is
		// a separate call.
		UnityEngine.Vector2 arg0 = LuaScriptMgr.GetVector2(L, 1);
		float arg1 = (float)LuaScriptMgr.GetNumber(L, 2);
		GameLogic.CSharpBridge.SetTwirlEffect(arg0, arg1);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int StopTwirlEffect(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 0);
		GameLogic.CSharpBridge.StopTwirlEffect();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int CallSDKFunc(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		// The single string is forwarded unchanged; any structure inside it is interpreted by the
		// bridge method, not here.
		string arg0 = LuaScriptMgr.GetLuaString(L, 1);
		GameLogic.CSharpBridge.CallSDKFunc(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int CanUseVoiceTalkSystem(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 0);
		bool o = GameLogic.CSharpBridge.CanUseVoiceTalkSystem();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int VoiceTalkEndAndSend(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		// The string and the int are passed on in the same order they were given to this wrapper.
		string arg0 = LuaScriptMgr.GetLuaString(L, 1);
		int arg1 = (int)LuaScriptMgr.GetNumber(L, 2);
		GameLogic.CSharpBridge.VoiceTalkEndAndSend(arg0, arg1);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int DownloadVoiceAndPlay(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		string arg0 = LuaScriptMgr.GetLuaString(L, 1);
		GameLogic.CSharpBridge.DownloadVoiceAndPlay(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int RemoveObsoleteAudio(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 0);
		GameLogic.CSharpBridge.RemoveObsoleteAudio();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetRectTransformSizeDeltaXY(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 3);
		// The target is taken as a GameObject, not a RectTransform; finding the RectTransform on
		// it is left to the bridge method. The same holds for the three layout wrappers that
		// follow.
		UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaScriptMgr.GetUnityObject(L, 1, typeof(UnityEngine.GameObject));
		float arg1 = (float)LuaScriptMgr.GetNumber(L, 2);
		float arg2 = (float)LuaScriptMgr.GetNumber(L, 3);
		GameLogic.CSharpBridge.SetRectTransformSizeDeltaXY(arg0, arg1, arg2);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetRectTransformSizeDeltaWidth(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaScriptMgr.GetUnityObject(L, 1, typeof(UnityEngine.GameObject));
		// Only one size value is read, in contrast to the XY variant above, which reads two.
		float arg1 = (float)LuaScriptMgr.GetNumber(L, 2);
		GameLogic.CSharpBridge.SetRectTransformSizeDeltaWidth(arg0, arg1);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetAnchoredPositionXY(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 3);
		UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaScriptMgr.GetUnityObject(L, 1, typeof(UnityEngine.GameObject));
		float arg1 = (float)LuaScriptMgr.GetNumber(L, 2);
		float arg2 = (float)LuaScriptMgr.GetNumber(L, 3);
		GameLogic.CSharpBridge.SetAnchoredPositionXY(arg0, arg1, arg2);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetAnchoredPositionX(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaScriptMgr.GetUnityObject(L, 1, typeof(UnityEngine.GameObject));
		float arg1 = (float)LuaScriptMgr.GetNumber(L, 2);
		GameLogic.CSharpBridge.SetAnchoredPositionX(arg0, arg1);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SendTextFilter(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		string arg0 = LuaScriptMgr.GetLuaString(L, 1);
		// The string returned by the bridge is pushed as the result, so Lua receives a separate
		// value and must use it in place of its input.
		string o = GameLogic.CSharpBridge.SendTextFilter(arg0);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int IsContainIllegalWord(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		string arg0 = LuaScriptMgr.GetLuaString(L, 1);
		// The answer comes back to Lua as a boolean, so scripts can use it directly in a
		// condition.
		bool o = GameLogic.CSharpBridge.IsContainIllegalWord(arg0);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Pay(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		// Only the one string argument is forwarded; any result or completion is not returned
		// through this wrapper, which pushes nothing.
		string arg0 = LuaScriptMgr.GetLuaString(L, 1);
		GameLogic.CSharpBridge.Pay(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int AvatarPlayFx(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 1);
		GameLogic.CSharpBridge.AvatarPlayFx(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetSmallEmojiCount(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 0);
		// The int result is pushed as a Lua number.
		int o = GameLogic.CSharpBridge.GetSmallEmojiCount();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int DeleteSmallEmojiText(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		string arg0 = LuaScriptMgr.GetLuaString(L, 1);
		// The string returned by the bridge goes back to Lua as the single result; the string the
		// script passed in is not changed in place.
		string o = GameLogic.CSharpBridge.DeleteSmallEmojiText(arg0);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int IsOnlyChineseAndEnglish(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		string arg0 = LuaScriptMgr.GetLuaString(L, 1);
		// Like IsContainIllegalWord, this reads one string argument and returns one boolean
		// result.
		bool o = GameLogic.CSharpBridge.IsOnlyChineseAndEnglish(arg0);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int IsEditor(IntPtr L)
	{
		// IsEditor, IsPCStandalone, IsWebPlayer and IsEditorDebug share one shape: no arguments
		// and a single boolean result taken from the bridge.
		LuaScriptMgr.CheckArgsCount(L, 0);
		bool o = GameLogic.CSharpBridge.IsEditor();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int IsPCStandalone(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 0);
		bool o = GameLogic.CSharpBridge.IsPCStandalone();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int IsWebPlayer(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 0);
		bool o = GameLogic.CSharpBridge.IsWebPlayer();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int IsEditorDebug(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 0);
		bool o = GameLogic.CSharpBridge.IsEditorDebug();
		LuaScriptMgr.Push(L, o);
		return 1;
	}
}
