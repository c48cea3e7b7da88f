/*
 * Shows the friend list as a grid of Friend_List cards keyed by user id. SetFriendData walks the
 * user's friend map, and AddPrefabs either updates an existing card or creates a new one with type
 * 1. SetShow and SetHide move the panel on and off screen rather than deactivating it. DelObj and
 * ClearMap destroy cards and drop them from mFriendMap.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class HandFriend : MonoBehaviour
{
    public UIGrid mGrid;
    public Transform item_parent;
    /// <summary>
    /// On-screen local position restored by SetShow.
    /// </summary>
    Vector3 mPos = new Vector3(0, 0, -20);

    /// <summary>
    /// One card per user id; cards stay while the panel is hidden, so showing it again updates them
    /// in place.
    /// </summary>
    Dictionary<long, GameObject> mFriendMap = new Dictionary<long, GameObject>();
    // Use this for initialization
    void Start()
    {
        SetFriendData();
    }

    // Update is called once per frame
    void Update()
    {
        // The grid is asked to reposition every frame.
        mGrid.repositionNow = true;
    }

    public void SetHide()
    {
        // Hiding moves the panel 10000 units along x instead of deactivating it, so Update keeps
        // running.
        Vector3 vec3 = new Vector3(10000, 0, 0);
        transform.localPosition = vec3;
        mGrid.repositionNow = true;
    }

    public void SetShow()
    {
        transform.localPosition = mPos;
        SetFriendData();
        mGrid.repositionNow = true;
    }

    FriendData GetFriendData()
    {
        return Client.GetUser().GetUserData().GetFriendData();
    }

    public void SetFriendData()
    {
        FriendData.FriendMap mFriendMapData = GetFriendData().mFriendMap;
        // A null or empty map returns without touching existing cards; friends no longer in the
        // map keep their cards until DelObj or ClearMap.
        if (mFriendMapData == null)
            return;

        if (mFriendMapData.dFriendMap.Count < 1)
            return;

        foreach (long userId in mFriendMapData.dFriendMap.Keys)
        {
            FriendData.FriendOneData mFriendOneData = mFriendMapData.dFriendMap[userId];
            // Type 1 marks a friend card; RequestFriend passes 2.
            AddPrefabs(userId, mFriendOneData.sName, mFriendOneData.iCup
                       , 1);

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
            itemObj.name = "FriendList" + _userId;
            itemObj.transform.localPosition = vec3;
            itemObj.transform.localScale = new Vector3(1, 1, 1);
            itemObj.GetComponentInChildren<FriendList>().SetListData(_userId
                                                                     , _name
                                                                     , _cup
                                                                     , _type);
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

    public void DelObj(long _userId)
    {
        // A negative id or an empty map returns before the button panel is shown.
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
        // The friend function buttons are shown even when no card matched the id.
        Client.ShowTopMenuPanel("FriendFunBtn_parent");//组合按钮
        mGrid.repositionNow = true;

    }
}
