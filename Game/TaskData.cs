/*
 * Holds the player's task records by task id and fires taskDataListener with a ListenerType code
 * after each change. InitTaskData fills the map from a server buffer through AddTaskData, and sets
 * a flag meanwhile so those Add events carry isInit = true. Single fields are changed by the
 * setters. A partial change can also be built with GetChgPack and merged back through the
 * TaskBaseData overload of AddTaskData, which adds to the counters instead of replacing them.
 */
using System.Runtime.InteropServices;
using System.Collections.Generic;

//玩家任务数据
public class TaskData
{
	public class TaskBaseData
	{
		public bool		bEnd;			//是否结束
		public int		iDefID;			//任务ID
		public int		iMapStar;		//关卡最高星级
		public int		iMapCount;		//已经测试的关卡数量
		public int		iQuickenCount;	//今天已经加速任务数量
		public TaskBaseData()
		{ 
		}
	}
	
	/// <summary>
	/// Payload of the Add event; isInit tells listeners whether the record came from the initial
	/// sync.
	/// </summary>
	public struct TaskDataStruct
	{
		public bool		isInit;
		public	TaskBaseData	data;
	}
	
	/// <summary>
	/// True only while InitTaskData is reading the buffer.
	/// </summary>
	private	bool	bIsInitTask;
	public	Dictionary<int,TaskBaseData>	TaskDataMap = new Dictionary<int,TaskBaseData>();
	public Listener taskDataListener = new Listener();			//监听器
	
	public enum ListenerType
	{
		Add,
		Del,
		End,
		MapStar,
		MapCount,
		QuickenCount,
		All
	}
	// Listener codes under TaskManager's names, equal to the ListenerType codes fired.
	public enum TaskDataType
	{
		TaskDataStructOne = (int)ListenerType.Add, TaskDataDelStruct = (int)ListenerType.Del, TaskDataEndStruct = (int)ListenerType.End,
		TaskDataUpMapStar = (int)ListenerType.MapStar, TaskDataUpMapCount = (int)ListenerType.MapCount,
		TaskDataQuickenCount = (int)ListenerType.QuickenCount, TaskDataUpMapResult = (int)ListenerType.All,
	}
	// Requirement columns of the Task table (TaskDef); END is the first column after them.
	public enum TaskNeedData
	{
		USERMONEY = TaskDef.TASK_GOLDNUMBER, USERCOIN = TaskDef.TASK_ELIXIRNUMBER, USERRES = TaskDef.TASK_PRESTIGENUMBER,
		USERLV = TaskDef.TASK_COMPLETELV, PVEPOINT = TaskDef.TASK_CHECKID, MAPSTAR = TaskDef.TASK_CHECKLEVEL,
		USERPVESCORE = TaskDef.TASK_CHECKCOUNT, ARMYID = TaskDef.TASK_SOLDIERID, ARMYLV = TaskDef.TASK_NUMBERSOLDIERS,
		ARMYSTARLV = TaskDef.TASK_SOLDIERLV, BUILDID = TaskDef.TASK_BUILDID, BUILDLV = TaskDef.TASK_BUILDNUMBER,
		BUILDMAX = TaskDef.TASK_BUILDLV, QUICKEN_TASK = TaskDef.TASK_QUICKENID, QUICKEN = TaskDef.TASK_QUICKENCOUNT,
		END = TaskDef.TASK_AWARDGOLDNUMBER,
	}
	
	//-------------------------------------------------------------------------------
	//解析服务器同步数据
	public void InitTaskData(byte[] b)
	{
		MemClass mem = new MemClass(b);
		synData.SynTask	g;
		g.iDefID = 0;
		g.iMapStar = 0;
		g.iMapCount = 0;
		g.iQuickenCount = 0;

		bIsInitTask = true;
		// Reads back-to-back SynTask records while a full record still remains; a shorter tail is
		// ignored.
		while ( mem.isEnoughRead( Marshal.SizeOf(g.GetType()) ) == true)
		{
			g = (synData.SynTask)mem.getObject(g.GetType());
			AddTaskData( g.iDefID, g.iMapStar, g.iMapCount, g.iQuickenCount );
		}
		
		bIsInitTask = false;
	}
	
