/*
 * Keeps a client-side model of heroes: it decodes byte buffers into per-hero info, skills and
 * equipment, and into shared base data (refresh queue, practice slots, work assignments, drugs),
 * then updates that model as local actions happen. InitHeroInfoSaveData and AddHeroData both end
 * in AddHeroInfoData, which stores the hero in m_HeroAllData and rebuilds its derived
 * HeroAllAttribute entry through SetHeroAllAttribute before notifying listeners.
 * InitHeroBaseSaveData fills keyed maps: practice and refresh-queue entries are keyed by slot
 * index, work entries by hero id and drug entries by drug id. Most mutators fire HeroDataListener
 * with a ListenerType code and either the changed record or a hero id. Stat values come from
 * config tables reached through Client.GetDB(); skill and equipment rows are looked up by
 * definition id times 100 plus level.
 */
using System;
using System.Runtime;
using System.Collections.Generic;
using System.Runtime.InteropServices;
public class HeroData
{
    #region 常量  
    /// <summary>
    /// Min and Max alias the first and last slot, so a loop from HeroEquipID_Min to HeroEquipID_Max
    /// inclusive visits all four slots (1 to 4). AddHeroData uses these same numbers as equipment
    /// map keys.
    /// </summary>
    public enum HeroEquipID
    {
        HeroEquipID_Min = 1,
        HeroEquipID_Cap = 1,	//帽子
        HeroEquipID_Dress = 2,	//衣服
        HeroEquipID_Weapon = 3,	//武器
        HeroEquipID_Shoes = 4,	//鞋子
        HeroEquipID_Max = 4,
    }

    /// <summary>
    /// Durations in seconds, for example 4 * 60 * 60 = 14400 and 24 * 60 * 60 = 86400. Gold_Time1
    /// and Rmb_Time1 have the same value, so casting an int back to this enum cannot tell them
    /// apart.
    /// </summary>
    public enum  HeroPracticeTime 
    {
        HeroPracticeGold_Time1 = 4 * 60 * 60,
        HeroPracticeGold_Time2 = 6 * 60 * 60,
        HeroPracticeGold_Time3 = 8 * 60 * 60,
        HeroPracticeRmb_Time1 = 4 * 60 * 60,
        HeroPracticeRmb_Time2 = 8 * 60 * 60,
        HeroPracticeRmb_Time3 = 24 * 60 * 60,
    };

    /// <summary>
    /// The tier values 11–13 and 21–23 are the only ones GetPracticeAllTimeByType turns into a
    /// duration. The base values 10 and 20 give a duration of 0 there.
    /// </summary>
    public enum HeroPracticeType
    {
        HeroPracticeType_Gold = 10,
        HeroPracticeType_Gold1 = 11,
        HeroPracticeType_Gold2 = 12,
        HeroPracticeType_Gold3 = 13,
        HeroPracticeType_Rmb = 20,
        HeroPracticeType_Rmb1 = 21,
        HeroPracticeType_Rmb2 = 22,
        HeroPracticeType_Rmb3 = 23,
    }

    /// <summary>
    /// Min and Max alias Attack and Defend, so the range 1..2 covers both work types.
    /// HeroWorkData.iType can also hold 0, which is outside this range.
    /// </summary>
    public enum HeroWorkType
    {
        HeroWorkType_Min = 1,
        HeroWorkType_Attack = 1,
        HeroWorkType_Defend = 2,
        HeroWorkType_Max = 2,
    }
    #endregion

    #region 枚举
    /// <summary>
    /// The members take implicit values from 0 upward in declaration order (HeroDrug is 0,
    /// AddHeroInfo is 8, HeroCanclePractice is 13). These ints are what CallAllFun receives, so
    /// inserting or reordering members changes the code that every listener sees.
    /// </summary>
    public enum ListenerType
    {
        HeroDrug,                                //英雄药剂
        HeroWork,                                //英雄工作类型
        HeroPractice,                            //英雄修炼类型
        HeroUpdateQueue,                         //英雄刷新队列
        HeroTim,                                 //刷新时间
        HeroInfoData,                            //英雄信息
        HeroEquipment,                           //装备强化
        HeroSkill,                               //英雄技能强化
        AddHeroInfo,                             //新增英雄
        CutHero,                                 //删除英雄
        Intensify,                               //装备强化
        usetdDrug,                               //使用药剂单个英雄
        LevelUpSkill,                            //技能升级
        HeroCanclePractice,                            //取消修炼
    };
    // Listener codes under HeroManager's names, equal to the ListenerType codes fired.
    public enum BigType
    {
        /// <summary>
        /// Each value is a cast of a ListenerType member, so reordering ListenerType shifts these
        /// values as well.
        /// </summary>
        BigType_EmployHero = (int)ListenerType.AddHeroInfo, BigType_Fire = (int)ListenerType.CutHero,
        BigType_HeroIntensifyEquip = (int)ListenerType.Intensify, BigType_Practice = (int)ListenerType.HeroPractice,
        BigType_HeroUseDrug = (int)ListenerType.usetdDrug, BigType_HeroSkillLevelUp = (int)ListenerType.LevelUpSkill,
        BigType_BuyDrug = (int)ListenerType.HeroDrug, BigType_HeroTip = (int)ListenerType.HeroTim,
        BigType_CancelPractise = (int)ListenerType.HeroCanclePractice, BigType_SetWork = (int)ListenerType.HeroWork,
    }
    #endregion

    #region 技能
    public class HeroSkillData
    {
        public int iDefID;		//技能ID
        public int iLv;		//技能等级
        /// <summary>
        /// Builds the config row id as definition id times 100 plus level; for example, skill 12 at
        /// level 3 gives 1203. Levels must stay below 100 or the id runs into the next definition's
        /// range.
        /// </summary>
        public int GetSkillConfigID()
        {
            return iDefID * 100 + iLv;
        }
    }

    public class HeroSkillDataMap
    {
        /// <summary>
        /// Keyed by the skill's iDefID; AddSynHeroSkill and AddHeroData both use the definition id
        /// as the key.
        /// </summary>
        public Dictionary<int, HeroSkillData> dHeroSkillData = new Dictionary<int, HeroSkillData>();
    }
    #endregion

    #region 装备
    public class HeroEquipmentData
    {
        public int iDefID;    //装备ID    
        public int iLv;	//装备等级
        public int iStar;	//星级
        public int iATK;	//攻击
        public int iHP;    //生命
        /// <summary>
        /// Same scheme as the skill id: equipment 3 at level 2 gives 302. SetHeroEquipData and
        /// AddSynHeroEquipment read the HEROEQUIP table with ids built this way.
        /// </summary>
        public int GetConfigID()
        {
            return iDefID * 100 + iLv;
        }
    }

