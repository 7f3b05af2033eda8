/*
 * Decodes the time reply as a one-byte response type and a 32-bit unsigned time. It raises the
 * Timestamp.Resp event with both values.
 */
using System;
using System.Net.Sockets;
using Mango;

namespace Mango.Net.RPC
{
    public class TimeStampRespPluto : Pluto
    {
        public TimeStampRespPluto()
        {

        }

        protected override void DoDecode(byte[] data, ref int unLen)
        {
            var respType = (byte)VUInt8.Instance.Decode(data, ref unLen);
            var time = (UInt32)VUInt32.Instance.Decode(data, ref unLen);
            Arguments = new object[] { respType, time };
        }

        public override void HandleData()
        {
            // Unboxing must use the exact types DoDecode stored, byte and UInt32, because any
            // other cast on the boxed values would throw.
            var respType = (byte)Arguments[0];
            var time = (UInt32)Arguments[1];
            EventDispatcher.TriggerEvent(Events.PlutoEvents.Timestamp.Resp, respType, time);
        }

        internal static Pluto Create()
        {
            return new TimeStampRespPluto();
        }
    }
}
