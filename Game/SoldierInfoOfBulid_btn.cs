/*
 * Upgrade button on the detail panel. It is hidden in training mode and stores the ids it is
 * given.
 */
using synData;
using UnityEngine;
using System.Collections;

public class SoldierInfoOfBulid_btn : MonoBehaviour {
	
	int iBulidId;
	long I64DefId;
	

	//兵种升级冷却时间没到不可升级
	private bool SetIsCanClick()
	{
		// Returns false when any queue entry of type 2 still has time left, regardless of which
		// soldier it belongs to.
		bool IsCan = true;
		
		System.Collections.ArrayList queList =  Client.GetUser().GetUserData().GetUserBaseData().aAllQueue;
		for(int i = 0; i < queList.Count; i++)
		{
			SynUserQueue tSynUserQueue = (SynUserQueue)queList[i] ;
			
			//兵种队列中有兵种正在升级当前兵种时，不可点击
			if(tSynUserQueue.iType == 2 && tSynUserQueue.iTm > 0)  
			{
				IsCan = false;
			}
		}
		
		return IsCan;
	}
	
	//升级兵种发送 或者隐藏
	public void SetLevelUpSend(int _bulidId ,long _defId ,int type)
	{
		if(type == 1)
		{
			gameObject.SetActive(false);
		}
		else{
			gameObject.SetActive(true);
		}
		
		iBulidId = _bulidId;
		I64DefId = _defId;
	}
	
	void OnClick()
	{	
		if(!SetIsCanClick()) return;
		
		// The stored building and soldier ids are sent to the SoldierManager on the op map.
		Client.GetOpMap().GetComponent<SoldierManager>().SoldierLevelUp(iBulidId,I64DefId);

	}
}
