namespace Mango
{
    /// <summary>
    /// System definitions: the game's settings, read from the launcher's settings file (StreamingAssets/settings.xml).
    /// </summary>
    public static class SystemDefine
    {
        /// <summary>
        /// 发布工程
        /// </summary>
        public static bool isPublishProject = false;

        /// <summary>
        /// Loads assets from the AssetBundles (else from Resources)
        /// </summary>
        public static bool isForceLoadAssetBundle = false;

        /// <summary>
        /// Loads the xml tables through each data class's SetData (else by reflection)
        /// </summary>
        public static bool isLoadXmlViaSetDataCode = false;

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
        /// The server's address, "ip:port"
        /// </summary>
        public static string serverIpAndPort = string.Empty;

        /// <summary>
        /// 双摇杆操作
        /// </summary>
        public static bool isUseDoubleStick = false;

        /// <summary>
        /// 编辑器中打印RPC日志
        /// </summary>
        public static bool isPrintRpcLogInEditor = false;

        /// <summary>
        /// Reads the settings file.
        /// </summary>
        public static void Init()
        {
            RalvaTix.Utils.LoadSettings(typeof(SystemDefine));
        }
    }
}
