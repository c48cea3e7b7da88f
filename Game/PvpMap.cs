/// <summary>
/// Handler for PVP maps that forwards lifecycle calls to BaseMap. It differs in producing
/// PvpFoeData and in serializing foe data as the map ID followed by the enemy ID. Its checks read
/// the player level, PVE completion data and Client.GetTired.
/// </summary>
public class PvpMap : BaseMap
{

    public override void Init( )
    {
        base.Init( );
    }

    public override int OpenMap( FoeData _foedata )
    {
        return base.OpenMap( _foedata );
    }

    public override int StartMap( FightBeginData _fightbegindata )
    {
        return base.StartMap( _fightbegindata );
    }
    public override int LeaveMap( )
    {
        return base.LeaveMap( );
    }
    public override int FightEnd( FightData _fightdata )
    {
        return base.FightEnd( _fightdata );
    }

    public override FoeData GetFoeData( )
    {
        return new PvpFoeData( );
    }
    public override FightBeginData GetFightBeginData( )
    {
        return new FightBeginData( );
    }
    public override FightData GetFightData( )
    {
        return new FightData( );
    }



    public override byte[] TransformFoeDataByte( FoeData _foedata )
    {
        MemClass m_MemClass = new MemClass( );

        // Needs a PvpFoeData: GetFoeData here and the manager's OpenMapLoadCallBack for types 2
        // and 3 both supply one, while a plain FoeData throws InvalidCastException.
        PvpFoeData _PvpFoeData = (PvpFoeData)_foedata;
        // Append order fixes the byte layout: map ID first, then enemy ID.
        m_MemClass.append( _PvpFoeData.iMapID );
        m_MemClass.append( _PvpFoeData.i64EnermyID );
        return m_MemClass.getBytes( );
    }



    #region 地图一些判断条件
    public bool CanLevel( UnityXmlNote _row )
    {
        int iLevel = _row.GetInt( "Level" );
        if (Client.GetLevel( ) >= iLevel)
            return true;
        return false;
    }
    public bool CanPreposeMap( UnityXmlNote _row )
    {
        // Reads PVE completion data, so a PVP map's prerequisite is a finished PVE map.
        int iRow = _row.GetInt( "preposeID" );
        if (GetMapData( ).m_dPveData.dPveEndData.ContainsKey( iRow ))
            return true;
        return false;
    }

    public bool CanUserRes( )
    {
        int iRes = Client.GetTired( );
        if (iRes > 1)
            return true;
        return false;
    }
    #endregion



    /// <summary>
    /// Has no body and is not subscribed in Init.
    /// </summary>
    public void BackSynPveData( object _data )
    {

    }
}
