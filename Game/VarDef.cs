/*
 * Collects compile-time constants shared by the client: object and UI names, resource paths, game
 * limits, map ids, saved-account keys, and numeric message and response codes grouped into ranges.
 * Because they are const, each value is copied into the code that uses it when that code is
 * compiled.
 */
using UnityEngine;

public class VarDef  
{

	/// <summary>
	/// WebServer sends this as the version query parameter of its server-list request.
	/// </summary>
	public const string GAME_VERSION = "1.4.3";
	/// <summary>
	/// Equals the suffix Unity appends to the name of an object created with Instantiate.
	/// </summary>
	public const string CLONE_NAME ="(Clone)";
	/// <summary>
	/// These are const bools, so any test on them is settled at compile time, and the branch a test
	/// rules out is never reached.
	/// </summary>
	public const bool MYDEBUGTEST = false;
	public const bool SHOW_PRINT = true;
	public const bool SHOW_PRINT_MSG = false;


	public const string DEVICEMODEL_IPHONE="iPhone";
	public const string DEVICEMODEL_IPOD="iPod";
	public const string DEVICEMODEL_IPAD="iPad";
	public const int CAMERASIZE_IPHONE5 = 1100;
	public const int CAMERASIZE_IPHONE4S = 1200;

	#region ClientName
	/// <summary>
	/// 客户端
	/// </summary>
	public const string CLIENT = "ClientData";

	/// <summary>
	/// 游戏中的商店
	/// </summary>
	public const string CLIENT_GAME_SDK_SHOP_PAY = "Shop_yuanbao";
	/// <summary>
	/// 游戏引导TAG
	/// </summary>
	public const string TAG_GUIDE = "guide";
	/// <summary>
	/// UI中所有的panle
	/// </summary>
	public const string PANEL = "Panel";
	/// <summary>
	/// 客户端的游戏对象
	/// </summary>
	public const string CLIENT_GAME = "game";
	/// <summary>
	/// 内城地图组节点
	/// </summary>
	public const string CLIENT_GAME_MAP = "gameMap";
	/// <summary>
	/// 内城操作位置节点
	/// </summary>
	public const string CLIENT_GAME_OPMAP = "OpMapArea";
	/// <summary>
	/// 战斗服务器
	/// </summary>
	public const string CLIENT_FIGHTGAME = "FightGame";
	/// <summary>
	/// 战斗操作位置节点
	/// </summary>
	public const string CLIENT_FIGHTGAME_OPMAP = "FightOpMapArea";
	/// <summary>
	/// pvp战斗服务器
	/// </summary>
	public const string CLIENT_PLAYERGAME = "PlayerGame";
	/// <summary>
	/// pvp战斗操作位置节点
	/// </summary>
	public const string CLIENT_PLAYERGAME_OPMAP = "PlayerOpMapArea";
	/// <summary>
	/// 游戏内的相机
	/// </summary>
	public const string CLIENT_GAME_CAMERA = "MainCamera";
	/// <summary>
	/// Code that compares names receives these string values, not the constant names. Renaming a
	/// constant changes nothing at run time, but changing its value changes what it matches.
	/// </summary>
	public const string CLIIENT_GAME_ARROWS ="MoveArrows";
	public const string CLIENT_MOVECAMERA = "MoveCamera";
	public const string CLIENT_BULIDRANGE = "bulidRange";
	public const string CLIENT_MAPENABLESHOW = "MapEnableShow";
	public const string CLIENT_FIGHTMAPENABLESHOW = "FightMapEnableShow";

	public const string UI_VIEWUI = "viewUI";
	public const string UI_TOPMENUUI = "TopMenuUI";
	public const string UI_VIEWUI_CAMERA = "ViewCamera"; 
	public const string UI_TOPMEUN_CAMERA = "TopMeunCamera"; 
	public const string UI_VIEWUIPARENT = "viewUIParent";
	/// <summary>
	/// These values are UI_RANK and UI_PKRIZHI joined to UI_VIEWUI by an underscore, written out
	/// literally. Changing one of those three constants does not update these two.
	/// </summary>
	public const string UI_VIEWUI_RANKINGLIST = "Ranking_viewUI";
	public const string UI_VIEWUI_PKMAIL = "Pkrizhi_viewUI";

	public const string UI_GONGGAO = "gonggao";
	public const string UI_GONGGAO_TEXTFRAME = "GongGaoTitleFrame";
	public const string GONGGAO_LIST = "GongGaoTitleList";
	public const string UI_GONGGAO_CONTENTFRAME = "GongGaoContentFrame";
	public const string GONGGAO_CONTENT_LIST = "gonggaoContentList";

	public const string CLIENT_UI = "ui"; 
	public const string CLIENT_UI_MAIN = "mainUI";
	public const string UI_CAMERA = "Camera"; 
	public const string UI_TASK = "ui_task";
	public const string UI_SHOP_CLASSUI = "Shop_ClassUI";
	public const string UI_LEVELUPUI = "LevelUpUI";
	public const string UI_QUEUEPARENTUI = "QueueParentUI";

