/*
 * Decodes an area-of-interest frame: a 64-bit frame id followed by entity records until the buffer
 * ends. Each record opens with a one-byte operation and a four-byte entity id. Removals end there,
 * while adds and updates go on with a one-byte entity type and a counted list of property
 * index/value pairs. Records are sorted into one AOIFrame, and HandleData raises the AOI event
 * with it.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

namespace Mango.Net.RPC
{
    public class ClientAOIPluto : Pluto
    {
        /// <summary>
        /// These are the operation codes as they appear in the first byte of each record.
        /// </summary>
        private const byte OPERATION_UPDATE = 3;
        private const byte OPERATION_REMOVE = 2;
        private const byte OPERATION_ADD = 1;
        /// <summary>
        /// These are the byte widths of the fixed record fields, read raw by the Get helpers rather
        /// than through the V* codecs.
        /// </summary>
        private const int OPERATION_FLAG_LENGTH = 1;    //操作 位数
        private const int ETYPE_LENGTH = 1;             //实体类别 位数
        private const int EID_LENGTH = 4;               //实体eid 位数
        public ClientAOIPluto()
            : base()
        {

        }

        private static readonly StringBuilder sb = new StringBuilder();
        protected override void DoDecode(byte[] data, ref int unLen)
        {
            UInt64 frameId = (UInt64)VUInt64.Instance.Decode(data, ref unLen);
            AOIFrame frame = new AOIFrame();
            frame.frameID = frameId;

            // Decoding ends when the offset reaches the end of the buffer.
            while (unLen < data.Length)
            {
                var op = GetOperation(data, ref unLen);
                var eid = GetEntityID(data, ref unLen);
                if (op == OPERATION_REMOVE)
                {
                    frame.AddRemoveEntity(eid);
                    continue;
                }
                else if (op == OPERATION_UPDATE || op == OPERATION_ADD)
                {
                    bool isParsedFailed = false;
                    sb.Remove(0, sb.Length);
                    var type = GetEtype(data, ref unLen);
                    var entity = DefParser.Instance.GetEntityByID(type);
                    // If the entity type has no definition, the rest of the buffer is left
                    // unparsed and the frame keeps only the records decoded so far.
                    if (entity != null)
                        ParseAOIProps(data, ref unLen, ref frame, op, eid, type, entity, ref isParsedFailed, op);
                    else
                        break;
                }
            }
            this.Arguments = new object[]{ frame};
        }
        /// <summary>
        /// Reads a 16-bit property count, then up to that many index/value pairs, and stops early
        /// if the buffer ends. For example, a count of 2 with defined indexes 5 and 9 yields two
        /// values.
        /// </summary>
        private static void ParseAOIProps(byte[] data, ref int unLen, ref AOIFrame info, byte op, uint entityID, byte etype, EntityDef entity, ref bool isFailed, byte opCode)
        {
            AOIUpdateInfo updateInfo = null;
            List<EntityPropertyValue> props = new List<EntityPropertyValue>();
            UInt16 propLen = (UInt16)VUInt16.Instance.Decode(data, ref unLen);

            while (unLen < data.Length && propLen > 0)
            {
                propLen--;
                EntityDefProperty aoiProp;
                var index = VUInt16.Instance.Decode(data, ref unLen);
                // Indexes are looked up in AOIProperties, not the full property table. Each
                // property's VType decides how many bytes its value takes.
                if (entity.AOIProperties.TryGetValue((UInt16)index, out aoiProp))
                {
                    props.Add(new EntityPropertyValue(aoiProp, aoiProp.VType.Decode(data, ref unLen)));
                }
            }
            // The info is tagged with both the server frame id and the Unity frame count on which
            // it was decoded.
            updateInfo = new AOIUpdateInfo
            {                
                eid = entityID, 
                etype = etype, 
                entity = entity, 
                props = props, 
                aoiFrameId = info.frameID, 
                aoiReceivedFrame = Time.frameCount
            };
            // Any add or update for the local entity goes to the self slot. This relies on
            // m_myselfEntityId, which EntityAttachedPluto sets while decoding.
            if (entityID == Pluto.m_myselfEntityId)
            {
                info.AddMyselfUpdate(updateInfo);
            }
            else if (opCode == OPERATION_UPDATE)
            {
                info.AddUpdateEntity(updateInfo);
            }
            else if (opCode == OPERATION_ADD)
            {
                info.AddNewEntity(updateInfo);
            }
        }
        public override void HandleData()
        {
            var frame = Arguments[0] as AOIFrame;
            EventDispatcher.TriggerEvent<AOIFrame>(Events.PlutoEvents.AOI, frame);

        }

        internal static Pluto Create()
        {
            return new ClientAOIPluto();
        }


        /// <summary>
        /// Copies len bytes starting at index and advances index past them; Buffer.BlockCopy throws
        /// if fewer bytes remain.
        /// </summary>
        private byte[] ReadBytes(byte[] data, int len, ref int index)
        {
            byte[] bytes = new byte[len];
            Buffer.BlockCopy(data, index, bytes, 0, len);
            index += len;
            return bytes;
        }
        private byte GetOperation(byte[] data, ref int index)
        {
            byte[] opBytes = ReadBytes(data, OPERATION_FLAG_LENGTH, ref index);
            byte result = opBytes[0];
            return result;
        }
        private UInt32 GetEntityID(byte[] data, ref int index)
        {
            byte[] eBytes = ReadBytes(data, EID_LENGTH, ref index);
            // BitConverter reads the id in the platform's native byte order.
            UInt32 eid = BitConverter.ToUInt32(eBytes, 0);
            return eid;
        }
        private byte GetEtype(byte[] data, ref int index)
        {
            byte[] etype = ReadBytes(data, ETYPE_LENGTH, ref index);
            byte type = etype[0];
            return type;
        }
    }
}
