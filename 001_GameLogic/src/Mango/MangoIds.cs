namespace Mango
{
    /// <summary>
    /// Codes of the server-time messages (GetServerTimeReq and its reply); sent as ushort, received as byte.
    /// </summary>
    public enum MangoTimeMsgID : byte
    {
        MT_ESCAPE = 0,
        MT_OPENTIME = 1,
        MT_TIMEZONE = 2,
        GET_SERVER_TICK = 3,
        SEND_TIME_STAMP = 4,
    }
}

namespace Mango.Constants
{
    /// <summary>
    /// Which targets a skill may not hit; ITT_ALL lets it hit every target.
    /// </summary>
    public enum InvalidTargetType
    {
        ITT_ALL = 0,
    }
}