	public const string UI_BULIDSOLDIER  = "BulidSoldier";
	public const string UI_SOLDIERLEVELUP  = "SoldierLevelUp";
	public const string UI_SOLDIERINFOOFBULID = "SoldierInfoOfBulid";

	public const string UI_TASKINFORM = "TaskInform";

	public const string UI_TASKDAILY = "TaskDaily";

	public const string UI_MAPDAILYMENU = "MapDailyMenu";
	public const string UI_MAPDAILYADDCOUNT = "MapDailyAddCount";
	public const string UI_MAPMENU = "MapMenu";
	public const string UI_MAPOPENADNMOP  = "MapOpenAndMop";
	public const string UI_MAPMOPUI  = "MapMopUI";
	public const string UI_MAPMOPREWARD  = "MapMopReward";

	public const string UI_FIIGHTUI = "FiightUI";
	public const string UI_FIIGHTENDUI = "FiightEndUI";
	public const string UI_FBLOADING = "FBloading";

	public const string UI_BULIDINFOUI = "BulidInfoUI";

	public const string UI_PKRIZHI = "Pkrizhi";
	public const string UI_JISHIJIANGLI = "jishijiangli";
	public const string UI_QIANDAO = "qiandao";
	public const string UI_LOADING = "UILoading";
	public const string UI_LOADUI = "LoadUI";
	public const string UI_LOADUIPLANE = "LoadUIPlane";
	public const string UI_VISITPLAYERUI = "VisitPlayerUI";

	public const string UI_MSGTIP_CREATENAME = "MsgTip_CreateName"; 
	public const string UI_MSGTIP_ONEBTN = "MsgTip_OneBtn"; 
	public const string UI_MSGTIP_ONEBTNNOCLOSE = "MsgTip_OneBtnNoClose"; 
	public const string UI_MSGTIP_TWOBTN = "MsgTip_TwoBtn"; 
	public const string UI_MSGTIP_TWOBTNNOCLOSE = "MsgTip_TwoBtnNoClose"; 
	public const string UI_MSGTIP_NUMBERTIP = "MsgTip_NumberTip";

	public const string UI_HEROUI = "HeroUI";
	public const string UI_HERO_INFOUI = "HeroInfoUI";
	public const string UI_CALLHEROUI = "CallHeroUI";
	public const string UI_CHANGEHEROUI = "ChagneHeroUI";
	public const string UI_MSGTIP_NOWINDOW = "MsgTip_NoWindow";
	public const string UI_INTENSIFYUI = "IntensifyUI";
	public const string UI_HEROUI_BUYDAN = "HeroUI_BuyDan";

	public const string UI_MAIL = "mail";
	public const string UI_FRIENDFUNBTN_PARENT = "FriendFunBtn_parent";
	public const string UI_FRIEND = "friend";
	public const string UI_RANK = "Ranking";
	public const string UI_BUG = "Bug";
	public const string UI_GONGGAOPOSITION = "GongGaoPosition";
	public const string UI_HUANQUJIANGLI = "huanqujiangli";
	#endregion

	#region MusicDefine
	/** 背景音乐文件夹 */
	public const string MUSIC_SENCEBKPATH = "sound/senceBk/";
	/** 音效文件夹 */
	public const string MUSIC_EFFECTPATH = "sound/effect/";
	/** 内城场景背景一 */
	public const int MUSIC_BK1 = 1;
	/** 内城场景背景二 */
	public const int MUSIC_BK2 = 2;

	/** 背景一的播放概率 */
	public const int MUSIC_BK1_PROBABILITY = 70;
	#endregion

	#region SceneName
	/** 主场景 */
	public const string SCENE_MAIN = "main";
	/** 加载场景 */
	public const string SCENE_LOADING = "loading";
	/** 登陆场景 */
	public const string SCENE_LOGIN = "login";

	#endregion

	#region Res Path
	/// <summary>
	/// Both paths share the "prefabs/game/" folder and carry no file extension.
	/// </summary>
	public const string PATH_BUILD_CANGAIN = "prefabs/game/CanGain";
	public const string PATH_BUILD_FULLORWAIT = "prefabs/game/FullOrWait";
	
	#endregion

	#region MusicType
	/** 背景音乐类型 */
	public const int MUSICTYPE_BK=1;
	/** 音效类型 */
	public const int MUSICTYPE_EFFECT=2;
	#endregion

	#region 音效
	/// <summary>
	/// 最大播放音效数量
	/// </summary>
	public const int MAXPLAYEFFECTCOUNT = 10;
	#endregion 

