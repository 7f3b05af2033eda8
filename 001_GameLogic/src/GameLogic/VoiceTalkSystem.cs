using System.Collections.Generic;
using Mango;

namespace GameLogic
{
    /// <summary>
    /// Voice chat and the chat text filter. There is no voice service in this build, so voice chat reports itself
    /// unusable and its calls are logged; the text filter masks the words of its list.
    /// </summary>
    public class VoiceTalkSystem : Singleton<VoiceTalkSystem>
    {
        /// <summary>
        /// Words masked in chat text.
        /// </summary>
        public static readonly List<string> illegalWords = new List<string>();

        /// <summary>
        /// False: there is no voice service.
        /// </summary>
        public static bool CanUseVoiceTalkSystem()
        {
            return false;
        }

        /// <summary>
        /// Ends a recording and sends it; nothing was recorded.
        /// </summary>
        public void SendChat(string text, int channel)
        {
            LoggerHelper.Warning("VoiceTalkSystem: no voice service, chat not sent on channel " + channel, true);
        }

        /// <summary>
        /// Downloads and plays a voice message; there is none to fetch.
        /// </summary>
        public void OnDownLoadAndPlayVoice(string voiceKey)
        {
            LoggerHelper.Warning("VoiceTalkSystem: no voice service, " + voiceKey + " not played", true);
        }

        /// <summary>
        /// Removes old voice files; none are kept.
        /// </summary>
        public void RemoveObsoleteAudio()
        {
        }

        /// <summary>
        /// The text with each listed word replaced by stars.
        /// </summary>
        public string SendTextFilter(string str)
        {
            if (string.IsNullOrEmpty(str))
            {
                return str;
            }
            foreach (string word in illegalWords)
            {
                str = str.Replace(word, new string('*', word.Length));
            }
            return str;
        }

        /// <summary>
        /// True when the text holds a listed word.
        /// </summary>
        public bool IsContainIllegalWord(string str)
        {
            return !string.IsNullOrEmpty(str) && illegalWords.Exists(w => str.Contains(w));
        }
    }
}
