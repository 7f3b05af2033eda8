/*
 * Codecs that turn single values into bytes for RPC and read them back, one VObject subclass per
 * wire type, each giving the base its runtime type, VType tag and fixed size (0 for variable
 * length). Encode returns a new array for one value. Decode reads at index and moves index past
 * what it used, so a caller decodes consecutive fields by passing one index through the calls.
 * Numbers go through BitConverter in the machine's byte order, and VLuaTable sends a table's Lua
 * constructor text as a VString and parses it back.
 */
using System;
using System.Globalization;
using System.Text;

namespace Mango.Net.RPC
{
    /// <summary>
    /// u8, decoded as byte.
    /// </summary>
    public class VUInt8 : VObject
    {
        private static readonly VUInt8 m_instance = new VUInt8();

        public VUInt8() : base(typeof(byte), VType.V_UINT8, 1) { }

        public static VUInt8 Instance
        {
            get { return m_instance; }
        }

        public override byte[] Encode(object vValue)
        {
            // Convert.ToByte accepts any convertible value, such as an int or the string "7", and
            // throws OverflowException outside 0..255, e.g. for 300.
            return new byte[] { Convert.ToByte(vValue) };
        }

        public override object Decode(byte[] data, ref int index)
        {
            // The post-increment returns the byte at index and leaves index on the next field.
            return data[index++];
        }
    }

    /// <summary>
    /// i8, decoded as sbyte.
    /// </summary>
    public class VInt8 : VObject
    {
        private static readonly VInt8 m_instance = new VInt8();

        public VInt8() : base(typeof(sbyte), VType.V_INT8, 1) { }

        public static VInt8 Instance
        {
            get { return m_instance; }
        }

        public override byte[] Encode(object vValue)
        {
            // The range is -128..127; the unchecked cast keeps the bits, so -1 is sent as 0xFF and
            // reads back as -1 in Decode.
            return new byte[] { unchecked((byte)Convert.ToSByte(vValue)) };
        }

        public override object Decode(byte[] data, ref int index)
        {
            return unchecked((sbyte)data[index++]);
        }
    }

    /// <summary>
    /// u16, decoded as ushort; Encode takes message ids (MSGIDType) as well as numbers.
    /// </summary>
    public class VUInt16 : VObject
    {
        private static readonly VUInt16 m_instance = new VUInt16();

        public VUInt16() : base(typeof(ushort), VType.V_UINT16, 2) { }

        public static VUInt16 Instance
        {
            get { return m_instance; }
        }

        public override byte[] Encode(object vValue)
        {
            // Convert.ToUInt16 throws OverflowException outside 0..65535, e.g. for 70000 or -1; on
            // a little-endian machine 258 becomes {2, 1}.
            return BitConverter.GetBytes(Convert.ToUInt16(vValue));
        }

        public override object Decode(byte[] data, ref int index)
        {
            ushort v = BitConverter.ToUInt16(data, index);
            // Advancing by the codec's size keeps index on the next field; BitConverter throws if
            // fewer than two bytes remain at index.
            index += 2;
            return v;
        }
    }

    /// <summary>
    /// i32, decoded as int.
    /// </summary>
    public class VInt32 : VObject
    {
        private static readonly VInt32 m_instance = new VInt32();

        public VInt32() : base(typeof(int), VType.V_INT32, 4) { }

        public static VInt32 Instance
        {
            get { return m_instance; }
        }

        public override byte[] Encode(object vValue)
        {
            // A fractional number is rounded to the nearest even integer, so 2.5 is sent as 2.
            return BitConverter.GetBytes(Convert.ToInt32(vValue));
        }

        public override object Decode(byte[] data, ref int index)
        {
            int v = BitConverter.ToInt32(data, index);
            index += 4;
            return v;
        }
    }

    /// <summary>
    /// u32, decoded as uint.
    /// </summary>
    public class VUInt32 : VObject
    {
        private static readonly VUInt32 m_instance = new VUInt32();

