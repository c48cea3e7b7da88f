/*
 * Runs the friend features by sending requests and turning server replies into changes on the
 * user's FriendData, which then reports back to the UI. Start registers network callbacks for acks
 * and for server-pushed informs, and FriendData listeners keyed by event type; those listeners
 * update the "friend" panel's sub-lists only when that panel is found. Requests first check local
 * friend data, and ack handlers compare nErrorCode with a success code for that action before
 * changing data, showing the code as a tip on failure and in some handlers on success too.
 * Comparing notes goes through a loading animation whose end callback sends the request, with the
 * target id kept in a field.
 */
using UnityEngine;
using System.Runtime.InteropServices;

public class FriendManager : MonoBehaviour {
	
	/// <summary>
	/// Target of the pending compare request, set by CompareNotes and read by CompareNodesCallBack
	/// once the loading animation ends.
	/// </summary>
	private long CompareUserId;

	void Start () 
	{
		// The search ack is not registered here; SerchFriendByNkName adds it on each search.
		Client.GetIO().AddCallBack(Protocol._MESSAGE_ID.FRIEND_APPLYFRIEND_ACK, ApplyFriend_Ack);
		Client.GetIO().AddCallBack(Protocol._MESSAGE_ID.FRIEND_AGREEAPPLYFRIEND_ACK, AgreetTo_Ack);
		Client.GetIO().AddCallBack(Protocol._MESSAGE_ID.FRIEND_IGNOREAPPLYFRIEND_ACK, Slightly_Ack);
		Client.GetIO().AddCallBack(Protocol._MESSAGE_ID.FRIEND_IGNOREALLAPPLYFRIEND_ACK, SlightlyAll_Ack);
		
		Client.GetIO().AddCallBack(Protocol._MESSAGE_ID.FRIEND_DELETEFRIEND_ACK, DelFriend_Ack);

		Client.GetIO().AddCallBack(Protocol._MESSAGE_ID.FRIEND_SYNFRIENDDATS, InitFriendData);
		Client.GetIO().AddCallBack(Protocol._MESSAGE_ID.FRIEND_GETRECOMMENTLIST_ACK, InitReSetFriendData);
		Client.GetIO().AddCallBack(Protocol._MESSAGE_ID.FRIEND_COMPARENOTES_ACK, CompareNotes_ACK);
		
		Client.GetIO().AddCallBack(Protocol._MESSAGE_ID.FRIEND_APPLYFRIEND_INFORM, RelationApplyFriend);
		Client.GetIO().AddCallBack(Protocol._MESSAGE_ID.FRIEND_AGREEAPPLYFRIEND_INFORM, RelationAgreeFriend);
		Client.GetIO().AddCallBack(Protocol._MESSAGE_ID.FRIEND_DELETEFRIEND_INFORM, RelationDelFriend);

		// Each listener gets the object FriendData passes for its type, and the handlers below
		// cast it to the type they expect.
		GetFriendData().FriendDataListener.AddListener(BackInitFriendData,(int)FriendData.FriendDataType.SetFriendDataType);//初始化朋友数据
		GetFriendData().FriendDataListener.AddListener(BackReSetFriendData,(int)FriendData.FriendDataType.ReSetFriendDataType);//初始化推荐数据
		GetFriendData().FriendDataListener.AddListener(BackApplyFriend,(int)FriendData.FriendDataType.ApplyFriendData);//申请加好友成功的回调
		GetFriendData().FriendDataListener.AddListener(BackDelFriend,(int)FriendData.FriendDataType.DelFriendDataType);//删除好友数据
		GetFriendData().FriendDataListener.AddListener(BackAgreetTo,(int)FriendData.FriendDataType.AgreetToDataType);
		GetFriendData().FriendDataListener.AddListener(BackSlightly,(int)FriendData.FriendDataType.SlightlyDataType);
		GetFriendData().FriendDataListener.AddListener(BackSlightlyAll,(int)FriendData.FriendDataType.SlightlyAllDataType);
	}
	
	private FriendData GetFriendData()
	{
		return Client.GetUser().GetUserData().GetFriendData();
	}
	
	//=========================发送
	//友好已发出请求
	public void ApplyFriend(long _userId)
	{
		// Someone who is already a friend gets tip 90007004 and no request is sent.
		if(GetFriendData().GetFriendDataById(_userId) != null)
		{
			Client.ShowMsgTip(90007004);
			return ;
		}
		
		Protocol.User.friend_applyfriend msg = PackBuild.GetPackBuild().GetApplyFriendPack(_userId);
	    Client.GetIO().SendIoMsg(msg.nMsgID, msg);
	}
	
