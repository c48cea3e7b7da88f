/*
 * Clears the soldier rows before hiding, so the next Init rebuilds them; queue rows are kept.
 */
using UnityEngine;

public class SoldierLevelUp_close_btn : MonoBehaviour {
	
	void OnClick()
	{	
		//每次关闭界面，刷新界面
		Client.Find("SoldierLevelUp").GetComponent<SoldierLevelUp>().DelAllSoldierList();
		
		Client.HidePanel("SoldierLevelUp");
	}
}