    public class HeroEquipmentDataMap
    {
        /// <summary>
        /// Keyed by the equipment's iDefID. AddHeroData uses keys 1 to 4, which match the slot
        /// numbers in HeroEquipID because InitEquipDataById derives iDefID as 101 / 100 = 1 and so
        /// on.
        /// </summary>
        public Dictionary<int, HeroEquipmentData> dHeroEquipmentData = new Dictionary<int, HeroEquipmentData>();
    }
    #endregion

    #region 英雄详细属性
    public class HeroInfoSaveData
    {
        public int iID;		    //ID 
        public int iDefID;		//对应defid
        public int iLv;		    //等级
        public int iExp;		//经验
        public int iQuality;	//品质
        public int iATK;		//攻击
        public int iHP;		    //生命

        private int GetHeroConfigID()
        {
            return iDefID;
        }
    }

    /// <summary>
    /// Stored in HeroInfoDataMap under dSaveData.iID. AddHeroInfoData replaces both maps by
    /// reference, so anyone holding an old map keeps the stale instance.
    /// </summary>
    public class HeroInfoData
    {
        public HeroInfoSaveData dSaveData = new HeroInfoSaveData();
        public HeroSkillDataMap dHeroSkillDataMap = new HeroSkillDataMap();
        public HeroEquipmentDataMap dHeroEquipmentDataMap = new HeroEquipmentDataMap();
    }

    public class HeroInfoDataMap
    {
        public Dictionary<int, HeroInfoData> dHeroInfoData = new Dictionary<int, HeroInfoData>();
    }

    /// <summary>
    /// Keyed by slot index. iEmploy comes from the sync buffer, and RrsetHeroUpdateQueue resets it
    /// to 0.
    /// </summary>
    public class HeroUpdateQueueData
    {
        public int iIndex;
        public int iDefID;       //默认ID
        public int iEmploy;	    //解锁status
    }

    public class HeroUpdateQueueDataMap
    {
        public Dictionary<int, HeroUpdateQueueData> dHeroUpdateQueueDataMap = new Dictionary<int, HeroUpdateQueueData>();
    }

    //英雄修炼
    public class HeroPracticeData
    {
        public int iHeroID;		//英雄的ID
        /// <summary>
        /// After InitHeroBaseSaveData this holds the remaining seconds, not the elapsed time.
        /// SetHeroPracticeCutDown lowers it by one per call, stopping at 0.
        /// </summary>
        public int iPracticeTm;		//修炼时间
        public int iPracticeType;		//修炼类型

    }

    public class HeroPracticeDataMap
    {
        /// <summary>
        /// Keyed by slot index, not by hero id. A slot whose iHeroID is below 1 counts as free for
        /// GetEmptyPractice.
        /// </summary>
        public Dictionary<int, HeroPracticeData> dHeroPracticeDataMap = new Dictionary<int, HeroPracticeData>();
    }

    //英雄工作数据
    public class HeroWorkData
    {
        public int iType;		//英雄工作类型0出站到休息池1出站2防守
        public int iHeroID;		//英雄的ID
    }

    public class HeroWorkDataMap
    {
        /// <summary>
        /// Keyed by hero id, so each hero has at most one work record.
        /// </summary>
        public Dictionary<int, HeroWorkData> dHeroWorkDataMap = new Dictionary<int, HeroWorkData>();
    }

    //英雄药剂
    public class HeroDrugData
    {
        public int iDrugDefID;		//药剂默认表id
        public int iCount;		//药剂的数量
    }

    public class HeroDrugDataMap
    {
        /// <summary>
        /// Keyed by drug definition id. AddHeroDrug sets iCount to an absolute value rather than
        /// adding to it.
        /// </summary>
        public Dictionary<int, HeroDrugData> dHeroDrugDataMap = new Dictionary<int, HeroDrugData>();
    }

    //英雄最终属性
    public class HeroAllAttribute
    {
        public int iID;			//ID 
        public int iDefID;		//配置ID
        public int iLv;			//等级
        public int iExp;		//经验
        public int iQuality;	//品质
        public int iJob;
        /// <summary>
        /// Holds the base value plus level growth from GetHeroSelfAtkOrHp only. Equipment totals
        /// are kept apart in iAllEquipATK and iAllEquipHP, so a caller wanting the combined stat
        /// must add them.
        /// </summary>
        public int iAllATK;
        public int iAllHP;
        public int iAllEquipATK;
        public int iAllEquipHP;
        public int iHobbyId1;                       //爱好1
        public int iHobbyId2;                       //爱好2
        public int iHobbyId3;                       //爱好3
        /// <summary>
        /// This is the same map instance as the hero's HeroInfoData.dHeroSkillDataMap. A level
        /// raised by SkillLvUp therefore shows up here without a recompute.
        /// </summary>
        public HeroSkillDataMap dHeroSkillDataMap;  //英雄技能
    }

    public class HeroAllAttributeMap
    {
        public Dictionary<int, HeroAllAttribute> dHeroAllHeroAttribute = new Dictionary<int, HeroAllAttribute>();
    }
    #endregion

    #region 角色中英雄总数据
    public class HeroBaseSaveData
    {
        public HeroUpdateQueueDataMap dHeroUpdateQueueData = new HeroUpdateQueueDataMap();   //英雄刷新队列
        public HeroPracticeDataMap dHeroPracticeData = new HeroPracticeDataMap();           //英雄修炼
        public HeroWorkDataMap dHeroWorkData = new HeroWorkDataMap();                       //英雄工作
        public HeroDrugDataMap dHeroDrugData = new HeroDrugDataMap();                       //英雄药剂
    }

    public class HeroBaseInfoData
    {
        public HeroBaseSaveData dHeroBaseSaveData = new HeroBaseSaveData();
    }

    public class HeroAllData
    {
        /// <summary>
        /// Set by SetHeroTim and overwritten with the truncated float value each time the timer
        /// callback SetResetTimeDown runs.
        /// </summary>
        public int iHeroResetTime;                              //英雄刷新时间
        public HeroBaseInfoData dHeroBaseInfoData = new HeroBaseInfoData();
        public HeroInfoDataMap dHeroInfoDataMap = new HeroInfoDataMap();
    }
    #endregion

    //英雄总数据
    public HeroAllData m_HeroAllData = new HeroAllData();
    //英雄数据
    public HeroAllAttributeMap m_HeroAllAttributeMap = new HeroAllAttributeMap();
    //各种监听
    public Listener HeroDataListener = new Listener();
    
    /// <summary>
    /// All state comes from field initialisers, so a new instance starts with empty maps and a
    /// reset time of 0.
    /// </summary>
    public HeroData()
    {
    }

