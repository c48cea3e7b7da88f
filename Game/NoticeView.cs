/*
 * Drives the notice panel, which switches between a scrolling list of notice titles and the text
 * of one notice. On the first show it loads the title frame and fills it through ShowText and the
 * AddPrefab coroutine, which records the settled camera position in mViewCamPos and then sets
 * m_NoticeIsDone; later shows only reactivate the frame. A NoticeList row asks GetContentFrame for
 * the content frame and calls SetTitleFrameActive(false), which flips m_Type so the close button
 * returns to the list instead of closing. Each switch first waits, up to 1000 frames, for the
 * draggable camera's spring to end.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using static Protocol;
using static Protocol.User;

public class NoticeView : MonoBehaviour {

	public Transform m_pViewUILeftTop;
	public Transform m_pViewUIRightBottom;
	public GameObject m_CloseButton;
	/// <summary>
	/// Picks what ClickCloseSure does; SetTitleFrameActive keeps it in step with whichever frame is
	/// visible.
	/// </summary>
	public int m_Type = NoticeViewType.TypeTitle;
	/// <summary>
	/// Keyed by notice index; Dictionary.Add throws on a repeated key, so ShowText calls ClearMap
	/// before each rebuild.
	/// </summary>
	public Dictionary<int, GameObject> mRankDataMap = new Dictionary<int, GameObject>();

	private GameObject m_Parent_TextFrame;
	/// <summary>
	/// While false, ClickCloseSure ignores close requests in title mode.
	/// </summary>
	private bool m_NoticeIsDone = false;

	UIViewport pUIViewport;
	UIDraggableCamera pUIDraggableCamera;
	public ViewCameraPosition mViewCamPos = new ViewCameraPosition();
	void Awake()
	{
		pUIViewport = Client.GetViewUICamera().GetComponent<UIViewport>();
		pUIDraggableCamera = Client.GetViewUICamera().GetComponent<UIDraggableCamera>();
		m_Type = NoticeViewType.TypeTitle;
	}

	public void SetNoticeDate()
	{
		pUIViewport.topLeft = m_pViewUILeftTop;
		pUIViewport.bottomRight = m_pViewUIRightBottom;
		gameObject.GetComponent<UIDragCamera>().draggableCamera = pUIDraggableCamera;
		// Only the first call builds the list; afterwards the frame is reactivated and the early
		// return skips ShowText.
		if(m_Parent_TextFrame == null)
		{
			m_Parent_TextFrame =Client.LoadPrefab(Client.GetViewUIParent(),Client.GetUIPath() + "GongGaoTitleFrame");
		}
		else
		{
			m_Parent_TextFrame.SetActive(true);
			Client.GetViewCameraControl().ResetPosition(mViewCamPos);
			return;
		}
		ShowText();
	}

	void ShowText()
	{
		// With no notices the frame stays empty and m_NoticeIsDone is set at once, so the close
		// button can close the title view.
		ArrayList   mlist = Client.GetUser().GetUserData().GetUserNoticeData().GetArraylist();
		if(mlist.Count == 0)
		{
			m_NoticeIsDone = true;
			return;
		}
		ClearMap();
		StartCoroutine(AddPrefab(mlist));
	}

	/// <summary>
	/// Adds rows nine per frame: with 20 notices it yields after rows 9 and 18 and adds the last
	/// two in the third frame.
	/// </summary>
	IEnumerator AddPrefab(ArrayList aList)
	{
		int index = 0;
		int sz = aList.Count;
		m_NoticeIsDone = false;
		m_CloseButton.GetComponentInChildren<UILabel>().text = Client.GetLanguageById(914);
		UIDraggableCamera Camera = Client.GetViewUICamera().GetComponent<UIDraggableCamera>();
		for(int i = 0 ; i < sz ; ++ i)
		{
			var _userNoticeData = (UserNotice.UserNodeData)aList[i];
			GameObject go = Client.LoadPrefab(m_Parent_TextFrame,Client.GetUIPath() + "GongGaoTitleList");
			// Zero-padding to ten digits keeps every name the same length, so name order matches
			// index order; for example 7 gives 0000000007.
			go.name = i.ToString("D10");
			go.GetComponentInChildren<NoticeList>().SetNoticeShowData(_userNoticeData,i,this.gameObject);
			go.GetComponent<UIDragCamera>().draggableCamera = pUIDraggableCamera;
			mRankDataMap.Add(i,go);
			index +=1;
			if(index == 9)
			{
				index = 0;
				yield return 1;
			}
		}
		// The yield after requesting a reposition lets the table lay out the rows before the
		// camera is reset.
		m_Parent_TextFrame.GetComponent<UITable>().repositionNow = true;
		yield return 1;
		if(sz >6)
		{
			Camera.ResetCameraPosByUiWidget(false);
		}
		else
		{
			Camera.ResetCameraPosByUiWidget(true);
		}
		yield return 1;
		int NumberOfRuns15 = 0;
		// If the spring never ends within 1000 frames, mViewCamPos keeps its earlier value, yet
		// m_NoticeIsDone is still set.
		while(NumberOfRuns15 < 1000)
		{
			if(Camera.IsCameraSpringEnd())
			{
				Client.GetViewCameraControl().GetPosition(mViewCamPos);
				break;
			}
			yield return 1;
			NumberOfRuns15 ++;
		}
		m_NoticeIsDone = true;
	}

	public void ClearMap()
	{
		if(mRankDataMap.Count < 1)
			return;
		foreach(GameObject go in mRankDataMap.Values)
		{
			UnityEngine.Object.Destroy(go);
		}
		mRankDataMap.Clear();
	}
	IEnumerator ChangeTitleContentView()
	{
		UIDraggableCamera Camera = Client.GetViewUICamera().GetComponent<UIDraggableCamera>();
		int NumberOfRuns16 = 0;
		while(NumberOfRuns16 < 1000)
		{
			if(Camera.IsCameraSpringEnd())
			{
				break;
			}
			yield return 1;
			NumberOfRuns16 ++;
		}
		SetTitleFrameActive(true);
		m_ContentFrame.SetActive(false);
	}
	/// <summary>
	/// After the camera settles, hides the gonggao panel, deactivates both frames, tells the
	/// loading panel its progress ended if that panel exists, and restores the saved camera
	/// position.
	/// </summary>
	IEnumerator CloseTitleView()
	{
		UIDraggableCamera Camera = Client.GetViewUICamera().GetComponent<UIDraggableCamera>();
		int NumberOfRuns17 = 0;
		while(NumberOfRuns17 < 1000)
		{
			if(Camera.IsCameraSpringEnd())
			{
				break;
			}
			yield return 1;
			NumberOfRuns17 ++;
		}
		Client.GetUIMgr().HidePanel("gonggao");
		OnPanelHide();
		GameObject loading = Client.GetUIMgr().GetPanel("UILoading");
		if(loading != null)
			loading.GetComponent<loading>().OnProgressEnd();
		Client.GetViewCameraControl().ResetPosition(mViewCamPos);
	}

	public void ClickCloseSure()
	{
		if(m_Type == NoticeViewType.TypeTitle)
		{
			if(m_NoticeIsDone)
			{
				StartCoroutine(CloseTitleView());
			}
		}
		else if(m_Type == NoticeViewType.TypeContent)
		{
			StartCoroutine(ChangeTitleContentView());
		}
		
	}
	public void OnPanelShow()
	{
		SetNoticeDate();
	}
	public void OnPanelHide()
	{
		if(m_Parent_TextFrame != null)
		{
			m_Parent_TextFrame.SetActive(false);
		}
		if(m_ContentFrame != null)
			m_ContentFrame.SetActive(false);
	}

	/// <summary>
	/// When the title frame was never loaded, this loads and fills it regardless of bActive and
	/// leaves m_Type unchanged.
	/// </summary>
	public void SetTitleFrameActive(bool bActive)
	{
		if(m_Parent_TextFrame == null)
		{
			m_Parent_TextFrame =Client.LoadPrefab(Client.GetViewUIParent(),Client.GetUIPath() + "GongGaoTitleFrame");
			ShowText();
			return;
		}
		m_Parent_TextFrame.SetActive(bActive);
		if(bActive)
		{
			m_Type = NoticeViewType.TypeTitle;
			m_CloseButton.GetComponentInChildren<UILabel>().text = Client.GetLanguageById(914);
			Client.GetViewCameraControl().ResetPosition(mViewCamPos);
		}
		else
		{
			m_Type = NoticeViewType.TypeContent;
			m_CloseButton.GetComponentInChildren<UILabel>().text = Client.GetLanguageById(915);
		}
	}

	GameObject m_ContentFrame;
	public GameObject GetContentFrame()
	{
		if(m_ContentFrame == null)
		{
			m_ContentFrame = Client.LoadPrefab(Client.GetViewUIParent(),Client.GetUIPath() + "GongGaoContentFrame");
		}
		return m_ContentFrame;
	}

	private struct NoticeViewType
	{
		public const int TypeTitle = 1;
		public const int TypeContent = 2;
	}

}