	#region 资源
	/// <summary>
	/// 语言类型
	/// </summary>
	public const int LANGUAGETYPE = 1;
	/// <summary>
	/// 自动产生资源的时间频率秒
	/// </summary>
	public const float GAINS_TIME = 60;
	/// <summary>
	/// 每次恢复多少体力
	/// </summary>
	public const int CUSTTIREDONCE = 1;

	#endregion 

	#region Config默认最大
	/// <summary>
	/// Level caps: buildings, soldiers, hero equipment and heroes (HERO_MAX_LV below) all use 60,
	/// while hero skills use 10. Each cap is its own constant, so one can change without the
	/// others.
	/// </summary>
	public const int BUILD_MAX_LV=60;
	public const int SOLDIER_MAX_LV=60;
	public const int HERO_EQUIP_MAX_LV=60;
	public const int HERO_SKILL_MAX_LV=10;


	public const int HERO_UPDATE_QUEUE_COUNT = 3;
	public const int HERO_UPDATE_MAX_PROBABILITY  = 100;
	public const int HERO_PRACTICE_ONCE_TM = 30;
	public const int HERO_MAX_LV = 60;
	public const int HERO_GROW_COEFFICIENT1 = 10000;
	public const int HERO_GROW_COEFFICIENT2 = 190;

	#endregion

	#region 星的个数
	public const int FIGHT_STAR_ZREO=0;
	public const int FIGHT_STAR_ONE=1;
	public const int FIGHT_STAR_TWO=2;
	public const int FIGHT_STAR_THREE=3;
	/// <summary>
	/// The three progress marks rise 50, 70, 100. PERFECT is the highest, so a value that reaches
	/// it also passes the other two.
	/// </summary>
	public const int FIGHT_PROGRESS_FIRST=50;
	public const int FIGHT_PROGRESS_SECOND=70;
	public const int FIGHT_PROGRESS_PERFECT=100;
	public const int FIGHT_PVEMAP_TIME = 180;
	public const int FIGHT_PVPCOST_MONEY = 200;
	public const int MAX_FIGHT_SIGN = 360;
	#endregion

	/// <summary>
	/// //预定义的
	/// </summary>
	public const long DEFINE_MAIN_BUILD_ID=10101;//!< 主内城
	public const long DEFINE_HERO_BUILD_ID=60101;//!< 英雄校场

	/// <summary>
	/// PVP_MAP_ID and PVP_MAP_ARENA_ID share 30001, so code cannot tell them apart by value, and a
	/// switch cannot list both as cases. The other pvp maps follow at 30002, 30003 and 31000.
	/// </summary>
	public const long PVP_MAP_TYPE = 3;//!< pvp战斗类型
	public const long PVP_MAP_ID = 30001;//!< pvp测试地图
	public const long PVP_MAP_ARENA_ID = 30001;//!< 竞技场测试地图
	public const long PVP_MAP_AVENGE_ID = 30002;//!< 复仇战斗地图
	public const long PVP_MAP_COMPARENOTES_ID = 30003;//!< 战绩pvp测试地图
	public const long PVP_MAP_VISITUSER_ID = 31000;//!< 拜访玩家测试地图

	#region 邮件
	/// <summary>
	/// Cap of 20 mails. A second mail region further down holds the send cost and the bug-mail
	/// bounds.
	/// </summary>
	public const int MAX_EMAIL_NUM = 20;
	#endregion
	#region Buid Storage
	public const int BUILD_STORAGE_SHOW_LV1=30;
	public const int BUILD_STORAGE_SHOW_LV2=30;
	public const int BUILD_STORAGE_SHOW_LV3=40;
	#endregion

	#region 邮件
	public const int MAIL_SEND_COST=1;
	/// <summary>
	/// Bug-mail bounds: MAIL_BUG_MIN_NUM (10) is below MAIL_BUG_MAX_NUM (100).
	/// MSG_BUG_MAIL_MIN_COUNT further down is a message id, not a count.
	/// </summary>
	public const int MAIL_BUG_MAX_NUM = 100;
	public const int MAIL_BUG_MIN_NUM = 10;
	public const int MAIL_SYSTEM_SENDNAME_TID = 7000;
	#endregion

	#region PLAYER PREFS 帐号保存
	/// <summary>
	/// Key strings for saved account data. If a value changes, data saved under the old string is
	/// no longer found through these constants.
	/// </summary>
	public const string PLAYERPREFS_USERID = "userId";
	public const string PLAYERPREFS_PASSWORD = "password";
	public const string PLAYERPREFS_REM_USERID = "rememberUserId";
	public const string PLAYERPREFS_REM_PASSWORD = "rememberPassword";
	#endregion


	#region 创建角色
	/// <summary>
	/// Name length bounds, 2 to 5. The tip ids with the same suffixes are MSG_CREATENAME_MIN and
	/// MSG_CREATENAME_MAX below, and CREATNAME_EMPTY covers the zero-length case.
	/// </summary>
	public const int CREATENAME_MAX=5;
	public const int CREATENAME_MIN=2;
	#endregion

