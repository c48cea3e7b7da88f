/*
 * Stores the arena ranking and its version, and fires RankDataListener's All code when a reply
 * arrives. SetArenaRank unpacks the ranking buffer into UserRankData entries in m_ArenaRankData.
 * GetCurVersion returns the version of the last reply that was parsed.
 */
using UnityEngine;
using System;
using System.Runtime.InteropServices;

using System.Collections;
public class RankData  {
	public enum ListenerType {
		All
	}
	public int m_iCurVersion;
	public Listener RankDataListener = new Listener();
	public ArrayList m_ArenaRankData = new ArrayList();

    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct UserRankData
    {
        public long m_i64UserId;
        public string m_sUserName;
        public int m_iCupNum;
    }

    /*添加太艰数据*/
    public void SetArenaRank(Protocol.Arena.getranking_ack _pack)
    {

        int Errcode = _pack.nErrorCode;
        // For this error code, the stored list and version are kept, and listeners receive null
        // instead of the list.
        if (Errcode == 90008002)
        {

            RankDataListener.CallAllFun(null, (int)ListenerType.All);

            return;
        }
        // Cleared first so the list holds only this reply's entries.
        m_ArenaRankData.Clear();
        m_iCurVersion = _pack.nVer;
        byte[] _byte = _pack._Ranking.szBuffer;
        MemClass mem = new MemClass(_byte);

        while (true)
        {
            UserRankData _son = new UserRankData();
            _son.m_i64UserId = 0;
            _son.m_sUserName = string.Empty;
            _son.m_iCupNum = 0;
            int filterSize = Marshal.SizeOf(_son.GetType());

            // Reads records until fewer bytes remain than the struct's marshalled size. Each
            // record is an Int64 id, then a name string, then an int cup count.
            if (!mem.isEnoughRead(filterSize))
            { break; }

            _son.m_i64UserId = mem.getInt64();
            _son.m_sUserName = mem.getString();
            _son.m_iCupNum = mem.getInt();


            string kStringData = "id=" + _son.m_i64UserId;
            kStringData += "|name=" + _son.m_sUserName;
            Client.print(kStringData);
            Client.print(_son.m_iCupNum);
            m_ArenaRankData.Add(_son);
        }


        RankDataListener.CallAllFun(m_ArenaRankData, (int)ListenerType.All);
    }

    /*获取排行黑版本*/
    public int GetCurVersion()
    {

        return m_iCurVersion;
    }
}
