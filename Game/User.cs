/*
 * Keeps the logged-in user's client state and reacts to server messages. Start registers this
 * component as Client.Client_User and attaches one handler per message ID. Each handler casts the
 * message body to its protocol type and passes the values to the owned UserData or UserConninfo.
 * The component also switches between the home, dungeon and visited-player maps by moving the map
 * objects between an open position and a far-off closed one, and it swaps home music for other
 * tracks. For gold, elixir and soldiers it keeps a table of storage buildings, and it spreads the
 * current total across those buildings whenever the total or the building set changes.
 */
using UnityEngine;
using static Protocol.Login;
using static Protocol.User;
using static Protocol.Arena;
using System;
using System.Collections.Generic;
using static Protocol.GameActivity;

//用户类
public class User : MonoBehaviour
{
    /// <summary>
    /// GetMapGameObjectByType switches on these values. MAPEDIT has no case there, so it resolves
    /// to the home map.
    /// </summary>
    public struct MapType
    {
        public const int HOME = 1;
        public const int FB = 2;
        public const int PLAYER = 3;
        public const int MAPEDIT = 100;
    };

    /// <summary>
    /// Start fills this from Client.GetOpMap(), but the methods below call Client.GetOpMap() again
    /// instead of reading this field.
    /// </summary>
    public GameObject gOpMapMar;

    public struct UserQueueType
    {
        public const int Build = 1;
        public const int SoldierLevelUp = 2;
    };
    public struct BuildResStroeType
    {

        public const int NORMAL = 1;
        public const int RESADD = 2;
        public const int STORE = 3;
    };
    public struct BuildName
    {
        public const int MAIN = 1;
        public const int PRODUCT_GOLD = 2;
        public const int STORE_GOLD= 3;
        public const int PRODUCT_ELIXIR = 4;
        public const int STORE_ELIXIR = 5;
        public const int PRODUCT_SOLIDER = 6;
        public const int STORE_SOLIDER = 7;
        public const int LEVELUP_SOLIDER = 8;
        public const int LEVELUP_HERO = 9;
        public const int WALL = 10;
        public const int LANDMINE = 11;
        public const int TOWER_ICE = 12;
        public const int TOWER_STONE = 13;
        public const int TOWER_WIND = 14;
        public const int TOWER_ELECTRICITY = 15;
        public const int TOWER_FIRE = 16;
        public const int TOWER_SWORD = 17;
        public const int CLAN = 18;
    };
    /// <summary>
    /// AddStoreByResName only tracks buildings whose type is RESSTORE, POPULATION or CENTER.
    /// </summary>
    public struct BuildType
    {
        public const int CENTER = 1;
        public const int RESPRODUCT = 2;
        public const int RESSTORE = 3;
        public const int SOLDIERPRODUCT = 4;
        public const int SOLDIERRESEARCH = 5;
        public const int HERORESEARCH = 6;
        public const int BUILDRESEARCH = 7;
        public const int POPULATION = 8;
        public const int DEFENSETOWER = 9;
        public const int WALL = 10;
        public const int TRAP = 11;
        public const int SOLDIERSTORE = 12;
        public const int DECORATION = 13;
        public const int OTHER = 14;
    };
    /// <summary>
    /// MoneyChange switches on these values. Gold and Elixir are the only ones that also reshare
    /// storage across buildings.
    /// </summary>
    public struct ResType
    {
        public const int Gold = 1;
        public const int Elixir = 2;
        public const int Prestige = 3;
        public const int FightSign = 4;
        public const int SincerityValue = 5;
        public const int Feats = 6;
        public const int Cup = 998;
        public const int RMB = 999;
    };
    /// <summary>
    /// These are the keys of m_StoreByResName and the selector for GetCurResCountByName. GOLD and
    /// ELIXIR have the same numbers as ResType.Gold and ResType.Elixir, but the two sets are used
    /// in different places.
    /// </summary>
    public struct StoreResName
    {
        public const int GOLD = 1;
        public const int ELIXIR = 2;
        public const int SOLIDER = 3;
    };
    /// <summary>
    /// One building's share of one stored resource. m_iId is the building ID, m_iMaxResCount is its
    /// capacity from the build table, and m_iCurResCount is the amount that
    /// SortAndCaleStoreByResName last assigned to it.
    /// </summary>
    public class UserResInBuild
    {
        public int m_iId;
        public int m_iCurResCount;
        public int m_iMaxResCount;
        public UserResInBuild()
        {

        }
        /// <summary>
        /// Zeroes all three fields and returns the same instance, so it can be chained after new as
        /// GetStoreByResNameToList does.
        /// </summary>
        public UserResInBuild Init()
        {
            m_iId = 0;
            m_iCurResCount = 0;
            m_iMaxResCount = 0;
            return this;
        }
    };
    /// <summary>
    /// Holds the session, user and server IDs copied from a LOGINPRO_CONNINFO message. All three
    /// are zero until SetUserConninfo runs.
    /// </summary>
    public class UserConninfo
    {
        private int nSessionID;
        private long nUserID;
        private int nServerID;
        public UserConninfo()
        {
            nSessionID = 0;
            nUserID = 0;
            nServerID = 0;
        }
        /// <summary>
        /// True only when all three IDs are non-zero. A message that carries any zero ID still
        /// reads as not set.
        /// </summary>
        public bool IsInfo()
        {
            return nSessionID != 0 && nUserID != 0 && nServerID != 0;
        }
        public void SetUserConninfo(_conninfo _info)
        {
            nSessionID = _info.nSessionID;
            nUserID = _info.nUserID;
            nServerID = _info.nServerID;
        }
        public int GetSessionID()
        {
            return nSessionID;
        }
        public long GetUserID()
        {
            return nUserID;
        }
        public int GetServerID()
        {
            return nServerID;
        }
    };
    /// <summary>
    /// Maps a StoreResName to the buildings that store that resource. Lists are created lazily by
    /// GetStoreByResNameToDic, so a key is absent until a building with a positive capacity for it
    /// has been added.
    /// </summary>
    private Dictionary<int, List<UserResInBuild>> m_StoreByResName = new Dictionary<int, List<UserResInBuild>>();

