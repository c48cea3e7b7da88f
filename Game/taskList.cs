/*
 * Shows the current task in a panel that can be collapsed. SetAllTaskData is the entry point: it
 * clears the labels, ignores null or ended tasks and triggers the guide for a newly seen task id.
 * It then reads the task's TASK table row. GetFinishAsk picks the requirement column that drives
 * the progress count, GetCurCount reads the player's current value for it, and GetTaskType,
 * GetTaskTypeName and GetTaskNum build the text put into the description. UpDateTaskData bumps
 * counters in the cached task and redraws. TaskDBData is assigned in Start, so every lookup relies
 * on Start having run.
 */
using UnityEngine;

public class taskList : MonoBehaviour {

	public GameObject mJia;
	public GameObject mJian;
	public GameObject mInfoParent;
	public UILabel mInfo;
	public UILabel mCount;
	public UILabel mName;

	/// <summary>
	/// Id of the task last shown; a different id in SetAllTaskData triggers OpenGuideByTaskId.
	/// </summary>
	private long I64DefId;
	private int iIndex;
	/// <summary>
	/// Target value of the current requirement, reused by BackGetCurCount.
	/// </summary>
	private int iMaxCount;
	private UnityXml TaskDBData;

	/// <summary>
	/// Set as side effects of GetMapNameById and GetTaskTypeName for map tasks, then compared by
	/// UpDateTaskData.
	/// </summary>
	private int iMapId;
	private int iStar;
	/// <summary>
	/// Cached task whose counters UpDateTaskData increments before redrawing.
	/// </summary>
	private TaskData.TaskBaseData m_TaskBaseData;

	void Start () {
		TaskDBData = Client.GetDB().TASK;

	}

    private UnityXmlNote GetDataInTaskDB(long defId)
    {
        UnityXmlNote _structXmlNote = TaskDBData.Get(defId);
        if (_structXmlNote == null)
        {
            return null;
        }
		
        return _structXmlNote;
    }

	public void SetAllTaskData(TaskData.TaskBaseData _taskData)
	{
		ClearTaskData();
		if(_taskData == null)
		{
			return;
		}
		if(_taskData.bEnd == true)
		{
			return;
		}
		m_TaskBaseData = _taskData;
		// Comparing before assigning makes the guide fire once per new task id, not on every
		// redraw.
		if(I64DefId != _taskData.iDefID)
		{
			I64DefId = _taskData.iDefID;
			OpenGuideByTaskId(true);
		}
		SetHide(true);

		iIndex = 0;
		I64DefId = _taskData.iDefID;
		UnityXmlNote TaskDataNote = GetDataInTaskDB(I64DefId);
		int nameTid = TaskDataNote.GetInt("TID");
		int nextTaskInfo = TaskDataNote.GetInt("InfoTID");
		
		// iIndex is zeroed just above, so the requirement column is recomputed on every call.
		if(iIndex == 0)
		{
			iIndex = GetFinishAsk(I64DefId);
		}
		// The chosen column's value is the target, e.g. a money column holding 5000 gives a target
		// of 5000.
		iMaxCount = TaskDataNote.GetValueByIndex(iIndex);
		int iCurCount = 0;
		iCurCount = GetCurCount(iIndex,_taskData);

		int _type = GetTaskType(TaskDataNote);
		string _name = GetTaskTypeName(_type,TaskDataNote);
		string _num = GetTaskNum(_type,TaskDataNote);
		// The value is "count,name". A count of "0" or a positive column 20 leaves just the name,
		// e.g. a money task of 5000 yields "5000," followed by the money text.
		string _value = _num+","+_name;
		if(_num=="0")
		{
			_value = _name;
		}
		if(TaskDataNote.GetValueByIndex(20)>0)
		{
			_value = _name;
		}
		string nextTaskIDName = Client.GetReplaceString( Client.GetLanguageById(nextTaskInfo),_value );

		mName.text = Client.GetLanguageById(nameTid);
		mInfo.text = nextTaskIDName;
		
		SetCountShow(iCurCount,iMaxCount);
		// Once the count reaches the target, the count just written is cleared along with the name
		// and info.
		if(iCurCount >= iMaxCount)
		{
			ClearTaskData();
		}
		// Cleared after every shown task, after OpenGuideByTaskId above has already checked it.
		Client.GetUser().g_bIsGuideBegin = false;
	}

