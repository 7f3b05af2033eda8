/*
 * Every message id on the RPC link, as one ushort enum. Ids 1 to 50 are client and server
 * messages. The SERVER_ members number server kinds from 0. Each kind shifted left by 12 gives the
 * base of a 4096-wide block for messages sent to that kind of server. From any block id, id >> 12
 * gives the server kind and id & 0xFFF gives the offset inside the block. This holds only while
 * offsets stay below 4096.
 */
using UnityEngine;

namespace Mango.Net.RPC
{
    /// <summary>
    /// The ushort base caps every value at 65535. The largest value here,
    /// CROSSSERVER_SS2CC_SEND_MSG, is 10 &lt;&lt; 12 plus 14, which is 40974.
    /// </summary>
    public enum MSGIDType : ushort
    {
        /// < 1 ~ 50 for client and server
        CLIENT_LOGIN_RESP = 1,                              // 登入回应
        CLIENT_NOTIFY_ATTACH_BASEAPP = 2,                   //通知角色entity所在的baseapp
        CLIENT_ENTITY_ATTACHED = 3,                         //通知角色空间已attach
        CLIENT_AVATAR_ATTRI_SYNC = 4,                       //通知角色属性同步
		CLIENT_RPC_RESP = 5,                                //RPC回应
        CLIENT_ENTITY_POS_SYNC = 6,                         //角色坐标同步
        CLIENT_AOI_ENTITIES = 8,                            //进入AOI
        CLIENT_AOI_NEW_ENTITY = 9,                          //视野内的新entity
        CLIENT_ENTITY_CELL_ATTACHED = 10,                   //通知client 某个entity创建了cellentity
        CLIENT_OTHER_ENTITY_ATTRI_SYNC = 11,                //其他对象属性更新
        CLIENT_OTHER_ENTITY_POS_SYNC = 12,                  //其他对象位置更新
        CLIENT_OTHER_ENTITY_MOVE_REQ = 13,                  //其他对象移动请求
        CLIENT_AOI_DEL_ENTITY = 15,                         //删除视野内的非玩家实体
        CLIENT_ENTITY_POS_TELEPORT = 18,                    //玩家坐标瞬移同步
        CLIENT_CHECK_RESP = 20,                             //发送def验证的回包结果 
        CLIENT_RELOGIN_KEY_NOT_EXIT = 21,                   //重连时key不存在 
        CLIENT_NOTIFY_MULTILOGIN = 22,                      //通知顶号的客户端 可能异地登录
        CLIENT_AOI = 23,                                    //角色AOI判定的同步数据 上车等
		CLIENT_TIME_RESP = 24,								// 时间回应
        /// <summary>
        /// LOGINAPP_CHECK at 30 and LOGINAPP_LOGIN at 31 are small client ids, separate from the
        /// LOGINAPP_ block based at 4096.
        /// </summary>
        LOGINAPP_CHECK = 30,                                //login验证时间同步
        LOGINAPP_LOGIN = 31,                                //login验证账户
        BASEAPP_CLIENT_LOGIN = 32,                          //角色登陆请求
        BASEAPP_CLIENT_RPCALL = 33,                         //角色RPC请求
        BASEAPP_CLIENT_MOVE_REQ = 34,                       //角色移动请求
        BASEAPP_CLIENT_RPC2CELL_VIA_BASE = 35,              //角色业务逻辑请求
        BASEAPP_CLIENT_CELL_ATTACH_REQ = 36,                //角色attach唯一的cell
        BASEAPP_CLIENT_RELOGIN = 37,                        //角色重连回服务器
        BASEAPP_CLIENT_START_FRAME = 38,                    //角色开始进入游戏帧同步请求
		BASEAPP_CLIENT_TIME_REQ = 39,			            // 客户端请求服务器的时间

        /// <summary>
        /// Client and server ids in use reach at most 39, below this bound of 50.
        /// </summary>
        MAX_CLIENT_SERVER_MSGID = 50,  //1 = 50 for client and server

