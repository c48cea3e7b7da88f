/*
 * Holds the logged-in player's base data, resource totals and flags, and owns the per-feature
 * stores that the getters hand out. InitUserBaseData copies the login packet, passes each
 * sub-buffer to its store in a fixed order, then fires UserDataListener with All. Each ChangeX
 * method writes one field and fires that field's code with the new value. The timed-queue list is
 * counted down by BeginCutDownQueue on a timer that InitUserQueueData starts. UserNotice
 * separately parses notice text pairs and turns escaped line breaks into real ones.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections;

using static Protocol.User;
using static Protocol.Build;

// 玩家数据中心
public class UserData
{
	public class UserBaseData
	{
		public long nUserID;				// 玩家id
		public int nLv;						// 玩家等级
		public int nExp; 					// 经验
		public string szNkName;				// 玩家昵称
		public long nMoney;						// 玩家占有金钱，充值所得，可以兑换无间道
		public long nTotalMoney;				// 玩家总充值金额
		public int nCup;
		public int nShield;					// 护盾时间，xx秒
		
		public synData.SynUserRes	userRes;
		
		/// <summary>
		/// Holds boxed SynUserQueue structs, so an entry can only change by storing a new struct at
		/// its index.
		/// </summary>
		public System.Collections.ArrayList aAllQueue = new System.Collections.ArrayList();
		
		public UserBaseData()
		{
		}
	}
	
	//获取玩家基础数据
	public UserBaseData GetUserBaseData()
	{
		return mUserBaseData;
	}
	
	public Listener UserDataListener = new Listener();		// 监听器
	
	//注册数据改变事件
	public enum ListenerTpye
	{
		All, 				// 全部
		lv, 				// 等级
		exp, 				// 经验
		nkName, 			// 昵称
		money,    			// 充值额度
		totalMoney,			// 总充值
		AllQueue,			// 队列全部
		gold, 				//金币
		Elixir, 			//圣水
		Prestige, 			//声望
		queueShow,			//显示时间
		soldierQueueAll,	//士兵队列全部消耗
		soldierQueue,		//士兵队列第一个
		roleQueue,			//角色队列
		clearQueue,			//清空角色队列
		SincerityValue,		//诚意
		Feats,				//军团功绩值
		cup,
		FightSign//主界面战斗令
	}
	// Listener codes under the screens' names, equal to the ListenerTpye codes fired.
	public class UserDataEvent
	{
		public const int UserEventType_EctivityFetas = (int)ListenerTpye.Feats;
	}
	public enum BigType { BigType_Sincerity = (int)ListenerTpye.SincerityValue }

	//-----------------------------------数据包头-------------------------------------
	private UserBaseData mUserBaseData = new UserBaseData();
	
	
	//玩家自定义界面数据
	public class UserFlag
	{
		public	int	iBuyFightSignCount;		//当日购买战斗令次数
		public	int	iBuyDrugCount;			//当日已经购买的实药数量
		public	int	iGuide;					//新手引导流程
		public	int	iCountAwardID;			//7日签到已经领取的ID
		public	int	iCountAwardTm;			//7日签到当前天数
		public	int	iDayAwardID;			//当日领取的奖励ID
		
		public	int	iMaterial1;				//新手材料关数据
		public	int	iMaterial2;				//新手材料关数据
		public	int	iMaterial3;				//新手材料关数据
		public	int	iMaterial4;				//新手材料关数据
		public	int	iMaterial5;				//新手材料关数据
		public	int	iMaterial6;				//新手材料关数据
		public	int	iMaterial7;				//新手材料关数据
		public	int	iMaterial8;				//新手材料关数据
		public	int	iMaterial9;				//新手材料关数据
		public	int	iMaterial10;				//新手材料关数据
		public	int	iMaterial11;				//新手材料关数据
		public	int	iMaterial12;				//新手材料关数据
		public	int	iMaterial13;				//新手材料关数据
	}
	private UserFlag mUserFlag = new UserFlag();
	
	//获取玩家标签数据
	public UserFlag GetUserFlag()
	{
		return mUserFlag;
	}

	// 建筑数据
	private BuildData pBulidData = new BuildData();
	// 士兵数据
	private SoldierData pSoldeerData = new SoldierData();
	// 任务数据
	private TaskData pTaskData = new TaskData();
	// 地图数据
	private MapData pMapData = new MapData();
	// 英雄数据
	private HeroData pHeroData = new HeroData();
	// 邮箱数据
	private EmailData pEmailData = new EmailData();
	// 好友系统数据
	private FriendData pFriendData = new FriendData();
	// 排行榜数据
	private RankData pRankData =new RankData();
	// 公告
	private UserNotice pUserNotice = new UserNotice();
	
	private ExchangeActivityData pExchangeData = new ExchangeActivityData();
	//-----------------------------------------------------------------------------------
	// 获取建筑数据
	public BuildData GetBulidData() { return pBulidData; }
	// 获取士兵数据
	public SoldierData GetSoldierData() { return pSoldeerData; }
	// 获取任务数据
	public TaskData GetTaskData() { return pTaskData; }
	// 获取地图数据
	public MapData GetMapData() { return pMapData; }
	// 获取英雄数据
	public HeroData GetHeroData() { return pHeroData; }
	// 获取邮箱数据
	public EmailData GetEmailData() { return  pEmailData; }
	// 获取好友系统数据
	public FriendData GetFriendData() { return pFriendData; }
	// 获取排行榜数据
	public RankData GetRankData() {return pRankData ;}
	// 获取公告
	public UserNotice GetUserNoticeData() {return pUserNotice;}
	
	public ExchangeActivityData GetExchangeData() { return pExchangeData;}
	
	//------------------------------------------------------------------------------------
	// 初始化用户数据
	public void InitUserBaseData(Protocol.User.synData _pack)
	{
		mUserBaseData.szNkName = _pack.szNkName;
		mUserBaseData.nUserID = _pack.nUserID;
		mUserBaseData.nExp = _pack.nExp;
		mUserBaseData.nLv = _pack.nLv;
		mUserBaseData.nMoney = _pack.nMoney;
		mUserBaseData.nTotalMoney = _pack.nTotalMoney;
		mUserBaseData.nCup = _pack.nCup;
		mUserBaseData.nShield = _pack.nShield;

		//初始化玩家标签
		InitUserFlag( _pack._UserFlag.szBuffer );
		
		// 初始化玩家资源
		InitUserResData( _pack._UserRes.szBuffer );
		// 初始化建筑
		GetBulidData().InitBulidData( _pack._BuildData.szBuffer );
		// 初始化队列
		InitUserQueueData( _pack._UserQueue.szBuffer );
		// 初始化士兵
		GetSoldierData().InitUserSoldierData( _pack._SoldierData.szBuffer);
		// 初始化士兵队列
		GetSoldierData().InitSoldierCreateQueueData( _pack._SoldierCreateQueue.szBuffer);
		// 初始化任务
		GetTaskData().InitTaskData( _pack._TaskData.szBuffer );
		// 初始化关卡
		GetMapData().InitPveData( _pack._PveData.szBuffer );
		// 初始化副本
		GetMapData().InitPveEctivityData( _pack._PveEctivityData.szBuffer );
		// 初始化英雄
		GetHeroData().InitHeroBaseSaveData( _pack._HeroBaseData.szBuffer );
		// 初始化英雄
		GetHeroData().InitHeroInfoSaveData( _pack._HeroInfoData.szBuffer );
		
		UserDataListener.CallAllFun(mUserBaseData, (int)ListenerTpye.All);
	}
	
	// 初始化玩家资源
	public void InitUserResData( byte[] b)
	{
 		MemClass mem = new MemClass(b);
		synData.SynUserRes	g;
		g.i64Gold = 0;
		g.i64Elixir = 0;
		g.i64Prestige = 0;
		g.i64FightSign = 0;
		g.i64SincerityValue = 0;
		g.i64Feats = 0;
   
   		// A buffer shorter than one record leaves the stored resources unchanged; otherwise only
   		// the first record is read.
   		if ( b.Length < Marshal.SizeOf(g.GetType()) )
		{
			return;
		}
		
		g = (synData.SynUserRes)mem.getObject(g.GetType());
		mUserBaseData.userRes.i64Gold = g.i64Gold;
		mUserBaseData.userRes.i64Elixir = g.i64Elixir;
		mUserBaseData.userRes.i64Prestige = g.i64Prestige;
		mUserBaseData.userRes.i64FightSign = g.i64FightSign;
		
		mUserBaseData.userRes.i64SincerityValue	= g.i64SincerityValue;
		mUserBaseData.userRes.i64Feats = g.i64Feats;
	}
	
	//初始化玩家标签
	public void InitUserFlag( byte[] b)
	{
 		MemClass mem = new MemClass(b);
		
		synData.SynUserFlag	g;
		g = new synData.SynUserFlag ();
		// A buffer shorter than one record leaves the flags unchanged.
		if ( b.Length < Marshal.SizeOf(g.GetType()) )
		{
			return;
		}
		
		g = (synData.SynUserFlag)mem.getObject(g.GetType());
		mUserFlag.iBuyFightSignCount = g.iBuyFightSignCount;
		mUserFlag.iBuyDrugCount = g.iBuyDrugCount;
		mUserFlag.iGuide = g.iGuide;
		mUserFlag.iCountAwardID = g.iCountAwardID;
		mUserFlag.iCountAwardTm = g.iCountAwardTm;
		mUserFlag.iDayAwardID = g.iDayAwardID;
		
		mUserFlag.iMaterial1 = g.iMaterial1;
		mUserFlag.iMaterial2 = g.iMaterial2;
		mUserFlag.iMaterial3 = g.iMaterial3;
		mUserFlag.iMaterial4 = g.iMaterial4;
		mUserFlag.iMaterial5 = g.iMaterial5;
		mUserFlag.iMaterial6 = g.iMaterial6;
		mUserFlag.iMaterial7 = g.iMaterial7;
		mUserFlag.iMaterial8 = g.iMaterial8;
		mUserFlag.iMaterial9 = g.iMaterial9;
		mUserFlag.iMaterial10 = g.iMaterial10;
		mUserFlag.iMaterial11 = g.iMaterial11;
		mUserFlag.iMaterial12 = g.iMaterial12;
		mUserFlag.iMaterial13 = g.iMaterial13;
				
	}
	
	
	/// <summary>
	/// Appends the records to the existing list without clearing it, then arms the countdown timer.
	/// Each call starts one more timer.
	/// </summary>
	public void InitUserQueueData( byte[] b)
	{
		MemClass mem = new MemClass(b);
		
		synData.SynUserQueue g;
		g.iType = 0;
		g.iTm = 0;
   
		int n = b.Length / Marshal.SizeOf(g.GetType());
		for (int i = 0; i < n; i++)
		{
			g = (synData.SynUserQueue)mem.getObject(g.GetType());
			mUserBaseData.aAllQueue.Add ( g );
		}
		
		Client.GetTimerMgr().SetTimer(10000.0f, new Timer.EventHandler(this.BeginCutDownQueue), 1);
	}
	
	/// <summary>
	/// Lowers each queue's remaining time by one, down to a floor of 0: 5 becomes 4, and 1 becomes
	/// 0. The three events fire inside the loop, once per entry, so three entries cause nine calls.
	/// The timer is armed again only when fTime is below 2.
	/// </summary>
	public void BeginCutDownQueue(float fTime)
	{
		for (int i = 0;i < mUserBaseData.aAllQueue.Count;i++)
		{
			synData.SynUserQueue g = (synData.SynUserQueue)mUserBaseData.aAllQueue[i];
			
			synData.SynUserQueue g2;
			// A new struct is stored because changing g would only change an unboxed copy, not the
			// list entry.
			g2 = new synData.SynUserQueue();
			
			int time = g.iTm;
			
		if (time> 1)
			{
			time--;
		}
		else
		{
			time = 0;
		}
			
			g2.iType = g.iType;
			g2.iTm = time;

			mUserBaseData.aAllQueue[i] = g2;
		UserDataListener.CallAllFun( mUserBaseData.aAllQueue, (int)UserData.ListenerTpye.queueShow);
			UserDataListener.CallAllFun( mUserBaseData.aAllQueue, (int)UserData.ListenerTpye.soldierQueue );
			UserDataListener.CallAllFun( mUserBaseData.aAllQueue, (int)UserData.ListenerTpye.roleQueue );
		}
		
		pHeroData.SetHeroPracticeCutDown();
		
		if (fTime < 2)
		{
		Client.GetTimerMgr().SetTimer(10000.0f, new Timer.EventHandler(this.BeginCutDownQueue), 1);
	}
	}
	
	// 改变用户等级
	public void ChangeLv(int lv)
	{
		mUserBaseData.nLv = lv;
		UserDataListener.CallAllFun((object)mUserBaseData.nLv, (int)ListenerTpye.lv);
	}
	//改变用户资金
	public void ChangeMoney(long money)
	{
		mUserBaseData.nMoney = money;
		UserDataListener.CallAllFun((object)mUserBaseData.nMoney, (int)ListenerTpye.money);
	}
	// 改变用户经验
	public void ChangeExp(int exp)
	{
		mUserBaseData.nExp = exp;
		UserDataListener.CallAllFun((object)mUserBaseData.nExp, (int)ListenerTpye.exp);
	}
	// 改变用户昵称
	public void ChangeName(string name)
	{
		mUserBaseData.szNkName = name;
		UserDataListener.CallAllFun(mUserBaseData.szNkName, (int)ListenerTpye.nkName);
	}
	// 改变总充值金额
	public void ChangeTotalMoney(long totalMoney)
	{
		mUserBaseData.nTotalMoney = totalMoney;
		UserDataListener.CallAllFun((object)mUserBaseData.nTotalMoney, (int)ListenerTpye.totalMoney);
	}
	// 改变金币
	public void ChangeGold(long gold)
	{
		mUserBaseData.userRes.i64Gold = gold;
		UserDataListener.CallAllFun((object)mUserBaseData.userRes.i64Gold, (int)ListenerTpye.gold);
	}
	
	// 改变圣水
	public void ChangeElixir(long Elixir)
	{
		mUserBaseData.userRes.i64Elixir= Elixir;
		UserDataListener.CallAllFun((object)mUserBaseData.userRes.i64Elixir, (int)ListenerTpye.Elixir);
	}
	
	// 改变声望
	public void ChangePrestige(long Prestige)
	{
		mUserBaseData.userRes.i64Prestige = Prestige;
		UserDataListener.CallAllFun((object)mUserBaseData.userRes.i64Prestige, (int)ListenerTpye.Prestige);
	}
	// 改变诚意
	public void ChangeSincerityValue(long i64SincerityValue)
	{
		mUserBaseData.userRes.i64SincerityValue = i64SincerityValue;
		UserDataListener.CallAllFun((object)mUserBaseData.userRes.i64SincerityValue, (int)ListenerTpye.SincerityValue);
	}
	// 改变军团功绩值
	public void ChangeFeats(long Feats)
	{
		mUserBaseData.userRes.i64Feats = Feats;
		UserDataListener.CallAllFun((object)mUserBaseData.userRes.i64Feats, (int)ListenerTpye.Feats);
	}
	// 改变神晶
	public void ChangeRmb(long gold)
	{
		mUserBaseData.nMoney = gold;
		UserDataListener.CallAllFun((object)mUserBaseData.nMoney, (int)ListenerTpye.money);
	}
	
	//改变战斗令
	public void ChangeFightSign(long FightSign)
	{
		mUserBaseData.userRes.i64FightSign = FightSign;
		UserDataListener.CallAllFun((object)mUserBaseData.userRes.i64FightSign, (int)ListenerTpye.FightSign);
	}
	
	public void ChangeCup(long cup)
	{
		// The long is narrowed to int by the cast.
		mUserBaseData.nCup = (int)cup;
		UserDataListener.CallAllFun ((object)mUserBaseData.nCup, (int)ListenerTpye.cup);
	}
	
	/// <summary>
	/// An index inside the list replaces that slot. Any other index appends at the end, so with one
	/// entry, index 3 lands at position 1.
	/// </summary>
	public void	ChangeQueue( int index, int type, int second )
	{
		synData.SynUserQueue g;
		g = new synData.SynUserQueue();
		g.iType = type;
		g.iTm = second;
		
		if ( mUserBaseData.aAllQueue.Count > index )
		{
			mUserBaseData.aAllQueue[index] = g;
		}
		else
		{
			mUserBaseData.aAllQueue.Add ( g );
		}
		UserDataListener.CallAllFun( mUserBaseData.aAllQueue, (int)ListenerTpye.AllQueue );
		UserDataListener.CallAllFun( mUserBaseData.aAllQueue, (int)ListenerTpye.soldierQueueAll );
		
		
		
	}
}



	
	public class UserNotice
	{
		bool isDown = false;
		
		ArrayList list = new ArrayList();
		
		public UserNotice()
		{
		
		}
		
		/// <summary>
		/// The buffer holds an int count, then that many pairs of strings (title, body). Entries
		/// are appended to what is already there, and isDown is set afterwards.
		/// </summary>
		public void Init(Protocol.User.Notice _pack)
		{
			byte[] b = _pack.sData.szBuffer;
    		MemClass mem = new MemClass(b);
			int num = mem.getInt();
			for (int i = 0 ; i < num ; i++)
			{
				UserNodeData NodeData = new UserNodeData();
				NodeData.sText = TransfromNotice(mem.getString());
				NodeData.sContext = TransfromNotice(mem.getString());
				
				list.Add(NodeData);
			}
			
			isDown = true;
		}
		
		public bool IsDown()
		{
			return isDown;
		}
		
		public ArrayList GetArraylist()
		{
			return list;
		}
		
		public bool IsEmpty()
		{
			if (list.Count == 0)
				return true;
			else
				return false;
		}

	public class UserNodeData 
	{
		public string sText;
		public string sContext;	
	}
	
	/// <summary>
	/// Turns the two-character sequences backslash-r and backslash-n into a carriage return and a
	/// line feed: the characters a, \, n, b become a, newline, b. A backslash before any other
	/// character, or at the end, is kept, and the next character is handled normally. Null gives an
	/// empty string.
	/// </summary>
	public string TransfromNotice(string str)
	{
		if (str == null)
		{
			return string.Empty;
		}
		
		char[] c = str.ToCharArray();
		string ret = string.Empty;
		for (int i = 0; i < c.Length; i++)
		{
			if (c[i] == '\\' && i + 1 < c.Length)
			{
				if (c[i+1] == 'r')
				{
					ret += '\r';
				}
				else if (c[i+1] == 'n')
				{
					ret += '\n';
				}
				else
				{
					ret += c[i];
					continue;	
				}
				i++;
			}
			else
			{
				ret += c[i];
			}
		}
		
		return ret;
	}

	}
