/*
 * Handles the client's network traffic over one UserIO connection. Outgoing packets are built by
 * PackBuild and sent through SendIoMsg. While no connection exists, SendIoMsg queues them, and
 * once OnConnected has run, Update sends one queued packet per frame. Incoming data reaches
 * NetMessage under a shared lock, and Update removes one message per frame and passes it to the
 * callback registered for its message ID. Request methods register their reply handler with
 * AddCallBack before sending. A heartbeat goes out after 60 seconds with no sends, and flags track
 * whether a request is still waiting for its first incoming message.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ClientIO : MonoBehaviour
{
	/// <summary>
	/// Idle time in seconds since the last send, counted from m_iHeartheatStartTm, after which
	/// CheckHeartbeatSend sends a heartbeat.
	/// </summary>
	private float m_fHeartHeat = 60f;//µ¥Î»£ºÃë,ÐÄÌøÊ±¼ä
	public delegate void Fun_CallBack(IODefine.BodyData _data);
	/// <summary>
	/// Holds one callback per message ID, so registering the same ID again replaces the earlier
	/// handler. It is read and written only under locker.
	/// </summary>
	private System.Collections.Generic.Dictionary<int, Fun_CallBack> CallBackList = new System.Collections.Generic.Dictionary<int, Fun_CallBack>();//¼ÇÂ¼»Ø·øº¯Êý

	/// <summary>
	/// A queued outgoing request: the message ID and the packet object to pass to SendIoMsg later.
	/// </summary>
	public class MsgInfo
	{
		public int nMsgID;
		public object o;

		public MsgInfo()
		{
		}

		public MsgInfo(int _MsgID, object _o)
		{
			nMsgID = _MsgID;
			o = _o;
		}
	}

	private UserIO uIo;//Íâ²¿Ìá¹©ÔÚClient.csÀïÐÞ¸ÄIPºÍ¶Ë¿Ú

	/// <summary>
	/// Incoming messages in arrival order. NetMessage appends to it and Update removes from the
	/// front, both under locker.
	/// </summary>
	private System.Collections.ArrayList aMessages = new System.Collections.ArrayList() ; 

	/// <summary>
	/// Time of the last send or of connecting. Zero means disconnected and blocks both heartbeats
	/// and the sending of queued packets.
	/// </summary>
	private float m_iHeartheatStartTm = 0;//»ñÈ¡clientÒì²½ÏûÏ¢µÄÊ±¼ä

	/// <summary>
	/// Measured in milliseconds, because Update multiplies the elapsed Time.time seconds by 1000
	/// before comparing.
	/// </summary>
	private float m_fMsgDelayTm = 1000;
	private float m_fMsgDelayStartTm = 0;//»ñÈ¡·þÎñÆ÷Òì²½ÏûÏ¢µÄÊ±¼ä
	private bool m_bIsTipDelay = false;
	/// <summary>
	/// Set by the first non-heartbeat send. Cleared when Update handles any incoming message or
	/// when NoAckMsg runs.
	/// </summary>
	private bool m_bClientSend = false;

	private UnityXml uXml;
	public GameObject m_pShowAddress;

	private int iConfigType = 1;
	private string lSvIp = "192.168.0.108";
	private int iSvPort = 20530;
	private int iSvId = 1;

	/// <summary>
	/// Packets that SendIoMsg was given while uIo was null. Update sends them one at a time, oldest
	/// first.
	/// </summary>
	private System.Collections.ArrayList aMsgInfoList = new System.Collections.ArrayList();

	public static object locker = new object();

	/// <summary>
	/// Only queues the message. Dispatch happens later in Update, so callbacks always run on
	/// Update's side of the lock.
	/// </summary>
	public void NetMessage(IODefine.BodyData _data)
	{
		lock(locker)
		{
			aMessages.Add(_data);
		}
	}

	/// <summary>
	/// The order within a frame: advance the connection, check the heartbeat, expire the delay tip,
	/// send one queued packet, then dispatch one incoming message.
	/// </summary>
	void Update()
	{
		if(uIo != null)
		{
			uIo.Update();
		}
		CheckHeartbeatSend();

		// With m_fMsgDelayTm at 1000, a send at Time.time 10.0 clears the tip flag at 11.0 or
		// later, because (11.0 - 10.0) * 1000 >= 1000. m_bClientSend stays set until a message
		// arrives.
		if( m_bClientSend && m_fMsgDelayStartTm > 0 && (Time.time - m_fMsgDelayStartTm) * 1000 >= m_fMsgDelayTm)
		{
			if(m_bIsTipDelay)
			{
				m_bIsTipDelay = false;
			}
		}

		// Sends only once a connection time is recorded. Three queued packets take three frames.
		// The entry is removed even if the send fails, and if uIo is null at that point, SendIoMsg
		// adds the packet back to the end of the list.
		if(m_iHeartheatStartTm > 0 && uIo != null && aMsgInfoList.Count > 0)
		{
			MsgInfo o = (MsgInfo)aMsgInfoList[0];
			SendIoMsg(o.nMsgID, o.o);
			aMsgInfoList.RemoveAt(0);
		}

		// A quick exit outside the lock. The message itself is read and removed under locker.
		if(aMessages.Count == 0)
			return;
	
		lock(locker)
		{
			Fun_CallBack fun;
			IODefine.BodyData d = (IODefine.BodyData)aMessages[0];
			
			// A message with no registered callback is logged and dropped. A callback's exception
			// is caught and logged, so the message is still removed.
			if (CallBackList.TryGetValue(d.nMsgID, out fun))
			{
				try
				{
					fun(d);
				}
				catch (System.Exception e)
				{
					Client.print("ClientIO:call fun err! " + e.ToString());
				}
			}
			else
			{
				Client.print("ClientIO:callback err! no callback fun!");
			}
			
			aMessages.RemoveAt(0);
		}
		
		// Any incoming message, not only the reply to the request, ends the waiting state.
		if(m_bClientSend)
		{
			m_bClientSend = false;
			m_bIsTipDelay = false;
			m_fMsgDelayStartTm = 0;
		}
	
	}


	/// <summary>
	/// Each send resets the timer, so steady traffic delays heartbeats. With a last send at 100 s,
	/// the heartbeat goes out on the first frame after 160 s, provided m_iConnectedState is 1.
	/// </summary>
	public void CheckHeartbeatSend()
	{
		if(m_iHeartheatStartTm > 0 && uIo != null && uIo.m_iConnectedState == 1 &&
			Time.time - m_iHeartheatStartTm > m_fHeartHeat)
		{
			SendHeartbeat();
		}
	}

	public UserIO GetUserIO()
	{
		return uIo;
	}

	/// <summary>
	/// Does nothing while a connection object exists. Otherwise it asks the web server for an
	/// address, and WebCheck's reply is passed to UserIOConnectCall.
	/// </summary>
	public void UserIOConnect()
	{
		if(uIo == null)
		{
			Client.GetWebServer().WebCheck(new WebServer.Call_WebCheck(UserIOConnectCall));
		}
	}

	/// <summary>
	/// The port string is parsed with Convert.ToInt32, which throws FormatException for non-numeric
	/// text. A second check of uIo keeps a later reply from replacing an existing connection.
	/// </summary>
	public void UserIOConnectCall(string strSvIP, string strSvPort)
	{
		if(uIo == null)
		{
			uIo = new UserIO(this, strSvIP, Convert.ToInt32(strSvPort));
		}
	}
	
	/// <summary>
	/// Reads uIo into a local once, so the whole method works with the same connection object.
	/// </summary>
	public bool SendIoMsg(int nMsgID, object o)
	{
		UserIO u = uIo;
		if(u == null)
		{
			aMsgInfoList.Add(new MsgInfo(nMsgID, o));
			
			return false;
		}
		
		// Restarts the heartbeat idle timer on every send attempt made through a live connection
		// object.
		m_iHeartheatStartTm = Time.time;
		
		Client.print("SendMsg: msgId=" + nMsgID);
		bool b = u.SendMsg(nMsgID, o);
		if(!b)
		{
			Client.print("SendMsg fail! nMsgID=" + nMsgID);
			// A failed send closes the connection but leaves uIo set here; DisConnected is what
			// clears it.
			CloseUserIO();
		}
		else if(!m_bClientSend && nMsgID != Protocol._MESSAGE_ID.LOGINPRO_HEARTBEAT)
		{
			m_bClientSend = true;
			m_bIsTipDelay = true;
			m_fMsgDelayStartTm = Time.time;
		}
		
		return b;
	}

	/// <summary>
	/// For sends that expect no reply: clears the waiting state straight away.
	/// </summary>
	public void NoAckMsg()
	{
		m_bClientSend = false;
		m_bIsTipDelay = false;
		m_fMsgDelayStartTm = 0;
	}
	
	public void CloseUserIO()
	{
		if(uIo != null)
		{
			Client.print("close io!");
			uIo.Close();	// 强行关闭IO进程。
		}
	}

	/// <summary>
	/// A nonzero start time enables heartbeats and the sending of queued packets.
	/// </summary>
	public void OnConnected()
	{
		m_iHeartheatStartTm = Time.time;

		Client.print("OnConnected : connect succ!");
	}
	
	
	/// <summary>
	/// Clearing uIo makes later sends queue and lets UserIOConnect reconnect. Zeroing the timer
	/// stops heartbeats and queued sends until OnConnected runs again.
	/// </summary>
	public void DisConnected()
	{
		uIo = null;
		m_iHeartheatStartTm = 0;
		Client.print("DisConnected : disconnected!");
		
		Client.GetUI().SendMessage("DisConnectedShowTip");
	}
	
	void OnDestroy(){
		Client.print("close  CloseUserIO");
		CloseUserIO();
	}
	
	void SendHeartbeat()
	{
		// For 心跳
		Protocol.Login.Heartbeat p = PackBuild.GetPackBuild().GetLoginHeartbeat();
		MonoBehaviour.print("Heartbeat:" + p.nMsgID);	
		SendIoMsg(p.nMsgID, p);	
	}	

	/// <summary>
	/// Stores a new delegate wrapping callBack.Invoke and replaces any handler already registered
	/// for that ID. It locks because Update reads the table under the same lock.
	/// </summary>
	public void AddCallBack(Int32 index, Fun_CallBack callBack){
		lock (locker)
		{
			CallBackList[index] = callBack.Invoke;
		}
	}
	
	#region 注册/登陆操作
	/// <summary>
	/// A null callback leaves any existing handler for the register reply in place.
	/// </summary>
	public void Register(int nPlatform, string szAccount, string szPassword, string szRePassword,Fun_CallBack callBack){
		if(callBack != null)
			AddCallBack(Protocol._MESSAGE_ID.LOGINPRO_REGISTER_ACK, callBack);
			
		Protocol.Login.Register p = PackBuild.GetPackBuild().GetLoginRegister(nPlatform, szAccount, szPassword, szRePassword);
		SendIoMsg(p.nMsgID, p);
	}

	public void Fastregi(Fun_CallBack callBack)
	{
		if(callBack != null)
			AddCallBack(Protocol._MESSAGE_ID.LOGINPRO_FASTREGI_ACK, callBack);
		
		Protocol.Login.Fastregi p = PackBuild.GetPackBuild().GetLoginFastregi();
		SendIoMsg(p.nMsgID, p);
	}

	public void LoginVersion(int nPlatform, string szVersion, Fun_CallBack callBack){
		if(callBack != null)
			AddCallBack(Protocol._MESSAGE_ID.LOGINPRO_VERSION_ACK, callBack);
			
		Protocol.Login._version p = PackBuild.GetPackBuild().GetLoginVersionPack(nPlatform, szVersion);
		SendIoMsg(p.nMsgID, p);
	}

	public void Login(int nPlatform, string n, string p, Fun_CallBack callBack){
		if(callBack != null)
			AddCallBack(Protocol._MESSAGE_ID.LOGINPRO_ENTER_ACK, callBack);
			
		Protocol.Login._enter l = PackBuild.GetPackBuild().GetLoginEnterPack(nPlatform, n, p);
		SendIoMsg(l.nMsgID, l);
	}
	
	
	/// <summary>
	/// All three platform login variants register under LOGINPRO_ENTER_ACK, so whichever is called
	/// last owns the enter reply.
	/// </summary>
	public void LoginPLATFORM2g(string szUIN, string szSessionID , Fun_CallBack callBack){
		if(callBack != null)
			AddCallBack(Protocol._MESSAGE_ID.LOGINPRO_ENTER_ACK, callBack);
			
		Protocol.Login._enter_PLATFORM2g l = PackBuild.GetPackBuild().GetLoginEnterPLATFORM2g(szUIN, szSessionID);
		SendIoMsg(l.nMsgID, l);
	}
	
	public void LoginPlatforM3g(string szUIN, string szSessionID, Fun_CallBack callBack){
		if(callBack != null)
			AddCallBack(Protocol._MESSAGE_ID.LOGINPRO_ENTER_ACK, callBack);
			
		Protocol.Login._enter_PLATFORM3g l = PackBuild.GetPackBuild().GetLoginEnterPLATFORM3g(szUIN, szSessionID);
		SendIoMsg(l.nMsgID, l);
	}
	
	public void LoginPlatforM4g(string sToken, string sSecret, Fun_CallBack callBack){
		if(callBack != null)
			AddCallBack(Protocol._MESSAGE_ID.LOGINPRO_ENTER_ACK, callBack);
			
		Protocol.Login._enter_PLATFORM4g l = PackBuild.GetPackBuild().GetLoginEnterPLATFORM4g(sToken, sSecret);
		SendIoMsg(l.nMsgID, l);
	}	

	#endregion
	
	#region 充值
	/// <summary>
	/// The reply handler is this class's own BuyBeginAck, which passes the purchase ID and item to
	/// the user object.
	/// </summary>
	public void BuyBegin(int iItem)
	{
		AddCallBack(Protocol._MESSAGE_ID.CLIENTPRO_BEGINBUY_ACK, BuyBeginAck);
			
		Protocol.Buy.beginbuy l = PackBuild.GetPackBuild().GetBeginBuyPack(iItem);
		SendIoMsg(l.nMsgID, l);
	}
	
	public void BuyBeginAck(IODefine.BodyData _data){
		Protocol.Buy.beginbuy_ack p = (Protocol.Buy.beginbuy_ack)_data.body;
		
		Client.print("BuyBeginAck " + p.nID);
		
		Client.GetUser().BuyBeginAck(p.nID, p.nItem);
	}
	
	public void CheckBuy(long nId, int iItem, string receipt)
	{
		AddCallBack(Protocol._MESSAGE_ID.CLIENTPRO_CHECKBUY_ACK, CheckBuyAck);
		
		Protocol.Buy.checkbuy l = PackBuild.GetPackBuild().GetCheckBuyPack(nId, iItem, receipt);
		SendIoMsg(l.nMsgID, l);
	}
	
	public void CheckBuyAck(IODefine.BodyData _data){
		Protocol.Buy.checkbuy_ack p = (Protocol.Buy.checkbuy_ack)_data.body;
		
		Client.print("BuyBeginAck " + p.nID);
		
		Client.GetUser().CheckBuyAck(p.nID);
	}
	#endregion
	
	#region 创建姓名
	/// <summary>
	/// No callback is registered here, so a reply is dispatched only if a handler for its ID was
	/// added earlier.
	/// </summary>
	public void CreateName(string createName)
	{
		Protocol.User.createname l = PackBuild.GetPackBuild().GetUserCreateNamePack(createName);
		SendIoMsg(l.nMsgID, l);
	}
	#endregion

	#region 建筑方法
	public void BuildCreate(long buildDefId, int x, int y)
	{
		Client.print("BuildCreate");
		
		AddCallBack(Protocol._MESSAGE_ID.BUILDPRO_CREATE_ACK, BuildCreateAck);
			
		Protocol.Build.Create l = PackBuild.GetPackBuild().GetBuildCreatePack(buildDefId, x, y);
		SendIoMsg(l.nMsgID, l);
	}
	
	public void BuildCreateAck(IODefine.BodyData _data){
		Protocol.Build.Create_Ack p = (Protocol.Build.Create_Ack)_data.body;
		
		Client.print("BuildCreateAck errid:" + p.nErrorCode);
		
		// Success is indicated by an error code equal to the operation's own code. On success the
		// building is added at level 1. On failure the map is told through BackCreateBuildFail.
		// The message tip is shown in both cases.
		if(p.nErrorCode == (int)Client.ERROE_CODE.BUILD_CREATE){
			Client.GetUser().GetUserData().GetBulidData().AddBuildData(p.nBuildID, p.nBuildDefID, 1, p.nGridX ,p.nGridY);
		}else{
			Client.GetOpMap().SendMessage("BackCreateBuildFail",p);
			
		}

		Client.ShowMsgTip(p.nErrorCode);
	}
	
	public void BuildMove(int buildId, int x, int y)
	{
		AddCallBack(Protocol._MESSAGE_ID.BUILDPRO_MOVE_ACK, BuildMoveAck);
			
		Protocol.Build.Move l = PackBuild.GetPackBuild().GetBuildMovePack(buildId, x, y);
		SendIoMsg(l.nMsgID, l);
	}
	
	public void BuildMoveAck(IODefine.BodyData _data){
		Protocol.Build.Move_Ack p = (Protocol.Build.Move_Ack)_data.body;
		
		// 移动成功
		if(p.nErrorCode == (int)Client.ERROE_CODE.BUILD_MOVE){
			Client.GetUser().GetUserData().GetBulidData().SetBuildDataPos(p.nBuildID, p.nGridX ,p.nGridY);
		}else{
			
				Client.print("BuildMoveAck Move err!" + p.nErrorCode);
			
			// Both fields are set before the struct is passed by SendMessage to the map's
			// BackBuildAllOpErr.
			BackBuildErr e;
			e.nBuildID = p.nBuildID;
			e.nErrorCode = p.nErrorCode;
			Client.GetOpMap().SendMessage("BackBuildAllOpErr", e);
		}
		
		
		
		Client.ShowMsgTip(p.nErrorCode);
	}
	
	public void BuildSell(int buildId)
	{
		AddCallBack(Protocol._MESSAGE_ID.BUILDPRO_SELL_ACK, BuildSellAck);
			
		Protocol.Build.Sell l = PackBuild.GetPackBuild().GetBuildSellPack(buildId);
		SendIoMsg(l.nMsgID, l);
	}
	
	public void BuildSellAck(IODefine.BodyData _data){
		Protocol.Build.Sell_Ack p = (Protocol.Build.Sell_Ack)_data.body;
		
		if(p.nErrorCode == (int)Client.ERROE_CODE.BUILD_SELL){
			Client.GetUser().GetUserData().GetBulidData().DelBuildData(p.nBuildID);
		}else{
			
				Client.print("BuildSellAck Sell err! " + p.nErrorCode);
			
			BackBuildErr e;
			e.nBuildID = p.nBuildID;
			e.nErrorCode = p.nErrorCode;
			Client.GetOpMap().SendMessage("BackBuildAllOpErr", e);
		}
		
		
		
		Client.ShowMsgTip(p.nErrorCode);
	}
	
	public void BuildUpLevel(int buildId)
	{
		AddCallBack(Protocol._MESSAGE_ID.BUILDPRO_UPLEVEL_ACK, BuildUpLevelAck);
			
		Protocol.Build.UpLevel l = PackBuild.GetPackBuild().GetBuildUpLevelPack(buildId);
		SendIoMsg(l.nMsgID, l);
	}
	
	public void BuildUpLevelAck(IODefine.BodyData _data){
		Protocol.Build.UpLevel_Ack p = (Protocol.Build.UpLevel_Ack)_data.body;
		
		if(p.nErrorCode == (int)Client.ERROE_CODE.BUILD_UPLEVEL){
			Client.GetUser().GetUserData().GetBulidData().SetBuildDataLv(p.nBuildID, p.nLv);
		}else{
			Client.print("BuildUpLevelAck level up err! " + p.nErrorCode);
			
			Client.ShowMsgTip(p.nErrorCode);
			
			BackBuildErr e;
			e.nBuildID = p.nBuildID;
			e.nErrorCode = p.nErrorCode;
			Client.GetOpMap().SendMessage("BackBuildAllOpErr", e);
		}
		
		
		
		Client.ShowMsgTip(p.nErrorCode);
	}
	
	public void BuildGains(int buildId)
	{
		AddCallBack(Protocol._MESSAGE_ID.BUILDPRO_GAINS_ACK, BuildGainsAck);
			
		Protocol.Build.Gains l = PackBuild.GetPackBuild().GetBuildGainsPack(buildId);
		SendIoMsg(l.nMsgID, l);
	}
	
	public void BuildGainsAck(IODefine.BodyData _data){
		Protocol.Build.Gains_Ack p = (Protocol.Build.Gains_Ack)_data.body;

		if(p.nErrorCode == (int)Client.ERROE_CODE.BUILD_GAINS){
			// On success, stores the building's resource count and the seconds value from the
			// reply.
			Client.GetUser().GetUserData().GetBulidData().SetBuildDataResAndTm(p.nBuildID, p.nResNum, p.nSecond);
		}else{
			
				Client.print("BuildGainsAck gains err! " + p.nErrorCode);
			
			BackBuildErr e;
			e.nBuildID = p.nBuildID;
			e.nErrorCode = p.nErrorCode;
			Client.GetOpMap().SendMessage("BackBuildAllOpErr", e);
		
		}

		Client.ShowMsgTip(p.nErrorCode);
	}
	#endregion
	
	#region 战斗单位方法
	public void CreateSoldier(int buildId, long soldierid, int num)
	{
		AddCallBack(Protocol._MESSAGE_ID.SOLDIER_CREATE_ACK, CreateSoldierAck);
			
		Protocol.Soldier.Create l = PackBuild.GetPackBuild().GetSoldierCreatePack(buildId, soldierid, num);
		SendIoMsg(l.nMsgID, l);
	}
	
	public void CreateSoldierAck(IODefine.BodyData _data){
		Protocol.Soldier.Create_Ack p = (Protocol.Soldier.Create_Ack)_data.body;
		
		// Only a reply whose error code equals SOLDIER_CRRATE adds to the building's soldier
		// queue; any other code is just logged and shown as a tip.
		if(p.nErrorCode == (int)Client.ERROE_CODE.SOLDIER_CRRATE){
			Client.GetUser().GetUserData().GetSoldierData().AddCreatSoldier(p.nBuildID, p.nSoldierID, p.nNum);
		}else{
			Client.print("CreateSoldierAck create err! " + p.nErrorCode);
		}
		
		Client.ShowMsgTip(p.nErrorCode);
	}
	
	public void CancelSoldier(int buildId, long soldierid, int num)
	{
		AddCallBack(Protocol._MESSAGE_ID.SOLDIER_CANCEL_ACK, CancelSoldierAck);
			
		Protocol.Soldier.Cancel l = PackBuild.GetPackBuild().GetSoldierCancelPack(buildId, soldierid, num);
		SendIoMsg(l.nMsgID, l);
	}
	
	public void CancelSoldierAck(IODefine.BodyData _data){
		Protocol.Soldier.Cancel_Ack p = (Protocol.Soldier.Cancel_Ack)_data.body;

		if(p.nErrorCode == (int)Client.ERROE_CODE.SOLDIER_CANCEL){
			Client.GetUser().GetUserData().GetSoldierData().CutDownSoldier(p.nBuildID, p.nSoldierID, p.nNum);
		}else{
			Client.print("CancelSoldierAck Cancel err! " + p.nErrorCode);
		}
		
		Client.ShowMsgTip(p.nErrorCode);
	}
	
	public void SoldierUpLevel(int buidlid, long soldierId)
	{
		AddCallBack(Protocol._MESSAGE_ID.SOLDIER_UPLEVEL_ACK, SoldierUpLevelAck);
			
		Protocol.Soldier.UpLevel l = PackBuild.GetPackBuild().GetSoldierUpLevelPack(buidlid, soldierId);
		SendIoMsg(l.nMsgID, l);
	}
	
	public void SoldierUpLevelAck(IODefine.BodyData _data){
		// The panel is hidden before the reply is checked, so it closes whether or not the upgrade
		// succeeded.
		Client.HidePanel("SoldierInfoOfBulid");
		
		Protocol.Soldier.UpLevel_Ack p = (Protocol.Soldier.UpLevel_Ack)_data.body;
		
		if(p.nErrorCode == (int)Client.ERROE_CODE.SOLDIERM_UPLEVEL){
			Client.GetUser().GetUserData().GetSoldierData().ChgSoldierLv(p.nBuildID, p.nSoidierId, p.nLv);
		}else{
			Client.print("SoldierUpLevelAck UpLevel err! " + p.nErrorCode);
		}
		
		Client.ShowMsgTip(p.nErrorCode);
	}
	
	/// <summary>
	/// Sets the soldier count for the building from the server's values rather than adding to it.
	/// </summary>
	public void CreateSoldierOver(IODefine.BodyData _data)
	{
		Protocol.Soldier.CreateOver_Ack p = (Protocol.Soldier.CreateOver_Ack)_data.body;
		
		Client.GetUser().GetUserData().GetSoldierData().ChgSoldierNum(p.nBuildID, p.nSoidierId, p.nNum);
	}
	#endregion
	
	#region  排行
	public void GetRanking(int iVersion)
	{
		AddCallBack(Protocol._MESSAGE_ID.ARENA_GETRANKING_ACK, GetRankingAck);
			
		Protocol.Arena.getranking l = PackBuild.GetPackBuild().GetRankingPack(iVersion);
		SendIoMsg(l.nMsgID, l);
	}
	
	public void GetRankingAck(IODefine.BodyData _data){
		Protocol.Arena.getranking_ack p = (Protocol.Arena.getranking_ack)_data.body;
		
		Client.GetUser().GetUserData().GetRankData().SetArenaRank(p);
	}
	#endregion
	
	#region 活动相关
	/// <summary>
	/// Ge the exchange activity.
	/// </summary>
	/// <param name="iVersion">I version.</param>
	public void GetExchangeActivity(int iVersion)
	{
		// The reply handler is registered under the activity-data sync ID, so it also handles any
		// other message that arrives with that ID.
		AddCallBack(Protocol._MESSAGE_ID.CLIENTPRO_GAMEACTIVITY_SYNACTIVITYDATA, SynActivityExchange);
		
		Protocol.GameActivity.GetActivityData l = PackBuild.GetPackBuild().GetExchangePack(iVersion);
		SendIoMsg(l.nMsgID, l);
	}
	
	/// <summary>
	/// Syns the activity exchange.
	/// </summary>
	/// <param name="_data">_data.</param>
	public void SynActivityExchange(IODefine.BodyData _data)
	{
		Protocol.GameActivity.SynActivityData p = (Protocol.GameActivity.SynActivityData)_data.body;
		
		Client.GetUser().GetUserData().GetExchangeData().SetExchangeActivity(p);
	}
	
	/// <summary>
	/// Both amounts are parsed with Convert.ToInt32. NoAckMsg runs right after, so this send never
	/// leaves a reply pending, even when the packet was only queued.
	/// </summary>
	public void MMAndroidPayToServer(string szMoney, string szGameMoney)
	{
		Protocol.Buy.PLATFORM1g l = PackBuild.GetPackBuild().GetBuyPLATFORM1g(Convert.ToInt32(szMoney), Convert.ToInt32(szGameMoney));
		SendIoMsg(l.nMsgID, l);
		
		NoAckMsg();
	}

	public void GameActivityExchange(int iActivityID, int iExchangeIndex){
		AddCallBack(Protocol._MESSAGE_ID.CLIENTPRO_GAMEACTIVITY_ACTIVITYEXCHANGE_ACK, GameActivityExchangeAck);
		
		Protocol.GameActivity.ActivityExchange l = PackBuild.GetPackBuild().ActivityExchange(iActivityID, iExchangeIndex);
		SendIoMsg(l.nMsgID, l);
	}
	
	public void GameActivityExchangeAck(IODefine.BodyData _data)
	{
		Protocol.GameActivity.ActivityExchange_Ack p = (Protocol.GameActivity.ActivityExchange_Ack)_data.body;
		
		Client.GetUser().GetUserData().GetExchangeData().listener.CallAllFun(p, 2);
	}
	#endregion
	
	#region 进入场景
	/// <summary>
	/// Sent without a callback, and NoAckMsg clears the waiting state because no reply is awaited.
	/// </summary>
	public void EnterScreenToServer()
	{
		Protocol.User.EnterScreen l = PackBuild.GetPackBuild().GetUserEnterScreen();
		SendIoMsg(l.nMsgID, l);
		
		NoAckMsg();
	}
	#endregion
	
	#region 新手引导
	public void SaveGuideToServer(int iGuide)
	{
		Protocol.User.saveguide l = PackBuild.GetPackBuild().GetSaveGuidePack(iGuide);
		SendIoMsg(l.nMsgID, l);
		
		NoAckMsg();
	}
	#endregion
	
	/// <summary>
	/// The payload passed with BackBuildAllOpErr when a move, sell, upgrade or gains request fails.
	/// </summary>
	public struct BackBuildErr{
		public int nBuildID;
		public int nErrorCode;
	}
}
