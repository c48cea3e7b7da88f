/*
 * Returns from the detail panel to the panel it was opened from and re-initialises that panel with
 * the stored building id. iType defaults to 1, the training panel, until SeInfoBack is called.
 */
using UnityEngine;

public class SoldierInfoOfBulid_back : MonoBehaviour {
	
	private int iBulidId;
	private int iType =1 ;
	
	public void SeInfoBack(int bulidid ,int type)
	{
		iType =type;
		iBulidId = bulidid;
	}
	
	void OnClick()
	{
		if(iType == 1)
		{
			Client.HidePanel("SoldierInfoOfBulid");
			Client.ShowPanel("BulidSoldier");
			
			Client.Find("BulidSoldier").GetComponent<BulidSoldier>().Init(iBulidId);
			
		}else
		{
			Client.HidePanel("SoldierInfoOfBulid");
			Client.ShowPanel("SoldierLevelUp");
			
			Client.Find("SoldierLevelUp").GetComponent<SoldierLevelUp>().Init(iBulidId);
		}
	}
}
