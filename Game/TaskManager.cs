/*
 * Applies server task changes to the user's TaskData and routes the resulting TaskData events to
 * the task panels. TaskModifyMsg appends (type, def id) pairs from the message buffer to
 * AllTaskOperate and, when no run is in progress, starts DisposeTaskMsg at index 0. Types 2
 * (delete) and 4 (reset) are applied, marked bIsTip and followed at once by the next entry; types
 * 1 (add) and 3 (end) and any other type stop the run after applying with bIsOpeerateIng still
 * set, so going on needs another call to DisposeTaskMsg, with iTaskIndex holding the entry
 * reached.
 */
using UnityEngine;
using System.Collections;
using System.Runtime.InteropServices;

public class TaskManager : MonoBehaviour {
	/// <summary>
	/// Index of the entry DisposeTaskMsg looked at last.
	/// </summary>
	public int iTaskIndex;
	/// <summary>
	/// True while a run through AllTaskOperate is in progress; it stops TaskModifyMsg from starting
	/// a second run.
	/// </summary>
	private bool bIsOpeerateIng = false;
	/// <summary>
	/// Entries stay in the list; those with bIsTip set are skipped when a run passes them again.
	/// </summary>
	public ArrayList AllTaskOperate = new ArrayList();
	/// <summary>
	/// One queued change: its type code, task def id, and whether it has already been handled.
	/// </summary>
	public class TaskOperate{
		public int iDefId;
		public int iType;
		public bool bIsTip;
	}
	
	
	public enum TaskType{
		//以下为各种任务初始化参数意义的说明与定义：
		Gold=8,//（{金币消耗}）init1=数量，init2=0      达到{init1}的金币消耗临时任务任务完成
		Elixir=9,//（{圣水消耗}）init1=数量，init2=0    达到{init1}的圣水消耗临时任务任务完成
		Prestige=10,//（{名望获得}）init1=数量，init2=0     达到{init1}的名望获得临时任务任务完成
		CompleteLv=11,//（{攻打指定关卡}）init1=关卡ID，init2=0          战斗，使得指定的关卡通关则任务完成
		CheckID=12,//（{指定关卡达标}）init1=关卡ID，init2=信封值       战斗，使得指定的关卡获得更高的信封值则任务完成
		CheckLevel=13,//（{关卡达标计数}）init1=目标信封值，init2=0    战斗，使得关卡信封值达到或超过init1的每关卡计数
		CheckCount=14,//（{关卡达标总数}）init1=关卡总数，init2=目标信封值   战斗，使得关卡信封值达到或超过init2的不同关卡计数之和大于等于init1则任务完成
		SoldierID=15,//（{指定战士种类}）init1=战士ID           战斗，使用战士ID作为攻略部队的战士则任务完成
		Numbersoldiers=16,//（{指定种类战士计数}）init1=战士ID，init2=0     战斗，使用战士ID作为攻略部队的每个战士计数
		SoldierLv=17,//（{指定等级战士}）init1=战士ID，init2=目标等级     战斗，使用战士ID和等级都匹配的战士作为攻略部队的战士则任务完成
		BuildID=18,//（{指定种类设施}）init1=设施ID   战斗，拥有任意种类的设施ID作为自己攻略部队的设施而任务完成任务完成
		BuildNumber=19,//（{指定种类设施计数}）init1=设施ID，init2=0  战斗，用户拥有的高信封值关卡里设施ID的每一个设施都计数，而任务完成
		BuildLv=20,//（{指定等级设施}）init1=设施ID，init2=目标等级   战斗，使用设施ID和等级都匹配的设施作为攻略部队的设施则任务完成
		QuickenID=21,//（{快速生产指定战士}）init1=战士ID,init2=0  使用指定战士ID则任务完成
		QuickenCount=22//（{快速生产指定战士计数}）init1=战士ID,init2=0  使用指定战士ID则计数加1，达到init2个则任务完成
		
	}
	
