/*
 * Clicking calls SetHide(false) on the taskList found on mParentName.
 */
using UnityEngine;

public class tasklist_jian_btn : MonoBehaviour 
{

	public GameObject mParentName;

	void OnClick()
	{
		mParentName.GetComponent<taskList>().SetHide(false);
	}
	
}