        //每一个serverID可用范围为100个，如 SERVER_LOGINAPP ～ SERVER_LOGINAPP + 99， L
        //类型相同的server 为一个组，同一个总类的（目前仅有multi）可以收发其他多个server消息，
        //如一个test server 可以收发自己的消息，也可以收发baseapp的消息，这种情况下
        //同一个组的服务ID要一样，如两个baseapp，又各挂载多个test服务
        SERVER_NONE = 0,
        /// <summary>
        /// Because SERVER_NONE is set to 0, these members count up from 1 and not from 51: LOGINAPP
        /// 1, BASEAPPMGR 2, DBMGR 3, TIMERD 4, LOG 5, BASEAPP 6, CELLAPP 7, CLIENT 8, CROSSCLIENT
        /// 9, CROSSSERVER 10 and MULTI_MIN_ID 11.
        /// </summary>
        SERVER_LOGINAPP,
        /// <summary>
        /// These values equal client ids 1 to 11. A raw 2 cast to MSGIDType is both
        /// CLIENT_NOTIFY_ATTACH_BASEAPP and SERVER_BASEAPPMGR, and ToString may print either name.
        /// </summary>
        SERVER_BASEAPPMGR,
        /// <summary>
        /// DBMGR is 3, so its block at 12288 comes before BASEAPP's at 24576, even though the
        /// MSGTYPE_ lines list it later.
        /// </summary>
        SERVER_DBMGR,
        SERVER_TIMERD,
        SERVER_LOG,
        SERVER_BASEAPP,
        SERVER_CELLAPP,
        /// <summary>
        /// CLIENT, TIMERD and MULTI_MIN_ID get no MSGTYPE_ block below, so no member uses the
        /// ranges at 4 &lt;&lt; 12, 8 &lt;&lt; 12 or 11 &lt;&lt; 12.
        /// </summary>
        SERVER_CLIENT,
        SERVER_CROSSCLIENT,
        SERVER_CROSSSERVER,

        /// <summary>
        /// MULTI_MIN_ID is 11, one past CROSSSERVER, so its value moves if a server kind is
        /// inserted before it.
        /// </summary>
        SERVER_MULTI_MIN_ID,
        /// <summary>
        /// Set to 100 explicitly, so it does not continue the 0 to 11 count above it.
        /// </summary>
        SERVER_MAILBOX_RESERVE_SIZE = 100,  //MAILBOX大小预留100

        //各主服务目标消息类型枚举定义
        MSGTYPE_LOGINAPP = SERVER_LOGINAPP << 12,                    //发给登陆服
        /// <summary>
        /// Each block base is the server kind shifted by 12: LOGINAPP 1 &lt;&lt; 12 is 4096,
        /// BASEAPPMGR 8192, BASEAPP 24576, CELLAPP 28672, DBMGR 12288, LOG 20480, CROSSCLIENT 36864
        /// and CROSSSERVER 40960.
        /// </summary>
        MSGTYPE_BASEAPPMGR = SERVER_BASEAPPMGR << 12,                 //发给baseappmgr
        MSGTYPE_BASEAPP = SERVER_BASEAPP << 12,                      //发给baseapp
        MSGTYPE_CELLAPP = SERVER_CELLAPP << 12,                      //发给cellapp
        MSGTYPE_DBMGR = SERVER_DBMGR << 12,                          //发给dbmgrapp
        MSGTYPE_LOG = SERVER_LOG << 12,                             //发给日志服
        MSGTYPE_CROSSCLIENT = SERVER_CROSSCLIENT << 12,              //发给跨服客户端
        MSGTYPE_CROSSSERVER = SERVER_CROSSSERVER << 12,               //发给跨服服务器


