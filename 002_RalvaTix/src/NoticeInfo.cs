/*
 * Holds the text of one announcement parsed from the notice XML.
 */
namespace RalvaTix
{
    /// <summary>
    /// 公告数据信息
    /// </summary>
    public class NoticeInfo
    {
        public NoticeInfo()
        {
        }

        public string content { get; set; }
    }
}
