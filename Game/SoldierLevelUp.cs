/*
 * Drives the soldier-upgrade panel. It lists soldier types allowed by both laboratory and barracks
 * level at the user's current level, and shows upgrade queue rows built from the user's type-2
 * queue entries. Start subscribes AddAllQueue to queue and query data changes, and Init also calls
 * it directly with null so it reads the stored queue. SetIsUpIng moves the queue panel into view
 * or far off-screen, toggling the help text opposite to it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using synData;
using static SoldierData;

public class SoldierLevelUp : MonoBehaviour {
	
	public UIGrid mQueueGrid;
	public UIGrid mSoldierList_grid;
		
	public GameObject mHelpWord;
	public GameObject mQueueParent;
	
	/// <summary>
	/// Queue entries with this type are upgrade entries; others are skipped.
	/// </summary>
	private int iType = 2;
	
	//兵种升级队列   
	private Dictionary<int,GameObject> mQueueDic = new Dictionary<int,GameObject>();
	
	private Dictionary<long,GameObject> mSoldierListDic = new Dictionary<long,GameObject>();
	
	private int iBulidId;
	
	
	private Dictionary<long, UnityXmlNote> SoldierDic;
	private UnityXml mSoldierDB;         
	private int index2 =0;
	
	
	void Start()
	{
		// Both events call AddAllQueue with their payload, which it casts to an ArrayList.
		GetUserData().UserDataListener.AddListener(AddAllQueue,(int)eUserDataType.queueData);
		GetUserData().UserDataListener.AddListener(AddAllQueue,(int)eUserDataType.queryData);
	}
	
	private UserData GetUserData()
	{
		return Client.GetUser().GetUserData();
	}
	
	private BuildData.BuildBaseData GetBuildBaseData(int id)
	{
		return GetUserData().GetBulidData().GetBuildData(id);
	}
	
	private UnityXmlNote GetSoldierInDB(long defId)  
	{	
		UnityXmlNote SoldierNode = mSoldierDB.Get(defId);
    	if (SoldierNode == null) 
		{
       		return null;
    	}
		
    	return SoldierNode;
	}
	
	public void Init(int bulidId)
	{	
		//动态生成里面的兵种集合和队列
		AddAllQueue(null);
		index2 = 0;
		mSoldierDB = Client.GetDB().CHARACTERSR;
		SoldierDic = mSoldierDB.GetXmlMap();
		
		DelAllSoldierList();
		
		iBulidId = bulidId;
		
		int iBulidLv = GetBuildBaseData(bulidId).iLv;
		GetsolderListByLv(iBulidLv);
	}
	
	
	//根据兵种ID获取兵种等级
	public int GetSoldierLvById(long defId)
	{		
		long _key = defId/100;
		
		int level = 1;
		
		Dictionary<long,SoldierData.UserSoldier> dic = GetUserData().GetSoldierData().UserSoldierDataList;
		if(dic.ContainsKey(_key))
		{

			UserSoldier mUserSoldier = dic[_key];
			
			level =  mUserSoldier.iLv;
			
		}
		
		return level;
	}
	
	//根据建筑等级加载对应里的兵种
	public void GetsolderListByLv(int bulidLv)
	{
		int _level = 1;
		
		foreach(UnityXmlNote skl in SoldierDic.Values)
		{
			int _key = 0;
			UnityXmlNote x = skl;
        	if (x == null)
            	return;
        	
			// Only the table row whose level equals the user's level for that type is added. For
			// example, at user level 2 for type 101, rows 10101 to 10103 yield only 10102. A null
			// entry ends the scan.
			long _defid = x.GetValueByIndex(0); //INDEX
			int laboratoryLevel = x.GetInt("LaboratoryLevel"); //科技馆 （升级兵种）
			int barrackLevel = x.GetInt("BarrackLevel"); //兵营
			_key = (int)(_defid / 100);
			
			if(laboratoryLevel <= bulidLv && barrackLevel <= bulidLv)
			{
				_level = GetSoldierLvById(_defid);
				
				int _key1 = _key *100 + _level;
				
				if(_defid == _key1)
				{	
					AddSoldierData(_key1);
				}
			}	
		}
		
	}
	
	//兵种升级队列移动进来
	public void SetIsUpIng(bool IsUp)
	{
		Vector3 v = new Vector3(0f,0f,0f);
		if(IsUp){
			// The queue panel is placed at a fixed on-screen position; the hidden branch moves it
			// to 2000,2000 instead of deactivating it.
			v.x = -789f;
			v.y = -147f;
			v.z = -11f;
			mQueueParent.transform.localPosition = v;
			mHelpWord.SetActive(false);
		}else{
			
			v.x = 2000f;
			v.y = 2000f;
			mQueueParent.transform.localPosition = v;
			mHelpWord.SetActive(true);
		}
		
	}
	
	//添加小兵   把要创建的兵传过来
	public void AddSoldierData(long defId)
	{	
		
		long _key = defId/100;
		//只允许9个兵种
		if(_key/100 > 1) return;
		
		if(mSoldierListDic.ContainsKey(_key))
		{
			GameObject go = mSoldierListDic[_key];
			go.GetComponentInChildren<SoldierList>().SetSoldierType(false);
			go.GetComponentInChildren<SoldierList>().SetBulidId(iBulidId);
			go.GetComponentInChildren<SoldierList>().SetSoldierData(defId);
		}
		else
		{
		
			Vector3 v = new Vector3(0f,0f,-3);
		
			//取得UI父类,一定要先取得UI父类,否则不能把创建的控件,挂在UI上,也不能定位
			Transform tUIParent =  mSoldierList_grid.transform;
		
			GameObject go = Client.LoadPrefab(tUIParent,Client.GetUIPath()+"SoldierList_parent",v,tUIParent.rotation);	
			// Names use the running index2 counter rather than the id.
			go.name = "SoldierList"+index2 ;
		
			go.transform.localPosition = v;
			go.transform.localScale = new Vector3(1f,1f,1f);		
		
			go.GetComponentInChildren<SoldierList>().SetSoldierType(false);
			go.GetComponentInChildren<SoldierList>().SetBulidId(iBulidId);
			go.GetComponentInChildren<SoldierList>().SetSoldierData(defId);
			
			index2++;
		
			mSoldierListDic.Add(_key,go);
		}
		
		mSoldierList_grid.repositionNow = true;
	}
	
	//销毁兵种列表
	public void DelAllSoldierList()
	{
		if( mSoldierListDic.Count == 0) return;
		
		foreach(int index in mSoldierListDic.Keys)
		{
			GameObject tObj = mSoldierListDic[index];	
			
			if(tObj != null)
			    GameObject.Destroy(tObj);
		}
		
		mSoldierListDic.Clear();
		
		mSoldierList_grid.repositionNow = true;
	}	
	
	//接收升级兵种的数据 推送
	public void SoldierLevelUpData(object _data)
	{
		SoldierData.UserSoldier _userSoldier = (SoldierData.UserSoldier)_data;
		
		Client.print(_userSoldier.lDefID);
		
		int level = _userSoldier.iLv;
		
		long _defId =  _userSoldier.lDefID;
		
		// lDefID is the type key for mSoldierListDic; for example, 101 at level 3 becomes 10103.
		long key = _userSoldier.lDefID*100 + level;
		
		if(mSoldierListDic.ContainsKey(_defId))
		{
			GameObject go = mSoldierListDic[_defId];
			
			go.GetComponentInChildren<SoldierList>().SetBulidId(iBulidId);
			go.GetComponentInChildren<SoldierList>().SetSoldierType(false);
			go.GetComponentInChildren<SoldierList>().SetSoldierData(key);
			
			Client.print("SoldierId=" + key);
			
		}
	}
	
	//远程添加 兵种升级队列
	public void AddAllQueue(object aAllQueue)
	{
		int needTime = 0;
		
		System.Collections.ArrayList queList = null;
		
		if(aAllQueue == null)
		{
			queList =  Client.GetUser().GetUserData().GetUserBaseData().aAllQueue;
		}
		else
		{
			queList = (System.Collections.ArrayList)aAllQueue;
		}
		
		// An empty or missing list returns before SetIsUpIng, so the queue panel and help text
		// keep their previous state.
		if(queList == null || queList.Count == 0) return;
		
		//时间传给父建筑
		for(int i =0; i< queList.Count ; ++i)
		{
			SynUserQueue tSynUserQueue = (SynUserQueue)queList[i] ;
			//兵种升级的队列
			if(tSynUserQueue.iType == iType)
			{
				AddPreafab(tSynUserQueue.iType ,i ,tSynUserQueue.iTm);
				// The summed time only decides whether the queue panel is shown; it is not
				// displayed.
				needTime += tSynUserQueue.iTm;
			}
		}
		
		if(needTime > 0)
		{
			SetIsUpIng(true);	
		}
		else
		{
			SetIsUpIng(false);
		}
		mQueueGrid.repositionNow = true;
	}
	
	//添加prefab
	public void AddPreafab(int type , int index , int time)
	{
		
		if(mQueueDic.ContainsKey(index))
		{
			GameObject go2 =  mQueueDic[index];
			
			// An inactive existing row is left untouched; an active one restarts its countdown
			// with the new time.
			if(!go2.activeSelf) return;
			
			go2.GetComponentInChildren<Queue>().SetCutDownTimeBegin(time);
		}
		else
		{
			
			//添加升级队列
			
			Vector3 v = new Vector3(0f,0f,-3);
		
			//取得UI父类,一定要先取得UI父类,否则不能把创建的控件,挂在UI上,也不能定位
			Transform tUIParent =  mQueueGrid.transform;
		
			GameObject go = Client.LoadPrefab(tUIParent,Client.GetUIPath()+"Queue",v,tUIParent.rotation);	
			go.name = "Queue"+index ;
		
			go.transform.localPosition = v;
			go.transform.localScale = new Vector3(1f,1f,1f);
			
			//兵种队列 ,要传一个index ,因为可以升级多个兵种		
			//取消升级兵种
			go.GetComponentInChildren<Queue>().SetQueueType(type,index);
			go.GetComponentInChildren<Queue>().SetCutDownTimeBegin(time);
		
			mQueueDic.Add(index,go);
			
			mQueueGrid.repositionNow = true;
		}
	}
	
	//销毁升级兵种队列
	public void DelAllQueueList()
	{
		if( mQueueDic.Count == 0) return;
		
		foreach(int index in mQueueDic.Keys)
		{
			GameObject tObj = mQueueDic[index];	
			if(tObj != null)
			    GameObject.Destroy(tObj);		
	    }
		mQueueDic.Clear();
		mQueueGrid.repositionNow = true;
	}
}