    #region 英雄详情初始化
    /**
    * 初始化英雄详情
    */
    public void InitHeroInfoSaveData(byte[] b)
    {
        // One cursor serves the whole buffer, so the reads below must follow the exact record
        // order: hero struct, skill byte length, skills, equipment byte length, equipment, then
        // the next hero.
        MemClass _MemClass = new MemClass(b);
        // The loop ends only when fewer bytes remain than one SynHeroInfo needs. An empty buffer
        // therefore adds no heroes and fires no events.
        while (true)
        {
            synData.SynHeroInfo dat;
            // The struct fields are zeroed so that the local is definitely assigned before
            // GetType() is called on it; C# rejects a method call on an unassigned struct local.
            dat.iID = 0;
            dat.iDefID = 0;
            dat.iLv = 0;
            dat.iExp = 0;
            dat.iQuality = 0;
            dat.iATK = 0;
            dat.iHP = 0;
            if (!_MemClass.isEnoughRead(Marshal.SizeOf(dat.GetType()))) break;
            dat = (synData.SynHeroInfo)_MemClass.getObject(dat.GetType());
            HeroData.HeroSkillDataMap HeroSkillDataMap = new HeroData.HeroSkillDataMap();
            synData.SynHeroSkill skil;
            skil.iDefID = 0;
            skil.iLv = 0;
            // The int read here is a byte length, and dividing by the unmanaged struct size gives
            // the record count. For example, 24 bytes with 8-byte records gives 3 skills.
            var count = _MemClass.getInt() / Marshal.SizeOf(skil.GetType());
            // The isEnoughRead check stops the loop early if the buffer holds fewer records than
            // the length claims.
            for (int x = 0; x < count && _MemClass.isEnoughRead(Marshal.SizeOf(skil.GetType())); x++)
            {
                skil = (synData.SynHeroSkill)_MemClass.getObject(skil.GetType());
                // The returned map is the same instance that was passed in, so this reassignment
                // keeps the reference unchanged.
                HeroSkillDataMap = AddSynHeroSkill(HeroSkillDataMap, skil);
            }

            HeroData.HeroEquipmentDataMap HeroEquipmentDataMap = new HeroData.HeroEquipmentDataMap();
            synData.SynHeroEquipment equ;
            equ.iDefID = 0;
            equ.iLv = 0;
            equ.iStar = 0;
            equ.iATK = 0;
            equ.iHP = 0;
            var count1 = _MemClass.getInt() / Marshal.SizeOf(equ.GetType());
            for (int i = 0; i < count1 && _MemClass.isEnoughRead(Marshal.SizeOf(equ.GetType())); i++)
            {
                equ = (synData.SynHeroEquipment)_MemClass.getObject(equ.GetType());
                HeroEquipmentDataMap = AddSynHeroEquipment(HeroEquipmentDataMap, equ);
            }

            // Each decoded hero is stored and announced on its own, so listeners get one
            // AddHeroInfo event per hero in the buffer.
            AddHeroInfoData(dat, HeroSkillDataMap, HeroEquipmentDataMap);
        }
    }

    /// <summary>
    /// Upserts by skill definition id: a repeated id in the same buffer overwrites the earlier
    /// level instead of adding a second entry.
    /// </summary>
    public HeroSkillDataMap AddSynHeroSkill(HeroSkillDataMap _HeroSkillDataMap, synData.SynHeroSkill _SynHeroSkill)
    {
        HeroSkillData dat;
        if (!_HeroSkillDataMap.dHeroSkillData.TryGetValue(_SynHeroSkill.iDefID, out dat))
        {
            dat = new HeroSkillData();
            _HeroSkillDataMap.dHeroSkillData.Add(_SynHeroSkill.iDefID, dat);
        }
        dat.iDefID = _SynHeroSkill.iDefID;
        dat.iLv = _SynHeroSkill.iLv;
        Client.print("_SynHeroSkill=" + _SynHeroSkill.iDefID + "," + _SynHeroSkill.iLv);
        return _HeroSkillDataMap;
    }

    public HeroEquipmentDataMap AddSynHeroEquipment(HeroEquipmentDataMap _HeroEquipmentDataMap, synData.SynHeroEquipment _SynHeroEquipment)
    {
        HeroEquipmentData dat;
        if (!_HeroEquipmentDataMap.dHeroEquipmentData.TryGetValue(_SynHeroEquipment.iDefID, out dat))
        {
            dat = new HeroEquipmentData();
            _HeroEquipmentDataMap.dHeroEquipmentData.Add(_SynHeroEquipment.iDefID, dat);
        }
        dat.iDefID = _SynHeroEquipment.iDefID;
        dat.iLv = _SynHeroEquipment.iLv;
        dat.iStar = _SynHeroEquipment.iStar;
        dat.iATK = _SynHeroEquipment.iATK;
        dat.iHP = _SynHeroEquipment.iHP;
        // The ATK and HP copied just above are replaced by the config row for defId*100+level. The
        // stored stats therefore follow the table, not the synced values, and a missing row makes
        // _UnityXmlNote null at the next line.
        UnityXmlNote _UnityXmlNote = Client.GetDB().HEROEQUIP.Get(dat.GetConfigID());
        dat.iATK = _UnityXmlNote.GetInt("EquipATK");
        dat.iHP = _UnityXmlNote.GetInt("EquipHP");
        Client.print("_SynHeroEquipment=" + _SynHeroEquipment.iDefID + "," + _SynHeroEquipment.iLv + "," + _SynHeroEquipment.iStar + "," + _SynHeroEquipment.iATK + "," + _SynHeroEquipment.iHP);
        return _HeroEquipmentDataMap;
    }

    /// <summary>
    /// The order matters here. The hero is upserted by iID, its skill and equipment maps are
    /// replaced, and SetHeroAllAttribute runs before the listener fires, so handlers reading
    /// GetHeroDataById see the refreshed attributes.
    /// </summary>
    public void AddHeroInfoData(synData.SynHeroInfo _heroInfo, HeroSkillDataMap _HeroSkillDataMap, HeroEquipmentDataMap _HeroEquipmentDataMap)
    {
        HeroInfoData HeroInfoData;
        if (!m_HeroAllData.dHeroInfoDataMap.dHeroInfoData.TryGetValue(_heroInfo.iID, out HeroInfoData))
        {
            HeroInfoData = new HeroInfoData();
            m_HeroAllData.dHeroInfoDataMap.dHeroInfoData.Add(_heroInfo.iID, HeroInfoData);
        }
        HeroInfoData.dSaveData.iID = _heroInfo.iID;
        HeroInfoData.dSaveData.iDefID = _heroInfo.iDefID;
        HeroInfoData.dSaveData.iLv = _heroInfo.iLv;
        HeroInfoData.dSaveData.iExp = _heroInfo.iExp;
        HeroInfoData.dSaveData.iQuality = _heroInfo.iQuality;
        HeroInfoData.dSaveData.iATK = _heroInfo.iATK;
        HeroInfoData.dSaveData.iHP = _heroInfo.iHP;
        HeroInfoData.dHeroSkillDataMap = _HeroSkillDataMap;
        HeroInfoData.dHeroEquipmentDataMap = _HeroEquipmentDataMap;
        SetHeroAllAttribute(HeroInfoData);
        Client.print("dSaveData=" + _heroInfo.iID + "," + _heroInfo.iDefID + "," + _heroInfo.iLv + "," + _heroInfo.iExp + "," + _heroInfo.iQuality + "," + _heroInfo.iATK + "," + _heroInfo.iHP);
        // This fires for updates to an existing hero as well as for new ones, since the same path
        // handles both.
        HeroDataListener.CallAllFun(HeroInfoData, (int)HeroData.ListenerType.AddHeroInfo);
    }

