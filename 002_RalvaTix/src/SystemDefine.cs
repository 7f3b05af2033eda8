namespace RalvaTix
{
    /// <summary>
    /// System definitions: the settings that StreamingAssets/settings.xml holds.
    /// </summary>
    public static class SystemDefine
    {
        /// <summary>
        /// Publish project: the launcher copies the package files, updates them and loads the game from its cache
        /// </summary>
        public static bool isPublishProject = false;

        /// <summary>
        /// 使用SDK
        /// </summary>
        public static bool isUseSdk = false;

        /// <summary>
        /// 下载失败后的重试次数
        /// </summary>
        public static int maxDownloadRetryCount = 2;

        /// <summary>
        /// 配置文件地址
        /// </summary>
        public static string cfg = string.Empty;

        /// <summary>
        /// Reads the settings file.
        /// </summary>
        public static void Init()
        {
            Utils.LoadSettings(typeof(SystemDefine));
        }
    }
}
