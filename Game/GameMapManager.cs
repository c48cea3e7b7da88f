/*
 * Routes map actions (opening, starting, leaving and ending fights, sweeps, activity counts, and
 * buying fight signs) to one of three BaseMap handlers chosen by map ID / 10000. It also turns
 * server replies and MapData events into panel changes. Start fills m_AllMap and wires the
 * listeners, so it must run before anything else uses the handlers. Opening takes two steps:
 * OpenMap records the target and plays the loading animation, and when the animation ends,
 * OpenMapLoadCallBack sends the request. bIsSendMsg then blocks new opens until a reply arrives or
 * 30 seconds pass.
 */
using System.Collections;
using System.Collections.Generic;
using static Protocol.GameMap;
using static Protocol.User;
using UnityEngine;

public class GameMapManager : MonoBehaviour
{
    /// <summary>
    /// Filled by SetFeats from the UserEventType_EctivityFetas event and returned by GetFeats; it
    /// stays 0 until that event fires.
    /// </summary>
    long iFeats;
    #region 声明
    private FightManager pFightManager = null;
    #endregion
    #region 地图一打开切就报错处理
    /// <summary>
    /// Set after OpenMapLoadCallBack sends an open request and cleared by GameMapOpenMapAck or by
    /// Update after the timeout; while it is set, OpenMap drops calls.
    /// </summary>
    private bool bIsSendMsg = false;
    //如果服务器不返回信息就重置
    private float fTime = 0f;
    #endregion
    #region pve地图类---释放的时候修改
    /// <summary>
    /// 地图数据
    /// </summary>
    public Dictionary<int, BaseMap> m_AllMap = new Dictionary<int, BaseMap>();
    #endregion
    #region 创建地图切换的信息
    //地图开始打开
    int m_iCurOpenMapId;
    /// <summary>
    /// Saved by OpenMap for OpenMapLoadCallBack, which runs later when loading ends; another
    /// OpenMap during loading overwrites both values.
    /// </summary>
    long m_i64EnermyID;
    #endregion
    // Use this for initialization
    void Start( )
    {
        // Keys are MapData.MapType values; GetMapType and the sweep and activity methods index
        // this dictionary directly, so a lookup before Start throws KeyNotFoundException.
        m_AllMap[MapData.MapType.MapType_Pve] = new PveMap().Register( this );
        m_AllMap[MapData.MapType.MapType_PveEctivity] = new PveEctivityMap().Register( this );
        m_AllMap[MapData.MapType.MapType_PvpMap] = new PvpMap().Register( this );

        // Server replies are dispatched by message ID; each handler receives an IODefine.BodyData
        // whose body it casts to the reply type.
        Client.GetIO().AddCallBack(Protocol._MESSAGE_ID.USER_BUYFIGHTSIGN_ACK, Getbuyfightsign_ack_Ack);

        Client.GetIO().AddCallBack(Protocol._MESSAGE_ID.USER_SETMOPUPMAPEND_ACK, Getsetmopupmapend_Ack);

        Client.GetIO().AddCallBack(Protocol._MESSAGE_ID.MAP_CLOSE, GameMapCloseAck);
        GetMapData( ).mapDataListener.AddListener( BackOpenPvpMap, MapData.MapDataEvent.MapEventType_OpenPvpMap );
        GetMapData( ).mapDataListener.AddListener( BackEndMop, MapData.MapDataEvent.MapEventType_EndMopUp );
        GetMapData( ).mapDataListener.AddListener( BackAddActivtityCount, MapData.MapDataEvent.MapEventType_AddActivtyCount );
        GetMapData( ).mapDataListener.AddListener( BackSetMapData, MapData.MapDataEvent.MapEventType_SetPveData );
        GetMapData( ).mapDataListener.AddListener( BackBeginMop, MapData.MapDataEvent.MapEventType_BeginMopUp );
        // The same handler serves the reset event, so that event's payload must also cast to
        // PveEctivitySingleData.
        GetMapData( ).mapDataListener.AddListener( BackAddActivtityCount, MapData.MapDataEvent.MapEventType_ResetActivtyCount );
        GetMapData( ).mapDataListener.AddListener( ShowPvpEmail, MapData.MapDataEvent.MapEventType_EmailPvpMap );

        Client.GetUser().GetUserData().UserDataListener.AddListener(SetFeats, UserData.UserDataEvent.UserEventType_EctivityFetas);
        // Cached once; InformFightEnd and BackStartMap use this reference, while ReRurnHome and
        // GetEndSoldierData look FightManager up again.
        pFightManager = Client.GetFightOpMap().GetComponent<FightManager>();
        bIsSendMsg = false;
    }
    void Update( )
    {
        // Releases the open lock when no reply arrives: an OpenMap at 100 s allows a new open
        // after 130 s.
        if(bIsSendMsg && Time.time - fTime>30f)
        {
            bIsSendMsg = false;
        }
    }
    public void SetFeats(object _data)
    {
        // The event payload must be a boxed long; any other boxed type makes this unboxing throw
        // InvalidCastException.
        iFeats = (long)_data;
    }
    public long GetFeats()
    {
        return iFeats;
    }
    public MapData GetMapData()
    {
        return Client.GetUser()
                          .GetUserData( )
                          .GetMapData();
    }
    public BaseMap GetMapType( int defID )
    {
        if (defID < 0)
            return null;

        // Integer division picks the handler: 10025 gives 1 (PVE), 20003 gives 2 (activity), 30001
        // gives 3 (PVP); IDs below 10000 or from 40000 up hit default and return null, which
        // callers treat as invalid.
        int iMapType = defID / 10000;
        BaseMap m_Map = null;
        switch (iMapType)
        {
            case 1:
                m_Map = m_AllMap[MapData.MapType.MapType_Pve];
                break;
            case 2:
                m_Map = m_AllMap[MapData.MapType.MapType_PveEctivity];
                break;
            case 3:
                m_Map = m_AllMap[MapData.MapType.MapType_PvpMap];
                break;
            default:
                break;
        }
        return m_Map;
    }
    public void InformFightEnd( )
    {
        pFightManager.BlanceFight( );
    }
    #region 打开地图界面
    public void OpenMap( int defId , long i64EnermyID ) //发11003打地图包
    {
        // A call made while an open request is pending is dropped without any feedback.
        if (bIsSendMsg)
            return;
        fTime = Time.time;
        #region 判断合法性
        BaseMap baseMap = GetMapType( defId );
        if (baseMap == null)
            return;
        #endregion
        #region 开打开地图Loading
        m_iCurOpenMapId = defId;
        m_i64EnermyID = i64EnermyID;

        // Replacing the FBloading panel's AniPalyEnd delegate makes OpenMapLoadCallBack run when
        // the animation ends, instead of any earlier callback.
        Client.GetUser( ).ShowFBLoading();
        Client.GetUIMgr()
              .GetPanel( "FBloading" )
              .GetComponent<FBloading>( ).AniPalyEnd = OpenMapLoadCallBack;
        #endregion
    }
    public void OpenMapLoadCallBack( )
    {
        BaseMap baseMap = GetMapType( m_iCurOpenMapId );
        if (baseMap == null)
            return;
        #region 填充信息--发送寻路包
        // For type 1, the handler's fresh FoeData carries the map ID; types 2 and 3 get a
        // PvpFoeData that also carries the enemy ID saved by OpenMap, and the GetFoeData result is
        // discarded.
        BaseMap.FoeData foeData = baseMap.GetFoeData( );
        foeData.iMapID = m_iCurOpenMapId;
        int iMapType = m_iCurOpenMapId / 10000;
        if (iMapType == 3 || iMapType == 2)
        {
            foeData = new BaseMap.PvpFoeData()
            {
                iMapID = m_iCurOpenMapId,
                i64EnermyID = m_i64EnermyID,
            };
        }

        baseMap.OpenMap( foeData );
        #endregion
        // The lock starts only after the request is sent; GameMapOpenMapAck or the Update timeout
        // releases it.
        bIsSendMsg = true;
    }
    #region 开关口函数---网络回调部分
    public void GameMapOpenMapAck( IODefine.BodyData _data )
    {
        // Cleared before the error code is checked, so a reply with any code allows the next
        // OpenMap.
        bIsSendMsg = false;
        OpenMap_ack backData = (OpenMap_ack)_data.body;
        // Code 90005001: PVP maps (ID / 10000 == 3) pass the raw foe buffer to
        // MapData.SetOtherMapData; other map types switch the UI at once through BackOpenMap.
        if (backData.nErrorCode == 90005001)
        {
            if (backData.nMapID / 10000 == 3)
                Client.GetUser().GetUserData().GetMapData().SetOtherMapData(backData._FoeData.szBuffer, backData.nMapID);
            else
                BackOpenMap(backData);
        }

        // Code 90005002 shows its tip, returns home and hides the loading panel; any other code
        // only releases the lock.
        if (backData.nErrorCode == 90005002)
        {
            Client.ShowMsgTip(90005002);
            NullReturnHome();

            Client.GetUIMgr( )
                  .GetPanel( "FBloading" )
                  .SendMessage( "OnHideAnimation" );
        }
    }
    #endregion

