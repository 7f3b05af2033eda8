/*
 * Sends an MD5 check of definition data to the login app. The one-byte reply is turned into a
 * DefCheckResult and raised as the CheckDef event.
 */
using System;
using System.Net.Sockets;
using Mango;
using UnityEngine;

namespace Mango.Net.RPC
{
    public class CheckDefMD5Pluto : Pluto
    {
        public CheckDefMD5Pluto()
        {

        }


        public byte[] Encode(byte[] bytes)
        {
            Push(VUInt16.Instance.Encode(MSGIDType.LOGINAPP_CHECK));
            // The hash of the given bytes is formatted by Utils.FormatMD5 and sent as a string,
            // followed by a fixed byte of 1.
            var md5 = Utils.FormatMD5(bytes);
            Push(VString.Instance.Encode(md5));
            Push(VUInt8.Instance.Encode(1));
            byte[] data = new byte[m_unLen];
            Buffer.BlockCopy(m_szBuff, 0, data, 0, m_unLen);
            EndPluto(data);
            return data;
        }

 
        protected override void DoDecode(byte[] data, ref int unLen)
        {
            FuncName = MSGIDType.CLIENT_CHECK_RESP.ToString();
            Arguments = new object[1];
            Arguments[0] = VUInt8.Instance.Decode(data, ref unLen);
        }

        public override void HandleData()
        {
            // The boxed reply is unboxed as byte before the enum cast, so this works only if
            // VUInt8 decoding produced a boxed byte.
            var result = (Events.DefCheckResult)(byte)Arguments[0];
            EventDispatcher.TriggerEvent(Events.PlutoEvents.CheckDef, result);
        }

        internal static Pluto Create()
        {
            return new CheckDefMD5Pluto();
        }
    }
}
