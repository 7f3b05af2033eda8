using System;
using System.Linq;

namespace RalvaTix
{
    /// <summary>
    /// A version number: dotted numbers such as 1.0.0.1; empty text is 0.0.0.0
    /// </summary>
    public class VersionCode
    {
        readonly int[] parts;

        public VersionCode(string text)
        {
            text = (text ?? string.Empty).Trim();
            if (text.Length == 0)
            {
                text = "0.0.0.0";
            }
            parts = text.Split('.').Select(int.Parse).ToArray();
        }

        /// <summary>
        /// Compares part by part, a missing part counting as 0: below 0 when this is older.
        /// </summary>
        public int Compare(VersionCode other)
        {
            for (int i = 0; i < Math.Max(parts.Length, other.parts.Length); i++)
            {
                int a = i < parts.Length ? parts[i] : 0;
                int b = i < other.parts.Length ? other.parts[i] : 0;
                if (a != b)
                {
                    return a < b ? -1 : 1;
                }
            }
            return 0;
        }

        public override string ToString()
        {
            return string.Join(".", parts);
        }
    }
}