        public VUInt32() : base(typeof(uint), VType.V_UINT32, 4) { }

        public static VUInt32 Instance
        {
            get { return m_instance; }
        }

        public override byte[] Encode(object vValue)
        {
            // Negative input such as -1 throws OverflowException rather than wrapping.
            return BitConverter.GetBytes(Convert.ToUInt32(vValue));
        }

        public override object Decode(byte[] data, ref int index)
        {
            uint v = BitConverter.ToUInt32(data, index);
            index += 4;
            return v;
        }
    }

    /// <summary>
    /// i64, decoded as long.
    /// </summary>
    public class VInt64 : VObject
    {
        private static readonly VInt64 m_instance = new VInt64();

        public VInt64() : base(typeof(long), VType.V_INT64, 8) { }

        public static VInt64 Instance
        {
            get { return m_instance; }
        }

        public override byte[] Encode(object vValue)
        {
            return BitConverter.GetBytes(Convert.ToInt64(vValue));
        }

        public override object Decode(byte[] data, ref int index)
        {
            long v = BitConverter.ToInt64(data, index);
            index += 8;
            return v;
        }
    }

    /// <summary>
    /// u64, decoded as ulong.
    /// </summary>
    public class VUInt64 : VObject
    {
        private static readonly VUInt64 m_instance = new VUInt64();

        public VUInt64() : base(typeof(ulong), VType.V_UINT64, 8) { }

        public static VUInt64 Instance
        {
            get { return m_instance; }
        }

        public override byte[] Encode(object vValue)
        {
            // Convert.ToUInt64 also rejects negatives, so a long of -1 cannot be sent as
            // ulong.MaxValue here.
            return BitConverter.GetBytes(Convert.ToUInt64(vValue));
        }

        public override object Decode(byte[] data, ref int index)
        {
            ulong v = BitConverter.ToUInt64(data, index);
            index += 8;
            return v;
        }
    }

    /// <summary>
    /// A u16 byte count, then UTF-8; decoded as string (null is sent as "").
    /// </summary>
    public class VString : VObject
    {
        private static readonly VString m_instance = new VString();

        public VString() : base(typeof(string), VType.V_STR, 0) { }

        public static VString Instance
        {
            get { return m_instance; }
        }

        public override byte[] Encode(object vValue)
        {
            // Null becomes an empty string, and the invariant culture fixes number text, so 1.5 is
            // sent as "1.5" whatever the device's locale.
            return AddLengthHead(Encoding.UTF8.GetBytes(vValue == null ? string.Empty : Convert.ToString(vValue, CultureInfo.InvariantCulture)));
        }

        public override object Decode(byte[] data, ref int index)
        {
            // Reads the length-headed bytes that Encode wrote and decodes them as UTF-8.
            return Encoding.UTF8.GetString(CutLengthHead(data, ref index));
        }
    }

    /// <summary>
    /// A Lua table sent as a VString of its Lua constructor text ({["a"]=1,[1]="x"}); decoded as a Mango.LuaTable
    /// (numbers as double).
    /// </summary>
    public class VLuaTable : VObject
    {
        private static readonly VLuaTable m_instance = new VLuaTable();

        public VLuaTable() : base(typeof(LuaTable), VType.V_LUATABLE, 0) { }

        public static VLuaTable Instance
        {
            get { return m_instance; }
        }

        public override byte[] Encode(object vValue)
        {
            // Null is sent as an empty table; other values use ToString, which for a LuaTable
            // gives the constructor text that the parser below reads.
            return VString.Instance.Encode(vValue == null ? "{}" : vValue.ToString());
        }

        public override object Decode(byte[] data, ref int index)
        {
            string text = (string)VString.Instance.Decode(data, ref index);
            int pos = 0;
            // When the text is not a table at the top, e.g. "5" or an empty string, the result is
            // an empty LuaTable instead of null.
            return ParseValue(text, ref pos) as LuaTable ?? new LuaTable();
        }

