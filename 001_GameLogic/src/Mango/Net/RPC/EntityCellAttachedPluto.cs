/*
 * Decodes the cell attach reply: entity id, 16-bit facing, then x and y as signed 32-bit values.
 * Index/value property pairs follow up to the end of the buffer. The indexes are resolved against
 * Pluto.CurrentEntity, which EntityAttachedPluto sets in its HandleData, and the result is raised
 * as CellAttached.
 */
using System;
using System.Collections.Generic;
using Mango;

namespace Mango.Net.RPC
{
    class EntityCellAttachedPluto : Pluto
    {
        public EntityCellAttachedPluto()
        {

        }

        protected override void DoDecode(byte[] data, ref int unLen)
        {
            var cellInfo = new CellAttachedInfo();
            cellInfo.eid = (UInt32)VUInt32.Instance.Decode(data, ref unLen);

            cellInfo.face = (UInt16)VUInt16.Instance.Decode(data, ref unLen);
            var x = (int)VInt32.Instance.Decode(data, ref unLen);
            var y = (int)VInt32.Instance.Decode(data, ref unLen);
            cellInfo.x = x;
            cellInfo.y = y;
            var entity = Net.RPC.Pluto.CurrentEntity;
            // Without a current entity definition, props stays null and only the id, facing and
            // position are filled.
            if (entity != null)
            {
                cellInfo.entity = entity;
                cellInfo.props = new List<EntityPropertyValue>();
                while (unLen < data.Length)
                {
                    var index = VUInt16.Instance.Decode(data, ref unLen);
                    EntityDefProperty prop;
                    // Each value's length comes from its property's VType, so decoding depends on
                    // the definition matching the server's layout.
                    if (entity.Properties.TryGetValue((UInt16)index, out prop))
                    {
                        cellInfo.props.Add(new EntityPropertyValue(prop, prop.VType.Decode(data, ref unLen)));
                    }
                    else
                    {
                        LoggerHelper.Error("index not exists, index=" + index);
                    }
                }
            }
            this.Arguments = new object[]{ cellInfo};
        }

        public override void HandleData()
        {
            var cellInfo = Arguments[0] as CellAttachedInfo;
            EventDispatcher.TriggerEvent(Events.PlutoEvents.CellAttached, cellInfo);
        }
        internal static Pluto Create()
        {
            return new EntityCellAttachedPluto();
        }
    }
}
