/*
 * Network-side constants: AOI entity kinds, the result codes of the entity definition check, and
 * the PlutoEvents name strings.
 */
namespace Mango.Net.RPC
{
    /// <summary>
    /// These kinds run from 1 to 7 and are numbered apart from GameLogic.EntityType, where a
    /// monster is 1000, so a value of one enum cannot be cast to the other.
    /// </summary>
    public enum CLIENT_AOI_ETYPE
    {
        ENTITY_TYPE_PLAYER = 1,
        ENTITY_TYPE_MONSTER = 2,
        ENTITY_TYPE_BULLET = 3,
        ENTITY_TYPE_TRAP = 4,
        ENTITY_TYPE_BEAST = 5,
        ENTITY_TYPE_DROP = 6,
        ENTITY_TYPE_BOMB = 7,
    }

    public enum DefCheckResult : byte
    {
        /// <summary>
        /// Only 0 means success; 1 and 2 name the failure causes.
        /// </summary>
        ENUM_LOGIN_CHECK_SUCCESS = 0,
        ENUM_LOGIN_CHECK_ENTITY_DEF_NOMATCH = 1,
        ENUM_LOGIN_CHECK_NO_SERVICE = 2,
    }

    public static class PlutoEvents
    {
        public const string EntityAttached = "PlutoEvents.EntityAttached";
        /// <summary>
        /// Several values differ from their member names, such as CellAttached here, the AOI
        /// strings of the Frame members and RECONNECT_REFUSE for ReConnectRefuse, so subscribers
        /// must use these constants.
        /// </summary>
        public const string EntityCellAttached = "PlutoEvents.CellAttached";
        public const string FrameAOI = "PlutoEvents.AOI";
        public const string FrameDelete = "PlutoEvents.AOIDelete";
        public const string FrameUpdate = "PlutoEvents.AOIUpdate";
        public const string FrameAdd = "PlutoEvents.AOIAdd";
        public const string FrameAvatarUpdate = "PlutoEvents.AOIAvatarUpdate";
        public const string CheckDef = "PlutoEvents.CheckDef";
        public const string Login = "PlutoEvents.Login";
        public const string BaseLogin = "PlutoEvents.BaseLogin";
        public const string ReconnectKey = "PlutoEvents.ReconnectKey";
        public const string ReConnectRefuse = "PlutoEvents.RECONNECT_REFUSE";
        public const string DefuseLogin = "PlutoEvents.DEFUSE_LOGIN";
        public const string TimestampSyncReq = "PlutoEvents.Timestamp.Req";
        public const string TimestampSyncResp = "PlutoEvents.Timestamp.Resp";
        public const string AvatarAttriSync = "PlutoEvents.AvatarAttriSync";
        public const string OtherAttriSync = "PlutoEvents.OtherEntityAttriSync";
    }
}
