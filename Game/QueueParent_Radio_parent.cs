/*
 * Controls the three queue tabs. Index 1 to 3 lights Radio0 to Radio2, and every selection passes
 * that index to the QueueParentUI two levels up as the queue type to show. Start initialises that
 * panel before selecting tab 1, so the rows exist before they are filtered.
 */
using UnityEngine;

public class QueueParent_Radio_parent : MonoBehaviour {
	public UIImageButton Radio0;
	public UIImageButton Radio1;
	public UIImageButton Radio2;

	void Start () {
		transform.parent.parent.GetComponent<QueueParentUI> ().Init ();
		SetRadioShow(1);
	}
	
	public void SetRadioShow(int index){
		SetAllRadioHide();
		switch(index)
		{
		case 1:
			(Radio0).GetComponent<QueueParentUI_Radio>().SetLight();
			break;
		case 2:
			(Radio1).GetComponent<QueueParentUI_Radio>().SetLight();
			break;
		case 3:
			(Radio2).GetComponent<QueueParentUI_Radio>().SetLight();
			break;
		}
		SetRadioData(index);
	}



	
	public void SetAllRadioHide()
	{
		(Radio0).GetComponent<QueueParentUI_Radio>().SetGary();
		(Radio1).GetComponent<QueueParentUI_Radio>().SetGary();
		(Radio2).GetComponent<QueueParentUI_Radio>().SetGary();
	}
	
	//加载radio内容
	public void SetRadioData(int index)
	{
		transform.parent.parent.GetComponent<QueueParentUI> ().SetTypeQueueShow (index);
	}
}
