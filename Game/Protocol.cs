/*
 * Defines the numeric message IDs and the fixed data layouts for messages exchanged with the
 * login, game, relation, arena and payment sides. Every ID is a static int in _MESSAGE_ID,
 * computed by adding an offset to a base declared above it. The bases stack in order: login and
 * purchase IDs sit just above BEGIN, in-game IDs are grouped by hundreds above
 * CLIENTPRO_GAME_BEGIN, and the relation, arena and buy ranges are chained end to start. The
 * nested classes hold one struct per message, and each message struct except TaskModify starts
 * with an int nMsgID field. Variable-length payloads such as building, friend or ranking data
 * travel as sBuffer fields that pair a length with raw bytes.
 */
using System;
/// <summary>
/// Has no fields or methods of its own. It serves only as a container for the ID table, the buffer
/// struct and the per-subsystem groups of message structs, so every type is reached as
/// Protocol.Something.
/// </summary>
public class Protocol
{
    /// <summary>
    /// Holds only static fields, so no instance is ever needed and each ID is read as
    /// Protocol._MESSAGE_ID.NAME. The fields are static int rather than const, so they cannot be
    /// used as switch case labels and can be reassigned at run time. Static initializers run in
    /// textual order, which is why each field only adds to a base declared above it: a field that
    /// referred to a base declared later would read 0 at that point.
    /// </summary>
    public struct _MESSAGE_ID{
        //传输消息总协议 
        public static int BEGIN = 80000;//这是为了防止其他协议加入会冲突 ，才加这个   
        /// <summary>
        /// The first login IDs step by five (80005, 80010, 80015, 80020, 80025, 80030) rather than
        /// by one. Later login IDs such as 80045 and 80051 fall into the gaps this leaves.
        /// </summary>
        public static int LOGINPRO_FASTREGI = BEGIN + 5;//快速注册  
        public static int LOGINPRO_FASTREGI_ACK = BEGIN + 10;//快速注册
        public static int LOGINPRO_REGISTER = BEGIN + 15;//账号注册请求(用的是手机的账号创建帐号)
        public static int LOGINPRO_REGISTER_ACK = BEGIN + 20;//账号注册返回
        /// <summary>
        /// ENTER is 80025 and ENTER_ACK is 80030. These match the Login._enter request and the
        /// Login._enter_ack reply, which carries only an error code.
        /// </summary>
        public static int LOGINPRO_ENTER = BEGIN + 25;//登录请求                  
        public static int LOGINPRO_ENTER_ACK = BEGIN + 30;//登录回复                
        /// <summary>
        /// CONNINFO is 80045 and matches Login._conninfo, which carries a session ID, a 64-bit user
        /// ID and a server ID. No ack ID exists for it.
        /// </summary>
        public static int LOGINPRO_CONNINFO = BEGIN + 45;//通知用户身份标识  
        /// <summary>
        /// The three platform login requests are 80051, 80054 and 80057. They match
        /// Login._enter_PLATFORM2g, 3g and 4g, each of which carries a different pair of credential
        /// strings.
        /// </summary>
        public static int LOGINPRO_ENTER_PLATFORM2g = BEGIN + 51;//平台请求（2g）    
        public static int LOGINPRO_ENTER_PLATFORM3g = BEGIN + 54;//平台请求（3g）
        public static int LOGINPRO_ENTER_PLATFORM4g = BEGIN + 57;//平台请求（4g）
        /// <summary>
        /// Purchase IDs step by one: BEGINBUY 80060, BEGINBUY_ACK 80061, CHECKBUY 80062,
        /// CHECKBUY_ACK 80063. They match the four structs in Buy, and the trailing comments name a
        /// different peer for the check step.
        /// </summary>
        public static int CLIENTPRO_BEGINBUY = BEGIN + 60;// 立即购买商品请求协议   client -> server  //暂时放在Login服务器  
        public static int CLIENTPRO_BEGINBUY_ACK = BEGIN + 61;// 立即购买商品回复协议  server -> client  
        public static int CLIENTPRO_CHECKBUY = BEGIN + 62;// 购买商品结果请求协议  client -> platform  
        public static int CLIENTPRO_CHECKBUY_ACK = BEGIN + 63;// 购买商品结果回复协议  platform -> client  
        /// <summary>
        /// NOTICE is 80088 and BUG is 80089. They match User.Notice, whose payload is an sBuffer,
        /// and User.Bug, which carries a single text string.
        /// </summary>
        public static int CLIENTPRO_NOTICE = BEGIN + 88;//收到中心服公告    
        public static int CLIENTPRO_BUG = BEGIN + 89;//反馈BUG   
        /// <summary>
        /// VERSION and VERSION_ACK are 80090 and 80091, matching Login._version and
        /// Login._version_ack.
        /// </summary>
        public static int LOGINPRO_VERSION = BEGIN + 90;//验证客户端版本号协议   
        public static int LOGINPRO_VERSION_ACK = BEGIN + 91;//验证客户端版本号回复协议   
        /// <summary>
        /// EXCHANGE and EXCHANGE_ACK are 80097 and 80098, matching User.Exchange, which carries a
        /// code string, and User.Exchange_Ack.
        /// </summary>
        public static int CLIENTPRO_EXCHANGE = BEGIN + 97;//兑换协议                
        public static int CLIENTPRO_EXCHANGE_ACK = BEGIN + 98;//兑换回复协议             
        /// <summary>
        /// HEARTBEAT is 80099, the highest ID below the game base. Login.Heartbeat carries nothing
        /// but nMsgID.
        /// </summary>
        public static int LOGINPRO_HEARTBEAT = BEGIN + 99;//心跳      
        /// <summary>
        /// Equal to 80100. It is a base, not a message. In-game groups add a category offset in
        /// hundreds: building 1xx, user 2xx, soldier 3xx, task 4xx, map 5xx, hero 6xx, arena 7xx,
        /// mail 8xx and activity 9xx. Each group therefore has 99 slots; a user ID given offset 301
        /// would collide with SOLDIER_CREATE.
        /// </summary>
        public static int CLIENTPRO_GAME_BEGIN = BEGIN + 100;//定义游戏协议开始值          
        //1.建筑
        public static int BUILDPRO_CREATE = CLIENTPRO_GAME_BEGIN + 101;//建造建筑请求                    
        public static int BUILDPRO_CREATE_ACK = CLIENTPRO_GAME_BEGIN + 102;//建造建筑回复                 
        public static int BUILDPRO_UPLEVEL = CLIENTPRO_GAME_BEGIN + 103;//建筑升级请求                     
        public static int BUILDPRO_UPLEVEL_ACK = CLIENTPRO_GAME_BEGIN + 104;//建筑升级回复                  
        public static int BUILDPRO_MOVE = CLIENTPRO_GAME_BEGIN + 105;//移动建筑                            
        public static int BUILDPRO_MOVE_ACK = CLIENTPRO_GAME_BEGIN + 106;//移动建筑回复                      
        public static int BUILDPRO_SELL = CLIENTPRO_GAME_BEGIN + 107;//拆除建筑                           
        public static int BUILDPRO_SELL_ACK = CLIENTPRO_GAME_BEGIN + 108;//拆除建筑返回                     
        /// <summary>
        /// GAINS is 80209 and matches Build.Gains. Its reply, Build.Gains_Ack, returns the
        /// collected amount and a time in addition to the building ID.
        /// </summary>
        public static int BUILDPRO_GAINS = CLIENTPRO_GAME_BEGIN + 109;//手动提取资源                       
        public static int BUILDPRO_GAINS_ACK = CLIENTPRO_GAME_BEGIN + 110;// 手动提取资源回复协议         
        //2.用户                                     
        public static int USER_MONEYCHANGE = CLIENTPRO_GAME_BEGIN + 201;//金币改变通知协议                           
        public static int USER_QUEUE = CLIENTPRO_GAME_BEGIN + 202;//队列信息通知协议（广播）                  
        /// <summary>
        /// SYNDATA is 80303 and matches User.synData, the largest layout in this file.
        /// </summary>
        public static int USER_SYNDATA = CLIENTPRO_GAME_BEGIN + 203;//玩家数据通知协议（广播）                  
        public static int USER_CLEW = CLIENTPRO_GAME_BEGIN + 204;//错误提示信息通知协议                             
        /// <summary>
        /// CREATENAME 80305 and CREATENAME_ACK 80306 match User.createname, which sends a nickname,
        /// and User.createname_ack, which returns an error code.
        /// </summary>
        public static int USER_CREATENAME = CLIENTPRO_GAME_BEGIN + 205;//创建角色昵称通知协议                         
        public static int USER_CREATENAME_ACK = CLIENTPRO_GAME_BEGIN + 206;//创建角色昵称通知确定协议                 
        public static int USER_LVEXP = CLIENTPRO_GAME_BEGIN + 207;//玩家等级，经验通知协议（广播）                  
        public static int USER_CLEARUSERQUEUE = CLIENTPRO_GAME_BEGIN + 208;//清除玩家队列                            
        public static int USER_CLEARUSERQUEUE_ACK = CLIENTPRO_GAME_BEGIN + 209;//清除玩家队列回复                      
        public static int USER_ADDUSERQUEUE = CLIENTPRO_GAME_BEGIN + 210;//追加玩家队列                              
        public static int USER_ADDUSERQUEUE_ACK = CLIENTPRO_GAME_BEGIN + 211;//追加玩家队列回复                      
        public static int USER_ADDHEROPRACTICE = CLIENTPRO_GAME_BEGIN + 212;//增加武将练功位请求                        
        public static int USER_ADDHEROPRACTICE_ACK = CLIENTPRO_GAME_BEGIN + 213;//增加武将练功位回复                 
        public static int USER_BUYDRUG = CLIENTPRO_GAME_BEGIN + 214;//购买药品请求                                   
        public static int USER_BUYDRUG_ACK = CLIENTPRO_GAME_BEGIN + 215;//购买药品回复                               
        public static int USER_BUYFIGHTSIGN = CLIENTPRO_GAME_BEGIN + 216;//购买休战符请求                            
        public static int USER_BUYFIGHTSIGN_ACK = CLIENTPRO_GAME_BEGIN + 217;//购买休战符回复                        
        /// <summary>
        /// SETMOPUPMAPEND (80318) is separate from MAP_CANCELMOPUPMAP (80613). Its struct,
        /// User.setmopupmapend, carries no map ID, while GameMap.MopUpMapCencel carries nMapID.
        /// </summary>
        public static int USER_SETMOPUPMAPEND = CLIENTPRO_GAME_BEGIN + 218;//取消扫荡                                  
        public static int USER_SETMOPUPMAPEND_ACK = CLIENTPRO_GAME_BEGIN + 219;//取消扫荡回复                          
        public static int USER_BUYRESPACK = CLIENTPRO_GAME_BEGIN + 220;//购买补给包                                 
        public static int USER_BUYRESPACK_ACK = CLIENTPRO_GAME_BEGIN + 221;//购买补给包回复                         
        public static int USER_FASTCREATESOLDIER = CLIENTPRO_GAME_BEGIN + 222;//快速生产士兵                        
        public static int USER_FASTCREATESOLDIER_ACK = CLIENTPRO_GAME_BEGIN + 223;//快速生产士兵回复      
        /// <summary>
        /// SAVEGUIDE is 80324 and has no ack ID. User.saveguide carries a single int.
        /// </summary>
        public static int USER_SAVEGUIDE = CLIENTPRO_GAME_BEGIN + 224;//更新新手引导                
        public static int USER_BUYSHIELD = CLIENTPRO_GAME_BEGIN + 225;//购买状态护盾               
        public static int USER_BUYSHIELD_ACK = CLIENTPRO_GAME_BEGIN + 226;//购买状态护盾回复         
        public static int USER_GETCOUNTAWARD = CLIENTPRO_GAME_BEGIN + 227;//领取累登奖励             
        public static int USER_GETCOUNTAWARD_ACK = CLIENTPRO_GAME_BEGIN + 228;//领取累登奖励回复         
        public static int USER_GETDAYAWARD = CLIENTPRO_GAME_BEGIN + 229;//领取每日奖励             
        public static int USER_GETDAYAWARD_ACK = CLIENTPRO_GAME_BEGIN + 230;//领取每日奖励回复         
        /// <summary>
        /// SENDMAIL and SENDMAIL_ACK are 80331 and 80332. The incoming side uses MAIL_RECEIVEMAIL
        /// in the mail group, which matches User.receivemail.
        /// </summary>
        public static int USER_SENDMAIL = CLIENTPRO_GAME_BEGIN + 231;//发送私信请求协议                
        public static int USER_SENDMAIL_ACK = CLIENTPRO_GAME_BEGIN + 232;//发送私信回复协议            
        public static int USER_VISITUSER = CLIENTPRO_GAME_BEGIN + 233;//访问玩家请求协议            
        public static int USER_VISITUSER_ACK = CLIENTPRO_GAME_BEGIN + 234;//访问玩家回复协议         
        public static int USER_ACTIVITYMATERIALCHANGE = CLIENTPRO_GAME_BEGIN + 235;//活动物品改变   
        /// <summary>
        /// ENTER_SCREEN is 80336, the last user ID. User.EnterScreen carries only nMsgID.
        /// </summary>
        public static int USER_ENTER_SCREEN = CLIENTPRO_GAME_BEGIN + 236;//进入界面   
        //3.士兵
        public static int SOLDIER_CREATE = CLIENTPRO_GAME_BEGIN + 301;//士兵生产                           
        public static int SOLDIER_CREATE_ACK = CLIENTPRO_GAME_BEGIN + 302;//士兵生产回应                     
        public static int SOLDIER_CANCEL = CLIENTPRO_GAME_BEGIN + 303;//士兵生产取消                         
        public static int SOLDIER_CANCEL_ACK = CLIENTPRO_GAME_BEGIN + 304;//士兵生产取消回应                   
        public static int SOLDIER_UPLEVEL = CLIENTPRO_GAME_BEGIN + 305;//士兵升级                             
        public static int SOLDIER_UPLEVEL_ACK = CLIENTPRO_GAME_BEGIN + 306;//士兵升级回应                       
        public static int SOLDIER_CREATEOVER_ACK = CLIENTPRO_GAME_BEGIN + 307;//士兵生产完成回复      
        //任务系统
        public static int TASK_MODIFY = CLIENTPRO_GAME_BEGIN + 401;//任务改变                                 
        //4.地图
        public static int MAP_OPEN = CLIENTPRO_GAME_BEGIN + 501;//开始战斗请求                                    
        public static int MAP_OPEN_ACK = CLIENTPRO_GAME_BEGIN + 502;//开始战斗回复                               
        public static int MAP_START = CLIENTPRO_GAME_BEGIN + 503;//用户触发判断                                         
        public static int MAP_START_ACK = CLIENTPRO_GAME_BEGIN + 504;//用户触发判断回复                                  
        public static int MAP_END = CLIENTPRO_GAME_BEGIN + 505;//结束战斗请求                                           
        public static int MAP_BALANCE = CLIENTPRO_GAME_BEGIN + 506;//地图战斗胜利                         
        public static int MAP_CLOSE = CLIENTPRO_GAME_BEGIN + 507;//退出战斗                                  
        public static int MAP_APPENDFIGHTDATA = CLIENTPRO_GAME_BEGIN + 508;//追加战斗数据                     
        public static int MAP_APPENDFIGHTDATA_ACK = CLIENTPRO_GAME_BEGIN + 509;//追加战斗数据回复       
        public static int MAP_LEAVE = CLIENTPRO_GAME_BEGIN + 510;//离开地图                        
        public static int MAP_MOPUPMAP = CLIENTPRO_GAME_BEGIN + 511;//扫荡地图                      
        public static int MAP_MOPUPMAP_ACK = CLIENTPRO_GAME_BEGIN + 512;//扫荡地图回复                
        public static int MAP_CANCELMOPUPMAP = CLIENTPRO_GAME_BEGIN + 513;//取消扫荡地图              
        public static int MAP_CANCELMOPUPMAP_ACK = CLIENTPRO_GAME_BEGIN + 514;//取消扫荡地图回复      
        public static int MAP_MOPUPMAPOVER = CLIENTPRO_GAME_BEGIN + 515;//扫荡地图完成              
        /// <summary>
        /// LEAVE_ACK is 80616, six above MAP_LEAVE at 80610, so code must not assume every ack
        /// equals its request plus one.
        /// </summary>
        public static int MAP_LEAVE_ACK = CLIENTPRO_GAME_BEGIN + 516;//离开地图回复           
        /// <summary>
        /// PVEECTIVITY_RESET is 80617 and has no request ID. It matches
        /// GameMap.MapPveEctivityRest_ack, which carries a type.
        /// </summary>
        public static int MAP_PVEECTIVITY_RESET = CLIENTPRO_GAME_BEGIN + 517;//重置副本活动   
        public static int MAP_ADDECTIVITYCOUNT = CLIENTPRO_GAME_BEGIN + 518;//购买副本活动次数
        public static int MAP_ADDECTIVITYCOUNT_ACK = CLIENTPRO_GAME_BEGIN + 519;//购买副本活动次数回复
        //武将
        public static int HERO_EXCHANGEHERO = CLIENTPRO_GAME_BEGIN + 601;//兑换武将冷却时间                 
        public static int HERO_EXCHANGEHERO_ACK = CLIENTPRO_GAME_BEGIN + 602;//兑换武将冷却时间回复           
        public static int HERO_EMPLOYHERO = CLIENTPRO_GAME_BEGIN + 603;//招募武将                           
        public static int HERO_EMPLOYHERO_ACK = CLIENTPRO_GAME_BEGIN + 604;//招募武将回复                     
        public static int HERO_RESETHERO = CLIENTPRO_GAME_BEGIN + 605;//刷新武将                             
        public static int HERO_RESETHERO_ACK = CLIENTPRO_GAME_BEGIN + 606;//刷新武将回复                       
        public static int HERO_SETHEROWORK = CLIENTPRO_GAME_BEGIN + 607;//设置武将到武将馆工作                 
        public static int HERO_SETHEROWORK_ACK = CLIENTPRO_GAME_BEGIN + 608;//设置武将到武将馆工作回复           
        public static int HERO_FIREHERO = CLIENTPRO_GAME_BEGIN + 609;//解雇武将                                 
        public static int HERO_FIREHERO_ACK = CLIENTPRO_GAME_BEGIN + 610;//解雇武将回复                           
        public static int HERO_INTENSIFYHEROEQUIP = CLIENTPRO_GAME_BEGIN + 611;//强化武将装备                    
        public static int HERO_INTENSIFYHEROEQUIP_ACK = CLIENTPRO_GAME_BEGIN + 612;//强化武将装备回复              
        public static int HERO_HEROPRACTICE = CLIENTPRO_GAME_BEGIN + 613;//武将练功                               
        public static int HERO_HEROPRACTICE_ACK = CLIENTPRO_GAME_BEGIN + 614;//武将练功回复                         
        public static int HERO_CANCELHEROPRACTICE = CLIENTPRO_GAME_BEGIN + 615;//取消武将练功                     
        public static int HERO_CANCELHEROPRACTICE_ACK = CLIENTPRO_GAME_BEGIN + 616;//取消武将练功回复               
        public static int HERO_HEROUSEDRUG = CLIENTPRO_GAME_BEGIN + 617;//武将使用药品                         
        public static int HERO_HEROUSEDRUG_ACK = CLIENTPRO_GAME_BEGIN + 618;//武将使用药品回复                   
        public static int HERO_HEROSKILLLEVELUP = CLIENTPRO_GAME_BEGIN + 619;//武将升级技能                   
        public static int HERO_HEROSKILLLEVELUP_ACK = CLIENTPRO_GAME_BEGIN + 620;//武将升级技能返回           
        public static int HERO_HEROUPDATERESET_ACK = CLIENTPRO_GAME_BEGIN + 621;//武将可刷新广播           
        //5.竞技场
        public static int ARENA_SYNBATTLELOG = CLIENTPRO_GAME_BEGIN + 701;// 同步战报噩耗                    
        //游戏邮箱
        public static int MAIL_SYNMAILDATA = CLIENTPRO_GAME_BEGIN + 801;//广播战报统计数据     
        public static int MAIL_RECEIVEMAIL = CLIENTPRO_GAME_BEGIN + 802;//保存一条战报       
                                                                        //游戏活动
        public static int CLIENTPRO_GAMEACTIVITY_ACTIVITYMATERIALAWARD = CLIENTPRO_GAME_BEGIN + 905;//活动物品数据
        /// <summary>
        /// 80100 + 2000 = 82100. Relation IDs therefore start above every in-game group, whose
        /// highest ID is 81005.
        /// </summary>
        public static int RELATION_BEGIN = CLIENTPRO_GAME_BEGIN + 2000;//关系服务器
                                                                       //好友
        public static int RELATION_FRIEND_BEGIN = RELATION_BEGIN;//好友开始协议
        /// <summary>
        /// SYNFRIENDDATS is 82101 and matches User.friend_synfrienddata. All friend structs are
        /// nested in User rather than in a group of their own.
        /// </summary>
        public static int FRIEND_SYNFRIENDDATS = RELATION_FRIEND_BEGIN + 1;//同步玩家好友相关数据（登入初始化相关协议）
        public static int FRIEND_GETSYNDATA = RELATION_FRIEND_BEGIN + 2;//请求同步玩家好友相关数据
        public static int FRIEND_APPLYFRIEND = RELATION_FRIEND_BEGIN + 3;//请求申请加某玩家为好友
        public static int FRIEND_APPLYFRIEND_ACK = RELATION_FRIEND_BEGIN + 4;//回复申请加某玩家为好友
        public static int FRIEND_AGREEAPPLYFRIEND = RELATION_FRIEND_BEGIN + 5;//同意玩家请求为好友
        public static int FRIEND_AGREEAPPLYFRIEND_ACK = RELATION_FRIEND_BEGIN + 6;//同意玩家请求为好友回复
        public static int FRIEND_IGNOREAPPLYFRIEND = RELATION_FRIEND_BEGIN + 7;//忽略请求
        public static int FRIEND_IGNOREAPPLYFRIEND_ACK = RELATION_FRIEND_BEGIN + 8;//忽略请求回复
        public static int FRIEND_IGNOREALLAPPLYFRIEND = RELATION_FRIEND_BEGIN + 9;//忽略所有请求
        public static int FRIEND_IGNOREALLAPPLYFRIEND_ACK = RELATION_FRIEND_BEGIN + 10;//忽略所有请求
        public static int FRIEND_GETRECOMMENTLIST = RELATION_FRIEND_BEGIN + 11;//获取推荐玩家列表
        public static int FRIEND_GETRECOMMENTLIST_ACK = RELATION_FRIEND_BEGIN + 12;//获取推荐玩家列表回复
        public static int FRIEND_COMPARENOTES = RELATION_FRIEND_BEGIN + 13;//对比战力
        public static int FRIEND_COMPARENOTES_ACK = RELATION_FRIEND_BEGIN + 14;//对比战力回复
        public static int FRIEND_DELETEFRIEND = RELATION_FRIEND_BEGIN + 15;//删除好友
        public static int FRIEND_DELETEFRIEND_ACK = RELATION_FRIEND_BEGIN + 16;//删除好友回复
        /// <summary>
        /// The three INFORM IDs (82117 to 82119) have no ack. They match
        /// User.friend_relation_applyfriend, friend_relation_agreeapplyfriend and
        /// friend_relation_deletefriend.
        /// </summary>
        public static int FRIEND_APPLYFRIEND_INFORM = RELATION_FRIEND_BEGIN + 17;//通知添加玩家为好友
        public static int FRIEND_AGREEAPPLYFRIEND_INFORM = RELATION_FRIEND_BEGIN + 18;//通知同意添加玩家为好友
        public static int FRIEND_DELETEFRIEND_INFORM = RELATION_FRIEND_BEGIN + 19;//通知删除玩家好友
        /// <summary>
        /// SERCHFRIENDBYNKNAME and its ack are 82120 and 82121. The request sends a nickname; the
        /// ack returns an sBuffer of user info.
        /// </summary>
        public static int FRIEND_SERCHFRIENDBYNKNAME = RELATION_FRIEND_BEGIN + 20;//请求查找玩家
        public static int FRIEND_SERCHFRIENDBYNKNAME_ACK = RELATION_FRIEND_BEGIN + 21;//请求查找玩家返回