    private UserData pUserData = new UserData();
    private UserConninfo pUserConninfo = new UserConninfo();


    /// <summary>
    /// Set to Time.time at the end of Start.
    /// </summary>
    public float fTime;
    public bool g_bIsGuideBegin = true;

    public int g_iGuideId;
    public int g_iGuideQueue;

	// Use this for initialization
	void Awake () 
    {
        // Asks Unity for 60 frames per second as soon as this object wakes.
        Application.targetFrameRate = 60;
    }
	
	/// <summary>
	/// Registers this instance as Client.Client_User, then attaches server handlers by message ID.
	/// It also hooks the build-data and user-data listeners that keep the storage table current,
	/// and finally starts the home music.
	/// </summary>
	void Start () 
    {   
        Client.Client_User = this;
        gOpMapMar = Client.GetOpMap();
        Client.GetIO().AddCallBack(Protocol._MESSAGE_ID.USER_SYNDATA, SynDataAck);
        Client.GetIO().AddCallBack(Protocol._MESSAGE_ID.LOGINPRO_CONNINFO, SynUserConninfo);
        Client.GetIO().AddCallBack(Protocol._MESSAGE_ID.USER_CREATENAME_ACK, CreateNameAck);
        Client.GetIO().AddCallBack(Protocol._MESSAGE_ID.USER_MONEYCHANGE, MoneyChange);
        Client.GetIO().AddCallBack(Protocol._MESSAGE_ID.USER_QUEUE, QueueChange);
        Client.GetIO().AddCallBack(Protocol._MESSAGE_ID.USER_CLEW, ServerClew);
        Client.GetIO().AddCallBack(Protocol._MESSAGE_ID.USER_LVEXP, LvExpChange);
        Client.GetIO().AddCallBack(Protocol._MESSAGE_ID.ARENA_SYNBATTLELOG, SetBattleLogData);
        Client.GetIO().AddCallBack(Protocol._MESSAGE_ID.MAIL_SYNMAILDATA, SetEmailData);
        Client.GetIO().AddCallBack(Protocol._MESSAGE_ID.USER_VISITUSER_ACK, Visituser_Ack);
        Client.GetIO().AddCallBack(Protocol._MESSAGE_ID.CLIENTPRO_NOTICE, SynNotice);
        Client.GetIO().AddCallBack(Protocol._MESSAGE_ID.USER_ACTIVITYMATERIALCHANGE, Client.GetUser().ActivityMaterailChanging);
        Client.GetIO().AddCallBack(Protocol._MESSAGE_ID.CLIENTPRO_GAMEACTIVITY_ACTIVITYMATERIALAWARD, GameActivityMaterialAward);

        // Both the BASE and UPDATE build states feed AddStoreByResName, so a building's capacity
        // is recorded when it first appears and rewritten when its data is updated.
        GetUserData().GetBulidData().buildDataListener.AddListener(AddStoreByResName, (int)BuildData.BuildState.BASE);
        GetUserData().GetBulidData().buildDataListener.AddListener(AddStoreByResName, (int)BuildData.BuildState.UPDATE);
        // The user-data NEW event reshares every tracked resource over its buildings once fresh
        // totals exist.
        GetUserData().UserDataListener.AddListener(SortAndCaleAllStoreByResName, (int)UserResData.BouldDataDel.NEW);
		PlayBackGroundHomeMusic();
        fTime = Time.time;
    }