	public void SetCountShow(int cur,int max)
	{
		string _max = Client.GetNumType(max);
		string _cur =  Client.GetNumType(cur);
		string count = _cur+"/"+_max;
		mCount.text = count;
	}


	public int GetCurCount(int index,TaskData.TaskBaseData _taskData)
	{
		int result = 0;
		UnityXmlNote TaskDataNote = GetDataInTaskDB(I64DefId);

		// index is the column chosen by GetFinishAsk. Currency and level columns read live player
		// values, while PVE score and speed-up columns read counters kept in the task data.
		switch(index)
		{
			case (int)TaskData.TaskNeedData.USERMONEY:
				result = Client.GetMoney();
				break;
			case (int)TaskData.TaskNeedData.USERCOIN:
				result = Client.GetCoin();
				break;
			case (int)TaskData.TaskNeedData.USERRES:
				result = Client.GetResource();
				break;
			case (int)TaskData.TaskNeedData.USERLV:
				result = Client.GetLevel();
				break;
			case (int)TaskData.TaskNeedData.USERPVESCORE:
				result = _taskData.iMapCount;
				break;
			case (int)TaskData.TaskNeedData.ARMYLV:
				// Columns 15, 16 and 17 give the soldier id, a flag and the needed level. With the
				// flag below 1 the soldier's level is used in place of the count of soldiers at
				// that level.
				int nDefId = TaskDataNote.GetValueByIndex(15);
				int iNeedLv = 0;
				iNeedLv = TaskDataNote.GetValueByIndex(17);
				int nIsALlArmyLv = TaskDataNote.GetValueByIndex(16);
				result = GetSoldierNum(nDefId,iNeedLv);
				if(nIsALlArmyLv < 1)
				{
					result = GetSoldierLv(nDefId);
				}
				break;
			case (int)TaskData.TaskNeedData.BUILDLV:
				int nIdBulidId = TaskDataNote.GetValueByIndex(18);
				int nBulidIdLv = 0;
				nBulidIdLv = TaskDataNote.GetValueByIndex(20);

				// The building id comes from column 18 and the level from column 20. With a level
				// but building id 0, the result collapses to 1 if any matching building exists and
				// 0 otherwise; in every other case it is the count itself.
				if(nBulidIdLv > 0 && nIdBulidId == 0)
				{
					if(GetBulidIdNum(nIdBulidId,nBulidIdLv) > 0)
					{
						result = 1;
					}
				}
				else
				{
					result = GetBulidIdNum(nIdBulidId,nBulidIdLv);

				}
				break;
			case (int)TaskData.TaskNeedData.BUILDMAX:
				int nId = TaskDataNote.GetValueByIndex(18);
				result = GetBulidMaxLv(nId);
				break;
			case (int)TaskData.TaskNeedData.QUICKEN_TASK:
			// Both speed-up types read the same counter, which UpDateTaskData increments for
			// QUICKEN_TASK.
			case (int)TaskData.TaskNeedData.QUICKEN:
				result = _taskData.iQuickenCount;
				break;
		}


		return result;
	}

