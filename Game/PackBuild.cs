/*
 * Builds outgoing network messages from the protocol types. Each method takes the values one
 * message needs, writes the matching Protocol._MESSAGE_ID into nMsgID, copies its arguments into
 * the message's fields and returns the message. Callers reach one shared builder through
 * GetPackBuild. The builder keeps no state between calls, so the order in which its methods are
 * called does not matter. Most messages are declared without new and filled field by field; C#
 * accepts that only when every field is assigned before the return, so a field added to one of
 * those message types must also be set in its method here.
 */
using UnityEngine;

public class PackBuild
{
	/// <summary>
	/// Left empty because the builder has no fields of its own to set. The constructor is public,
	/// so instances besides the shared one can exist, and any of them returns the same messages.
	/// </summary>
	public PackBuild( )
	{

	}

    /// <summary>
    /// The shared instance handed out by GetPackBuild. It stays null until the first call to that
    /// method.
    /// </summary>
    private static PackBuild p = null;

    /// <summary>
    /// Lazily creates the shared builder. The first call finds p null and constructs it, and every
    /// later call returns that same object.
    /// </summary>
    public static PackBuild GetPackBuild()
    {  
        if (p == null)  
            {  
                p= new PackBuild();  
            }  
        return p;  
    }

	#region 消息处理
	/// <summary>
	/// Copies the password and the repeated password through unchanged. Nothing here compares them,
	/// so any check that they match has to happen before this call or on the receiving side.
	/// </summary>
	public Protocol.Login.Register GetLoginRegister(int nPlatform,string szAccount,string szPassword,string szRePassword)
	{
		Protocol.Login.Register msg;
		// The message ID is what tells the receiver which layout follows, so it must match the
		// message type declared above it. Each builder below follows the same pairing.
		msg.nMsgID = Protocol._MESSAGE_ID.LOGINPRO_REGISTER;
		msg.nPlatform = nPlatform;
		msg.szAccount = szAccount;
		msg.szPassword = szPassword;
		msg.szRePassword = szRePassword;
		
		return msg;
	}

	/// <summary>
	/// Carries only the ID of the user to visit, as a long.
	/// </summary>
	public Protocol.User.visituser GetUserVisit(long nUserID)
	{
		Protocol.User.visituser msg;
		msg.nMsgID = Protocol._MESSAGE_ID.USER_VISITUSER;
		msg.nUserID = nUserID;
		return msg;
	}

	/// <summary>
	/// Passes the exchange code through as given, with no trimming or checks.
	/// </summary>
	public Protocol.User.Exchange GetUserExchange(string szExchangeCode)
	{
		Protocol.User.Exchange msg;
		msg.nMsgID = Protocol._MESSAGE_ID.CLIENTPRO_EXCHANGE;
		msg.szExchangeCode = szExchangeCode;
		return msg;
	}
	/// <summary>
	/// Wraps free text in a bug message; the text is not checked or shortened here.
	/// </summary>
	public Protocol.User.Bug GetUserBug(string szText)
    {
		Protocol.User.Bug msg;
		msg.nMsgID = Protocol._MESSAGE_ID.CLIENTPRO_BUG;
        msg.szText = szText;
		return msg;
    }
	/// <summary>
	/// An ID-only message: it has no fields besides nMsgID, so every call returns an identical
	/// value.
	/// </summary>
	public Protocol.User.EnterScreen GetUserEnterScreen()
	{
		Protocol.User.EnterScreen msg;
		msg.nMsgID = Protocol._MESSAGE_ID.USER_ENTER_SCREEN;
		return msg;
	}

	/// <summary>
	/// ID-only like the one above. The message carries no account data, so everything beyond the
	/// message ID comes from elsewhere.
	/// </summary>
	public Protocol.Login.Fastregi GetLoginFastregi()
	{
		Protocol.Login.Fastregi msg;
		msg.nMsgID = Protocol._MESSAGE_ID.LOGINPRO_FASTREGI;
		return msg;
	}

	/// <summary>
	/// Every heartbeat is identical because only the message ID is set; callers can build one per
	/// tick without passing anything.
	/// </summary>
	public Protocol.Login.Heartbeat GetLoginHeartbeat()
	{
		Protocol.Login.Heartbeat msg;
		msg.nMsgID = Protocol._MESSAGE_ID.LOGINPRO_HEARTBEAT;
		return msg;
	}

