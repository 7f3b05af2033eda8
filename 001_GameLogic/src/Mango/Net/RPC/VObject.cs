using System;
using System.Collections.Generic;
using System.Text;

namespace Mango.Net.RPC
{
    /// <summary>
    /// The wire types of the entity definitions (TypeMapping maps the def files' names to them).
    /// </summary>
    public enum VType : byte
    {
        V_TYPE_ERR = 0,
        V_LUATABLE,
        V_STR,
        V_INT8,
        V_UINT8,
        V_INT16,
        V_UINT16,
        V_INT32,
        V_UINT32,
        V_INT64,
        V_UINT64,
        V_FLOAT32,
        V_FLOAT64,
        V_BOOLEAN,
        V_BLOB,
    }

    /// <summary>
    /// A codec of one wire type: Encode gives its bytes (host byte order, as BitConverter), Decode reads them at index
    /// and moves index past them. The codecs are shared singletons (TypeMapping and the Plutos use their Instance).
    /// </summary>
    public abstract class VObject
    {
        private readonly Type m_valueType;
        private readonly VType m_vType;
        private readonly int m_length;

        /// <summary>
        /// A codec of a value type whose encoding takes byteLen bytes (0 when it carries its own length).
        /// </summary>
        protected VObject(Type valueType, VType t, int byteLen)
        {
            m_valueType = valueType;
            m_vType = t;
            m_length = byteLen;
        }

        /// <summary>
        /// A codec made with a value (the codecs' value constructors); the value is not kept.
        /// </summary>
        protected VObject(Type valueType, VType t, object value)
        {
            m_valueType = valueType;
            m_vType = t;
        }

        /// <summary>
        /// The C# type of the decoded values.
        /// </summary>
        public Type VValueType
        {
            get { return m_valueType; }
        }

        /// <summary>
        /// Bytes of one encoded value; 0 for the types that carry a length prefix.
        /// </summary>
        public int VTypeLength
        {
            get { return m_length; }
        }

        /// <summary>
        /// The bytes of one value.
        /// </summary>
        public abstract byte[] Encode(object vValue);

        /// <summary>
        /// Reads one value at index and moves index past it.
        /// </summary>
        public abstract object Decode(byte[] data, ref int index);

        /// <summary>
        /// Reads a u16 length prefix at index and the bytes it counts, moving index past both.
        /// </summary>
        protected static byte[] CutLengthHead(byte[] data, ref int index)
        {
            int length = BitConverter.ToUInt16(data, index);
            index += 2;
            byte[] bytes = new byte[length];
            Buffer.BlockCopy(data, index, bytes, 0, length);
            index += length;
            return bytes;
        }

        /// <summary>
        /// The bytes behind a u16 length prefix (at most 65535).
        /// </summary>
        protected static byte[] AddLengthHead(byte[] bytes)
        {
            if (bytes.Length > ushort.MaxValue)
            {
                throw new ArgumentException("value longer than 65535 bytes: " + bytes.Length);
            }
            byte[] data = new byte[bytes.Length + 2];
            Buffer.BlockCopy(BitConverter.GetBytes((ushort)bytes.Length), 0, data, 0, 2);
            Buffer.BlockCopy(bytes, 0, data, 2, bytes.Length);
            return data;
        }

        /// <summary>
        /// The wire type's name.
        /// </summary>
        public override string ToString()
        {
            return m_vType.ToString();
        }
    }

    /// <summary>
    /// The def files' type names (STRING, UINT32, LUA_TABLE ...) mapped to the shared codecs.
    /// </summary>
    public static class TypeMapping
    {
        private static readonly Dictionary<string, VObject> m_types = new Dictionary<string, VObject>
        {
            { "STRING", VString.Instance },
            { "INT8", VInt8.Instance },
            { "UINT8", VUInt8.Instance },
            { "INT16", VInt16.Instance },
            { "UINT16", VUInt16.Instance },
            { "INT32", VInt32.Instance },
            { "UINT32", VUInt32.Instance },
            { "INT64", VInt64.Instance },
            { "UINT64", VUInt64.Instance },
            { "FLOAT", VFloat.Instance },
            { "FLOAT32", VFloat.Instance },
            { "FLOAT64", VDouble.Instance },
            { "BOOL", VBoolean.Instance },
            { "BLOB", VBLOB.Instance },
            { "LUA_TABLE", VLuaTable.Instance },
        };

        /// <summary>
        /// The codec of a def type name; an unknown name gives VEmpty (no bytes) and a warning.
        /// </summary>
        public static VObject GetVObject(string typeName)
        {
            VObject v;
            if (typeName != null && m_types.TryGetValue(typeName, out v))
            {
                return v;
            }
            LoggerHelper.Warning("unknown def type: " + typeName);
            return VEmpty.Instance;
        }
    }
}