    /// <summary>
    /// Every sixth frame, and only while home music is wanted, it restarts the track if it has
    /// stopped. Build data is ticked every frame. Escape, which Unity also reports for the Android
    /// back key, exits the game unless SetAndroidExitFlag(true) has blocked it.
    /// </summary>
    private void Update()
    {

        if (Time.frameCount % 6 == 0 && m_bIsPlayHomeMusic) 
        {
            CheckAudioPlaying();
        }

        GetUserData().GetBulidData().Update();

        if (Input.GetKeyUp(KeyCode.Escape) && !m_bAndroidExitFlag)
        {
            Client.GameExit();
        }
    }

    private bool m_bAndroidExitFlag = false;
    public void SetAndroidExitFlag(bool bFlag)
    {
        m_bAndroidExitFlag = bFlag;
    }

	

    /// <summary>
    /// This class only ever sets this to true; nothing here clears it.
    /// </summary>
    private bool bGuide=false;
    public void SetCanGuide()
    {
        bGuide = true;
    }

    public bool CanGuide()
    {
        return bGuide;
    }

    /// <summary>
    /// Starts at HOME. OpenFBMap, OpenPlayerMap and ReturnHome change it.
    /// </summary>
    private int iCurMapType = MapType.HOME;

    #region 音乐播放控制接口
    /// <summary>
    /// PlayBackGroundMusic clears this flag so Update stops restarting home music over another
    /// track. PlayBackGroundHomeMusic sets it again.
    /// </summary>
    private bool m_bIsPlayHomeMusic = true;
    private void CheckAudioPlaying()
    {


        // Restarts only when the audio manager and its source both exist and the source has
        // stopped, which makes a finished home track loop.
        if (Client.GetAudioMgr() != null && Client.GetAudioMgr().m_AudioMgr != null && !Client.GetAudioMgr().m_AudioMgr.isPlaying)
        {
            PlayBackGroundHomeMusic();
        }
    }

    public void PlayBackGroundMusic(int iId)
    {
        m_bIsPlayHomeMusic = false;
        Client.PlayMusic(iId); 
    }

    public void PlayBackGroundHomeMusic()
    {
        m_bIsPlayHomeMusic = true;
        Client.PlayBackgroundMusic();
    }

    #endregion

    //地图镜头 移出唯一坐标
    Vector3 m_vMapClosePosition = new Vector3(20000, 20000, 20000);
    /// <summary>
    /// ChangeMap moves the shown map to this origin and the hidden map to m_vMapClosePosition far
    /// away, rather than deactivating either object.
    /// </summary>
    Vector3 m_vMapOpenPosition = new Vector3(0, 0, 0);

    #region 用户属性
    public UserData GetUserData()
    {
        return pUserData;
    }

    public UserConninfo GetUserConninfo()
    {
        return pUserConninfo;
    }
    #endregion

    #region 创角
    /// <summary>
    /// Error code 90001002 reopens the name prompt. 90001005 closes the prompt and LoadUI and shows
    /// the loading panel. Any other code is shown as a message tip for that code.
    /// </summary>
    public void CreateNameAck(IODefine.BodyData _data)
    {
        Client.print("Recevie CreateName:msgid="+ _data.nMsgID);
        createname_ack recv = (createname_ack)_data.body;
        if (recv.nErrorCode == 90001002)
        {
            Client.ShowPanel("MsgTip_CreateName");
        }
        else if(recv.nErrorCode == 90001005)
        {
            ShowLoading();
            Client.HidePanel("MsgTip_CreateName");
            Client.HidePanel("LoadUI");
        }
        else
        {
            Client.ShowMsgTip(recv.nErrorCode);
        }
        
    }
    #endregion

