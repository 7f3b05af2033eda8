/*
 * Sends the login token to the base app and decodes the reply, which is an address, a port and a
 * key. Handling logs login step 2 and raises the BaseLogin event with those three values.
 */
using System;
using System.Net.Sockets;
using Mango;
using UnityEngine;

namespace Mango.Net.RPC
{
    public class BaseLoginPluto : Pluto
    {
        public BaseLoginPluto()
        {

        }

        public byte[] Encode(string token)
        {
            // The message id is followed by the token as a string.
            Push(VUInt16.Instance.Encode(MSGIDType.BASEAPP_CLIENT_LOGIN));
            Push(VString.Instance.Encode(token));
            byte[] data = new byte[m_unLen];
            Buffer.BlockCopy(m_szBuff, 0, data, 0, m_unLen);
            EndPluto(data);
            return data;
        }

        protected override void DoDecode(byte[] data, ref int unLen)
        {
            FuncName = MSGIDType.CLIENT_NOTIFY_ATTACH_BASEAPP.ToString();
            Arguments = new object[3];
            // The reply layout is string, 16-bit unsigned, string, read in that order into
            // Arguments.
            Arguments[0] = VString.Instance.Decode(data, ref unLen);
            Arguments[1] = VUInt16.Instance.Decode(data, ref unLen);
            Arguments[2] = VString.Instance.Decode(data, ref unLen);
        }

        public override void HandleData()
        {
            var ip = Arguments[0] as string;
            // The port is unboxed as UInt16 first because that is the boxed type the decoder
            // stored; casting the boxed object straight to int would throw.
            int port = (UInt16)Arguments[1];
            var key = Arguments[2] as string;

            LoggerHelper.Debug("[Login-Step 2/7] S->C BaseLoginPluto(2), args=" + Arguments.ToReadableString());
            try
            {
                // Any exception thrown by an event listener is logged here instead of leaving the
                // handler.
                EventDispatcher.TriggerEvent<string, int, string>(Events.PlutoEvents.BaseLogin, ip, port, key);
            }
            catch (global::System.Exception ex)
            {
                LoggerHelper.Except(ex);
            }

        }
        internal static Pluto Create()
        {
            return new BaseLoginPluto();
        }
    }
}
