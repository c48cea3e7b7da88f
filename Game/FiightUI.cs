/*
 * Drives the battle screen's overlay. Init rebuilds one icon per owned soldier type, resets the
 * counters and starts a 30-second pre-battle countdown, and SetFightData (PVE) or SetPvpMapData
 * (PVP) then fills in the opponent panel. CreateSoldier deploys the selected soldier at a map
 * point: the first deploy starts the map and later ones add to it. BackCreateSoldier then spawns
 * the soldier through FightManager and lowers that icon's count. bIsStart and bIsEnd are shared by
 * the deploy path and both timer callbacks, and together they decide whether a countdown still
 * shows, the map is left or the fight is ended.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FiightUI : MonoBehaviour {

	
	public UIDraggablePanel mUIDraggablePanel;
	public UISprite mOtherIcon;
	public UILabel mOtherName;
	public UILabel mOtherMoney;
	public UILabel mOtherJade;	
	public UILabel mSelfMoney;
	public UILabel mSelfJade;
    public UILabel mSelfGold;
    public UILabel mPlan;
	public UILabel mCutTime;
	public UISlider mMoneySilider;
	public UISlider mJadeSilider;
	public UIImageButton mFindNext;
	public GameObject mPvpCup;
	public UILabel mWinCup;
	public UILabel mFailCup;
    public UILabel mMaxMoney;
    public UILabel mMaxJade;
    public GameObject mOtherHeroIcon;
    public GameObject mSelfIcon;
    public GameObject mOtherHeroWord;
    public GameObject mSelfHeroWord;
	public UIGrid mGrid;
	/// <summary>
	/// Set by the first successful deploy in CreateSoldier and cleared by Init. While it is false,
	/// leaving quits the map without a fight instead of ending one.
	/// </summary>
	public bool bIsStart;
	/// <summary>
	/// When true, CreateSoldier refuses deploys and SetEndTime stops updating. It is set by
	/// SetLeaveMap after a started fight ends, and also from ClickFindPveMap through the FiightUI
	/// found by name.
	/// </summary>
	public bool bIsEnd;
	public GameObject mStar1;
	public GameObject mStar2;
	public GameObject mStar3;
	public GameObject mInfoWord;
	private bool bIsPvp;
	private int iMapId;
	/// <summary>
	/// Opponent totals are latched by the first nonzero call of SerOtherMoney or SetOtherJade, and
	/// Init resets both to 0.
	/// </summary>
	private int iOtherMoney;
	private int iOtherJade;
    public MapEnableShow m_pMapEnableShow;
    private GameMapManager pGameMapManager;
    /// <summary>
    /// Init replaces this with the user's soldier table, which GetAllSoliderNum then sums.
    /// </summary>
    private Dictionary<long, SoldierData.UserSoldier> UserSoldierDataList = new Dictionary<long, SoldierData.UserSoldier>();
	/// <summary>
	/// Keys are soldier definition ids, and each value is that type's icon object.
	/// </summary>
	private Dictionary<long, GameObject> mSoldierListDic = new Dictionary<long, GameObject>();						// 士兵列表

	//初始化
	void Start () {
        // Cached for SetGameTime and SetLeaveMap, which report the fight end through this
        // reference.
        pGameMapManager = Client.GetOpMap().GetComponent<GameMapManager>();
        m_pMapEnableShow = Client.GetFightMapEnableShow().GetComponent<MapEnableShow>();
	}

	void Update () {

	}

	public void Init(){

		bIsEnd = false;
		iOtherMoney = 0;
		iOtherJade = 0;
		// Must run before the icons are re-added, because AddSoldier uses Dictionary.Add, which
		// throws if a definition id is already a key.
		ClearSoldier ();
        // Pre-battle countdown. SetEndTime receives the time left and leaves the map at zero,
        // unless a soldier has been deployed by then.
        Client.GetTimerMgr().SetTimer(30, new Timer.EventHandler(SetEndTime), 1);
        UserSoldierDataList = Client.GetUser().GetUserData().GetSoldierData().UserSoldierDataList;
        foreach (SoldierData.UserSoldier item in UserSoldierDataList.Values)
        {
            int iCount = item.iCount;
            long iDefID = item.lDefID;
            int iLv = item.iLv;
            // Types with no soldiers left get no icon, so they can't be selected or deployed.
            if (iCount > 0)
            {
                AddSoldier(iDefID,iCount,iLv);
            }
        }

		// Sums the counts of every type. Zero-count types add nothing, so the total equals the
		// soldiers held by the icons.
		Client.GetFightOpMap ().GetComponent<FightManager> ().SetAllAttackCount (GetAllSoliderNum());
		bIsStart = false;
		mInfoWord.SetActive (true);
		Client.GetFightOpMap ().GetComponent<FightManager> ().ClearCutSoliderDic ();
		mUIDraggablePanel.ResetPosition ();
        // Passing 0 shows the current balances and empties both sliders, since each fill is the
        // passed amount over the cap.
        SerSelfGlod(0);
		SetSelfMoney (0);
		SetSelfJade (0);
		SetStarAndPan (0,0);
		GetSelfHeroIcon ();
	}

	public int GetFBMapId(){
		return iMapId;
	}

	public void SetFightData(int mapId){

		// Init resets the shared state before the opponent panel is filled and the map id stored.
		Init ();
		SetOtherData (mapId);
		iMapId = mapId;
		mPvpCup.SetActive (false);
		bIsPvp = false;
		mFindNext.gameObject.SetActive (false);
        mOtherHeroIcon.SetActive(false);
        mOtherHeroWord.SetActive(false);
	}
		
	//竞技场地图
	public void SetPvpMapData(int _mapid){
		Init();
		iMapId = _mapid;
		bIsPvp = true;
		mPvpCup.SetActive (true);
		// Only map 30001 offers the find-next button, and it is hidden again when the first
		// soldier is deployed.
		if (_mapid == 30001) {
				mFindNext.gameObject.SetActive (true);
		} else {
				mFindNext.gameObject.SetActive (false);
		}
        mOtherHeroIcon.SetActive(true);
        mOtherHeroWord.SetActive(false);
		SetPvpOtherData ();
	}

    public void SerSelfGlod(int num)
    {
		// Shows silver plus num, so with num 0 this is the plain balance.
		int money = Client.GetSilver ();
		money+=num;
		mSelfGold.text = money.ToString();

    }

	//金币进度条
	public void SetSelfMoney(int num){
		int money = Client.GetMoney ();
		money+=num;
		mSelfMoney.text = money.ToString();

        int maxMoney = Client.GetUser().GetUserData().GetBulidData().GetBulidMoneyMax();
        // A cap below 1 returns before the division, leaving the slider and cap label as they
        // were.
        if (maxMoney < 1)
        {
            return;
        }
        // The fill is the passed amount over the cap, not the balance. For example, num 500 with a
        // cap of 2000 gives 0.25.
        float fmoney = (float)num / (float)maxMoney;
        mMoneySilider.sliderValue = fmoney;
        mMaxMoney.text = string.Empty + maxMoney;
	}
	//圣水进度条
	public void SetSelfJade(int num){
		int money = Client.GetCoin ();
		money+=num;
		mSelfJade.text = money.ToString();

        int maxCoin = Client.GetUser().GetUserData().GetBulidData().GetBulidJadeMax();
        if (maxCoin < 1)
        {
            return;
        }
        // Same rule as the gold bar: the fill is num over the jade cap.
        float fCoin = (float)num / (float)maxCoin;
        mJadeSilider.sliderValue = fCoin;
        mMaxJade.text = string.Empty + maxCoin;
	}

    public void GetSelfHeroIcon()
    {
        // Takes the hero in fight slot 1. With no id, no stored data or no database entry, the
        // icon is hidden and the placeholder word shown.
        int iHeroId = Client.GetUser().GetUserData().GetHeroData().GetFightHeroId(1);
        if (iHeroId < 1)
        {
            mSelfIcon.SetActive(false);
            mSelfHeroWord.SetActive(true);
        }
        else
        {
            HeroData.HeroAllAttribute heroData = Client.GetUser().GetUserData().GetHeroData().GetHeroDataById(iHeroId);
            if (heroData == null)
            {
                mSelfIcon.SetActive(false);
                mSelfHeroWord.SetActive(true);
                return;
            }
            int iDefId = heroData.iDefID;
            mSelfIcon.SetActive(true);
            mSelfHeroWord.SetActive(false);
            UnityXmlNote noteData = Client.GetDB().HERO.Get(iDefId);
            if (noteData == null)
            {
                mSelfIcon.gameObject.SetActive(false);
                mSelfHeroWord.SetActive(true);
                return;
            }
            string sIcon = noteData.GetString("Icon");
            string sPath = Client.GetHeroIconPath() + sIcon;

            // The texture is loaded from Resources at the hero icon path plus the entry's Icon
            // name.
            Texture acthorTex = (Texture)Resources.Load(sPath);
            mSelfIcon.renderer.material.mainTexture = acthorTex;
        }
    }

	//战斗对象
	public void SetOtherData(int id){
		// The fight type is the value above the last four digits, modulo 100. For example, id
		// 10203 gives 1, a PVE map that gets its name from the database, while 30001 gives 3, so
		// nothing below runs for it.
		int iFightType = (id/10000)%100;
		if (iFightType == 1) {
				UnityXmlNote tempNote = Client.GetDB ().PVEMAP.Get(id);
				int iName = tempNote.GetInt ("DesignationID");
				mOtherIcon.spriteName = id.ToString();
				// The sprite name is set, but the icon stays hidden.
				mOtherIcon.gameObject.SetActive(false);
				mOtherName.text = Client.GetLanguageById(iName);
				mOtherMoney.text = "0";
				mOtherJade.text = "0";
		}
	}
	//金币
	public void SerOtherMoney(int num)
    {
        int money = 0;
        // The first nonzero value latches as the opponent's total and is shown as is. Later calls
        // show the total minus num, so 1000 followed by 300 shows 700. A first value of 0 latches
        // nothing, so the next call is treated as the first.
        if (iOtherMoney == 0)
        {
            iOtherMoney = num;
            money = iOtherMoney;
		} else {
			money = iOtherMoney - num;
		}
		mOtherMoney.text = money.ToString();
	}
	//圣水
	public void SetOtherJade(int num)
    {
        int money = 0;
        // Same latch as SerOtherMoney, applied to jade.
        if (iOtherJade == 0)
        {
            iOtherJade = num;
            money = iOtherJade;
		} else {
			money = iOtherJade - num;
		}
		mOtherJade.text = money.ToString();
	}

	//设置PVP数据
	public void SetPvpOtherData(){
        MapData.PvpOtherInfoData otherInfo = Client.GetUser().GetUserData().GetMapData().m_PvpOtherInfoData;
        // Without opponent info, the labels keep their previous text.
        if(otherInfo == null){
            return;
        }

        mOtherName.text = otherInfo.sName;
        mOtherMoney.text = string.Empty + otherInfo.iGold;
        mOtherJade.text = string.Empty + otherInfo.iElixir;
        mWinCup.text = string.Empty + otherInfo.iWinCup;
        mFailCup.text = string.Empty + otherInfo.iFailCup;

        MapData.PvpOtherHero otherHero = Client.GetUser().GetUserData().GetMapData().m_PvpOtherHero;
        // Missing hero data or a missing database entry hides the opponent's hero icon and shows
        // the placeholder word.
        if (otherHero == null)
        {
            mOtherHeroIcon.gameObject.SetActive(false);
            mOtherHeroWord.SetActive(true);
            return;
        }
        int iDefId = otherHero.iDefID;
        UnityXmlNote noteData = Client.GetDB().HERO.Get(iDefId);
        if (noteData == null)
        {
            mOtherHeroIcon.gameObject.SetActive(false);
            mOtherHeroWord.SetActive(true);
            return;
        }
        string sIcon = noteData.GetString("Icon");
        string sPath = Client.GetHeroIconPath() + sIcon;

        Texture acthorTex = (Texture)Resources.Load(sPath);
        mOtherHeroIcon.renderer.material.mainTexture = acthorTex;
	}

	//战斗
	private void AddSoldier(long defId,int num,int lv)
    {
		Vector3 vPlayPos = new Vector3 (0f, 0f, -3f);
		// Icons are parented to the object found by the name Grid, and each is named after its
		// definition id.
		Transform m_cGridTransform = Client.Find ("Grid").transform;
		GameObject soldierIcon = Client.LoadPrefab (m_cGridTransform, Client.GetUIPath () + "FightUI_Soldier_icon", vPlayPos, m_cGridTransform.rotation);
		soldierIcon.name = "FightUI_Soldier_icon"+defId.ToString();
		soldierIcon.transform.localPosition = vPlayPos;
		soldierIcon.transform.localScale = new Vector3 (1, 1, 1);
        soldierIcon.GetComponentInChildren<FightUI_Soldier_icon>().SetSoldierData(defId, num,lv);
        soldierIcon.GetComponentInChildren<FightUI_Soldier_icon>().MyOnMouseDown();
        // Throws on a duplicate definition id, which ClearSoldier in Init prevents across rounds.
        mSoldierListDic.Add(defId, soldierIcon);
		mGrid.repositionNow = true;
	}

	//清理士兵
	public void ClearSoldier(){
		if (mSoldierListDic.Count < 1) {
				return;
		}
		foreach(int key in mSoldierListDic.Keys){
				GameObject soldier = mSoldierListDic[key];
				if(soldier != null){
						// Null entries are skipped, and the dictionary is emptied afterward so no
						// destroyed icon stays reachable.
						Object.Destroy(soldier);
				}
		}
		mSoldierListDic.Clear ();
		mGrid.repositionNow = true;
	}
		
	//成绩显示
	public void SetStarAndPan(int num,int pan){
		mPlan.text = string.Empty + pan + '%';
		mStar1.SetActive(false);
		mStar2.SetActive(false);
		mStar3.SetActive(false);

		// The thresholds are cumulative. For example, num 2 with pan 75 shows "75%" and two stars;
		// 0 or below shows no stars, and 3 or more shows all three.
		if (num > 2) {
				mStar1.SetActive (true);
				mStar2.SetActive (true);
				mStar3.SetActive (true);
		} else if (num > 1) {
				mStar1.SetActive (true);
				mStar2.SetActive (true);
		} else if (num > 0) {
				mStar1.SetActive (true);
		}
	}

    public void EndMap()
    {
    }

    //士兵升级等级
    public int GetSoldierLv(long soldierId)
    {
        // Defaults to 1 when no icon exists for the id.
        int lv = 1;
        if (!mSoldierListDic.ContainsKey(soldierId))
        {
            return lv;
        }
        GameObject soldier = mSoldierListDic[soldierId];
        lv = soldier.GetComponent<FightUI_Soldier_icon>().GetSoldierLv();
        return lv;
    }

	//士兵减少
	public void CutSoldierNum(long defId){
        if (!mSoldierListDic.ContainsKey(defId))
        {
            return;
        }
        GameObject soldier = mSoldierListDic[defId];
        // The icon holds the remaining count. CreateSoldier checks it with IsSoliderEnough before
        // a deploy reaches here.
        soldier.GetComponent<FightUI_Soldier_icon>().CutSoldierNum();
	}

	//取消选择
	public void SetAllSoldierUnSoldier(){

		if (mSoldierListDic.Count == 0) {
				return;
		}
		foreach(int key in mSoldierListDic.Keys){
				GameObject soldier = mSoldierListDic[key];
				if(soldier != null){
						soldier.GetComponent<FightUI_Soldier_icon>().UnOnSelect();
				}
		}
	}

	//获取选中的士兵
	public long GetSelectSoldier(){
		// -1 means nothing is selected. If several icons report selected, the last one enumerated
		// wins.
		long iSoldier = -1;
		foreach(int key in mSoldierListDic.Keys){
				GameObject soldier = mSoldierListDic[key];
				if(soldier != null){
						bool isSelect = soldier.GetComponent<FightUI_Soldier_icon>().GetSelect();
						if(isSelect){
								iSoldier = soldier.GetComponent<FightUI_Soldier_icon>().GetSoldierId();
						}
				}
		}
		return iSoldier;
	}

	//创建一个士兵
    public void CreateSoldier(Vector3 pos)
    {
        // The guide step advances before the end check, so it happens even when the deploy is then
        // refused.
        if (Client.GetUser().g_iGuideId == 29)
        {           
            base.gameObject.GetComponent<GuideObject>().HideGuide();
            Client.GetOpMap().GetComponent<Guide_UI>().SetGuideShow(31);
        }
        
		if (bIsEnd) {
				return;
		}
        long iSoldier = GetSelectSoldier();

		// 若士兵未选中则退出
		if (iSoldier < 0) {
            return;
		}
		
		// The selected id is divided by 100 to get the key the icons are stored under; for
		// example, 10203 gives 102. The count check only succeeds when this matches a key added by
		// AddSoldier.
		int iDefId = (int)(iSoldier / 100);
		bool isEnoughSoldier = IsSoliderEnough (iDefId);
		if (!isEnoughSoldier) {
			return;
		}

        // A point outside the deployable area shows tip 10026, and once battle has started the
        // allowed area is also displayed.
        if (!m_pMapEnableShow.IsEnableByPoint(pos))
        {
            Client.ShowMsgTip(10026);
            if (bIsStart)
            {
                m_pMapEnableShow.Show(true);
            }
            return;
        }

		BaseMap.FightBeginData FightBeginDataObj =  new BaseMap.FightBeginData();
        BaseMap.FightSoldierData SoldierDataObj = new BaseMap.FightSoldierData();
        // The deployed soldier is the list's one entry, which StartMap receives (the first deploy)
        // or CreatSoldier appends (each later one).
        ArrayList SoldierDataList = new ArrayList();
        SoldierDataObj.i64DefID = iDefId;
        SoldierDataObj.iCount = 1;
        SoldierDataList.Add(SoldierDataObj);
        FightBeginDataObj.FightSoldierDataList = SoldierDataList;

        // The first deploy starts the map, which is why SetEndTime stops counting from here on.
        // PVP then gets a 180-second fight timer handled by SetGameTime, while PVE just clears the
        // countdown label.
        if(!bIsStart){
            bIsStart = true;
            mInfoWord.SetActive(false);
			Client.GetOpMap().GetComponent<GameMapManager>().StartMap(iMapId, FightBeginDataObj);
		  	bIsEnd = false;
            if (bIsPvp)
            {
                Client.GetTimerMgr().SetTimer(180, new Timer.EventHandler(SetGameTime), 1);
                mFindNext.gameObject.SetActive(false);
            }
            else
            {
                mCutTime.text = string.Empty;
            }

        }
        else
        {
            Client.GetOpMap().GetComponent<GameMapManager>().CreatSoldier(FightBeginDataObj);
        }
        
		// Runs for the first and for later deploys alike, spawning one soldier and lowering the
		// icon's count.
		BackCreateSoldier (iDefId, 1, pos);
	}

	//增加士兵
	public void BackCreateSoldier(long soldierId,int num, Vector3 pos){

        // The level comes from the icon, or is 1 when no icon is found.
        int iLv = GetSoldierLv(soldierId);
		Client.GetFightOpMap().GetComponent<FightManager>().AddPlayerSoldier((int)soldierId, iLv, pos);
		Client.GetFightOpMap ().GetComponent<FightManager> ().SetCutSoliderDic (soldierId, iLv, num);
		CutSoldierNum (soldierId);
	}

    //士兵是否足够
	public bool IsSoliderEnough(long defId){

        // True only when an icon exists for defId and its remaining count is at least 1.
        if (mSoldierListDic.ContainsKey(defId))
        {
            GameObject soldier = mSoldierListDic[defId];
            int soliderNum = soldier.GetComponent<FightUI_Soldier_icon>().GetSoliderNum();
            if (soliderNum < 1)
            {
                return false;
            }
            return true;
        }
        return false;
	}

	//计时器
    public void SetEndTime(float _time){
		// Once the map is left (bIsEnd) the countdown only runs out.
		if (bIsStart || bIsEnd) {
            return;
		}
        mCutTime.text = Client.GetTimeShowType((int)_time, true);
		if (_time < 1) {
            SetLeaveMap();
		}
	}

    //计时器
    public void SetGameTime(float _time)
    {
		// Only PVP fights use this timer. At zero, the fight end is reported to the map manager.
		if (!bIsPvp) {
				return;		
		}
		if (bIsStart) {
			mCutTime.text = Client.GetTimeShowType((int)_time, true);
		}

		if (_time < 1) {			
			pGameMapManager.InformFightEnd();
		}
	}

	public void SetLeaveMap(){
		// Before any deploy, leaving finishes the fight and leaves the map. After a deploy, the
		// end is reported and bIsEnd blocks further deploys.
		if (!bIsStart) {
			Client.GetFightOpMap().GetComponent<FightManager>().FlishFight();
            Client.GetOpMap().GetComponent<GameMapManager>().LeaveMap();
		} else {		
			pGameMapManager.InformFightEnd();
			bIsEnd = true;
		}
	}

	//切换到智力PVE地图
	public void ClickFindPveMap(){
		// Needs at least the PVP cost in money; otherwise a shortage tip is shown and nothing
		// changes.
		if (Client.GetMoney () < VarDef.FIGHT_PVPCOST_MONEY) {
				Client.ShowMsgTip(VarDef.PVP_OPENMAP_MONEYSHORT);
				return ;
		}
		Client.GetFightOpMap().GetComponent<FightManager>().FlishFight();
		// Marks the fight ended on the FiightUI found by name before opening map 30001, so its
		// countdown and deploys stop.
		Client.Find ("FiightUI").GetComponent<FiightUI> ().bIsEnd = true;
		Client.GetOpMap ().GetComponent<GameMapManager> ().OpenMap (30001, 0);
	}

    //所有士兵剩余数量
    public int GetAllSoliderNum()
    {
        int num = 0;
        if (UserSoldierDataList.Count < 1)
        {
            return num;
        }
        foreach (long iKey in UserSoldierDataList.Keys)
        {
            SoldierData.UserSoldier soldier = UserSoldierDataList[iKey];
            num += soldier.iCount;
        }
        return num;
    }

    private ArrayList GetFightBlanceData()
    {
        // Returns two fixed building records, ids 1 and 2, each marked dead with 5 gold and 5
        // elixir.
        ArrayList FightBulidDataList = new ArrayList();

        BaseMap.FightBulidData FightBulidDataObj;
        FightBulidDataObj = new BaseMap.FightBulidData();
        FightBulidDataObj.iID = 1;
        FightBulidDataObj.i64DefID = VarDef.DEFINE_MAIN_BUILD_ID;
        FightBulidDataObj.iDead = 1;
        FightBulidDataObj.iGold = 5;
        FightBulidDataObj.iElixir = 5;
        FightBulidDataList.Add(FightBulidDataObj);

        FightBulidDataObj = new BaseMap.FightBulidData();
        FightBulidDataObj.iID = 2;
        FightBulidDataObj.i64DefID = 90101;
        FightBulidDataObj.iDead = 1;
        FightBulidDataObj.iGold = 5;
        FightBulidDataObj.iElixir = 5;
        FightBulidDataList.Add(FightBulidDataObj);
        return FightBulidDataList;
    }
}