    #endregion

    #region 英雄基础数据初始化
    /**
    * 初始化英雄基础数据
    */
    public void InitHeroBaseSaveData(byte[] b)
    {
        // The buffer starts with the reset-time struct, followed by four length-prefixed lists in
        // a fixed order: refresh queue, practice, work and drugs.
        MemClass _MemClass = new MemClass(b);
        synData.SynHeroTm tmDat;
        tmDat.iHeroUpdateTm = 0;
        // Unlike the lists below, this read has no isEnoughRead check in front of it.
        tmDat = (synData.SynHeroTm)_MemClass.getObject(tmDat.GetType());
        SetHeroTim(tmDat.iHeroUpdateTm);

        Client.print("SetHeroTim=" + tmDat.iHeroUpdateTm);


        synData.SynHeroUpdateQueue dat;
        dat.iHeroID = 0;
        dat.iEmploy = 0;
        // As in the hero buffer, the prefix is a byte length divided by the struct size to give a
        // record count. The loop index i becomes the queue slot key.
        var count = _MemClass.getInt() / Marshal.SizeOf(dat.GetType());
        for (int i = 0; i < count && _MemClass.isEnoughRead(Marshal.SizeOf(dat.GetType())); i++)
        {
            dat = (synData.SynHeroUpdateQueue)_MemClass.getObject(dat.GetType());
            AddHeroUpdateQueue(i, dat.iHeroID, dat.iEmploy);
            Client.print("AddHeroUpdateQueue   " + dat.iHeroID + "," + dat.iEmploy);
        }

        synData.SynHeroPractice pdat;
        pdat.iDefID = 0;
        pdat.iPracticeTm = 0;
        pdat.iPracticeType = 0;
        var count1 = _MemClass.getInt() / Marshal.SizeOf(pdat.GetType());
        for (int j = 0; j < count1 && _MemClass.isEnoughRead(Marshal.SizeOf(pdat.GetType())); j++)
        {
            pdat = (synData.SynHeroPractice)_MemClass.getObject(pdat.GetType());
            // Converts the synced elapsed time into remaining time. For example, type 12 (Gold2)
            // gives 21600 seconds, and a stored 3600 leaves 18000. Types 10, 20 or unknown give a
            // total of 0, so the result goes negative and is clamped to 0 below.
            int _time = GetPracticeAllTimeByType(pdat.iPracticeType) - pdat.iPracticeTm;
            if (_time < 1)
            {
                _time = 0;
            }
            // The loop index j is the slot key, so practice slots are numbered by their position
            // in the buffer.
            AddHeroPractice(pdat.iDefID, _time, pdat.iPracticeType,j);
            Client.print("AddHeroPractice   " + pdat.iDefID + "," + pdat.iPracticeTm + "," + pdat.iPracticeType);
        }

        synData.SynHeroWork wdat;
        wdat.iHeroID = 0;
        wdat.iType = 0;
        var count2 = _MemClass.getInt() / Marshal.SizeOf(wdat.GetType());
        for (int w = 0; w < count2 && _MemClass.isEnoughRead(Marshal.SizeOf(wdat.GetType())); w++)
        {
            wdat = (synData.SynHeroWork)_MemClass.getObject(wdat.GetType());
            // The synced iType is passed through; only -1 would make AddHeroWork look up the
            // hero's Occupation.
            AddHeroWork(wdat.iHeroID, wdat.iType);
            Client.print("AddHeroWork=" + wdat.iHeroID + "," + wdat.iType);
        }

        synData.SynHeroDrug ddat;
        ddat.iDrugDefID = 0;
        ddat.iCount = 0;
        var count3 = _MemClass.getInt() / Marshal.SizeOf(ddat.GetType());
        for (int x = 0; x < count3 && _MemClass.isEnoughRead(Marshal.SizeOf(ddat.GetType())); x++)
        {
            ddat = (synData.SynHeroDrug)_MemClass.getObject(ddat.GetType());
            // AddHeroDrug also increments the user's iBuyDrugCount flag, so every drug record
            // loaded here adds to that counter too.
            AddHeroDrug(ddat.iDrugDefID, ddat.iCount);
            Client.print("AddHeroDrug=" + ddat.iDrugDefID + "," + ddat.iCount);
        }
    }
    #endregion

    /// <summary>
    /// Reads exactly three ints and writes them into queue slots 0, 1 and 2 with iEmploy 0. Each
    /// slot fires its own HeroUpdateQueue event.
    /// </summary>
    public void RrsetHeroUpdateQueue(byte[] b)
    {
        MemClass _MemClass = new MemClass(b);
        for (int i = 0; i < 3; i++)
        {
            int _id = _MemClass.getInt();
            AddHeroUpdateQueue(i, _id, 0);
        }
    }

    #region 刷新时间
    public void SetHeroTim(int _time)
    {
        m_HeroAllData.iHeroResetTime = _time;
        // Registers SetResetTimeDown with the timer manager, starting from _time; that callback is
        // what later rewrites iHeroResetTime.
        Client.GetTimerMgr().SetTimer(_time, SetResetTimeDown, 1);
    }

    public void SetResetTimeDown(float _time)
    {
        // The float from the timer is truncated toward zero, so 12.9 is stored as 12 before being
        // sent to HeroTim listeners.
        m_HeroAllData.iHeroResetTime = (int)_time;
        HeroDataListener.CallAllFun(m_HeroAllData.iHeroResetTime, (int)HeroData.ListenerType.HeroTim);
    }
    #endregion

    #region 刷新队列
    /// <summary>
    /// Upserts the slot at index and overwrites all three fields, then always fires HeroUpdateQueue
    /// with the slot record.
    /// </summary>
    public void AddHeroUpdateQueue(int index, int _id, int _type)
    {
        HeroUpdateQueueData _HeroUpdateQueueData;
        if (!m_HeroAllData.dHeroBaseInfoData.dHeroBaseSaveData.dHeroUpdateQueueData.dHeroUpdateQueueDataMap.TryGetValue(index, out _HeroUpdateQueueData))
        {
            _HeroUpdateQueueData = new HeroUpdateQueueData();
            m_HeroAllData.dHeroBaseInfoData.dHeroBaseSaveData.dHeroUpdateQueueData.dHeroUpdateQueueDataMap.Add(index, _HeroUpdateQueueData);
        }
        _HeroUpdateQueueData.iIndex = index;
        _HeroUpdateQueueData.iDefID = _id;
        _HeroUpdateQueueData.iEmploy = _type;
        HeroDataListener.CallAllFun(_HeroUpdateQueueData, (int)HeroData.ListenerType.HeroUpdateQueue);
    }
    #endregion