        //游戏活动

        public static int CLIENTPRO_GAMEACTIVITY_GETACTIVITYDATA = CLIENTPRO_GAME_BEGIN + 902;//c->s获取所有活动信息
        public static int CLIENTPRO_GAMEACTIVITY_SYNACTIVITYDATA = CLIENTPRO_GAME_BEGIN + 901;//s->c同步所有活动信息
        public static int CLIENTPRO_GAMEACTIVITY_ACTIVITYEXCHANGE = CLIENTPRO_GAME_BEGIN + 903;//c->s兑换活动物品
        public static int CLIENTPRO_GAMEACTIVITY_ACTIVITYEXCHANGE_ACK = CLIENTPRO_GAME_BEGIN + 904;//s->c返回兑换活动物品
        /// <summary>
        /// 82100 + 2000 = 84100, which gives the relation range 2000 slots.
        /// </summary>
        public static int RELATION_END = RELATION_BEGIN + 2000;//关系服务器结束

        //跨服竞技场
        public static int ARENA_BEGIN = RELATION_END;
        public static int ARENA_GETRANKING = ARENA_BEGIN + 1;//获取排行榜
        public static int ARENA_GETRANKING_ACK = ARENA_BEGIN + 2;//获取排行榜返回
        /// <summary>
        /// 84100 + 2000 = 86100.
        /// </summary>
        public static int ARENA_END = ARENA_BEGIN + 2000;

