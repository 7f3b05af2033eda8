/*
 * Decodes a property sync for another entity: its id, a one-byte entity type, then index/value
 * pairs until the buffer ends. It raises OtherEntityAttriSync with the collected values.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using Mango;
using UnityEngine;

namespace Mango.Net.RPC
{
    public class OtherAttriSyncPluto : Pluto
    {
        public OtherAttriSyncPluto()
        {
        }

        protected override void DoDecode(byte[] data, ref int unLen)
        {
            AttachedInfo info = new AttachedInfo();
            info.eid = (UInt32)VUInt32.Instance.Decode(data, ref unLen);
            // The type is one byte but is looked up with GetEntityByID as in the AOI decoder. With
            // no definition, the event carries the id and an empty list.
            byte etype = (byte)VUInt8.Instance.Decode(data, ref unLen);
            info.props = new List<EntityPropertyValue>();
            EntityDef entity = DefParser.Instance.GetEntityByID(etype);
            if (entity != null)
            {
                while (unLen < data.Length)
                {
                    var index = VUInt16.Instance.Decode(data, ref unLen);
                    EntityDefProperty prop;
                    // Each property's VType decides how many bytes its value occupies, so decoding
                    // depends on the client definitions matching the server's.
                    if (entity.Properties.TryGetValue((ushort)index, out prop))
                    {
                        info.props.Add(new EntityPropertyValue(prop, prop.VType.Decode(data, ref unLen)));
                    }
                }
            }
            this.Arguments = new object[] { info };
        }

        public override void HandleData()
        {
            AttachedInfo info = Arguments[0] as AttachedInfo;
            EventDispatcher.TriggerEvent(Events.PlutoEvents.OtherEntityAttriSync, info);
        }

        internal static Pluto Create()
        {
            return new OtherAttriSyncPluto();
        }
    }
}