	#region 客户端消息提示
	/// <summary>
	/// These are message ids, not counts. WebServer passes MSG_NO_CONNECT_NET to
	/// Client.GetLanguageById to get the text it shows when the server-list request fails. The
	/// other four sit together in a 100xx block.
	/// </summary>
	public const int MSG_BUG_MAIL_MIN_COUNT = 10078;
	public const int MSG_BUG_MAIN_SUCCESS = 10079;
	public const int MSG_CREATENAME_MIN = 10083;
	public const int MSG_CREATENAME_MAX = 10084;
	public const int MSG_NO_CONNECT_NET = 1006006;
	#endregion
	#region 1000000_客户端文字提示
	/// <summary>
	/// CLIENT_TIP_BEGIN opens the 10000000 block of client tips. Within it the hundreds digit
	/// groups topics: 10000100 and 10000101 for mail, 10000200 for pvp.
	/// </summary>
	public const int CLIENT_TIP_BEGIN			= 10000000;
	public const int CREATNAME_EMPTY = 10000001;//创建角色昵称不能为空 10000001:

	//邮件
	public const int MAIL_WRITE_CONTENTEMPTY=10000100;
	public const int MAIL_WRITE_NAMEEMPTY=10000101;

	public const int PVP_OPENMAP_MONEYSHORT = 10000200;

	#endregion

	#region 2000000_本地文字定义
	/// <summary>
	/// TEXTDEF_BEGIN opens a 20000000 block for local text. The tens digit separates the shop entry
	/// (20000001) from the level-up pair (20000011, 20000012).
	/// </summary>
	public const int TEXTDEF_BEGIN			= 20000000;
	public const int SHOP_MAINBUILD_ENOUGHLV = 20000001;

	public const int LEVELUP_OPNE_BUILD = 20000011;
	public const int LEVELUP_OPEN_SOLIDER = 20000012;
	#endregion

	#region 9开头_响应代码
	/// <summary>
	/// Response codes lie between CLIENTPROCODE_BEGIN (90000000) and CLIENTPROCODE_END (91000000).
	/// The fifth digit picks the area: 0 for register, enter, leave, version and exchange; 1
	/// player; 2 building; 3 soldier; 4 define; 5 map; 6 hero; 7 friend; 8 arena; 9 activity.
	/// </summary>
	public const int CLIENTPROCODE_BEGIN			= 90000000;
	/// <summary>
	/// In this first group the codes step by 10 and are not declared in numeric order. The
	/// quick-register pair, 90000010 and 90000020, comes after the register codes.
	/// </summary>
	public const int CLIENTPROCODE_REGISTER_OK		= 90000030;//!< 注册成功
	public const int CLIENTPROCODE_REGISTER_NO		= 90000040;//!< 失去连接
	public const int CLIENTPROCODE_REGISTER_EXISTS	= 90000050;//!< 注册名存在
	public const int CLIENTPROCODE_FASTREGI_OK		= 90000010;//!< 快速注册成功
	public const int CLIENTPROCODE_FASTREGI_NO		= 90000020;//!< 快速注册失去连接
	public const int CLIENTPROCODE_ENTER_OK			= 90000060;//!< 进入成功
	public const int CLIENTPROCODE_ENTER_NO			= 90000070;//!< 进入失败 账号或密码错误
	public const int CLIENTPROCODE_ENTER_BUSY		= 90000080;//!< 进入失败 工作状态
	public const int CLIENTPROCODE_ENTER_EXISTS		= 90000090;//!< 进入失败 帐号已经被登陆
	public const int CLIENTPROCODE_ENTER_CLOSE		= 90000100;//!< 进入失败 服务器关闭
	public const int CLIENTPROCODE_ENTER_FIGHT		= 90000110;//!< 进入失败 战斗中
	public const int CLIENTPROCODE_LEAVE_OK			= 90000200;	//!< 退出成功
	public const int CLIENTPROCODE_LEAVE_NO			= 90000210;	//!< 退出失败
	public const int CLIENTPROCODE_VERSION_OK		= 90000240; //!< 版本验证成功
	public const int CLIENTPROCODE_VERSION_NO		= 90000250; //!< 版本验证失败
	public const int CLIENTPROCODE_EXCHANGE_OK		= 90000310; //!< 同步成功
	public const int CLIENTPROCODE_EXCHANGE_NO		= 90000320; //!< 同步失败

