namespace Mango
{
    /// <summary>
    /// Event keys and result codes that the Pluto decoders raise, written there as Events.X. The string values are
    /// "PlutoEvents.&lt;name&gt;" and "FrameworkEvent.&lt;path&gt;", the keys GameWorld and Lua listen on.
    /// </summary>
    public static class Events
    {
        /// <summary>
        /// Keys of the events raised by the server's replies.
        /// </summary>
        public static class PlutoEvents
        {
            public const string Login = "PlutoEvents.Login";
            public const string BaseLogin = "PlutoEvents.BaseLogin";
            public const string CheckDef = "PlutoEvents.CheckDef";
            public const string ReconnectKey = "PlutoEvents.ReconnectKey";
            public const string EntityAttached = "PlutoEvents.EntityAttached";
            public const string CellAttached = "PlutoEvents.CellAttached";
            public const string AvatarAttriSync = "PlutoEvents.AvatarAttriSync";
            public const string OtherEntityAttriSync = "PlutoEvents.OtherEntityAttriSync";
            public const string AOI = "PlutoEvents.AOI";

            /// <summary>
            /// Server time request and reply.
            /// </summary>
            public static class Timestamp
            {
                public const string Req = "PlutoEvents.Timestamp.Req";
                public const string Resp = "PlutoEvents.Timestamp.Resp";
            }
        }

        /// <summary>
        /// The framework's own events (the same keys as Mango.FrameworkEvent).
        /// </summary>
        public static class FrameworkEvent
        {
            public static class NetworkEvent
            {
                public const string ReconnectKeyNotExist = "FrameworkEvent.NetworkEvent.ReconnectKeyNotExist";
            }
        }

        /// <summary>
        /// The login reply's one byte. Zero is success.
        /// </summary>
        public enum LoginResult : byte
        {
            SUCCESS = 0,
            FAILED = 1,
        }

        /// <summary>
        /// The def check reply's one byte, the same values as Mango.Net.RPC.DefCheckResult.
        /// </summary>
        public enum DefCheckResult : byte
        {
            ENUM_LOGIN_CHECK_SUCCESS = 0,
            ENUM_LOGIN_CHECK_ENTITY_DEF_NOMATCH = 1,
            ENUM_LOGIN_CHECK_NO_SERVICE = 2,
        }
    }
}