	/// <summary>
	/// Login request that carries the platform number together with the account name and password
	/// as plain strings.
	/// </summary>
	public Protocol.Login._enter GetLoginEnterPack(int nPlatform,string account,string password)
	{
		Protocol.Login._enter msg;
		msg.nMsgID = Protocol._MESSAGE_ID.LOGINPRO_ENTER;
		msg.nPlatform = nPlatform;
		msg.account = account;
		msg.password = password;
		return msg;
	}
    /// <summary>
    /// 360 平台通讯包
    /// </summary>
    public Protocol.Login._enter_PLATFORM2g GetLoginEnterPLATFORM2g(string szUIN, string szSessionID)
    {
        // Login message for one platform that carries that platform's user identifier and session
        // ID.
        Protocol.Login._enter_PLATFORM2g msg;
        msg.nMsgID = Protocol._MESSAGE_ID.LOGINPRO_ENTER_PLATFORM2g;
        msg.szUIN = szUIN;
        msg.szSessionID = szSessionID;
        return msg;
    }
    /// <summary>
    /// 91论坛 平台通讯包
    /// </summary>
    public Protocol.Login._enter_PLATFORM3g GetLoginEnterPLATFORM3g(string szUIN, string szSessionID)
    {
        Protocol.Login._enter_PLATFORM3g msg;
        msg.nMsgID = Protocol._MESSAGE_ID.LOGINPRO_ENTER_PLATFORM3g;
        // The parameter names do not match the field names here: szUIN is stored in szMid and
        // szSessionID in szToken. Callers must pass the values in that order.
        msg.szMid = szUIN;
        msg.szToken = szSessionID;
        return msg;
    }
    /// <summary>
    ///  小米信息 发包
    /// </summary>
    public Protocol.Login._enter_PLATFORM4g GetLoginEnterPLATFORM4g(string sToken, string sSecret)
    {
        // The token and the secret go into separately named fields, in the same order as the
        // parameters.
        Protocol.Login._enter_PLATFORM4g msg;
        msg.nMsgID = Protocol._MESSAGE_ID.LOGINPRO_ENTER_PLATFORM4g;
        msg.szToken = sToken;
        msg.szSecret = sSecret;
        return msg;
    }
	public Protocol.Login._enter_ack GetLoginEnterAckPack(int errorcode)
	{
		// Builds the answer to a login: only an error code, with no account data.
		Protocol.Login._enter_ack msg;
		msg.nMsgID = Protocol._MESSAGE_ID.LOGINPRO_ENTER_ACK;
		msg.nErrorCode = errorcode;
		return msg;
	}

	public Protocol.Login._version GetLoginVersionPack(int nPlatform,string szVersion)
	{
		// Pairs the platform number with a version string so both can be sent in one message.
		Protocol.Login._version msg;
		msg.nMsgID = Protocol._MESSAGE_ID.LOGINPRO_VERSION;
		msg.nPlatform = nPlatform;
		msg.szVersion = szVersion;

		return msg;
	}

	public Protocol.Buy.beginbuy GetBeginBuyPack(int iItem)
	{
		// Starts a purchase for an item number. The check message below repeats that item number
		// together with an ID and a receipt.
		Protocol.Buy.beginbuy msg;
		msg.nMsgID = Protocol._MESSAGE_ID.CLIENTPRO_BEGINBUY;
		msg.nItem = iItem;
		return msg;
	}

	public Protocol.Buy.checkbuy GetCheckBuyPack(long i64Id, int iItem,string receipt)
	{
		// i64Id goes into nID, and the receipt string goes into szKey unchanged.
		Protocol.Buy.checkbuy msg;
		msg.nMsgID = Protocol._MESSAGE_ID.CLIENTPRO_CHECKBUY;
		msg.nID = i64Id;
		msg.nItem = iItem;
		msg.szKey = receipt;
		return msg;
	}

	public Protocol.Buy.PLATFORM1g GetBuyPLATFORM1g(int money,int gamemoney)
	{
		// Sets two separate amounts, money and gamemoney. Nothing here converts one into the other
		// or checks that they match.
		Protocol.Buy.PLATFORM1g msg;
		msg.nMsgID = Protocol._MESSAGE_ID.BUY_PLATFORM1g;
		msg.nMoney = money;
		msg.nGameMoney =  gamemoney;
		return msg;
	}