        // server msg
        LOGINAPP_MODIFY_LOGIN_FLAG = MSGTYPE_LOGINAPP + 6,          //修改登录状态
        /// <summary>
        /// Login server ids start at offset 6 of their block: LOGINAPP_MODIFY_LOGIN_FLAG is 4102
        /// and this one is 4103. Offsets 1 to 5 have no name in this enum.
        /// </summary>
        LOGINAPP_SELECT_ACCOUNT_CALLBACK = MSGTYPE_LOGINAPP + 7,    //查询账号回调
        LOGINAPP_NOTIFY_CLIENT_TO_ATTACH = MSGTYPE_LOGINAPP + 8,    //发送登陆任务cell和baseapp给客户端
        LOGINAPP_FORBIDLOGIN = MSGTYPE_LOGINAPP + 9,                //{} 禁止登录
        LOGINAPP_MODIFY_ONLINE_COUNT = MSGTYPE_LOGINAPP + 10,       //修改在线人数
        LOGINAPP_LOGIN_VERIFY_CALLBACK = MSGTYPE_LOGINAPP + 11,     //登录验证结果处理回调
        LOGINAPP_FORBID_IP_UNTIL_TIME = MSGTYPE_LOGINAPP + 12,      //{IP,公告原因，到期时间time_t }禁止IP登录
        LOGINAPP_FORBID_ACCOUNT_UNTIL_TIME = MSGTYPE_LOGINAPP + 13, //禁止账号登录
        LOGINAPP_NOTIFY_CLIENT_MULTILOGIN = MSGTYPE_LOGINAPP + 14,  //通知被顶号的client
        LOGINAPP_WEBLOGIN = MSGTYPE_LOGINAPP + 15,                  //{callbackHandlerAddr,webUsername,webIP}
        LOGINAPP_CHARGE = MSGTYPE_LOGINAPP + 16,                    //请求充值{ callbackHandlerAddr,accountName,ip,good,amount
        LOGINAPP_CHARGE_RESPONSE = MSGTYPE_LOGINAPP + 17,           //充值回应{errno,resultStr}
        LOGINAPP_CHECK_SERVER_RUNNING = MSGTYPE_LOGINAPP + 18,      //检查服务器组件是否正确启动了


        /// <summary>
        /// Base app manager ids run from 8193 to 8202, offsets 1 to 10.
        /// </summary>
        BASEAPPMGR_REGISTERGLOBALLY = MSGTYPE_BASEAPPMGR + 1,         //相关组件注册到baseappmgr(baseapp/other)
        BASEAPPMGR_CREATEBASE_ANYWHERE = MSGTYPE_BASEAPPMGR + 2,      //任意创建一个base entity
        BASEAPPMGR_CREATEBASE_FROM_DBID_ANYWHERE = MSGTYPE_BASEAPPMGR + 3, //任意从database创建一个base entity
        BASEAPPMGR_CREATEBASE_FROM_NAME_ANYWHERE = MSGTYPE_BASEAPPMGR + 4, //任意从通过绑定的名字找到dbid，再找到base
        BASEAPPMGR_CREATE_CELL_IN_NEW_SPACE = MSGTYPE_BASEAPPMGR + 5, //创建space之后再创建cell
        BASEAPPMGR_SHUTDOWN_SERVERS = MSGTYPE_BASEAPPMGR + 6,         //关闭游戏服务器
        BASEAPPMGR_ON_SERVER_SHUTDOWN = MSGTYPE_BASEAPPMGR + 7,       //某个服务器关闭了，从列表中移除
        BASEAPPMGR_CREATEBASE_FROM_NAME = MSGTYPE_BASEAPPMGR + 8,     //同BASEAPPMGR_CREATEBASE_FROM_NAME_ANYWHERE
        BASEAPPMGR_SHUTDOWN_SERVERS_CALLBACK = MSGTYPE_BASEAPPMGR + 9, //请求gs shutdown的回调
		BASEAPPMGR_CREATEBASE_FROM_KEY_ANYWHERE = MSGTYPE_BASEAPPMGR + 10,      //任意从Redis创建一个base entity
        
