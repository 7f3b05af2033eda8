/*
 * Builds the relogin request to the base app, with the reconnect key as its only field. Received
 * messages of this type are neither decoded nor handled.
 */
using System;
using System.Net.Sockets;
using Mango;
using UnityEngine;

namespace Mango.Net.RPC
{
    public class ReConnectPluto : Pluto
    {
        public ReConnectPluto()
        {

        }

        public byte[] Encode(string key)
        {
            // The layout matches the key-not-exist messages (message id, then key string) but uses
            // the relogin id.
            Push(VUInt16.Instance.Encode(MSGIDType.BASEAPP_CLIENT_RELOGIN));
            Push(VString.Instance.Encode(key));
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
            return new ReConnectPluto();
        }
    }
}