    public void SynNotice(IODefine.BodyData _data)
    {
        Notice msg = (Notice)_data.body;



        GetUserData().GetUserNoticeData().Init(msg);
    }

    /// <summary>
    /// The whole sync message goes to UserData.InitUserBaseData.
    /// </summary>
    public void SynDataAck(IODefine.BodyData _data)
    {
        Client.print("Recevie SynDataAck:msgid=" + _data.nMsgID);
        Protocol.User.synData msg = (Protocol.User.synData)_data.body;

        pUserData.InitUserBaseData(msg);
    }

    public void SynUserConninfo(IODefine.BodyData _data)
    {
        _conninfo recv = (_conninfo)_data.body;

        pUserConninfo.SetUserConninfo(recv);
    }

    #region 用户资源变更
    /// <summary>
    /// nCurMoney goes to the matching Change method for the resource type, and unknown types are
    /// ignored. Gold and Elixir also spread the new total over their storage buildings and ask the
    /// op map to refresh its display.
    /// </summary>
    public void MoneyChange(IODefine.BodyData _data)
    {
        MoneyChange msg = (MoneyChange)_data.body;

        switch (msg.nType)
        {
            case ResType.Gold:
                pUserData.ChangeGold(msg.nCurMoney);
                // This indexer expects at least one gold storage building to be registered.
                // Without one, the dictionary throws KeyNotFoundException. The Elixir case below
                // works the same way.
                SortAndCaleStoreByResName(m_StoreByResName[StoreResName.GOLD], StoreResName.GOLD);
				Client.GetOpMap().SendMessage("ReInitShow");
                break;
            case ResType.Elixir:
                pUserData.ChangeElixir(msg.nCurMoney);
                SortAndCaleStoreByResName(m_StoreByResName[StoreResName.ELIXIR], StoreResName.ELIXIR);
				Client.GetOpMap().SendMessage("ReInitShow");
                break;
            case ResType.Prestige:
                pUserData.ChangePrestige(msg.nCurMoney);
                break;
            case ResType.FightSign:
                pUserData.ChangeFightSign(msg.nCurMoney);
                break;
            case ResType.SincerityValue:
                pUserData.ChangeSincerityValue(msg.nCurMoney);
                break;
            case ResType.Feats:
                pUserData.ChangeFeats(msg.nCurMoney);
                break;
            case ResType.RMB:
                pUserData.ChangeRmb(msg.nCurMoney);
                break;
            case ResType.Cup:
                pUserData.ChangeCup(msg.nCurMoney);
                break;
            default:
                break;
        }
        
    }
    #endregion

    #region 战斗日志

    /// <summary>
    /// The battle log buffer is passed to the email data through SetEMailData.
    /// </summary>
    public void SetBattleLogData(IODefine.BodyData _data)
    {
        Arena_synbattlelog_ack recv = (Arena_synbattlelog_ack)_data.body;
        pUserData.GetEmailData().SetEMailData(recv._BattleLogData.szBuffer);

    }
    #endregion

    #region 邮件
    /// <summary>
    /// The mail buffer is passed to the email data through InitEmilData.
    /// </summary>
    public void SetEmailData(IODefine.BodyData _data)
    {
        synEmail_ack recv = (synEmail_ack)_data.body;
        pUserData.GetEmailData().InitEmilData(recv._Email.szBuffer);

    }

    #endregion


    #region 队列相关
    public void QueueChange(IODefine.BodyData _data)
    {
        queue msg = (queue)_data.body;

        pUserData.ChangeQueue(msg.nIndex, msg.nType, msg.nSecond);

    }
    #endregion

    #region 用户升级经验相关
    public void LvExpChange(IODefine.BodyData _data)
    {
        lvexp msg = (lvexp)_data.body;

        pUserData.ChangeLv(msg.nLv);
        pUserData.ChangeExp(msg.nExp);

    }
    #endregion

    #region 服务器日志打印
    /// <summary>
    /// Shows a message tip for the server's error code, filled with its parameter string.
    /// </summary>
    public void ServerClew(IODefine.BodyData _data)
    {
        clew msg = (clew)_data.body;
        
        Client.ShowMsgTip(msg.nErrCode,msg.szParam);
    }
    #endregion




    /// <summary>
    /// OpenFBMap sets this and then passes it to LoadMapData.
    /// </summary>
    private int iCurMapId = 0;

