/*
 * Lists mail items. SetShow moves the panel into view and builds or refreshes one item prefab per
 * email in the user's email data. SetHide moves the panel far off to the side. Items are cached by
 * email key, so a later SetShow updates existing items instead of loading new ones, and ClearMap
 * destroys them all.
 */
using UnityEngine;
using System.Collections.Generic;

public class Mail_mail : MonoBehaviour
{
    public UIGrid mGrid;
    public Transform item_parent;

    private Vector3 mPos = new Vector3(0f, 0f, 0f);

    // 模块索引 对应 镜像 唯一id对
    private Dictionary<int, GameObject> mMailMap = new Dictionary<int, GameObject>();//emialList
    
    

    public void SetHide()
    {
        // Hiding moves the panel to x=10000 rather than deactivating it.
        Vector3 tmpPos = new Vector3(10000, 0.0f, 0);
        transform.localPosition = tmpPos;
        mGrid.repositionNow = true;
    }

    public void SetShow()
    {
        transform.localPosition = mPos;
        SetMailData();
        mGrid.repositionNow = true;
    }

    private EmailData GetMailData()
    {
        return Client.GetUser().GetUserData().GetEmailData();
    }

    public void SetMailData()
    {
        EmailData.AllEmailData mAllEmailData = GetMailData().mAllEmailData;
        if (mAllEmailData == null)
        {
            return;
        }

        if (mAllEmailData.dEmailInfoMap.dEmailInfo == null || mAllEmailData.dEmailInfoMap.dEmailInfo.Count < 1)
        {
            return;
        }
        foreach (int i in mAllEmailData.dEmailInfoMap.dEmailInfo.Keys)
        {
            EmailData.EmailInfo tmpEmailInfo = mAllEmailData.dEmailInfoMap.dEmailInfo[i];
            AddPrefabs(i, tmpEmailInfo);
        }
    }

    public void AddPrefabs( int _index, EmailData.EmailInfo _EmailInfo)
    {
        if (mMailMap.ContainsKey(_index))
        {
            GameObject tmp = mMailMap[_index];
            // An existing item only receives the new data; no prefab is loaded.
            tmp.GetComponentInChildren<mail_Mail_List>().SetMailData(_EmailInfo);
            return ;
        }


        // New items sit at z=-7 with scale 0.95, and the grid repositions them afterwards.
        Vector3 mPos = new Vector3(0f, 0f, -7f);
        GameObject tmpItem = Client.LoadPrefab(item_parent, Client.GetUIPath() + "mail_Mail_List", mPos, item_parent.rotation);
        tmpItem.name = "mail_Mail_List" + _index;
        tmpItem.transform.localPosition = mPos;
        tmpItem.transform.localScale = new Vector3(0.95f, 0.95f, 1);


        tmpItem.GetComponentInChildren<mail_Mail_List>().SetMailData(_EmailInfo);
        mMailMap.Add(_index, tmpItem);
        mGrid.repositionNow = true;
    }

    public void ClearMap()
    {
        if (mMailMap.Count < 1)
        {
            return;
        }

        foreach (GameObject tmp in mMailMap.Values)
        {
            Destroy(tmp);
        }
        mMailMap.Clear();

    }
}
