/*
 * Shows the text of one notice in a draggable content frame, tying its content to the view UI's
 * draggable camera on Awake and restoring a saved camera position whenever the frame is filled or
 * toggled.
 */
using UnityEngine;
using System.Collections;
using static Protocol;
using static Protocol.User;

public class NoticeContextFrame : MonoBehaviour {

	public GameObject mContent;
	public UILabel m_Label;

	void Start () {
	
	}

	void Awake () {
		mContent.GetComponent<UIDragCamera>().draggableCamera = Client.GetViewUICamera().GetComponent<UIDraggableCamera>();
	}
	void Update () {
	
	}

	public void Init(int iNum,ViewCameraPosition pos)
	{
		// iNum indexes the user's notice list; a negative index leaves the label and camera
		// unchanged.
		if(iNum < 0)
			return;
		ArrayList   mlist = Client.GetUser().GetUserData().GetUserNoticeData().GetArraylist();
		UserNotice .UserNodeData  UData = (UserNotice.UserNodeData)mlist[iNum];
		m_Label.text = UData.sContext;
		Client.GetViewCameraControl().ResetPosition(pos);
	}

	public void SetContextFrameActive(bool bActive,ViewCameraPosition pos)
	{
		this.gameObject.SetActive(bActive);
		Client.GetViewCameraControl().ResetPosition(pos);
	}

}