    ///
    ///	建造
    /// <summary>
    /// 创建包
    /// </summary>
    public Protocol.Build.Create GetBuildCreatePack(long builddefid, int x, int y)
    {
        // The building definition ID is a long, while the grid position is two ints. In the
        // acknowledgement below, a separate int building ID sits beside this definition ID.
        Protocol.Build.Create msg;
        msg.nMsgID = Protocol._MESSAGE_ID.BUILDPRO_CREATE;
        msg.nBuildDefID = builddefid;
        msg.nGridX = x;
        msg.nGridY = y;
        return msg;
    }
    public Protocol.Build.Create_Ack GetBuildCreateAckPack(int errCode, long buildDefId, int buildid, int x, int y)
    {
        // Echoes the request's definition ID and grid position and adds the error code and the int
        // nBuildID of the resulting building.
        Protocol.Build.Create_Ack msg;
        msg.nMsgID = Protocol._MESSAGE_ID.BUILDPRO_CREATE_ACK;
        msg.nErrorCode = errCode;
        msg.nBuildDefID = buildDefId;
        msg.nBuildID = buildid;
        msg.nGridX = x;
        msg.nGridY = y;
        return msg;
    }
    /// <summary>
    /// 搬移包
    /// </summary>
    public Protocol.Build.Move GetBuildMovePack( int buildId, int x, int y)
    {
        // Moves an existing building, named by its int ID, to the grid cell (x, y).
        Protocol.Build.Move msg;
        msg.nMsgID = Protocol._MESSAGE_ID.BUILDPRO_MOVE;
        msg.nBuildID = buildId;
        msg.nGridX = x;
        msg.nGridY = y;
        return msg;
    }
    public Protocol.Build.Move_Ack GetBuildMoveAckPack(int errCode, int buildId, int x, int y)
    {
        // Same fields as the move request, with the error code placed first.
        Protocol.Build.Move_Ack msg;
        msg.nMsgID = Protocol._MESSAGE_ID.BUILDPRO_MOVE_ACK;
        msg.nErrorCode = errCode;
        msg.nBuildID = buildId;
        msg.nGridX = x;
        msg.nGridY = y;
        return msg;
    }
    /// <summary>
    /// 拆毁包
    /// </summary>
    public Protocol.Build.Sell GetBuildSellPack(int buildId)
    {
        // Removes a building named only by its ID.
        Protocol.Build.Sell msg;
        msg.nMsgID = Protocol._MESSAGE_ID.BUILDPRO_SELL;
        msg.nBuildID = buildId;
        return msg;
    }
    public Protocol.Build.Sell_Ack GetBuildSellAckPack(int errCode, int buildId)
    {
        Protocol.Build.Sell_Ack msg;
        msg.nMsgID = Protocol._MESSAGE_ID.BUILDPRO_SELL_ACK;
        msg.nErrorCode = errCode;
        msg.nBuildID = buildId;
        return msg;
    }
    /// <summary>
    /// 升级包
    /// </summary>
    public Protocol.Build.UpLevel GetBuildUpLevelPack( int buildId)
    {
        // Requests an upgrade by building ID alone; the acknowledgement below adds the error code
        // and the level in nLv.
        Protocol.Build.UpLevel msg;
        msg.nMsgID = Protocol._MESSAGE_ID.BUILDPRO_UPLEVEL;
        msg.nBuildID = buildId;
        return msg;
    }
    public Protocol.Build.UpLevel_Ack GetBuildUpLevelAckPack(int errCode, int buildId, int lv)
    {
        Protocol.Build.UpLevel_Ack msg;
        msg.nMsgID = Protocol._MESSAGE_ID.BUILDPRO_UPLEVEL_ACK;
        msg.nErrorCode = errCode;
        msg.nBuildID = buildId;
        msg.nLv = lv;
        return msg;
    }

    /// <summary>
    /// 获取资源
    /// </summary>
    public Protocol.Build.Gains GetBuildGainsPack(int buildId)
    {
        // Collects resources from one building, named by its ID.
        Protocol.Build.Gains msg;
        msg.nMsgID = Protocol._MESSAGE_ID.BUILDPRO_GAINS;
        msg.nBuildID = buildId;
        return msg;
    }
    public Protocol.Build.Gains_Ack GetBuildGainsAckPack(int errCode, int buildId, int resNum, int second)
    {
        // Adds the resource amount in nResNum and a seconds value in nSecond to the error code and
        // building ID.
        Protocol.Build.Gains_Ack msg;
        msg.nMsgID = Protocol._MESSAGE_ID.BUILDPRO_GAINS_ACK;
        msg.nErrorCode = errCode;
        msg.nBuildID = buildId;
        msg.nResNum = resNum;
        msg.nSecond = second;
        return msg;
    }

	public Protocol.User.MoneyChange GetUserMoneyChangePack( int type, long curMoney)
	{
		// Money is carried as a long current total rather than a change amount, together with an
		// int type.
		Protocol.User.MoneyChange msg;
		msg.nMsgID = Protocol._MESSAGE_ID.USER_MONEYCHANGE;
		msg.nType = type;
		msg.nCurMoney = curMoney;
		return msg;
	}

    /// <summary>
    /// 用户创建角色用
    /// </summary>
    /// <param name="createName">角色名字</param>
    public Protocol.User.createname GetUserCreateNamePack( string createName)
    {
        // The name argument is stored in szNkName.
        Protocol.User.createname msg;
        msg.nMsgID = Protocol._MESSAGE_ID.USER_CREATENAME;
        msg.szNkName =  createName;
        return msg;
    }