	#region 玩家操作
	/// <summary>
	/// Player codes 90001000 to 90001010 are general failures; NOMONEY and NOQUEUE are declared
	/// last but numbered first. From 90001100 on, each operation takes a tens block: its _OK code
	/// ends in 0 and its failures follow at +1 and +2.
	/// </summary>
	public const int CLIENTPROCODE_USER_NONAME					= 90001002; // 没有角色名称
	public const int CLIENTPROCODE_USER_CREATENAME_HAVENAME	= 90001003; // 角色名称已经存在
	public const int CLIENTPROCODE_USER_CREATENAME_MAXSIZE		= 90001004; // 名称长度大于7字节
	public const int CLIENTPROCODE_USER_CREATENAME_OK			= 90001005; // 创建用户名成功
	public const int CLIENTPROCODE_USER_CREATENAME_ERRWORD		= 90001006; // 包含不合法字符
	public const int CLIENTPROCODE_USER_RES_NOSINCERITY		= 90001007; // 没有足够的诚信
	public const int CLIENTPROCODE_USER_RES_NOFEATS			= 90001008; // 没有足够的战功
	public const int CLIENTPROCODE_USER_RES_NOGOLD				= 90001009; // 缺少足够金币
	public const int CLIENTPROCODE_USER_RES_NORMB				= 90001010; // 缺少足够的人民币
	public const int CLIENTPROCODE_USER_CLEARUSERQUEUE_OK		= 90001100; // 清除排队打开成功
	public const int CLIENTPROCODE_USER_CLEARUSERQUEUE_NOONCE	= 90001101; // 没有足够的加速瞬移
	public const int CLIENTPROCODE_USER_ADDUSERQUEUE_OK		= 90001110; // 增加排队打开成功
	public const int CLIENTPROCODE_USER_ADDUSERQUEUE_MAXCOUNT	= 90001111; // 增加排队打开达到最大值
	public const int CLIENTPROCODE_USER_ADDHEROPRACTICE_OK		= 90001120; // 增加英雄历练格子成功
	public const int CLIENTPROCODE_USER_ADDHEROPRACTICE_MAXCOUNT 	= 90001121; // 达到最大历练数
	public const int CLIENTPROCODE_USER_BUYDRUG_OK				= 90001130; // 修炼药水成功
	public const int CLIENTPROCODE_USER_BUYDRUG_MAXBUYCOUNT		= 90001131; // 达到药水最大购买数
	public const int CLIENTPROCODE_USER_BUYDRUG_NOLV			= 90001132; // 玩家等级不足
	public const int CLIENTPROCODE_USER_BUYFIGHTSIGN_OK 		= 90001140;	// 购买诀成功
	public const int CLIENTPROCODE_USER_BUYFIGHTSIGN_MAXBUYCOUNT = 90001141;	// 达到最大购买次数
	public const int CLIENTPROCODE_USER_BUYFIGHTSIGN_MAXCOUNT = 90001142;	// 达到最大诀数
	public const int CLIENTPROCODE_USER_BUYRESPACK_OK			= 90001150;	// 成功购买资源礼包
	public const int CLIENTPROCODE_USER_BUYRESPACK_NOPACK		= 90001151;	// 不存在的资源礼包
	public const int CLIENTPROCODE_USER_FASTCREATESOLDIER_OK	= 90001160;	// 立即训练看见成功
	public const int CLIENTPROCODE_USER_FASTCREATESOLDIER_NOQUEUE	= 90001161;	// 不存在对应排队
	public const int CLIENTPROCODE_USER_FASTCREATESOLDIER_NOPEOPLE	= 90001162;	// 没有足够的兵
	public const int CLIENTPROCODE_USER_FASTCREATESOLDIER_ERR	= 90001163;	// 数据问题眼部该看见
	public const int CLIENTPROCODE_USER_SETMOPUPMAPEND_OK		= 90001170;	// 马上扫荡成功
	public const int CLIENTPROCODE_USER_SETMOPUPMAPEND_NOMOPUP	= 90001171;	// 当前不在扫荡中
	public const int CLIENTPROCODE_USER_SETMOPUPMAPEND_NOCOUNT	= 90001172;	// 扫荡次数不足
	public const int CLIENTPROCODE_USER_BUYSHIELD_OK	= 90001180; // 购买保护盾成功
	public const int CLIENTPROCODE_USER_BUYSHIELD_NOTYPE	= 90001181; // 不存在的类型
	public const int CLIENTPROCODE_USER_GETCOUNTAWARD_OK	= 90001190; // 领取通关奖励成功
	public const int CLIENTPROCODE_USER_GETCOUNTAWARD_NOAWARD	= 90001191; // 不存在对应类型的奖励
	public const int CLIENTPROCODE_USER_GETCOUNTAWARD_NOTM	= 90001192; // 通关星数不足
	public const int CLIENTPROCODE_USER_GETDAYAWARD_OK	= 90001200;//!< 领取每日首胜奖励成功
	public const int CLIENTPROCODE_USER_GETDAYAWARD_HAVED	= 90001201;//!< 已经领取
	public const int CLIENTPROCODE_USER_GETDAYAWARD_NOAWARD = 90001202; //!< 没有对应奖励
	public const int CLIENTPROCODE_USER_SENDMAIL_OK = 90001210;	// 发送邮件成功
	public const int CLIENTPROCODE_USER_NOMONEY	= 90001000;	//!< 金币不够
	public const int CLIENTPROCODE_USER_NOQUEUE	= 90001001;	// 没有对应排队
	
