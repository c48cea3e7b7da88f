/*
 * Builds the ranking list inside the scrollable view camera. The rank data listener calls
 * SetRankDate, which points the shared UIViewport and UIDraggableCamera at this panel and creates
 * or reactivates the Ranking_viewUI container. It then either rebuilds the rows or restores the
 * saved camera position. A coroutine adds rows in batches into mRankDataMap by position and, once
 * the camera settles, saves its position in mViewCamPos. OnPanelHide deactivates the container,
 * which sits under the view UI parent.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RankDataSet : MonoBehaviour
{
    public Transform m_pViewUILeftTop;
    public Transform m_pViewUIRightBottom;

    public Transform item_parent;

    private GameObject mFunbtnParent;

    private GameObject m_pRankingViewUI = null;

    public GameObject mRank;

    public int mRankhight;
    public float curY;
    public int mRun;

    private UIViewport pUIViewport;
    private UIDraggableCamera pUIDraggableCamera;
	private Vector3 mPos = new Vector3(0,0,-7);

    private ViewCameraPosition mViewCamPos = new ViewCameraPosition();
    public Dictionary<int, GameObject> mRankDataMap = new Dictionary<int, GameObject>();


    //------------------------------------------------------------------------------------
    void Awake()
    {
        mRun = 0;
        GetRankData().RankDataListener.AddListener(SetRankDate, 0);

        pUIViewport = Client.GetViewUICamera().GetComponent<UIViewport>();
        pUIDraggableCamera = Client.GetViewUICamera().GetComponent<UIDraggableCamera>();
    }

    private RankData GetRankData()
    {
        return Client.GetUser().GetUserData().GetRankData();
    }


	public void SetRankDate(object aList)
    {
        // 设置UIViewport的范围
        pUIViewport.topLeft = m_pViewUILeftTop;
        pUIViewport.bottomRight = m_pViewUIRightBottom;
        // 将UIDraggableCamera交给RankDataSet脚本中的梯度层
        gameObject.GetComponent<UIDragCamera>().draggableCamera = pUIDraggableCamera;
		// 实例化Ranking_viewUI预制体
        if (m_pRankingViewUI == null)
        {
			// The container is created once and afterwards only reactivated. A non-null list
			// clears and rebuilds the rows. Null restores mViewCamPos, which holds a position only
			// after a rebuild has settled.
			m_pRankingViewUI = Client.LoadPrefab((Client.GetViewUIParent()), Client.GetUIPath() + "Ranking_viewUI");
        }
        else
        {
            m_pRankingViewUI.SetActive(true);
        }
		// 如果aList不为空，则重新生成列表，否则恢复此前的位置
		if (null != aList)
		{
			// 清空RankdataMap
			ClearMap();
			// pRankDataList中是从服务器端发送过来的所有排名信息
			ArrayList pRankDataList = (ArrayList)aList;
			// 开启协程
			StartCoroutine(AddPrefab(pRankDataList));
		}
		else
		{
			// 恢复此前的位置
			Client.GetViewCameraControl().ResetPosition(mViewCamPos);

		}
    }
	
	// 添加预制体
	IEnumerator AddPrefab(ArrayList aList)
	{
		// 帧数计数每满某数值进入等待状态
		int index = 0;
		int sz = aList.Count;
		for (int i = 0; i < sz; i++)
		{
			RankData.UserRankData _UserRankData = (RankData.UserRankData)aList[i];
            GameObject go = Client.LoadPrefab(m_pRankingViewUI, Client.GetUIPath() + "Ranking_list");
			// Rows are named by zero-padded position, so row 12 becomes "0000000012" and the names
			// sort in rank order. The displayed rank is the position plus 1.
			go.name = i.ToString("D10");
			go.GetComponentInChildren<RankingList>().SetRankData(_UserRankData, i + 1);
			go.GetComponent<UIDragCamera>().draggableCamera = pUIDraggableCamera;
			mRankDataMap.Add(i, go);
			index++;
			// After every nine rows the coroutine waits one frame and resets the camera, spreading
			// instantiation across frames.
			if (index == 9)
			{
				index = 0;
				yield return 1;
				Client.GetViewUICamera().GetComponent<UIDraggableCamera>().ResetCameraPosByUiWidget(true);
			}
		}
		// 重置UITable
		m_pRankingViewUI.GetComponent<UITable>().repositionNow = true;
		yield return 1;
        // Ten rows or fewer pass true to the camera reset; longer lists pass false.
        if (mRankDataMap.Count <= 10)
        {
            Client.GetViewUICamera().GetComponent<UIDraggableCamera>().ResetCameraPosByUiWidget(true);
        }
        else
        {
            Client.GetViewUICamera().GetComponent<UIDraggableCamera>().ResetCameraPosByUiWidget(false);
        }
		yield return 1;
		// 更新相机位置
		for (int i = 0; i < 1000; i++)
		{
			// Polls once per frame for at most 1000 frames until the camera spring stops, then
			// saves its position. If it never stops, no position is saved.
			if (Client.GetViewUICamera().GetComponent<UIDraggableCamera>().IsCameraSpringEnd())
			{
				Client.GetViewCameraControl().GetPosition(mViewCamPos);
				break;
			}
			yield return 1;
		}
	}

    //删除资源
    public void ClearMap()
    {
        // Destroys every row object and empties the map, so the next AddPrefab can reuse the
        // indices.
        if (mRankDataMap.Count < 1)
        {
            return;
        }
        foreach (GameObject pGameObject in mRankDataMap.Values)
        {
			Destroy(pGameObject);
        }
        mRankDataMap.Clear();
    }

	public void ClickClose()
	{
		Client.HidePanel("Ranking");
	}

    public void OnPanelShow()
    {

    }

    public void OnPanelHide()
    {
        if (null != m_pRankingViewUI)
        {
            m_pRankingViewUI.SetActive(false);
        }
    }



}