    #region S 兵 包

    public Protocol.Soldier.Create GetSoldierCreatePack( int buildId, long soldierId, int num)
    {
        // Trains num soldiers of the long soldier ID in the int building ID. The cancel message
        // below uses the same three fields.
        Protocol.Soldier.Create msg;
        msg.nMsgID = Protocol._MESSAGE_ID.SOLDIER_CREATE;
        msg.nBuildID = buildId;
        msg.nSoldierID = soldierId;
        msg.nNum = num;
        return msg;
    }
    public Protocol.Soldier.Create_Ack GetSoldierCreateAckPack(int errCode, int buildId, long soldierId, int num)
    {
        // Acknowledgement that repeats the request's fields after the error code.
        Protocol.Soldier.Create_Ack msg;
        msg.nMsgID = Protocol._MESSAGE_ID.SOLDIER_CREATE_ACK;
        msg.nErrorCode = errCode;
        msg.nBuildID = buildId;
        msg.nSoldierID = soldierId;
        msg.nNum = num;
        return msg;
    }

    public Protocol.Soldier.Cancel GetSoldierCancelPack( int buildId, long soldierId, int num)
    {
        // Cancel request with the same fields as the create request, so callers can pass the same
        // building, soldier and count.
        Protocol.Soldier.Cancel msg;
        msg.nMsgID = Protocol._MESSAGE_ID.SOLDIER_CANCEL;
        msg.nBuildID = buildId;
        msg.nSoldierID = soldierId;
        msg.nNum = num;
        return msg;
    }
    public Protocol.Soldier.Cancel_Ack GetSoldierCancelAckPack(int errCode, int buildId, long soldierId, int num)
    {
        Protocol.Soldier.Cancel_Ack msg;
        msg.nMsgID = Protocol._MESSAGE_ID.SOLDIER_CANCEL_ACK;
        msg.nErrorCode = errCode;
        msg.nBuildID = buildId;
        msg.nSoldierID = soldierId;
        msg.nNum = num;
        return msg;
    }

    public Protocol.Soldier.UpLevel GetSoldierUpLevelPack( int buildid, long soldierId)
    {
        // The soldier ID goes into the field spelled nSoidierId. The create and cancel messages
        // spell theirs nSoldierID.
        Protocol.Soldier.UpLevel msg;
        msg.nMsgID = Protocol._MESSAGE_ID.SOLDIER_UPLEVEL;
        msg.nBuildID = buildid;
        msg.nSoidierId = soldierId;
        return msg;
    }
    public Protocol.Soldier.UpLevel_Ack GetSoldierUpLevelAckPack(int errCode, int buildid, long soldierId, int level)
    {
        // Adds the new level in nLv alongside the error code and the two IDs.
        Protocol.Soldier.UpLevel_Ack msg;
        msg.nMsgID = Protocol._MESSAGE_ID.SOLDIER_UPLEVEL_ACK;
        msg.nErrorCode = errCode;
        msg.nBuildID = buildid;
        msg.nSoidierId = soldierId;
        msg.nLv = level;
        return msg;
    }

    public Protocol.Soldier.CreateOver_Ack GetSoldierCreateOverAckPack(int buildId, long soldierId, int num)
    {
        // Unlike the other acknowledgements in this group, this one has no error code, only the
        // building, soldier and count.
        Protocol.Soldier.CreateOver_Ack msg;
        msg.nMsgID = Protocol._MESSAGE_ID.SOLDIER_CREATEOVER_ACK;
        msg.nBuildID = buildId;
        msg.nSoidierId = soldierId;
        msg.nNum = num;
        return msg;
    }

    #endregion E

    /// <summary>
    /// 打开地图
    /// </summary>
    public Protocol.GameMap.OpenMap GetGameMapOpenMap(byte[] _foedata)
    {
        // Created with new, so any field this method does not set starts at its default value,
        // unlike the messages declared without new.
        Protocol.GameMap.OpenMap msg = new Protocol.GameMap.OpenMap();
        msg.nMsgID = Protocol._MESSAGE_ID.MAP_OPEN;
        // nLength is taken from the array, so it always matches the buffer stored on the next
        // line. A null array throws NullReferenceException here, before the message is returned.
        msg._FoeData.nLength = _foedata.Length;
        msg._FoeData.szBuffer = _foedata;
        return msg;
    }

    /// <summary>
    /// 开始打怪
    /// </summary>
    public Protocol.GameMap.StartMap GetGameMapStartMap(byte[] _fightbegindata)
    {
        // Same buffer-and-length pattern as the open message, stored in _Fightbegindata.
        Protocol.GameMap.StartMap msg = new Protocol.GameMap.StartMap();
        msg.nMsgID = Protocol._MESSAGE_ID.MAP_START;
        msg._Fightbegindata.nLength = _fightbegindata.Length;
        msg._Fightbegindata.szBuffer = _fightbegindata;
        return msg;
    }