	#endregion

	#region 建筑
	/// <summary>
	/// Building codes 9000210x are general failures. From 90002200 on, each operation has its own
	/// tens block. UPLEVEL_NOUSERLV (90002212) is declared last but belongs with the level-up codes
	/// 90002210 and 90002211.
	/// </summary>
	public const int CLIENTPROCODE_BUILD_NOCONFIG	= 90002100;	//!< 没有对应配置
	public const int CLIENTPROCODE_BUILD_NOMAINBUILDLV = 90002101;	//!< 没有对应影响建筑等级
	public const int CLIENTPROCODE_BUILD_NOPOS = 90002102;	//!< 没有对应坐标
	public const int CLIENTPROCODE_BUILD_MAXCOUNT = 90002103;	//!< 达到最大数量
	public const int CLIENTPROCODE_BUILD_LOCK = 90002104;	//!< 已锁定
	public const int CLIENTPROCODE_BUILD_NODATE	= 90002105;	// 无数据

	public const int CLIENTPROCODE_BUILD_CREATE_OK	= 90002200;	//!< 创建建筑成功
	public const int CLIENTPROCODE_BUILD_UPLEVEL_OK = 90002210;	//!< 升级建筑成功
	public const int CLIENTPROCODE_BUILD_UPLEVEL_MAXLV = 90002211;	//!< 升级建筑达到最大值
	public const int CLIENTPROCODE_BUILD_MOVE_OK	= 90002220;	//!< 移动建成功
	public const int CLIENTPROCODE_BUILD_SELL_OK = 90002230;	//!< 出售建筑成功
	public const int CLIENTPROCODE_BUILD_GAINS_OK = 90002240;	//!< 收获产资源
	public const int CLIENTPROCODE_BUILD_GAINS_NORESBUILD = 90002241;	//!< 没有资源建筑
	public const int CLIENTPROCODE_BUILD_GAINS_NORESGAINS = 90002242;	//!< 建筑没有资源可收获
	public const int CLIENTPROCODE_BUILD_UPLEVEL_NOUSERLV = 90002212;	// 玩家等级不足
	#endregion

	#region 兵种
	/// <summary>
	/// In the soldier codes the success code's place in a block varies. CREATESOLDIER_OK is
	/// 90003103, after its two failures, while SOLDIERLEVELUP_OK sits between its failures.
	/// </summary>
	public const int CLIENTPROCODE_SOLDIER_NOSOLDIERPROBUILD	= 90003001;	//!< 没有兵营
	public const int CLIENTPROCODE_SOLDIER_NOSOLDIERSTUBUILD	= 90003002;	//!< 没有兵营Stu

	public const int CLIENTPROCODE_SOLDIER_CREATESOLDIER_NOLV	= 90003101;	//!< 没有足够的等级
	public const int CLIENTPROCODE_SOLDIER_CREATESOLDIER_NOCOUNT = 90003102;	//!< 没有足够的人口
	public const int CLIENTPROCODE_SOLDIER_CREATESOLDIER_OK = 90003103;	//!< 创建兵成功
	public const int CLIENTPROCODE_SOLDIER_CANCELSOLDIER_OK	= 90003111;	//!< 卸载训练兵成功

	public const int CLIENTPROCODE_SOLDIER_SOLDIERLEVELUP_NOLV	= 90003121;	//!< 没有足够的等级
	public const int CLIENTPROCODE_SOLDIER_SOLDIERLEVELUP_OK = 90003122;	//!< 升级兵成功
	public const int CLIENTPROCODE_SOLDIER_SOLDIERLEVELUP_MAXLV = 90003123;	//!< 升级兵达到最大等级
	#endregion

	#region define
	public const int CLIENTPROCODE_DEFINE_NODATA = 90004001; // 当前没有对应的缓存
	public const int CLIENTPROCODE_DEFINE_NOCONFIG = 90004002; // 没有对应定义

	#endregion