    #region 英雄修炼
    public void AddHeroPractice(int _id, int _time, int _type,int index)
    {
        HeroPracticeData _HeroPracticeData;
        if (!m_HeroAllData.dHeroBaseInfoData.dHeroBaseSaveData.dHeroPracticeData.dHeroPracticeDataMap.TryGetValue(index, out _HeroPracticeData))
        {
            _HeroPracticeData = new HeroPracticeData();
            m_HeroAllData.dHeroBaseInfoData.dHeroBaseSaveData.dHeroPracticeData.dHeroPracticeDataMap.Add(index, _HeroPracticeData);
        }
        _HeroPracticeData.iHeroID = _id;
        _HeroPracticeData.iPracticeTm = _time;
        // Passing -1 as the type keeps the slot's previous type, while the hero id and time are
        // always overwritten.
        if (_type > -1)
        {
            _HeroPracticeData.iPracticeType = _type;
        }
        // Passing -1 as the hero id updates the slot without notifying listeners.
        if (_id > -1)
        {
            HeroDataListener.CallAllFun(_HeroPracticeData, (int)HeroData.ListenerType.HeroPractice);
        }
    }

    // 取消修行
    public void CancleHeroPractice(int heroId)
    {
        // Every slot holding this hero is cleared, and each match fires both events. Only field
        // values change during the loop, never the dictionary's keys, so the enumeration stays
        // valid.
        foreach (var _HeroPracticeData in m_HeroAllData.dHeroBaseInfoData.dHeroBaseSaveData.dHeroPracticeData.dHeroPracticeDataMap.Values)
        {
            if (_HeroPracticeData.iHeroID == heroId)
            {
                // The slot is freed (GetEmptyPractice looks for a hero id below 1).
                _HeroPracticeData.iHeroID = 0;

                _HeroPracticeData.iPracticeTm = 0;
                _HeroPracticeData.iPracticeType = 0;
                HeroDataListener.CallAllFun(_HeroPracticeData, (int)HeroData.ListenerType.HeroPractice);
                HeroDataListener.CallAllFun(heroId, (int)HeroData.ListenerType.HeroCanclePractice);
            }
        }
    }
    #endregion

    #region 英雄工作
    public void AddHeroWork(int _id, int _type)
    {
        // A type of -1 means the hero's own Occupation from the HERO table. If the hero is not in
        // the info map, -1 is stored as it is.
        if (_type == -1 && m_HeroAllData.dHeroInfoDataMap.dHeroInfoData.ContainsKey(_id))
        {
			HeroInfoData dat1 = m_HeroAllData.dHeroInfoDataMap.dHeroInfoData[_id];
            int defId = dat1.dSaveData.iDefID;
            UnityXmlNote _UnityXmlNote = Client.GetDB().HERO.Get(defId);
            _type = _UnityXmlNote.GetInt("Occupation");
        }
        HeroWorkData _HeroWorkData;
        if (!m_HeroAllData.dHeroBaseInfoData.dHeroBaseSaveData.dHeroWorkData.dHeroWorkDataMap.TryGetValue(_id, out _HeroWorkData))
        {
            _HeroWorkData = new HeroWorkData();
            m_HeroAllData.dHeroBaseInfoData.dHeroBaseSaveData.dHeroWorkData.dHeroWorkDataMap.Add(_id, _HeroWorkData);
        }
        _HeroWorkData.iHeroID = _id;
        _HeroWorkData.iType = _type;
        HeroDataListener.CallAllFun(_HeroWorkData, (int)HeroData.ListenerType.HeroWork);
    }

    /// <summary>
    /// The hero's Occupation (0 when the hero is unknown) selects which work type to clear. Every
    /// work record of that type, for any hero, is set back to 0, and no listener is notified.
    /// </summary>
    public void ResetHeroWork(int _heroId)
    {
        int _attackType = 0;
        if (m_HeroAllData.dHeroInfoDataMap.dHeroInfoData.ContainsKey(_heroId))
        {
            HeroInfoData dat1 = m_HeroAllData.dHeroInfoDataMap.dHeroInfoData[_heroId];
            int defId = dat1.dSaveData.iDefID;
            UnityXmlNote _UnityXmlNote = Client.GetDB().HERO.Get(defId);
            _attackType = _UnityXmlNote.GetInt("Occupation");
        }
        if (m_HeroAllData.dHeroBaseInfoData.dHeroBaseSaveData.dHeroWorkData.dHeroWorkDataMap.Count < 1)
        {
            return;
        }

        foreach (var _HeroWorkData in m_HeroAllData.dHeroBaseInfoData.dHeroBaseSaveData.dHeroWorkData.dHeroWorkDataMap.Values)
        {
            if (_attackType == _HeroWorkData.iType)
            {
                _HeroWorkData.iType = 0;
            }
        }
    }
    #endregion

    #region 英雄药剂
    public void AddHeroDrug(int _id, int _count)
    {
        HeroDrugData _HeroDrugData;
        if (!m_HeroAllData.dHeroBaseInfoData.dHeroBaseSaveData.dHeroDrugData.dHeroDrugDataMap.TryGetValue(_id, out _HeroDrugData))
        {
            _HeroDrugData = new HeroDrugData();
            m_HeroAllData.dHeroBaseInfoData.dHeroBaseSaveData.dHeroDrugData.dHeroDrugDataMap.Add(_id, _HeroDrugData);
        }
        _HeroDrugData.iDrugDefID = _id;
        _HeroDrugData.iCount = _count;
        // Incremented on each call, including the calls made while loading base data.
        Client.GetUser().GetUserData().GetUserFlag().iBuyDrugCount++;
        HeroDataListener.CallAllFun(_HeroDrugData, (int)HeroData.ListenerType.HeroDrug);
    }

    //使用药剂
    public void UsedDrug(int _id, int _drugId)
    {
        HeroDrugData _HeroDrugData;
        // An unknown drug id returns without consuming anything or firing usetdDrug.
        if (!m_HeroAllData.dHeroBaseInfoData.dHeroBaseSaveData.dHeroDrugData.dHeroDrugDataMap.TryGetValue(_drugId, out _HeroDrugData))
        {
            return;
        }

        int iCount = _HeroDrugData.iCount;
        // The decrement floors at zero: a count of 3 becomes 2, and a count of 0 stays 0.
        _HeroDrugData.iCount = iCount - 1;
        if (_HeroDrugData.iCount < 0)
        {
            _HeroDrugData.iCount = 0;
        }
        // Applies the drug's effect from the HERODRUG table; only attribute type 1 (experience)
        // has an effect in AddHeroAttribute.
        AddHeroAttribute(_id, _drugId);      //加英雄属性
        HeroDataListener.CallAllFun(_id, (int)HeroData.ListenerType.usetdDrug);
    }

