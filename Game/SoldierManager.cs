/*
 * Front end for soldier training and upgrades. CreatSoldier and SoldierLevelUp check their
 * arguments, price the request from the character table and send it through Client.GetIO() only
 * when the player can pay. Start subscribes to soldier-data events, whose handlers refresh the
 * BulidSoldier and SoldierLevelUp panels when present and update task 15. It also registers the
 * reply handler for fast creation.
 */
using UnityEngine;

public class SoldierManager : MonoBehaviour
{
	private UnityXml mCharactersr;
	
	public bool isCanBuy = true;
	
	void Start ()
	{
		mCharactersr = Client.GetDB().CHARACTERSR;
		GetSoldierData().SoldierDataListener.AddListener(BackCreatSoldier, (int)Listener.LISTENER_FLAG.SOLDIERDATAMGR_ADD);
		GetSoldierData().SoldierDataListener.AddListener(BackCancelSoldier, (int)Listener.LISTENER_FLAG.SOLDIERDATAMGR_CUT);
		GetSoldierData().SoldierDataListener.AddListener(BackCreatFinish, (int)Listener.LISTENER_FLAG.SOLDIERDATAMGR_FINISH_BUILD);
		GetSoldierData().SoldierDataListener.AddListener(BackSoldierLevelUp, (int)Listener.LISTENER_FLAG.SOLDIERDATAMGR_SOLIDER_UP);
		GetSoldierData().SoldierDataListener.AddListener(BackFastCreatSoldier, (int)Listener.LISTENER_FLAG.SOLDIERDATAMGR_FASTBUILD_LIST);
		Client.GetIO().AddCallBack(Protocol._MESSAGE_ID.SOLDIER_CREATEOVER_ACK,Client.GetIO().CreateSoldierOver);
		Client.GetIO().AddCallBack(Protocol._MESSAGE_ID.USER_FASTCREATESOLDIER_ACK,  Getfastcreatesoldier_ack);
	}

	SoldierData GetSoldierData ()
	{
		return Client.GetUser().GetUserData().GetSoldierData();
	}
	
	UnityXmlNote GetXmlNote (long id)
	{
		UnityXmlNote note=mCharactersr.Get(id);
		if(note == null)
		{
			return null;
		}
		return note;
	}
	
	//生产列表
	GameObject GetBulidSoldier()
	{
		return Client.Find("BulidSoldier");
	}
	
	//士兵等级提交
	GameObject GetSoldierLevelUp()
	{
		return Client.Find("SoldierLevelUp");
	}

	int GetMaxSoldierNum ()
	{
		return 100;
	}

	int GetCreatTime (long defid)
	{
		int iTime = 0 ;
		UnityXmlNote note=GetXmlNote(defid);
		if(note == null)
		{
			return iTime;
		}
		// Returns 0 when the id has no record.
		iTime=note.GetInt("TrainingTime");
		return iTime;
	}
	
	public void CreatSoldier (int _buildId,long defid , int num)
	{
		// IsMoneyEnough clears isCanBuy on a shortage and nothing in this class sets it back, so
		// later requests stop here until other code resets it.
		if(!isCanBuy)
		{
			return ;
		}
		if(_buildId<0)
		{
			return;
		}
		if(defid<0)
		{
			return ;
		}
		if(num<1)
		{
			return ;
		}
		// Character ids keep the level in their last two digits. The record is read with the full
		// id (e.g. 10103), but the request sends 101. CancelSoldier, by contrast, sends defid
		// unchanged.
		long id=defid/100;
		UnityXmlNote note=GetXmlNote(defid);
		if(note==null)
		{
			return ;
		}
		int cType=note.GetInt("TrainingResource");
		int single=note.GetInt("TrainingCost");
		// Cost scales with count: 5 soldiers at 40 each need 200.
		int iCost=single*num;
		if(!IsMoneyEnough(cType,iCost))
		{
			return;
		}
		Client.GetIO().CreateSoldier(_buildId,  id, num);
	}
	
	//取消士兵的训练
	public void CancelSoldier (int _buildId,long defid , int num)
	{
		if(_buildId<0)
		{
			return;
		}
		if(defid<0)
		{
			return ;
		}
		if(num<1)
		{
			return ;
		}
		Client.GetIO().CancelSoldier(_buildId,defid,num);
	}
	
	//士兵升级
	public void SoldierLevelUp (int _BuildId , long defId)
	{
		if(_BuildId<0)
		{
			return;
		}
		if(defId<0)
		{
			return;
		}
		long id=defId/100;
		UnityXmlNote note=GetXmlNote(defId);
		if(note==null)
		{
			return;
		}
		int cType=note.GetInt("UpgradeResource");
		int cost =note.GetInt("UpgradeCost");
		if(!IsMoneyEnough(cType,cost))
		{
			return;
		}
		Client.GetIO().SoldierUpLevel(_BuildId,id);
	}
	