        //支付协议定义
        public static int BUY_BEGIN = ARENA_END;
        public static int BUY_PLATFORM1g = BUY_BEGIN + 11;//充值（1g）

        /// <summary>
        /// 80100 + 10000 = 90100. END is computed from the game base rather than chained from the
        /// buy range. The highest defined ID, 86111, sits below it.
        /// </summary>
        public static int END = CLIENTPRO_GAME_BEGIN + 10000;// 游戏协议结束值  
    }

    /// <summary>
    /// Purchase messages. beginbuy sends an item ID. The same Int64 nID field name then appears in
    /// beginbuy_ack, checkbuy and checkbuy_ack, and checkbuy adds a key string.
    /// </summary>
    public class Buy
    {
        public struct beginbuy
        {
            public int nMsgID;//例：460103
            public int nItem;//道具ID
        }

        public struct beginbuy_ack
        {
            public int nMsgID;
            public Int64 nID;//金钱
            public int nItem;
        }
        //支付平台返回
        public struct checkbuy
        {
            public int nMsgID;
            public Int64 nID;
            public int nItem;
            public string szKey;
        }
        public struct checkbuy_ack
        {
            public int nMsgID;
            public Int64 nID;
        }
        /// <summary>
        /// Carries two ints, nMoney and nGameMoney, and no error code. Its ID is BUY_PLATFORM1g.
        /// </summary>
        public struct PLATFORM1g
        {
            public int nMsgID;
            public int nMoney;
            public int nGameMoney;
        }
    }