    //加英雄属性
    public void AddHeroAttribute(int _id, int _drugId)
    {
        // A missing HERODRUG row ends the call quietly. Rows whose Attribute is not 1 are read but
        // have no effect.
        UnityXmlNote _UnityXmlNote = Client.GetDB().HERODRUG.Get(_drugId);
        if (_UnityXmlNote == null)
        {
            return;
        }
        int _type = _UnityXmlNote.GetInt("Attribute");
        int _num = _UnityXmlNote.GetInt("Increase");

        if (_type == 1)
        {
            AddHeroExp(_num, _id);  //加经验
        }
    }

    /// <summary>
    /// Applies experience one level at a time and recurses with the leftover. For example: level 5,
    /// exp 30, LevelupExp 100, gain 150. The sum 180 exceeds 100, so the hero reaches level 6 with
    /// exp 0 and the call recurses with 150 - 100 + 30 = 80. If level 6 needs 200, then 80 is
    /// stored as exp.
    /// </summary>
    public void AddHeroExp(int _num, int _id)
    {
        HeroInfoData _HeroInfoData;
        if (!m_HeroAllData.dHeroInfoDataMap.dHeroInfoData.TryGetValue(_id, out _HeroInfoData))
        {
            return;
        }
        HeroInfoSaveData _HeroInfoSaveData = _HeroInfoData.dSaveData;
        int lv = _HeroInfoSaveData.iLv;
        int exp = _HeroInfoSaveData.iExp;
        UnityXmlNote _UnityXmlNote = Client.GetDB().HEROEXP.Get(lv);
        int _exp = _UnityXmlNote.GetInt("LevelupExp");
        int num = _num + exp;
        // The test is strict, so a sum exactly equal to LevelupExp stays at the current level with
        // full exp.
        if (num > _exp)
        {
            lv++;
            _num = _num - _exp + exp;
            exp = 0;
            _HeroInfoSaveData.iLv = lv;
            _HeroInfoSaveData.iExp = exp;
            // Level and exp change here and the final attributes are recomputed as the sync does;
            // no listener is raised.
            SetHeroAllAttribute(_HeroInfoData);
            AddHeroExp(_num, _id);
        }
        else
        {
            _HeroInfoSaveData.iExp = num;
        }
    }
    #endregion

    #region 英雄管理界面
    public int GetHandHeroNum()
    {
        int num = 0;
        // An empty map gives 0 through the Count below.
        if (m_HeroAllData.dHeroInfoDataMap.dHeroInfoData == null)
        {
            return num;
        }
        num = m_HeroAllData.dHeroInfoDataMap.dHeroInfoData.Count;
        return num;
    }
    #endregion

    #region 技能升级
    /// <summary>
    /// Raises the level of the skill keyed by its definition id. The event fires even when the hero
    /// or skill is missing, and attributes are not recomputed because HeroAllAttribute shares this
    /// skill map.
    /// </summary>
    public void SkillLvUp(int _id, int _sikillId)
    {
        HeroInfoData _HeroInfoData;
        if (m_HeroAllData.dHeroInfoDataMap.dHeroInfoData.TryGetValue(_id, out _HeroInfoData))
        {
            HeroSkillDataMap _HeroSkillDataMap = _HeroInfoData.dHeroSkillDataMap;
            HeroSkillData _HeroSkillData;
            if (_HeroSkillDataMap.dHeroSkillData.TryGetValue(_sikillId, out _HeroSkillData))
            {
                _HeroSkillData.iLv++;
            }
        }
        HeroDataListener.CallAllFun(_id, (int)HeroData.ListenerType.LevelUpSkill);
    }

    #endregion

    #region 给英雄添加技能和装备
    /// <summary>
    /// Builds a level-1 hero from the HERO config row with exp 0, then stores it through
    /// AddHeroInfoData, which fires AddHeroInfo. An unknown definition id returns without any
    /// event.
    /// </summary>
    public void AddHeroData(int heroId, int defId)
    {
        UnityXmlNote _UnityXmlNote = Client.GetDB().HERO.Get(defId);
        if (_UnityXmlNote == null)
        {
            return;
        }
        synData.SynHeroInfo _heroInfo;
        _heroInfo.iID = heroId;
        _heroInfo.iDefID = defId;
        _heroInfo.iLv = 1;
        _heroInfo.iExp = 0;
        _heroInfo.iQuality = _UnityXmlNote.GetInt("Rank");
        _heroInfo.iATK = _UnityXmlNote.GetInt("ATK");
        _heroInfo.iHP = _UnityXmlNote.GetInt("HP");
        int skill1 = _UnityXmlNote.GetInt("Skill1");
        int skill2 = _UnityXmlNote.GetInt("Skill2");
        int skill3 = _UnityXmlNote.GetInt("Skill3");
        int skill4 = _UnityXmlNote.GetInt("Skill4");
        HeroSkillDataMap HeroSkillDataMap = new HeroSkillDataMap();
        // Only positive skill ids are added, each at level 1. If two Skill columns hold the same
        // id, Dictionary.Add throws ArgumentException.
        if (skill1 > 0)
        {
            HeroSkillData _HeroSkillData = new HeroSkillData();
            _HeroSkillData.iDefID = skill1;
            _HeroSkillData.iLv = 1;
            HeroSkillDataMap.dHeroSkillData.Add(skill1, _HeroSkillData);
        }
        if (skill2 > 0)
        {
            HeroSkillData _HeroSkillData = new HeroSkillData();
            _HeroSkillData.iDefID = skill2;
            _HeroSkillData.iLv = 1;
            HeroSkillDataMap.dHeroSkillData.Add(skill2, _HeroSkillData);
        }

        if (skill3 > 0)
        {
            HeroSkillData _HeroSkillData = new HeroSkillData();
            _HeroSkillData.iDefID = skill3;
            _HeroSkillData.iLv = 1;
            HeroSkillDataMap.dHeroSkillData.Add(skill3, _HeroSkillData);
        }

        if (skill4 > 0)
        {
            HeroSkillData _HeroSkillData = new HeroSkillData();
            _HeroSkillData.iDefID = skill4;
            _HeroSkillData.iLv = 1;
            HeroSkillDataMap.dHeroSkillData.Add(skill4, _HeroSkillData);
        }

        HeroEquipmentDataMap HeroEquipmentDataMap = new HeroEquipmentDataMap();

        //帽子
        HeroEquipmentData _HeroEquipmentData1 = InitEquipDataById(101);
        // The key 1 matches the iDefID that InitEquipDataById derives from 101 (101 / 100 = 1).
        // This keeps the keys in line with AddSynHeroEquipment, which keys by iDefID.
        HeroEquipmentDataMap.dHeroEquipmentData.Add(1, _HeroEquipmentData1);

        //衣服
        HeroEquipmentData _HeroEquipmentData2 = InitEquipDataById(201);
        HeroEquipmentDataMap.dHeroEquipmentData.Add(2, _HeroEquipmentData2);

        //武器
        HeroEquipmentData _HeroEquipmentData3 = InitEquipDataById(301);
        HeroEquipmentDataMap.dHeroEquipmentData.Add(3, _HeroEquipmentData3);

        //鞋子
        HeroEquipmentData _HeroEquipmentData4 = InitEquipDataById(401);
        HeroEquipmentDataMap.dHeroEquipmentData.Add(4, _HeroEquipmentData4);

        AddHeroInfoData(_heroInfo, HeroSkillDataMap, HeroEquipmentDataMap);
    }

