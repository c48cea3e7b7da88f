/*
 * Shows battle-record entries from the user's email data in a separate view UI camera. SetPKDate
 * points that camera's viewport at two corner transforms, loads the container prefab once, and
 * rebuilds the entries when their count has changed. The rebuild runs as a coroutine that fills a
 * table, resets the camera over a few frames and then records the settled camera position. When
 * the count is unchanged, that recorded position is restored instead. OnPanelHide only deactivates
 * the container.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Mail_pk : MonoBehaviour
{
    public UIGrid mGrid;
    public Transform item_parent;
    public Transform m_pViewUILeftTop;
    public Transform m_pViewUIRightBottom;


    /// <summary>
    /// Components of the view UI camera, fetched in Awake; SetPKDate depends on them being set.
    /// </summary>
    private UIViewport pUIViewport;
    private UIDraggableCamera pUIDraggableCamera;

    private Vector3 mPos = new Vector3(0f, 0f, 0f);

    // 模块索引 对应 镜像 唯一id对
    private Dictionary<int, GameObject> mPkDateMap = new Dictionary<int, GameObject>();

 
    /// <summary>
    /// Camera position saved once a rebuild settles, and restored when SetPKDate finds the entry
    /// count unchanged.
    /// </summary>
    private ViewCameraPosition mViewCamPos = new ViewCameraPosition();
    private GameObject m_pPKMailViewUI = null;

    void Awake()
    {
         pUIViewport = Client.GetViewUICamera().GetComponent<UIViewport>();
         pUIDraggableCamera = Client.GetViewUICamera().GetComponent<UIDraggableCamera>();

    }
    public void SetHide()
    {
        Vector3 tmpPos = new Vector3(10000, 0.0f, 0);
        transform.localPosition = tmpPos;
    }

    public void SetShow()
    {
        transform.localPosition = mPos;
    }

    private EmailData GetMailData()
    {
        return Client.GetUser().GetUserData().GetEmailData();
    }

    public void SetPKDate()
    {
        EmailData.PKDateMap mPKDateMap = GetMailData().mPKDateMap;
        // The viewport and drag camera are pointed at this panel before the empty check, so they
        // are set even when there are no entries.
        pUIViewport.topLeft = m_pViewUILeftTop;
        pUIViewport.bottomRight = m_pViewUIRightBottom;
        gameObject.GetComponent<UIDragCamera>().draggableCamera = pUIDraggableCamera;

        if (mPKDateMap == null || mPKDateMap.dPKOneDate.Count < 1)
        {
            return;
        }
        if (m_pPKMailViewUI == null)
        {
            m_pPKMailViewUI = Client.LoadPrefab(Client.GetViewUIParent(), Client.GetUIPath() + "Pkrizhi_viewUI");
        }
        else
        {
            m_pPKMailViewUI.SetActive(true);
        }
        // Only counts are compared. A data set with the same count but different entries keeps the
        // old objects and just restores the camera.
        if (mPkDateMap.Count != mPKDateMap.dPKOneDate.Count)
        {

            // The map is emptied first, so the coroutine loads a fresh object for every entry.
            ClearMap();

            StartCoroutine(AddPrefabs(mPKDateMap));
        }
        else
        {
            Client.GetViewCameraControl().ResetPosition(mViewCamPos);
        }
        
    }
    IEnumerator AddPrefabs( EmailData.PKDateMap _PKDateMap)
    {
        foreach (int _index in _PKDateMap.dPKOneDate.Keys)
        {
            EmailData.PKOneDate _PKOneDate = _PKDateMap.dPKOneDate[_index];
            
            if ( mPkDateMap.ContainsKey(_index))
            {
                GameObject obj = mPkDateMap[_index];
                obj.GetComponentInChildren<Pkrizhi_list_parent>().SetPkrizhiListData(_PKOneDate);
            }
            else
            {
                GameObject go = Client.LoadPrefab(m_pPKMailViewUI, Client.GetUIPath() + "Pkrizhi_list_parent");
                // Names are the key padded to ten digits, so 42 becomes 0000000042 and name order
                // matches numeric order for non-negative keys.
                go.name = _index.ToString("D10");
                go.GetComponentInChildren<Pkrizhi_list_parent>().SetPkrizhiListData(_PKOneDate);
                mPkDateMap.Add(_index, go);
                go.GetComponent<UIDragCamera>().draggableCamera = pUIDraggableCamera;

            }
            
        }

        m_pPKMailViewUI.GetComponent<UITable>().repositionNow = true;
       
        // Waits a frame after requesting the table reposition before resetting the camera.
        yield return 1;
        // With two or fewer entries the camera reset is called with true; with more it is called
        // with false.
        if (mPkDateMap.Count <= 2)
        {
            Client.GetViewUICamera().GetComponent<UIDraggableCamera>().ResetCameraPosByUiWidget(true);
            
        }
        else
        {
            Client.GetViewUICamera().GetComponent<UIDraggableCamera>().ResetCameraPosByUiWidget(false);

        }
        yield return 1;

        // Polls once per frame, for at most 1000 frames, until the camera spring settles, then
        // stores the position. If it never settles, mViewCamPos keeps its previous value.
        int i = 0;
        while (i < 1000)
        {
            if (Client.GetViewUICamera().GetComponent<UIDraggableCamera>().IsCameraSpringEnd())
            {
                Client.GetViewCameraControl().GetPosition(mViewCamPos);
                break;
            }
            yield return 1;
            i++;
        }

    }

    public void ClearMap()
    {
        if (mPkDateMap.Count < 1)
        {
            return;
        }

        foreach (GameObject tmp in mPkDateMap.Values)
        {
            Destroy(tmp);
        }
        mPkDateMap.Clear();
    }


    public void OnPanelShow()
    {
    }

    public void OnPanelHide()
    {
        // Only the container is hidden; the entries stay in the map for the next SetPKDate.
        if (m_pPKMailViewUI != null)
        {
            m_pPKMailViewUI.SetActive(false);
        } 
    }


}