        /// <summary>
        /// Base app ids start at 24577, offset 1 of the 24576 block.
        /// </summary>
        BASEAPP_REGISTERGLOBALLY_CALLBACK = MSGTYPE_BASEAPP + 1,        //{addr,componentType} 通告其他serveringroup的组件
        BASEAPP_ADD_GLOBALBASE = MSGTYPE_BASEAPP + 2,                   //base创建时更新addr:base
        BASEAPP_DEL_GLOBALBASE = MSGTYPE_BASEAPP + 3,                   //base析构时从内存map中删除自身
        BASEAPP_INSERT_ENTITY_CALLBACK = MSGTYPE_BASEAPP + 4,           //entity插入后回调
        BASEAPP_SELECT_ENTITY_CALLBACK = MSGTYPE_BASEAPP + 5,           //entity query后的回调
        BASEAPP_UPDATE_ENTITY_CALLBACK = MSGTYPE_BASEAPP + 6,           //entity更新dbid后的回调
        BASEAPP_LOOKUP_ENTITY_CALLBACK = MSGTYPE_BASEAPP + 7,           //entity通过绑定的名字找到dbid,再找到base
        BASEAPP_ENTITY_MULTILOGIN = MSGTYPE_BASEAPP + 8,                //ENTITY_MULTILOGIN通知别的gs顶掉旧的client
        BASEAPP_LOAD_ALL_AVATAR = MSGTYPE_BASEAPP + 9,                  //通知gs启动时加载动态池里的角色（预加载）
        BASEAPP_ON_GET_CELL = MSGTYPE_BASEAPP + 10,                     //向bm注册成功后得到了有效的cell对象
        BASEAPP_CREATE_CELL_VIA_MYCELL = MSGTYPE_BASEAPP + 11,          //向cm注册成功后反馈
        BASEAPP_CREATE_CELL_FAILED = MSGTYPE_BASEAPP + 12,              //cell获取失败time out 或no available
        BASEAPP_LOAD_ENTITIES_OF_TYPE = MSGTYPE_BASEAPP + 13,           //加载某一类entity
        BASEAPP_LOAD_ENTITIES_END_MSG = MSGTYPE_BASEAPP + 14,           //所有entity在baseapp上创建完成的通知
        BASEAPP_ON_LOSE_CELL = MSGTYPE_BASEAPP + 15,                    //onloadcell失败
        BASEAPP_CREATE_BASE_ANYWHERE = MSGTYPE_BASEAPP + 16,            //登录服发来请求         
        /// <summary>
        /// Offsets 17 and 18 are skipped, so this is 24576 + 19 = 24595. Ids in a block are not
        /// contiguous, and code must not assume they are.
        /// </summary>
        BASEAPP_ON_REDIS_HASH_LOAD = MSGTYPE_BASEAPP + 19,              //命令回调
        BASEAPP_CELL_ATTRI_SYNC = MSGTYPE_BASEAPP + 20,                 //cellapp同步角色属性
        BASEAPP_AVATAR_POS_SYNC = MSGTYPE_BASEAPP + 21,                 //cellapp同步角色坐标
        BASEAPP_DEL_DB_CACHE_CALLBACK = MSGTYPE_BASEAPP + 22,           //删除db缓存回调
        BASEAPP_LOOKUP_ENTITY_CALLBACK2 = MSGTYPE_BASEAPP + 23,         //包含了用户名的回调接口
        /// <summary>
        /// BASEAPP_START_FRAME is 24600. 24600 &gt;&gt; 12 gives 6, which is SERVER_BASEAPP, and
        /// the low 12 bits give offset 24.
        /// </summary>
        BASEAPP_START_FRAME = MSGTYPE_BASEAPP + 24,                     //角色开始帧同步

