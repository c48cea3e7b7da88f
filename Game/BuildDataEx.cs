/*
 * Loads buildings from a server buffer into a map and a type index in a single pass, without
 * listeners or events. InitBulidData reads the leading time value and then loops: each pass reads
 * a def ID, uses it to choose between the resource and plain record layouts, and hands the record
 * to AddBuildData or AddResBuildData. The loop ends when fewer bytes remain than one
 * SynBuildDefId. Def-level keys are packed as defId * 100 + level.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using UnityEngine;

public class BuildDataEx
{
    /// <summary>
    /// A separate type from BuildData.BuildBaseData with the same fields, so records cannot be
    /// passed between the two classes.
    /// </summary>
    public class BuildBaseData
    {
        public int iID;
        public long i64DefID;	
        public int iLv;			
        public int iX;			
        public int iY;			
        public long iGainsTm;	
        public long i64LastSumTm;
        public long i64BeginTm;	
        public int iResNum;		
        public int iCount;
    };

    private const int BUILD_RES_TYPE = 2; // 资源类建筑（定义ID取模）

    public Dictionary<int, BuildBaseData> BuildDataMap = new Dictionary<int, BuildBaseData>();

    private BuildBaseData MainBuildData = null;

    public BuildDataByType buildDataByType = new BuildDataByType();

    private long i64CurTime = 0;
    private MemClass m_pMem = null;
    synData.SynBuildDefId m_SynBuildDefId;
    synData.SynBuildResData m_resData;
    synData.SynBuildData m_data;

    public BuildDataEx()
    {

    }

    public void InitBulidData(byte[] b)
    {
        m_pMem = new MemClass(b);
        i64CurTime = m_pMem.getInt64();

        m_SynBuildDefId.i64BuildDefId = 0;
        m_data.i64DefID = 0;
        m_data.iID = 0;
        m_data.iLv = 0;
        m_data.iX = 0;
        m_data.iY = 0;

        m_resData.dBuildData.i64DefID = 0;
        m_resData.dBuildData.iID = 0;
        m_resData.dBuildData.iLv = 0;
        m_resData.dBuildData.iX = 0;
        m_resData.dBuildData.iY = 0;
        m_resData.i64LastGainsTm = 0;
        m_resData.i64LastSumTm = 0;
        m_resData.iResNum = 0;

        // The size check below is the loop's only exit, and nothing is signalled when loading
        // finishes.
        while (true)
        {
            if (!m_pMem.isEnoughRead(Marshal.SizeOf(m_SynBuildDefId.GetType())))
            {
                // Dropping the reader ends the load. A later call to InitBulidData starts over
                // with a new buffer but keeps the records already in the map.
                m_pMem = null;
                return;
            }

            Int64 i64Defid = m_pMem.getInt64();
            int iType = GetBulidType(i64Defid);
            if (iType == BUILD_RES_TYPE)
            {
                m_resData = (synData.SynBuildResData)m_pMem.getObject(m_resData.GetType());
                AddResBuildData(m_resData);
            }
            else
            {
                m_data = (synData.SynBuildData)m_pMem.getObject(m_data.GetType());
                AddBuildData(m_data.iID, m_data.i64DefID, m_data.iLv, m_data.iX, m_data.iY);
            }
        }
    }

    // 取得建筑类型
    public int GetBulidType(long defId)
    {
        int iCurType = 0;
        // A remainder of 2 marks a resource building, for example def 10102.
        iCurType = (int)(defId % 100); // 值表明类型
        return iCurType;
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
        int iType = GetBulidType(defId);
        // Resource buildings get the current Time.time as both times and zero stock before
        // AddResBuildData stores them.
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
            // Replaces any record with the same id, but the type index below appends the id
            // regardless.
            BuildDataMap[id] = data;

            if (defId == VarDef.DEFINE_MAIN_BUILD_ID) // 大本营
            {
                MainBuildData = data;
            }

            buildDataByType.Add(data.iID, GetBuildDataID(data), true);
            return true;
        }
    }

    /// <summary>
    /// 得到建筑定义等级ID
    /// </summary>
    /// <param name="baseData">建筑数据</param>
    /// <returns></returns>
    public long GetBuildDataID(BuildBaseData baseData)
    {
        return GetBuildDataID(baseData.i64DefID, baseData.iLv);
    }

    /// <summary>
    /// 由定义Id和等级得到定义等级ID
    /// </summary>
    /// <param name="i64DefId"></param>
    /// <param name="iLv"></param>
    /// <returns></returns>
    public long GetBuildDataID(long i64DefId, int iLv)
    {
        // Example: def 305 at level 7 gives 30507.
        long i64Def = i64DefId * 100 + iLv;
        return i64Def;
    }

    /// <summary>
    /// 添加资源类的建筑
    /// </summary>
    /// <param name="_resData"></param>
    /// <returns></returns>
    public bool AddResBuildData(synData.SynBuildResData _resData)
    {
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

        // Indexed by the def-level key with bHaveLv true, the same as plain buildings.
        buildDataByType.Add(data.iID, GetBuildDataID(data), true);
        return true;
    }
}
