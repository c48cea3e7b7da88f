/*
 * Shows pending friend requests as Friend_List cards keyed by user id, in the same way as
 * HandFriend but with card type 2. SetShow moves the panel on screen, rebuilds cards from the
 * user's request map and shows the SlightlyAll button. SetHide moves the panel 10000 units away
 * and hides that button. SlightlyAll forwards to FriendManager, and DelObj removes one card and
 * hides the friend function buttons.
 */
using UnityEngine;
using System.Collections.Generic;

public class RequestFriend : MonoBehaviour
{
    public UIGrid mGrid;
    public Transform item_parent;
    public GameObject mSlightlyBtn;
    /// <summary>
    /// Local position used while shown.
    /// </summary>
    Vector3 mPos = new Vector3(0, 0, -20);

    /// <summary>
    /// Cards by requesting user id; kept while hidden and updated in place on the next SetShow.
    /// </summary>
    Dictionary<long, GameObject> mFriendMap = new Dictionary<long, GameObject>();

    // Update is called once per frame
    void Update()
    {
        // Repositioning is requested every frame, so the grid settles after cards are added or
        // destroyed.
        mGrid.repositionNow = true;
    }

    public void SetHide()
    {
        Vector3 vec3 = new Vector3(10000, 0, 0);
        transform.localPosition = vec3;
        // Moving rather than deactivating keeps Update and the cards alive while hidden.
        mGrid.repositionNow = true;
        mSlightlyBtn.SetActive(false);
    }

    public void SetShow()
    {
        transform.localPosition = mPos;
        SetFriendData();
        mGrid.repositionNow = true;
        mSlightlyBtn.SetActive(true);
    }

    FriendData GetFriendData()
    {
        return Client.GetUser().GetUserData().GetFriendData();
    }

    public void SetFriendData()
    {
        FriendData.FriendRequestMap mFriendMapData = GetFriendData().mFriendRequestMap;
        if (mFriendMapData == null)
            return;

        // With no requests, existing cards are left as they are.
        if (mFriendMapData.dFriendRequestMap.Count < 1)
            return;

        foreach (long userId in mFriendMapData.dFriendRequestMap.Keys)
        {
            FriendData.FriendOneData mFriendOneData = mFriendMapData.dFriendRequestMap[userId];
            AddPrefabs(userId
                       , mFriendOneData.sName
                       , mFriendOneData.iCup
                       , 2);

        }
    }

    public void AddPrefabs(long _userId
                           , string _name
                           , int _cup
                           , int _type)
    {

        if (mFriendMap.ContainsKey(_userId))
        {
            GameObject itemObj = mFriendMap[_userId];
            itemObj.GetComponentInChildren<FriendList>().SetListData(_userId
                                                                     , _name
                                                                     , _cup
                                                                     , _type);
        }
        else
        {
            Vector3 vec3 = new Vector3(0, 0, -3);
            string path = Client.GetUIPath() + "Friend_List";
            GameObject itemObj = Client.LoadPrefab(item_parent
                                                    , path
                                                    , vec3
                                                    , item_parent.rotation);
            // Names include the user id, e.g. FriendList42.
            itemObj.name = "FriendList" + _userId;
            itemObj.transform.localPosition = vec3;
            itemObj.transform.localScale = new Vector3(1, 1, 1);
            itemObj.GetComponentInChildren<FriendList>().SetListData(_userId
                                                                     , _name
                                                                     , _cup
                                                                     , _type);
            // Added only after SetListData, so the map holds only filled cards.
            mFriendMap.Add(_userId, itemObj);

            mGrid.repositionNow = true;
        }
    }

    public void ClearMap()
    {
        if (mFriendMap.Count < 1)
            return;
        foreach (GameObject _go in mFriendMap.Values)
        {
            Destroy(_go);
        }
        mFriendMap.Clear();
    }

    public void SlightlyAll()
    {
        // The card list itself is not cleared here.
        Client.GetOpMap().GetComponent<FriendManager>().SlightlyAll();
    }

    public void DelObj(long _userId)
    {
        // A negative id or an empty map returns before the button panel is hidden.
        if (_userId < 0)
            return;
        if (mFriendMap.Count < 1)
            return;
        int _signal = 0;
        // Removal waits until after the loop, because changing the dictionary while enumerating
        // its keys would throw.
        foreach (long _userid in mFriendMap.Keys)
        {
            if (_userid == _userId)
            {
                GameObject _go = mFriendMap[_userid];
                Destroy(_go);
                _signal = 1;
            }
        }
        if (_signal == 1)
            mFriendMap.Remove(_userId);
        // HandFriend shows this panel after a delete, but the request list hides it, even when no
        // card matched.
        Client.HideTopMenuPanel("FriendFunBtn_parent");//组合按钮
        mGrid.repositionNow = true;
    }
}