	void Start () {
		GetTaskData().taskDataListener.AddListener(BackAddData,(int)TaskData.TaskDataType.TaskDataStructOne);
		GetTaskData().taskDataListener.AddListener(BackDelData, (int)TaskData.TaskDataType.TaskDataDelStruct);
		GetTaskData().taskDataListener.AddListener(BackEnd,(int)TaskData.TaskDataType.TaskDataEndStruct);
		GetTaskData().taskDataListener.AddListener(BackMapStar,(int)TaskData.TaskDataType.TaskDataUpMapStar);
		GetTaskData().taskDataListener.AddListener(BackMapCount,(int)TaskData.TaskDataType.TaskDataUpMapCount);
		GetTaskData().taskDataListener.AddListener(BackData,(int)TaskData.TaskDataType.TaskDataUpMapResult);
		GetTaskData().taskDataListener.AddListener(BackQuickenCount,(int)TaskData.TaskDataType.TaskDataQuickenCount);
		
		Client.GetIO ().AddCallBack (Protocol._MESSAGE_ID.TASK_MODIFY, TaskModifyMsg);
	}
	public TaskData GetTaskData()
	{
		return Client.GetUser().GetUserData().GetTaskData();
	}
	public void BackAddData(object _data)
	{
		TaskData.TaskDataStruct data = (TaskData.TaskDataStruct)_data;
		TaskData.TaskBaseData _taskdata = data.data;
		bool isInit = data.isInit;
		long defId = _taskdata.iDefID;
		// Def id / 100000 picks the task group, e.g. 100023 gives 1: those go to taskList, with a
		// TaskInform popup unless they come from initial loading; other groups go to TaskDaily
		// when it is open.
		int mainType = (int)(defId /100000);
		if (mainType == 1) 
		{
			if(!isInit)
			{
				Client.ShowPanel("TaskInform");
				Client.Find("TaskInform").GetComponent<TaskInform>().SetTypeAndData(true,defId);
			}
			Client.Find("taskList").GetComponent<taskList>().SetAllTaskData(_taskdata);
		}
		else
		{
			
			if(Client.Find("TaskDaily") != null)
				Client.Find("TaskDaily").GetComponent<TaskDaily>().AddTaskList(_taskdata);
		}
	}
	public void BackEnd(object _data)
	{
		TaskData.TaskBaseData _taskdata = (TaskData.TaskBaseData)_data;
		long defId =_taskdata.iDefID;
		Client.ShowPanel("TaskInform");
		Client.Find("TaskInform").GetComponent<TaskInform>().SetTypeAndData(false,defId);
		if(Client.Find("TaskDaily") != null)
			Client.Find("TaskDaily").GetComponent<TaskDaily>().CutTaskList(_taskdata.iDefID);
		
		
	}
	public void BackMapStar(object _data)
	{
		
	}
	public void BackMapCount(object _data)
	{
		
	}
	public void BackQuickenCount(object _data)
	{
		
	}
	public void BackData(object _data)
	{
		TaskData.TaskBaseData _taskdata = (TaskData.TaskBaseData)_data;
		if(Client.Find("TaskDaily") != null)
			Client.Find("TaskDaily").GetComponent<TaskDaily>().AddTaskList(_taskdata);
	}
	
	public void BackDelData(object _data)
	{
		// The payload here is a plain int def id, unlike the callbacks that receive TaskBaseData.
		int defId = (int)_data;
		if(Client.Find("TaskDaily") != null)
			Client.Find("TaskDaily").GetComponent<TaskDaily>().CutTaskList(defId);
		
	}
	
	public void TaskModifyMsg(IODefine.BodyData _data)
	{
		Protocol.Task.TaskModify msg = (Protocol.Task.TaskModify)_data.body;
		int iType;
		int iDef = 0;
		// Each entry is two 4-byte ints, so 8 bytes must remain; a shorter leftover at the end is
		// ignored.
		int iSize = Marshal.SizeOf(iDef.GetType())*2;
		MemClass mClass = new MemClass(msg._Task.szBuffer);
		while(mClass.isEnoughRead(iSize)) {
			// The type comes first, then the def id.
			iType = mClass.getInt();
			iDef = mClass.getInt();
			TaskOperate iOp = new TaskOperate();
			iOp.iDefId = iDef;
			iOp.iType = iType;
			AllTaskOperate.Add(iOp);
		}
		if (!bIsOpeerateIng) {
			int index = 0;
			bIsOpeerateIng = true;
			DisposeTaskMsg(index);
		}
	}
	
	public void DisposeTaskMsg(object _data){
		// Example: entries [type 2, type 1] delete at index 0, mark it, move on to 1, then add and
		// return with the run still flagged as in progress.
		int iNowIndex = (int)_data;
		iTaskIndex = iNowIndex;
		if (iNowIndex >= AllTaskOperate.Count) {
			bIsOpeerateIng = false;
			return;
		}
		
		TaskOperate _op = (TaskOperate)AllTaskOperate[iNowIndex];
		int _type = _op.iType;
		bool _istip = _op.bIsTip;
		int _id = _op.iDefId;
		if(_istip){
			iNowIndex++;
			DisposeTaskMsg(iNowIndex);
			return;
		}
		else {
			if(_type == 1){
				AddTask(_id);
				return;
			}else if(_type == 2){
				DelTask(_id);
				_op.bIsTip = true;
				iNowIndex++;
				DisposeTaskMsg(iNowIndex);
				return;
			}else if(_type == 3){
				EndTask(_id);
				return;
			}else if(_type == 4){
				RetTask(_id);
				_op.bIsTip = true;
				iNowIndex++;
				DisposeTaskMsg(iNowIndex);
				return;
			}else{
				return;
			}
		}
	}
	public void AddTask(int _defid){
		// New tasks start with zero in the three extra fields.
		GetTaskData().AddTaskData(_defid,0,0,0);		
	}
	public void DelTask(int _defid) {
		GetTaskData().DelTaskData(_defid);
	}
	public void EndTask(int _defid) {
		GetTaskData().SetEnd(_defid,true);
	}
	public void RetTask(int _defid) {
		GetTaskData().Reset(_defid);
	}
	
	/// <summary>
	/// Forwards progress to the taskList panel; FiightEndUI calls it with type 12, the map id and
	/// its stars.
	/// </summary>
	public void UpDateTaskData(int _type,int _id,int _count){
		Client.Find("taskList").GetComponent<taskList>().UpDateTaskData(_type,_id,_count);
	}
	
}