	#region map
	/// <summary>
	/// Map codes end their _OK in 1: 90005001, 90005011, 90005021, 90005031 and 90005041, each
	/// followed by its failures.
	/// </summary>
	public const int CLIENTPROCODE_MAP_OPEN_OK = 90005001;//!< 打开地图成功
	public const int CLIENTPROCODE_MAP_OPEN_PVP_NOFINDUSER = 90005002;//!< 打开地图成功pvp 没有对应对手
	public const int CLIENTPROCODE_MAP_START_OK = 90005011;//!< 地图开始战斗成功
	public const int CLIENTPROCODE_MAP_APPENDFIGHTDATA_OK = 90005021;//!< 追加战斗数据战斗成功
	public const int CLIENTPROCODE_MAP_APPENDFIGHTDATA_ERR = 90005022;//!< 追加战斗数据战斗失败
	public const int CLIENTPROCODE_MAP_PVEMOPUP_OK = 90005031;//!< 扫荡pve地图成功
	public const int CLIENTPROCODE_MAP_PVEMOPUP_HAVED = 90005032;//!< 重复扫荡
	public const int CLIENTPROCODE_MAP_PVEMOPUP_LVERR = 90005033;//!< pve扫荡-等级不足
	public const int CLIENTPROCODE_MAP_PVEMOPUP_MAPNOEND = 90005034;//!< pve扫荡-关卡没有通关不能扫荡
	public const int CLIENTPROCODE_MAP_PVEMOPUP_NOELIXIR = 90005035;//!< pve扫荡-没有足够的修为
	public const int CLIENTPROCODE_MAP_PVEMOPUP_NOFIGHTSIGN = 90005036;//!< pve扫荡-没有足够的诀
	public const int CLIENTPROCODE_MAP_PVECANCELMOPUP_OK = 90005041;//!< pve取消扫荡成功
	#endregion

	#region hero
	/// <summary>
	/// Hero codes follow the map pattern from 90006111 on: one tens block per operation, with _OK
	/// ending in 1. 90006001 is a lone data failure.
	/// </summary>
	public const int CLIENTPROCODE_HERO_DATA_NOHEROPOS = 90006001;//!< 没有对应英雄位置
	public const int CLIENTPROCODE_HERO_EXCHANGEHERO_OK = 90006111;//!< 交换英雄成功
	public const int CLIENTPROCODE_HERO_EMPLOYHERO_OK = 90006121;//!< 招募成功
	public const int CLIENTPROCODE_HERO_EMPLOYHERO_ISEMPLOY = 90006122; //!< 已经招募
	public const int CLIENTPROCODE_HERO_RESETHERO_OK = 90006131;//!< 重置完成
	public const int CLIENTPROCODE_HERO_SETHEROWORK_OK = 90006141;//!< 设置职责完成
	public const int CLIENTPROCODE_HERO_SETHEROWORK_ISSETED = 90006142; //!< 已经设置职责
	public const int CLIENTPROCODE_HERO_FIREHERO_OK = 90006151;//!< 解雇成功
	public const int CLIENTPROCODE_HERO_INTENSIFYHEROEQUIP_OK = 90006161;//!< 升级成功
	public const int CLIENTPROCODE_HERO_INTENSIFYHEROEQUIP_MAXLV = 90006162; //!< 已经最大等级
	public const int CLIENTPROCODE_HERO_HEROPRACTICE_OK = 90006171;//!< 开始修炼成功
	public const int CLIENTPROCODE_HERO_HEROPRACTICE_TYPEERR = 90006172;//!< 类型错误
	public const int CLIENTPROCODE_HERO_HEROPRACTICE_ISPRACTICE = 90006173;//!< 已经修炼过了
	public const int CLIENTPROCODE_HERO_HEROPRACTICE_NOPOS = 90006174;//!< 修炼位置已满
	public const int CLIENTPROCODE_HERO_CANCELHEROPRACTICE_OK = 90006181;//!< 取消修炼成功
	public const int CLIENTPROCODE_HERO_CANCELHEROPRACTICE_NOPRA = 90006182;//!< 没有找到修炼数据
	public const int CLIENTPROCODE_HERO_USEDRUG_OK = 90006191;//!< 使用药丸成功
	public const int CLIENTPROCODE_HERO_USEDRUG_NODRUG = 90006192;//!< 没有足够的药丸
	public const int CLIENTPROCODE_HERO_SKILLLEVELUP_OK = 90006201;//!< 技能升级成功
	public const int CLIENTPROCODE_HERO_SKILLLEVELUP_NOBUILD = 90006202;//!< 没有对应升级建筑id
	public const int CLIENTPROCODE_HERO_SKILLLEVELUP_NOBUILDLV = 90006203;//!< 没有对应升级建筑等级
	public const int CLIENTPROCODE_HERO_SKILLLEVELUP_MAXLV = 90006204;//!< 达到技能最大等级
	#endregion

