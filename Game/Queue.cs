/*
 * One queue row, or the add-queue button when used as QueueParentUI's mQueueAdd. It shows
 * remaining time, keeps the cost of buying the next queue, and forwards buy and clear-time
 * requests to the UI root with SendMessage.
 */
using UnityEngine;
using System.Collections;

public class Queue : MonoBehaviour {
	public UISprite mIcon;
	public UISprite mCostIcon;
	public UILabel mName;
	public UILabel mTime;
	public UILabel mCost;
	public UILabel mBtnWord;
	public UIImageButton mAdd;
	public int iType;//类型
	private int iIndex;
	private int iTime; //时间
	private int iCount; //第几个队列
	private int iCost; //需要消耗的钻石数量

	public void SetQueueType(int type,int _index){
		if(_index == 0)
		{
			mAdd.gameObject.AddComponent<GuideObject>();
			mAdd.gameObject.GetComponent<GuideObject>().SetMyGuideId(1002);
			mAdd.gameObject.tag = "guide";
		}
		iType = type;
		iIndex = _index;
		mCostIcon.gameObject.SetActive (true);
		mTime.gameObject.SetActive (true);
		mAdd.gameObject.SetActive(true);
		switch (type) {
		case -1:
			mCostIcon.gameObject.SetActive (false);
			mAdd.gameObject.SetActive(true);
			mTime.text = string.Empty;
			break;
		case 1:
			break;
		case 2:
			break;
		}
	}
	public void SetCostNumByCount(int _count,int _type){
		// Cost grows by 200 for each queue above the second: count 2 gives 200, count 4 gives 600
		// and count 1 gives 0.
		int iCost = (_count-2)*200 +200;
		mCost.text = iCost.ToString();
		iCount = _count;
		this.iCost = iCost;
	}

	public void SetCutDownTimeBegin(int time){
		SetQueueTime(time);
	}

	public void SetQueueTime(float time){
		if (time <= 0) {
			mTime.text = string.Empty;
			iTime = 0;
		}else{
			string text = Client.GetTimeShowType((int)time, true);
			mTime.text = text;
			iTime = (int)time;
		}
	}



	public void ClickAddQueue(){
		if (iCount > 4) {
			return;
		}
		Client.GetUI ().SendMessage ("ShowBuyQueue",iCost);
	}

	public void ClickClear(){
		if (iTime <= 0) {
			return;
		}
		QueueParentUI parent = Client.Find ("QueueParentUI").GetComponent<QueueParentUI> ();
		parent.m_TipClearID = iIndex;

		// The index is stored on the parent so TipClearQueue can send it later. The price is per
		// started block of 300: time 299 gives 1 and time 300 gives 2.
		int count = iTime / 300 + 1;
		Client.GetUI ().SendMessage ("ShowClearQueue",count);
	}

}
