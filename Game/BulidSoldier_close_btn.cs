/*
 * Clears both lists of the training panel before hiding it, so Init rebuilds them.
 */
using UnityEngine;

public class BulidSoldier_close_btn : MonoBehaviour {
	
	void OnClick()
	{
		//每次关闭界面，刷新界面
		Client.Find("BulidSoldier").GetComponent<BulidSoldier>().DelAllSoldierList();
		
		Client.Find("BulidSoldier").GetComponent<BulidSoldier>().DelAllBulidList();
		
		Client.HidePanel("BulidSoldier");
	}
}
