/*
 * Clicking calls SetHide(true) on the taskList found on mParentName.
 */
using UnityEngine;

public class tasklist_jia_btn : MonoBehaviour 
{

	public GameObject mParentName;

	void OnClick()
	{
		mParentName.GetComponent<taskList>().SetHide(true);
	}
	
}
