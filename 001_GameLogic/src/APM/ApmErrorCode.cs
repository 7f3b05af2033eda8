namespace APM
{
    /// <summary>
    /// Codes are grouped by hundreds: 1000s update, 1100s login, 1200s network, 1300s log levels
    /// and 2000s game. A new code belongs in its group's range, and existing values should stay
    /// fixed so earlier logs still read the same.
    /// </summary>
    public enum ApmErrorCode
	{
		//AEC： ApmErrorCodeType
		//添加新的枚举常量时，请添加注释，方便后续的根据日志排查问题
        //Update
		AEC_UPDATE_FAILED_LOAD_LOCAL_CFG_FILE = 1000,   //加载资源列表第一个文件（全量更新包中的文件）失败
		AEC_UPDATE_FAILED_LOAD_LOCAL_RES_FILE = 1001,   //加载进游戏后比较下载资源文件列表失败（小的补丁包的列表）
		AEC_UPDATE_FAILED_GET_REMOTE_CFG_FILE = 1002,   //更新游戏A是失败，先获取资源列表第一个文件（全量更新包中的文件）
		AEC_UPDATE_FAILED_GET_REMOTE_RES_FILE = 1003,   //在进游戏后，下载资源列表中的资源时失败（从列表中加载）

        //Login
		AEC_LOGIN_FAILED_INIT_SYSTEM = 1100,            //点击开始时加载资源列表失败
		AEC_LOGIN_FAILED_INIT_SDK = 1101,               //启动第三方SDK失败
		AEC_LOGIN_FAILED_LOGIN = 1102,                  //登录SDK进入游戏失败（返回错误验证）
		AEC_LOGIN_FAILED_UPDATE = 1103,                 //进入游戏后，进行后台更新
		AEC_LOGIN_FAILED_SERVER_ERR = 1104,             //登录的服务器出错

        //Network
		AEC_NETWORK_RECONNECT = 1200,                   //开始重连
		AEC_NETWORK_TRY_BGP = 1201,                     //启用bgp地址连接
        AEC_NETWORK_CANNOT_CONNECT_LOGIN = 1202,	    //无法连接login
        AEC_NETWORK_CANNOT_CONNECT_GAME = 1203,         //无法连接game (启动连接，重连，切换线路时整个过程两分钟
        AEC_NETWORK_CONNECT_TIMEOUT = 1204,             //连接网络超时错误
		AEC_NETWORK_SOCKET_ERR_INFO = 1205,				//socket返回的错误信息
        AEC_NETWORK_SOCKET_CLOSE = 1206,				//socket异常断线（掉线不通知服务器的情况）
		AEC_NETWORK_SOCKET_LOSE = 1207,					//socket临时断线（掉线服务器通知的情况）过久无响应被服务器回收资源
		AEC_NETWORK_SOCKET_CLOSE_EXCPET = 1208,			//异常操作导致断线
        AEC_NETWORK_RECONNECT_SUCC = 1209,				//重连接成功
        
        //Game
		AEC_GAME_FAILED_GET_T_INFO = 2000,              //获取同屏人数失败             (已处理)
        AEC_GAME_FAILED_GET_NOTICE = 2001,              //获取公告信息失败             (已处理)
        AEC_GAME_APPLICATION_FOCUS = 2002,              //应用退到后台又返回可能引发错误

        //Log
		AEC_LOG_DEBUG = 1300,                           //LOG_DEBUG
        AEC_LOG_INFO = 1301,                            //LOG_INFO
        AEC_LOG_WARNING = 1302,                         //LOG_WARNING
        AEC_LOG_ERROR = 1303,                           //LOG_ERROR
        AEC_LOG_EXCEPT = 1304,                          //LOG_EXCEPT
        AEC_LOG_CRITICAL = 1305                         //LOG_CRITICAL
	}
}
