/*
 * Sends the client's map requests to the server and registers the handlers for their replies.
 * Register stores the GameMapManager and then runs the virtual Init, which wires each map reply
 * message to a GameMapManager method. Each request method turns its data object into bytes with a
 * Transform method, has PackBuild wrap those bytes in a protocol packet, and sends the packet
 * through Client.GetIO(). The nested data classes and the Transform methods fix the byte order
 * that goes on the wire, so the order of fields in them is part of the protocol.
 */
using System.Collections;
using UnityEngine;

public class BaseMap
{
    protected GameMapManager m_GameMap;

    /// <summary>
    /// Returns this so a caller can register and keep the instance in one expression. Init runs
    /// after m_GameMap is set, so an override of Init can already use it.
    /// </summary>
    public BaseMap Register(GameMapManager _p)
    {
        m_GameMap = _p;

        Init();

        return this;
    }

    public MapData GetMapData() { return Client.GetUser().GetUserData().GetMapData(); }

    #region interface
    /// <summary>
    /// The handlers come from the GameMapManager component on the object that Client.GetOpMap()
    /// returns, and that component is looked up again for each registration. Calling Init a second
    /// time passes each callback to AddCallBack again.
    /// </summary>
    public virtual void Init()
    {
        Client.GetIO().AddCallBack(Protocol._MESSAGE_ID.MAP_OPEN_ACK, Client.GetOpMap().GetComponent<GameMapManager>().GameMapOpenMapAck);
        Client.GetIO().AddCallBack(Protocol._MESSAGE_ID.MAP_START_ACK, Client.GetOpMap().GetComponent<GameMapManager>().GameMapStartMapAck);
        Client.GetIO().AddCallBack(Protocol._MESSAGE_ID.MAP_APPENDFIGHTDATA_ACK, Client.GetOpMap().GetComponent<GameMapManager>().CreatSoldierAck);
        Client.GetIO().AddCallBack(Protocol._MESSAGE_ID.MAP_BALANCE, Client.GetOpMap().GetComponent<GameMapManager>().GameMapEndMapAck);

        Client.GetIO().AddCallBack(Protocol._MESSAGE_ID.MAP_MOPUPMAP_ACK, Client.GetOpMap().GetComponent<GameMapManager>().GamMapMopUpAck);
        Client.GetIO().AddCallBack(Protocol._MESSAGE_ID.MAP_CANCELMOPUPMAP_ACK, Client.GetOpMap().GetComponent<GameMapManager>().GameMapMopUpCancelAck);
        Client.GetIO().AddCallBack(Protocol._MESSAGE_ID.MAP_LEAVE_ACK, Client.GetOpMap().GetComponent<GameMapManager>().GameMapLeaveAck);
        Client.GetIO().AddCallBack(Protocol._MESSAGE_ID.MAP_MOPUPMAPOVER, Client.GetOpMap().GetComponent<GameMapManager>().GameMapMopUpOverAck);
        Client.GetIO().AddCallBack(Protocol._MESSAGE_ID.MAP_PVEECTIVITY_RESET, Client.GetOpMap().GetComponent<GameMapManager>().GetReEctivityCount);
        Client.GetIO().AddCallBack(Protocol._MESSAGE_ID.MAP_ADDECTIVITYCOUNT_ACK, Client.GetOpMap().GetComponent<GameMapManager>().GameMapAddEctivityCountAck);
    }

    /// <summary>
    /// 打开地图
    /// </summary>
    public virtual int OpenMap(FoeData _foedata) 
    {
        // Only the map id reaches the packet unless an override of TransformFoeDataByte writes
        // more. The method returns 1 on every path, whether or not the send worked.
        Protocol.GameMap.OpenMap _openmap = PackBuild.GetPackBuild().GetGameMapOpenMap(TransformFoeDataByte(_foedata));
        Client.GetIO().SendIoMsg(_openmap.nMsgID, _openmap);
        return 1;
    }

    /// <summary>
    /// 关闭地图
    /// </summary>
    public virtual int CloseMap() 
    {
        return 1;
    }

    /// <summary>
    /// 开始地图
    /// </summary>
    public virtual int StartMap(FightBeginData _fightbegindata) 
    {
        Protocol.GameMap.StartMap _startmap = PackBuild.GetPackBuild().GetGameMapStartMap(TransformFightBeginData(_fightbegindata));
        Client.GetIO().SendIoMsg(_startmap.nMsgID, _startmap);
        return 1;
    }

    /// <summary>
    /// 离开地图
    /// </summary>
    public virtual int LeaveMap()
    {
        Protocol.GameMap.LeaveMap _leavemap = PackBuild.GetPackBuild().GetGameMapLeaveMap();
        Client.GetIO().SendIoMsg(_leavemap.nMsgID, _leavemap);
        return 1;
    }