        /// <summary>
        /// These three are plain numbers but fall inside the base app block: 24656 is 24576 + 80,
        /// and the debug pair 24665 and 24666 are offsets 89 and 90, just below
        /// BASEAPP_ENTITY_ATTRI_SYNC at 91. They do not move with MSGTYPE_BASEAPP if SERVER_BASEAPP
        /// is renumbered.
        /// </summary>
        BASEAPP_ENTITY_RPC = 24656,                                     //某个BASE调用了entity的RPC
        BASEAPP_LUA_CONSOLE_DEBUG = 24665,                              //debug
        BASEAPP_LUA_DEBUG = 24666,                                      //debug
        /// <summary>
        /// Offset 91 also appears in the cell app block as CELLAPP_ENTITY_ATTRI_SYNC, 28763; only
        /// the block base tells the two apart.
        /// </summary>
        BASEAPP_ENTITY_ATTRI_SYNC = MSGTYPE_BASEAPP + 91,               //历史遗留
        BASEAPP_CLIENT_RPC_VIA_BASE = MSGTYPE_BASEAPP + 92,             //通过BASE转发RPC
        BASEAPP_TIME_SAVE = MSGTYPE_BASEAPP + 93,                       //定时保存玩家数据		
        BASEAPP_CLIENT_MSG_VIA_BASE = MSGTYPE_BASEAPP + 94,             //通过BASE转发消息
        BASEAPP_ITEMS_LOADING_CALLBACK = MSGTYPE_BASEAPP + 95,          //通用数据加载回调
        BASEAPP_UPDATE_ITEMS_CALLBACK = MSGTYPE_BASEAPP + 96,           //通用数据更新回调
        BASEAPP_TABLE_SELECT_CALLBACK = MSGTYPE_BASEAPP + 97,           //sql数据加载回调
        BASEAPP_BROADCAST_CLIENT_PRC = MSGTYPE_BASEAPP + 98,            //给自己服角色发通知
        BASEAPP_TABLE_UPDATE_BATCH_CB = MSGTYPE_BASEAPP + 99,           //sql批量数据更新回调
        BASEAPP_TABLE_INSERT_CALLBACK = MSGTYPE_BASEAPP + 100,           //sql插入数据回调
        /// <summary>
        /// Offset 101 is skipped, so this is 24576 + 102 = 24678.
        /// </summary>
        BASEAPP_TABLE_EXCUTE_CALLBACK = MSGTYPE_BASEAPP + 102,       //sql执行回调
        BASEAPP_INSERT_ITEMS_CALLBACK = MSGTYPE_BASEAPP + 103,                    //通用插入数据回调
        BASEAPP_CROSSCLIENT_BROADCAST = MSGTYPE_BASEAPP + 104,               //广播跨服客户端
        BASEAPP_TABLE2EXCUTE_RESP = MSGTYPE_BASEAPP + 105,               //table2写回应
        BASEAPP_TABLE2SELECT_RESP = MSGTYPE_BASEAPP + 106,               //table2读回应
        BASEAPP_TABLE2INSERT_RESP = MSGTYPE_BASEAPP + 107,               //table2insert回应
        BASEAPP_CREATE_BASE_FROM_CROSS = MSGTYPE_BASEAPP + 108,          //跨服调用本服base
        BASEAPP_ON_CROSS_RESP = MSGTYPE_BASEAPP + 109,                    //跨服通知onCrossResp
        BASEAPP_CROSS_MULTILOGIN = MSGTYPE_BASEAPP + 110,                //跨服顶号回应
        BASEAPP_ON_CROSS_CLIENT_DEATH = MSGTYPE_BASEAPP + 111,           //跨服Client超时
        BASEAPP_GET_BACK_KEY = MSGTYPE_BASEAPP + 112,               // 跨服服务器调用cbase，返回key
        BASEAPP_ON_GET_BACK_KEY_RESP = MSGTYPE_BASEAPP + 113,       // 跨服服务器调用合服角色获取的回调
        BASEAPP_CC2SS_SEND_MSG = MSGTYPE_BASEAPP + 114,               // 本服调用报名角色发送消息
        /// <summary>
        /// The base app block ends here at offset 115, which is 24691, far below the next block at
        /// 28672.
        /// </summary>
        BASEAPP_SS2CC_SEND_MSG = MSGTYPE_BASEAPP + 115,               //跨服调用本服角色发送消息

