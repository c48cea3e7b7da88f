/*
 * Keeps three in-memory tables of player records keyed by user id: friends, pending incoming
 * requests, and found or recommended players. They are filled from byte buffers and then updated
 * one id at a time. Changes are announced through FriendDataListener.CallAllFun with a
 * ListenerTpye code and a payload, which is null, a user id, a count or a record. Each change to
 * the request table also fires RequestCount with the new size. AgreeFirend moves a record from the
 * request table into the friend table.
 */
using UnityEngine;
using System.Collections.Generic;

public class FriendData{
    /// <summary>
    /// Passed as the second argument of CallAllFun so listeners can tell the events apart.
    /// </summary>
    public enum ListenerTpye
    {
        Add,
        Del,
        Apply,
        Access,
        LookClan,
        Slightly,
        SlightlyAll,
        Find,
        CompareNotes,
        Init,
        Recomment,
        RequestCount,
    }
    // Listener codes under FriendManager's names, equal to the ListenerTpye codes fired.
    public enum FriendDataType
    {
        SetFriendDataType = (int)ListenerTpye.Init, ReSetFriendDataType = (int)ListenerTpye.Recomment,
        ApplyFriendData = (int)ListenerTpye.Apply, DelFriendDataType = (int)ListenerTpye.Del,
        AgreetToDataType = (int)ListenerTpye.Add, SlightlyDataType = (int)ListenerTpye.Slightly,
        SlightlyAllDataType = (int)ListenerTpye.SlightlyAll,
    }
    /// <summary>
    /// Single event hub shared by all three tables; the payload type depends on the code, so
    /// listeners must cast by code.
    /// </summary>
    public Listener FriendDataListener = new Listener ();
    /// <summary>
    /// Reads an int friend count, then that many groups of int64 id, string name and int cup, then
    /// the same layout for requests. With a friend count of 2, two groups are read before the
    /// request count. The read order must match the buffer. Tables are not cleared first, so
    /// existing entries are updated rather than dropped. Each new request fires RequestCount during
    /// the loop, and Init fires once at the end.
    /// </summary>
    public void InitFriendData(byte[] b)
    {
        MemClass memClass = new MemClass(b);

        int count = memClass.getInt();

        for (int i = 0; i < count; i++) {
            long userId = memClass.getInt64();

            string name = memClass.getString();

            int cup = memClass.getInt();

            AddFriend(userId, name, cup);
        }

        int countApply = memClass.getInt();

        for (int i = 0; i < countApply; i++) {
            long userId = memClass.getInt64();

            string name = memClass.getString();

            int cup = memClass.getInt();

            AddRequestFriendById(userId, name, cup);
        }

        FriendDataListener.CallAllFun (null, (int)ListenerTpye.Init);
    }
    public class FriendOneData
    {
        public long i64UserId = 0;

        public string sName = "";
        public int iCup;
        public int iClanID;
        public string sClanName = "";

        //1是好友
        //0是陌生人
        public int iType = 0;
    }
    public class FriendMap
    {
        public Dictionary<long, FriendOneData> dFriendMap = new Dictionary<long, FriendOneData>();
    }

    public FriendMap mFriendMap = new FriendMap();

    public class FriendRequestMap
    {
        public Dictionary<long, FriendOneData> dFriendRequestMap = new Dictionary<long, FriendOneData>();
    }
    public FriendRequestMap mFriendRequestMap = new FriendRequestMap();

    public class FriendFindMap
    {
        public Dictionary<long, FriendOneData> dFriendFindMap = new Dictionary<long, FriendOneData>();
    }

    public FriendFindMap mFriendFindMap = new FriendFindMap();

    /// <summary>
    /// Upsert: an existing entry is changed in place, so references held elsewhere see the new name
    /// and cup, while iType and the clan fields keep their values. No event fires here; callers
    /// such as InitFriendData and AgreeFirend fire their own.
    /// </summary>
    public void AddFriend(long userId, string _name, int _cup)
    {
        FriendOneData friendOneData;
        if(!mFriendMap.dFriendMap.TryGetValue(userId, out friendOneData))
        {
            friendOneData = new FriendOneData();
            mFriendMap.dFriendMap.Add(userId, friendOneData);
        }

        friendOneData.i64UserId = userId;
        friendOneData.sName = _name;
        friendOneData.iCup = _cup;
        return;
    }

    /// <summary>
    /// An unknown id does nothing. The scan compares i64UserId, which every add method sets equal
    /// to the key.
    /// </summary>
    public void DelFriend(long userId)
    {
        int bFlag = 0;
        foreach (FriendOneData onedata in mFriendMap.dFriendMap.Values)
        {
            if (onedata.i64UserId == userId)
            {
                bFlag = 1;
                break;
            }
        }
        if (bFlag == 1)
        {
            mFriendMap.dFriendMap.Remove(userId);
            FriendDataListener.CallAllFun (userId, (int)ListenerTpye.Del);
        }
    }

    /// <summary>
    /// RequestCount fires only when the id is new; refreshing an existing request fires nothing.
    /// </summary>
    public void AddRequestFriendById(long userId, string _name, int _cup)
    {
        FriendOneData friendOneData;
        if (!mFriendRequestMap.dFriendRequestMap.TryGetValue(userId, out friendOneData))
        {
            friendOneData = new FriendOneData();
            mFriendRequestMap.dFriendRequestMap.Add(userId, friendOneData);
            OnRequsetFriendChange();
        }

        friendOneData.i64UserId = userId;
        friendOneData.sName = _name;
        friendOneData.iCup = _cup;
    }

