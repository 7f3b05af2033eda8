/*
 * Concrete VObject types for the RPC wire format; each passes its CLR type, VType tag and byte
 * length to the base and keeps one shared Instance. Encode turns a value into bytes, and Decode
 * reads one value from data at index and advances index past what it consumed, so consecutive
 * fields are read by calling the matching Decode in order. Numbers go through BitConverter and so
 * use the machine's byte order, and a blob carries a two-byte length ahead of its bytes.
 */
using System;
using System.Runtime.InteropServices;

namespace Mango.Net.RPC
{
    public class VBLOB : VObject
    {
        private static VBLOB m_instance = new VBLOB();

        public VBLOB() : base(typeof(byte[]),VType.V_BLOB,0) {}
        public VBLOB(object vValue) : base(typeof(byte[]),VType.V_BLOB, vValue) { }

        public static VBLOB Instance
        {
            get { return m_instance; }
        }

        public override byte[] Encode(object vValue)
        {
            // A null or non-byte[] value is sent as an empty blob.
            return AddLengthHead(vValue as byte[] ?? new byte[0]);
        }

        public override object Decode(byte[] data, ref int index)
        {
            // Reads a two-byte length in machine byte order, then that many bytes, so a length of
            // 3 advances index by 5. Blobs are thus limited to 65535 bytes, and data too short for
            // either read makes BlockCopy throw.
            byte[] length = new byte[2];
            Buffer.BlockCopy(data, index, length, 0, 2);
            index += 2;
            int dataLength = BitConverter.ToUInt16(length, 0);
            byte[] vData = new byte[dataLength];
            Buffer.BlockCopy(data, index, vData, 0, dataLength);
            index += dataLength;
            return vData;
        }
    }

    public class VBoolean : VObject
    {
        private static VBoolean m_instance = new VBoolean();

        public VBoolean() : base(typeof(bool),VType.V_BOOLEAN,1) {}
        public VBoolean(object vValue) : base(typeof(bool),VType.V_BOOLEAN, vValue) { }

        public static VBoolean Instance
        {
            get { return m_instance; }
        }

        public override byte[] Encode(object vValue)
        {
            // BitConverter writes a bool as one byte, matching the length 1 given to the base.
            return BitConverter.GetBytes(Convert.ToBoolean(vValue));
        }

        public override object Decode(byte[] data, ref int index)
        {
            byte[] vData = new byte[VTypeLength];
            Buffer.BlockCopy(data, index, vData, 0, VTypeLength);
            index += VTypeLength;
            // Any nonzero byte reads as true.
            return BitConverter.ToBoolean(vData, 0);
        }
    }

    public class VDouble : VObject
    {
        private static VDouble m_instance = new VDouble();

        /// <summary>
        /// Marshal.SizeOf gives 8 for double, so Decode consumes 8 bytes.
        /// </summary>
        public VDouble() : base(typeof(double),VType.V_FLOAT64,Marshal.SizeOf(typeof(double))) {}
        public VDouble(object vValue) : base(typeof(double),VType.V_FLOAT64, vValue) { }

        public static VDouble Instance
        {
            get { return m_instance; }
        }

        public override byte[] Encode(object vValue)
        {
            return BitConverter.GetBytes(Convert.ToDouble(vValue));
        }

        public override object Decode(byte[] data, ref int index)
        {
            byte[] vData = new byte[VTypeLength];
            Buffer.BlockCopy(data, index, vData, 0, VTypeLength);
            index += VTypeLength;
            return BitConverter.ToDouble(vData, 0);
        }
    }

    public class VEmpty : VObject
    {
        private static VEmpty m_instance = new VEmpty();

        public VEmpty() : base(typeof(object),VType.V_TYPE_ERR,1) {}
        public VEmpty(object vValue) : base(typeof(object),VType.V_TYPE_ERR, vValue) { }

        public static VEmpty Instance
        {
            get { return m_instance; }
        }

        public override byte[] Encode(object vValue)
        {
            // Writes nothing.
            return new byte[0];
        }

        public override object Decode(byte[] data, ref int index)
        {
            // Consumes nothing, leaves index unchanged and returns a fresh object each time.
            return new object();
        }
    }

    public class VFloat : VObject
    {
        private static VFloat m_instance = new VFloat();

        public VFloat() : base(typeof(float),VType.V_FLOAT32,Marshal.SizeOf(typeof(float))) {}
        public VFloat(object vValue) : base(typeof(float),VType.V_FLOAT32, vValue) { }

        public static VFloat Instance
        {
            get { return m_instance; }
        }

        public override byte[] Encode(object vValue)
        {
            // Single precision: a double passed in is narrowed by Convert.ToSingle.
            return BitConverter.GetBytes(Convert.ToSingle(vValue));
        }

        public override object Decode(byte[] data, ref int index)
        {
            byte[] vData = new byte[VTypeLength];
            Buffer.BlockCopy(data, index, vData, 0, VTypeLength);
            index += VTypeLength;
            return BitConverter.ToSingle(vData, 0);
        }
    }

    public class VInt16 : VObject
    {
        private static VInt16 m_instance = new VInt16();

        public VInt16() : base(typeof(short),VType.V_INT16,Marshal.SizeOf(typeof(short))) {}
        public VInt16(object vValue) : base(typeof(short),VType.V_INT16, vValue) { }

        public static VInt16 Instance
        {
            get { return m_instance; }
        }

        public override byte[] Encode(object vValue)
        {
            // Convert.ToInt16 throws OverflowException for values outside -32768 to 32767.
            return BitConverter.GetBytes(Convert.ToInt16(vValue));
        }

        public override object Decode(byte[] data, ref int index)
        {
            byte[] vData = new byte[VTypeLength];
            Buffer.BlockCopy(data, index, vData, 0, VTypeLength);
            index += VTypeLength;
            // Consumes two bytes, the size Marshal.SizeOf gives for short.
            return BitConverter.ToInt16(vData, 0);
        }
    }
}