    #region 打开地图成功界面
    /// <summary>
    /// FiightUI is shown after OpenFBMap and before SetFightData is called on it.
    /// </summary>
    public void BackOpenMap( object _data )
    {
        OpenMap_ack backData = (OpenMap_ack)_data;

        int mapId = backData.nMapID;

        Client.HidePanel( "MapMenu" );
        Client.HidePanel( "MapOpenAndMop" );
        Client.HidePanel( "MapDailyMenu" );

        Client.GetUser( ).OpenFBMap( mapId );
        Client.ShowPanel( "FiightUI" );
        Client.HidePanel( "mail" );
        Client.HidePanel( "mainUI" );


        Client.Find( "FiightUI" )
              .GetComponent<FiightUI>( )
              .SetFightData(mapId);
    }

    public void BackOpenPvpMap( object _data )
    {
        // _data is the map ID as a boxed int; before entry, the local shield value is zeroed and
        // the role panel's list button is set to 0.
        Client.GetUser()
              .GetUserData()
              .GetUserBaseData()
              .nShield = 0;
        Client.Find("role").GetComponent<role>().SetProlistBtn(0);

        int mapId = (int)_data;

        Client.GetUser( )
              .OpenFBMap( mapId );

        Client.HidePanel( "MapMenu" );
        Client.HidePanel( "MapOpenAndMop" );
        Client.HidePanel( "MapDailyMenu" );

        Client.ShowPanel( "FiightUI" );
        Client.HidePanel( "mainUI" );

        Client.Find( "FiightUI" )
              .GetComponent<FiightUI>( )
              .SetPvpMapData( mapId );
    }
    #endregion
    #endregion

