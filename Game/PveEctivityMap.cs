/// <summary>
/// Handler for activity PVE maps, stored by GameMapManager under MapType_PveEctivity. Init loads
/// the activity map table and subscribes to MapData's SetPve event. OpenMap accepts only IDs found
/// in that table and keeps the foe data, which StartMap checks again, so an OpenMap that passes
/// must come before StartMap.
/// </summary>
public class PveEctivityMap : BaseMap
{
    #region 变量
    private UnityXml PveEctivityMapDBData;
    FoeData m_FoeData;
    #endregion
    public override void Init( )
    {
        base.Init( );
        PveEctivityMapDBData = Client.GetDB( ).PVEECTIVITYMAP;
        GetMapData( ).mapDataListener.AddListener( BackSynPveEctivityData , MapData.MapDataEvent.MapEventType_SetPve );
    }

    #region 打开地图
    public override int OpenMap( FoeData _foedata )
    {
        // An ID missing from the table returns -1 before m_FoeData is replaced, so a later
        // StartMap still checks the previously opened map.
        UnityXmlNote _row = PveEctivityMapDBData.Get( (long)_foedata.iMapID );
        if (_row == null)
            return -1;

        m_FoeData = _foedata;

        return base.OpenMap( _foedata );
    }
    #endregion

    #region 开始部分

    public override int StartMap( FightBeginData _fightbegindata )
    {
        // m_FoeData stays null until an OpenMap call passes validation; before that, this line
        // throws NullReferenceException.
        UnityXmlNote _row = PveEctivityMapDBData.Get( (long)m_FoeData.iMapID );
        if (_row == null)
            return -1;
        return base.StartMap( _fightbegindata );
    }

    #endregion
    #region 关闭地图
    #endregion
    #region 地图结束
    public override int FightEnd( FightData _fightdata )
    {
        return base.FightEnd( _fightdata );
    }
    #endregion



    public override FightBeginData GetFightBeginData( )
    {
        return new FightBeginData( );
    }
    public override FightData GetFightData( )
    {
        return new FightData( );
    }




    #region 活动地图
    public void AddActivtityCount( int _defId , int _count )
    {
        // Only sends the request; MapData changes when the manager's GameMapAddEctivityCountAck
        // handles the reply.
        Protocol.GameMap.AddEctivityCount m_Data = PackBuild.GetPackBuild( ).GetGameMapAddEctivityCount( _defId , _count );
        Client.GetIO( ).SendIoMsg( m_Data.nMsgID , m_Data );
    }
    #endregion
    #region Listen
    public void BackSynPveEctivityData( object _data )
    {
        if (Client.Find( "MapDailyMenu" ) != null)
            Client.Find( "MapDailyMenu" ).GetComponent<MapDailyMenu>( ).SetAllMap( );
    }
    #endregion

    #region 地图一些判断条件
    bool CanLevel( UnityXmlNote _row )
    {
        int iLevel = _row.GetInt( "Level" );
        if (Client.GetLevel( ) >= iLevel)
            return true;
        return false;
    }
    /// <summary>
    /// True only when MapData holds an entry for _defid with a count above 0; a missing ID returns
    /// false instead of throwing.
    /// </summary>
    bool CanCount( int _defid )
    {
        if (!GetMapData( ).m_dPveEctivityData.dPveEctivitySingleData.ContainsKey( _defid ))
            return false;
        MapData.PveEctivitySingleData _PveEctivitySingleData = GetMapData()
                                                    .m_dPveEctivityData
                                                    .dPveEctivitySingleData[_defid];
        if (_PveEctivitySingleData.iCount > 0)
            return true;
        return false;
    }
    #endregion
}
