/*
 * Builds a time request to the base app: the message id, then a request-type byte. Decoding and
 * handling are empty because the client only sends this message.
 */
using System;
using System.Net.Sockets;
using Mango;

namespace Mango.Net.RPC
{
    public class TimeStampReqPluto : Pluto
    {
        /// <summary>
        /// This is the only request type this encoder ever writes.
        /// </summary>
        private const byte REQ_TYPE_TIMESTAMP = 1;
        public TimeStampReqPluto()
        {

        }

        public byte[] Encode()
        {
            Push(VUInt16.Instance.Encode(MSGIDType.BASEAPP_CLIENT_TIME_REQ));
            Push(VUInt8.Instance.Encode(REQ_TYPE_TIMESTAMP));
            byte[] data = new byte[m_unLen];
            Buffer.BlockCopy(m_szBuff, 0, data, 0, m_unLen);
            EndPluto(data);
            return data;
        }


        protected override void DoDecode(byte[] data, ref int unLen)
        {
        }

        public override void HandleData()
        {
        }

        internal static Pluto Create()
        {
            return new TimeStampReqPluto();
        }
    }
}