    #region 开始地图部分
    /// <summary>
    /// An unknown ID returns silently, and the handler's int result is ignored.
    /// </summary>
    public void StartMap( int defId , BaseMap.FightBeginData _FightBeginData )
    {
        BaseMap m_bm = GetMapType( defId );
        if (m_bm == null)
            return;

        m_bm.StartMap( _FightBeginData );
    }
    #region 网络回调部分
    public void GameMapStartMapAck( IODefine.BodyData _data )
    {
        StartMap_ack backData = (StartMap_ack)_data.body;
        // Only code 90005011 starts the fight through the cached FightManager.
        if (backData.nErrorCode == 90005011)
        {
            BackStartMap(backData);
        }
    }
    #endregion
    public void BackStartMap( object _data )
    {
        pFightManager.StartFight( );
    }
    #region 建筑地图切换的


    #endregion
    #region 士兵部分的数据
    public void CreatSoldier( BaseMap.FightBeginData _soldier )
    {
        // A new plain BaseMap is used, not a handler from m_AllMap, so no subclass override takes
        // part; LeaveMap below does the same.
        BaseMap m_bm = new BaseMap( );
        m_bm.CreatSoldier( _soldier );
    }

    public void CreatSoldierAck( IODefine.BodyData _data )
    {
    }
    #endregion
    #endregion

    #region 离开地图
    public void LeaveMap( )
    {
        BaseMap m_bm = new BaseMap( );
        m_bm.LeaveMap( );
    }
    /**@brief	11005-强制离开地图*/
    public void GameMapLeaveAck( IODefine.BodyData _data )
    {
        // A forced leave reuses the loading panel: ReRurnHome becomes its end callback and the
        // hide animation starts, so the return home runs when it ends, while soldiers are cleared
        // at once.
        Client.GetUser().ShowFBLoading();
        Client.GetUIMgr()
              .GetPanel( "FBloading" )
              .GetComponent<FBloading>( ).AniPalyEnd = ReRurnHome;
        Client.GetUIMgr()
              .GetPanel( "FBloading" )
              .SendMessage( "OnHideAnimation" );
        Client.Find( "FiightUI" ).GetComponent<FiightUI>().ClearSoldier();
   }
    /**@brief	11006-地图被关闭*/
    public void GameMapCloseAck( IODefine.BodyData _data )
    {
        // Once BackEndMap or ReRurnHome has set bIsEnd, a close notice is ignored so the result
        // screen stays; otherwise this follows the forced-leave path.
        if(Client.Find("FiightUI").GetComponent<FiightUI>().bIsEnd)
            return;

        Client.GetUser().ShowFBLoading();
        Client.GetUIMgr()
              .GetPanel( "FBloading" )
              .GetComponent<FBloading>( ).AniPalyEnd = ReRurnHome;
        Client.GetUIMgr()
              .GetPanel( "FBloading" )
              .SendMessage( "OnHideAnimation" );

        Client.Find("FiightUI").GetComponent<FiightUI>().ClearSoldier();
    }