	//加好友
	public void ApplyFriend_Ack(IODefine.BodyData _data)
	{
		Protocol.User.friend_applyfriend_ack sRead = (Protocol.User.friend_applyfriend_ack)_data.body;
		// Both codes mark the user as already requested in FriendData; the code is shown as a tip
		// whatever it is.
		if(sRead.nErrorCode == 90007110) //设置按钮为已发出请求
		{
			GetFriendData().SetApplyFirendOk(sRead.nApplyUserID);
		}
		else if(sRead.nErrorCode == 90007009)//已发出申请请求
		{
			GetFriendData().SetApplyFirendOk(sRead.nApplyUserID);
		}

		Client.ShowMsgTip(sRead.nErrorCode);
	}
	
	public void BackApplyFriend(object _data)
	{
		// The payload is the requested user's id, removed from the find list.
		long UserId = (long)_data;
		if(Client.Find("friend") != null)
		{
			Client.Find("friend").GetComponent<FriendUI>().mFind.GetComponent<FindFriend>().DelObj(UserId);
		}
	}
	
	//删除朋友
	public void DelFriend(long _userId)
	{
		// Ids not in the friend list are dropped without a message.
		if(GetFriendData().GetFriendDataById(_userId) == null)
		{
			return ;
		}
		
		Protocol.User.friend_deletefriend msg = PackBuild.GetPackBuild().GetDeleteFriendPack(_userId);
	    Client.GetIO().SendIoMsg(msg.nMsgID, msg);
	}
	
	public void DelFriend_Ack(IODefine.BodyData _data)
	{
		Protocol.User.friend_deletefriend_ack sRead = (Protocol.User.friend_deletefriend_ack)_data.body;
		// Only 90007150 removes the friend locally; the tip is shown either way.
		if(sRead.nErrorCode == 90007150)
		{
			GetFriendData().DelFriend(sRead.nFriendID);
		}
		Client.ShowMsgTip(sRead.nErrorCode);
	}
	
	public void BackDelFriend(object _data)
	{
		long FriendId = (long)_data;
		if(Client.Find("friend") != null)
		{
			Client.Find("friend").GetComponent<FriendUI>().mFriend.GetComponent<HandFriend>().DelObj(FriendId);
		}

	}
	
	//搜索好友
	public void SerchFriendByNkName(string sNkName)
	{
		// The ack handler is registered on every search rather than once in Start.
		Client.GetIO().AddCallBack(Protocol._MESSAGE_ID.FRIEND_SERCHFRIENDBYNKNAME_ACK, SerchFriendByNkName_Ack);
		
		Protocol.User.friend_serchfriendbynkname msg = PackBuild.GetPackBuild().GetSerchFriendByNamePack(sNkName);
	    Client.GetIO().SendIoMsg(msg.nMsgID, msg);
	}
	
	public void SerchFriendByNkName_Ack(IODefine.BodyData _data)
	{
		Protocol.User.friend_serchfriendbynkname_ack sRead = (Protocol.User.friend_serchfriendbynkname_ack)_data.body;
		
		// 90007180 is the success code; any other shows a tip and stops.
		if(sRead.nErrorCode != 90007180)
		{
			Client.ShowMsgTip(sRead.nErrorCode);
			return ;
		}
		MemClass mClass = new MemClass(sRead._UserInfo.szBuffer);
		
		synData.SynReSetFriendData sFiendInfo;
		
        sFiendInfo.i64UserId = 0;
		sFiendInfo.sName = string.Empty;
		sFiendInfo.iCup = 0;
	
		// Stops without a message when the buffer is shorter than the marshalled size of
		// SynReSetFriendData.
		if(mClass.isEnoughRead(Marshal.SizeOf(sFiendInfo.GetType())) == false)
		{
			return ;
		}
			// The fields are read in order: 64-bit user id, name string, int cup count.
			sFiendInfo.i64UserId = mClass.getInt64();
			sFiendInfo.sName = mClass.getString();
			sFiendInfo.iCup = mClass.getInt();

		Client.Find("friend").GetComponent<FriendUI>().BackFindFriendBtn(sFiendInfo.i64UserId,sFiendInfo.sName,sFiendInfo.iCup);
	}
	
