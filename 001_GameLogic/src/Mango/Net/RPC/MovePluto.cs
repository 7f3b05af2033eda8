/*
 * Builds a move request: after the message id come a 16-bit facing and x, y as signed 32-bit
 * values. The client only sends this message, so decoding and handling do nothing.
 */
using System;

namespace Mango.Net.RPC
{
    public class MovePluto : Pluto
    {
        public MovePluto()
        {

        }
        public byte[] Encode(ushort face, int x, int y)
        {
            Push(VUInt16.Instance.Encode(MSGIDType.BASEAPP_CLIENT_MOVE_REQ));
            Push(VUInt16.Instance.Encode(face));
            // The wire layout is face, x, y in exactly this order.
            Push(VInt32.Instance.Encode(x));
            Push(VInt32.Instance.Encode(y));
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
            return new MovePluto();
        }
    }
}