    public void ReRurnHome( )
    {
        // bIsEnd is set after going home so that a later close notice is ignored; FlishFight then
        // runs on a fresh FightManager lookup.
        NullReturnHome( );
        Client.Find("FiightUI").GetComponent<FiightUI>().bIsEnd = true;
        Client.GetFightOpMap().GetComponent<FightManager>().FlishFight();
    }
    public void NullReturnHome( )
    {
        // Shared by the error path of GameMapOpenMapAck and by ReRurnHome; it only switches panels
        // and calls ReturnHome(2), leaving bIsEnd and FightManager untouched.
        Client.HidePanel("FiightUI");
        Client.HidePanel("FiightEndUI");
        Client.ShowPanel("mainUI");
        Client.GetUser( ).ReturnHome( 2 );
    }
    #endregion

    #region 地图结束部分
    public void EndMap( int mapId , ArrayList list )
    {
        BaseMap m_bm = GetMapType( mapId );
        if (m_bm == null)
            return;
        // FightSoldierData is null when GetEndSoldierData finds no soldiers.
        BaseMap.FightData _FightData = m_bm.GetFightData( );
        _FightData.FightBulidDataList = list;
        _FightData.FightSoldierData = GetEndSoldierData( );
        m_bm.FightEnd( _FightData );
    }
    public ArrayList GetEndSoldierData( )
    {
        // Each dictionary entry becomes a FightSoldierData with its definition ID and count; an
        // empty dictionary returns null, not an empty list.
        ArrayList m_soldierList = new ArrayList( );
        Dictionary<long , SoldierData.UserSoldier> m_dic = Client.GetFightOpMap( )
                                                                 .GetComponent<FightManager>( )
                                                                 .GetCutSolierDic( );
        if (m_dic.Count < 1)
            return null;

        foreach(var key in m_dic.Keys)
        {
            SoldierData.UserSoldier soldierData = m_dic[key];
            BaseMap.FightSoldierData _FightSoldierData = new BaseMap.FightSoldierData( );
            _FightSoldierData.i64DefID = soldierData.lDefID;
            _FightSoldierData.iCount = soldierData.iCount;
            m_soldierList.Add( _FightSoldierData );
        }

        return m_soldierList;
    }


    #region 网络回调部分
    public void GameMapEndMapAck( IODefine.BodyData _data )
    {
        MapBalance backData = (MapBalance)_data.body;

        BackEndMap(backData);
    }
    #endregion


    public void BackEndMap( object _data )
    {
        MapBalance backData = (MapBalance)_data;
        Client.print("win="+backData.nWin+",mapid="+backData.nMapID);
        // Shows the result screen, then sets bIsEnd, which makes GameMapCloseAck ignore a later
        // close notice.
        Client.Find("FiightUI").GetComponent<FiightUI>().ClearSoldier();
        Client.HidePanel( "FiightUI" );
        Client.HidePanel("mainUI");
        Client.ShowPanel( "FiightEndUI" );
        Client.Find( "FiightEndUI" )
              .GetComponent<FiightEndUI>( )
              .SetFightEnd( backData );

        Client.Find("FiightUI").GetComponent<FiightUI>().bIsEnd = true;
    }
    #endregion

    #region  扫荡部分GameMapMopUpAck
    public void MopUpMap( int _mapid, int _count )
    {
        // The cast holds because Start stores a PveMap under this key; CancelMopUpMap relies on
        // the same.
        BaseMap m_bm = m_AllMap[MapData.MapType.MapType_Pve];
        PveMap m_PveMap = (PveMap)m_bm;
        m_PveMap.MopUpMap( _mapid, _count );
    }
    #region 网络回调部分
    public void GamMapMopUpAck( IODefine.BodyData _data )
    {
        MopUpMap_ack backData = (MopUpMap_ack)_data.body;
        if (backData.nErrorCode == 90005031)
        {
            Client.Find( "MapOpenAndMop" )
                  .GetComponent<MapOpenAndMop>( ).BackMopBegin( );
        }
    }
    #endregion
    public void BackBeginMop( object _data )
    {
        MapData.PveMopUpData _PveMopUpData = (MapData.PveMopUpData)_data;
        // Runs on the BeginMopUp event; an iMapid of 0 or less leaves the panels unchanged.
        if (_PveMopUpData.iMapid > 0)
        {
            Client.HidePanel( "MapOpenAndMop" );
            Client.ShowPanel( "MapMopUI" );
            Client.Find( "MapMopUI" ).
                  GetComponent<MapMopUI>( )
                  .SetMopData( _PveMopUpData );
        }
    }