	//同意加好友某人
	public void AgreetTo(long _userId)
	{
		// Agreeing to someone who is already a friend sends nothing.
		if(GetFriendData().GetFriendDataById(_userId) != null)
		{
			return ;
		}
		
		Protocol.User.friend_agreeapplyfriend msg = PackBuild.GetPackBuild().GetAgreeApplyFriendPack(_userId);
	    Client.GetIO().SendIoMsg(msg.nMsgID, msg);
	}
	
	public void AgreetTo_Ack(IODefine.BodyData _data)
	{
		Protocol.User.friend_agreeapplyfriend_ack sRead = (Protocol.User.friend_agreeapplyfriend_ack)_data.body;
		// Only the failure path shows a tip, unlike ApplyFriend_Ack which shows every code.
		if(sRead.nErrorCode == 90007120)
		{
			GetFriendData().AgreeFirend(sRead.nApplyUserID);
		}
		else
		{
			Client.ShowMsgTip(sRead.nErrorCode);
		}
	}
	
	public void BackAgreetTo(object _data)
	{
		// The payload is the new friend's record, added to the friend list with a last argument of
		// 1.
		FriendData.FriendOneData FriendInfo = (FriendData.FriendOneData)_data;
		
		if(Client.Find("friend") != null)
		{
			Client.Find("friend").GetComponent<FriendUI>().mFriend.GetComponent<HandFriend>().AddPrefabs(FriendInfo.i64UserId,FriendInfo.sName,FriendInfo.iCup,1);
		}
	}

	//忽略某人
	public void Slightly(long _userId)
	{
		// Ignoring only works for users found in the request data; others are dropped without any
		// message.
		if(GetFriendData().GetApplyDataById(_userId) == null)
		{
			return ;
		}
		
		Protocol.User.friend_ignoreapplyfriend msg = PackBuild.GetPackBuild().GetfIgnoreApplyFriendPack(_userId);
	    Client.GetIO().SendIoMsg(msg.nMsgID, msg);
	}
	
	public void Slightly_Ack(IODefine.BodyData _data)
	{
		Protocol.User.friend_ignoreapplyfriend_ack sRead = (Protocol.User.friend_ignoreapplyfriend_ack)_data.body;
		// 90007130 drops the request from FriendData; other codes only show a tip.
		if(sRead.nErrorCode == 90007130)
		{
			GetFriendData().DelRequestFriendById(sRead.nApplyUserID);
		}
		else
		{
			Client.ShowMsgTip(sRead.nErrorCode);
		}
	}
	
	public void BackSlightly(object _data)
	{
		long UserId = (long)_data;
		
		if(Client.Find("friend") != null)
		{
			Client.Find("friend").GetComponent<FriendUI>().mRequest.GetComponent<RequestFriend>().DelObj(UserId);
		}
	}
	
	//忽略所有人
	public void SlightlyAll()
	{
		// No local check is made; the request is sent even when no requests are stored.
		Protocol.User.friend_ignoreallapplyfriend msg = PackBuild.GetPackBuild().GetIgnoreallApplyFriendPack();
	    Client.GetIO().SendIoMsg(msg.nMsgID, msg);
	}
	
	public void SlightlyAll_Ack(IODefine.BodyData _data)
	{
		Protocol.User.friend_ignoreallapplyfriend_ack sRead = (Protocol.User.friend_ignoreallapplyfriend_ack)_data.body;
		// 90007140 clears all stored requests; other codes only show a tip.
		if(sRead.nErrorCode == 90007140)
		{
			GetFriendData().ClearRequestFriendData();
		}
		else
		{
			Client.ShowMsgTip(sRead.nErrorCode);
		}
	}
	
	public void BackSlightlyAll(object _data)
	{
		if(Client.Find("friend") != null)
		{
			Client.Find("friend").GetComponent<FriendUI>().mRequest.GetComponent<RequestFriend>().ClearMap();
		}
	}
	
