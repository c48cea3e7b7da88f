/*
 * Drives the troop-training panel for one barracks. Init clears both lists, records the building
 * id, rebuilds the training-queue rows from the user's soldier data and rebuilds the
 * trainable-soldier rows from the soldier table up to the building's level. Push handlers
 * (AddBulidSoldierData, CutBulidSoldierData, SoldierLevelUp, SoldierBulidLevelUp) ignore other
 * buildings and update rows in place. Every change ends by refreshing the housing label, the
 * per-building count and the total-time countdown. Init must run first because SoldierDB and
 * iBulidId are set only there.
 */
using UnityEngine;
using System.Collections.Generic;
using synData;
using static SoldierData;

public class BulidSoldier : MonoBehaviour {

	public UILabel mPlace;
	public UILabel mAllTime;
	public UILabel mNnum;
	public UIGrid mBulidList_grid;
	public UIGrid mSoldierList_grid;
	public UIImageButton mFastBtn;
	
	//bulid集合
	private Dictionary<long,GameObject> mBulidListDic = new Dictionary<long,GameObject>();
	
	//soldier集合
	private Dictionary<long,GameObject> mSoldierListDic = new Dictionary<long,GameObject>();
	
	/// <summary>
	/// Counts soldier rows created since the last Init; it is reset there and only incremented
	/// afterwards.
	/// </summary>
	private int index2 = 0;
	
	/// <summary>
	/// Soldier table keyed by full soldier id. It is loaded in Init, so GetsolderListByLv must not
	/// run before Init.
	/// </summary>
	private Dictionary<long, UnityXmlNote> SoldierDB;
	
	/// <summary>
	/// Total remaining training time from the last SetAllTime call. The countdown callback does not
	/// change it, so FastCreateSoldierTip prices from that snapshot.
	/// </summary>
	private int iTime;
	
	//当前建筑的ID
	private int iBulidId;
	
	//每个界面按钮宽度    
    public float fHalfFunBtnWidth;
	
	private UserData GetUserData()
	{
		return Client.GetUser().GetUserData();
	}
	
	private BuildData.BuildBaseData GetBuildBaseData(int id)
	{
		return GetUserData().GetBulidData().GetBuildData(id);
	}
	
	/// <summary>
	/// The lists are cleared first so rows from a previously shown building are destroyed before
	/// this building's rows are added.
	/// </summary>
	public void Init(int bulidId)
	{
		DelAllBulidList();
		DelAllSoldierList();
		
		// This is set before AddAllBulidList because each new row and the label refreshes inside
		// AddList read iBulidId.
		iBulidId = bulidId;
		
		index2 = 0;
		
		SoldierDB = Client.GetDB().CHARACTERSR.GetXmlMap();
		
		Dictionary<long,SoldierData.CreatSoldierData> creatList = new Dictionary<long, CreatSoldierData>();
		Dictionary<int,Dictionary<long,SoldierData.CreatSoldierData>> AllCreatSoldierList = GetUserData().GetSoldierData().AllCreatSoldierList;
		if(AllCreatSoldierList.ContainsKey(bulidId))
		{
			creatList = AllCreatSoldierList[bulidId];
			
			AddAllBulidList(creatList);
		}
				
		// The building's level limits which soldier types are offered.
		int iBulidLv = GetBuildBaseData(bulidId).iLv;
		GetsolderListByLv(iBulidLv);
		
		SetPlace();
		
		SetBulidNum();
		
		SetAllTime();
	}
	
	//根据建筑等级加载对应里的兵种
	public void GetsolderListByLv(int bulidLv)
	{
		int _level = 1;
		long _key = 0;
		// Each table id is a type key times 100 plus a level. For example, 10103 gives key 101 at
		// level 3. Only the first entry of a run of equal keys is examined, so each type is
		// checked once while its rows stay together.
		foreach(UnityXmlNote skl in SoldierDB.Values)
		{
			UnityXmlNote x = skl;
        	// A null entry ends the whole method, so the grid reposition below is skipped as well.
        	if (x == null)
            	return;
        	
			long _defid = x.GetValueByIndex(0); //INDEX
        	long _key1 = _defid / 100;
			
			if (_key != _key1)
			{
				_key = _key1;
				int barrackLevel = x.GetInt("BarrackLevel");
				
				if(barrackLevel <= bulidLv){
					
					_level = GetSoldierLvById(_defid);
					
					// The id is rebuilt at the user's own level. For example, key 101 with user
					// level 4 gives 10104, whichever level row was examined.
					_defid = _key1*100 + _level;
					
					AddSoldierData(_defid);
				}
			}		
		}
		
		mSoldierList_grid.repositionNow = true;
	}
	
