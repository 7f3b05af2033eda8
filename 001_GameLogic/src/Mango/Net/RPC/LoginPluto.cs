/*
 * Sends login credentials to the login app and turns the one-byte reply into a LoginResult raised
 * as the Login event. Both encoders use the same message id. One writes passport, password and
 * extra arguments as three strings; the other writes any number of strings in the order given.
 */
using System;
using System.Net.Sockets;
using Mango;
using UnityEngine;

namespace Mango.Net.RPC
{
    public class LoginPluto : Pluto
    {
        public LoginPluto()
        {

        }

        public byte[] Encode(string passport, string password, string loginArgs)
        {
            Push(VUInt16.Instance.Encode(MSGIDType.LOGINAPP_LOGIN));
            Push(VString.Instance.Encode(passport));
            Push(VString.Instance.Encode(password));
            Push(VString.Instance.Encode(loginArgs));
            byte[] data = new byte[m_unLen];
            Buffer.BlockCopy(m_szBuff, 0, data, 0, m_unLen);
            EndPluto(data);
            return data;
        }
        /// <summary>
        /// With no arguments the packet holds only the message id. With three strings it produces
        /// the same bytes as the three-parameter overload.
        /// </summary>
        public byte[] Encode(params string[] args)
        {
            Push(VUInt16.Instance.Encode(MSGIDType.LOGINAPP_LOGIN));
            foreach (var one in args)
            {
                Push(VString.Instance.Encode(one));
            }
            byte[] data = new byte[m_unLen];
            Buffer.BlockCopy(m_szBuff, 0, data, 0, m_unLen);
            EndPluto(data);
            return data;
        }

        protected override void DoDecode(byte[] data, ref int unLen)
        {
            FuncName = MSGIDType.CLIENT_LOGIN_RESP.ToString();
            Arguments = new object[1];
            Arguments[0] = VUInt8.Instance.Decode(data, ref unLen);
        }

        public override void HandleData()
        {
            // The reply byte is unboxed as byte and then cast to LoginResult. A value with no
            // matching enum name still passes through as a raw number.
            var result = (Events.LoginResult)(byte)Arguments[0];
            EventDispatcher.TriggerEvent(Events.PlutoEvents.Login, result);
        }

        internal static Pluto Create()
        {
            return new LoginPluto();
        }
    }
}