        private static object ParseValue(string s, ref int pos)
        {
            SkipSpace(s, ref pos);
            if (pos >= s.Length)
            {
                return null;
            }
            char c = s[pos];
            if (c == '{')
            {
                return ParseTable(s, ref pos);
            }
            if (c == '"' || c == '\'')
            {
                return ParseString(s, ref pos);
            }
            int start = pos;
            // A bare word runs to the next separator or whitespace: in "12,x" it is "12".
            while (pos < s.Length && ",}]=".IndexOf(s[pos]) < 0 && !char.IsWhiteSpace(s[pos]))
            {
                pos++;
            }
            string word = s.Substring(start, pos - start);
            if (word == "true" || word == "false")
            {
                return word == "true";
            }
            if (word == "nil")
            {
                return null;
            }
            double d;
            // Every number becomes a double, so "2" decodes as 2.0; any other word, such as an
            // identifier, stays a string.
            if (double.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out d))
            {
                return d;
            }
            return word;
        }

        private static LuaTable ParseTable(string s, ref int pos)
        {
            var table = new LuaTable();
            // The next positional index, starting at 1 as Lua arrays do.
            int next = 1;
            pos++;
            while (true)
            {
                SkipSpace(s, ref pos);
                // A missing closing brace ends the table at the end of the text instead of
                // failing; otherwise pos steps past '}' so the caller resumes after it.
                if (pos >= s.Length || s[pos] == '}')
                {
                    pos++;
                    return table;
                }
                if (s[pos] == '[')
                {
                    pos++;
                    object key = ParseValue(s, ref pos);
                    SkipSpace(s, ref pos);
                    // The ']' and then the '=' are skipped by position without being checked, so
                    // ["a"]=1 gives key "a" and value 1.
                    pos++;
                    SkipSpace(s, ref pos);
                    pos++;
                    object value = ParseValue(s, ref pos);
                    if (key is string)
                    {
                        table.Add((string)key, true, value);
                    }
                    else
                    {
                        // Non-string keys are doubles here, and invariant conversion turns [1]
                        // back into the number key "1", matching LuaTable.Add(int, ...).
                        table.Add(Convert.ToString(key, CultureInfo.InvariantCulture), false, value);
                    }
                }
                else
                {
                    int save = pos;
                    object value = ParseValue(s, ref pos);
                    SkipSpace(s, ref pos);
                    // A bare word followed by '=' is a name key, as in {a=1}; the check at save
                    // keeps a quoted "a" from counting, and numbers never match because they parse
                    // as doubles.
                    if (pos < s.Length && s[pos] == '=' && value is string && s[save] != '"' && s[save] != '\'')
                    {
                        pos++;
                        table.Add((string)value, true, ParseValue(s, ref pos));
                    }
                    else
                    {
                        table.Add(next++, value);
                    }
                }
                SkipSpace(s, ref pos);
                // Both ',' and ';' separate fields, and a trailing one before '}' is accepted.
                if (pos < s.Length && (s[pos] == ',' || s[pos] == ';'))
                {
                    pos++;
                }
            }
        }

        private static string ParseString(string s, ref int pos)
        {
            char quote = s[pos++];
            var sb = new StringBuilder();
            while (pos < s.Length && s[pos] != quote)
            {
                char c = s[pos++];
                if (c == '\\' && pos < s.Length)
                {
                    c = s[pos++];
                    // Only \n, \r and \t are translated; any other escaped character is kept, so
                    // \" and \\ give " and \, undoing LuaTable.Quote.
                    c = c == 'n' ? '\n' : c == 'r' ? '\r' : c == 't' ? '\t' : c;
                }
                sb.Append(c);
            }
            // Skips the closing quote; an unterminated string steps past the end, which the
            // callers' length checks handle.
            pos++;
            return sb.ToString();
        }

        private static void SkipSpace(string s, ref int pos)
        {
            while (pos < s.Length && char.IsWhiteSpace(s[pos]))
            {
                pos++;
            }
        }
    }
}