   /// <summary>
   /// 追加打怪数据
   /// </summary>
    public Protocol.GameMap.Map_AppEndFight GetGameMapAppMap(byte[] _fightdata)
    {
        // Buffer-and-length message stored in _FightCreatdata; its ID marks the data as appended
        // fight data.
        Protocol.GameMap.Map_AppEndFight msg = new Protocol.GameMap.Map_AppEndFight();
        msg.nMsgID = Protocol._MESSAGE_ID.MAP_APPENDFIGHTDATA;
        msg._FightCreatdata.nLength = _fightdata.Length;
        msg._FightCreatdata.szBuffer = _fightdata;
        return msg;
    }

    /// <summary>
    /// 结束打怪
    /// </summary>
    public Protocol.GameMap.EndMap GetGameMapEndMap(byte[] _fightdata)
    {
        // Final fight data, stored in _FightData with its length taken from the array.
        Protocol.GameMap.EndMap msg = new Protocol.GameMap.EndMap();
        msg.nMsgID = Protocol._MESSAGE_ID.MAP_END;
        msg._FightData.nLength = _fightdata.Length;
        msg._FightData.szBuffer = _fightdata;
        return msg;
    }

    /// <summary>
    /// 战场页面推出时发送此包
    /// </summary>
    public Protocol.GameMap.LeaveMap GetGameMapLeaveMap()
    {
        // An ID-only map message, unlike the buffer-carrying ones above.
        Protocol.GameMap.LeaveMap msg;
        msg.nMsgID = Protocol._MESSAGE_ID.MAP_LEAVE;
        return msg;
    }

    /// <summary>
    /// 扫荡副本请求Pack
    /// </summary>
   public Protocol.GameMap.MopUpMap GetGameMapMopUp(int mapId, int count)
    {
        // Holds the map ID and a count; nothing here checks the range of either value.
        Protocol.GameMap.MopUpMap msg;
        msg.nMsgID = Protocol._MESSAGE_ID.MAP_MOPUPMAP;
        msg.nMapID = mapId;
        msg.nCount = count;
        return msg;
    }

   /// <summary>
   /// 取消扫荡副本请求Pack
   /// </summary>
   public Protocol.GameMap.MopUpMapCencel GetGameMapMopCancle(int mapId)
   {
       // Needs only the map ID, with no count.
       Protocol.GameMap.MopUpMapCencel msg;
       msg.nMsgID = Protocol._MESSAGE_ID.MAP_CANCELMOPUPMAP;
       msg.nMapID = mapId;
       return msg;
   }

   /// <summary>
   /// 购买副本活动次数请求Pack
   /// </summary>
   public Protocol.GameMap.AddEctivityCount GetGameMapAddEctivityCount(int mapId, int count)
   {
       // Carries the map ID and a count in the same fields as the request above.
       Protocol.GameMap.AddEctivityCount msg;
       msg.nMsgID = Protocol._MESSAGE_ID.MAP_ADDECTIVITYCOUNT;
       msg.nMapID = mapId;
       msg.nCount = count;
       return msg;
   }

    #region 武将相关

	/// <summary>
	/// 武将转换Pack
	/// </summary>
	public Protocol.Hero.Hero_exchangehero GetHero_exchangehero(int defId)
	{
		// Holds a definition ID, while the employ message below takes a list index instead.
		Protocol.Hero.Hero_exchangehero msg;
		msg.nMsgID = Protocol._MESSAGE_ID.HERO_EXCHANGEHERO;
		msg.nDefId = defId;
		return msg;
	}

	/// <summary>
	/// 武将聘用Pack
	/// </summary>
	public Protocol.Hero.Hero_employhero GetHero_employhero(int index)
	{
		// Chooses by position in a list, stored in nIndex.
		Protocol.Hero.Hero_employhero msg;
		msg.nMsgID = Protocol._MESSAGE_ID.HERO_EMPLOYHERO;
		msg.nIndex = index;
		return msg;
	}

	/// <summary>
	/// 重置武将Pack
	/// </summary>
	public Protocol.Hero.Hero_resethero GetHero_resethero()
	{
		// ID-only message; no hero is named.
		Protocol.Hero.Hero_resethero msg;
		msg.nMsgID = Protocol._MESSAGE_ID.HERO_RESETHERO;
		return msg;
	}

