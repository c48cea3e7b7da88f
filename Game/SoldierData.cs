/*
 * Keeps the client's copy of the player's soldiers in two maps: owned soldiers by definition id
 * (count and level) and training queues by building id, then by soldier definition id. Server
 * buffers fill both at login. Later calls change them and fire SoldierDataListener with an event
 * code and a payload. The population and time getters combine these counts with the CHARACTERSR
 * table. That table is looked up by a key built from a definition id and a level, and
 * GetSoldierDefId reverses it.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections.Generic;

public class SoldierData
{
	public Dictionary<long, CreatSoldierData> CreatSoldierList = new Dictionary<long, CreatSoldierData>();
		
	/// <summary>
	/// Training queues: the outer key is a building id, the inner key a soldier definition id. An
	/// emptied building keeps its (empty) inner map.
	/// </summary>
	public Dictionary<int, Dictionary<long, CreatSoldierData>> AllCreatSoldierList = new Dictionary<int, Dictionary<long, CreatSoldierData>>();
	
	
	public Listener SoldierDataListener = new Listener();
	/// <summary>
	/// Event codes passed to CallAllFun, each with its own payload: Add and fast send the building
	/// id, Del and Num send a cutdowndata, and Lv sends the UserSoldier that changed.
	/// </summary>
	public enum ListenerTpye
	{
		Add,		// 增加士兵队列
		Del,		// 减少士兵队列
		Lv,			// 升级
		Num,
		fast,
	}

	// 创建士兵数据
	public class CreatSoldierData
	{
		public	long	lSoldierDefid;
		public int iNum;
		public int iOneTime;
		public CreatSoldierData()
		{
		}
		
		public void ReSet()
		{
			lSoldierDefid = 0;
			iNum = 0;
			iOneTime = 0;
		}
	}
	public Dictionary<long, UserSoldier> UserSoldierDataList = new Dictionary<long, UserSoldier>();
	// 解析服务器发过来的数据
	public void InitUserSoldierData(byte[] b)
	{
 		MemClass mem = new MemClass(b);
		synData.SynUserSoldier g;
		g.i64DefID = 0;
		g.iCount = 0;
		g.iLv = 0;
   
		int n = b.Length / Marshal.SizeOf(g.GetType());
		for (int i = 0; i < n; i++)
		{
			g = (synData.SynUserSoldier)mem.getObject(g.GetType());
			UserSoldier sldierData = new UserSoldier();
			sldierData.lDefID = g.i64DefID;
			sldierData.iCount = g.iCount;
			sldierData.iLv = g.iLv;

   			UserSoldierDataList.Add(g.i64DefID, sldierData);
			Client.print("InitUserSoldierData " + g.i64DefID + "," + g.iCount + "," + g.iLv);
			
		}
	}
	
	public class UserSoldier
	{
		public long lDefID;
		public int iCount;
		public int iLv;
		
		public UserSoldier()
		{
		}
	}
	
 	/// <summary>
 	/// The buffer holds groups, each made of an int building id, an int record count, then that
 	/// many SynSoldierQueue records. Reading stops once fewer than 8 bytes (two ints) remain.
 	/// </summary>
 	public void InitSoldierCreateQueueData( byte[] b)
	{
		MemClass mem = new MemClass(b);
		synData.SynSoldierQueue g;
		g.i64DefID = 0;
		g.iCount = 0;
   
		g.iOverSecond = 0;
		
		
		int id = 0;
		
		while( mem.isEnoughRead( Marshal.SizeOf( id.GetType()) * 2) == true) // id int + count  int
		{
		
			int id2 = mem.getInt();
			int n = mem.getInt();

			
			Client.print("_______________________________________________________");
			Client.print("InitSoldierCreateQueueData id=" + id2 +",count=" + n);
			for (int j = 0; j < n; j++)
			{
			
				g = (synData.SynSoldierQueue)mem.getObject(g.GetType());
				
				// Each record goes through AddCreatSoldier, so each one also fires an Add event
				// for its building.
				AddCreatSoldier(id2, g.i64DefID, g.iCount);
					//  iOverSecond暂时不用，队列算每个士兵消耗时间倒计时
				Client.print( g.i64DefID + "," + g.iCount + "," +g.iOverSecond  );
			}
			
			Client.print("_______________________________________________________");
		}
		
	}
	
	/// <summary>
	/// If lv is above 0, the count is returned only when the stored level reaches lv: with level 2
	/// stored, lv 3 gives 0 and lv 2 gives the count. If lv is 0 or less, the level is not checked;
	/// an unknown id gives 0.
	/// </summary>
	public int GetSolierNumById(int defId, int lv)
	{
		int number = 0;
		if (UserSoldierDataList.ContainsKey(defId))
		{
			UserSoldier soldier = UserSoldierDataList[defId];
			if (lv > 0)
			{
				if (soldier.iLv >= lv)
				{
					number = soldier.iCount;
				}
			}
			else
			{
				number = soldier.iCount;
			}
		}
		
		return number;
	}
    public int GetAllSolierNum()
    {
        int number = 0;
        if (UserSoldierDataList.Count == 0)
        {
            return number;
        }
        foreach(UserSoldier soldier in UserSoldierDataList.Values)
        {
            int soldierNum = soldier.iCount;
            number += soldierNum;
        }
        return number;
    }
	
	//获取某地点已创建的所有士兵数量
	public int GetAllCreatSolierNum()
	{
		int number = 0;
		if (AllCreatSoldierList.Count == 0)
		{
			return number;
		}
		foreach (Dictionary<long, CreatSoldierData> soldier in AllCreatSoldierList.Values)
		{ 
			foreach (CreatSoldierData data in soldier.Values)
			{
				int soldierNum = 0;
				soldierNum = data.iNum;
				number += soldierNum;
			}
		}
		return number;
	}
	
	//获取某地点已创建的所有士兵时间
	public int GetAllCreatSolierTime()
	{
		int number = 0;
		if (AllCreatSoldierList.Count == 0)
		{
			return number;
		}
		foreach (Dictionary<long, CreatSoldierData> soldier in AllCreatSoldierList.Values)
		{
			foreach (CreatSoldierData data in soldier.Values)
			{
				int soldierTime = 0;
				soldierTime = data.iOneTime;
				number += soldierTime;
			}
		}
		return number;
	}
	
	/// <summary>
	/// Unknown ids report level 1, which the population and time getters then use to build their
	/// table key.
	/// </summary>
	public int GetSoldierLvById(long id)
	{
		int num = 1;
		if (UserSoldierDataList.ContainsKey(id))
		{
			num = UserSoldierDataList[id].iLv;
		}
		return num;
	}

    // 添加士兵队列, num表示要加的数量
	public void AddCreatSoldier( int _buildId, long defid, int num)
	{
		int timetoCreat = 0;
		
		if ( AllCreatSoldierList.Count == 0 )
		{
			CreatSoldierData data = new CreatSoldierData();
			
			data.lSoldierDefid = defid;
			data.iOneTime = timetoCreat;
			data.iNum = num;
			
			Dictionary<long, CreatSoldierData> tempdata = new Dictionary<long, CreatSoldierData>();
			tempdata.Add(defid, data);
			
			AllCreatSoldierList.Add(_buildId, tempdata);
			
		}
		else if ( AllCreatSoldierList.ContainsKey(_buildId)== true)
		{
			Dictionary<long, CreatSoldierData> tempdata = AllCreatSoldierList[_buildId];
			if ( tempdata.ContainsKey(defid) == true )
			{
				int count = tempdata[defid].iNum;
				int total = count + num;
				tempdata[defid].iNum = total;
			}
			else
			{
				CreatSoldierData data = new CreatSoldierData();
			
				data.lSoldierDefid = defid;
				data.iOneTime = timetoCreat;
				data.iNum = num;
				
				tempdata.Add(defid, data);
				
				
				AllCreatSoldierList[_buildId] = tempdata;
			}
			
		}
		else
		{
			Dictionary<long, CreatSoldierData> tempdata = new Dictionary<long, CreatSoldierData>();
			
			CreatSoldierData data = new CreatSoldierData();
			
			data.lSoldierDefid = defid;
			data.iOneTime = timetoCreat;
			data.iNum = num;
			
			tempdata.Add(defid, data);
			
			AllCreatSoldierList.Add(_buildId, tempdata);
			
		}
		
			SoldierDataListener.CallAllFun( _buildId , (int)ListenerTpye.Add );	
		
	}
	
    // 回退士兵队列
	public void CutDownSoldier(int _buildId, long defid, int num)
	{
		
		if ( AllCreatSoldierList.ContainsKey(_buildId) && AllCreatSoldierList[_buildId].ContainsKey(defid))
		{
			Dictionary<long, CreatSoldierData> tempdata = AllCreatSoldierList[_buildId];
			// The count is clamped at 0.
			int count = tempdata[defid].iNum;
			int total = count - num;
			if (total <= 0)
			{
				total = 0;
			}
			
			tempdata[defid].iNum = total;
			
		}

		cutdowndata senddata;
		senddata = new cutdowndata();
		senddata.id = _buildId;
		// When the building or entry is missing, listeners receive an empty entry (count 0) after
		// nothing has changed.
		senddata.data = (AllCreatSoldierList.ContainsKey(_buildId) && AllCreatSoldierList[_buildId].ContainsKey(defid)) ? AllCreatSoldierList[_buildId][defid] : new CreatSoldierData { lSoldierDefid = defid };
			SoldierDataListener.CallAllFun( senddata , (int)ListenerTpye.Del );	
		
	}
	
	/// <summary>
	/// Payload for Del and Num events. Only ChgSoldierNum fills num and defId; CutDownSoldier
	/// leaves them 0.
	/// </summary>
	public struct cutdowndata
	{
		public int id;
		public CreatSoldierData data;
		public int num;
		public long defId;
	}
    // 改变士兵等级
	public void ChgSoldierLv(int _buildId, long defid, int _level)
	{
		UserSoldier s = null;
		if (UserSoldierDataList.ContainsKey(defid))
		{
			s = UserSoldierDataList[defid];
			if (_level > 0)
			{
				s.iLv = _level;
			}
			UserSoldierDataList[defid] = s;
		}
		else
		{
			int _num = 0;
			s = new UserSoldier();
			s.lDefID = defid;
			s.iLv = _level;
			s.iCount = _num;
			UserSoldierDataList.Add(defid, s);
		}
		
		SoldierDataListener.CallAllFun(s, (int)ListenerTpye.Lv);
		
	}
    // 改变士兵数量
	public void ChgSoldierNum(int buildId, long defid, int num)
	{
		UserSoldier s = null;
		int l  = 1; // 设为一级 UserSoldier s
		if (UserSoldierDataList.ContainsKey(defid))
		{
			s = UserSoldierDataList[defid];
			if (num >= 0)
			{
				s.iCount += num;
			}
			UserSoldierDataList[defid] = s;
		}
		else
		{
			s = new UserSoldier();
			s.lDefID = defid;
			s.iCount = num;
			s.iLv = l;
			UserSoldierDataList.Add(defid, s);
		}
		
		if (AllCreatSoldierList.ContainsKey(buildId))
		{
			if ( AllCreatSoldierList [buildId].ContainsKey ( defid ))
			{
				
				int count = AllCreatSoldierList[buildId][defid].iNum;
				if ( count > 0 )
				{
					AllCreatSoldierList[buildId][defid].iNum = count - num;
					if(AllCreatSoldierList[buildId][defid].iNum < 0)
					{
						AllCreatSoldierList[buildId].Remove(defid);
					}
				}
			}
		}

		cutdowndata senddata;
		senddata = new cutdowndata();
		senddata.id = buildId;
		// An empty entry (count 0) if the building or entry is missing, including when the entry
		// was just removed above.
		senddata.data = (AllCreatSoldierList.ContainsKey(buildId) && AllCreatSoldierList[buildId].ContainsKey(defid)) ? AllCreatSoldierList[buildId][defid] : new CreatSoldierData { lSoldierDefid = defid };
		senddata.num = num;
		senddata.defId = defid;
		SoldierDataListener.CallAllFun(senddata, (int)ListenerTpye.Num);
	}
    // 清空某地点创建士兵
	public void ClearCreateSoliderList(int buildId, long defid)
	{
		if (AllCreatSoldierList.ContainsKey(buildId))
		{
			if (AllCreatSoldierList[buildId].ContainsKey(defid))
			{
				int count = AllCreatSoldierList[buildId][defid].iNum;
				// Entries still holding soldiers are left alone; only empty ones are dropped. No
				// event is fired here.
				if ( count > 0 )
				{
					return;
				}
				else if ( AllCreatSoldierList[buildId].Count < 2 )
				{
					AllCreatSoldierList[buildId].Clear();
				}
				else
				{
					 AllCreatSoldierList[buildId].Remove( defid );
				}
			}
		}
	}
	
	// 清空某地点创建的所有士兵
	public void ClearAllCreateSolider(int _BulidId)
	{
		Dictionary<long, CreatSoldierData> buildData;
		// The building key stays, mapped to an empty map. The fast event fires even if the
		// building was unknown.
		if (AllCreatSoldierList.TryGetValue(_BulidId, out buildData))
		{
			buildData.Clear();
		}
		
		SoldierDataListener.CallAllFun(_BulidId, (int)ListenerTpye.fast);
	}
    // 当前已使用的人口总数
	public int GetUsedHomeSpace()
	{
		int used = 0;
		if (UserSoldierDataList.Count < 1)
		{
			return 0;
		}
		
		// For each owned soldier, the population per unit comes from the table row defid * 100 +
		// level; defid 12 at level 3 uses row 1203. That value is multiplied by the count and
		// added to the total.
		foreach (long l in UserSoldierDataList.Keys)
		{
			UserSoldier _data = new UserSoldier();
			_data = UserSoldierDataList[l];
			long _signData= _data.lDefID;
			int _signLv = _data.iLv;
			int _signNum = _data.iCount;

			long _defid = _signData * 100 + _signLv;
				int _space = 0;
				UnityXmlNote _tempdata = Client.GetDB().CHARACTERSR.Get(_defid);
				_space = _tempdata.GetInt("Population");
			int _number = _space * _signNum;
			used += _number;

		}
		
		
		return used;
	}

    // 已创建某地点需要的人口总数
	public int GetNeedHomeSpace(int _bulidId)
	{
		int used = 0;
		Dictionary<long, CreatSoldierData> buildData = new Dictionary<long, CreatSoldierData>();
		if (AllCreatSoldierList.ContainsKey(_bulidId))
		{
			buildData = AllCreatSoldierList[_bulidId];
			foreach (long l in buildData.Keys)
			{
                CreatSoldierData _data = new CreatSoldierData();
                _data = buildData[l];
				long _defid = _data.lSoldierDefid;
				if(_defid < 1)
				{
					return 0;
				}
				int _num = _data.iNum;
                int _level = GetSoldierLvById(_defid);
				long _id = _defid * 100 + _level;
                    int _space = 0;
                    UnityXmlNote _tempdata = Client.GetDB().CHARACTERSR.Get(_id);
                    _space = _tempdata.GetInt("Population");
				int _number = _space * _num;
				used += _number;
			}
		}
		return used;
	}

    // 已创建某地点需要的时间
	public int GetNeedAllTime(int _bulidId)
	{
		int used = 0;
		Dictionary<long, CreatSoldierData> buildData = new Dictionary<long, CreatSoldierData>();
		if (AllCreatSoldierList.ContainsKey(_bulidId))
		{
			buildData = AllCreatSoldierList[_bulidId];
			foreach (long l in buildData.Keys)
			{
				CreatSoldierData _data = new CreatSoldierData();
				_data = buildData[l];
				long _defid = _data.lSoldierDefid;
				if(_defid < 1)
				{
					return 0;
				}
				int _num = _data.iNum;
				int _level = GetSoldierLvById(_defid);
				long _id = _defid * 100 + _level;
					int _time = 0;
					UnityXmlNote _tempdata = Client.GetDB().CHARACTERSR.Get(_id);
					_time = _tempdata.GetInt("TrainingTime");
				int _number = _time * _num;
				used += _number;
			}
		}
		return used;
	}


	/// <summary>
	/// Reverses the table key: 1203 / 100 gives 12; the level part is dropped by integer division.
	/// </summary>
	static public long GetSoldierDefId(long i64DefId)
	{
		return i64DefId/100;
	}
	
	
	//设置需要回退的士兵数量
	public void SetCutDownSolider(Dictionary<long, UserSoldier> CutSoldierDataList)
	{
		if ( CutSoldierDataList.Count < 1 )
			return;
		
		foreach ( long l in CutSoldierDataList.Keys )
		{
			UserSoldier data = CutSoldierDataList [l];
			int num =data.iCount;
			long defid = data.lDefID;
			if (UserSoldierDataList.ContainsKey(defid))
			{
				UserSoldier _data = UserSoldierDataList[defid];
				_data.iCount = _data.iCount - num;
				if ( _data.iCount < 0 )
				{
					_data.iCount = 0;
				}
			}
		}
	}
}
