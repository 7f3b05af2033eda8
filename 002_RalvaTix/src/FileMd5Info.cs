/*
 * Pairs a file's MD5 string with its size, both set by the constructor.
 */
namespace RalvaTix
{
    /// <summary>
    /// 文件的md5与大小
    /// </summary>
    public class FileMd5Info
    {
        public string md5;
        public long size;

        public FileMd5Info(string md5, long size)
        {
            this.md5 = md5;
            this.size = size;
        }
    }
}