	/// <summary>
	/// 武将出战Pack
	/// </summary>
	 public Protocol.Hero.Hero_setherowork GetHero_setherowork(int heroId)
	{
		// The set-to-work and fire messages take the same int hero ID in nHeroId.
		Protocol.Hero.Hero_setherowork msg;
		msg.nMsgID = Protocol._MESSAGE_ID.HERO_SETHEROWORK;
		msg.nHeroId = heroId;
		return msg;
	}

	/// <summary>
	/// 武将休息Pack
	/// </summary>
	public Protocol.Hero.Hero_firehero GetHero_firehero(int heroId)
	{
		Protocol.Hero.Hero_firehero msg;
		msg.nMsgID = Protocol._MESSAGE_ID.HERO_FIREHERO;
		msg.nHeroId = heroId;
		return msg;
	}

	/// <summary>
	/// 武将墩装备Pack
	/// </summary>
	public Protocol.Hero.Hero_intensifyheroequip GetHero_intensifyheroequip(int heroId,int equipId)
	{
		// Sends the hero ID and the equipment ID together.
		Protocol.Hero.Hero_intensifyheroequip msg;
		msg.nMsgID = Protocol._MESSAGE_ID.HERO_INTENSIFYHEROEQUIP;
		msg.nHeroId = heroId;
		msg.nEquipID = equipId;
		return msg;
	}

	/// <summary>
	/// 武将练兵Pack
	/// </summary>
	public Protocol.Hero.Hero_heropractice GetHero_heropractice(int _id, int _type)
	{
		// _id goes into nID and _type into nType; the cancel message below needs only that nID.
		Protocol.Hero.Hero_heropractice msg;
		msg.nMsgID = Protocol._MESSAGE_ID.HERO_HEROPRACTICE;
		msg.nID = _id;
		msg.nType = _type;
		return msg;
	}

	/// <summary>
	/// 取消武将练兵Pack
	/// </summary>
	public Protocol.Hero.Hero_cancelheropractice GetHero_cancelheropractice(int _id)
	{
		Protocol.Hero.Hero_cancelheropractice msg;
		msg.nMsgID = Protocol._MESSAGE_ID.HERO_CANCELHEROPRACTICE;
		msg.nID = _id;
		return msg;
	}

	/// <summary>
	/// 服用武将药水Pack
	/// </summary>
	public Protocol.Hero.Hero_herousedrug GetHero_herousedrug(int _id, int _drugId)
	{
		// The hero ID goes into nID and the potion definition into nDrugID.
		Protocol.Hero.Hero_herousedrug msg;
		msg.nMsgID = Protocol._MESSAGE_ID.HERO_HEROUSEDRUG;
		msg.nID = _id;
		msg.nDrugID = _drugId;
		return msg;
	}

	/// <summary>
	/// 升级武将技能Pack
	/// </summary>
	public Protocol.Hero.Hero_heroskilllevelup GetHero_heroskilllevelup(int _id, int _skillId)
	{
		// Same pattern with the skill ID in nSkillID.
		Protocol.Hero.Hero_heroskilllevelup msg;
		msg.nMsgID = Protocol._MESSAGE_ID.HERO_HEROSKILLLEVELUP;
		msg.nID = _id;
		msg.nSkillID = _skillId;
		return msg;
	}

    #endregion


	/// <summary>
	/// 清除用户队列剩余时间Pack
	/// </summary>
	public Protocol.User.clearuserqueue GetClearuserqueuePack(int _index)
	{
		// Picks the queue by index, while the add message below picks it by type.
		Protocol.User.clearuserqueue msg;
		msg.nMsgID = Protocol._MESSAGE_ID.USER_CLEARUSERQUEUE;
		msg.nIndex = _index;
		return msg;
	}

	/// <summary>
	/// 添加用户队列Pack
	/// </summary>
	public Protocol.User.adduserqueue GetAdduserqueuePack(int _type)
	{
		Protocol.User.adduserqueue msg;
		msg.nMsgID = Protocol._MESSAGE_ID.USER_ADDUSERQUEUE;
		msg.nType = _type;
		return msg;
	}

    /// <summary>
    /// 添加英雄练兵槽
    /// </summary>
    public Protocol.User.addheropractice GetAddheropracticePack()
    {
        // ID-only message that carries no slot information.
        Protocol.User.addheropractice msg;
        msg.nMsgID = Protocol._MESSAGE_ID.USER_ADDHEROPRACTICE;
        return msg;
    } 

    /// <summary>
    /// 购买药水Pack
    /// </summary>
    public Protocol.User.buydrug GetBuydrugPack(int _defId, int _count)
    {
        // Sends the definition ID and how many to buy.
        Protocol.User.buydrug msg;
        msg.nMsgID = Protocol._MESSAGE_ID.USER_BUYDRUG;
        msg.nDefId = _defId;
        msg.nCount = _count;
        return msg;
    }