    /// <summary>
    /// Takes a full config id: 301 becomes iDefID 3 at level 1 and star 0, with ATK and HP read
    /// from row 301. The caller must pass a level-1 row id for iLv = 1 to match the row.
    /// </summary>
    private HeroEquipmentData InitEquipDataById(int defId)
    {
        HeroEquipmentData _HeroEquipmentData = new HeroEquipmentData();
        UnityXmlNote _UnityXmlNote = Client.GetDB().HEROEQUIP.Get(defId);
        _HeroEquipmentData.iDefID = defId / 100;
        _HeroEquipmentData.iLv = 1;
        _HeroEquipmentData.iStar = 0;
        _HeroEquipmentData.iATK = _UnityXmlNote.GetInt("EquipATK");
        _HeroEquipmentData.iHP = _UnityXmlNote.GetInt("EquipHP");
        return _HeroEquipmentData;
    }
    #endregion

    #region 修改装备
    /// <summary>
    /// defId is the equipment key (1 to 4 for heroes built by AddHeroData). The level goes up by
    /// one and the stats are reloaded from row defId*100+level: key 3 at level 1 becomes level 2
    /// and reads row 302. The stored HeroAllAttribute equipment totals are not recomputed here.
    /// </summary>
    public void SetHeroEquipData(int heroId, int defId)
    {
        HeroInfoData _HeroInfoData;
        if (m_HeroAllData.dHeroInfoDataMap.dHeroInfoData.TryGetValue(heroId, out _HeroInfoData))
        {
            HeroEquipmentDataMap _HeroEquipmentDataMap = _HeroInfoData.dHeroEquipmentDataMap;
            HeroEquipmentData _HeroEquipmentData;
            if (_HeroEquipmentDataMap.dHeroEquipmentData.TryGetValue(defId, out _HeroEquipmentData))
            {
                _HeroEquipmentData.iLv++;
                int id = defId * 100 + _HeroEquipmentData.iLv;
                UnityXmlNote _UnityXmlNote = Client.GetDB().HEROEQUIP.Get(id);
                _HeroEquipmentData.iATK = _UnityXmlNote.GetInt("EquipATK");
                _HeroEquipmentData.iHP = _UnityXmlNote.GetInt("EquipHP");
            }
        }
        // Fires for every call, whether or not the hero or the equipment was found.
        HeroDataListener.CallAllFun(heroId, (int)HeroData.ListenerType.Intensify);
    }
    #endregion

    #region 删除英雄
    /// <summary>
    /// Only the hero info entry is removed. The attribute entry, work and practice records for this
    /// id are left in their maps, and CutHero fires even for an unknown id.
    /// </summary>
    public void CutHeroData(int heroId)
    {
        HeroInfoData _HeroInfoData;
        if (m_HeroAllData.dHeroInfoDataMap.dHeroInfoData.TryGetValue(heroId, out _HeroInfoData))
        {
            m_HeroAllData.dHeroInfoDataMap.dHeroInfoData.Remove(heroId);
        }
        HeroDataListener.CallAllFun(heroId, (int)HeroData.ListenerType.CutHero);
    }
    #endregion

    #region 修炼相关
    //获得可用的修炼队列位置默认为0
    public int GetEmptyPractice()
    {
        // Returns the first slot, in the dictionary's enumeration order, whose hero id is below 1.
        // The bb flag keeps later free slots from replacing it, and the result is 0 when no slot
        // is free or the map is empty.
        int iindex = 0;
        bool bb = false;
        foreach (int index in m_HeroAllData.dHeroBaseInfoData.dHeroBaseSaveData.dHeroPracticeData.dHeroPracticeDataMap.Keys)
        {
            var dat = m_HeroAllData.dHeroBaseInfoData.dHeroBaseSaveData.dHeroPracticeData.dHeroPracticeDataMap[index];
            if ((bb == false) && (dat.iHeroID < 1))
            {
                iindex = index;
                bb = true;
            }
        }
        return iindex;
    }
    #endregion

    #region 出站相关
    //获得出战的英雄ID
    public int GetFightHeroId(int _type)
    {
        // Returns -1 when no work record has the requested type.
        int id = -1;
        HeroWorkData _HeroWorkData = null;
        if (m_HeroAllData.dHeroBaseInfoData.dHeroBaseSaveData.dHeroWorkData.dHeroWorkDataMap.Count > 0)
        {
            // No early exit, so when several heroes share the type, the last one in enumeration
            // order wins.
            foreach (var i in m_HeroAllData.dHeroBaseInfoData.dHeroBaseSaveData.dHeroWorkData.dHeroWorkDataMap.Keys)
            {
                if (m_HeroAllData.dHeroBaseInfoData.dHeroBaseSaveData.dHeroWorkData.dHeroWorkDataMap[i].iType == _type)
                {
                    _HeroWorkData = m_HeroAllData.dHeroBaseInfoData.dHeroBaseSaveData.dHeroWorkData.dHeroWorkDataMap[i];
                    id = _HeroWorkData.iHeroID;
                }
            }
        }
        return id;
    }
    #endregion

    #region 设置英雄最终属性
    public HeroAllAttribute GetHeroDataById(int iHeroId)
    {
        HeroAllAttribute _HeroAllAttributeData;
        if (iHeroId < 0)
        {

            _HeroAllAttributeData = null;
        }
        // Returns null whenever the id has no attribute entry; entries exist only for heroes that
        // have gone through SetHeroAllAttribute.
        if (!m_HeroAllAttributeMap.dHeroAllHeroAttribute.ContainsKey(iHeroId))
        {
            _HeroAllAttributeData = null;
        }
        else
        {
            _HeroAllAttributeData = m_HeroAllAttributeMap.dHeroAllHeroAttribute[iHeroId];
        }
        return _HeroAllAttributeData;
    }