    #region 拜访地图数据
    /// <summary>
    /// Shows the dungeon loading panel first, then sends the visit request. The reply arrives in
    /// Visituser_Ack, which opens the player map with the raw message body.
    /// </summary>
    public void Visituser(long i64UserId)
    {

        ShowFBLoading();

        visituser pack = PackBuild.GetPackBuild().GetUserVisit(i64UserId);
        Client.GetIO().SendIoMsg(pack.nMsgID, pack);
    }
    public void Visituser_Ack(IODefine.BodyData _data)
    {
        Client.GetUser().OpenPlayerMap(_data.body);
    }
    #endregion


    #region 道具被消耗了还是得到了
    /// <summary>
    /// Writes the new count for one of thirteen material types into the matching iMaterial1 to
    /// iMaterial13 field of the user flag. It then fires the exchange data's REFRESH_NUM event,
    /// even when the type matched no case.
    /// </summary>
    public void ActivityMaterailChanging(IODefine.BodyData _data)
    {
        ActivityMaterialChange msg = (Protocol.User.ActivityMaterialChange)_data.body;
        switch (msg.nType)
        {
            case (int)MaterialEnum.MATERIAL_SELECTHERO1:
                Client.GetUser().GetUserData().GetUserFlag().iMaterial1 = msg.nMaterial;
                break;
            case (int)MaterialEnum.MATERIAL_SELECTHERO2:
                Client.GetUser().GetUserData().GetUserFlag().iMaterial2 = msg.nMaterial;
                break;
            case (int)MaterialEnum.MATERIAL_SELECTHERO3:
                Client.GetUser().GetUserData().GetUserFlag().iMaterial3 = msg.nMaterial;
                break;
            case (int)MaterialEnum.MATERIAL_SELECTHERO4:
                Client.GetUser().GetUserData().GetUserFlag().iMaterial4 = msg.nMaterial;
                break;
            case (int)MaterialEnum.MATERIAL_SELECTHERO5:
                Client.GetUser().GetUserData().GetUserFlag().iMaterial5 = msg.nMaterial;
                break;
            case (int)MaterialEnum.MATERIAL_SELECTHERO6:
                Client.GetUser().GetUserData().GetUserFlag().iMaterial6 = msg.nMaterial;
                break;
            case (int)MaterialEnum.MATERIAL_XUECHI:
                Client.GetUser().GetUserData().GetUserFlag().iMaterial7 = msg.nMaterial;
                break;
            case (int)MaterialEnum.MATERIAL_CHUMO:
                Client.GetUser().GetUserData().GetUserFlag().iMaterial8 = msg.nMaterial;
                break;
            case (int)MaterialEnum.MATERIAL_POSUI:
                Client.GetUser().GetUserData().GetUserFlag().iMaterial9 = msg.nMaterial;
                break;
            case (int)MaterialEnum.MATERIAL_WANGXIAO:
                Client.GetUser().GetUserData().GetUserFlag().iMaterial10 = msg.nMaterial;
                break;
            case (int)MaterialEnum.MATERIAL_XUANJING:
                Client.GetUser().GetUserData().GetUserFlag().iMaterial11 = msg.nMaterial;
                break;
            case (int)MaterialEnum.MATERIAL_YOUMIN:
                Client.GetUser().GetUserData().GetUserFlag().iMaterial12 = msg.nMaterial;
                break;
            case (int)MaterialEnum.MATERIAL_ZONGHESUIPIAN:
                Client.GetUser().GetUserData().GetUserFlag().iMaterial13 = msg.nMaterial;
                break;
            default:
                break;
        }

        GetUserData().GetExchangeData().listener.CallAllFun(null, (int)CopyData.ExchangeDataDel.REFRESH_NUM);
    }

    public void GameActivityMaterialAward(IODefine.BodyData _data)
    {
        ActivityMaterialAward msg = (ActivityMaterialAward)_data.body;
        CopyDroping(msg);
    }

    /// <summary>
    /// The award buffer holds a count followed by that many int pairs of (id, amount). A count of
    /// zero or less shows nothing. Only the first pair is displayed, as message tip 10081. For
    /// example, pairs (501, 3) and (502, 1) produce "3," followed by the language text for id 501.
    /// </summary>
    public void CopyDroping(ActivityMaterialAward award)
    {
        MemClass kMem = new MemClass(award._Award.szBuffer);
        int iCount = kMem.getInt();
        if (iCount <= 0)
        {
            return;
        }

        int[][] arrDrop = new int[iCount][];
        for (int iPos = 0; iPos < iCount; ++iPos)
        {
            arrDrop[iPos] = new int[2];
            arrDrop[iPos][0] = kMem.getInt();
            arrDrop[iPos][1] = kMem.getInt();
        }

        string strParam = arrDrop[0][1] + "," + Client.GetLanguageById(arrDrop[0][0]);
        Client.ShowMsgTip(10081, strParam);
    }
    #endregion