    public void CancelMopUpMap( int _mapid )
    {
        BaseMap m_bm = m_AllMap[MapData.MapType.MapType_Pve];
        PveMap m_PveMap = (PveMap)m_bm;
        m_PveMap.CancelMopUpMap( _mapid );
    }
    #region 网络回调部分
    public void GameMapMopUpCancelAck( IODefine.BodyData _data )
    {
        MopUpMapCencel_ack backData = (MopUpMapCencel_ack)_data.body;
        // Code 90005041 ends the sweep display only if MapMopUI is currently found.
        if (backData.nErrorCode == 90005041)
        {
            if(Client.Find("MapMopUI")!=null)
                Client.Find("MapMopUI")
                    .GetComponent<MapMopUI>().EndMopData();
        }
    }
    #endregion
    #region   扫荡完毕的回调
    public void GameMapMopUpOverAck( IODefine.BodyData _data )
    {
        MopUpOver_ack backData = (MopUpOver_ack)_data.body;
        BackEndMop( backData );
    }
    #endregion
    public void BackEndMop( object _data )
    {
        MopUpOver_ack backData = (MopUpOver_ack)_data;

        // The payload, from the reply or the EndMopUp event, must cast to MopUpOver_ack; the
        // reward data takes its map ID with a fixed count of 10 and reward of 1, and each panel is
        // updated only if found.
        MapData.PveEndMopData _PveEndMopData = new MapData.PveEndMopData( )
        {
            iDefID = backData.nMapID
           ,
            iCount = 10
           ,
            iReward = 1
        };
        if(Client.Find("MapMopUI")!=null)
            Client.Find("MapMopUI").GetComponent<MapMopUI>( )
                      .EndMopData( );
        if (Client.Find("MapMopReward") != null)
            Client.Find( "MapMopReward" )
                  .GetComponent<MapMopReward>( )
                  .SetRewardData( _PveEndMopData );
    }
    #region 扫荡结算的地图
    public void FinishMopUpMap( int _mapId )
    {

    }

    #endregion
    #endregion

    #region 限时活动地图


    public void AddActivtityCount( int _defId , int _count )
    {
        // The cast holds because Start stores a PveEctivityMap here; the reply arrives in
        // GameMapAddEctivityCountAck.
        BaseMap m_bm = m_AllMap[MapData.MapType.MapType_PveEctivity];
        PveEctivityMap m_PveEctivityMap = (PveEctivityMap)m_bm;
        m_PveEctivityMap.AddActivtityCount( _defId, _count );
    }
    public void GameMapAddEctivityCountAck( IODefine.BodyData _data )
    {
        AddEctivityCount_ack backData = (AddEctivityCount_ack)_data.body;
        // Code 90005051 writes the new count and buy count into MapData; other codes change
        // nothing.
        if (backData.nErrorCode == 90005051)
            GetMapData( ).SetPveEctivityCount( backData.nMapID, backData.nCount, backData.nBuyCount );
    }
    #endregion


    public void BackSetMapData( object _data )
    {
        MapData.PveData _PveData = (MapData.PveData)_data;
        // Runs on the SetPveData event and refreshes MapMenu only if that panel is found.
        if (Client.Find( "MapMenu" ) != null)
            Client.Find( "MapMenu" ).GetComponent<MapMenu>( ).SetMapData( _PveData );
    }


    #region 地图的进度---重置活动次数
    public void GetReEctivityCount( IODefine.BodyData _data )
    {
        Protocol.GameMap.MapPveEctivityRest_ack backData = (Protocol.GameMap.MapPveEctivityRest_ack)_data.body;
        int iType = backData.nType;
        // The reset type from the server and the activity map table are passed to
        // MapData.RefreshEctivityCount.
        UnityXml _DBData = Client.GetDB( ).PVEECTIVITYMAP;
        GetMapData( ).RefreshEctivityCount( iType , _DBData );

    }
    #endregion