	//判断金钱是否足够
	private bool IsMoneyEnough (int type,int need)
	{
		//1金币 2灵药 3粮食
		int iHave=0;
		// An unlisted type leaves iHave at 0, so any positive cost fails and a zero cost passes.
		switch(type)
		{
		case 1:
			iHave=Client.GetMoney();
			break;
		case 2:
			iHave=Client.GetCoin();
			break;
		case 3:
			iHave=Client.GetResource();
			break;
		case 4:
			iHave=Client.GetSilver();
			break;
		default:
			break;
		}
		if(iHave<need)
		{
			Client.GetOpMap().GetComponent<Guide_UI>().HideGuideWithoutId(0);
			// The tip shows the shortfall: needing 500 with 320 on hand sends 180.
			int iNum=need-iHave;
			Client.GetUI().SendMessage("ShowBuyElixirTip",iNum);
			isCanBuy=false;
			return false;
		}
		return true;
	}
	
	//创建士兵更新队列
	public void BackCreatSoldier (object _data)
	{
		int _buildId=(int)_data;
		if(GetBulidSoldier()==null)
		{
			return;
		}
		GetBulidSoldier().GetComponent<BulidSoldier>().AddBulidSoldierData(_buildId);
	}
		
	//取消士兵队列更新
	public void BackCancelSoldier(object _data)
	{
		// Panels are looked up by name on each event and skipped when not found.
		if(GetBulidSoldier()!=null)
			GetBulidSoldier().GetComponent<BulidSoldier>().CutBulidSoldierData(_data);
	}

	//升级士兵队列更新
	public void BackSoldierLevelUp(object _data)
	{
		if(GetBulidSoldier()!=null)
			GetBulidSoldier().GetComponent<BulidSoldier>().SoldierLevelUp(_data);//小人队列
		if(GetSoldierLevelUp()!=null)
			GetSoldierLevelUp().GetComponent<SoldierLevelUp>().SoldierLevelUpData(_data);//小人兵力信息
		Client.GetOpMap().GetComponent<TaskManager>().UpDateTaskData(15, 0, 0);
	}
	
	//在队列完成后执行的事情
	public void BackCreatFinish(object _data)
	{
		if(GetBulidSoldier()!=null)
			GetBulidSoldier().GetComponent<BulidSoldier>().CutBulidSoldierData(_data);
		SoldierData.cutdowndata cutdata=(SoldierData.cutdowndata)_data;
		long defId=cutdata.defId;
		int num=cutdata.num;
		// The current level rebuilds the full id: defId 101 at level 3 gives 10103, passed once
		// per finished soldier.
		SoldierData.UserSoldier soldier =Client.GetUser().GetUserData().GetSoldierData().UserSoldierDataList[defId];
		int level=soldier.iLv;
		long _objId=defId*100+level;
		for(int i =0;i<num;i++)
		{
			AddSoldierObj(_objId);
		}
		Client.GetOpMap().GetComponent<TaskManager>().UpDateTaskData(15, 0, 0);
	}
	#region 被弃置的功能
	public void AddSoldierObj (long soldierId)
	{
	}
	
	public void ChgSoldierObjByLevel (long soldierId)
	{
	}
	#endregion
	#region 快速生成士兵
	//发送快速生成士兵
	public void FastCreateSoldier(int _bulidId)
	{
		Protocol.User.fastcreatesoldier pack = PackBuild.GetPackBuild().GetFastcreatesoldierPack(_bulidId);
		Client.GetIO().SendIoMsg(pack.nMsgID,pack);
	}
	//接收快速生成士兵回复
	public void Getfastcreatesoldier_ack(IODefine.BodyData _data)
	{
		Protocol.User.fastcreatesoldier_ack acc=(Protocol.User.fastcreatesoldier_ack)_data.body;
		// Only this one code clears the building's queue and updates the task. The tip is shown
		// for every code, this one included.
		if(acc.nErrorCode==90001160)
		{
			GetSoldierData().ClearAllCreateSolider(acc.nBuildID);
			Client.GetOpMap().GetComponent<TaskManager>().UpDateTaskData(15, 0, 0);
		}
		Client.ShowMsgTip(acc.nErrorCode);
	}
	//快速生成士兵队列更新
	public void BackFastCreatSoldier(object _data)
	{
		if(GetBulidSoldier()==null)
		{
			return;
		}
		// Reacts to the fast-build event by emptying the panel's whole production list.
		GetBulidSoldier().GetComponent<BulidSoldier>().DelAllBulidList();
	}
	#endregion
}