	#region 好友
	/// <summary>
	/// Friend codes 90007001 to 90007013 are shared failure checks. The operations from 90007110 on
	/// take one tens block each, with _OK ending in 0.
	/// </summary>
	public const int CLIENTPROCODE_FRIEND_DATAERR = 90007001; // 好友数据错误
	public const int CLIENTPROCODE_FRIEND_FRIENDMAX = 90007002; // 好友达到最大数
	public const int CLIENTPROCODE_FRIEND_OTHERFRIENDMAX = 90007003; // 对方好友达到最大数
	public const int CLIENTPROCODE_FRIEND_ISOWNFRIEND = 90007004; // 已经是自己的好友
	public const int CLIENTPROCODE_FRIEND_ISOTHERFRIEND = 90007005; // 已经是对方的好友
	public const int CLIENTPROCODE_FRIEND_APPLYFRIENDMAX = 90007006; // 请求好友达到最大数
	public const int CLIENTPROCODE_FRIEND_OTHERAPPLYFRIENDMAX = 90007007; // 对方请求好友达到最大数
	public const int CLIENTPROCODE_FRIEND_ISOWNAPPLYFRIEND = 90007008; // 已经是自己的请求好友
	public const int CLIENTPROCODE_FRIEND_ISOTHERAPPLYFRIEND = 90007009; // 已经是对方的请求好友

	public const int CLIENTPROCODE_FRIEND_NOINOWNAPPLYFRIEND = 90007010; // 不再自己的请求列表中
	public const int CLIENTPROCODE_FRIEND_NOINOTHERAPPLYFRIEND = 90007011; // 不在对方的请求列表中

	public const int CLIENTPROCODE_FRIEND_NOINOWNFRIEND = 90007012; // 不在自己的好友中
	public const int CLIENTPROCODE_FRIEND_NOINOTHERFRIEND = 90007013; // 不再对方的好友中

	public const int CLIENTPROCODE_FRIEND_APPLYFRIEND_OK = 90007110; // 申请好友成功
	public const int CLIENTPROCODE_FRIEND_AGREEAPPLYFRIEND_OK = 90007120; // 同意好友申请成功
	public const int CLIENTPROCODE_FRIEND_IGNOREAPPLYFRIEND_OK = 90007130; // 忽略好友申请成功
	public const int CLIENTPROCODE_FRIEND_IGNOREALLAPPLYFRIEND_OK = 90007140; // 忽略好友申请成功
	public const int CLIENTPROCODE_FRIEND_DELETEFRIEND_OK = 90007150; // 删除好友成功
	public const int CLIENTPROCODE_FRIEND_COMPARENOTES_OK = 90007160; // 比武战绩
	public const int CLIENTPROCODE_FRIEND_GETRECOMMENDLIST_OK = 90007170; // 获取好友成功
	public const int CLIENTPROCODE_FRIEND_GETRECOMMENDLIST_NOFRIEND = 90007171; // 没有可推荐的好友

	/// <summary>
	/// The search and arena codes drop the CLIENTPROCODE_ prefix, but they sit in the same range:
	/// friend area 7 and arena area 8.
	/// </summary>
	public const int FRIEND_SERCHFRIENDBYNKNAME_OK = 90007180; // 搜索好友成功
	public const int FRIEND_SERCHFRIENDBYNKNAME_NKERR = 90007181; // 名称错误
	public const int FRIEND_SERCHFRIENDBYNKNAME_NOUSER = 90007182; // 没有此玩家
	public const int FRIEND_SERCHFRIENDBYNKNAME_OWN = 90007183; // 搜索自己

	#endregion

	#region arena

	public const int ARENA_GETRANKING_OK = 90008001;//!< 获取排行榜成功
	public const int ARENA_GETRANKING_SAME = 90008002;//!< 排行榜排名重复，新排名成功
	
	#endregion

	#region 9900000_响应代码调试
	/// <summary>
	/// Upper bound of the response range. The activity codes below (9000900x and 9000901x) lie
	/// under it, even though they are declared outside the enclosing region.
	/// </summary>
	public const int CLIENTPROCODE_END				= 91000000;
	
	#endregion
	#endregion

	#region 活动
	/// <summary>
	/// Activity codes: 90009001 and 90009002 for data sync, and 90009010 to 90009013 for exchange.
	/// Each block starts with its _OK code.
	/// </summary>
	public const int CLIENTPROCODE_GAMEACTIVITY_SYNACTIVITYDATA_OK = 90009001;//!< 同步活动数据成功
	public const int CLIENTPROCODE_GAMEACTIVITY_SYNACTIVITYDATA_VER = 90009002;//!< 玩家数据版本错误
	public const int CLIENTPROCODE_GAMEACTIVITY_ACTIVITYEXCHANGE_OK = 90009010;//!< 活动兑换成功
	public const int CLIENTPROCODE_GAMEACTIVITY_ACTIVITYEXCHANGE_ERR = 90009011;//!< 错误的兑换id
	public const int CLIENTPROCODE_GAMEACTIVITY_ACTIVITYEXCHANGE_END = 90009012;//!<活动时间已过
	public const int CLIENTPROCODE_GAMEACTIVITY_ACTIVITYEXCHANGE_NOCOUNT = 90009013;//!<兑换最大数量已到
	#endregion

	/// <summary>
	/// Takes any number of strings through params, so a call with no arguments hands the handler an
	/// empty array.
	/// </summary>
	public delegate void Call_LoadedSceneDelegate(params string[] szLoginParam);
}