    /// <summary>
    /// On removal, RequestCount fires with the reduced size before Slightly fires with the id.
    /// </summary>
    public void DelRequestFriendById(long userId)
    {
        int bFlag = 0;
        foreach (FriendOneData onedata in mFriendRequestMap.dFriendRequestMap.Values)
        {
            if (onedata.i64UserId == userId)
            {
                bFlag = 1;
                break;
            }
        }
        if (bFlag == 1)
        {
            mFriendRequestMap.dFriendRequestMap.Remove(userId);
            OnRequsetFriendChange();

            FriendDataListener.CallAllFun (userId, (int)ListenerTpye.Slightly);
        }

    }

    //好友请求数量改变触发
    public void OnRequsetFriendChange()
    {
        // Payload is the plain count, so with three pending requests and one removed, listeners
        // receive 2.
        int requestCount = mFriendRequestMap.dFriendRequestMap.Count;
        FriendDataListener.CallAllFun (requestCount, (int)ListenerTpye.RequestCount);
    }
    
    /// <summary>
    /// Fires RequestCount with 0 and then SlightlyAll, even when the table was already empty.
    /// </summary>
    public void ClearRequestFriendData()
    {
        mFriendRequestMap.dFriendRequestMap.Clear();
        OnRequsetFriendChange();

        FriendDataListener.CallAllFun (null, (int)ListenerTpye.SlightlyAll);
    }

    /// <summary>
    /// Same upsert rule as AddFriend, applied to the find table, with no event.
    /// </summary>
    public void AddReSetFriendData(long userId, string _name, int _cup)
    {
        FriendOneData friendOneData;
        if (!mFriendFindMap.dFriendFindMap.TryGetValue(userId, out friendOneData))
        {
            friendOneData = new FriendOneData();
            mFriendFindMap.dFriendFindMap.Add(userId, friendOneData);
        }

        friendOneData.i64UserId = userId;
        friendOneData.sName = _name;
        friendOneData.iCup = _cup;
    }

    public void AddFindFriendById(long userId)
    {
        
    }

    /// <summary>
    /// Removes silently; the find table raises no events on single changes.
    /// </summary>
    public void DelFindFriendById(long userId)
    {
        int bFlag = 0;
        foreach (FriendOneData onedata in mFriendFindMap.dFriendFindMap.Values)
        {
            if (onedata.i64UserId == userId)
            {
                bFlag = 1;
                break;
            }
        }
        if (bFlag == 1)
        {
            mFriendFindMap.dFriendFindMap.Remove(userId);
        }
    }

    public void ClearFindFriendData()
    {
        mFriendFindMap.dFriendFindMap.Clear();
    }
    /// <summary>
    /// Clearing first makes each call replace the previous list. Each pass checks that at least
    /// Marshal.SizeOf of the SynReSetFriendData type is still readable, so an empty buffer yields
    /// an empty table and a single Recomment event.
    /// </summary>
    public void InitReSetFriendData(byte[] b)
    {
        ClearFindFriendData();

        MemClass memClass = new MemClass(b);

        while (true)
        {
            synData.SynReSetFriendData synReSetFriendData = new synData.SynReSetFriendData();

            if (!memClass.isEnoughRead(System.Runtime.InteropServices.Marshal.SizeOf(synReSetFriendData.GetType())))
            {
                break;
            }

            synReSetFriendData.i64UserId = memClass.getInt64();

            synReSetFriendData.sName = memClass.getString();

            synReSetFriendData.iCup = memClass.getInt();

            AddReSetFriendData(synReSetFriendData.i64UserId, synReSetFriendData.sName, synReSetFriendData.iCup);
        }

        FriendDataListener.CallAllFun (null, (int)ListenerTpye.Recomment);
    }
    
    /// <summary>
    /// iType becomes 1 only for an id already in the friend table, but Apply fires with the id
    /// either way.
    /// </summary>
    public void SetApplyFirendOk(long userId)
    {
        FriendOneData friendOneData;
        if (mFriendMap.dFriendMap.TryGetValue(userId, out friendOneData))
        {
            friendOneData.iType = 1;
        }

        FriendDataListener.CallAllFun (userId, (int)ListenerTpye.Apply);
    }
    /// <summary>
    /// An id with no pending request returns without any event. The friend entry is added before
    /// the request is removed, so listeners of RequestCount and Slightly already find it in the
    /// friend table. The Add payload is the removed request object, not the entry now held in the
    /// friend table.
    /// </summary>
    public void AgreeFirend(long userId){
        FriendOneData requestMapData;
        if (!mFriendRequestMap.dFriendRequestMap.TryGetValue(userId, out requestMapData))
        {
            return;
        }

        AddFriend(requestMapData.i64UserId, requestMapData.sName, requestMapData.iCup);
        DelRequestFriendById(userId);

        FriendDataListener.CallAllFun (requestMapData, (int)ListenerTpye.Add);
    }

    /// <summary>
    /// Returns the live stored object, so edits to it change the table; null means the id is not a
    /// friend.
    /// </summary>
    public FriendOneData GetFriendDataById(long userId)
    {
        FriendOneData friendOneData;
        if (!mFriendMap.dFriendMap.TryGetValue(userId, out friendOneData))
        {
            return null;
        }

        return friendOneData;
    }

    /// <summary>
    /// Null when the id has no pending request.
    /// </summary>
    public FriendOneData GetApplyDataById(long userId)
    {
        FriendOneData friendOneData;
        if (!mFriendRequestMap.dFriendRequestMap.TryGetValue(userId, out friendOneData))
        {
            return null;
        }

        return friendOneData;
    }

    /// <summary>
    /// Null when the id is not in the found list.
    /// </summary>
    public FriendOneData GetReSetDataById(long userId)
    {
        FriendOneData friendOneData;
        if (!mFriendFindMap.dFriendFindMap.TryGetValue(userId, out friendOneData))
        {
            return null;
        }

        return friendOneData;
    }
}