        /// <summary>
        /// Cell app ids start at 28673, which is 7 &lt;&lt; 12 plus 1.
        /// </summary>
        CELLAPP_CREATE_CELL_IN_NEW_SPACE = MSGTYPE_CELLAPP + 1,         //接收baseapp发送的loginapp给的创建base的请求命令
        CELLAPP_ENTITY_RPC = MSGTYPE_CELLAPP + 2,                       //cell之间进行RPC调用
        CELLAPP_CREATE_CELL_VIA_MYCELL = MSGTYPE_CELLAPP + 3,           //(dbmgrapp/cellapp) -> cellapp
        CELLAPP_DESTROY_CELLENTITY = MSGTYPE_CELLAPP + 4,               //(dbmgrapp/cellapp) -> cellapp
        CELLAPP_PICKLE_CLIENT_ATTRIS = MSGTYPE_CELLAPP + 5,             //传输cellapp玩家属性-> clinet
        CELLAPP_PICKLE_AOI_ENTITIES = MSGTYPE_CELLAPP + 6,              //传输可视列表信息 
        CELLAPP_CLIENT_MOVE_REQ = MSGTYPE_CELLAPP + 7,                  //baseapp->cellapp转发client的移动请求
        CELLAPP_LOSE_CLIENT = MSGTYPE_CELLAPP + 8,                      //cellapp->cellapp->baseapp client失联　此条消息需要给玩家保留一定挂机时间
        CELLAPP_ON_TIME_MOVE = MSGTYPE_CELLAPP + 9,                     //baseapp->cellapp转发client的移动请求(用于绑定投石车，中间需要一个过程，需要一个回调)
        CELLAPP_SET_VISIABLE = MSGTYPE_CELLAPP + 10,                    //客户端设置自己是否aoi可见
        CELLAPP_CLIENT_OTHERS_MOVE_REQ = MSGTYPE_CELLAPP + 11,          //baseapp->cellapp转发other.client的移动请求
        CELLAPP_GET_CLIENT = MSGTYPE_CELLAPP + 12,                      //base获取regClientAddr
        CELLAPP_START_FRAME = MSGTYPE_CELLAPP + 13,                     //角色启动进入帧同步

        /// <summary>
        /// Plain numbers inside the cell app block: 28761 and 28762 are 28672 + 89 and + 90, the
        /// same offsets as the base app debug pair. They do not follow SERVER_CELLAPP if it is
        /// renumbered.
        /// </summary>
        CELLAPP_LUA_CONSOLE_DEBUG = 28761,                              //debug
        CELLAPP_LUA_DEBUG = 28762,                                      //debug
        CELLAPP_ENTITY_ATTRI_SYNC = MSGTYPE_CELLAPP + 91,               //历史遗留

        /// <summary>
        /// Database manager ids run from 12289 to 12319, and every offset from 1 to 31 has a name.
        /// </summary>
        DBMGR_INSERT_ENTITY = MSGTYPE_DBMGR + 1,                        //插入entity数据
        DBMGR_UPDATE_ENTITY = MSGTYPE_DBMGR + 2,                        //更新entity数据
        DBMGR_DELETE_ENTITY = MSGTYPE_DBMGR + 3,                        //删除entity  
        DBMGR_SELECT_ENTITY = MSGTYPE_DBMGR + 4,                        //查询entity数据
        DBMGR_SELECT_ACCOUNT = MSGTYPE_DBMGR + 5,                       //查询账户
        DBMGR_RAW_SELECT = MSGTYPE_DBMGR + 6,                           //返回查询的数据  
        DBMGR_RAW_MODIFY = MSGTYPE_DBMGR + 7,                           //删除，添加，更新数据 
        DBMGR_RAW_MODIFY_NORESP = MSGTYPE_DBMGR + 8,                    //删除，添加，更新数据，直接回主线程。无需baseapp直接回包