	public int GetFinishAsk(long defId)
	{
		int result = 0;	
		int armyLv = 0;
		int armyStarLv = 0;
		UnityXmlNote TaskDataNote = GetDataInTaskDB(defId);
		// Every column from USERMONEY up to END is scanned, and the last positive one outside the
		// excluded set wins.
		for(int i = (int)TaskData.TaskNeedData.USERMONEY;i<(int)TaskData.TaskNeedData.END;i++)
		{
			int nGetInt = TaskDataNote.GetValueByIndex(i);
			if(nGetInt>0)
			{
				
				if(i != (int)TaskData.TaskNeedData.PVEPOINT
				   && i != (int)TaskData.TaskNeedData.MAPSTAR
				   && i != (int)TaskData.TaskNeedData.ARMYID
				   && i != (int)TaskData.TaskNeedData.BUILDID 
				   && i != (int)TaskData.TaskNeedData.QUICKEN_TASK)
				{
					result = i;
					if(i == (int)TaskData.TaskNeedData.ARMYLV)
					{
						armyLv = nGetInt;
					}
					if(i == (int)TaskData.TaskNeedData.ARMYSTARLV)
					{
						armyStarLv = nGetInt;
					}
				}
			}
		}
		// When both army level and army star level are set, ARMYLV wins even if ARMYSTARLV came
		// later in the scan.
		if(armyLv > 0 && armyStarLv > 0)
		{
			result = (int)TaskData.TaskNeedData.ARMYLV;
		}
		return result;
	}

	public void BackGetCurCount(int count)
	{
		SetCountShow(count,iMaxCount);
	}



	public void SetHide(bool isHide)
	{
		// Only z changes: true keeps the info at z 0 with mJian shown, false moves it to z 20000
		// with mJia shown.
		float x = mInfoParent.transform.localPosition.x;
		float y = mInfoParent.transform.localPosition.y;
		Vector3 pos = new Vector3(x,y,0);
		if(isHide)
		{
			mJia.SetActive(false);
			mJian.SetActive(true);
			mInfoParent.transform.localPosition = pos;
		}
		else
		{
			mJia.SetActive(true);
			mJian.SetActive(false);
			pos.z = 20000;
			mInfoParent.transform.localPosition = pos;
		}
	}

	public int GetTaskType(UnityXmlNote _UnityXmlNote)
	{
		int result = 0;
		// Same scan as GetFinishAsk but with a different excluded set, so the display type can
		// differ from the progress column.
		for(int i = (int)TaskData.TaskNeedData.USERMONEY;i<(int)TaskData.TaskNeedData.END;i++)
		{
			int nGetInt = _UnityXmlNote.GetValueByIndex(i);
			if(nGetInt>0)
			{
				if(i != (int)TaskData.TaskNeedData.MAPSTAR
				   && i != (int)TaskData.TaskNeedData.USERPVESCORE
				   && i != (int)TaskData.TaskNeedData.ARMYLV
				   && i != (int)TaskData.TaskNeedData.ARMYSTARLV
				   && i != (int)TaskData.TaskNeedData.BUILDLV
				   && i != (int)TaskData.TaskNeedData.BUILDMAX
				   && i != (int)TaskData.TaskNeedData.QUICKEN)
				{
					result = i;
				}
			}
		}
		return result;
	}

	public string GetTaskTypeName(int _type,UnityXmlNote _UnityXmlNote)
	{
		string result = string.Empty;
		int value = _UnityXmlNote.GetValueByIndex(_type);
		// Map tasks append their MAPSTAR value and store it in iStar. Soldier tasks append a
		// nonzero star level, and building tasks append a nonzero BUILDMAX value.
		switch(_type)
		{
		case (int)TaskData.TaskNeedData.USERMONEY:
			result = Client.GetLanguageById(528);
			break;
		case (int)TaskData.TaskNeedData.USERCOIN:
			result = Client.GetLanguageById(529);
			break;
		case (int)TaskData.TaskNeedData.USERRES:
			result = Client.GetLanguageById(530);
			break;
		case (int)TaskData.TaskNeedData.USERLV:
			result = string.Empty;
			break;
		case (int)TaskData.TaskNeedData.PVEPOINT:
			result = GetMapNameById(value);
			int Star = _UnityXmlNote.GetValueByIndex((int)TaskData.TaskNeedData.MAPSTAR);
			result = result+","+Star;
			iStar = Star;
			break;
		case (int)TaskData.TaskNeedData.ARMYID:
			result = GetSoliderNameById(value);
			int starLv = 0;
			starLv = _UnityXmlNote.GetValueByIndex((int)TaskData.TaskNeedData.ARMYSTARLV);
			if(starLv != 0)
			{
				result = result+","+starLv;
			}
			break;
		case (int)TaskData.TaskNeedData.BUILDID:
			result = GetBulidNameById(value);
			int buildLv = 0;
			buildLv = _UnityXmlNote.GetValueByIndex((int)TaskData.TaskNeedData.BUILDMAX);
			if(buildLv != 0)
			{
				result = result+","+buildLv;
			}
			break;
		case (int)TaskData.TaskNeedData.QUICKEN_TASK:
			break;
		}


		return result;
	}