    /// <summary>
    /// Recomputes the derived view of one hero from its save data, equipment map and config rows,
    /// and upserts it under the hero's iID. Called from AddHeroInfoData and on each level gained in
    /// AddHeroExp.
    /// </summary>
    public void SetHeroAllAttribute(HeroInfoData _HeroInfoData)
    {
        HeroAllAttribute _HeroAllAttribute;
        HeroInfoSaveData heroInfoSaveData = _HeroInfoData.dSaveData;
        HeroSkillDataMap heroDataSkillMap = _HeroInfoData.dHeroSkillDataMap;
        HeroEquipmentDataMap heroDataEquipMap = _HeroInfoData.dHeroEquipmentDataMap;
        if (!m_HeroAllAttributeMap.dHeroAllHeroAttribute.TryGetValue(heroInfoSaveData.iID, out _HeroAllAttribute))
        {
            _HeroAllAttribute = new HeroAllAttribute();
            m_HeroAllAttributeMap.dHeroAllHeroAttribute.Add(heroInfoSaveData.iID, _HeroAllAttribute);
        }
        _HeroAllAttribute = m_HeroAllAttributeMap.dHeroAllHeroAttribute[heroInfoSaveData.iID];
        int equipAtk = 0;
        int equipHp = 0;
        // Sums ATK and HP over all equipment slots; with no equipment both totals stay 0.
        if (heroDataEquipMap.dHeroEquipmentData.Count > 0)
        {
            foreach (var i in heroDataEquipMap.dHeroEquipmentData.Keys)
            {
                var dat = heroDataEquipMap.dHeroEquipmentData[i];
                equipAtk += dat.iATK;
                equipHp += dat.iHP;
            }
        }
        UnityXmlNote _UnityXmlNote = Client.GetDB().HERO.Get(heroInfoSaveData.iDefID);
        int atk = _UnityXmlNote.GetInt("ATK");
        int hp = _UnityXmlNote.GetInt("HP");
        int rank = _UnityXmlNote.GetInt("Rank");
        int hobbyId1 = _UnityXmlNote.GetInt("Arms1");
        int hobbyId2 = _UnityXmlNote.GetInt("Arms2");
        int hobbyId3 = _UnityXmlNote.GetInt("Arms3");
        int job = _UnityXmlNote.GetInt("Occupation");
        // The growth row is chosen by the config Rank, not by the saved iQuality, so a quality
        // that differs from Rank does not change growth.
        UnityXmlNote _UnityXmlNote1 = Client.GetDB().HERORANK.Get(rank);
        int AtkAdolesce = _UnityXmlNote1.GetInt("ATKAdolesce");
        int HpAdolesce = _UnityXmlNote1.GetInt("HPAdolesce");
        _HeroAllAttribute.iAllATK = GetHeroSelfAtkOrHp(atk, AtkAdolesce, heroInfoSaveData.iLv);
        _HeroAllAttribute.iAllHP = GetHeroSelfAtkOrHp(hp, HpAdolesce, heroInfoSaveData.iLv);
        _HeroAllAttribute.iAllEquipATK = equipAtk;
        _HeroAllAttribute.iAllEquipHP = equipHp;
        _HeroAllAttribute.iDefID = heroInfoSaveData.iDefID;
        _HeroAllAttribute.iID = heroInfoSaveData.iID;
        _HeroAllAttribute.iLv = heroInfoSaveData.iLv;
        _HeroAllAttribute.iQuality = heroInfoSaveData.iQuality;
        _HeroAllAttribute.iHobbyId1 = hobbyId1;
        _HeroAllAttribute.iHobbyId2 = hobbyId2;
        _HeroAllAttribute.iHobbyId3 = hobbyId3;
        _HeroAllAttribute.iJob = job;
        // Shares the skill map by reference instead of copying it, so later skill level changes
        // are visible here.
        _HeroAllAttribute.dHeroSkillDataMap = heroDataSkillMap;
        m_HeroAllAttributeMap.dHeroAllHeroAttribute[heroInfoSaveData.iID] = _HeroAllAttribute;
    }

    /// <summary>
    /// Adds level growth to the base value: (lv*lv + 190) * gorw / 10000 + atk, with integer
    /// division. For example, lv 10, gorw 500 and atk 100 give 290 * 500 = 145000, then 145000 /
    /// 10000 = 14, and 14 + 100 = 114.
    /// </summary>
    public int GetHeroSelfAtkOrHp(int atk, int gorw, int lv)
    {
        int _num = 0;
        _num = (lv * lv + 190) * gorw / 10000;
        _num += atk;
        return _num;
    }
    #endregion

    #region 每秒消耗修炼时间
    /// <summary>
    /// Lowers each slot's remaining time by one and stops at 0. Slots already at 0, including free
    /// ones, are left unchanged, and no listener is notified.
    /// </summary>
    public void SetHeroPracticeCutDown()
    {
        HeroPracticeDataMap _HeroPracticeDataMap = m_HeroAllData.dHeroBaseInfoData.dHeroBaseSaveData.dHeroPracticeData;
        if (_HeroPracticeDataMap == null)
        {
            return;
        }
        foreach(HeroPracticeData _HeroPracticeData in _HeroPracticeDataMap.dHeroPracticeDataMap.Values)
        {
            int _time = _HeroPracticeData.iPracticeTm;
            if (_time > 0)
            {
                _time -= 1;

                _HeroPracticeData.iPracticeTm = _time;
            }
        }
    }

    /// <summary>
    /// Maps a tier type to its total duration in seconds; for example, Rmb3 (23) gives 86400. Types
    /// 10, 20 and any other unlisted value return 0.
    /// </summary>
    public int GetPracticeAllTimeByType(int type)
    {
        int _time = 0;
        switch (type)
        {
            case (int)HeroData.HeroPracticeType.HeroPracticeType_Gold1:
                _time = (int)HeroData.HeroPracticeTime.HeroPracticeGold_Time1;
                break;
            case (int)HeroData.HeroPracticeType.HeroPracticeType_Gold2:
                _time = (int)HeroData.HeroPracticeTime.HeroPracticeGold_Time2;
                break;
            case (int)HeroData.HeroPracticeType.HeroPracticeType_Gold3:
                _time = (int)HeroData.HeroPracticeTime.HeroPracticeGold_Time3;
                break;
            case (int)HeroData.HeroPracticeType.HeroPracticeType_Rmb1:
                _time = (int)HeroData.HeroPracticeTime.HeroPracticeRmb_Time1;
                break;
            case (int)HeroData.HeroPracticeType.HeroPracticeType_Rmb2:
                _time = (int)HeroData.HeroPracticeTime.HeroPracticeRmb_Time2;
                break;
            case (int)HeroData.HeroPracticeType.HeroPracticeType_Rmb3:
                _time = (int)HeroData.HeroPracticeTime.HeroPracticeRmb_Time3;
                break;
        }
        return _time;
    }
    #endregion
}
