/*
 * Forwards the panel's show and hide events to its NoticeView.
 */
using UnityEngine;
using static Protocol;
using static Protocol.User;


public class UINotice : MonoBehaviour {

	public NoticeView mNoticeView;
	
	public void OnPanelShow()
	{
		mNoticeView.OnPanelShow();
	}
	
	public void OnPanelHide()
	{
		mNoticeView.OnPanelHide();
	}
}
