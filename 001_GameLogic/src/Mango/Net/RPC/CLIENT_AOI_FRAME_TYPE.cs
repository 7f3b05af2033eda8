/*
 * Numbered kinds of client AOI frame: unknown, new and update.
 */
using UnityEngine;
namespace Mango.Net.RPC
{
    public enum CLIENT_AOI_FRAME_TYPE
    {
        UNKNOWN = 0,
        NEW = 1,
        UPDATE = 2,
    }
}
