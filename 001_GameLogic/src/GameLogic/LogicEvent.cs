/*
 * Event name strings grouped by topic in nested static classes. Each group joins its own PREFIX to
 * a suffix at compile time, so every name is a constant that can be used in switch cases. The same
 * suffix under two groups still gives two distinct names.
 */
namespace GameLogic
{
    public static class LogicEvent
    {
        public static class BattleEvent
        {
            private const string PREFIX = "LogicEvent.BattleEvent.";
        }

        public static class LoginEvent
        {
            private const string PREFIX = "LogicEvent.LoginEvent.";
            public const string ENTITY_ATTACH_OK = PREFIX + "EntityAttachOK";
            public const string ENTITY_ATTACH_FAIL = PREFIX + "EntityAttachFail";
            /// <summary>
            /// The string ends in EntityLoaded, not EntityFinish, so a listener must match this
            /// constant and not a name typed by hand.
            /// </summary>
            public const string ENTITY_FINISH = PREFIX + "EntityLoaded";
            public const string START_GAME = PREFIX + "START_GAME";
        }

        public static class PingEvent
        {
            private const string PREFIX = "LogicEvent.PingEvent.";
            /// <summary>
            /// The value is LogicEvent.PingEvent.RefreshFPS. It differs from
            /// SettingEvent.RefreshFPS only by its prefix, so each event reaches only its own
            /// listeners.
            /// </summary>
            public const string RefreshPing = PREFIX + "RefreshFPS";
        }

        public static class PropertyEvent
        {
            private const string PREFIX = "LogicEvent.PropertyEvent.";
            public const string DiamChanged = PREFIX + "DiamondValueChanged";
            public const string GoldChanged = PREFIX + "GoldValueChanged";
            public const string ScoreChanged = PREFIX + "ScoreValueChanged";
            public const string DefaultListIDChanged = PREFIX + "DefaultListIDChanged";
            public const string WeaponChanged = PREFIX + "WeaponChanged";
            public const string MinorWeaponChange = PREFIX + "MinorWeaponChange";
            public const string NickNameChanged = PREFIX + "NickNameChanged";
            public const string AvatarIconChanged = PREFIX + "AvatarIconChanged";
            public const string AvatarGrassChanged = PREFIX + "AvatarGrassChanged";
        }

        public static class SceneEvent
        {
            private const string PREFIX = "LogicEvent.SceneEvent.";
            public const string SceneIdChanged = PREFIX + "SceneIdChanged";
            /// <summary>
            /// The strings differ from the member names: this one ends in OldSceneUnloded, and
            /// AfterSceneLoaded ends in NewSceneLoaded.
            /// </summary>
            public const string BeforeSceneUnload = PREFIX + "OldSceneUnloded";
            public const string AfterSceneLoaded = PREFIX + "NewSceneLoaded";
            public const string EntityEnterWorld = PREFIX + "NewEntityEnteredWorld";
            public const string EntityLeaveWorld = PREFIX + "EntityLeaveWorld";
        }

        public static class SettingEvent
        {
            private const string PREFIX = "LogicEvent.SettingEvent.";
            public const string GameQualitySwitch = PREFIX + "GameQualitySwitch";
            public const string RefreshFPS = PREFIX + "RefreshFPS";
        }
    }
}
