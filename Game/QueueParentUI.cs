/*
 * Keeps one Queue row per queue index in mQueue_list, shows only rows whose type matches the
 * selected tab, and places the add button below them with the next queue's cost. Rows are resynced
 * from the user's aAllQueue list on Init, when the user-data listener fires for keys 6 or 10, and
 * after clear or add acknowledgements. Those handlers first update local data with ChangeQueue.
 * m_TipClearID holds the index a row asked to clear, so TipClearQueue can send it and AddPreafab
 * can show a tip when that queue's time reaches zero.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 队列面板控制器
/// </summary>
public class QueueParentUI : MonoBehaviour {
	public GameObject mQueueParent;
	public UIGrid grid;
	public GameObject mQueueAdd;

	private Dictionary<int,GameObject> mQueue_list = new Dictionary<int,GameObject>();//已添加的队列
	public int iType=1;
	public int m_TipClearID = -1;
	void Start () {
        GetUserData().UserDataListener.AddListener(AddAllPrefab, 6);
		GetUserData().UserDataListener.AddListener(AddAllPrefab, 10);
		Client.GetIO().AddCallBack(Protocol._MESSAGE_ID.USER_CLEARUSERQUEUE_ACK,Getclearuserqueue_Ack);
		Client.GetIO().AddCallBack(Protocol._MESSAGE_ID.USER_ADDUSERQUEUE_ACK,Getadduserqueue_Ack);

	}

	public void Init(){
		grid = Client.Find ("Queue_list_parent").GetComponent<UIGrid> ();
		AddAllPrefab (null);
	}

	private UserData GetUserData() {
		return Client.GetUser().GetUserData();
	}

	//点击tag切换队列
	public void SetTypeQueueShow(int type){
		SetAllQueueHide ();
		iType = type;
		if (mQueue_list == null) {
			return;
		}
		foreach(int key in mQueue_list.Keys){
			
			GameObject item = mQueue_list[key];
			if (item != null) {
				int _type = item.GetComponent<Queue>().iType;
				if(_type != type){
					item.SetActive(false);
				}else{
					item.SetActive(true);
				}
			}
		}
		// After visibility changes, the grid is asked to reposition, and the add button is moved
		// and repriced for the newly selected type.
		grid.repositionNow = true;
		SetQueueAddPosAndCost ();
	}

	//添加队列 _index队列位置 time 时间
	public void AddPreafab(int type,int index,int time){
		// Existing indices are only updated, never rebuilt, so a queue's type is fixed when it is
		// first created. Hidden items still take time updates.
		if (mQueue_list.ContainsKey (index)) {
			GameObject item = mQueue_list[index];
			//队列加速
			item.GetComponent<Queue>().SetCutDownTimeBegin(time);
			// The pending clear tip fires once, only when the requesting row reports time under 1;
			// the index then goes back to -1.
			if(m_TipClearID == index && time < 1){
				Client.ShowMsgTip(10032);
				m_TipClearID = -1;
			}
			return;
		}
		// New rows go under Queue_list_parent at local z -3 and are named by index. A row whose
		// type differs from the selected tab starts inactive.
		Vector3 v = new Vector3(0,0,-3);
		Transform _parent = Client.Find ("Queue_list_parent").transform;
		GameObject _queue = Client.LoadPrefab (_parent,Client.GetUIPath() + "Queue",v,_parent.rotation);
		_queue.name = "Queue"+index;
		_queue.transform.localPosition = v;
		_queue.transform.localScale = new Vector3(1,1,1);
		_queue.GetComponentInChildren<Queue> ().SetQueueType(type,index);
		_queue.GetComponentInChildren<Queue>().SetCutDownTimeBegin(time);
		mQueue_list.Add (index,_queue);

		if (type != iType) {
			_queue.SetActive(false);
		}
		grid.repositionNow = true;
	}

	//清除所有队列
	public void DelAllPreafab(){
		if (mQueue_list == null) {
			return;
		}
		foreach (int key in mQueue_list.Keys) {
			GameObject item = mQueue_list[key];
			if(item != null){
				Destroy(item);
			}
		}
		mQueue_list.Clear ();
		grid.repositionNow = true;
	}

	//批量添加
	public void AddAllPrefab(object aAllQueue){
		System.Collections.ArrayList pArrayList ;
		if (aAllQueue == null) {
			pArrayList = Client.GetUser().GetUserData ().GetUserBaseData().aAllQueue;
		} else {
			pArrayList = (System.Collections.ArrayList)aAllQueue;
		}


		if (pArrayList == null || pArrayList.Count == 0) {
			return ;
		}
		// The queue index is the list position, so rows match the data only while the list order
		// stays the same. Existing indices only get their time updated. A null argument reads the
		// list from user data, which is how Init and the listeners call it.
		for(int i = 0; i < pArrayList.Count; i++) {
			synData.SynUserQueue pUser = (synData.SynUserQueue)pArrayList[i] ;
			AddPreafab (pUser.iType,i,pUser.iTm);
		}
		grid.repositionNow = true;
		SetQueueAddPosAndCost ();
	}

	//隐藏所有队列
	public void SetAllQueueHide(){
		foreach (int key in mQueue_list.Keys) {
			GameObject item = mQueue_list[key];
			if(item != null){
				item.SetActive(false);
			}
		}
		grid.repositionNow = true;
	}

	//全部显示
	public void SetAllQueueShow(){
		grid.repositionNow = true;
		foreach (int key in mQueue_list.Keys) {
			GameObject item = mQueue_list[key];
			if(item != null){
				item.SetActive(true);
			}
		}
		
	}

	//更改添加队列按钮位置
	public void SetQueueAddPosAndCost(){
		int Count = 0;
		if (mQueue_list == null) {
			return;
		}
		foreach (int key in mQueue_list.Keys) {
			GameObject item = mQueue_list[key];
			if (item != null) {
				int type = item.GetComponent<Queue>().iType;
				if(type == iType){
					Count += 1;
					}
			}
		}
		// With more than four rows of the selected type, the add button is hidden.
		if (Count > 4) {
			mQueueAdd.SetActive(false);
		}else{
			mQueueAdd.SetActive(true);
		}
		//已有队列个数
		Vector3 pPos = grid.transform.localPosition;
		float height = grid.cellHeight;
		float _pos_y = pPos.y - (height * Count);
		Vector3 _pos = new Vector3(pPos.x,_pos_y,pPos.z);
		mQueueAdd.gameObject.transform.localPosition = _pos;
		mQueueAdd.GetComponent<Queue> ().SetCostNumByCount (Count,iType);
	}

	//发送cd
	public void ClearQueue(int _index){
		Protocol.User.clearuserqueue pPack = PackBuild.GetPackBuild().GetClearuserqueuePack(_index);
		Client.GetIO().SendIoMsg(pPack.nMsgID,pPack);
	}

	public void Getclearuserqueue_Ack(IODefine.BodyData aData)
	{
		Protocol.User.clearuserqueue_ack pPack = (Protocol.User.clearuserqueue_ack)aData.body;
		
		// Local data changes before the resync, so AddPreafab sees the new time on the existing
		// row. The second argument is fixed at 1 here, while the add handler passes the server's
		// type.
		Client.GetUser().GetUserData().ChangeQueue(pPack.nIndex,1,0);
		AddAllPrefab(Client.GetUser().GetUserData().GetUserBaseData().aAllQueue);
	}

	//发送添加队列
	public void SendAddQueue(int _type){
		Protocol.User.adduserqueue pPack = PackBuild.GetPackBuild().GetAdduserqueuePack (_type);
		Client.GetIO().SendIoMsg (pPack.nMsgID, pPack);
	}

	public void Getadduserqueue_Ack(IODefine.BodyData aData){
		Protocol.User.adduserqueue_ack pPack = (Protocol.User.adduserqueue_ack)aData.body;
		Client.GetUser().GetUserData().ChangeQueue(pPack.nIndex, pPack.nType, 0);
		AddAllPrefab(Client.GetUser().GetUserData().GetUserBaseData().aAllQueue);
	}

	public void ClearAllUsedQueue(){
		System.Collections.ArrayList pItems = Client.GetUser().GetUserData().GetUserBaseData().aAllQueue;
		// Sends one clear request for each queue of the selected type that still has time left,
		// using its list position as the index.
		for (int index=0; index<pItems.Count; index++) {
			synData.SynUserQueue pUser = (synData.SynUserQueue)pItems[index] ;
			if(pUser.iType == iType && pUser.iTm>0){
				ClearQueue(index);
			}
		}
	}

	public void TipClearQueue()
	{
		// A negative id means no row has asked for a clear, so nothing is sent.
		if (m_TipClearID < 0) return;
		ClearQueue (m_TipClearID);
	}
}