    /// <summary>
    /// Login-stage messages: fast registration, account registration, heartbeat, identity notice,
    /// the three platform logins, regular login and version check.
    /// </summary>
    public class Login
    {
        //注册协议
        public struct Fastregi
        {
            public int nMsgID;
        }
        /// <summary>
        /// Fastregi carries nothing but its ID; the account and password strings arrive in this
        /// reply together with an error code.
        /// </summary>
        public struct Fastregi_ack
        {
            public int nMsgID;
            public int nErrorCode;
            public string szAccount;
            public string szPassword;
        }
        public struct Heartbeat
        {
            public int nMsgID;
        }
        /// <summary>
        /// Carries the password twice, as szPassword and szRePassword. The struct itself does not
        /// compare them.
        /// </summary>
        public struct Register
        {
            public int nMsgID;//例：460103
            public int nPlatform;//平台ID 1：正式服 
            public string szAccount;//玩家账号
            public string szPassword;//玩家密码
            public string szRePassword;//反复输入的密码
        }

        public struct Register_ack//返回注册的结果
        {
            public int nMsgID;
            public int nErrorCode;
        }

        //玩家身份通知
        public struct _conninfo
        {
            public int nMsgID;
            public int nSessionID;
            public Int64 nUserID;
            public int nServerID;
        }
        /// <summary>
        /// The field names account and password lack the sz prefix used by the other Login structs.
        /// Code that looks fields up by name must use them as written.
        /// </summary>
        public struct _enter
        {
            public int nMsgID;
            public int nPlatform;//平台ID
            public string account;//玩家账号
            public string password;//玩家密码
        }
        /// <summary>
        /// Each platform login struct holds exactly two strings after nMsgID. The three layouts
        /// differ only in field names.
        /// </summary>
        public struct _enter_PLATFORM2g
        {
            public int nMsgID;
            public string szUIN;
            public string szSessionID;
        }
        public struct _enter_PLATFORM3g
        {
            public int nMsgID;//例：460103
            public string szMid;//玩家账号
            public string szToken;//玩家密码
        }
        public struct _enter_PLATFORM4g
        {
            public int nMsgID;//例：460103
            public string szToken;//玩家账号
            public string szSecret;//玩家密码
        }
        public struct _enter_ack
        {
            public int nMsgID;
            public int nErrorCode;
        }


