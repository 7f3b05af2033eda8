/*
 * Bind passes the one Lua state pointer to each wrap's Register in turn, with no checks between
 * calls, so an exception from one Register skips every call after it. The calls fall into four
 * runs, and each run is sorted by name; a new run begins wherever the sorting starts over.
 */
using System;

/// <summary>
/// Registers the wraps with Lua, each base type before the types derived from it.
/// </summary>
public static class LuaBinder
{
    /// <summary>
    /// Bind
    /// </summary>
    public static void Bind(IntPtr L)
    {
        // The first run is in ordinal name order, so LuaGameDataItemWrap comes before
        // LuaGameDataWrap because 'I' sorts before 'W'.
        Dict_Int_DataItemWrap.Register(L);
        GameLogic_CSharpBridgeWrap.Register(L);
        GameLogic_EntityBaseWrap.Register(L);
        GameLogic_GameWorldWrap.Register(L);
        GameLogic_LogicEvent_LoginEventWrap.Register(L);
        GameLogic_LogicEvent_PingEventWrap.Register(L);
        GameLogic_LogicEvent_PropertyEventWrap.Register(L);
        GameLogic_LogicEvent_SceneEventWrap.Register(L);
        GameLogic_LogicEvent_SettingEventWrap.Register(L);
        GameLogic_LoginInfoWrap.Register(L);
        GameLogic_LuaActionWrap.Register(L);
        GameLogic_LuaEventDispatcherBridgeWrap.Register(L);
        GameLogic_LuaGameDataControlerWrap.Register(L);
        GameLogic_LuaGameDataItemWrap.Register(L);
        GameLogic_LuaGameDataWrap.Register(L);
        Kvp_Int_DataItemWrap.Register(L);
        Kvp_Int_IntWrap.Register(L);
        LayoutElementWrap.Register(L);
        Mango_GameData_VocationWrap.Register(L);
        Mango_LoggerHelperWrap.Register(L);
        Mango_MangoTimeWrap.Register(L);
        Mango_Net_RPC_DefParserWrap.Register(L);
        Mango_Net_RPC_EntityDefWrap.Register(L);
        Mango_Net_RPC_PlutoEventsWrap.Register(L);
        Mango_Net_RPC_ServerAttriWrap.Register(L);
        Mango_Net_ServerProxyWrap.Register(L);
        Mango_SystemDefineWrap.Register(L);
        NoticeXmlWrap.Register(L);
        ScrollRect_MovementTypeWrap.Register(L);
        TweenUtilsWrap.Register(L);
        // The second run starts here, where sorting restarts at ActorBase. By the class comment,
        // these bases must stay ahead of the types registered after them.
        GameLogic_ActorBaseWrap.Register(L);
        GameLogic_ActorBase_EntityBoxWrap.Register(L);
        GameLogic_EntityFightableWrap.Register(L);
        GameLogic_LuaBehaviourWrap.Register(L);
        Mango_LuaTableWrap.Register(L);
        Mango_Net_RPC_AttachedInfoWrap.Register(L);
        // The third run is sorted again from ActorBox.
        GameLogic_ActorBoxWrap.Register(L);
        GameLogic_EntityBeastWrap.Register(L);
        GameLogic_EntityBoxWrap.Register(L);
        GameLogic_EntityMonsterWrap.Register(L);
        GameLogic_EntityNPCWrap.Register(L);
        GameLogic_EntityPlayerWrap.Register(L);
        Mango_Net_RPC_BaseAttachedInfoWrap.Register(L);
        // The last run goes from ActorAvatar to SoundSystem. A new wrap whose base is registered
        // in an earlier run belongs here.
        GameLogic_ActorAvatarWrap.Register(L);
        GameLogic_EntityAvatarWrap.Register(L);
        GameLogic_SettingSystemWrap.Register(L);
        GameLogic_SoundSystemWrap.Register(L);
    }
}
