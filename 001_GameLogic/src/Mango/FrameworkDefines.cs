/*
 * Framework-level constants and contracts: asset bundle load states; event name strings for
 * network, screen and time notices; a scene loading helper contract; an initialization stage flag;
 * and a state machine contract with its motion state keys.
 */
namespace Mango
{
    public enum AssetBundleLoadState
    {
        Unload = 0,
        Loading = 1,
        Loaded = 2,
    }

    public static class FrameworkEvent
    {
        public static class NetworkEvent
        {
            public const string KeepAliveTimeout = "FrameworkEvent.NetworkEvent.KeepAliveTimeout";
            public const string TriggerNetworkNotStableTip = "FrameworkEvent.NetworkEvent.TriggerNetworkNotStableTip";
            public const string ReconnectKeyNotExist = "FrameworkEvent.NetworkEvent.ReconnectKeyNotExist";
        }

        public static class ScreenEvent
        {
            public const string ResolutionChanged = "FrameworkEvent.ScreenEvent.ResolutionChanged";
        }

        public static class TimeEvent
        {
            public const string Tick = "FrameworkEvent.TimeEvent.Tick";
            public const string SecondPast = "FrameworkEvent.TimeEvent.OneSecondPast";
            public const string GetServerOpenTimeReq = "FrameworkEvent.TimeEvent.GetServerOpenTime";
            public const string GetServerTimeStampReq = "FrameworkEvent.TimeEvent.GetServerTimeStamp";
            public const string GetServerTimeEscapeReq = "FrameworkEvent.TimeEvent.GetServerTimeEscapeReq";
            public const string GetServerTimeZoneReq = "FrameworkEvent.TimeEvent.GetServerTimeZone";
            /// <summary>
            /// Each of these three aliases holds the same string as its Req constant, so a listener
            /// bound to either name receives both. GetServerTimeEscapeReq has no such alias.
            /// </summary>
            public const string GetServerOpenTime = GetServerOpenTimeReq;
            public const string GetServerTimeStamp = GetServerTimeStampReq;
            public const string GetServerTimeZone = GetServerTimeZoneReq;
        }
    }

    public interface ILoadSceneHelper
    {
        string GetSceneName(uint sceneId);
        void OnLoadSceneFinished(uint sceneId);
    }

    /// <summary>
    /// The stages rise in value, so a test such as flag &lt; finished covers both uninitalized and
    /// initalizing.
    /// </summary>
    public enum InitFlag
    {
        uninitalized = 0,
        initalizing = 1,
        finished = 2,
    }
}

namespace Mango.FSM
{
    public interface IState
    {
        /// <summary>
        /// Each call takes the entity plus a params array, so callers may pass any number of extra
        /// arguments; with none, args is an empty array, not null.
        /// </summary>
        void Enter(GameLogic.EntityBase entity, params object[] args);
        void Exit(GameLogic.EntityBase owner, params object[] args);
        void Process(GameLogic.EntityBase owner, params object[] args);
    }

    public static class MotionState
    {
        public const string IDLE = "idle";
        public const string WALKING = "walking";
        public const string DEAD = "dead";
        public const string ATTACKING = "attacking";
        public const string CHARGING = "charging";
        public const string HIT = "hit";
        public const string COMMON_SKILL = "commonSkill";
    }
}