	public string GetTaskNum(int _type,UnityXmlNote _UnityXmlNote)
	{
		string result = string.Empty;
		int value = 0;
		// Id types take their count from a paired column: PVEPOINT from USERPVESCORE, ARMYID from
		// ARMYLV, BUILDID from BUILDLV and QUICKEN_TASK from QUICKEN.
		switch(_type)
		{
		case (int)TaskData.TaskNeedData.USERMONEY:
			value = _UnityXmlNote.GetValueByIndex(_type);
			result = value.ToString();
			break;
		case (int)TaskData.TaskNeedData.USERCOIN:
			value = _UnityXmlNote.GetValueByIndex(_type);
			result = value.ToString();
			break;
		case (int)TaskData.TaskNeedData.USERRES:
			value = _UnityXmlNote.GetValueByIndex(_type);
			result = value.ToString();
			break;
		case (int)TaskData.TaskNeedData.BUILDMAX:
			value = _UnityXmlNote.GetValueByIndex(_type);
			result = value.ToString();
			break;
		case (int)TaskData.TaskNeedData.PVEPOINT:
			value = _UnityXmlNote.GetValueByIndex((int)TaskData.TaskNeedData.USERPVESCORE);
			result = value.ToString();
			break;
		case (int)TaskData.TaskNeedData.ARMYID:
			value = _UnityXmlNote.GetValueByIndex((int)TaskData.TaskNeedData.ARMYLV);
			result = value.ToString();
			break;
		case (int)TaskData.TaskNeedData.BUILDID:
			value = _UnityXmlNote.GetValueByIndex((int)TaskData.TaskNeedData.BUILDLV);
			result = value.ToString();
			break;
		case (int)TaskData.TaskNeedData.QUICKEN_TASK:
			value = _UnityXmlNote.GetValueByIndex((int)TaskData.TaskNeedData.QUICKEN);
			result = value.ToString();
			break;
		}
		

		return result;
	}
	
	
	public string GetMapNameById(int mapId)
	{
		string PointName = string.Empty;
		UnityXmlNote _UnityXmlNote = Client.GetDB().PVEMAP.Get(mapId);
		// iMapId is stored even when the lookup fails.
		iMapId = mapId;
		
		if(_UnityXmlNote == null)
		{
			return PointName;
		}
		int nTID = _UnityXmlNote.GetInt("DesignationID");
		
		PointName = Client.GetLanguageById(nTID);
		return PointName;
	}

	public string GetSoliderNameById(int soldierId)
	{
		// Table ids are the given id times 100 plus 1, e.g. 12 becomes 1201; the building lookup
		// below uses the same scheme.
		int defid = soldierId*100+1;
		string SoliderName = string.Empty;
		UnityXmlNote _UnityXmlNote = Client.GetDB().CHARACTERSR.Get(defid);
		
		if(_UnityXmlNote == null)
		{
			return SoliderName;
		}
		int nTID = _UnityXmlNote.GetInt("TID");
		
		SoliderName = Client.GetLanguageById(nTID);
		SoliderName ="<"+SoliderName+">";
		return SoliderName;
	}