    #region 地图切换
    public int GetCurMapType()
    {
        return iCurMapType;
    }

    /// <summary>
    /// Any unknown type, including MAPEDIT, returns the home map.
    /// </summary>
    public GameObject GetMapGameObjectByType(int iMapType)
    {

        switch (iMapType)
        {
            case MapType.HOME:
                return Client.GetGame();
            case MapType.FB:
                return Client.GetFightGame();
            case MapType.PLAYER:
                return Client.GetPlayerGame();
            default:
                return Client.GetGame();
        }
    }

    /// <summary>
    /// iTo is moved to the open position before iFrom is moved to the closed one. If both are the
    /// same type, the second assignment wins and that map ends up hidden.
    /// </summary>
    public void ChangeMap(int iTo, int iFrom)
    {


        GetMapGameObjectByType(iTo).transform.localPosition = m_vMapOpenPosition;
        GetMapGameObjectByType(iFrom).transform.localPosition = m_vMapClosePosition;

    }

    /// <summary>
    /// Always hides the home map, whichever map was open before. Music id 3 replaces the home
    /// music. The fight op map is then asked to build map iMapId, and the return value is
    /// LoadMapData's.
    /// </summary>
    public bool OpenFBMap(int iMapId)
    {

        iCurMapType = MapType.FB;

        iCurMapId = iMapId;

        Client.GetOpMap().SendMessage("SetAllFunBtnHide");


        ChangeMap(iCurMapType, MapType.HOME);

        PlayBackGroundMusic(3);

        return LoadMapData(iCurMapId);
    }

    /// <summary>
    /// Hides the home map, plays music id 3, and forwards the visit reply body unchanged to the
    /// player op map's InitBuildPlayer. Always returns true.
    /// </summary>
    public bool OpenPlayerMap(object data) 
    {

        iCurMapType = MapType.PLAYER;

        Client.GetOpMap().SendMessage("SetAllFunBtnHide");
        ChangeMap(iCurMapType, MapType.HOME);

        PlayBackGroundMusic(3);

        Client.GetPlayOpMap().SendMessage("InitBuildPlayer", data);

        return true;
    }

    public void ShowFBLoading()
    {
        Client.ShowPanel("FBloading");
        GameObject kObj = Client.GetUIMgr().GetPanel("FBloading");
        kObj.SendMessage("OnShowAnimation");
    }

    /// <summary>
    /// Sends StartLoadSecne to UILoading without opening the panel first, unlike ShowLoading.
    /// </summary>
    public void ShowLoadingLoadScene()
    {
        GameObject kObj = Client.GetUIMgr().GetPanel("UILoading");
        kObj.SendMessage("StartLoadSecne");
    }

    /// <summary>
    /// Opens UILoading and sends SetStart. SetLoadingEnd later sends SetEnd to the same panel.
    /// </summary>
    public void ShowLoading()
    {
        Client.ShowPanel("UILoading");
        GameObject kObj = Client.GetUIMgr().GetPanel("UILoading");
        kObj.SendMessage("SetStart");
    }

    public void SetLoadingEnd()
    {
        GameObject kObj = Client.GetUIMgr().GetPanel("UILoading");
        kObj.SendMessage("SetEnd");
    }

    /// <summary>
    /// iFrom must be the map type currently shown, because that is the object moved to the closed
    /// position.
    /// </summary>
    public void ReturnHome(int iFrom)
    {
        iCurMapType = MapType.HOME;

        PlayBackGroundHomeMusic();
        ChangeMap(MapType.HOME, iFrom);
    }
    #endregion



    /// <summary>
    /// Only sends InitBuildFight by message and returns true without waiting for any result.
    /// </summary>
    public bool LoadMapData(int mapId)
    {

        Client.GetFightOpMap().SendMessage("InitBuildFight", mapId);


        return true;
    }