	//根据兵种ID获取兵种等级
	public int GetSoldierLvById(long defId)
	{		
		// The user's soldier list is keyed by type key (defId/100). A type the user has no record
		// of counts as level 1.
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
	
	//添加小兵   把要创建的兵传过来
	public void AddSoldierData(long defId)
	{	
		// Rows are keyed by type key. For example, 10104 gives 101, and 101/100 is 1, so it is
		// accepted. Key 201 gives 2 and is rejected.
		long _key = defId/100;
		//只允许9个兵种
		if(_key/100 > 1) return;
		
		// An existing row for the type is reused and given the new id, so reloading after a level
		// change updates rather than duplicates.
		if(mSoldierListDic.ContainsKey(_key))
		{
			GameObject go = mSoldierListDic[_key];
			go.GetComponentInChildren<SoldierList>().SetSoldierType(true);
			go.GetComponentInChildren<SoldierList>().SetBulidId(iBulidId);
			go.GetComponentInChildren<SoldierList>().SetSoldierData(defId);
		}
		else
		{
		
			Vector3 v = new Vector3(0f,0f,-3);
		
			//取得UI父类,一定要先取得UI父类,否则不能把创建的控件,挂在UI上,也不能定位
			Transform tUIParent =  mSoldierList_grid.transform;
		
			// The prefab is created under the grid's transform so the grid can lay it out.
			GameObject go = Client.LoadPrefab(tUIParent,Client.GetUIPath()+"SoldierList_parent",v,tUIParent.rotation);	
			go.name = "SoldierList"+defId ;
		
			go.transform.localPosition = v;
			go.transform.localScale = new Vector3(1f,1f,1f);		
		
			go.GetComponentInChildren<SoldierList>().SetSoldierType(true);
			go.GetComponentInChildren<SoldierList>().SetBulidId(iBulidId);
			go.GetComponentInChildren<SoldierList>().SetSoldierData(defId);
			
			index2++;
		
			mSoldierListDic.Add(_key,go);
		}
	}
	
	
	//初始化添加兵种
	private void AddAllBulidList(object alllist)
	{
		// The argument must be a dictionary of creation data; any other type throws on this cast.
		Dictionary<long,SoldierData.CreatSoldierData> tempList = (Dictionary<long,SoldierData.CreatSoldierData>)alllist;
		
		foreach(long key in tempList.Keys)
		{  
			AddList(key,tempList[key]);
		}
	}
	
	//添加显示
	private void AddList(long index,CreatSoldierData creatData)
	{
		// A row already present for this key gets its count and per-unit time refreshed; otherwise
		// a new row is created and stored.
		if(mBulidListDic.ContainsKey(index))
		{
			GameObject go2 =  mBulidListDic[index];
			
			go2.GetComponentInChildren<BulidSoldIer_BulidList>().SetSoldierData(iBulidId,creatData.lSoldierDefid,creatData.iNum,creatData.iOneTime);
			
		}
		else
		{
			
			//添加兵种列表
			
			Vector3 v = new Vector3(0f,0f,-3);
		
			//取得UI父类,一定要先取得UI父类,否则不能把创建的控件,挂在UI上,也不能定位
			Transform tUIParent =  mBulidList_grid.transform;
		
			GameObject go = Client.LoadPrefab(tUIParent,Client.GetUIPath()+"BulidSoldIer_BulidList",v,tUIParent.rotation);	
			go.name = "BulidSoldIer_BulidList"+index ;
		
			go.transform.localPosition = v;
			go.transform.localScale = new Vector3(1f,1f,1f);		
			
			go.GetComponentInChildren<BulidSoldIer_BulidList>().SetSoldierData(iBulidId,creatData.lSoldierDefid,creatData.iNum,creatData.iOneTime);
		
			mBulidListDic.Add(index,go);
		}
		
		// The labels and the grid offset are refreshed after every row, so a bulk add repeats this
		// once per entry.
		SetPlace();
		
		SetBulidNum();
		
		SetAllTime();
		
		mBulidList_grid.repositionNow = true;
		
		SetBulidIconPos();
		
	}
	
	//销毁创建兵种列表
	public void DelAllBulidList()
	{
		// An empty dictionary returns before the reposition and the icon offset update.
		if( mBulidListDic.Count < 1) return;
		
		foreach(int index in mBulidListDic.Keys)
		{
			GameObject tObj = mBulidListDic[index];	
			if(tObj != null)
			    GameObject.Destroy(tObj);		
	    }
		mBulidListDic.Clear();
		mBulidList_grid.repositionNow = true;
		SetBulidIconPos();
	}
	
	//销毁兵种列表
	public void DelAllSoldierList()
	{
		if( mSoldierListDic.Count < 1) return;
		
		// Each row is destroyed, the dictionary is cleared, and then the labels are refreshed
		// against the current iBulidId.
		foreach(int index in mSoldierListDic.Keys)
		{
			GameObject tObj = mSoldierListDic[index];	
			
			if(tObj != null)
			    GameObject.Destroy(tObj);
		}
		
		mSoldierListDic.Clear();
		
		SetPlace();
		
		SetBulidNum();
		
		SetAllTime();
	}	
	
	//需求总时间
	public void SetAllTime()  
	{
		// Total remaining time for this building's queue comes from the user's soldier data. The
		// time is shown at once and then handed to the timer manager.
		int time = GetUserData().GetSoldierData().GetNeedAllTime(iBulidId); 
		
		mAllTime.text = Client.GetTimeShowType(time, true);
		
		// The timer calls SetCutDownTime with a float time, which is truncated to whole seconds
		// before being formatted.
		Client.GetTimerMgr().SetTimer( time ,new Timer.EventHandler(SetCutDownTime),1);
		
		iTime = time;
	}
	
	public void SetCutDownTime(float _time)
	{
		int time = (int)_time;
		
		mAllTime.text = Client.GetTimeShowType(time, true);
	} 
	
	//空间 营房里最大的兵种容量
	public void SetPlace()
	{
		int max =  GetUserData().GetBulidData().GetMaxHoueSpace();
		int used = GetUserData().GetSoldierData().GetUsedHomeSpace();
		int need = GetUserData().GetSoldierData().GetNeedHomeSpace(iBulidId);
		
		// Existing occupancy plus what this building is still training is compared with the camp
		// limit. For example, max 20, used 15 and need 8 show "23/20" and disable the fast button.
		int normalBulidUsed = used + need;
		
		mPlace.text = "" + normalBulidUsed + "/" + max;
		
		if(normalBulidUsed > max)
		{
			SetFastButState(false);
		}
		else
		{
			SetFastButState(true);
		}
	}
	
	//建筑空间 营房的空间
	public void SetBulidNum()
	{
		// This shows only this building's pending housing against its own capacity from the
		// building table.
		int bulidMax = GetBulidSpace(iBulidId);
		int bulidUsed = GetUserData().GetSoldierData().GetNeedHomeSpace(iBulidId);
		
		mNnum.text = "" + bulidUsed + "/" + bulidMax;
	}
	
	//获取该建筑总容量 
	public int GetBulidSpace(int _bulidId)
	{
		int sapce = 0;
		
		BuildData.BuildBaseData bbd = GetBuildBaseData(_bulidId);
		
		long defId = bbd.i64DefID;
		int	level  = bbd.iLv;
		
		// The building table row id is the building def id times 100 plus its level. For example,
		// def 12 at level 3 reads row 1203, which must exist.
		long _id = defId * 100 + level;
		
		UnityXmlNote note = Client.GetDB().BUILDDATADB.Get(_id);
		
		sapce = note.GetInt("NumberBuildingunits");
		
		return sapce;
	}
	
	
	//添加该建筑士兵生产列表
	public void AddBulidSoldierData(int bulidId)
	{	
		// Pushes for other buildings are ignored. Existing rows are refreshed and new entries get
		// rows, but rows whose entries are gone are left in place.
		if( iBulidId != bulidId) return;
		
		Dictionary<long,SoldierData.CreatSoldierData> creatList = new Dictionary<long, CreatSoldierData>();
		
		Dictionary<int,Dictionary<long,SoldierData.CreatSoldierData>> AllCreatSoldierList = GetUserData().GetSoldierData().AllCreatSoldierList;
		if(AllCreatSoldierList.ContainsKey(bulidId))
		{
			creatList = AllCreatSoldierList[bulidId];
			
			AddAllBulidList(creatList);
		}
		
		
		
		SetPlace();
		
		SetBulidNum();
		
		SetAllTime();
		
		SetBulidIconPos();
	}

	public void CutBulidSoldierData(object _data)
	{
		
		// The payload must be a cutdowndata; its id is the building the update belongs to.
		SoldierData.cutdowndata _cutdata = (SoldierData.cutdowndata)_data;
		int id = _cutdata.id;
		SoldierData.CreatSoldierData creatData = _cutdata.data;
		
		if( iBulidId != id) return;
		
		// The row is looked up by the soldier def id. With units left it is updated; at zero it is
		// destroyed, dropped from the dictionary and removed from the user's creation list.
		if(mBulidListDic.ContainsKey(creatData.lSoldierDefid))
		{
			GameObject go = mBulidListDic[creatData.lSoldierDefid];
			if(creatData.iNum > 0)
			{
				go.GetComponentInChildren<BulidSoldIer_BulidList>().SetSoldierData(iBulidId,creatData.lSoldierDefid,creatData.iNum,creatData.iOneTime);
			}
			else
			{
				//移除
				GameObject.Destroy(go);
				
				mBulidListDic.Remove(creatData.lSoldierDefid);
				
				//全训练完后，清除数据
				Client.GetUser().GetUserData().GetSoldierData().ClearCreateSoliderList(id,creatData.lSoldierDefid);
			}
		}
		
		SetPlace();
		
		SetBulidNum();
		
		SetAllTime();
	}
	
	//士兵升级 刷新他的等级 和适用的预处理时间
	public void SoldierLevelUp(object _data )
	{
		SoldierData.UserSoldier _userSoldier = (SoldierData.UserSoldier)_data;
		
		int level = _userSoldier.iLv;
		
		long _defId =  _userSoldier.lDefID;
		
		// lDefID is the type key used for mSoldierListDic. The full id is rebuilt from it, for
		// example 101 at level 4 gives 10104.
		long key = _userSoldier.lDefID*100+level;
		
		if(mSoldierListDic.ContainsKey(_defId))
		{
			GameObject go = mSoldierListDic[_defId];	
			
			go.GetComponentInChildren<SoldierList>().SetBulidId(iBulidId);
			go.GetComponentInChildren<SoldierList>().SetSoldierType(true);
			go.GetComponentInChildren<SoldierList>().SetSoldierData(key);
			
		}
		
		SetPlace();
		
		SetBulidNum();
		
		SetAllTime();
	}
	
	
	private void SetBulidIconPos()  {
		
		// The grid's x offset is shifted by half a button width for each row beyond two, while its
		// y is kept. For example, with 4 rows and fHalfFunBtnWidth 50, x becomes -100; with 1 row,
		// x becomes +50.
		if(mBulidList_grid == null) return;
		
		if( mBulidListDic.Count < 1) return;
		
	    Vector3 temp = new Vector3(0, 0, -5);
		
		temp.y = mBulidList_grid.transform.localPosition.y;
		
		//得到UIGrid的个数,更Grid中第一个图标对齐
		int nOtherBtnCount = mBulidListDic.Count - 2;
		float tempx = 0;
		
	    tempx = -fHalfFunBtnWidth * nOtherBtnCount;
	    temp.x = tempx;
		
	    mBulidList_grid.transform.localPosition = temp;		
	}
	
	//新添加了某个营房
	public void SoldierBulidLevelUp(int bulidId , int lv)
	{
		// Reloading with the new level adds newly allowed types, and the upsert in AddSoldierData
		// refreshes existing ones.
		if(bulidId != iBulidId) return;
		GetsolderListByLv(lv);
	}


	//一键快速生产
	public void FastCreateSoldierTip()
	{
		// Nothing is shown when no time remains. Otherwise the cost is one unit per started 5
		// seconds plus one; for example, iTime 12 gives 12/5+1 = 3, which is sent to the UI root
		// as ShowQuickBulidSoldier.
		if(iTime <1) return;
		
	 	//所需时间 5秒 1钻石 一分钟 12钻石 
	 	int needCost = iTime/5 + 1; 
	 	
	 	Client.GetUI().SendMessage("ShowQuickBulidSoldier",needCost);
		
	}
	
	public void FastCreateSoldier()
	{
		// The request is handed to the SoldierManager on the op map with this building's id.
		Client.GetOpMap().GetComponent<SoldierManager>().FastCreateSoldier(iBulidId);
	}
	
	public void SetFastButState(bool bType)
	{
		mFastBtn.isEnabled = bType;
	}

}
