/*
 * Hides the detail panel without re-opening any other panel.
 */
using UnityEngine;

public class SoldierInfoOfBulid_close_btn : MonoBehaviour {
	void OnClick()
	{
		Client.HidePanel("SoldierInfoOfBulid");
	}
}