    #region 可存储资源链队处理
    /// <summary>
    /// Build-data listeners call this with a BuildData.BuildBaseData. For resource-store,
    /// population or center buildings, it looks up the BUILDDATADB row for the def ID and level.
    /// Each positive capacity is then registered: MaxStoredGold under GOLD, MaxStoredElixir under
    /// ELIXIR, HousingSpace under SOLIDER. A zero capacity adds nothing and leaves any earlier
    /// entry for that building unchanged. Current amounts are not reshared here.
    /// </summary>
    public void AddStoreByResName(object o)
    {

        BuildData.BuildBaseData build = (BuildData.BuildBaseData)o;
        int iId = build.iID;
        long i64DefID = build.i64DefID;
        int iLv = build.iLv;


        int resBuildType = Client.GetBuildType(i64DefID, false);
        if (resBuildType == BuildType.RESSTORE || resBuildType == BuildType.POPULATION || resBuildType == BuildType.CENTER)
        { 
            long lBuildId = GetUserData().GetBulidData().GetBuildDataID(i64DefID, iLv);

            UnityXmlNote data = Client.GetDB().BUILDDATADB.Get(lBuildId);
            int iMaxGold = data.GetInt("MaxStoredGold");
            int iMaxElixir = data.GetInt("MaxStoredElixir");
            int iHoursingSpace = data.GetInt("HousingSpace");


            if (iMaxGold > 0) AddStoreByResNameByIndex(StoreResName.GOLD, iId, iMaxGold);
            if (iMaxElixir > 0) AddStoreByResNameByIndex(StoreResName.ELIXIR, iId, iMaxElixir);
            if (iHoursingSpace > 0) AddStoreByResNameByIndex(StoreResName.SOLIDER, iId, iHoursingSpace);
            
        }

    }



    /// <summary>
    /// Finds or creates the resource list and this building's entry, then overwrites only its
    /// capacity. Repeated calls for one building update the entry instead of duplicating it.
    /// </summary>
    public void AddStoreByResNameByIndex(int iStoreResName, int iId, int iMax)
    {
        List<UserResInBuild> lList = GetStoreByResNameToDic(iStoreResName);
        UserResInBuild kBouldRes = GetStoreByResNameToList(lList, iId);

        kBouldRes.m_iMaxResCount = iMax;

    }

    /// <summary>
    /// Reshares every resource that has a list, then refreshes the op map once. The object argument
    /// is ignored.
    /// </summary>
    public void SortAndCaleAllStoreByResName(object o)
    {

        foreach (int iStoreId in m_StoreByResName.Keys)
        {
            SortAndCaleStoreByResName(m_StoreByResName[iStoreId], iStoreId);
        }

        Client.GetOpMap().SendMessage("ReInitShow");

    }

    /// <summary>
    /// Zeroes every building's amount, then gives each an equal share of what remains, capped at
    /// its capacity. For example, with capacities 100, 500 and 1000 and 900 gold: 900/3=300 is
    /// capped to 100, then 800/2=400, then 400/1=400, giving 100, 400, 400. Any total above the
    /// combined capacity stays unassigned.
    /// </summary>
    public void SortAndCaleStoreByResName(List<UserResInBuild> lList,int iStoreResName)
    {

        // Ascending capacity lets the smallest buildings be capped first, so their excess is
        // divided again among the larger ones. Buildings with equal capacity may come out in any
        // order.
        lList.Sort(delegate(UserResInBuild b1, UserResInBuild b2) { return b1.m_iMaxResCount.CompareTo(b2.m_iMaxResCount); });



        int iCurCount = GetCurResCountByName(iStoreResName);
        int iListCount = lList.Count;

        int iNum = 0;

        foreach (UserResInBuild resInBuild in lList)
        {
            resInBuild.m_iCurResCount = 0;
        }

        // iListCount counts down with iPos, so the division always uses the number of buildings
        // still unfilled. The loop stops once nothing is left, and any buildings not yet reached
        // stay at zero.
        for (int iPos = 0, iTotal = iListCount; iPos < iTotal && (iListCount > 0 && iCurCount > 0); ++iPos, --iListCount)
        {
            UserResInBuild obj = lList[iPos];

            // Integer division drops the remainder, which later buildings pick up because
            // iCurCount only falls by what was assigned. For example, 10 over three buildings
            // gives 3, then 7/2=3, then 4.
            iNum = iCurCount / iListCount;

            //超过剩余数量
            if (iNum > obj.m_iMaxResCount) iNum = obj.m_iMaxResCount;

            //超过当前最大数量
            if (iNum > iCurCount) iNum = iCurCount;

            obj.m_iCurResCount = iNum;


            iCurCount -= iNum;
        }

    }