	/// <summary>
	/// 购买战斗次数Pack
	/// </summary>
	public Protocol.User.buyfightsign GetBuyfightsignPack(int _count)
	{
		// Carries only the count to buy.
		Protocol.User.buyfightsign msg;
		msg.nMsgID = Protocol._MESSAGE_ID.USER_BUYFIGHTSIGN;
		msg.nCount = _count;
		return msg;
	}

	/// <summary>
	/// 通告扫荡结束Pack
	/// </summary>
	public Protocol.User.setmopupmapend GetSetmopupmapendPack()
	{
		// ID-only notice that carries no map ID.
		Protocol.User.setmopupmapend msg;
		msg.nMsgID = Protocol._MESSAGE_ID.USER_SETMOPUPMAPEND;
		return msg;
	}

	/// <summary>
	/// 购买资源包Pack
	/// </summary>
	public Protocol.User.buyrespack GetBuyrespackPack(int _resType, int _packType)
	{
		Protocol.User.buyrespack msg;
		// Resource type and pack type are kept apart, so both must be given.
		msg.nMsgID = Protocol._MESSAGE_ID.USER_BUYRESPACK;
		msg.nResType = _resType;
		msg.nPackType = _packType;
		return msg;
	}

	/// <summary>
	/// 立即生产士兵Pack
	/// </summary>
	public Protocol.User.fastcreatesoldier GetFastcreatesoldierPack(int _buildId)
	{
		Protocol.User.fastcreatesoldier msg;
		msg.nMsgID = Protocol._MESSAGE_ID.USER_FASTCREATESOLDIER;
		// Names the building whose soldiers are produced at once.
		msg.nBuildID = _buildId;
		return msg;
	}

	/// <summary>
	/// 保存用户新手指引完成信息Pack
	/// </summary>
	public Protocol.User.saveguide GetSaveGuidePack(int guideId)
	{
		Protocol.User.saveguide msg;
		msg.nMsgID = Protocol._MESSAGE_ID.USER_SAVEGUIDE;
		// Stores the guide ID in nGuide.
		msg.nGuide = guideId;
		return msg;
	}

	/// <summary>
	/// 购买护盾Pack
	/// </summary>
	public Protocol.User.buyshield GetBuyShieldPack(int type)
	{
		Protocol.User.buyshield msg;
		// A single type value picks the shield option.
		msg.nMsgID = Protocol._MESSAGE_ID.USER_BUYSHIELD;
		msg.nType = type;
		return msg;
	}

    #region 奖励
	/// <summary>
	/// 获取奖励Pack
	/// </summary>
	public Protocol.User.getcountaward GetGetCountAwardPack()
	{
		// ID-only message; this one and the daily-award message below carry no parameters.
		Protocol.User.getcountaward msg;
		msg.nMsgID = Protocol._MESSAGE_ID.USER_GETCOUNTAWARD;
		return msg;
	}

	/// <summary>
	/// 累计签到获取奖励Pack
	/// </summary>
	public Protocol.User.getdayaward GetGetDayAwardPack()
	{
		Protocol.User.getdayaward msg;
		msg.nMsgID = Protocol._MESSAGE_ID.USER_GETDAYAWARD;
		return msg;
	} 
    #endregion

	#region 邮件

	/// <summary>
	/// 邮件Pack
	/// </summary>
    /// <param name="iReceiveUserID">收件人ID</param>
    /// <param name="sEmilText">邮件文本</param>
    public Protocol.User.sendmail GetSendmailPack(long iReceiveUserID, string sEmilText)
	{
		// The receiver is a long user ID; the text string is stored in the field named nText.
		Protocol.User.sendmail msg;
		msg.nMsgID = Protocol._MESSAGE_ID.USER_SENDMAIL;
        msg.nReceiveUserID = iReceiveUserID;
		msg.nText = sEmilText;
		return msg;
	}

	#endregion

    #region 好友相关


	/// <summary>
	/// 获取军团员请求Pack
	/// </summary>
	public Protocol.User.friend_getsyndata GetGetSyndataPack()
	{
		// ID-only request that carries no filter.
		Protocol.User.friend_getsyndata msg;
		msg.nMsgID = Protocol._MESSAGE_ID.FRIEND_GETSYNDATA;
		return msg;
	}

	/// <summary>
	/// 申请添加好友Pack
	/// </summary>
	public Protocol.User.friend_applyfriend GetApplyFriendPack(long iUserID)
	{
		Protocol.User.friend_applyfriend msg;
		msg.nMsgID = Protocol._MESSAGE_ID.FRIEND_APPLYFRIEND;
		// The user ID is stored in nApplyUserID, as in the agree and ignore messages below.
		msg.nApplyUserID = iUserID;
		return msg;
	}

