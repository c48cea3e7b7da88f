/*
 * Hides the QueueParentUI panel when this object is clicked.
 */
using UnityEngine;

public class QueueParentUI_close_btn : MonoBehaviour {

	void OnClick(){
		Client.HidePanel ("QueueParentUI");
	}
}
