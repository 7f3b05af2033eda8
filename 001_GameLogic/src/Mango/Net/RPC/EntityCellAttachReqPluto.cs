/*
 * Builds the request asking the base app to attach the cell part. The packet holds only the
 * message id, and decoding and handling do nothing.
 */
using System;

namespace Mango.Net.RPC
{
    class EntityCellAttachReqPluto : Pluto
    {
        public EntityCellAttachReqPluto()
        {
        }

        protected override void DoDecode(byte[] data, ref int unLen)
        {
        }

        public override void HandleData()
        {
        }

        public byte[] Encode()
        {
            Push(VUInt16.Instance.Encode(MSGIDType.BASEAPP_CLIENT_CELL_ATTACH_REQ));
            byte[] data = new byte[m_unLen];
            Buffer.BlockCopy(m_szBuff, 0, data, 0, m_unLen);
            EndPluto(data);
            return data;
        }

        internal static Pluto Create()
        {
            return new EntityCellAttachReqPluto();
        }
    }
}