        public struct _version
        {
            public int nMsgID;//例：460103
            public int nPlatform;//平台ID 1：正式服 
            public string szVersion;//版本号
        }

        public struct _version_ack{
            public int nMsgID;
            public int nErrorCode;
        }
    }

    /// <summary>
    /// Building messages. Create identifies a building type by Int64 nBuildDefID together with grid
    /// coordinates. Every later request identifies a placed building by int nBuildID, which
    /// Create_Ack returns along with the def ID and position.
    /// </summary>
    public class Build
    {
        public struct Create
        {
            public int nMsgID;
            public Int64 nBuildDefID;//建筑定义ID
            public int nGridX;
            public int nGridY;
        }

        public struct Create_Ack
        {
            public int nMsgID;//例：460103
            public int nErrorCode;
            public Int64 nBuildDefID;//建筑定义ID
            public int nBuildID;//建筑ID
            public int nGridX;
            public int nGridY;
        }

        public struct Gains
        {
            public int nMsgID;
            public int nBuildID;//建筑ID
        }

        public struct Gains_Ack
        {
            public int nMsgID;//例：460103
            public int nErrorCode;
            public int nBuildID;//建筑ID
            public int nResNum;//获取到的数量
            public int nSecond;//获取时间
        }

        /// <summary>
        /// Move and Move_Ack both carry nBuildID and a grid position, so the reply restates the
        /// position alongside its error code.
        /// </summary>
        public struct Move
        {
            public int nMsgID;
            public int nBuildID;//建筑ID
            public int nGridX;
            public int nGridY;
        }

        public struct Move_Ack
        {
            public int nMsgID;//例：460103
            public int nErrorCode;
            public int nBuildID;//建筑ID
            public int nGridX;
            public int nGridY;
        }
        public struct Sell//请求拆除建筑
        {
            public int nMsgID;
            public int nBuildID;
        }
        public struct Sell_Ack//拆除建筑回应
        {
            public int nMsgID;//例：460103
            public int nErrorCode;
            public int nBuildID;//建筑ID
        }

        /// <summary>
        /// UpLevel sends only the building ID. UpLevel_Ack adds an error code and the level nLv.
        /// </summary>
        public struct UpLevel
        {
            public int nMsgID;
            public int nBuildID;//建筑ID
        }

        public struct UpLevel_Ack
        {
            public int nMsgID;//例：460103
            public int nErrorCode;
            public int nBuildID;//建筑ID
            public int nLv;
        }
    }
    /// <summary>
    /// Carries a byte array together with a separate nLength. Nothing in the struct ties the two
    /// together, so whoever fills one must keep the other consistent. Every variable-size payload
    /// in these messages uses this type.
    /// </summary>
    public struct sBuffer//缓冲区
    {
        public int nLength;
        public byte[] szBuffer;
    }

    /// <summary>
    /// Besides player state, this class also holds the mail, bug, exchange, notice, screen and all
    /// friend message structs.
    /// </summary>
    public class User
    {
        // 修改金币通知
        public struct MoneyChange
        {

            public int nMsgID;
            public int nType;
            public Int64 nCurMoney;
        }

        // 队列信息通知
        public struct queue
        {
            public int nMsgID;
            public int nIndex;//队列编号，0：建造队列，1：研究队列
            public int nType;//队列类型，1：建筑，2：科技
            public int nSecond;//时间，秒
        }