    public void BackAddActivtityCount( object _data )
    {
        MapData.PveEctivitySingleData _PveEctivitySingleData = (MapData.PveEctivitySingleData)_data;
        Client.Find( "MapDailyMenu" )
              .GetComponent<MapDailyMenu>( ).AddActivity( _PveEctivitySingleData );
        Client.HidePanel( "MapDailyAddCount" );
    }


    #region 扫荡结算
    public void SetMopupMapEnd( )
    {
        // The packet from PackBuild is sent under its own message ID; the reply handler only logs.
        Protocol.User.setmopupmapend m_Data = PackBuild.GetPackBuild( ).GetSetmopupmapendPack( );
        Client.GetIO( ).SendIoMsg( m_Data.nMsgID , m_Data );
    }

    public void Getsetmopupmapend_Ack( IODefine.BodyData _data )
    {
        Client.print( "setmopupmapend_ack" );
    }
    #endregion

    #region 购买扫荡卷
    public void SetBuyFightSign( int iType )
    {
        Protocol.User.buyfightsign m_Data = PackBuild.GetPackBuild( ).GetBuyfightsignPack( iType );
        Client.GetIO( ).SendIoMsg( m_Data.nMsgID , m_Data );
    }
    /// <summary>
    /// Prices the next purchase, so iCount (already bought) is incremented first. For type 1, the
    /// 1st and 2nd cost 50 and 100, the 3rd to 10th cost 200 × (n − 2) (3rd 200, 5th 600, 10th
    /// 1600), and later ones cost 2000; other types leave -1 and show nothing.
    /// </summary>
    void GetBuyFightSignCost( int iType, int iCount )
    {
        int iCost = -1;
        int iCostType = 100;
        if (iType == 1)
        {
            iCount++;
            if (iCount == 1 || iCount == 2)
                iCost = 50 * iCount;
            else if (iCount >= 3 && iCount <= 4)
                iCost = 200 * (iCount - 2);
            else if (iCount >= 5 && iCount <= 10)
                iCost = 200 * (iCount - 2);
            else if (iCount > 10)
                iCost = 2000;
        }
        if (iCost == -1)
            return;
        // Cost and currency type go to the tip as one string, e.g. "600,100".
        string strTemp = iCost.ToString()+","+iCostType;
        Client.GetUI().SendMessage("BuyFightSignMsgTip", strTemp);
    }
    public void ShowBuyFightSign()
    {
        GetBuyFightSignCost(1, Client.GetUser().GetUserData().GetUserFlag().iBuyFightSignCount);
    }
    public void Getbuyfightsign_ack_Ack( IODefine.BodyData _data )
    {
        Protocol.User.buyfightsign_ack m_Data = (Protocol.User.buyfightsign_ack)_data.body;
        if (m_Data.nErrorCode == 90001140)
        {
            // The local count rises only on code 90001140, keeping the next price from
            // GetBuyFightSignCost in step with the server.
            Client.GetUser().GetUserData().GetUserFlag().iBuyFightSignCount++;
            Client.print("Getbuyfightsign_ack_Ack"+m_Data.nCount);
        }

    }
    #endregion

    #region 进入Pvp地图
    public void ShowPvpEmail(object _data)
    {
    }
    /// <summary>
    /// Cup change from the Elo expected score 1 / (1 + 10^((iR2 − iR1) / 400)): K is 60 with score
    /// 1 on a win, 40 with score 0 otherwise, scaled by thirds for 1–3 stars and by 1 for any other
    /// star value. With iR1 1200, iR2 1600, a win and 3 stars: 60 × (1 − 1/11) ≈ 54.5, which
    /// becomes 55.
    /// </summary>
    public int GetPvpUserCup(int iWin,int iStar,int iR1,int iR2)
    {
        float fSw = 0;
        float fK = 0;
        if (iWin == 1)
        {
            fSw = 1f;
            fK = 60f;
        }
        else
        {
            fSw = 0;
            fK = 40f;
        }
        float f3XS = 1f;
        if (iStar == 1)
            f3XS = 0.3333f;
        else if (iStar == 2)
            f3XS = 0.6666f;
        else if (iStar == 3)
            f3XS = 1f;

        float fCup = fK * (fSw - (1f / (1f + Mathf.Pow(10, (iR2 - iR1) / 400f)))) * f3XS;
        // Ceil rounds toward positive infinity, so losses round toward zero: equal ratings, a loss
        // and 2 stars give 40 × −0.5 × 0.6666 ≈ −13.3, returned as −13.
        int iCup = (int)Mathf.Ceil(fCup);
        return iCup;
    }
    #endregion
}
