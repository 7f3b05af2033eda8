/*
 * Decodes the message that attaches the client to its base entity: a reconnect key, then entity
 * type, entity id, database id and the entity's properties. The key is raised as its own event
 * during decoding. The entity id is stored as the client's own id for later AOI decoding.
 * HandleData records the definition as the current entity before raising EntityAttached.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using Mango;

namespace Mango.Net.RPC
{
    public class EntityAttachedPluto : Pluto
    {
        public EntityAttachedPluto()
        {

        }

        protected override void DoDecode(byte[] data, ref int unLen)
        {
            string key = (string)VString.Instance.Decode(data, ref unLen);
            // This fires during decoding, so listeners get the key before the EntityAttached
            // event.
            EventDispatcher.TriggerEvent(Events.PlutoEvents.ReconnectKey, key);

            var attachedInfo = new BaseAttachedInfo();
            attachedInfo.etype = (UInt16)VUInt16.Instance.Decode(data, ref unLen);
            attachedInfo.eid = (UInt32)VUInt32.Instance.Decode(data, ref unLen);
            attachedInfo.dbid = (UInt64)VUInt64.Instance.Decode(data, ref unLen);
            var entity = DefParser.Instance.GetEntityByID(attachedInfo.etype);
            // Without a definition for the type, entity and props are left unset and no properties
            // are read.
            if (entity != null)
            {
                attachedInfo.entity = entity;
                attachedInfo.props = new List<EntityPropertyValue>();
                while (unLen < data.Length)
                {
                    var index = (UInt16)VUInt16.Instance.Decode(data, ref unLen);
                    EntityDefProperty prop;
                    if (entity.Properties.TryGetValue(index, out prop))
                    {
                        attachedInfo.props.Add(new EntityPropertyValue(prop, prop.VType.Decode(data, ref unLen)));
                    }
                }
            }
            this.Arguments = new object[]{ attachedInfo};
            // The own id is set even when the definition lookup failed.
            Net.RPC.Pluto.m_myselfEntityId = attachedInfo.eid;
        }

        public override void HandleData()
        {
            var attachedInfo = Arguments[0] as BaseAttachedInfo;
            // EntityCellAttachedPluto decodes its properties against CurrentEntity, so this must
            // run before a cell-attached message is decoded.
            Pluto.CurrentEntity = attachedInfo.entity;
            LoggerHelper.Debug("[Login-Step 4/7] S->C EntityAttachedPluto(3):" + attachedInfo.props.ToReadableString());
            EventDispatcher.TriggerEvent(Events.PlutoEvents.EntityAttached, attachedInfo);
        }


        internal static Pluto Create()
        {
            return new EntityAttachedPluto();
        }
    }

}