	//===============================================================================
	// 操作接口
	// 增加单条数据
	//return ：是否操作成功
	public bool	AddTaskData( int _defid, int _mapstar, int _mapcount, int _quickencount )
	{
		TaskBaseData	data = null;
		if ( !TaskDataMap.TryGetValue ( _defid, out data ) )
		{
			data = new TaskBaseData ();
			TaskDataMap.Add ( _defid, data );
		}
		data.iDefID = _defid;
		data.iMapStar = _mapstar;
		data.iMapCount = _mapcount;
		data.iQuickenCount = _quickencount;
		
		TaskDataStruct dataSend;
		dataSend.isInit = bIsInitTask;
		dataSend.data = data;
		taskDataListener.CallAllFun ((object)dataSend, (int)ListenerType.Add);
		return true;
	}
	//删除单条数据
	//return ：是否操作成功
	public bool	DelTaskData( int _defid )
	{
		// The Del event fires only when the id existed, and its payload is the id alone.
		if ( TaskDataMap.ContainsKey ( _defid ) == true )
		{
			TaskDataMap.Remove ( _defid );
			taskDataListener.CallAllFun ( (object)_defid, (int)ListenerType.Del );
		}
		return true;
	}
	//修改单条数据
	//return ：是否操作成功
	public bool	SetEnd( int _defid, bool _value )
	{
		TaskBaseData	data;
		// This setter and the ones below change a record only when the id is known, and fire an
		// event only then.
		if ( TaskDataMap.TryGetValue ( _defid, out data ) )
		{
			data.bEnd = _value;
			
			taskDataListener.CallAllFun ((object)data, (int)ListenerType.End);
		}
		return false;
	}
	//修改单条数据
	//return ：是否操作成功
	public bool	SetMapStar( int _defid, int _value )
	{
		TaskBaseData	data;
		if ( TaskDataMap.TryGetValue ( _defid, out data ) )
		{
			data.iMapStar = _value;
			
			taskDataListener.CallAllFun ((object)data, (int)ListenerType.MapStar);
		}
		return false;
	}
	//return ：是否操作成功
	public bool	SetMapCount( int _defid, int _value )
	{
		TaskBaseData	data;
		if ( TaskDataMap.TryGetValue ( _defid, out data ) )
		{
			data.iMapCount = _value;
			
			taskDataListener.CallAllFun ((object)data, (int)ListenerType.MapCount);
		}
		return false;
	}
	//return ：是否操作成功
	public bool	SetQuickenCount( int _defid, int _value )
	{
		TaskBaseData	data;
		if ( TaskDataMap.TryGetValue ( _defid, out data ) )
		{
			data.iQuickenCount = _value;
			
			taskDataListener.CallAllFun ((object)data, (int)ListenerType.QuickenCount);
		}
		return false;
	}
	//修改单条数据
	//return ：是否操作成功
	public bool	SetData( int _defid, int _mapstar, int _mapcount, int _quickencount )
	{
		TaskBaseData	data;
		if ( TaskDataMap.TryGetValue ( _defid, out data ) )
		{
			data.iMapStar = _mapstar;
			data.iMapCount = _mapcount;
			data.iQuickenCount = _quickencount;
			
			taskDataListener.CallAllFun ((object)data, (int)ListenerType.All);
		}
		return false;
	}
	
	//重置任务 当使用下一章的时候重置当前任务 测试次数和当前关卡星级
	public void Reset(int _defid)
	{
		TaskBaseData	data;
		if ( TaskDataMap.TryGetValue ( _defid, out data ) )
		{
			data.bEnd = false;
			data.iMapStar = 0;
			data.iMapCount = 0;
			data.iQuickenCount = 0;
			
			taskDataListener.CallAllFun ((object)data, (int)ListenerType.All);
		}
	}
	
	//获取修改包
	public TaskBaseData	GetChgPack( int _defid )
	{
		TaskBaseData	data = new TaskBaseData();
		data.iDefID = _defid;
		return data;
	}
	//增加单条数据
	public void	AddTaskData( TaskBaseData _chgdata )
	{
		TaskBaseData	data = null;
		if ( TaskDataMap.TryGetValue ( _chgdata.iDefID, out data ) )
		{
			data.iMapStar = _chgdata.iMapStar;
			data.iMapCount = data.iMapCount + _chgdata.iMapCount;
			data.iQuickenCount = data.iQuickenCount + _chgdata.iQuickenCount;
			data.bEnd = _chgdata.bEnd;
			
			taskDataListener.CallAllFun ((object)data, (int)ListenerType.All);
		}
	}
}