        DBMGR_CREATEBASE = MSGTYPE_DBMGR + 9,                           //DBMGR -> BASEMGR
        DBMGR_CREATEBASE_FROM_DBID = MSGTYPE_DBMGR + 10,                //DBMGR -> BASEMGR
        DBMGR_CREATEBASE_FROM_NAME = MSGTYPE_DBMGR + 11,                //DBMGR -> BASEMGR
        DBMGR_LOAD_ALL_AVATAR = MSGTYPE_DBMGR + 12,                     //加载所有角色列表
        DBMGR_LOAD_ENTITIES_OF_TYPE = MSGTYPE_DBMGR + 13,               //加载所有某一类的entity (一般用这个加载动态实体)
        DBMGR_SHUTDOWN_SERVER = MSGTYPE_DBMGR + 14,                     //服务器关闭
        DBMGR_REDIS_HASH_LOAD = MSGTYPE_DBMGR + 15,                     //hash加载
        DBMGR_REDIS_HASH_SET = MSGTYPE_DBMGR + 16,                      //hash设置
        DBMGR_REDIS_HASH_DEL = MSGTYPE_DBMGR + 17,                      //hash删除
        DBMGR_UPDATE_ENTITY_REDIS = MSGTYPE_DBMGR + 18,                 //更新reids
        DBMGR_DEL_ACCOUNT_CACHE = MSGTYPE_DBMGR + 19,                   //删除账户缓存
        DBMGR_UPDATE_ITEMS = MSGTYPE_DBMGR + 20,                        //更新通用物品
        DBMGR_LOADING_ITEMS = MSGTYPE_DBMGR + 21,                       //加载通用物品
        DBMGR_TABLE_SELECT = MSGTYPE_DBMGR + 22,                        //读取sqlserver数据库
        DBMGR_UPDATE_BATCH = MSGTYPE_DBMGR + 23,                        //批量更新
        DBMGR_TABLE_INSERT = MSGTYPE_DBMGR + 24,                        //insert
        DBMGR_TABLE_EXCUTE = MSGTYPE_DBMGR + 25,
        DBMGR_INCREMENTAL_UPDATE_ITEMS = MSGTYPE_DBMGR + 26,            //增量更新通用数据物品
        DBMGR_TABLE2_SELECT = MSGTYPE_DBMGR + 27, //读表2
        DBMGR_TABLE2_INSERT = MSGTYPE_DBMGR + 28, //写表2
        DBMGR_TABLE2_EXCUTE = MSGTYPE_DBMGR + 29, //写缓存
        DBMGR_CREATEBASE_FROM_KEY = MSGTYPE_DBMGR + 30,       //DBMGR -> BASEMGR  从redis里得到角色
        DBMGR_DEL_DB_CACHE_BY_KEY = MSGTYPE_DBMGR + 31,       //根据key删除db缓存

        /// <summary>
        /// The log block uses offsets 1 to 5, 10 and 11, that is 20481 to 20485, 20490 and 20491.
        /// The OTHER_ names share this SERVER_LOG block.
        /// </summary>
        LOG_INSERT = MSGTYPE_LOG + 1,
        OTHER_HTTP_REQ = MSGTYPE_LOG + 2,//插入日志
        OTHER_ADD_GLOBALBASE = MSGTYPE_LOG + 3,//向bm注册base
        OTHER_YUNYING_API = MSGTYPE_LOG + 4,//与loginapp的http请求进行玩家操作的相关回调交互
        OTHER_CLIENT_RESPONSE = MSGTYPE_LOG + 5,//客户端填写姓名回应 
        OTHER_LOGIN_VERIFY = MSGTYPE_LOG + 10,  //信任登录
        OTHER_PLAT_API = MSGTYPE_LOG + 11,//平台api


