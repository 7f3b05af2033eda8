/*
 * Encodes a reconnect key under the key-not-exist message id. When received, it raises the
 * ReconnectKeyNotExist network event and ignores any payload.
 */
using System;
using System.Net.Sockets;
using Mango;

namespace Mango.Net.RPC
{
    public class ReConnectKeyNotExitPluto : Pluto
    {
        public ReConnectKeyNotExitPluto()
        {

        }

        public byte[] Encode(string key)
        {
            // The packet layout is the message id, then the key string.
            Push(VUInt16.Instance.Encode(MSGIDType.CLIENT_RELOGIN_KEY_NOT_EXIT));
            Push(VString.Instance.Encode(key));
            byte[] data = new byte[m_unLen];
            Buffer.BlockCopy(m_szBuff, 0, data, 0, m_unLen);
            EndPluto(data);
            return data;
        }


        protected override void DoDecode(byte[] data, ref int unLen)
        {

        }

        /// <summary>
        /// No payload is decoded, so the event is raised without arguments.
        /// </summary>
        public override void HandleData()
        {
            EventDispatcher.TriggerEvent(Events.FrameworkEvent.NetworkEvent.ReconnectKeyNotExist);
        }
        internal static Pluto Create()
        {
            return new ReConnectKeyNotExitPluto();
        }
    }
}
