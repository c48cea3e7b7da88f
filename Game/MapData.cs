/*
 * Holds the player's PVE progress and a snapshot of a PvP opponent, and announces each change
 * through mapDataListener. Byte buffers are parsed with MemClass into synData structs and copied
 * into the nested classes here. The matching ListenerType code is then fired with the updated
 * object. SetOtherMapData clears and refills the opponent's info, hero and buildings.
 * SetHeroAllAttribute turns a hero snapshot into the attribute block that GetOtherFightHero
 * returns. Mop-up state, best stars and activity counts come from init buffers or single updates
 * and are changed in place.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

public class MapData
{

    public class PveMopUpData
    {
        public int iMapid;
        public int iCount;
        public int iEndcount;
        public int iTm;
    }

    public class PveEndData
    {
        public int iDefID;
        public int iStar;
    }

    public class PveData
    {
        public PveMopUpData dMopUpData = new PveMopUpData();
        /// <summary>
        /// Best result per map, keyed by map id; AddPveEndData keeps only the highest star count.
        /// </summary>
        public Dictionary<int, PveEndData> dPveEndData = new Dictionary<int, PveEndData>();
    }

    public class PveEctivitySingleData
    {
        public int iDefID;
        public int iCount;
        public int iBuyCount;
    }

    public class PveEndMopData
    {
        public int iDefID;
        public int iCount;
        public int iReward;
    }

    public class PveEctivityData
    {
        /// <summary>
        /// Keyed by activity map id. Entries are created by AddPveEctivitySignleData and rewritten
        /// in place by RefreshEctivityCount.
        /// </summary>
        public Dictionary<int, PveEctivitySingleData> dPveEctivitySingleData = new Dictionary<int, PveEctivitySingleData>();
    }

    public class MapType
    {
        public static int MapType_Pve = 1;
        public static int MapType_PveEctivity = 2;
        public static int MapType_PvpMap = 3;
        /// <summary>
        /// Never assigned here, so it holds the int default 0.
        /// </summary>
        public static int MapType_Null;
    }

    public enum ListenerType
    {
        AllPveData,
        AllPveEctivityData,
        All,
        mapdata,
        leave,
        mop,
        mopend,
        addCount,
        reCount,
        openPvp,
        tip,
        PK_DATA
    }

    // Listener codes under the screens' names, equal to the ListenerType codes fired.
    public class MapDataEvent
    {
        public const int MapEventType_SynPveData = (int)ListenerType.AllPveData;
        public const int MapEventType_SetPve = (int)ListenerType.AllPveEctivityData;
        public const int MapEventType_SetPveData = (int)ListenerType.mapdata;
        public const int MapEventType_BeginMopUp = (int)ListenerType.mop;
        public const int MapEventType_EndMopUp = (int)ListenerType.mopend;
        public const int MapEventType_AddActivtyCount = (int)ListenerType.addCount;
        public const int MapEventType_ResetActivtyCount = (int)ListenerType.reCount;
        public const int MapEventType_OpenPvpMap = (int)ListenerType.openPvp;
        public const int MapEventType_EmailPvpMap = (int)ListenerType.PK_DATA;
    }

    /// <summary>
    /// The opponent summary filled by SetOtherMapData. iGold and iElixir are totals summed over the
    /// opponent's buildings.
    /// </summary>
    public PvpOtherInfoData m_PvpOtherInfoData = new PvpOtherInfoData();


    /**
    * the map's event's listener 
    */
    public Listener mapDataListener = new Listener();

    public PveData m_dPveData = new PveData();
    public PveEctivityData m_dPveEctivityData = new PveEctivityData();
    /// <summary>
    /// Last mop-up result. Each EndPveMopUpData call overwrites it and passes it to mopend
    /// listeners.
    /// </summary>
    public PveEndMopData m_PveEndMopData = new PveEndMopData();
    public PvpOtherHero m_PvpOtherHero = new PvpOtherHero();
    public PvpOtherBuildMap m_PvpOtherBuildMap = new PvpOtherBuildMap();
    /// <summary>
    /// Filled by SetHeroAllAttribute and returned by GetOtherFightHero.
    /// </summary>
    public HeroData.HeroAllAttribute m_HeroAllAttribute = new HeroData.HeroAllAttribute();

    public void SetOtherMapData(byte[] b, int iMapId)
    {

        // Clearing first drops the previous opponent. The hero block below is optional, so without
        // this an opponent with no hero would keep the last one's hero, skills and equipment.
        ClearOtherBuildData();
        ClearOtherInfoData();
        ClearOtherHeroData();

        // The reads below must follow the buffer layout exactly: a name string and four ints, a
        // hero flag int, the optional hero block, then a byte length followed by the building
        // records.
        MemClass _MemClass = new MemClass(b);

        synData.SynPvpFightUserData _SynPvpFightUserData;


        _SynPvpFightUserData.szNkName = string.Empty;
        _SynPvpFightUserData.iLv = 0;
        _SynPvpFightUserData.iCup = 0;
        _SynPvpFightUserData.iWinCup = 0;
        _SynPvpFightUserData.iFailCup = 0;
        _SynPvpFightUserData.szNkName = _MemClass.getString();
        _SynPvpFightUserData.iLv = _MemClass.getInt();
        _SynPvpFightUserData.iCup = _MemClass.getInt();
        _SynPvpFightUserData.iWinCup = _MemClass.getInt();
        _SynPvpFightUserData.iFailCup = _MemClass.getInt();

        m_PvpOtherInfoData.sName = _SynPvpFightUserData.szNkName;
        m_PvpOtherInfoData.iLv = _SynPvpFightUserData.iLv;
        m_PvpOtherInfoData.iCup = _SynPvpFightUserData.iCup;
        m_PvpOtherInfoData.iWinCup = _SynPvpFightUserData.iWinCup;
        m_PvpOtherInfoData.iFailCup = _SynPvpFightUserData.iFailCup;
        // The totals restart at zero because AddOtherBuildData adds each building's gold and
        // elixir to them.
        m_PvpOtherInfoData.iGold = 0;
        m_PvpOtherInfoData.iElixir = 0;

        Client.print("pvp +++++++++++ sName=" + _SynPvpFightUserData.szNkName
    + ",iLv=" + _SynPvpFightUserData.iLv + "," + "=" + _SynPvpFightUserData.iCup);



        int ResourceBool = _MemClass.getInt();
        // Only a flag of 1 means a hero block follows. For any other value the hero keeps the
        // zeroed state from ClearOtherHeroData, and the next int read is the building length.
        if (ResourceBool == 1)
        {
            synData.SynPvpFightHeroData _SynPvpFightHeroData;

            _SynPvpFightHeroData.iDefID = 0;
            _SynPvpFightHeroData.iLv = 0;

            _SynPvpFightHeroData.iDefID = _MemClass.getInt();
            _SynPvpFightHeroData.iLv = _MemClass.getInt();

            m_PvpOtherHero.iDefID = _SynPvpFightHeroData.iDefID;
            m_PvpOtherHero.iLv = _SynPvpFightHeroData.iLv;
            Client.print("pvp +++++++++++ m_PvpOtherHero=" + _SynPvpFightHeroData.iDefID
        + ",iLv=" + _SynPvpFightHeroData.iLv);



            synData.SynPvpFightHeroSkill _SynPvpFightHeroSkill;
            // Both fields are assigned so the struct local is definitely assigned, which C#
            // requires before GetType is called on it.
            _SynPvpFightHeroSkill.iDefID = 0;
            _SynPvpFightHeroSkill.iLv = 0;
            // The buffer gives the size in bytes of the skill records, not their count. The count
            // is that size divided by one record's marshalled size, dropping any remainder; for
            // example, 24 bytes with 8-byte records gives 3.
            int FightHeroSkillBuffLen = _MemClass.getInt();
            int HeroSkillNum = FightHeroSkillBuffLen / Marshal.SizeOf(_SynPvpFightHeroSkill.GetType());
            for (int i = 0; i < HeroSkillNum; i++)
            {
                // Stops when fewer bytes remain than one record needs, so a stated length larger
                // than the data ends the loop early.
                if (!_MemClass.isEnoughRead(Marshal.SizeOf(_SynPvpFightHeroSkill.GetType())))
                {
                    break;
                }
                _SynPvpFightHeroSkill = (synData.SynPvpFightHeroSkill)_MemClass.getObject(_SynPvpFightHeroSkill.GetType());
                AddOtherHeroSkillData(_SynPvpFightHeroSkill);
            }

            synData.SynPvpFightHeroEquip _SynPvpFightHeroEquip;

            _SynPvpFightHeroEquip.iDefID = 0;
            _SynPvpFightHeroEquip.iLv = 0;
            // Equipment uses the same layout as the skills: a byte length, then fixed-size
            // records.
            int FightHeroEquipBuffLen = _MemClass.getInt();
            int HeroEquipNum = FightHeroEquipBuffLen / Marshal.SizeOf(_SynPvpFightHeroEquip.GetType());
            for (int i = 0; i < HeroEquipNum; i++)
            {
                if (!_MemClass.isEnoughRead(Marshal.SizeOf(_SynPvpFightHeroEquip.GetType())))
                {
                    break;
                }

                _SynPvpFightHeroEquip = (synData.SynPvpFightHeroEquip)_MemClass.getObject(_SynPvpFightHeroEquip.GetType());
                AddOtherHeroEquipData(_SynPvpFightHeroEquip);
            }

        }



        /*装载建筑*/

        synData.SynPvpFightBuildData _SynPvpFightBuildData;

        _SynPvpFightBuildData.iBuildDefID = 0;
        _SynPvpFightBuildData.iBuildID = 0;
        _SynPvpFightBuildData.iElixir = 0;
        _SynPvpFightBuildData.iGold = 0;
        _SynPvpFightBuildData.iLv = 0;
        _SynPvpFightBuildData.iX = 0;
        _SynPvpFightBuildData.iY = 0;

        // Buildings use the same byte-length layout and are read whether or not a hero block was
        // present.
        int FightBuildBuffLen = _MemClass.getInt();
        int FightBuildNum = FightBuildBuffLen / Marshal.SizeOf(_SynPvpFightBuildData.GetType());
        for (int i = 0; i < FightBuildNum; i++)
        {
            if (!_MemClass.isEnoughRead(Marshal.SizeOf(_SynPvpFightBuildData.GetType())))
            {
                break;
            }
            _SynPvpFightBuildData = (synData.SynPvpFightBuildData)_MemClass.getObject(_SynPvpFightBuildData.GetType());
            AddOtherBuildData(_SynPvpFightBuildData);
        }
        // Listeners receive the map id passed in, not the parsed data; they read the opponent
        // through this object's fields.
        mapDataListener.CallAllFun(iMapId, (int)ListenerType.openPvp);
    }

    public void AddOtherHeroSkillData(synData.SynPvpFightHeroSkill _SynPvpFightHeroSkill)
    {
        PvpOtherHeroSkill _PvpOtherHeroSkill = new PvpOtherHeroSkill();
        _PvpOtherHeroSkill.iSkill = _SynPvpFightHeroSkill.iDefID;
        _PvpOtherHeroSkill.iSkillLv = _SynPvpFightHeroSkill.iLv;
        Client.print("pvp +++++++++++ _PvpOtherHeroSkill=" + _SynPvpFightHeroSkill.iDefID
    + ",iLv=" + _SynPvpFightHeroSkill.iLv);
        // Keyed by skill id, so a repeated id keeps only its last level.
        m_PvpOtherHero.dPvpOtherHeroSkillMap.dPvpOtherHeroSkill[_SynPvpFightHeroSkill.iDefID] = _PvpOtherHeroSkill;

    }

    public void AddOtherHeroEquipData(synData.SynPvpFightHeroEquip _SynPvpFightHeroEquip)
    {

        PvpOtherHeroEquip _PvpOtherHeroEquip = new PvpOtherHeroEquip();
        _PvpOtherHeroEquip.iEqupID = _SynPvpFightHeroEquip.iDefID;
        _PvpOtherHeroEquip.iEqupLv = _SynPvpFightHeroEquip.iLv;

        Client.print("pvp +++++++++++ _PvpOtherHeroEquip=" + _SynPvpFightHeroEquip.iDefID
    + ",iLv=" + _SynPvpFightHeroEquip.iLv);
        // Keyed by equipment id; a repeated id keeps only its last record.
        m_PvpOtherHero.dPvpOtherHeroEquipMap.dPvpOtherHeroEquip[_SynPvpFightHeroEquip.iDefID] = _PvpOtherHeroEquip;

    }

    public void AddOtherBuildData(synData.SynPvpFightBuildData _SynPvpFightBuildData)
    {
        PvpOtherBuild _PvpOtherBuild = new PvpOtherBuild();
        _PvpOtherBuild.iBuildDefID = _SynPvpFightBuildData.iBuildDefID;
        _PvpOtherBuild.iBuildID = _SynPvpFightBuildData.iBuildID;
        _PvpOtherBuild.iElixir = _SynPvpFightBuildData.iElixir;
        _PvpOtherBuild.iGold = _SynPvpFightBuildData.iGold;
        _PvpOtherBuild.iLv = _SynPvpFightBuildData.iLv;
        _PvpOtherBuild.iX = _SynPvpFightBuildData.iX;
        _PvpOtherBuild.iY = _SynPvpFightBuildData.iY;

        Client.print("pvp +++++++++++ _PvpOtherBuild=" + _SynPvpFightBuildData.iBuildDefID
    + ",iLv=" + _SynPvpFightBuildData.iBuildID
    + "," + _SynPvpFightBuildData.iElixir
    + "," + _SynPvpFightBuildData.iGold
    + "," + _SynPvpFightBuildData.iLv
    + "," + _SynPvpFightBuildData.iX
    + "," + _SynPvpFightBuildData.iY);
        /*统计金币，圣水累加*/
        m_PvpOtherInfoData.iGold += _PvpOtherBuild.iGold;
        m_PvpOtherInfoData.iElixir += _PvpOtherBuild.iElixir;

        // Stored by building instance id, so two buildings of the same definition are kept apart.
        m_PvpOtherBuildMap.dPvpOtherBuildMap[_PvpOtherBuild.iBuildID] = _PvpOtherBuild;

    }
    public void ClearOtherInfoData()
    {
        if (m_PvpOtherInfoData != null)
        {
            // The win and loss cup counts are not reset here; SetOtherMapData overwrites them from
            // the buffer.
            m_PvpOtherInfoData.iCup = 0;
            m_PvpOtherInfoData.sName = string.Empty;
            m_PvpOtherInfoData.iLv = 0;
            m_PvpOtherInfoData.iGold = 0;
            m_PvpOtherInfoData.iElixir = 0;
        }
    }
    public void ClearOtherHeroData()
    {
        if (m_PvpOtherHero == null)
        {
            return;
        }
        m_PvpOtherHero.iDefID = 0;
        m_PvpOtherHero.iLv = 0;

        if (m_PvpOtherHero.dPvpOtherHeroSkillMap.dPvpOtherHeroSkill.Count > 0)
        {
            m_PvpOtherHero.dPvpOtherHeroSkillMap.dPvpOtherHeroSkill.Clear();
        }

        if (m_PvpOtherHero.dPvpOtherHeroEquipMap.dPvpOtherHeroEquip.Count > 0)
        {
            m_PvpOtherHero.dPvpOtherHeroEquipMap.dPvpOtherHeroEquip.Clear();

        }
    }
    public void ClearOtherBuildData()
    {
        if (m_PvpOtherBuildMap.dPvpOtherBuildMap.Count < 1)
        {
            return;
        }
        m_PvpOtherBuildMap.dPvpOtherBuildMap.Clear();
    }


    public void InitPveData(byte[] b)
    {
        // Layout: one mop-up record, then an int count of end records followed by those records.
        // Here the int is a record count, unlike the byte lengths read in SetOtherMapData.
        MemClass _MemClass = new MemClass(b);
        synData.SynPveMopUpData _data;
        _data.iMapid = 0; 
        _data.iCount = 0; 
        _data.iEndcount = 0; 
        _data.iTm = 0;
        _data = (synData.SynPveMopUpData)_MemClass.getObject(_data.GetType());
        // This fires the mop event before any end record is read.
        SetPveMopUpData(_data.iMapid, _data.iCount, _data.iEndcount, _data.iTm);

        synData.SynPveEndData edBuild;
        edBuild.iDefID = 0;
        edBuild.iStar = 0;
        int num = _MemClass.getInt();
        for (int i = 0; i < num; i++)
        {
            if (!_MemClass.isEnoughRead(Marshal.SizeOf(edBuild.GetType())))
            {
                break;
            }

            edBuild = (synData.SynPveEndData)_MemClass.getObject(edBuild.GetType());
            // Each record fires a mapdata event through AddPveEndData, and AllPveData fires once
            // after the loop.
            AddPveEndData(edBuild.iDefID, edBuild.iStar);
        }
        mapDataListener.CallAllFun(m_dPveData, (int)ListenerType.AllPveData);
    }

    public void InitPveEctivityData(byte[] b)
    {
        MemClass _MemClass = new MemClass(b);
        synData.SynPveEctivitySingleData _data;
        _data.iDefID = 0;
        _data.iCount = 0;
        _data.iBuyCount = 0;
        // The int is a record count. Entries are only stored inside the loop, so the single event
        // after it is the only notification.
        int num = _MemClass.getInt();
        for (int i = 0; i < num; i++)
        {
            if (!_MemClass.isEnoughRead(Marshal.SizeOf(_data.GetType())))
            {
                break;
            }

            _data = (synData.SynPveEctivitySingleData)_MemClass.getObject(_data.GetType());
            AddPveEctivitySignleData(_data.iDefID, _data.iCount, _data.iBuyCount);
        }
        mapDataListener.CallAllFun(m_dPveEctivityData, (int)ListenerType.AllPveEctivityData);
    }
    /**
    * Setmopup's mapdata
    */
    public void SetPveMopUpData(int _mapid, int _count, int _endcount, int _tm)
    {
        m_dPveData.dMopUpData.iMapid = _mapid;
        m_dPveData.dMopUpData.iCount = _count;
        m_dPveData.dMopUpData.iEndcount = _endcount;
        m_dPveData.dMopUpData.iTm = _tm;

        // Listeners get the shared mop-up object itself, so they also see later changes, including
        // those from ReSetMopUpData, which fires no event.
        mapDataListener.CallAllFun(m_dPveData.dMopUpData, (int)ListenerType.mop);
    }

    public void ReSetMopUpData()
    {
        m_dPveData.dMopUpData.iMapid = 0;
        m_dPveData.dMopUpData.iCount = 0;
        m_dPveData.dMopUpData.iEndcount = 0;
        m_dPveData.dMopUpData.iTm = 0;
    }
    /**
    * AddPveEndData's mapdata
    */
    public void AddPveEndData(int _mapid, int _mapstar)
    {

        PveEndData _PveEndData;
        // A map seen for the first time gets a new entry whose star count starts at 0, so any
        // report of 0 or more is taken.
        if (!m_dPveData.dPveEndData.TryGetValue(_mapid, out _PveEndData))
        {
            _PveEndData = new PveEndData();
            m_dPveData.dPveEndData.Add(_mapid, _PveEndData);
        }
        _PveEndData.iDefID = _mapid;
        // Keeps the best star count: with 3 stored, a report of 2 leaves 3, and a report of 4
        // replaces it.
        if (_PveEndData.iStar <= _mapstar)
        {
            _PveEndData.iStar = _mapstar;
        }
        mapDataListener.CallAllFun(m_dPveData, (int)ListenerType.mapdata);
    }

    /**
   * AddPveEctivitySignleData's mapdata
   */
    public void AddPveEctivitySignleData(int _mapid, int _count, int _buycount)
    {
        PveEctivitySingleData _PveEctivitySingleData;
        if (!m_dPveEctivityData.dPveEctivitySingleData.TryGetValue(_mapid, out _PveEctivitySingleData))
        {
            _PveEctivitySingleData = new PveEctivitySingleData();
            m_dPveEctivityData.dPveEctivitySingleData.Add(_mapid, _PveEctivitySingleData);
        }
        // Counts are overwritten rather than added, and no event fires here.
        _PveEctivitySingleData.iDefID = _mapid;
        _PveEctivitySingleData.iCount = _count;
        _PveEctivitySingleData.iBuyCount = _buycount;
    }

    /**
   * SetPveEctivityCount's mapdata
   */
    public void SetPveEctivityCount(int _mapid, int _count, int _buycount)
    {
        AddPveEctivitySignleData(_mapid, _count, _buycount);
        // This lookup cannot miss, because the call above just created or updated the entry for
        // this id.
        mapDataListener.CallAllFun(m_dPveEctivityData.dPveEctivitySingleData[_mapid], (int)ListenerType.addCount);
    }

    public void EndPveMopUpData(int _mapid, int _count, int reward)
    {
        m_PveEndMopData.iDefID = _mapid;
        m_PveEndMopData.iCount = _count;
        m_PveEndMopData.iReward = reward;
        mapDataListener.CallAllFun(m_PveEndMopData, (int)ListenerType.mopend);
    }

    /**
    * RefreshEctivityCount's mapdata
    */
    public void RefreshEctivityCount(int _type, UnityXml xml)
    {
        // Changing fields of the stored objects does not alter the dictionary, so updating them
        // while iterating its keys is allowed.
        foreach (int key in m_dPveEctivityData.dPveEctivitySingleData.Keys)
        {
            int tempAdd = 0;
            PveEctivitySingleData _PveEctivitySingleData = m_dPveEctivityData.dPveEctivitySingleData[key];

            int id = _PveEctivitySingleData.iDefID;
            UnityXmlNote note = xml.Get(id);
            // number, increase1 and increase2 come from the given table's row for this activity
            // id.
            int defIn = note.GetInt("number");
            int add1 = note.GetInt("increase1");
            int add2 = note.GetInt("increase2");
            int buycount = _PveEctivitySingleData.iBuyCount;
            tempAdd = _PveEctivitySingleData.iCount;
            // Each decimal digit of _type is a switch, applied in order. The ones digit resets the
            // count to number and clears purchases, the tens digit adds increase1, and the
            // hundreds digit adds increase2. For example, _type 101 with number 5 and increase2 3
            // gives a count of 8 and a buy count of 0. _type 10 with count 2 and increase1 4 gives
            // 6 and keeps the buy count.
            if (_type % 10 > 0)
            {

                tempAdd = defIn;
                buycount = 0;
            }
            if (_type / 10 % 10 > 0)
            {
                tempAdd = tempAdd + add1;
            }

            if (_type / 100 % 10 > 0)
            {
                tempAdd = tempAdd + add2;
            }

            _PveEctivitySingleData.iCount = tempAdd;
            _PveEctivitySingleData.iBuyCount = buycount;

            // One reCount event fires per activity entry, with that entry as the argument.
            mapDataListener.CallAllFun(_PveEctivitySingleData, (int)ListenerType.reCount);
        }
    }


    #region
    public class PvpOtherInfoData
    {
        public string sName = string.Empty;
        public int iLv;
        public int iCup;
        public int iWinCup;
        public int iFailCup;
        public long iGold;
        public long iElixir;
    }

    public class PvpOtherHeroEquip
    {
        public int iEqupID;
        public int iEqupLv;
    }
    public class PvpOtherHeroEquipMap
    {
        public Dictionary<int, PvpOtherHeroEquip> dPvpOtherHeroEquip = new Dictionary<int, PvpOtherHeroEquip>();
    }

    public class PvpOtherHeroSkill
    {
        public int iSkill;
        public int iSkillLv;
    }
    public class PvpOtherHeroSkillMap
    {
        public Dictionary<int, PvpOtherHeroSkill> dPvpOtherHeroSkill = new Dictionary<int, PvpOtherHeroSkill>();
    }

    public class PvpOtherHero
    {
        public int iDefID;
        public int iLv;
        public PvpOtherHeroEquipMap dPvpOtherHeroEquipMap = new PvpOtherHeroEquipMap();
        public PvpOtherHeroSkillMap dPvpOtherHeroSkillMap = new PvpOtherHeroSkillMap();
        /// <summary>
        /// Combines definition and level as definition * 100 + level; for example, 12 at level 3
        /// gives 1203. Keys stay distinct only while levels are below 100.
        /// </summary>
        public long GetHeroDbId()
        {
            return iDefID * 100 + iLv;
        }

    }

    public class PvpOtherBuild
    {
        public int iBuildID;
        public long iBuildDefID;
        public int iLv;
        public int iX;
        public int iY;
        public long iGold;
        public long iElixir;
        public long GetBuildDbId()
        {
            // Uses the same definition * 100 + level scheme as the hero, computed in long because
            // iBuildDefID is long.
            return iBuildDefID * 100 + iLv;
        }

    }


    public class PvpOtherBuildMap
    {
        public Dictionary<int, PvpOtherBuild> dPvpOtherBuildMap = new Dictionary<int, PvpOtherBuild>();

    }
    #endregion
    /// <summary>
    /// Builds m_HeroAllAttribute from a hero snapshot and the HERO table from Client.GetDB(), so it
    /// must run before GetOtherFightHero is read. Equipment attack and HP are summed from rows
    /// keyed as equipment id * 100 + level. Base stats, rank, arms and occupation come from the row
    /// of the plain hero definition id.
    /// </summary>
    public void SetHeroAllAttribute(PvpOtherHero _PvpOtherHero)
    {
        PvpOtherHeroEquipMap dPvpOtherHeroEquip = _PvpOtherHero.dPvpOtherHeroEquipMap;
        PvpOtherHeroSkillMap dPvpOtherHeroSkill = _PvpOtherHero.dPvpOtherHeroSkillMap;

        int EquipATK = 0, EquipHP = 0;
        if (dPvpOtherHeroEquip.dPvpOtherHeroEquip.Count > 0)
        {
            /** 处理他人装备数据  */
            foreach (int key in dPvpOtherHeroEquip.dPvpOtherHeroEquip.Keys)
            {
                PvpOtherHeroEquip note = dPvpOtherHeroEquip.dPvpOtherHeroEquip[key];
                // For example, equipment 7 at level 4 is looked up as 704.
                int id = note.iEqupID * 100 + note.iEqupLv;
                UnityXmlNote xmlnote = Client.GetDB().HERO.Get(id);
                int atk = xmlnote.GetInt("EquipATK");
                int hp = xmlnote.GetInt("EquipHP");
                EquipATK += atk;
                EquipHP += hp;
            }

        }

        /**处理英雄*/
        UnityXmlNote note1 = Client.GetDB().HERO.Get(_PvpOtherHero.iDefID);
        int ATK = note1.GetInt("ATK");
        int HP = note1.GetInt("HP");
        int Rank = note1.GetInt("Rank");
        int Arms1 = note1.GetInt("Arms1");
        int Arms2 = note1.GetInt("Arms2");
        int Arms3 = note1.GetInt("Arms3");
        int Occupation = note1.GetInt("Occupation");
        // The hero's Rank selects the HERORANK row that supplies the growth values used in the
        // level formula.
        UnityXmlNote note2 = Client.GetDB().HERORANK.Get(Rank);
        int atk_growth = note2.GetInt("ATKAdolesce");
        int hp_growth = note2.GetInt("HPAdolesce");
        m_HeroAllAttribute.iAllATK = GetHeroSelfAtkOrHp(ATK, atk_growth, _PvpOtherHero.iLv);
        m_HeroAllAttribute.iAllHP = GetHeroSelfAtkOrHp(HP, hp_growth, _PvpOtherHero.iLv);
        m_HeroAllAttribute.iAllEquipATK = EquipATK;
        m_HeroAllAttribute.iAllEquipHP = EquipHP;
        m_HeroAllAttribute.iDefID = _PvpOtherHero.iDefID;
        // The snapshot has no id or quality, so both are set to 0.
        m_HeroAllAttribute.iID = 0;
        m_HeroAllAttribute.iLv = _PvpOtherHero.iLv;
        m_HeroAllAttribute.iQuality = 0;
        m_HeroAllAttribute.iHobbyId1 = Arms1;
        m_HeroAllAttribute.iHobbyId2 = Arms2;
        m_HeroAllAttribute.iHobbyId3 = Arms3;
        m_HeroAllAttribute.iJob = Occupation;

        HeroData.HeroSkillDataMap _HeroSkillDataMap = SetOtherSkillMap(dPvpOtherHeroSkill);

        m_HeroAllAttribute.dHeroSkillDataMap = _HeroSkillDataMap;


    }

    public HeroData.HeroSkillDataMap SetOtherSkillMap(PvpOtherHeroSkillMap _PvpOtherHeroSkillMap)
    {
        // A new map is built on each call, so the result shares no dictionary with the source. Add
        // throws if two source entries carry the same skill id.
        HeroData.HeroSkillDataMap _HeroSkillDataMap = new HeroData.HeroSkillDataMap();


        foreach (int key in _PvpOtherHeroSkillMap.dPvpOtherHeroSkill.Keys)
        {

            HeroData.HeroSkillData _HeroSkillData = new HeroData.HeroSkillData();
            PvpOtherHeroSkill note = _PvpOtherHeroSkillMap.dPvpOtherHeroSkill[key];
            _HeroSkillData.iDefID = note.iSkill;
            _HeroSkillData.iLv = note.iSkillLv;

            _HeroSkillDataMap.dHeroSkillData.Add(_HeroSkillData.iDefID, _HeroSkillData);

        }

        return _HeroSkillDataMap;
    }


    #region others functions
    public HeroData.HeroAllAttribute GetOtherFightHero()
    {
        if (m_HeroAllAttribute == null)
        {
            return null;
        }
        return m_HeroAllAttribute;
    }


    public int GetHeroSelfAtkOrHp(int atk, int gorw, int lv)
    {
        int sum = 0;
        // The base value grows with the square of the level plus 190, scaled by growth over 10000
        // with integer division. For example, level 10, growth 500 and base 100 give (100 + 190) *
        // 500 / 10000 = 14, for a total of 114.
        sum = (lv * lv + 190) * gorw / 10000;
        sum += atk;
        return sum;
    }
    #endregion
}