        //广播玩家数据的协议
        public struct synData
        {
            /// <summary>
            /// Mixes fixed fields with eleven sBuffer blocks (flags, resources, queues, buildings,
            /// soldiers, soldier queue, tasks, map, map activity and two hero blocks). Each block
            /// carries its own length.
            /// </summary>
            public int nMsgID;
            public Int64 nUserID;//玩家ID，以后做唯一编码
            public int nLv;
            public int nExp;
            public string szNkName;
            /// <summary>
            /// Both money fields are Int64, like MoneyChange.nCurMoney, while level, experience,
            /// cup and shield are int.
            /// </summary>
            public Int64 nMoney;
            public Int64 nTotalMoney;
            public int nCup;
            public int nShield;
            public sBuffer _UserFlag;//玩家状态
            public sBuffer _UserRes;//玩家资源
            public sBuffer _UserQueue;//玩家队列
            public sBuffer _BuildData;//建筑
            public sBuffer _SoldierData;//士兵
            public sBuffer _SoldierCreateQueue;//士兵队列
            public sBuffer _TaskData;//任务
            public sBuffer _PveData;//地图
            public sBuffer _PveEctivityData;//副本活动
            public sBuffer _HeroBaseData;//武将（信息）
            public sBuffer _HeroInfoData;//武将（基本属性）
        }

        //增减等级经验
        public struct lvexp
        {
            public int nMsgID;
            public int nLv;
            public int nExp;
        }

        /// <summary>
        /// Carries an error code with a free-form string parameter and has no ack ID.
        /// </summary>
        public struct clew//错误提示信息通知协议
        {
            public int nMsgID;
            public int nErrCode;
            public string szParam;
        }

        public struct createname
        {
            public int nMsgID;
            public string szNkName;
        }

        public struct createname_ack
        {
            public int nMsgID;
            public int nErrorCode;
        }

        /// <summary>
        /// clearuserqueue sends a queue index, and clearuserqueue_ack repeats nIndex alongside its
        /// error code.
        /// </summary>
        public struct clearuserqueue
        {
            public int nMsgID;
            public int nIndex;
        }
        public struct clearuserqueue_ack
        {
            public int nMsgID;
            public int nErrorCode;
            public int nIndex;
        }

        /// <summary>
        /// The request sends only a queue type. The ack adds nIndex, a field the request lacks.
        /// </summary>
        public struct adduserqueue
        {
            public int nMsgID;
            public int nType;//队列类型
        }
        public struct adduserqueue_ack
        {
            public int nMsgID;
            public int nErrorCode;
            public int nIndex;
            public int nType;//队列类型
        }
        public struct addheropractice
        {
            public int nMsgID;
        }
        public struct addheropractice_ack
        {
            public int nMsgID;
            public int nErrorCode;
        }

        /// <summary>
        /// buydrug sends a def ID and a count, and buydrug_ack repeats both.
        /// </summary>
        public struct buydrug
        {
            public int nMsgID;
            public int nDefId;
            public int nCount;
        }

        public struct buydrug_ack
        {
            public int nMsgID;
            public int nErrorCode;
            public int nDefId;
            public int nCount;
        }

        public struct buyfightsign
        {
            public int nMsgID;
            public int nCount;
        }

        public struct buyfightsign_ack
        {
            public int nMsgID;
            public int nErrorCode;
            public int nCount;
        }

        //取消扫荡
        public struct setmopupmapend
        {
            public int nMsgID;
        }

        //取消扫荡回复
        public struct setmopupmapend_ack
        {
            public int nMsgID;
            public int nErrorCode;
        }

        //购买补给品
        public struct buyrespack
        {
            public int nMsgID;
            public int nResType;//资源类型
            public int nPackType;//补给包类型
        }

        public struct buyrespack_ack
        {
            public int nMsgID;
            public int nErrorCode;
            public int nResType;//资源类型
            public int nPackType;//补给包类型
        }

        public struct fastcreatesoldier//快速生产士兵
        {
            public int nMsgID;
            public int nBuildID;
        }

        public struct fastcreatesoldier_ack//快速生产士兵回复
        {
            public int nMsgID;
            public int nErrorCode;
            public int nBuildID;
        }

        //更新新手引导
        public struct saveguide
        {
            public int nMsgID;
            public int nGuide;
        }

        /// <summary>
        /// The request sends nType. The ack returns nShield instead of repeating the type.
        /// </summary>
        public struct buyshield
        {
            public int nMsgID;
            public int nType;//资源类型
        }

        //购买状态护盾回复
        public struct buyshield_ack
        {
            public int nMsgID;
            public int nErrorCode;
            public int nShield;
        }
        //累计登录奖励领取
        public struct getcountaward
        {
            public int nMsgID;
        }
        //累计登录奖励领取
        public struct getcountaward_ack
        {
            public int nMsgID;
            public int nErrorCode;
        }
        //每日登录奖励领取
        public struct getdayaward
        {
            public int nMsgID;
        }
        //每日登录奖励领取
        public struct getdayaward_ack
        {
            public int nMsgID;
            public int nErrorCode;
        }
        //发送邮件
        public struct sendmail
        {
            public int nMsgID;
            public Int64 nReceiveUserID;
            public string nText;
        }
        //发送邮件返回
        public struct sendmail_ack
        {
            public int nMsgID;
            public int nErrorCode;
        }
        //接受邮件
        public struct receivemail
        {
            public int nMsgID;
            public int nType;//邮件类型
            public Int64 nSendUserID;//发送人ID
            public int nTm;//时间
            public string szSendNkName;//玩家昵称
            public string szText;//邮件内容
        }
        //访问玩家
        public struct visituser
        {
            public int nMsgID;
            public Int64 nUserID;
        }
        //访问玩家返回
        public struct visituser_ack
        {
            public int nMsgID;
            public Int64 nUserID;
            public string szNickName;
            public int nCup;
            public sBuffer _BuildData;
        }


        //兑换活动材料
        public struct ActivityMaterialChange
        {
            public int nMsgID;
            public int nType;
            public int nMaterial;
        }

        //反馈BUG
        public struct Bug
        {
            public int nMsgID;
            public string szText;
        }

        //兑换
        public struct Exchange
        {
            public int nMsgID;
            public string szExchangeCode;//兑换码
        }

        //兑换回复
        public struct Exchange_Ack
        {
            public int nMsgID;
            public int nErrorCode;
        }

        //广播平台消息
        public struct Notice
        {
            public int nMsgID;
            public sBuffer sData;
        }

        public struct synEmail_ack
        {
            public int nMsgID;
            public sBuffer _Email;
        }

        public struct friend_synfrienddata
        {
            public int nMsgID;
            public sBuffer _Friend;
        }
        public struct friend_getsyndata
        {
            public int nMsgID;
        }
        /// <summary>
        /// friend_applyfriend and friend_agreeapplyfriend carry the other player as Int64
        /// nApplyUserID, and their acks repeat it after the error code. The ignore pair does the
        /// same.
        /// </summary>
        public struct friend_applyfriend
        {
            public int nMsgID;
            public Int64 nApplyUserID;
        }

