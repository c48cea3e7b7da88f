/*
 * Clicking hides both the daily activity menu and the main UI panel.
 */
using UnityEngine;

public class MapDailyMenu_close_btn : MonoBehaviour {

	void OnClick () 
	{
		Client.HidePanel("MapDailyMenu");
		Client.HidePanel("mainUI");
	}
}
