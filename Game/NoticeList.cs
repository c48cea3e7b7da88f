/*
 * Holds one row of the notice title list. NoticeView fills it with a notice's title, its index and
 * the owning view object. Clicking the row waits for the camera spring to settle, then shows the
 * content frame for that index and hides the title frame.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using static Protocol;
using static Protocol.User;

public class NoticeList : MonoBehaviour {


	public UILabel mTitle;
	/// <summary>
	/// Stays -1 until SetNoticeShowData runs, so ClickShowContent ignores clicks on a row that was
	/// never filled.
	/// </summary>
	private int mIndex = - 1;
	private GameObject mNoticeView;
	private GameObject mContentFrame;
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void SetNoticeShowData(UserNotice.UserNodeData uData,int iIndex,GameObject obj)
	{
		mTitle.GetComponent<UILabel>().text = uData.sText;
		mIndex = iIndex;
		mNoticeView = obj;
	}

	NoticeView GetNoticeView()
	{
		return mNoticeView.GetComponent<NoticeView>();
	}

	void SetContentActive(bool bActive)
	{
		if(mContentFrame == null)
		{
			mContentFrame = mNoticeView.GetComponent<NoticeView>().GetContentFrame();
			if(mContentFrame == null)
			{
				return ;
			}
		}
		// Init must run before activation so the frame shows this row's text; both calls restore
		// the camera to the position NoticeView recorded.
		mContentFrame.GetComponent<NoticeContextFrame>().Init(mIndex,GetNoticeView().mViewCamPos);
		mContentFrame.GetComponent<NoticeContextFrame>().SetContextFrameActive(bActive,GetNoticeView().mViewCamPos);
	}

	IEnumerator ChangeShowContent()
	{
		UIDraggableCamera Camera = Client.GetViewUICamera().GetComponent<UIDraggableCamera>();
		int NumberOfRuns18 = 0;
		while(NumberOfRuns18 < 1000)
		{
			if(Camera.IsCameraSpringEnd())
			{
				break;
			}
			yield return 1;
			NumberOfRuns18 ++;
		}
		SetContentActive(true);
		mNoticeView.GetComponent<NoticeView>().SetTitleFrameActive(false);
	}

	public void ClickShowContent()
	{
		if(mIndex < 0)
			return ;
		StartCoroutine(ChangeShowContent());
	}
}