        public struct friend_applyfriend_ack
        {
            public int nMsgID;
            public int nErrorCode;
            public Int64 nApplyUserID;
        }
        public struct friend_agreeapplyfriend
        {
            public int nMsgID;
            public Int64 nApplyUserID;
        }

        public struct friend_agreeapplyfriend_ack
        {
            public int nMsgID;
            public int nErrorCode;
            public Int64 nApplyUserID;
        }
        public struct friend_ignoreapplyfriend
        {
            public int nMsgID;
            public Int64 nApplyUserID;
        }

        public struct friend_ignoreapplyfriend_ack
        {
            public int nMsgID;
            public int nErrorCode;
            public Int64 nApplyUserID;
        }
        public struct friend_ignoreallapplyfriend
        {
            public int nMsgID;
        }

        public struct friend_ignoreallapplyfriend_ack
        {
            public int nMsgID;
            public int nErrorCode;
        }
        public struct friend_getrecommentlist
        {
            public int nMsgID;
        }

        /// <summary>
        /// The only friend ack that returns a buffer instead of repeating a user ID; _Recomment
        /// holds the recommended list.
        /// </summary>
        public struct friend_getrecommentlist_ack
        {
            public int nMsgID;
            public int nErrorCode;
            public sBuffer _Recomment;
        }
        public struct friend_comparenotes
        {
            public int nMsgID;
            public Int64 nFriendID;
        }
        public struct friend_comparenotes_ack
        {
            public int nMsgID;
            public int nErrorCode;
            public Int64 nFriendID;
        }
        public struct friend_deletefriend
        {
            public int nMsgID;
            public Int64 nFriendID;
        }
        public struct friend_deletefriend_ack
        {
            public int nMsgID;
            public int nErrorCode;
            public Int64 nFriendID;
        }
        /// <summary>
        /// The apply and agree notices carry the other user as an sBuffer, while the delete notice
        /// carries only nDeleteUserID.
        /// </summary>
        public struct friend_relation_applyfriend
        {
            public int nMsgID;
            public sBuffer _ApplyUser;
        }
        public struct friend_relation_agreeapplyfriend
        {
            public int nMsgID;
            public sBuffer _ApplyUser;
        }
        public struct friend_relation_deletefriend
        {
            public int nMsgID;
            public Int64 nDeleteUserID;
        }
        public struct friend_serchfriendbynkname
        {
            public int nMsgID;
            public string szNkName;
        }
        public struct friend_serchfriendbynkname_ack
        {
            public int nMsgID;
            public int nErrorCode;
            public sBuffer _UserInfo;
        }

        public struct EnterScreen
        {
            public int nMsgID;
        }
    }


    /// <summary>
    /// Soldier messages identify the barracks by int nBuildID and the soldier type by Int64. The
    /// field is spelled nSoldierID in Create and Cancel and nSoidierId in UpLevel and
    /// CreateOver_Ack.
    /// </summary>
    public class Soldier
    {
        public struct Create//士兵生产请求
        {
            public int nMsgID;
            public int nBuildID;//兵营建筑ID
            public Int64 nSoldierID;
            public int nNum;
        }
        public struct Create_Ack//士兵兵生产回复
        {
            public int nMsgID;//例：460103
            public int nErrorCode;
            public int nBuildID;//兵营建筑ID
            public Int64 nSoldierID;
            public int nNum;
        }
        public struct Cancel//取消特定士兵生产请求
        {
            public int nMsgID;
            public int nBuildID;//兵营建筑ID
            public Int64 nSoldierID;
            public int nNum;
        }
        public struct Cancel_Ack//取消特定士兵生产回复
        {
            public int nMsgID;//例：460103
            public int nErrorCode;
            public int nBuildID;//兵营建筑ID
            public Int64 nSoldierID;
            public int nNum;
        }
        public struct UpLevel//士兵升级请求
        {
            public int nMsgID;
            public int nBuildID;
            public Int64 nSoidierId;
        }
        public struct UpLevel_Ack//士兵升级回复
        {
            public int nMsgID;//例：460103
            public int nErrorCode;
            public int nBuildID;
            public Int64 nSoidierId;
            public int nLv;
        }
        public struct CreateOver_Ack//士兵生产完成回复
        {
            public int nMsgID;
            public int nBuildID;
            public Int64 nSoidierId;
            public int nNum;
        }
    }

    /// <summary>
    /// TaskModify holds only the task sBuffer with no nMsgID. It is the one message struct whose ID
    /// is not carried inside it.
    /// </summary>
    public class Task
    {
        public struct TaskModify
        {
            public sBuffer _Task;
        }
    }

    /// <summary>
    /// Map and battle messages. The IDs run OPEN, START, END, BALANCE and CLOSE in rising numeric
    /// order. Each of OpenMap, StartMap, Map_AppEndFight and EndMap sends its battle data as an
    /// sBuffer.
    /// </summary>
    public class GameMap
    {
        public struct OpenMap
        {
            public int nMsgID;
            public sBuffer _FoeData;
        }
        public struct OpenMap_ack
        {
            public int nMsgID;
            public int nErrorCode;
            public int nMapID;
            public sBuffer _FoeData;
        }

        public struct StartMap//主将战斗条件判断
        {
            public int nMsgID;
            public sBuffer _Fightbegindata;
        }
        public struct StartMap_ack
        {
            public int nMsgID;
            public int nErrorCode;
            public int nMapID;
        }

        public struct Map_AppEndFight//追击地图
        {
            public int nMsgID;
            public sBuffer _FightCreatdata;
        }
        public struct Map_AppEndFight_ack
        {
            public int nMsgID;
            public int nErrorCode;
        }

        public struct EndMap
        {
            public int nMsgID;
            public sBuffer _FightData;
        }
        /// <summary>
        /// nWin is an int rather than a bool. The reward counts are plain ints, while prize and
        /// health data are sBuffer blocks.
        /// </summary>
        public struct MapBalance
        {
            public int nMsgID;
            public int nMapID;//地图Id
            public int nWin;//地图战斗是否胜利
            public int nStar;//星星数量
            public int nGold;//获得金币数量
            public int nElixir;//获得圣水的数量

            public sBuffer _Prize;
            public sBuffer _data;//血量信息
        }

        /// <summary>
        /// Carries only nMsgID; no request struct exists for MAP_CLOSE.
        /// </summary>
        public struct CloseMap_ack
        {
            public int nMsgID;
        }

        public struct LeaveMap
        {
            public int nMsgID;
        }
        public struct LeaveMap_ack
        {
            public int nMsgID;
        }

