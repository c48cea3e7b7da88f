/*
 * Handler for ordinary PVE maps and the only one that sends sweep and sweep-cancel requests. Init
 * loads the PVE map table and subscribes to MapData's SynPveData event to refresh MapMenu. OpenMap
 * stores the foe data without checking it against the table. StartMap then returns -1 for an ID
 * the table lacks, and it needs OpenMap to have run first, or m_FoeData is null.
 */
using static Protocol.GameMap;
public class PveMap : BaseMap
{
    #region 变量
    private UnityXml PveMapDBData;
    FoeData m_FoeData;
    #endregion
    public override void Init( )
    {
        base.Init( );
        PveMapDBData = Client.GetDB( ).PVEMAP;
        GetMapData( ).mapDataListener.AddListener( BackSynPveData , MapData.MapDataEvent.MapEventType_SynPveData );
    }

    #region 打开地图
    public override int OpenMap( FoeData _foedata )
    {
        m_FoeData = _foedata;

        return base.OpenMap( _foedata );
    }
    #endregion


    #region 开始部分
    public override int StartMap( FightBeginData _fightbegindata )
    {
        //地图不存在
        UnityXmlNote _row = PveMapDBData.Get( (long)m_FoeData.iMapID );
        if (_row == null)
            return -1;
        return base.StartMap( _fightbegindata );
    }
    #endregion


    #region 关闭地图
    public override int LeaveMap( )
    {
        return base.LeaveMap( );
    }
    #endregion

    #region 地图结束
    public override int FightEnd( FightData _fightdata )
    {
         return base.FightEnd( _fightdata );
    }
    #endregion

    #region 扫荡的部分
    public void MopUpMap( int _mapid, int _count )
    {
        // Only sends the request with the map ID and count; the reply and the begin and end events
        // are handled in GameMapManager.
        Protocol.GameMap.MopUpMap m_Data = PackBuild.GetPackBuild( ).GetGameMapMopUp( _mapid , _count );
        Client.GetIO( ).SendIoMsg( m_Data.nMsgID , m_Data );
    }

    public void CancelMopUpMap( int _mapid )
    {
        // IsMop is true when no sweep is running, so a cancel is sent only while a sweep is
        // active.
        if (IsMop( ))
            return;
        Protocol.GameMap.MopUpMapCencel m_Data = PackBuild.GetPackBuild( ).GetGameMapMopCancle( _mapid );
        Client.GetIO( ).SendIoMsg( m_Data.nMsgID , m_Data );
    }
    #endregion


    #region 各种取得数据
    public override FoeData GetFoeData( )
    {
        return new FoeData( );
    }
    public override FightBeginData GetFightBeginData( )
    {
        return new FightBeginData( );
    }
    public override FightData GetFightData( )
    {
        return new FightData( );
    }
    #endregion



    #region 地图一些判断条件
    public bool CanLevel( UnityXmlNote _row )
    {
        int iLevel = _row.GetInt( "Level" );
        if (Client.GetLevel( ) >= iLevel)
            return true;
        return false;
    }
    /// <summary>
    /// True when the row's preposeID is a key in dPveEndData; a row whose prerequisite has no entry
    /// there fails.
    /// </summary>
    public bool CanPreposeMap( UnityXmlNote _row )
    {
        int iRow = _row.GetInt( "preposeID" );
        if (GetMapData( ).m_dPveData.dPveEndData.ContainsKey( iRow ))
            return true;
        return false;
    }

    /// <summary>
    /// Needs Client.GetTired to return at least 2; a value of 1 or less fails.
    /// </summary>
    public bool CanUserRes( )
    {
        int iRes = Client.GetTired( );
        if (iRes > 1)
            return true;
        return false;
    }

    public bool CanMapOver( int mapId )
    {
        if (!GetMapData().m_dPveData.dPveEndData.ContainsKey(mapId))
            return false;
        return true;
    }

    #region 是否有扫荡
    public bool IsMop( )
    {
        MapData.PveMopUpData iMapId = GetMapData( ).m_dPveData.dMopUpData;
        if (iMapId.iMapid > 0)
            return false;
        return true;

    }
    #endregion
    #endregion

    /// <summary>
    /// Same MapMenu refresh as the manager's BackSetMapData, but bound to the SynPveData event.
    /// </summary>
    public void BackSynPveData( object _data )
    {
        MapData.PveData _PveData = (MapData.PveData)_data;
        if (Client.Find( "MapMenu" ) != null)
            Client.Find( "MapMenu" ).GetComponent<MapMenu>( ).SetMapData( _PveData );
    }

}