    /// <summary>
    /// 战斗结束
    /// </summary>
    public virtual int FightEnd(FightData _fightdata) 
    {
        Protocol.GameMap.EndMap _endmap = PackBuild.GetPackBuild().GetGameMapEndMap(TransformFightData(_fightdata));
        Client.GetIO().SendIoMsg(_endmap.nMsgID, _endmap);
        return 1;
    }

    //创建军队
    public int CreatSoldier(FightBeginData _soldierList)
    {
        // Reuses the soldier byte layout from StartMap; only the packet type that PackBuild builds
        // differs.
        Protocol.GameMap.Map_AppEndFight _appmap = PackBuild.GetPackBuild().GetGameMapAppMap(TransformFightBeginData(_soldierList));
        Client.GetIO().SendIoMsg(_appmap.nMsgID, _appmap);
        return 1;
    }

    #endregion

    #region virtual

    public virtual FoeData GetFoeData()
    {
        return new FoeData();
    }

    /// <summary>
    /// The base getters return fresh objects whose lists are null, so passing them to
    /// TransformFightBeginData or TransformFightData throws a NullReferenceException.
    /// </summary>
    public virtual FightBeginData GetFightBeginData()
    {
        return new FightBeginData();
    }

    public virtual FightData GetFightData()
    {
        return new FightData();
    }

    #endregion
    #region 协议
    public class FoeData
    {
        public int iMapID;
    }

    /// <summary>
    /// Writes a single int, the map id. A PvpFoeData passed here still produces only that int.
    /// </summary>
    public virtual byte[] TransformFoeDataByte(FoeData _foedata)
    {
        MemClass _buf = new MemClass();

        _buf.append(_foedata.iMapID);

        return _buf.getBytes();
    }

    public class PvpFoeData : FoeData
    { 
        public long i64EnermyID;
    }

    public class FightSoldierData
    {
        public long i64DefID;
        public int iCount;
    }

    public class FightBeginData
    {
        public ArrayList FightSoldierDataList;
    }

    /// <summary>
    /// Writes each soldier as i64DefID followed by iCount, with no leading count, unlike
    /// TransformFightData. For the entries (101, 5) and (102, 3), the stream is 101, 5, 102, 3. An
    /// empty list gives an empty array, and an element of another type makes the foreach cast
    /// throw.
    /// </summary>
    public virtual byte[] TransformFightBeginData(FightBeginData _fightbegindata)
    {
        MemClass _buf = new MemClass();

        foreach (FightSoldierData _soldierdata in _fightbegindata.FightSoldierDataList)
        {
            _buf.append(_soldierdata.i64DefID);
            _buf.append(_soldierdata.iCount);
        }

        return _buf.getBytes();
    }


    public class FightBulidData
    {
        public int iID;
        public long i64DefID;
        public int iDead;
        public int iGold;
        public int iElixir;
    }

    public class FightData
    {
        public ArrayList FightBulidDataList;
        public ArrayList FightSoldierData;
    }

    /// <summary>
    /// Writes two counted sections. First comes the building count, then iID, i64DefID, iDead,
    /// iGold and iElixir for each building. Then comes the soldier count and a DefID/count pair for
    /// each soldier. With one building and two soldiers, the stream is 1, five building fields, 2,
    /// then two pairs. Both lists must be non-null.
    /// </summary>
    public virtual byte[] TransformFightData(FightData _fightdata)
    {
        MemClass _buf = new MemClass();

        int _bulidcount = _fightdata.FightBulidDataList.Count;
        _buf.append(_bulidcount);
        foreach (FightBulidData _builddata in _fightdata.FightBulidDataList)
        {
            _buf.append(_builddata.iID);
            _buf.append(_builddata.i64DefID);
            _buf.append(_builddata.iDead);
            _buf.append(_builddata.iGold);
            _buf.append(_builddata.iElixir);
        }

        int _soldiercount = _fightdata.FightSoldierData.Count;

        _buf.append(_soldiercount);
        for (int i = 0; i < _soldiercount; i++)
        {
            FightSoldierData _Soldierdata = (FightSoldierData)_fightdata.FightSoldierData[i];
            _buf.append(_Soldierdata.i64DefID);
            _buf.append(_Soldierdata.iCount);
            Client.print("FightSoldierData  ========== i64DefID=" + _Soldierdata.i64DefID + ",iCount=" + _Soldierdata.iCount);
        }


        return _buf.getBytes();
    }

    public class FightResult
    {
        public static int FightResult_Win = 1;
        public static int FightResult_Lose = 0;
    }

    /// <summary>
    /// These are static ints rather than constants, so any code can reassign them, and they cannot
    /// serve as case labels in a switch.
    /// </summary>
    public class MapState
    {
        public static int MapState_Open = 1;
        public static int MapState_Start = 2;
        public static int MapState_Balance = 3;
        public static int MapState_Close = 4;
        public static int MapState_DataErr = 5;
    }
    #endregion
}
