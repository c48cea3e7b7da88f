/*
 * Keeps the client's table of buildings keyed by building ID, plus a second index that groups
 * those IDs by build type, and tells subscribers through buildDataListener when a building is
 * added, removed, moved, levelled or collected. InitBulidData wraps the server buffer and reads
 * its leading time value. Update must then be called repeatedly; each call takes one building
 * record until the buffer runs short. Every add in this class goes through AddBuildData or
 * AddResBuildData, which fill BuildDataMap and buildDataByType together. Type, count, capacity and
 * production queries combine the two indexes with rows from Client.GetDB().BUILDDATADB, looked up
 * by the def-level key defId * 100 + level.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using UnityEngine;

/// <summary>
/// 建筑数据层
/// </summary>
public class BuildData
{
    /// <summary>
    /// Codes passed as the second argument of buildDataListener.CallAllFun, numbered from 0 in
    /// declaration order; the alias enums below take their values from these members, so reordering
    /// them changes both.
    /// </summary>
    public enum ListenerTpye
    {
        Add,
        Del,
        Lv,
        XAndY,
        ResNumAndGains,
		Count,
    };
    // Listener codes under the screens' names, equal to the ListenerTpye codes fired.
    public enum BuildState { BASE = (int)ListenerTpye.Add, UPDATE = (int)ListenerTpye.Lv }
    /// <summary>
    /// The same codes again: CreateOk 0, BuildSell 1, UpLevel 2, BuildMove 3, BuildGains 4.
    /// </summary>
    public enum BuildDataType
    {
        CreateOk = (int)ListenerTpye.Add, BuildSell = (int)ListenerTpye.Del, UpLevel = (int)ListenerTpye.Lv,
        BuildMove = (int)ListenerTpye.XAndY, BuildGains = (int)ListenerTpye.ResNumAndGains,
    }

    /// <summary>
    /// Mutable per-building record shared by reference: the map, MainBuildData and the payloads for
    /// Add, Lv and XAndY all hold the same instance, so an edit through one is seen through all.
    /// The time and stock fields are filled at add time only for resource buildings.
    /// </summary>
    public class BuildBaseData
    {
        public int iID;					// 建筑ID
		public long i64DefID;			// 建筑定义的ID
        public int iLv;					// 建筑等级
        public int iX;					// 坐标
        public int iY;					// 坐标
        public long iGainsTm;			// 上次收获的时间
        public long i64LastSumTm;		// 上次统计时间
        public long i64BeginTm;			// 开始时间
        public int iResNum;				// 资源数量
        public int iCount;              // 计数
    };

    /// <summary>
    /// Compared with defId % 100 by GetBulidType; a remainder of 2 selects the resource record
    /// layout and the production fields.
    /// </summary>
    private const int BUILD_RES_TYPE = 2;       // 资源类建筑（定义ID取模）
    /// <summary>
    /// This constant and the next two are type keys for buildDataByType buckets, as passed to
    /// GetMaxStoreInBuild.
    /// </summary>
    private const int BUILD_TYPE_PRODUCE = 1;   // 产出类建筑
    private const int BUILD_TYPE_STORE = 3;     // 储存类建筑
    private const int BUILD_TYPE_HOUSE = 8;     // 住房类建筑
    /// <summary>
    /// Selectors for the switch in GetMaxStoreInBuild, not type keys; any other selector adds
    /// nothing.
    /// </summary>
    private const int STORE_GOLD = 3;           // 金币储量
    private const int STORE_ELIXIR = 5;         // 仙力储量
    private const int HOUSING_SPACE = 7;        // 住房空间

    public float fGanesBeginTime;

    /// <summary>
    /// Subscribers receive a BuildBaseData, or the int id for Del, together with a ListenerTpye
    /// code.
    /// </summary>
    public Listener buildDataListener = new Listener();
    /// <summary>
    /// Keyed by the server building ID; adding an ID that already exists replaces its record.
    /// </summary>
    public Dictionary<int, BuildBaseData> BuildDataMap = new Dictionary<int, BuildBaseData>();
    /// <summary>
    /// Cached reference to the record whose def ID equals VarDef.DEFINE_MAIN_BUILD_ID; only the
    /// non-resource branch of AddBuildData sets it.
    /// </summary>
    private BuildBaseData MainBuildData = null;

    public BuildDataByType buildDataByType = new BuildDataByType();

    /// <summary>
    /// Time value read from the head of the build buffer. GetBuliderGainsNum uses it as the end of
    /// the last counted span when the game clock is behind a building's gains time.
    /// </summary>
    private long i64CurTime = 0;
    /// <summary>
    /// Reader over the build buffer. It is null before InitBulidData and again after Update has
    /// used up the records, and that null turns Update into a no-op.
    /// </summary>
    private MemClass m_pMem = null;
    /// <summary>
    /// Scratch structs whose runtime types give MemClass.getObject and the size check their
    /// layouts.
    /// </summary>
    synData.SynBuildDefId m_SynBuildDefId;
    synData.SynBuildResData m_resData;
    synData.SynBuildData m_data;

    public BuildData()
    {

    }

    /// <summary>
    /// 初始化建筑
    /// </summary>
    /// <param name="b"></param>
    public void InitBulidData(byte[] b)
    {
        // Records are not read here; Update pulls them one at a time after this call.
        m_pMem = new MemClass(b);
        i64CurTime   = m_pMem.getInt64();

        // Resets the scratch structs so no values from a previous load remain in them.
        m_SynBuildDefId.i64BuildDefId = 0;
        m_data.i64DefID  = 0;
        m_data.iID       = 0;
        m_data.iLv       = 0;
        m_data.iX        = 0;
        m_data.iY        = 0;

        m_resData.dBuildData.i64DefID = 0;
        m_resData.dBuildData.iID      = 0;
        m_resData.dBuildData.iLv      = 0;
        m_resData.dBuildData.iX       = 0;
        m_resData.dBuildData.iY       = 0;
        m_resData.i64LastGainsTm      = 0;
        m_resData.i64LastSumTm        = 0;
        m_resData.iResNum             = 0;
    }

    public void Update()
    {
        // The early return before InitBulidData runs, and again after the buffer is exhausted,
        // lets callers keep calling this method.
        if (m_pMem == null)
        {
            return;
        }

		// When fewer bytes remain than one SynBuildDefId, loading is reported finished and the
		// reader is dropped, so this branch runs once per load.
		if (!m_pMem.isEnoughRead(Marshal.SizeOf(m_SynBuildDefId.GetType())))
		{
			Client.GetUser().SetLoadingEnd();
            m_pMem = null;
			return;
		}

        {
            // The leading Int64 def ID picks the record layout. For example, 10102 % 100 = 2 reads
            // a SynBuildResData, while 10105 gives 5 and reads a SynBuildData.
            Int64 i64Defid = m_pMem.getInt64();
            int iType = GetBulidType(i64Defid);
            if (iType == BUILD_RES_TYPE)
            {
                m_resData = (synData.SynBuildResData)m_pMem.getObject(m_resData.GetType());
                AddResBuildData(m_resData);
            }
        else
        {
				// Each record fires an Add event through the add methods, so subscribers see the
				// buildings appear one per Update call.
				m_data = (synData.SynBuildData)m_pMem.getObject(m_data.GetType());
				AddBuildData(m_data.iID, m_data.i64DefID, m_data.iLv, m_data.iX, m_data.iY);
			}
        }
    }

    /// <summary>
    /// 添加正常建筑
    /// </summary>
    /// <param name="id"></param>
    /// <param name="defId"></param>
    /// <param name="lv"></param>
    /// <param name="x"></param>
    /// <param name="y"></param>
    /// <returns></returns>
    public bool AddBuildData(int id, long defId, int lv, int x, int y)
    {
        // Resource buildings (def ID % 100 == 2) get a new gains record with both times set to the
        // current Time.time, truncated to whole seconds, and zero stock. AddResBuildData then
        // stores that record and fires the event.
        int iType = GetBulidType(defId);
        if (iType == BUILD_RES_TYPE)
        {
            synData.SynBuildResData resData;
            resData = new synData.SynBuildResData();
            resData.dBuildData.iID = id;
            resData.dBuildData.i64DefID = defId;
            resData.dBuildData.iLv = lv;
            resData.dBuildData.iX = x;
            resData.dBuildData.iY = y;
            resData.i64LastGainsTm = (long)Time.time;
            resData.i64LastSumTm = resData.i64LastGainsTm;
            resData.iResNum = 0;
            AddResBuildData(resData);
            return true;
        }
        
        {
            BuildBaseData data = new BuildBaseData();
            data.iID = id;
            data.i64DefID = defId;
            data.iLv = lv;
            data.iX = x;
            data.iY = y;
            // The indexer assignment replaces a record with the same id, but the type index below
            // appends the id again, so repeated adds leave duplicate entries in that bucket.
            BuildDataMap[id] = data;

            if (defId == VarDef.DEFINE_MAIN_BUILD_ID) // 大本营
            {
                MainBuildData = data;
            }

            // The bucket key is derived from the def-level key. For example, def 305 at level 7
            // gives 30507, which is passed with bHaveLv true.
            buildDataByType.Add(data.iID, GetBuildDataID(data), true);

            // Subscribers are told only after both indexes are updated, so they can already query
            // the new building.
            buildDataListener.CallAllFun(data, (int)ListenerTpye.Add);

            return true;
        }
        
    }

    /// <summary>
    /// 添加资源类的建筑
    /// </summary>
    /// <param name="_resData"></param>
    /// <returns></returns>
    public bool AddResBuildData(synData.SynBuildResData _resData)
    {
        // Copies the sync struct into a new record. Unlike AddBuildData, this path never sets
        // MainBuildData.
        BuildBaseData data = new BuildBaseData();
        data.iID = _resData.dBuildData.iID;
        data.i64DefID = _resData.dBuildData.i64DefID;
        data.iLv = _resData.dBuildData.iLv;
        data.iX = _resData.dBuildData.iX;
        data.iY = _resData.dBuildData.iY;
        data.iGainsTm = _resData.i64LastGainsTm;
        data.i64LastSumTm = _resData.i64LastSumTm;
        data.i64BeginTm = (long)Time.deltaTime;
        data.iResNum = _resData.iResNum;
        BuildDataMap[data.iID] = data;

        // Indexes and notifies in the same order as AddBuildData.
        buildDataByType.Add(data.iID, GetBuildDataID(data), true);
        buildDataListener.CallAllFun(data, (int)ListenerTpye.Add);
        return true;
    }

    /// <summary>
    /// 建筑位置移动
    /// </summary>
    /// <param name="id"></param>
    /// <param name="x"></param>
    /// <param name="y"></param>
    /// <returns></returns>
    public bool SetBuildDataPos(int id, int x, int y)
    {
        // An unknown id returns false with no event. A known record is changed in place, and that
        // same instance is sent with XAndY.
        if (BuildDataMap.ContainsKey(id))
        {
            BuildDataMap[id].iX = x;
            BuildDataMap[id].iY = y;

            buildDataListener.CallAllFun(BuildDataMap[id], (int)ListenerTpye.XAndY);
            return true;
        }
        
        return false;
    }

    /// <summary>
    /// 设置建筑等级
    /// </summary>
    /// <param name="id"></param>
    /// <param name="lv"></param>
    /// <returns></returns>
    public bool SetBuildDataLv(int id, int lv)
    {
        if (BuildDataMap.ContainsKey(id))
        {
            // Only iLv changes here; the id stays in the buildDataByType bucket it was filed under
            // when it was added.
            BuildDataMap[id].iLv = lv;

            buildDataListener.CallAllFun(BuildDataMap[id], (int)ListenerTpye.Lv);
            return true;
        }
        
        return false;
    }

    /// <summary>
    /// 设置建筑资源数量和收获时间
    /// </summary>
    /// <param name="id"></param>
    /// <param name="resNum"></param>
    /// <param name="tm"></param>
    /// <returns></returns>
    public bool SetBuildDataResAndTm(int id, int resNum, int tm)
    {
        // Collects a building's stock. Listeners get a separate record carrying resNum, while the
        // stored record restarts with zero stock and all three times set to now, so GetGainsNum
        // counts again from this moment.
        if (BuildDataMap.ContainsKey(id))
        {
            BuildBaseData data = BuildDataMap[id];

            // A copy is sent because the stored iResNum is cleared just below; the position fields
            // stay 0 in the copy.
            BuildBaseData sendData = new BuildBaseData();
            sendData.iID     = data.iID;
            sendData.i64DefID = data.i64DefID;
            sendData.iLv     = data.iLv;
            sendData.iResNum = resNum;

            data.iResNum = 0;
            data.iGainsTm = (long)Time.time;
            data.i64LastSumTm = (long)Time.time;
            data.i64BeginTm  = (long)Time.time;

            buildDataListener.CallAllFun(sendData, (int)ListenerTpye.ResNumAndGains);

            return true;
        }

        return false;
    }

    /// <summary>
    /// 删除建筑
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public bool DelBuildData(int id)
    {
        // The bucket key is computed from the record before Remove, because its def ID and level
        // are gone afterwards. Subscribers receive the int id, not a record.
        if (BuildDataMap.ContainsKey(id))
        {
            buildDataByType.Del(id, GetBuildDataID(BuildDataMap[id]), true);
            BuildDataMap.Remove(id);
            buildDataListener.CallAllFun(id, (int)ListenerTpye.Del);
            return true;
        }

        return false;
    }

    /// <summary>
    /// 查找建筑
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public BuildBaseData GetBuildData(int id)
    {
        // Returns the live record, or null for an unknown id.
        if (BuildDataMap.ContainsKey(id))
        {
            return BuildDataMap[id];
        }

        return null;
    }

    public long GetBuildDataID(BuildBaseData baseData)
    {
        return GetBuildDataID(baseData.i64DefID, baseData.iLv);
    }

    /// <summary>
    /// 得到id
    /// </summary>
    /// <param name="i64Id"></param>
    /// <param name="iLv"></param>
    /// <returns></returns>
    static public long GetDefIdByBuildId(long i64Id, int iLv)
    {
        // Static twin of GetBuildDataID(long, int): def 305 at level 7 gives 30507.
        long i64Def = i64Id * 100 + iLv;
        return i64Def;
    }

    public long GetBuildDataID(long i64DefId, int iLv)
    {
        // Packs the level into the last two decimal digits. Only levels from 0 to 99 come back
        // unchanged through GetDefID and GetLvByDefId.
        long i64Def = i64DefId * 100 + iLv;
        return i64Def;
    }

    public long GetDefID(long defLvId)
    {
        // Reverses the packing: 30507 / 100 = 305.
        long i64DefId = defLvId / 100;
        return i64DefId;
    }

    public static long GetNoLvBuildID(long i64DefId)
    {
        // Static version of GetDefID.
        long i64NoLv = i64DefId / 100;
        return i64NoLv;
    }

    public static int GetLvByDefId(long i64DefId)
    {
        // Example: 30507 % 100 = 7.
        int iLv = (int)(i64DefId % 100);
        return iLv;
    }

    // 取得大本营参数
    public BuildBaseData GetMainBuildData()
    {
        // The fallback scan returns the first match in dictionary order without caching it, and
        // returns null when no main building is present.
        if (MainBuildData != null)
        {
            return MainBuildData;
        }
        else
        {
            foreach (BuildBaseData data in BuildDataMap.Values)
            {
                if (data.i64DefID == VarDef.DEFINE_MAIN_BUILD_ID)
                {
                    return data;
                }
            }
            return null;
        }
    }

    /// <summary>
    /// 取得指定类型的建筑数量
    /// </summary>
    /// <param name="defId"></param>
    /// <param name="lv"></param>
    /// <param name="isHandLv"></param>
    /// <returns></returns>
    public int GetBuildNumByDefId(long defId, int lv, bool isHandLv)
    {
		// Scans only the bucket that Client.GetBuildType gives for defId; with no bucket the count
		// is 0.
		ArrayList arrList = GetIdByType(Client.GetBuildType(defId, isHandLv));
        int iCount = 0;
        if (arrList == null)
        {
            return iCount;
        }

        for (int i = 0; i < arrList.Count; ++i)
        {
            
            int iID = (int)arrList[i];
            // With isHandLv set, defId is a def-level key and is divided by 100 before the
            // comparison, so 30507 matches buildings of def 305. Otherwise defId is compared as a
            // plain def ID.
            if (isHandLv)
            {
                if (GetDefID(defId) == BuildDataMap[iID].i64DefID)
                {
                    // An lv of 0 or less counts every level. For example, three def-305 buildings
                    // at levels 1, 3 and 3 give 3 for lv 0 and 2 for lv 3.
                    if (lv <= 0 || BuildDataMap[iID].iLv == lv)
                    {
                        ++iCount;
                    }
                }
            }
            else
            {
                if (defId == BuildDataMap[iID].i64DefID)
                {
                    if (lv <= 0 || BuildDataMap[iID].iLv == lv)
                    {
                        ++iCount;
                    }
                }
            }
        }

        return iCount;
    }

    /// <summary>
    /// 取得指定类型的建筑的最大等级
    /// </summary>
    /// <param name="defId"></param>
    /// <param name="isHandLv"></param>
    /// <returns></returns>
    public int GetBulidMaxLv(long defId, bool isHandLv)
    {
        // Uses the same bucket and def matching as GetBuildNumByDefId. The maximum starts at 0, so
        // no match or no bucket returns 0.
        ArrayList arrList = GetIdByType(Client.GetBuildType(defId, isHandLv));
        int iMaxLv = 0;
        if (arrList == null)
        {
            return iMaxLv;
        }

        for (int i = 0; i < arrList.Count; ++i)
        {

            int iID = (int)arrList[i];
            if (isHandLv)
            {
                if (GetDefID(defId) == BuildDataMap[iID].i64DefID && BuildDataMap[iID].iLv > iMaxLv)
                {
                    iMaxLv = BuildDataMap[iID].iLv;
                }
            }
            else
            {
                if (defId == BuildDataMap[iID].i64DefID && BuildDataMap[iID].iLv > iMaxLv)
                {
                    iMaxLv = BuildDataMap[iID].iLv;
                }
            }
        }

        return iMaxLv;
    }

    //通过 Type 获得 Id
    public ArrayList GetIdByType(int iType)
    {
     // Returns the bucket list itself, so callers share it with the index; returns null if that
     // type was never added.
     return    buildDataByType.GetIdByType(iType);
    }

    // 取得建筑类型
    public int GetBulidType(long defId)
    {
        int iCurType = 0;
        // Uses the same two digits as GetLvByDefId, but on a plain def ID, where they give the
        // category: 10102 gives 2.
        iCurType = (int)(defId % 100); // 值表明类型
        return iCurType;
    }

    /// <summary>
    /// Sums one BUILDDATADB capacity column over the buildings in the iType bucket, reading each
    /// row by its def-level key. For example, two gold stores with MaxStoredGold 1500 and 3000 give
    /// 4500.
    /// </summary>
    public int GetMaxStoreInBuild(int iType, int iBuildName)
    {
        int iNum = 0; // 目前拥有的这个类型的建筑数量
        ArrayList arrayList = GetIdByType(iType);
        if (arrayList == null)
        {
            return iNum;
        }
        for (int i = 0; i < arrayList.Count; i++)
        {
            // 遍历 第i个 这个类型 的建筑
            BuildBaseData tempBuildData = new BuildBaseData();
            tempBuildData = BuildDataMap[(int)arrayList[i]];
            Int64 defId = tempBuildData.i64DefID;
            Int64 defLvId = GetBuildDataID(tempBuildData);
            // Checks the type again from the plain def ID with bHaveLv false, so a building counts
            // only if this type also equals iType.
            int type = Client.GetBuildType(defId, false);
            if (type == iType)
            {
                UnityXmlNote unity = Client.GetDB().BUILDDATADB.Get(defLvId);
                int iMax = 0; // 当前 类型 当前等级 的数量上限
                // iBuildName picks the column; values other than the three selectors leave iMax at
                // 0.
                switch (iBuildName)
                {
                    case STORE_GOLD:
                        {
                            iMax = unity.GetInt("MaxStoredGold");
                        }
                        break;
                    case STORE_ELIXIR:
                        {
                            iMax = unity.GetInt("MaxStoredElixir");
                        }
                        break;
                    case HOUSING_SPACE:
                        {
                            iMax = unity.GetInt("HousingSpace");
                        }
                        break;
                }
                iNum = iNum + iMax;
            }
        }
        return iNum;
    }

    //获得金币储存总量
    public int GetBulidMoneyMax()
    {
        // Gold capacity adds the MaxStoredGold column of storage buildings and of production
        // buildings.
        return GetMaxStoreInBuild(BUILD_TYPE_STORE, STORE_GOLD) + GetMaxStoreInBuild(BUILD_TYPE_PRODUCE, STORE_GOLD);
    }

    //获得仙力储存总量
    public int GetBulidJadeMax()
    {
        return GetMaxStoreInBuild(BUILD_TYPE_STORE, STORE_ELIXIR) + GetMaxStoreInBuild(BUILD_TYPE_PRODUCE, STORE_ELIXIR);
    }

    //获得住房总量
    public int GetMaxHoueSpace()
    {
        return GetMaxStoreInBuild(BUILD_TYPE_HOUSE, HOUSING_SPACE);
    }

    /// <summary>
    /// 取得产出资源的总量
    /// </summary>
    /// <param name="_bulidId"></param>
    public int GetGainsNum(int _bulidId)
    {
        int iResNum = 0;

        long iNow = (long)Time.time;
        // During the first 60 seconds of Time.time, every building reports 0, whatever stock it
        // holds.
        if (iNow < 60) // 刚进游戏
        {
            return iResNum;
        }

        if (BuildDataMap.ContainsKey(_bulidId))
        {
            BuildBaseData data = BuildDataMap[_bulidId];

            long i64DefLvId    = GetBuildDataID(data);
            long LastSumTm     = data.i64LastSumTm;
            long LastGainsTm   = data.iGainsTm;
            long BeginTm       = data.i64BeginTm;
            int ResNum         = data.iResNum;

            // The production is capped at ResourceMax before the stored iResNum is added, so the
            // returned total can exceed that cap.
            int gainsResNum  = GetBuliderGainsNum(i64DefLvId, LastGainsTm, LastSumTm, BeginTm, ResNum); // 建筑产能(变化量)
            iResNum          = gainsResNum + ResNum; // 获得资源量 + 上一次记录的库存值
        }

        return iResNum;
    }

    /// <summary>
    /// 取得建筑物产出的资源
    /// </summary>
    /// <param name="_defId">建筑定义Id</param>
    /// <param name="_LastGainsTm">上次收获时间</param>
    /// <param name="_LastSumTm">上次统计时间</param>
    /// <param name="_BeginTime">开始时间</param>
    /// <param name="_Resnum">产出物</param>
    /// <returns></returns>
    public int GetBuliderGainsNum(long _defId, long _LastGainsTm, long _LastSumTm, long _BeginTime, int _Resnum)
    {
        int iResNum = 0;
        // _defId must be a def-level key as built by GetBuildDataID, because it indexes
        // BUILDDATADB.
        UnityXmlNote UnityBulidData = Client.GetDB().BUILDDATADB.Get(_defId);
        int iGainsOfOneMinute = UnityBulidData.GetInt("ResourcePer"); // 每分钟产出
        int MaxGainsNum = UnityBulidData.GetInt("ResourceMax"); // 存储上限

        long iNow = (long)Time.time; // 游戏开始到现在一共的秒数
        int iGainsNumPast = 0; // 过去的时间里累积的
        int iGainsNumNow = 0; // 目前时间里的

        // This branch runs when Time.time is behind the stored gains stamp. Output is then rebuilt
        // from two spans: from the last sum time up to i64CurTime, plus from the begin time up to
        // now.
        if (iNow - _LastGainsTm < 0) // 超时 (改了一个时间，才有可能出现这种情况)
        {
            iGainsNumPast = (int)((i64CurTime - _LastSumTm) / 60 * iGainsOfOneMinute); // 到上次统计时间为止已经产出的 资源
            iGainsNumNow = (int)((iNow - _BeginTime) / 60 * iGainsOfOneMinute); // 到现在为止产出的
        }
        else
        {
            // Only whole minutes count, because the integer division happens before the multiply.
            // With now 400, last gains 100 and ResourcePer 10: 300 / 60 = 5, times 10 = 50.
            iGainsNumNow = (int)((iNow - _LastGainsTm) / 60 * iGainsOfOneMinute);
        }

        int iAllGainNum = iGainsNumPast + iGainsNumNow;

        // With ResourceMax 40, the 50 above is cut to 40.
        if (iAllGainNum > MaxGainsNum)
        {
            iAllGainNum = MaxGainsNum;
        }

        iResNum = iAllGainNum;

        return iResNum;
    }
}

/// <summary>
/// Maps each type key from Client.GetBuildType to a list of boxed int building IDs; BuildData keeps
/// it in step with BuildDataMap.
/// </summary>
public class BuildDataByType //通过 BuiildUpgrageType 获得 Build 列表
{
    public Dictionary<int, ArrayList> dataByType = new Dictionary<int, ArrayList>();

    public BuildDataByType()
    {

    }

    /// <summary>
    /// Buckets are created on first use and never removed; IDs are appended without a duplicate
    /// check.
    /// </summary>
    public void Add(int iId, long i64DefId, bool bHaveLv)
    {
        int iType = Client.GetBuildType(i64DefId, bHaveLv);
        if (!dataByType.ContainsKey(iType))
        {
            dataByType[iType] = new ArrayList();
        }

        dataByType[iType].Add(iId);
    }

    /// <summary>
    /// Unknown types and IDs are ignored, and a bucket emptied here stays in the dictionary.
    /// </summary>
    public void Del(int iId, long i64DefId, bool bHaveLv)
    {
        int iType = Client.GetBuildType(i64DefId, bHaveLv);
        if (dataByType.ContainsKey(iType))
        {
            ArrayList arrList = dataByType[iType];
            for (int i = 0; i < arrList.Count; ++i)
            {
                int iData = (int)arrList[i];
                if (iData == iId)
                {
                    // ArrayList.Remove compares boxed ints by value and drops the first equal
                    // entry.
                    arrList.Remove(iData);
                }
            }
        }
    }

    public void Clear()
    {
        dataByType.Clear();
    }

    public ArrayList GetIdByType(int iType)
    {

        if (dataByType.ContainsKey(iType)) // 建筑已经显示(即正式创建出来)
        {
            return dataByType[iType];
        }
        return null;
    }

    /// <summary>
    /// Counts the bucket for the key derived from i64DefId; an absent or emptied bucket gives 0.
    /// </summary>
    public int GetTypeNum(long i64DefId, bool bHaveLv)
    {
        int iType = Client.GetBuildType(i64DefId, bHaveLv);
        int iNum = 0;
        if (dataByType.ContainsKey(iType))
        {
            iNum = dataByType[iType].Count;
        }

        return iNum;
    }
}
