/*
 * Runs the home map's buildings and idle soldiers on the client. Create, move, sell, upgrade and
 * collect requests go to the server through Client.GetIO. The replies come back through the
 * listeners that Start registers on the user's BuildData. A building being placed is held in
 * BulidCreateList under its grid cell until the server confirms it; after that it lives in
 * BulidObjList under the server-assigned building id. The Send methods lock a building's DragBuild
 * and the reply handlers unlock it. Soldiers are spawned in Update up to a configured total and
 * get fight ids, and their path searches share one lazily created OptimizeAStar that Update ticks.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;


public class BulidManager : MonoBehaviour 
{
    /// <summary>
    /// Path finder shared by all home fighters; GetAStar creates it on first use and OnDestroy
    /// drops it.
    /// </summary>
    private OptimizeAStar m_pAStar = null;
    /// <summary>
    /// Buildings whose create request is still waiting for the server, keyed by GetBuildOpId(x, y)
    /// of the cell they were placed on, so the reply can find them by its coordinates.
    /// </summary>
    public Dictionary <int , GameObject> BulidCreateList = new System.Collections.Generic.Dictionary<int , GameObject>();
    /// <summary>
    /// Confirmed buildings keyed by server building id. The Send, Back and icon methods index this
    /// directly, so the id must already be present when they run.
    /// </summary>
    public Dictionary <int , GameObject> BulidObjList = new System.Collections.Generic.Dictionary<int , GameObject>();
	public BuildWall buildWall = new BuildWall();
	/// <summary>
	/// Fighters keyed by fight id; OnFindPathEnd uses this to route path results back to the
	/// fighter that asked.
	/// </summary>
	public Dictionary <int , YtFight> HomeFighters = new System.Collections.Generic.Dictionary<int, YtFight>();
	/// <summary>
	/// Incremented before each assignment in InitFight, so the first fight id handed out is 1.
	/// </summary>
	private int m_FightIdIndex = 0;
    /// <summary>
    /// Id of the building whose function buttons are shown; ReSetSelectBuild does nothing while
    /// this is 0 or less.
    /// </summary>
    public int m_iCurSelectBuildId = 0;

    /// <summary>
    /// The integer values match the ids that GetBuildOperateByType returns: info starts at 1, so
    /// levelUp is 2 and so on, up to callHero at 12.
    /// </summary>
    public enum BuildOperateType
    {
        info = 1 ,
        levelUp ,
        soldierProduce ,
        technology ,
        gains ,
        removeAt ,
        sell ,
        soldierCheckIn ,
        selectLine ,
        turnOff ,
        hero ,
        callHero,
    }

    /// <summary>
    /// Number of idle soldiers spawned so far. Update stops spawning once it reaches
    /// m_iIdleSoliderNum plus m_iIdleXiaoLuNum.
    /// </summary>
    int m_iCurIdleSolider = 0;
    public int m_iIdleSoliderNum = 3; //配置士兵数
    public int m_iIdleXiaoLuNum = 2; //配置小鲁数
    public GameObject mGame;
    /// <summary>
    /// Fallback prefab that OnCreateBuild loads when loading the building's own model throws.
    /// </summary>
    public const string sBuildPrefabPath = "prefabs/build/planeBuild";
    public MapManager mapMgr;
    public GameObject gCurCreateBuil;
    private UnityXml BuildDBData;
    private UnityXml BuildDBQuantity;
    /// <summary>
    /// Time of the last gains icon refresh. Because it starts at 0, the first refresh happens once
    /// Time.time passes 120.
    /// </summary>
    private float fRunTime = 0; //产出运行时间
    void Start()
    {
        // p_FunMager is assigned only at the end of Start, so selection methods that use it must
        // not run before Start.
        mapMgr = Client.GetOpMap().GetComponent<MapManager>();
       mGame = Client.GetGame();
        BuildDBData = Client.GetDB().BUILDDATADB;
        BuildDBQuantity = Client.GetDB().BUILDQUANTITY;
        // Five acknowledgement handlers are bound to BuildData events here; each receives the
        // event payload as an object and casts it itself.
        GetBuildData().buildDataListener.AddListener(BackCreateBuildOk, (int)BuildData.BuildDataType.CreateOk);
        GetBuildData().buildDataListener.AddListener(BackBuildMove, (int)BuildData.BuildDataType.BuildMove);
        GetBuildData().buildDataListener.AddListener(BackBuildUpLevel, (int)BuildData.BuildDataType.UpLevel);
        GetBuildData().buildDataListener.AddListener(BackBuildGains, (int)BuildData.BuildDataType.BuildGains);
        GetBuildData().buildDataListener.AddListener(BackBuildSell, (int)BuildData.BuildDataType.BuildSell);
        p_FunMager = Client.GetOpMap().GetComponent<FunctionBtnManager>();
    }

    void Update()
    {
        // Refreshes every gains icon once per 120 seconds of game time, so stored resource amounts
        // are shown even when no server reply arrives.
        if((Time.time - fRunTime) > 120)
        {
            fRunTime = Time.time;
            ShowAllBulidGainsIcon();
        }

        // GetAStar creates the instance when it is missing, so this call also instantiates the
        // path finder on the first frame.
        if (null != GetAStar())
        {
            GetAStar().Update();
        }

        //出兵
        if ((Time.frameCount % 60) == 0)
        {
            if (m_iCurIdleSolider < (m_iIdleSoliderNum + m_iIdleXiaoLuNum))
            {
                m_iCurIdleSolider++;
                if (m_iCurIdleSolider <= m_iIdleSoliderNum)
                {
                    // Level 1 at the origin; CreateSoldier places it at this local position under
                    // mGame.
                    AddPlayerSoldier(20101, 1, Vector3.zero);
                }
                else
                {
                    //XiaoLu
                    AddPlayerSoldier(20201, 1, Vector3.zero);
                }
            }
        }
    }

    public OptimizeAStar GetAStar()
    {
         // The callback type is set once, at creation, before any FindPath call uses the instance.
         if (null == m_pAStar)
         {
             m_pAStar = new OptimizeAStar();
             m_pAStar.SetCallBackType(ClientTools.CallBack_Type.To_fight);
         }
        return m_pAStar;
    }

    public MapManager GetMapManger()
    {
        return mapMgr;
    }

	public void FindPath(int  iFightId , Point pStart , Point pEnd)
    {
		// The fight id is passed as the request id. OnFindPathEnd later matches the result's m_iId
		// against HomeFighters, so the fighter must be registered through AddYtFight under the
		// same id.
		GetAStar().FindPath(iFightId , GetMapManger().m_AStarMap , pStart , pEnd , 0 );    

    }
    public void OnFindPathEnd( object PClassFindPathEnd)
    {
        // Results whose id is not in HomeFighters, such as those for removed fighters, are dropped
        // silently.
        OptimizeAStar.ClassFindPathEnd ClassPathEnd = (OptimizeAStar.ClassFindPathEnd)PClassFindPathEnd;

        if (HomeFighters.ContainsKey(ClassPathEnd.m_iId))
        {
            HomeFighters[ClassPathEnd.m_iId].OnFindPathEnd(ClassPathEnd.m_aPath);
        }
    }
    public void AddYtFight(YtFight pFight)
    {
		// Adds the fighter, or replaces any fighter already stored under the same fight id.
		int iFightId = pFight.GetFightId();
		if (HomeFighters.ContainsKey(iFightId)) {
		    HomeFighters[iFightId] = pFight;
		}else{
		    HomeFighters.Add (iFightId, pFight);
		}        
    }

    public BuildData GetBuildData()
    {
        return Client.GetUser().GetUserData().GetBulidData();
    }

    public UnityXmlNote GetBulidDataInDB(long bulidId)
    {
        // Returns null when the building DB has no row for this def id; callers check for null
        // before reading fields.
        UnityXmlNote root = BuildDBData.Get(bulidId);
        if (null == root)
        {
            return null;
        }
        return root;
    }

    private int GetBuildOpId(int x, int y)
    {
        // Packs a grid cell into one key, for example (12, 34) becomes 12034. Different cells give
        // different keys only while y stays within 0 to 999.
        return x * 1000 + y;
    }
    public int GetBuildType(long defId)
    {
        return Client.GetBuildType(defId, false);
    }
    /// <summary>
    /// Maps a building type to the operation ids for its function buttons, in button order. Types
    /// 13 and 14 get only a single sell or removeAt button with no info, and unknown types get an
    /// empty list, so no buttons are shown.
    /// </summary>
    public ArrayList GetBuildOperateByType(int typeId)
    {
        ArrayList arrOperate = new ArrayList();
        switch (typeId)
        {
            case 1://陷阱
                {
                    arrOperate.Add(1);//info
                    arrOperate.Add(2);//levelUp
                    break;
                }
            case 2://资源建筑
                {
                    arrOperate.Add(1);//info
                    arrOperate.Add(2);//levelUp
                    arrOperate.Add(5);//gains
                    break;
                }
            case 3://兵营
                {
                    arrOperate.Add(1);//info
                    arrOperate.Add(2);//levelUp
                    break;
                }
            case 4://防御设施
                {
                    arrOperate.Add(1);//info
                    arrOperate.Add(2);//levelUp
                    arrOperate.Add(3);//soldierProduce
                    break;
                }
            case 5://Supply
                {
                    arrOperate.Add(1);//info
                    arrOperate.Add(2);//levelUp
                    arrOperate.Add(4);//technology
                    break;
                }
            case 6://MainBuild
                {
                    arrOperate.Add(1);//info
                    arrOperate.Add(2);//levelUp
                    arrOperate.Add(11);//hero
                    arrOperate.Add(12);//callHero
                    break;
                }
            case 7://TechLab
                {
                    arrOperate.Add(1);//info
                    arrOperate.Add(2);//levelUp
                    arrOperate.Add(4);//technology
                    break;
                }
            case 8://Barrack
                {
                    arrOperate.Add(1);//info
                    arrOperate.Add(2);//levelUp
                    break;
                }
            case 9://Treasury
                {
                    arrOperate.Add(1);//info
                    arrOperate.Add(2);//levelUp
                    break;
                }
            case 10://Metal
                {
                    arrOperate.Add(1);//info
                    arrOperate.Add(2);//levelUp
                    break;
                }
            case 11://Elixir
                {
                    arrOperate.Add(1);//info
                    arrOperate.Add(2);//levelUp
                    break;
                }
            case 12://ElixirStorage
                {
                    arrOperate.Add(1);//info
                    arrOperate.Add(2);//levelUp
                    arrOperate.Add(8);//soldierCheckIn
                    break;
                }
            case 13://Wall
                {
                    arrOperate.Add(7);//sell
                    break;
                }
            case 14://Wall
                {
                    arrOperate.Add(6);//removeAt
                    break;
                }
            default://no operate
                break;
        }
        return arrOperate;
    }
    public bool IsBuildCreate(int x , int y)
    {
        // True while a create request for that cell is waiting for BackCreateBuildOk or
        // BackCreateBuildFail.
        return BulidCreateList.ContainsKey(GetBuildOpId(x , y));
    }
    public void SetLock(GameObject go, bool l)
    {
        // Locks or unlocks the first DragBuild found under the object.
        go.GetComponentInChildren<DragBuild>().SetLock(l);
    }
    
    public void CreateBuild(long defId)
    {
        // The selection is cleared even when the checks below stop creation.
        OnUnSelectBuild();

        if (defId <= 0)
        {
            return;
        }

        // The count limit is checked before cost, so a building type at its limit never triggers
        // the buy-money tip that IsMoneyEnough sends.
        if (!IsNumEnough(defId))
        {
           Client.ShowMsgTip(90001121);
            return;
        }

        if (!IsMoneyEnough(defId))
        {
            return;
        }

        // The new building is placed near the cell at the centre of the screen, and it stays local
        // until SendCreateBuildMsg is called.
        UntilInfo ul = GetCreatePos(defId);
        OnCreateBuild(defId, ul.x, ul.y, true);
    }

    private UntilInfo GetCreatePos(long i64DefId)
    {
        Camera camera = Client.GetMainCamera();
        // Casts from the screen centre; when nothing is hit, the cell stays at (0, 0).
        Ray ray = camera.ScreenPointToRay(new Vector3(Screen.width/2, Screen.height/2, 0));
        RaycastHit hit;
        UntilInfo ul = new UntilInfo().Init(0 , 0);

        if(Physics.Raycast( ray.origin , ray.direction , out hit ))
        {
            ul = mapMgr.PosToUntil(hit.point);
        }
        UnityXmlNote root = BuildDBData.Get(i64DefId);
        // Length is the building's footprint size in cells. GetAreaEnablePos looks for a free area
        // of that size near the hit cell, and the hit cell is kept when it returns null.
        int length = root.GetInt("Length");
        UntilInfo info = mapMgr.GetAreaEnablePos(ul , length);
        if (null != info)
        {
            ul = info;
        }
        return ul;
    }
    public GameObject LoadBuildPrefab(string sPath)
    {
		return Client.LoadPrefab(mGame.transform , sPath , new Vector3(0 , 0 , 0), mGame.transform.rotation);
    }
    public GameObject OnCreateBuild(long defId , int x , int y , bool isCreate)
    {
        UnityXmlNote root = GetBulidDataInDB(defId);
        // The model path uses the second "/" segment of the SWF field; for example "x/tower"
        // becomes GetBuildModelPath() + "/tower/model". The SWF value therefore needs at least one
        // "/".
        string sPath = root.GetString("SWF");
        string[] sArr = ClientTools.StringSplit(sPath, "/");
        sPath = Client.GetBuildModelPath()+ "/" + sArr[1]+ "/model";
        GameObject g = null;
        bool bInit= true;
        try
        {
             g = LoadBuildPrefab(sPath);
        }
        catch(Exception e)
        {
            // g is still null here because LoadBuildPrefab threw before assigning it. The fallback
            // prefab is loaded, and bInit is set to false so BaseBuild knows its own model was not
            // used.
            if(null == g)
            {
                Client.print(e.ToString());
                g = LoadBuildPrefab(sBuildPrefabPath);
                bInit= false;
            }
        }
       
        BaseBuild b =  g.GetComponent<BaseBuild>();
        b.m_bNoInitShow = bInit;
        b.Init(defId, this , mapMgr , x , y , isCreate);

        // Only buildings the player is placing become gCurCreateBuil; objects rebuilt from server
        // replies pass false.
        if (isCreate)
        {
            gCurCreateBuil = g;
        }
        return g;
    }

    public void SendCreateBuildMsg(GameObject go , long defId  , int x , int y )
    {
        // The object is stored under its cell before the request is sent, so whichever reply
        // arrives can find it by the same coordinates.
        BulidCreateList[GetBuildOpId(x, y)] = go;
        Client.GetIO().BuildCreate(defId , x , y);
        SetLock(go , true);
    }
    public void SendMoveBuildMsg(int id  , int x , int y)
    {
        Client.GetIO().BuildMove(id , x , y);
        // The building stays locked until BackBuildMove or BackBuildAllOpErr unlocks it.
        SetLock(BulidObjList[id], true);
    }
    public void SendSellBuildMsg(int id)
    {
        Client.GetIO().BuildSell(id);
        SetLock(BulidObjList[id], true);
    }
    public void SendUpLevelMsg(int id)
    {
        // When the local level or cost check fails, nothing is sent and the building is not
        // locked.
        if(false == UpLevelBulid(id))
        {
            return;
        }
        Client.GetIO().BuildUpLevel(id);
        SetLock(BulidObjList[id], true);
    }
    /// <summary>
    /// If the cell is in BulidCreateList, this is the local player's own placement: the existing
    /// object is reused and isFirst is set. Otherwise a fresh object is built from the reply. Both
    /// paths then set the server id, place the building, move it into BulidObjList, unlock it and
    /// refresh the task, icon and resource-cap state.
    /// </summary>
    public void BackCreateBuildOk(System.Object _data)
    {
		bool isFirst = false;
        BuildData.BuildBaseData data = (BuildData.BuildBaseData)_data;
        long defid = GetBuildData().GetBuildDataID(data);
        GameObject go ;
        if (!BulidCreateList.TryGetValue(GetBuildOpId(data.iX, data.iY), out go))
        {
            go = OnCreateBuild(defid, data.iX, data.iY , false);
        }
        else 
        {
			isFirst = true;
            // Removing the pending entry here prevents BackCreateBuildFail from later destroying a
            // confirmed building on the same cell.
            BulidCreateList.Remove(GetBuildOpId(data.iX, data.iY));
            gCurCreateBuil = null;
        }
        BaseBuild b  = go.GetComponent<BaseBuild>();
        b.SetBuildId(data.iID);
        b.PutDownThisPos(data.iX, data.iY , false);
        BulidObjList[data.iID] = go;
        SetLock(go , false);

        Client.GetOpMap().GetComponent<TaskManager>().UpDateTaskData(ConstDefineManager.CommitWay.CommitBySelf, (int)ConstDefineManager.TaskCommitProp.AddupBuildCount, 0);

        ShowBulidGainsIcon(data.iID);

        Client.Find("role").GetComponent<role>().SetMaxMoney();
        Client.Find("role").GetComponent<role>().SetMaxElixir();

        
		int HEROALTAR_BUILDID = (int)ConstDefineManager.BuildBuildId.HFriend;
		// Turns on the hero button when the created building's def id equals the HFriend build id.
		if (data.i64DefID == HEROALTAR_BUILDID) {
		    Client.Find("role").GetComponent<role>().SetHeroBtnState(1);
		}
        // After the player's own Metal or Elixir building is confirmed, CreateBuild immediately
        // starts placing another building with the def id from GetBuildDataID(def, 1). That
        // building goes through the same count and cost checks.
        if (isFirst)
        {
            int iType = Client.GetBuildType(data.i64DefID, false);
            if ((iType == (int)ConstDefineManager.BuildBuildType.Metal) || (iType == (int)ConstDefineManager.BuildBuildType.Elixir))
            {
                long i64DefId = GetBuildData().GetBuildDataID(data.i64DefID, 1);
                CreateBuild(i64DefId);
            }
        }

        ShowAllBulidGainsIcon();
    }
    public void BackCreateBuildFail(System.Object _data)
    {
        Client.print("BackCreateBuildFail");
        Protocol.Build.Create_Ack cData = (Protocol.Build.Create_Ack)_data;
        // Shows the server's error code as the tip. When the main building is missing, guide 1001
        // is opened as well.
        Client.ShowMsgTip(cData.nErrorCode);

        if (cData.nErrorCode == ConstDefineManager.ErrorCode.MainBuildBeNotExist)
        {
            Client.GetOpMap().GetComponent<Guide_UI>().SetGuideShow(1001);
        }

        GameObject go;
        // The pending object on the failed cell is destroyed and its key removed, so the cell can
        // be used again.
        if (BulidCreateList.TryGetValue(GetBuildOpId(cData.nGridX, cData.nGridY), out go))
        {
            UnityEngine.Object.Destroy(go);
            BulidCreateList.Remove(GetBuildOpId(cData.nGridX, cData.nGridY));
        }

        gCurCreateBuil = null;
    }
    public void DelectCurBuild()
    {
        if (gCurCreateBuil == null)
        {
            return;
        }
        // Only the object being placed is destroyed; a pending BulidCreateList entry for it is
        // left as it is.
        GameObject temp = gCurCreateBuil;
        UnityEngine.Object.Destroy(temp);
        gCurCreateBuil = null;
    }
    public void BackBuildMove(System.Object _data)
    {
        BuildData.BuildBaseData data = (BuildData.BuildBaseData)_data;
        // true is passed for the move reply, while creation passes false to PutDownThisPos.
        BulidObjList[data.iID].GetComponent<BaseBuild>().PutDownThisPos(data.iX, data.iY , true);
        SetLock(BulidObjList[data.iID], false);
    }
    public void BackBuildAllOpErr(System.Object _data)
    {
        ClientIO.BackBuildErr errData = (ClientIO.BackBuildErr)_data;
        int id = errData.nBuildID;

        // When the main building is missing, any level-up progress is also cleared and the
        // LevelUpUI panel hidden, before the guide is shown.
        if (errData.nErrorCode == ConstDefineManager.ErrorCode.MainBuildBeNotExist)
        {
            Client.Find("LevelUpUI").GetComponent<LevelUpUI>().DeleteAllProgress();
            Client.HidePanel("LevelUpUI");
            Client.GetOpMap().GetComponent<Guide_UI>().SetGuideShow(1001);
        }
        // Unlocks the building named in the error, so every failed Send method request is expected
        // to come back through here with a valid nBuildID.
        SetLock(BulidObjList[id], false);
    }
    public bool UpLevelBulid(int id)
    {
        BuildData.BuildBaseData data = GetBuildData().GetBuildData(id);
        if (null == data)
            return false;
        long defId = data.i64DefID;
        // Cost rows for levels are keyed by def id times 100 plus the current level; for example
        // def 1203 at level 2 uses row 120302.
        long defIdLv = defId * 100 + data.iLv;

        if (!IsLvEnough(data))
        {
            Client.ShowMsgTip(90002101);
            return false;
        }
        if (!IsMoneyEnough(defIdLv))
        {
            return false;
        }
        return true;
    }
    public void BackBuildUpLevel(System.Object _data)
    {
        // Progress bars are cleared before the building is updated for its new level.
        Client.Find("LevelUpUI").GetComponent<LevelUpUI>().DeleteAllProgress();
        BuildData.BuildBaseData data = (BuildData.BuildBaseData)_data;
        SetLock(BulidObjList[data.iID], false);

        Client.print("BackBuildUpLevel lv:" + data.iLv);
        GameObject go = BulidObjList[data.iID];
        long defId = GetBuildData().GetBuildDataID(data);

        BaseBuild b= go.GetComponentInChildren<BaseBuild>();
        // The refreshed model uses the def id that GetBuildDataID derives from the updated data.
        b.InitShow(defId);
        b.OnLevelSucced();

        Client.HidePanel("LevelUpUI");

        Client.Find("role").GetComponent<role>().SetMaxMoney();
        Client.Find("role").GetComponent<role>().SetMaxElixir();

        ShowAllBulidGainsIcon();
        Client.GetOpMap().GetComponent<TaskManager>().UpDateTaskData(ConstDefineManager.CommitWay.CommitBySelf, (int)ConstDefineManager.TaskCommitProp.AddupBuildCount, 0);
    }
    /// <summary>
    /// Only decides whether selling is allowed; it sends nothing. It returns false for an unknown
    /// id, a missing DB row or a row with Locked equal to 1.
    /// </summary>
    public bool BuildSell(int id)
    {
        BuildData.BuildBaseData data = GetBuildData().GetBuildData(id);
        if (null == data)
        {
            return false;
        }
        long defId = GetBuildData().GetBuildDataID(data);
        UnityXmlNote root = GetBulidDataInDB(defId);
        if (null == root)
        {
            return false;
        }
        int iLocked = root.GetInt("Locked");
        if (1 == iLocked)
        {
            return false;
        }

        return true;
    }
    public void BackBuildSell(System.Object _data)
    {
        // The payload for a sell is the boxed building id, not a BuildBaseData.
        int id = (int)_data;
        SetLock(BulidObjList[id], false);
        if (BulidObjList.ContainsKey(id))
        {
            // Destroys the object and forgets the id, after which the building's storage is no
            // longer counted by SetMaxMoney and SetMaxElixir.
            UnityEngine.Object.Destroy(BulidObjList[id]);
            BulidObjList.Remove(id);
        }

        Client.Find("role").GetComponent<role>().SetMaxMoney();
        Client.Find("role").GetComponent<role>().SetMaxElixir();
    }

    public void BuildGains(int id)
    {
        BuildData.BuildBaseData data = GetBuildData().GetBuildData(id);
        if (null == data)
        {
            return;
        }
        long defId = GetBuildData().GetBuildDataID(data);
        UnityXmlNote root = GetBulidDataInDB(defId);
        if (null == root)
        {
            return ;
        }
        int type = root.GetInt("BuildingClass");
        UnityEngine.GameObject obj_role = Client.Find("role");
        int cur_money = obj_role.GetComponent<role>().GetCurMoney();
        int max_money = obj_role.GetComponent<role>().GetMaxMoney();
        int cur_elixir = obj_role.GetComponent<role>().GetCurElixir();
        int max_elixir = obj_role.GetComponent<role>().GetMaxElixir();
        int resourceid = root.GetInt("BuildID");

        // Only buildings whose BuildingClass is metal can be collected; all others return without
        // a request.
        if (type != (int)ConstDefineManager.BuildType.metal)
        {
            return ;
        }
			// A BuildID of Gold is compared with the gold cap, and any other resource id with the
			// elixir cap. A full store shows a tip and sends nothing.
			if (resourceid == (int)ConstDefineManager.ResourceType.Gold) {
			    if (cur_money >= max_money)
			    {
			        Client.ShowMsgTip(10008);
			        return;
			    }
			} else {
			    if (cur_elixir >= max_elixir)
			    {
			        Client.ShowMsgTip(10009);
			        return;
			    }
			}


        // No lock is set before this request, but BackBuildGains still unlocks the building.
        Client.GetIO().BuildGains(id);
    }
    public void BackBuildGains(System.Object _data)
    {
        BuildData.BuildBaseData data = (BuildData.BuildBaseData)_data;
        SetLock(BulidObjList[data.iID], false);
        // iResNum from the reply is the amount handed to the building; the icon is then refreshed
        // from the new gains count.
        BulidObjList[data.iID].GetComponent<BaseBuild>().GainRessourceAck(data.iResNum);
        ShowBulidGainsIcon(data.iID);

        MonoBehaviour.print("gains ok! res:" + data.iResNum + ",tm:" + data.iGainsTm);
    }

    /// <summary>
    /// The main building always passes. Other buildings must be strictly below the main level: with
    /// the main building at level 5, level 4 passes and level 5 fails. With no main building,
    /// nothing passes. The identity check compares references to the BuildData entry.
    /// </summary>
    public bool IsLvEnough(BuildData.BuildBaseData _buildData)
    {
        BuildData.BuildBaseData mainBuildData = GetBuildData().GetMainBuildData();
        if (null == mainBuildData)
        {
            return false;
        }
        if (_buildData == mainBuildData)
        {
            return true;
        }
        if (_buildData.iLv >= mainBuildData.iLv)
        {
            return false;
        }
        return true;
    }
    public bool IsMoneyEnough(long defId)
    {
        UnityXmlNote root = GetBulidDataInDB(defId);
        if (null == root)
        {
            return false;
        }

        // BuildResource selects which currency pays the BuildCost. For example, with a cost of 500
        // and 320 held, the UI is told that 180 is missing.
        int iResource = root.GetInt("BuildResource");
        int iCost = root.GetInt("BuildCost");
        int iNoeMoney = Client.GetMoneyByType(iResource);
        if (iNoeMoney < iCost)
        {
            int ib = iCost - iNoeMoney;

            Client.GetUI().SendMessage("ShowBuyMoneyTip", ib);
            return false;
        }
        return true;
    }

    public bool IsNumEnough(long defId)
    {
        int iMax = GetCanBuildMaxNum(defId);
        // A max of 0, which is returned when there is no main building or quantity row, blocks
        // every build of this def.
        int iCurNum = GetBuildData().GetBuildNumByDefId(defId, 0, true);
        if (iCurNum >= iMax)
        {
            return false;
        }
        return true;
    }

    public int GetCanBuildMaxNum(long defId)
    {
        int iNum = 0;
        BuildData.BuildBaseData mainData = GetBuildData().GetMainBuildData();
        if (null == mainData)
        {
            return iNum;
        }
        // The quantity row is chosen by the main building level, and the column by the building's
        // BuildID.
        UnityXmlNote root = BuildDBQuantity.Get(mainData.iLv);
        if (null == root)
        {
            return iNum;
        }
        UnityXmlNote root2 = GetBulidDataInDB(defId);
        int iBuildId = root2.GetInt("BuildID");
        iNum = root.GetValueByIndex(iBuildId);
        return iNum;
    }

    //描述-Bulid->info配置表
    public int GetCanBuildMainBuildLv(long i64DefId)
    {
        UnityXmlNote root = GetBulidDataInDB(i64DefId);
        int iBuildId = root.GetInt("BuildID");
        return GetCanBuildMainBuildLvByType(iBuildId);
    }
    //描述-建筑类型
    public int GetCanBuildMainBuildLvByType(int _bulidtype)
    {
        ArrayList arr = null;
        if (Client.GetDB().BUILDQUANTITY_VERTICAL.TryGetValue(_bulidtype, out arr))
        {
            for (int i = 0, imax = arr.Count; i < imax; i++)
            {
                if ((int)arr[i] > 0)
                {
                    return i + 1;
                }
            }
        }
        return 0;
    }
    //描述-Bulid->info配置表
    public int GetCanBuildOfMainOnMinChangeLv(int _bulidtype, int iLv)
    {
        ArrayList arr = null;
        if (Client.GetDB().BUILDQUANTITY_VERTICAL.TryGetValue(_bulidtype, out arr))
        {
            int icur = (int)arr[iLv - 1];
            for (int i = iLv, imax = arr.Count; i < imax; i++)
            {
                if ((int)arr[i] > icur)
                {
                    return i + 1;
                }
            }
        }
        return 0;
    }
    #region 按钮事件处理
    public void OnSelectBuild(int id)
    {
        m_iCurSelectBuildId = id;
        // Puts down a building that is being dragged before the new selection's buttons are built.
        IsHaveSelect();
        ReSetSelectBuild();
    }
    public void ReSetSelectBuild()
    {
        if (0 < m_iCurSelectBuildId)
        {
            BuildData.BuildBaseData data = GetBuildData().GetBuildData(m_iCurSelectBuildId);
            if (null == data)
            {
                return;
            }
            // Buttons are cleared and the bottom bar flag is set even when the current map is not
            // Home. In that case no buttons are added back.
            SetAllFunBtnHide();
            Client.Client_BuildButtomShow = true;
            if (Client.GetUser().GetCurMapType() != (int)ConstDefineManager.MapType.Home)
            {
                return;
            }
            ArrayList arr = GetBuildOperateByType(GetBuildType(data.i64DefID));
            for (int i = 0; i < arr.Count; i++)
            {
                int iFunId = (int)arr[i];
                // The button slot index is the position in the operation list, so slot order
                // follows GetBuildOperateByType.
                p_FunMager.AddFunBtn(m_iCurSelectBuildId, iFunId, i);
            }
            p_FunMager.SetBuildNameAndLv(data.i64DefID, data.iLv);
        }
    }
    public void OnUnSelectBuild()
    {
        Client.Client_BuildButtomShow = false;
        IsHaveSelect();
        SetAllFunBtnHide();
    }

    public void SetAllFunBtnHide()
    {
        p_FunMager.SetAllFunBtnHide();
    }
    #endregion

    public FunctionBtnManager p_FunMager;
    public bool IsHaveSelect()
    {
        DragBuild[] arrBuild;
        // Scans every DragBuild in the scene, puts down the first selected one it finds and stops
        // there.
        arrBuild = (DragBuild[])UnityEngine.Object.FindObjectsOfType(typeof(DragBuild));
        foreach (DragBuild bs in arrBuild)
        {
            if (bs.GetSelect())
            {
                bs.PutDownCurPos();
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Unlike IsHaveSelect, this puts down every selected building instead of stopping at the
    /// first.
    /// </summary>
    public void AllUnSelect()
    {
        DragBuild[] arrBuild;
        arrBuild = (DragBuild[])UnityEngine.Object.FindObjectsOfType(typeof(DragBuild));
        foreach (DragBuild bs in arrBuild)
        {
            if (bs.GetSelect())
            {
                bs.PutDownCurPos();
            }
        }
    }

    public void ShowAllBulidGainsIcon()
    {
        // Only buildings of the metal build type show gains icons; a null id list means there is
        // nothing to refresh.
        ArrayList arr = GetBuildData().GetIdByType((int)ConstDefineManager.BuildType.metal);
        if (null == arr)
        {
            return;
        }
        for (int i = 0; i < arr.Count;i++ )
        {
            ShowBulidGainsIcon((int)arr[i]);
        }
    }

    public void ShowBulidGainsIcon(int builidId)
    {
        // The icon is shown when at least one unit is ready; the count is passed along in both
        // cases.
        int iNum  = GetBuildData().GetGainsNum(builidId);
        if (iNum > 0)
        {
            BulidObjList[builidId].GetComponent<BaseBuild>().OnCanGain(true, iNum);
        }
        else
        {
            BulidObjList[builidId].GetComponent<BaseBuild>().OnCanGain(false, iNum);
        }
    }

    public void ReInitShow()
    {
        // Forwards ReInitShow by SendMessage to every confirmed building; pending placements in
        // BulidCreateList are skipped.
        foreach(GameObject go in BulidObjList.Values)
        {
            go.SendMessage("ReInitShow");
        }
    }


    public void AddPlayerSoldier(long iId , int iLv , Vector3 vPos)
    {
        // The FightData carries only the def id from here; InitFight then adds the manager, a
        // fresh fight id and a dead flag of 0.
        FightData fd = new FightData();
        
        FightData.FightBaseData fbd = new FightData.FightBaseData();
        fbd.i64DefID = iId;
        fd.SetFightBaseData(fbd);

        GameObject go = CreateSoldier(iId, vPos);

        fd.SetGameObject(go);

        InitFight(fd);
    }

	private void InitFight(FightData fightData)
	{
		m_FightIdIndex++;
		fightData.SetBuildMgr(this);
		fightData.SetFightId(m_FightIdIndex);
		fightData.SetDead (0);
		// The soldier's components receive the finished FightData through the InitFight message.
		fightData.GetGameObject().SendMessage ("InitFight" , fightData);
	}

    private GameObject CreateSoldier( long defId, Vector3 vPos)
    {
        UnityXmlNote root = Client.GetDB().CHARACTERSR.Get(defId);
        // The prefab path is the soldier folder joined with the SWF field of the character row.
        string sPath = Client.GetSoldierPath() + root.GetString("SWF");
        GameObject g = Client.LoadPrefab(mGame.transform, sPath , vPos, mGame.transform.rotation);
        g.name = "Soldier" + defId;
        g.transform.localPosition = vPos;

        BaseSoldier b = g.GetComponent<BaseSoldier>();
        b.Init(defId);
        // BaseSoldier.Init runs before YtFightHomeSoldier is added.
        g.AddComponent<YtFightHomeSoldier>();

        return g;
    }

    void OnDestroy()
    {
        if (null != GetAStar())
        {
            // The path finder is finished and the reference dropped when the manager is destroyed.
            GetAStar().OnFlish();
            m_pAStar = null;
        }
    }

}