	//比较数据
	public void CompareNotes(long _userId)
	{
		// Only friends can be compared; the request is sent later by CompareNodesCallBack, not
		// here.
		if(GetFriendData().GetFriendDataById(_userId) == null)
		{
			return ;
		}
		CompareUserId = _userId;
		Client.GetUser().ShowFBLoading();
		// The assignment replaces any earlier AniPalyEnd callback, so only the latest compare
		// target is sent.
		Client.GetUIMgr().GetPanel("FBloading").GetComponent<FBloading>().AniPalyEnd = CompareNodesCallBack;
	}
	public void CompareNodesCallBack()
	{
		Protocol.User.friend_comparenotes msg = PackBuild.GetPackBuild().GeFriendComparenotesPack(CompareUserId);
	    Client.GetIO().SendIoMsg(msg.nMsgID, msg);
	}
	public void CompareNotes_ACK(IODefine.BodyData _data)
	{
		Protocol.User.friend_comparenotes_ack sRead = (Protocol.User.friend_comparenotes_ack)_data.body;
		// On success the top menu, main UI and friend panel are hidden.
		if(sRead.nErrorCode == 90007160)
		{
			Client.HideTopMenuPanel("FriendFunBtn_parent");
			Client.HidePanel("mainUI");
			Client.HidePanel("friend");
		}
		else
		{
			Client.ShowMsgTip(sRead.nErrorCode);
		}

	}
	
	public void BackCompareNotes()
	{
		
	}
	//================进入时获取==========================================
	//获取数据
	public void GetFriendDataAtOnce()
	{
		Protocol.User.friend_getsyndata msg = PackBuild.GetPackBuild().GetGetSyndataPack();
	    Client.GetIO().SendIoMsg(msg.nMsgID, msg);
	}

	public void InitFriendData(IODefine.BodyData _data)
	{
		Protocol.User.friend_synfrienddata sRead = (Protocol.User.friend_synfrienddata)_data.body;
		// The raw friend buffer is parsed by FriendData itself.
		GetFriendData().InitFriendData(sRead._Friend.szBuffer);
	}
	
	public void BackInitFriendData(object _data)
	{
	}
	
	public void GetRecommentList()
	{
		Protocol.User.friend_getrecommentlist msg = PackBuild.GetPackBuild().GetGetRecommentListPack();
	    Client.GetIO().SendIoMsg(msg.nMsgID, msg);
	}
	
	public void InitReSetFriendData(IODefine.BodyData _data)
	{
		Protocol.User.friend_getrecommentlist_ack sRead = (Protocol.User.friend_getrecommentlist_ack)_data.body;
		// The recommendation list loads only on 90007170; other codes are ignored without a tip.
		if(sRead.nErrorCode == 90007170)
		{
			GetFriendData().InitReSetFriendData(sRead._Recomment.szBuffer);
		}
	}
	
	public void BackReSetFriendData(object _data)
	{
		if(Client.Find("friend") != null)
		{
			Client.Find("friend").GetComponent<FriendUI>().mFind.GetComponent<FindFriend>().SetFriendData();
		}
	}
	
	//============有人请求好友============
	public void RelationApplyFriend(IODefine.BodyData _data)
	{
		Protocol.User.friend_relation_applyfriend sRead = (Protocol.User.friend_relation_applyfriend)_data.body;
		
		// The applicant is read as 64-bit id, name string and int cup, in that order, and added to
		// the pending requests.
		MemClass mClass = new MemClass(sRead._ApplyUser.szBuffer);
		long i64UserId = mClass.getInt64();
		string sName = mClass.getString();
		int iCup = mClass.getInt();
		
		GetFriendData().AddRequestFriendById(i64UserId,sName,iCup);
	}
	//============有人与我成为好友============
	public void RelationAgreeFriend(IODefine.BodyData _data)
	{
		Protocol.User.friend_relation_agreeapplyfriend sRead = (Protocol.User.friend_relation_agreeapplyfriend)_data.body;
		
		// Same layout as an application, but the user is added straight to the friend list.
		MemClass mClass = new MemClass(sRead._ApplyUser.szBuffer);
		long i64UserId = mClass.getInt64();
		string sName = mClass.getString();
		int iCup = mClass.getInt();
		
		GetFriendData().AddFriend(i64UserId,sName,iCup);
	}
	
	
	//============有人与我解除关系============
	public void RelationDelFriend(IODefine.BodyData _data)
	{
		Protocol.User.friend_relation_deletefriend sRead = (Protocol.User.friend_relation_deletefriend)_data.body;

		// Removal started by the other user goes through the same DelFriend as this user's own
		// delete ack.
		GetFriendData().DelFriend(sRead.nDeleteUserID);
	}
	
	public void Visituser(long i64UserId)
	{
		// The friend panel is hidden before the visit starts.
		Client.HidePanel("friend");
		
		Client.GetUser().Visituser(i64UserId);
	}
	
}