	/// <summary>
	/// 通过好友申请Pack
	/// </summary>
	public Protocol.User.friend_agreeapplyfriend GetAgreeApplyFriendPack(long iUserID)
    {
        // Uses the same field as the apply message, so the applicant's ID is passed straight back.
        Protocol.User.friend_agreeapplyfriend msg;
        msg.nMsgID = Protocol._MESSAGE_ID.FRIEND_AGREEAPPLYFRIEND;
		msg.nApplyUserID = iUserID;
        return msg;
	}

	/// <summary>
	/// 拒绝好友申请Pack
	/// </summary>
	public Protocol.User.friend_ignoreapplyfriend GetfIgnoreApplyFriendPack(long iUserID)
	{
		Protocol.User.friend_ignoreapplyfriend msg;
		msg.nMsgID = Protocol._MESSAGE_ID.FRIEND_IGNOREAPPLYFRIEND;
		msg.nApplyUserID = iUserID;
		return msg;
	}

	/// <summary>
	/// 全部拒绝好友申请Pack
	/// </summary>
	public Protocol.User.friend_ignoreallapplyfriend GetIgnoreallApplyFriendPack()
	{
		// ID-only message, so it applies to all pending requests together.
		Protocol.User.friend_ignoreallapplyfriend msg;
		msg.nMsgID = Protocol._MESSAGE_ID.FRIEND_IGNOREALLAPPLYFRIEND;
		return msg;
	}

	/// <summary>
	/// 获取推荐好友信息请求Pack
	/// </summary>
	public Protocol.User.friend_getrecommentlist GetGetRecommentListPack()
	{
		// ID-only request with no paging or filter fields.
		Protocol.User.friend_getrecommentlist msg;
		msg.nMsgID = Protocol._MESSAGE_ID.FRIEND_GETRECOMMENTLIST;
		return msg;
	}

	/// <summary>
	/// 比较友好Pack
	/// </summary>
	public Protocol.User.friend_comparenotes GeFriendComparenotesPack(long iUserID)
    {
        Protocol.User.friend_comparenotes msg;
        msg.nMsgID = Protocol._MESSAGE_ID.FRIEND_COMPARENOTES;
		// These friend messages store the user ID in nFriendID rather than nApplyUserID.
		msg.nFriendID = iUserID;
        return msg;
	}

	/// <summary>
	/// 删除好友Pack
	/// </summary>
	public Protocol.User.friend_deletefriend GetDeleteFriendPack(long iUserID)
	{
		Protocol.User.friend_deletefriend msg;
		msg.nMsgID = Protocol._MESSAGE_ID.FRIEND_DELETEFRIEND;
		msg.nFriendID = iUserID;
		return msg;
	}
    #endregion E

	/// <summary>
	/// 竞技场获取排名Pack
	/// </summary>
	public Protocol.Arena.getranking GetRankingPack(int iVersion)
	{
		// The int argument goes into nVer as a version value.
		Protocol.Arena.getranking msg;
		msg.nMsgID = Protocol._MESSAGE_ID.ARENA_GETRANKING;
		msg.nVer = iVersion;
		return msg;
	}

	/// <summary>
	/// 请求兑换Pack
	/// </summary>
	public Protocol.GameActivity.GetActivityData GetExchangePack(int iVersion)
	{
		// Builds a GetActivityData message with the version in nVer, the same shape as the ranking
		// request.
		Protocol.GameActivity.GetActivityData msg;
		msg.nMsgID = Protocol._MESSAGE_ID.CLIENTPRO_GAMEACTIVITY_GETACTIVITYDATA;
		msg.nVer = iVersion;
		return msg;
	}


	/// <summary>
	/// 发送通过玩家name搜索好友Pack
	/// </summary>
	public Protocol.User.friend_serchfriendbynkname GetSerchFriendByNamePack(string sNkName)
	{
		Protocol.User.friend_serchfriendbynkname msg;
		msg.nMsgID = Protocol._MESSAGE_ID.FRIEND_SERCHFRIENDBYNKNAME;
		// The name is passed through unchanged into szNkName.
		msg.szNkName = sNkName;
		return msg;
	}

	/// <summary>
	/// 兑换请求
	/// </summary>
	public Protocol.GameActivity.ActivityExchange ActivityExchange(int iActivityId,int iExchangeIndex)
	{
		// The activity ID and the exchange index go into separate fields. The method name has no
		// Get prefix, unlike the other builders.
		Protocol.GameActivity.ActivityExchange msg;
		msg.nMsgID = Protocol._MESSAGE_ID.CLIENTPRO_GAMEACTIVITY_ACTIVITYEXCHANGE;
		msg.nActivityID = iActivityId;
		msg.nExchangeIndex = iExchangeIndex;
		return msg;
	}

	#endregion
}
