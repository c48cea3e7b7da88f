/*
 * Clicking asks the training panel to show the fast-training cost prompt.
 */
using UnityEngine;

public class BulidSoldier_finish_btn : MonoBehaviour {

	public void OnClick()
	{
		Client.Find("BulidSoldier").GetComponent<BulidSoldier>().FastCreateSoldierTip();
	}
}