	public string GetBulidNameById(int bulidId)
	{
		int defid = bulidId*100+1;
		string bulidName = string.Empty;
		UnityXmlNote _UnityXmlNote = Client.GetDB().BUILDDATADB.Get(defid);
		
		if(_UnityXmlNote == null)
		{
			return bulidName;
		}
		int nTID = _UnityXmlNote.GetInt("TID");
		
		bulidName = Client.GetLanguageById(nTID);
		return bulidName;
	}


	public int GetSoldierLv(int soldierId)
	{
		int result = 0;
		
		result = Client.GetUser().GetUserData().GetSoldierData().GetSoldierLvById(soldierId);
		
		return result;
	}

	public int GetSoldierNum(int soldierId,int lv)
	{
		int result = 0;		
		result = Client.GetUser().GetUserData().GetSoldierData().GetSolierNumById(soldierId,lv);
		
		return result;
	}
	public int GetBulidIdNum(int bulidId,int lv)
	{
		int result = 0;		
		result = Client.GetUser().GetUserData().GetBulidData().GetBuildNumByDefId(bulidId,lv,false);
		
		return result;
	}
	public int GetBulidMaxLv(int bulidId)
	{
		int result = 0;		
		result = Client.GetUser().GetUserData().GetBulidData().GetBulidMaxLv(bulidId, false);
		
		return result;
	}


	public void UpDateTaskData(int _type,int _id,int _count)
	{
		switch(_type)
		{
		case (int)TaskData.TaskNeedData.USERMONEY:

			break;
		case (int)TaskData.TaskNeedData.USERCOIN:

			break;
		case (int)TaskData.TaskNeedData.USERRES:

			break;
		case (int)TaskData.TaskNeedData.USERLV:

			break;
		case (int)TaskData.TaskNeedData.PVEPOINT:
			// A map clear counts only for the map named in the task text and only with a star
			// result of at least iStar; m_TaskBaseData has to have been set by SetAllTaskData
			// first.
			if(iMapId == _id && _count >= iStar)
			{
				m_TaskBaseData.iMapCount++;
			}
			break;
		case (int)TaskData.TaskNeedData.ARMYID:

			break;
		case (int)TaskData.TaskNeedData.BUILDID:

			break;
		case (int)TaskData.TaskNeedData.QUICKEN_TASK:
			m_TaskBaseData.iQuickenCount++;
			break;
		}
		SetAllTaskData(m_TaskBaseData);
	}

	public void OpenGuideByTaskId(bool istasklist)
	{
		int guideId = 0;
		long eDefId = I64DefId;

		// Only these task ids have a guide; any other leaves guideId 0 and nothing happens.
		switch(eDefId)
		{
		case 100001:
			guideId = 1;
			break;
		case 100002:
			guideId = 7;
			break;
		case 100003:
			guideId = 13;
			break;
		case 100004:
			guideId = 503;
			break;
		case 100005:
			guideId = 18;
			break;
		case 100007:
			guideId = 25;
			break;
		case 100009:
			guideId = 33;
			break;
		case 100020:
			guideId = 63;
			break;
		case 100027:
			guideId = 508;
			break;
		case 100038:
			guideId = 78;
			break;
		default:
			break;
		}
		if(guideId != 0)
		{
			Client.GetUser().g_iGuideId = guideId;
			// From the task list the guide shows only while g_bIsGuideBegin is set, and showing it
			// clears the flag; called from elsewhere, it shows every time.
			if(Client.GetUser().g_bIsGuideBegin && istasklist)
			{
				Client.GetUser().g_bIsGuideBegin = false;
				Client.GetOpMap().GetComponent<Guide_UI>().SetGuideShow(guideId);
			}
			if(!istasklist)
			{
				Client.GetOpMap().GetComponent<Guide_UI>().SetGuideShow(guideId);
			}
		}

	}
	public void ClearTaskData()
	{
		mName.text = string.Empty;
		mInfo.text = string.Empty;
		mCount.text = string.Empty;
	}
}
