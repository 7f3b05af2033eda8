/*
 * Plain data for one server entry parsed from the server list XML. GetInfo returns its description
 * text, and CanLogin checks its status flag.
 */
using RalvaTix;

namespace RalvaTix
{
    /// <summary>
    /// 服务器数据信息
    /// 开区(0,未开启),维护(1),爆满(2),新服(3),推荐(4)
    /// </summary>
    public class ServerInfo
    {
        public ServerInfo()
        {
        }

        public int id { get; set; }
        public string name { get; set; }
        public int zone { get; set; }
        /// <summary>
        /// Status code as listed in the class summary; CanLogin reads it.
        /// </summary>
        public int flag { get; set; }
        public string ip { get; set; }
        public int port { get; set; }
        public string text { get; set; }

        //0-不推荐,1-首个推荐 2-第二个推荐
        public int recommend { get; set; }

        /// <summary>
        /// GetInfo
        /// </summary>
        public string GetInfo()
        {
            // A null text comes back as an empty string, so callers never get null.
            if (text != null && text != string.Empty)
            {
                return text;
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// CanLogin
        /// </summary>
        public bool CanLogin()
        {
            // Blocks only codes 0 (not open) and 1 (maintenance); 2, 3, 4 or any other value
            // allows login.
            return flag != 0 && flag != 1;
        }
    }
}