        /// <summary>
        /// MopUpMap sends a map ID and a count, and MopUpMap_ack returns only an error code. The
        /// results arrive in MopUpOver_ack under MAP_MOPUPMAPOVER.
        /// </summary>
        public struct MopUpMap//扫荡
        {
            public int nMsgID;
            public int nMapID;
            public int nCount;//扫荡
        }
        public struct MopUpMap_ack
        {
            public int nMsgID;
            public int nErrorCode;
        }
        public struct MopUpMapCencel//取消扫荡地图
        {
            public int nMsgID;
            public int nMapID;
        }
        public struct MopUpMapCencel_ack
        {
            public int nMsgID;
            public int nErrorCode;
        }
        public struct MopUpOver_ack//扫荡完成回复
        {
            public int nMsgID;
            public int nMapID;
            public int nCount;
            public sBuffer _Prize;
        }

        //副本每日挑战重置
        public struct MapPveEctivityRest_ack
        {
            public int nMsgID;
            public int nType;
        }

        /// <summary>
        /// The request's nCount and the ack's nCount share a name but, per their comments, hold
        /// different quantities. The ack also adds nBuyCount.
        /// </summary>
        public struct AddEctivityCount//购买副本活动次数
        {
            public int nMsgID;
            public int nMapID;
            public int nCount;//购买次数
        }
        public struct AddEctivityCount_ack
        {
            public int nMsgID;
            public int nErrorCode;
            public int nMapID;
            public int nCount;//剩余次数
            public int nBuyCount;//已购买次数
        }
    }
    /// <summary>
    /// getranking sends nVer and getranking_ack repeats it with the ranking sBuffer.
    /// Arena_synbattlelog_ack is sent under the in-game ID ARENA_SYNBATTLELOG.
    /// </summary>
    public class Arena
    {
        public struct getranking//获取排行榜
        {
            public int nMsgID;
            public int nVer;
        }
        public struct getranking_ack//获取排行榜返回
        {
            public int nMsgID;
            public int nErrorCode;
            public int nVer;
            public sBuffer _Ranking;
        }
        public struct Arena_synbattlelog_ack//登入回复
        {
            public int nMsgID;
            public sBuffer _BattleLogData;
        }
    }


    public class GameActivity
    {
        public struct GetActivityData//c->s查询所有活动信息
        {
            public int nMsgID;
            public int nVer;//不为零
        }
        /// <summary>
        /// nActivityCount travels as its own field, separate from the sBuffer's nLength, so the
        /// number of activities and the byte length of _Activity are two different values.
        /// </summary>
        public struct SynActivityData//s->c同步所有活动信息
        {
            public int nMsgID;
            public int nErrorCode;
            public int nVer;
            public int nActivityCount;
            public sBuffer _Activity;
        }
        public struct ActivityMaterialAward//s->c活动物品数据
        {
            public int nMsgID;
            public sBuffer _Award;
        }
        /// <summary>
        /// The request sends an activity ID and an exchange index. The ack returns an award and an
        /// award number and does not repeat the request fields.
        /// </summary>
        public struct ActivityExchange
        {
            public int nMsgID;
            public int nActivityID;//c->s请求兑换
            public int nExchangeIndex;//兑换数量
        }
        public struct ActivityExchange_Ack
        {
            public int nMsgID;
            public int nErrorCode;
            public int nAward;
            public int nAwardNumber;
        }
    }

    /// <summary>
    /// Declared as a struct rather than a class like the other groups. It has no instance fields,
    /// so it still serves only as a container for the nested hero message structs.
    /// </summary>
    public struct Hero
    {
        /// <summary>
        /// Hero_exchangehero sends a def ID. Its ack repeats the def ID and adds nHeroID.
        /// </summary>
        public struct Hero_exchangehero
        {
            public int nMsgID;
            public int nDefId;
        }

        public struct Hero_exchangehero_ack
        {
            public int nMsgID;
            public int nErrorCode;
            public int nDefId;
            public int nHeroID;
        }

        /// <summary>
        /// Hero_employhero sends a slot index. Its ack repeats the index and adds both nHeroDefID
        /// and nHeroID.
        /// </summary>
        public struct Hero_employhero
        {
            public int nMsgID;
            public int nIndex;
        }

        public struct Hero_employhero_ack
        {
            public int nMsgID;
            public int nErrorCode;
            public int nIndex;
            public int nHeroDefID;
            public int nHeroID;
        }
        public struct Hero_resethero//刷新武将
        {
            public int nMsgID;
        }

        public struct Hero_resethero_ack//刷新武将返回
        {
            public int nMsgID;
            public int nErrorCode;
        }

        /// <summary>
        /// Sent under HERO_HEROUPDATERESET_ACK with no request. It carries a time and an sBuffer of
        /// hero def IDs.
        /// </summary>
        public struct Hero_heroupdatereset_ack//可刷新推送
        {
            public int nMsgID;
            public int nTm;
            public sBuffer _HeroDefID;
        }

        public struct Hero_setherowork
        {
            public int nMsgID;
            public int nHeroId;
        }

        public struct Hero_setherowork_ack
        {
            public int nMsgID;
            public int nErrorCode;
            public int nHeroId;
        }

        public struct Hero_firehero
        {
            public int nMsgID;
            public int nHeroId;
        }
        public struct Hero_firehero_ack
        {
            public int nMsgID;
            public int nErrorCode;
            public int nHeroId;
        }
        public struct Hero_intensifyheroequip
        {
            public int nMsgID;
            public int nHeroId;
            public int nEquipID;
        }

        public struct Hero_intensifyheroequip_ack
        {
            public int nMsgID;
            public int nErrorCode;
            public int nHeroId;
            public int nEquipID;
        }

        /// <summary>
        /// The request sends nID and nType. The ack repeats both and adds the time nTm.
        /// </summary>
        public struct Hero_heropractice
        {
            public int nMsgID;
            public int nID;
            public int nType;
        }

        public struct Hero_heropractice_ack
        {
            public int nMsgID;
            public int nErrorCode;
            public int nID;
            public int nType;
            public int nTm;
        }

        public struct Hero_cancelheropractice
        {
            public int nMsgID;
            public int nID;
        }

        public struct Hero_cancelheropractice_ack
        {
            public int nMsgID;
            public int nErrorCode;
            public int nID;
        }
        /// <summary>
        /// Hero_herousedrug and Hero_heroskilllevelup each send a hero nID with one more ID. Their
        /// acks repeat both after the error code.
        /// </summary>
        public struct Hero_herousedrug
        {
            public int nMsgID;
            public int nID;
            public int nDrugID;
        }

        public struct Hero_herousedrug_ack
        {
            public int nMsgID;
            public int nErrorCode;
            public int nID;
            public int nDrugID;
        }

        public struct Hero_heroskilllevelup
        {
            public int nMsgID;
            public int nID;
            public int nSkillID;
        }

        public struct Hero_heroskilllevelup_ack
        {
            public int nMsgID;
            public int nErrorCode;
            public int nID;
            public int nSkillID;
        }
    }
}
