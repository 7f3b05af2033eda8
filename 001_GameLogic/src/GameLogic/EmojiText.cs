using System.Collections.Generic;
using UnityEngine.UI;

namespace GameLogic
{
    /// <summary>
    /// A chat text that shows emoji tags ("[1]" to "[40]") as small pictures from the emoji atlas.
    /// </summary>
    public class EmojiText : Text
    {
        /// <summary>
        /// Number of emoji in the atlas.
        /// </summary>
        public static readonly int EmojiCount = 40;

        /// <summary>
        /// Each emoji tag and its picture's index in the atlas.
        /// </summary>
        public static readonly Dictionary<string, int> EmojiIndex = BuildIndex();

        static Dictionary<string, int> BuildIndex()
        {
            Dictionary<string, int> index = new Dictionary<string, int>();
            for (int i = 1; i <= EmojiCount; i++)
            {
                index.Add("[" + i + "]", i - 1);
            }
            return index;
        }
    }
}