        /// <summary>
        /// Cross client ids run from 36865 to 36876, offsets 1 to 12.
        /// </summary>
        CROSSCLIENT_SERVER_RPC_PROXY = MSGTYPE_CROSSCLIENT + 1,        //调用跨服DBASE,CBASE的方法
        CROSSCLIENT_RPC = MSGTYPE_CROSSCLIENT + 2,                     //跨服角色对CBASE发送rpc
        CROSSCLIENT_RESP = MSGTYPE_CROSSCLIENT + 3,                    //落后！跨服服务器响应跨服角色消息
        CROSSCLIENT_BROADCAST = MSGTYPE_CROSSCLIENT + 4,               //跨服客户端广播
        CROSSCLIENT_CROSS_REQ = MSGTYPE_CROSSCLIENT + 5,               //通知跨服服务器落地本服结束本次跨服
        CROSSCLIENT_ON_CROSS_RESP = MSGTYPE_CROSSCLIENT + 6,            //跨服服务器转发baseHandler.onCrossResp
        CROSSCLIENT_DESTROY_CROSS_DATA = MSGTYPE_CROSSCLIENT + 7,      //销毁跨服用的数据（村，地图）
        CROSSCLIENT_GET_BACK_KEY = MSGTYPE_CROSSCLIENT + 8,            // 合服处理的时候，跨服返回key
        CROSSCLIENT_ON_GET_BACK_KEY_RESP = MSGTYPE_CROSSCLIENT + 9,    // 合服处理的时候，跨服返回key，给本服的CBase回应
        CROSSCLIENT_SERVER_AVATAR_RPC = MSGTYPE_CROSSCLIENT + 10,       //调用跨服角色的RPC
        CROSSCLIENT_CC2SS_SEND_MSG = MSGTYPE_CROSSCLIENT + 11,       //向本服角色发送消息
        CROSSCLIENT_SS2CC_SEND_MSG = MSGTYPE_CROSSCLIENT + 12,       //调用跨服角色发送消息


        /// <summary>
        /// Cross server ids run from 40961 to 40974, offsets 1 to 14, the highest values in the
        /// enum.
        /// </summary>
        CROSSSERVER_RPC = MSGTYPE_CROSSSERVER + 1,                                     //跨服客户端对dbase进行rpc
        CROSSSERVER_CLIENT_RPC_PROXY = MSGTYPE_CROSSSERVER + 2,                     //代理某个客户端发送rpc到游戏服务器
        CROSSSERVER_REGISTER_SERVER = MSGTYPE_CROSSSERVER + 3,                       //游戏服务器与跨服服务器握手注册(与multi_server不同,MultiServer
                                                                                     //是多个服务器向LogServer等服务器进行注册,此注册是游戏服务器向跨服服务器进行注册),是游戏向跨服服务器
        CROSSSERVER_CLIENT_RESP_PROXY = MSGTYPE_CROSSSERVER + 4,                       //跨服服务器向相应的gs转发客户端响应
        CROSSSERVER_CLIENT_BC_PROXY = MSGTYPE_CROSSSERVER + 5,                       //跨服服务器向所有的gs转发客户端广播
        CROSSSERVER_CHECK_MD5 = MSGTYPE_CROSSSERVER + 6,                            //跨服服务器更新md5后通知各游戏服务器
        CROSSSERVER_ON_CROSS_REQ = MSGTYPE_CROSSSERVER + 7,         //跨服服务器调用sBaseHandler的OnCrossReq
        CROSSSERVER_ON_CROSS_RESP = MSGTYPE_CROSSSERVER + 8,        //跨服服务器调用sbase.onCrossResp
        CROSSSERVER_DESTROY_CROSS_DATA = MSGTYPE_CROSSSERVER + 9,  //销毁跨服用的数据（村，地图）
        CROSSSERVER_GET_BACK_KEY = MSGTYPE_CROSSSERVER + 10,        // 跨服服务器调用cbase，返回key
        CROSSSERVER_ON_GET_BACK_KEY_RESP = MSGTYPE_CROSSSERVER + 11,     // 跨服服务器调用cbase，返回key的回调
        CROSSSERVER_AVATAR_RPC = MSGTYPE_CROSSSERVER + 12,       //调用合服角色发消息
        CROSSSERVER_CC2SS_SEND_MSG = MSGTYPE_CROSSSERVER + 13,       //向跨服角色发送消息
        CROSSSERVER_SS2CC_SEND_MSG = MSGTYPE_CROSSSERVER + 14,       //调用跨服角色发送消息

    }

}
