/*
 * Shows the find-friend list. SetShow moves the panel into view and rebuilds one Friend_List row
 * per entry in the user's found-friend map, while a nickname search replaces all rows with its
 * single result. Rows are kept in mFriendMap keyed by user id, so a repeated id updates its row
 * instead of adding a new one. Hiding moves the panel to x 10000 rather than deactivating it.
 */
using UnityEngine;
using System.Collections.Generic;

public class FindFriend : MonoBehaviour {

	public UIGrid mGrid;
    public Transform item_parent;
    private Vector3 mPos = new Vector3(0, 0, 0);
	private Dictionary<long,GameObject> mFriendMap = new Dictionary<long, GameObject>();

	// Update is called once per frame
	void Update () {
	    // The grid is asked to lay out again every frame.
	    mGrid.repositionNow = true;
	}

    //隐藏
    public void SetHide()
    {
        Vector3 hidePos = new Vector3(10000, 0, 0);
        gameObject.transform.localPosition = hidePos;
        mGrid.repositionNow = true;
    }

    //显示
    public void SetShow()
    {
        gameObject.transform.localPosition = mPos;
        SetFriendData();
        mGrid.repositionNow = true;
    }

    //朋友数据
    private FriendData GetFriendData()
    {
        return Client.GetUser().GetUserData().GetFriendData();
    }

    
    //设置朋友信息
    public void SetFriendData()
    {
        ClearMap();
        FriendData.FriendFindMap mDataMap = GetFriendData().mFriendFindMap;
        // A null or empty map leaves the list empty, since ClearMap has already run.
        if (mDataMap == null || mDataMap.dFriendFindMap.Count < 1)
        {
            return;
        }
        foreach (long key in mDataMap.dFriendFindMap.Keys)
        {
            FriendData.FriendOneData friendOne = mDataMap.dFriendFindMap[key];
            // Every row gets type 3, which FriendFunBtn_parent shows as its find buttons.
            AddPrefabs(key, friendOne.sName, friendOne.iCup, 3);            
        }
    }

    public void BackSerchFriendByNkName(long i64UserId, string sName,int iCup)
    {
        ClearMap();
        AddPrefabs(i64UserId,sName,iCup,3);
    }
    
    //添加item
    public void AddPrefabs(long _userId,string _name,int _cup,int _type)
	{
		// An existing row is refreshed, and the method returns before the reposition request.
		if(mFriendMap.ContainsKey(_userId)){
			GameObject friendList = mFriendMap[_userId];
			friendList.GetComponentInChildren<FriendList> ().SetListData (_userId,_name,_cup,_type);
			return;
		}else{
			Vector3 vPlayPos = new Vector3 (0f, 0f, -3f);
			GameObject skillList = Client.LoadPrefab (item_parent, Client.GetUIPath () + "Friend_List", vPlayPos, item_parent.rotation);
			skillList.name = "FriendList"+_userId;
			skillList.transform.localPosition = vPlayPos;
			skillList.transform.localScale = new Vector3 (1f, 1f, 1f);
			skillList.GetComponentInChildren<FriendList> ().SetListData (_userId,_name,_cup,_type);
			mFriendMap.Add(_userId,skillList);
		}

        mGrid.repositionNow = true;

	}
    
    public void ClearMap()
    {
        if (mFriendMap.Count < 1)
        {
            return;
        }
		foreach (GameObject obj in mFriendMap.Values) {
				Object.Destroy(obj);
		}
        mFriendMap.Clear();
    }

    //换一批人
    public void ReSet()
    {
        ClearMap();
        Client.GetOpMap().GetComponent<FriendManager>().GetRecommentList();
    }

	public void BackFind()
	{
		ClearMap();
		mGrid.repositionNow = true;
	}

    public void DelObj(long _userId)
    {
        if(_userId < 0){
            return ;
        }

        if (mFriendMap.Count < 1)
        {
            return;
        }
		
		int num = 0;
		// The removal waits until after the loop, because changing a Dictionary while enumerating
		// its keys throws.
		foreach (long key in mFriendMap.Keys)
		{
			if (key == _userId)
			{
					GameObject friendList = mFriendMap[key];
					Object.Destroy(friendList);
					num = 1;
			}
		}					
		if (num == 1) {
				mFriendMap.Remove (_userId);
		}
		// Closes the action popup whether or not a row matched. Negative ids and an empty map
		// return before reaching this.
		Client.HideTopMenuPanel("FriendFunBtn_parent");
		mGrid.repositionNow = true;
	}
}
