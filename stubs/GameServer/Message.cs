// Stand-in for the game server: the messages it sends, built with the client's own codecs.
using System.Collections.Generic;
using Mango.Net.RPC;

namespace GameServer
{
    /// <summary>
    /// One server → client message: [u16 id][fields], each field encoded by a codec of Mango.Net.RPC.
    /// </summary>
    public class Message
    {
        private readonly List<byte> bytes = new List<byte>();

        public Message(MSGIDType id)
        {
            Add(VUInt16.Instance, id);
        }

        /// <summary>
        /// Appends one field.
        /// </summary>
        public Message Add(VObject codec, object value)
        {
            bytes.AddRange(codec.Encode(value));
            return this;
        }

        /// <summary>
        /// Appends {u16 index, value} for each named property of def found in values (by Properties, or by
        /// AOIProperties when aoi), in index order, after their u16 count when withCount (the AOI entries' form).
        /// </summary>
        public Message AddProps(EntityDef def, IDictionary<string, object> values, bool aoi, bool withCount)
        {
            var props = aoi ? def.AOIProperties : def.Properties;
            var indexes = new List<ushort>();
            foreach (var kv in props)
            {
                if (values.ContainsKey(kv.Value.Name))
                {
                    indexes.Add(kv.Key);
                }
            }
            indexes.Sort();
            if (withCount)
            {
                Add(VUInt16.Instance, indexes.Count);
            }
            foreach (ushort index in indexes)
            {
                Add(VUInt16.Instance, index);
                Add(props[index].VType, values[props[index].Name]);
            }
            return this;
        }

        public byte[] ToArray()
        {
            return bytes.ToArray();
        }
    }
}