    /// <summary>
    /// 获得以iStoreResName为key的列表
    /// </summary>
    /// <param name="iId"></param>
    /// <returns></returns>
    private List<UserResInBuild> GetStoreByResNameToDic(int iId)
    {
        // Creates and stores an empty list on first use, so the caller always gets the list that
        // lives in the dictionary.
        if (!m_StoreByResName.ContainsKey(iId))
        {
            List<UserResInBuild> lList = new List<UserResInBuild>();
            m_StoreByResName.Add(iId, lList);
        }

        return m_StoreByResName[iId];


    }

    /// <summary>
    /// Both the existence check and the lookup are linear scans by building ID. A new entry starts
    /// with zero current and maximum counts.
    /// </summary>
    private UserResInBuild GetStoreByResNameToList(List<UserResInBuild> lList, int iId)
    {
        if (!ListExists(lList, iId))
        {
            UserResInBuild userRes = new UserResInBuild().Init();
            userRes.m_iId = iId;
            lList.Add(userRes);
        }

        return ListGet(lList, iId);
    }


    private bool ListExists(List<UserResInBuild> lList, int iId)
    {

        foreach (UserResInBuild resInBuild in lList)
        {
            if (resInBuild.m_iId == iId) return true;
        }
        return false;
    }


    private UserResInBuild ListGet(List<UserResInBuild> lList, int iId)
    {
        foreach (UserResInBuild resInBuild in lList)
        {
            if (resInBuild.m_iId == iId) return resInBuild;
        }
        return null;
    }

    private void ListRemove(List<UserResInBuild> lList, int iId)
    {
        lList.RemoveAll(delegate(UserResInBuild resInBuild) { return resInBuild.m_iId == iId; });
    }



    /// <summary>
    /// Unknown resource names give 0. The soldier count comes from the soldier data's total rather
    /// than from a stored currency.
    /// </summary>
    public int GetCurResCountByName(int iStoreResName)
    {
        int iCurCount = 0;
        switch (iStoreResName)
        {
            case StoreResName.GOLD:
                // The 64-bit gold and elixir totals are cast to int here, so values beyond int
                // range do not keep their value.
                iCurCount = (int)GetUserData().GetUserBaseData().userRes.i64Gold;
                break;
            case StoreResName.ELIXIR:
                iCurCount = (int)GetUserData().GetUserBaseData().userRes.i64Elixir;
                break;
            case StoreResName.SOLIDER:
                iCurCount = GetUserData().GetSoldierData().GetAllSolierNum();
                break;
            default:
                break;
        }

        return iCurCount;
    }

    /// <summary>
    /// Returns null when the resource has no list yet or the building is not in it, so callers must
    /// check for null.
    /// </summary>
    public UserResInBuild GetUserResInBuild(int iStoreResName, int iId)
    {
        if (!m_StoreByResName.ContainsKey(iStoreResName))
        {
            return null;
        }

        return ListGet(m_StoreByResName[iStoreResName], iId);
    }
    #endregion



    #region 协议-购买进度条

    /// <summary>
    /// These two fields hold the pending purchase between BuyBeginAck and BuyProSuccess. A new
    /// BuyBeginAck overwrites them, so only one purchase is tracked at a time.
    /// </summary>
    private long m_i64BuyId;
    private int m_iCurBuyItem = 0;

    public void BuyBeginAck(long nId, int iItem)
    {
        m_i64BuyId = nId;
        m_iCurBuyItem = iItem;

        // iItem % 10000 keeps the last four decimal digits as the store product, so 20012 gives
        // 12. The full iItem is still kept for the server check.
        IAP.UnityPurchaseProUpgrade(iItem % 10000);
    }

    //我进度条购买成功了
    public void BuyProSuccess(string errorCode)
    {
        // A null or empty code is only logged. Any other string is sent to the server along with
        // the saved purchase ID and item.
        if (String.IsNullOrEmpty(errorCode))
        {
            Client.print("BuyProSuccess fail!");
        }
        else
        {
            Client.print("BuyProSuccess " + errorCode);
            //还要告诉服务器你购买完了
            Client.GetIO().CheckBuy(m_i64BuyId, m_iCurBuyItem, errorCode);
        }
    }

    //远程服务器跟我明确的说我在sever端确认你购买好了
    public void CheckBuyAck(long nId)
    {
        // Only logs the confirmed purchase ID.
        Client.print("User CheckBuyAck " + nId.ToString());
    }

    #endregion
}
