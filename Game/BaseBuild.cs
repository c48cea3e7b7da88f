/*
 * Base component for a building on the map. Awake fetches the building table and the map widgets.
 * One of the three public Init overloads stores the manager for the current map type and then runs
 * the shared Init. That Init reads the table row in InitShow, loads textures, marks the map cells
 * and attaches a drag component. The cell in m_pCurPos is state shared by the wall-direction
 * lookups, the map marking and the clean-up in OnDestroy and OnDead. Wall buildings (type 10) also
 * register in a BuildWall table and redraw themselves and two neighbours when they are placed, put
 * down or die.
 */
using System;
using UnityEngine;

public class BaseBuild : MonoBehaviour
{
    
    /// <summary>
    /// Child whose renderer shows the building texture and which receives the drag component.
    /// </summary>
    public GameObject m_gBuild = null;
    public GameObject m_gGrass = null;
    /// <summary>
    /// Overlay child for the building animation; hidden when the table row names no animation.
    /// </summary>
    public GameObject m_gAnimation = null;
    /// <summary>
    /// Optional particle effect, played when the building is hit and when a resource gain is
    /// acknowledged.
    /// </summary>
    public GameObject m_gParticleSym = null;
    public GameObject m_gShadow = null;

    public GameObject m_gGuide = null;

    public float m_fDuration = 1.0f;
    public Color m_cStartColor = Color.white;
    public Color m_cEndColor = Color.black;

    /// <summary>
    /// Stays -1 until SetBuildId is called; the manager messages and resource queries send this id.
    /// </summary>
    protected int m_iBuildId = -1;
    /// <summary>
    /// Footprint in cells. The defaults 3 and 2 are replaced by the Length and BuildingW columns in
    /// InitShow. Map marking, grass size and GetPeakToCenter all use these values, so they must be
    /// loaded before AddDragComponent runs.
    /// </summary>
    protected int m_iLandLength = 3;
    protected int m_iRealLength = 2;

    protected string m_sResourcePath = null;

    /// <summary>
    /// Stays null when the row has no ExportNameBuildAnim value; InitBuildModel then hides the
    /// animation child.
    /// </summary>
    protected string m_sAnimationPath = null;

    protected UnityXml m_pXml = null;
    /// <summary>
    /// Row for the current def id, null until InitShow finds one; GetBuildPath and PlayAudioEffect
    /// return early while it is null.
    /// </summary>
    protected UnityXmlNote m_pXmlNode = null;

    protected BulidManager m_pBuildMgr = null;   //驻留城管理器
    protected MapManager m_pMapMar = null;       //地图管理器
    protected FightManager m_pFightMgr = null;    //战斗管理器
    /// <summary>
    /// Set only on map type 1. AddDragComponent returns null on other maps, so PutDownThisPos and
    /// SendCreateBuildMsg do nothing there.
    /// </summary>
    protected DragBuild m_pDragBuild = null;

    /// <summary>
    /// Taken from the AnimationFrames column; 1 means a single still frame loaded by
    /// InitBuildModel.
    /// </summary>
    protected int m_iAniCount = 1;

    protected long m_i64BuildDefId = -1;
    /// <summary>
    /// True while a new building is being placed. PutDownThisPos clears it. It gates
    /// SendCreateBuildMsg and OnSelected.
    /// </summary>
    protected bool m_bIsCreate = false;

    protected GameObject m_gCreateBuildBtn = null;

    /// <summary>
    /// Logical cell of the building. OnDestroy and OnDead free the map at this cell, so it must
    /// follow every move via UpdataPos.
    /// </summary>
    protected UntilInfo m_pCurPos = null;
    /// <summary>
    /// Hidden column; a value of 1 hides the building on map types 2 and 3.
    /// </summary>
    protected int m_iHidden = 0;
    /// <summary>
    /// BuildID column; the values 2 and 4 choose which currency OnCanGain compares with its cap.
    /// </summary>
    protected int m_iBuildNameId = 0;
    
    protected PlayerBuildManager m_pPlayerMgr = null;

    protected CreateBuildBtn m_pCBBtnScript = null;

    protected tk2dTiledSprite m_gGrassSprite = null;
    protected BuildTopInfo m_pBuildTopInfo = null;

    /// <summary>
    /// Found in Awake only for map types 1 and 2; otherwise it stays null and the block-flag
    /// methods skip their work.
    /// </summary>
    public MapEnableShow m_pMapEnableShow = null;

    public bool m_bNoInitShow = false;

    // Use this for initialization
    void Awake()
    {
        // Runs before Init, which relies on the table, the grass sprite and the top-info child
        // fetched here.
        m_pXml = Client.GetDB().BUILDDATADB;
        m_gGrassSprite = m_gGrass.GetComponent<tk2dTiledSprite>();
        m_pBuildTopInfo = GetComponentInChildren<BuildTopInfo>();
        if (Client.GetUser().GetCurMapType() == 1)
        {
            m_pMapEnableShow = Client.GetMapEnableShow().GetComponent<MapEnableShow>();
        }
        else if (Client.GetUser().GetCurMapType() == 2)
        {
            m_pMapEnableShow = Client.GetFightMapEnableShow().GetComponent<MapEnableShow>();
        }

        // Stays at cell (0,0) until Init calls UpdataPos.
        m_pCurPos = new UntilInfo().Init(0, 0);
    }


    /// <summary>
    /// Column names in the building table; PlayAudioEffect reads the sound id stored under the
    /// named column.
    /// </summary>
    public struct AudioType
    {
        public const string SELECT = "Takeup";
        public const string PUTDOWN = "Takedown";
        public const string ATTACK = "Mact";
        public const string BEHIT = "Mbeaten";
    }

    /// <summary>
    /// Suffixes that GetResStoreCapacity returns and GetBuildPath appends to a storage texture
    /// path.
    /// </summary>
    public struct StoragePath
    {
        public const string LEVEL1 = "1";
        public const string LEVEL2 = "2";
        public const string LEVEL3 = "3";
    }

    public void SetBuildId(int iBuildId)
    {
        m_iBuildId = iBuildId;
    }
    
    public void SetBuildDefId(long i64BuildDefid)
    {
        m_i64BuildDefId = i64BuildDefid;
    }

    public int GetBuildId()
    {
        return m_iBuildId;
    }

    public long GetBuildDefId()
    {
        return m_i64BuildDefId;
    }

    public int GetLandLength()
    {
        return m_iLandLength;
    }

    public int GetRealLength()
    {
        return m_iRealLength;
    }
    
    public MapManager GetMapMgr()
    {
        return m_pMapMar;
    }

    public GameObject GetGrass()
    {
        return m_gGrass;
    }
    
    public BulidManager GetBuildMgr()
    {
        return m_pBuildMgr;
    }
    
    public FightManager GetFightMgr()
    {
        return m_pFightMgr;
    }

    public PlayerBuildManager GetPlayerMgr()
    {
        return m_pPlayerMgr;
    }

    public CreateBuildBtn GetCBBtnScript()
    {
        return m_pCBBtnScript;
    }

    public BuildData GetBuildData()
    {
        return Client.GetUser().GetUserData().GetBulidData();
    }

    /// <summary>
    /// 得到当前的城墙插件
    /// </summary>
    /// <returns></returns>
    public BuildWall GetBuildWall()
    {
        // 战斗地图
        if (Client.GetUser().GetCurMapType() == 2 && GetFightMgr() != null)
        {
            // Type 2 uses the fight manager's table and type 3 the player manager's. If that
            // manager was not set, control falls through to the build manager below.
            return GetFightMgr().buildWall;
        }
        else if (Client.GetUser().GetCurMapType() == 3 && GetPlayerMgr() != null)
        {
            return GetPlayerMgr().buildWall;
        }

        // 家园地图操作
        if (GetBuildMgr() != null)
        {
            return GetBuildMgr().buildWall;
        }

        // Null when Init received no manager of a kind this method checks.
        return null;
    }

    /// <summary>
    /// 更新当前位置
    /// </summary>
    /// <param name="iX"></param>
    /// <param name="iY"></param>
    public void UpdataPos(int iX, int iY)
    {
        // Only stores the cell; callers must keep it in step with where the building is marked,
        // since clean-up reads it.
        m_pCurPos.x = iX;
        m_pCurPos.y = iY;
    }

    void OnDestroy()
    {
        // Removes the placement button made for a new building, then frees the map cells and
        // placement flags at the last stored cell.
        if (m_gCreateBuildBtn != null)
        {
            GameObject.Destroy(m_gCreateBuildBtn);
        }

        ClearBulidInMap(m_pCurPos.x, m_pCurPos.y);
        ClearFlagInMapBlock(m_pCurPos.x, m_pCurPos.y);
    }

    /// <summary>
    /// 建筑死亡控制
    /// </summary>
    void OnDead()
    {
        // Hides every visual part but keeps the GameObject alive.
        m_gBuild.SetActive(false);
        m_gAnimation.SetActive(false);
        m_gGrass.SetActive(false);
        if (m_gShadow != null)
        {
            m_gShadow.SetActive(false);
        }

        // Frees the map cells before ChangeAndNoticeWall, which also drops a wall from the
        // BuildWall table, so neighbouring walls recompute their direction without this one. The
        // placement-block flags stay set.
        ClearBulidInMap(m_pCurPos.x, m_pCurPos.y);

        ChangeAndNoticeWall();
    }

    /// <summary>
    /// 建筑攻击控制
    /// </summary>
    void OnAttack()
    {

    }

    /// <summary>
    /// 建筑击中处理
    /// </summary>
    void OnHit()
    {
        PlayAudioEffect(AudioType.ATTACK);
    }

    /// <summary>
    /// 建造治疗控制
    /// </summary>
    void OnBeTreat()
    {
        
    }

    /// <summary>
    /// 建筑被攻击
    /// </summary>
    void OnBeHit()
    {
        // 播放爆炸特效 (但被命中，和被攻击是两个概念)
        if (m_gParticleSym != null)
        {
            // Plays only when a particle object was assigned.
            m_gParticleSym.particleSystem.Play();
        }

        PlayAudioEffect(AudioType.BEHIT);    
    }

    /// <summary>
    /// 建筑升级成功
    /// </summary>
    public void OnLevelSucced()
    {
        // 播放升级动画
        Client.PlayAniEffect("buildlevelup", new Vector3(0, 121, 0), this.gameObject, false);
    } 

    public void SetAniPlay(GameObject pAniGo, Texture[] pAniTexture, int iMaxCount)
    {
        // Reuses an existing BuildAnimation, so running InitShow again (as ReInitShow does)
        // replaces the frames instead of adding a second animator.
        BuildAnimation pScript = GetComponent<BuildAnimation>();
        if (pScript == null)
        {
            pScript = gameObject.AddComponent<BuildAnimation>();
        }

        pScript.Init(pAniGo, pAniTexture, iMaxCount);
        pScript.Play();
    }

    /// <summary>
    /// 根据逻辑坐标获取建筑位置
    /// </summary>
    /// <param name="iX"></param>
    /// <param name="iY"></param>
    /// <returns></returns>
    public Vector3 GetPosInMap(int iX, int iY)
    {
        return m_pMapMar.GetPosInMap(iX, iY);
    }

    public BaseBuild Init(long i64DefId, FightManager pFightMgr, MapManager pMapMgr, int iX, int iY, Boolean bIsCreate)
    {
        // The three public overloads differ only in which manager they store. The manager must be
        // set before the shared Init, because GetBuildWall reads it during map marking and wall
        // lookups.
        m_pFightMgr = pFightMgr;
        return Init(i64DefId, pMapMgr, iX, iY, bIsCreate);
    }

    public BaseBuild Init(long i64DefId, BulidManager pBuildMgr, MapManager pMapMgr, int iX, int iY, Boolean bIsCreate)
    {
        m_pBuildMgr = pBuildMgr;
        return Init(i64DefId, pMapMgr, iX, iY, bIsCreate);
    }

    public BaseBuild Init(long i64DefId, PlayerBuildManager pPlayerMgr, MapManager pMapMgr, int iX, int iY, Boolean bIsCreate)
    {
        m_pPlayerMgr = pPlayerMgr;
        return Init(i64DefId, pMapMgr, iX, iY, bIsCreate);
    }

    private BaseBuild Init(long i64DefId, MapManager pMapMgr, int iX, int iY, Boolean bIsCreate)
    {
        // Position comes first: for walls, GetWallDirect is reached through InitShow and reads
        // m_pCurPos.
        UpdataPos(iX, iY);
        SetBuildDefId(i64DefId);
        m_pMapMar = pMapMgr;
        m_bIsCreate = bIsCreate;
        // A new building gets a placement button; an existing one hides its grass base.
        if (bIsCreate)
        {
            CreateBuildBtnPrefab();
        }
        else
        {
            SetGrassActive(false);
        }

        if (m_pBuildTopInfo != null)
        {
            m_pBuildTopInfo.Init(i64DefId);
        }

        // Must run before AddDragComponent, so the table footprint rather than the default 3 and 2
        // is marked on the map.
        InitShow(i64DefId);

        m_pDragBuild = AddDragComponent(iX, iY, bIsCreate);

        // Recomputes the wall direction for this building and its neighbours after
        // AddDragComponent. On maps other than type 1, AddDragComponent is what registers the wall
        // in the BuildWall table.
        ChangeAndNoticeWall();

        return this;
    }

    /// <summary>
    /// 给建筑添加拖动插件
    /// </summary>
    /// <param name="iX"></param>
    /// <param name="iY"></param>
    /// <param name="bIsCreate"></param>
    /// <returns></returns>
    public DragBuild AddDragComponent(int iX, int iY, bool bIsCreate)
    {
        // Any map type other than 1 places the building at once: it is positioned, marked on the
        // map and in the placement block, and given an FbDragBuild. Null is returned there. Only
        // type 1 gets a DragBuild, which receives this building and the cell.
        if (Client.GetUser().GetCurMapType() != 1 || Client.GetUser().GetCurMapType() == 3)
        {
            gameObject.transform.localPosition = GetPeakToCenter(iX, iY);
            SetBulidInMap(iX, iY);
            SetFlagInMapBlock(iX, iY);
            m_gBuild.AddComponent<FbDragBuild>();
            return null;
        }
        return m_gBuild.AddComponent<DragBuild>().Init(this, iX, iY, bIsCreate);        
    }

    public void PutDownThisPos(int iX, int iY, bool bIsMoveBack)
    {
        // Does nothing without a DragBuild. Clearing m_bIsCreate first means a later
        // SendCreateBuildMsg sends nothing and OnSelected starts to respond; walls then redraw for
        // the new cell.
        if (m_pDragBuild != null)
        {
            m_bIsCreate = false;
            m_pDragBuild.PutDownThisPos(iX, iY, bIsMoveBack);
            ChangeAndNoticeWall();
        }
    }

    public void CheckHideBuild()
    {
        var iType = Client.GetUser().GetCurMapType();
        if (iType == 2 || iType == 3)
        {
            // A Hidden value of 1 hides the visuals only on map types 2 and 3; on other maps the
            // building stays visible.
            if (m_iHidden == 1)
            {
                m_gBuild.SetActive(false);
                m_gAnimation.SetActive(false);
                m_gGrass.SetActive(false);
                if (m_gShadow != null)
                {
                    m_gShadow.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// 初始化建筑数据显示
    /// </summary>
    /// <param name="i64DefId"></param>
    public virtual void InitShow(long i64DefId)
    {
        // When the def id has no row, this returns before loading any texture and keeps the
        // default footprint.
        m_pXmlNode = m_pXml.Get(i64DefId);
        if (m_pXmlNode == null)
        {
            return;
        }
        m_iLandLength = m_pXmlNode.GetInt("Length");
        m_iRealLength = m_pXmlNode.GetInt("BuildingW");
        m_iHidden = m_pXmlNode.GetInt("Hidden");
        m_iBuildNameId = m_pXmlNode.GetInt("BuildID");
        // GetBuildPath reads m_pXmlNode, so it must come after the row is stored above.
        m_sResourcePath = GetBuildPath(i64DefId);

        string sAniPath = m_pXmlNode.GetString("ExportNameBuildAnim");
        // Both null and an empty string mean the building has no animation.
        if (sAniPath != null && sAniPath != string.Empty)
        {
            m_sAnimationPath = Client.GetBuildModelPath() + sAniPath;
            m_iAniCount = m_pXmlNode.GetInt("AnimationFrames");
            // Only multi-frame animations get a BuildAnimation. Frames load as the path plus 1..n,
            // so path P with 3 frames loads P1, P2 and P3. A count of 1 is handled by
            // InitBuildModel instead.
            if (m_iAniCount > 1)
            {
                Texture[] pTexture = new Texture[m_iAniCount];
                for (int i = 0; i < m_iAniCount; ++i)
                {
                    string sTemp = m_sAnimationPath + (i + 1);
                    Texture pT = (Texture)Resources.Load(sTemp);
                    pTexture[i] = pT;
                }
                m_gAnimation.SetActive(true);
                SetAniPlay(m_gAnimation, pTexture, m_iAniCount);
            }
        }

        // CheckHideBuild runs last because the animation child may have just been set active
        // above.
        InitBuildModel();
        CheckHideBuild();
    }
    //重新加载
    public void ReInitShow()
    {
        // Only type 3 storages reload, because their texture depends on the fill level
        // GetResStoreCapacity reads at load time.
        if (Client.GetBuildType(GetBuildDefId(), true) == 3)
        {
            InitShow(GetBuildDefId());
        }
    }

    /// <summary>
    /// 得到制定id的名称
    /// </summary>
    /// <param name="i64DefId"></param>
    /// <returns></returns>
    public string GetBuildPath(long i64DefId)
    {
        // The base name always comes from m_pXmlNode; i64DefId is used only to choose the suffix.
        if (m_pXmlNode == null)
        {
            return null;
        }
        // Model path M and SWF value S give MS. A type 10 wall then adds a direction such as 02,
        // and a type 3 storage adds a level from 1 to 3.
        string sPath = Client.GetBuildModelPath() + m_pXmlNode.GetString("SWF");

        //城墙根据当前资源来实时加载模型
        if (Client.GetBuildType(i64DefId, true) == 10)
        {
            sPath = sPath + GetWallDirect();
        }

        if (Client.GetBuildType(i64DefId, true) == 3)
        {
            sPath = sPath + GetResStoreCapacity();
        }

        return sPath;
    }

    /// <summary>
    /// 得到当前装潢那个的方向
    /// </summary>
    public string GetWallDirect()
    {
        // Checks two neighbour cells in the BuildWall table. A wall at (x, y-1) alone gives
        // RIGHTUP, a wall at (x+1, y) alone gives LEFTUP, both give LEFTRIGHT, and neither gives
        // NORMAL. Example: at (5,5) with walls at (5,4) and (6,5), the result is 04.
        string sWallDirect = BuildWall.WallDirect.NORMAL;
        var bSetHalf = false;

        // 左边有建筑物
        BaseBuild pSetBuild = GetBuildWall().GetWallByUntilPos(m_pCurPos.x, m_pCurPos.y - 1);

        if (pSetBuild != null)
        {
            sWallDirect = BuildWall.WallDirect.RIGHTUP; bSetHalf = true;
        }

        pSetBuild = GetBuildWall().GetWallByUntilPos(m_pCurPos.x + 1, m_pCurPos.y);

        if (pSetBuild != null)
        {
            if (bSetHalf)
            {
                sWallDirect = BuildWall.WallDirect.LEFTRIGHT; bSetHalf = false;
            }
            else
            {
                sWallDirect = BuildWall.WallDirect.LEFTUP; bSetHalf = true;
            }
        }
        return sWallDirect;
    }

    public void ChangeAndNoticeWall()
    {
        // Non-walls skip this. A wall reloads its own texture and then asks the neighbours that
        // read its cell to reload theirs.
        if (Client.GetBuildType(GetBuildDefId(), true) == 10)
        {
            ChangWallModel();
            NoticeOtherWall(m_pCurPos.x, m_pCurPos.y);
        }
    }

    public void SetGrassActive(bool bActive)
    {
        m_gGrass.SetActive(bActive);
    }

    public void ChangWallModel()
    {
        m_sResourcePath = GetBuildPath(GetBuildDefId());
        InitBuildModel();
    }

    /// <summary>
    /// 通知
    /// </summary>
    public void NoticeOtherWall(int iX, int iY)
    {
        if (Client.GetBuildType(GetBuildDefId(), true) != 10)
        {
            return;
        }

        //通知左边的
        BaseBuild pBuildLeft = GetBuildWall().GetWallByUntilPos(iX, iY + 1);
        // These are the cells whose GetWallDirect looks at (iX, iY): a wall at (iX, iY+1) checks
        // its (x, y-1), and a wall at (iX-1, iY) checks its (x+1, y). Their ChangWallModel only
        // redraws them and notifies no one further, so the update stops after one step.
        BaseBuild pBuildTop = GetBuildWall().GetWallByUntilPos(iX - 1, iY);
        if (pBuildLeft != null)
        {
            pBuildLeft.ChangWallModel();
        }

        if (pBuildTop != null)
        {
            pBuildTop.ChangWallModel();
        }
    }

    /// <summary>
    /// 得到当前资源仓库的容量
    /// </summary>
    /// <returns></returns>
    public string GetResStoreCapacity()
    {
        // Outside map type 1 the fill level is not read and level 1 is used.
        var pType = Client.GetUser().GetCurMapType();
        if (pType != 1)
        {
            return StoragePath.LEVEL1;            
        }

        User.UserResInBuild pUserResInBuild = null;
        // BuildID 3 and 5 query resource kinds 1 and 2 for this building id; any other BuildID
        // yields level 1.
        var iBuildId = m_pXmlNode.GetInt("BuildID");
        if (iBuildId == 3)
        {
            pUserResInBuild = Client.GetUser().GetUserResInBuild(1, GetBuildId());
        }
		else if (iBuildId == 5)
        {
            pUserResInBuild = Client.GetUser().GetUserResInBuild(2, GetBuildId());
        }

        if (pUserResInBuild == null)
        {
            return StoragePath.LEVEL1;
        }

        // Float division gives the fill percentage: 45 of 100 gives level 3, 35 gives level 2 and
        // 20 gives level 1. A zero maximum gives infinity, which is level 3, or NaN when nothing
        // is stored; NaN fails both tests and yields level 1.
        float fTemp = (float)pUserResInBuild.m_iCurResCount / pUserResInBuild.m_iMaxResCount;
        fTemp *= 100;

        if (fTemp >= 40)
        {
            return StoragePath.LEVEL3;
        }
        else if (fTemp >= 30)
        {
            return StoragePath.LEVEL2;
        }

        return StoragePath.LEVEL1;
    }

    /// <summary>
    /// 初始化建筑模型显示
    /// </summary>
    public void InitBuildModel()
    {
        // The grass base covers the footprint at 64 units per cell, so a Length of 3 gives 192 by
        // 192.
        m_gGrassSprite.dimensions = new Vector2(m_iLandLength * 64, m_iLandLength * 64);
        Texture pT = (Texture)Resources.Load(m_sResourcePath);
        m_gBuild.renderer.material.mainTexture = pT;

        // 没有有效路径，则隐藏动画资源
        if (m_sAnimationPath == null)
        {
            m_gAnimation.SetActive(false);
        }
        else if (m_iAniCount == 1) // 单图自动的播放动作
        {
            // A one-frame animation is a still texture loaded as the path plus 1; multi-frame
            // animations are driven by BuildAnimation from InitShow.
            Texture pT2 = (Texture)Resources.Load(m_sAnimationPath + "1");
            m_gAnimation.renderer.material.mainTexture = pT2;
        }
    }

    /// <summary>
    /// 根据当前的Iso高度，得到逻辑图高
    /// </summary>
    /// <param name="fHeight"></param>
    /// <returns></returns>
    public float GetOffsetHeight(float fHeight)
    {
        // sqrt(h*h*0.5) equals |h| divided by the square root of 2, so a height of 100 gives about
        // 70.7.
        return (float)Math.Sqrt(fHeight * fHeight * 0.5f);
    }

    public void CreateBuildBtnPrefab()
    {
        // The button is parented to the game root, not to this building, so destroying the
        // building does not remove it; OnDestroy does that explicitly.
        m_gCreateBuildBtn = Client.LoadPrefab(Client.GetGame().transform, Client.GetUIPath() + "CreateBuild_Btn",
            gameObject.transform.position,
            Client.GetGame().transform.rotation);

        m_pCBBtnScript = m_gCreateBuildBtn.GetComponent<CreateBuildBtn>();
        m_pCBBtnScript.SetPos(gameObject.transform.position);
        m_pCBBtnScript.Init(gameObject);
    }

    public void SendMoveMsg(int iX, int iY)
    {
        GetBuildMgr().SendMoveBuildMsg(GetBuildId(), iX, iY);
    }

    public void SendCreateBuildMsg()
    {
        // Sends only for a new building that has a DragBuild whose cell is not flagged unusable.
        // The cell comes from DragBuild, not from m_pCurPos.
        if (m_pDragBuild != null && m_pDragBuild.GetMapUnEable() == false && m_bIsCreate)
        {
            var i64BuildDefId = GetBuildMgr().GetBuildData().GetDefID(m_i64BuildDefId);
            UntilInfo pInfo = m_pDragBuild.GetInfo();
            GetBuildMgr().SendCreateBuildMsg(gameObject, i64BuildDefId, pInfo.x, pInfo.y);
            PlayAudioEffect(AudioType.PUTDOWN);
        }
    }

    /// <summary>
    /// 当前收获资源
    /// </summary>
    public void SendGainResource()
    {
        GetBuildMgr().BuildGains(GetBuildId());
    }

    /// <summary>
    /// 收获资源成功
    /// </summary>
    /// <param name="iResNum"></param>
    public void GainRessourceAck(int iResNum)
    {
        if (m_gParticleSym != null)
        {
            m_gParticleSym.particleSystem.Play();
        }

        // Hides the can-gain marker now that the resource was collected.
        OnCanGain(false, 0);

        // 显示资源文字
        GameObject pGo = Client.LoadPrefab(m_pBuildTopInfo.gameObject.transform, Client.GetResourceGainTextPath(), new Vector3(0, 0, 0),
                            m_pBuildTopInfo.gameObject.transform.rotation);
        // The text is parented under the BuildTopInfo child and reset to its origin, so this path
        // needs that child to exist.
        pGo.transform.localPosition = new Vector3(0, 0, 0);
        pGo.GetComponent<ResourceGainText>().Init(iResNum);
    }

    public void OnSelected()
    {
        // Ignored while the building is still being placed. Otherwise everything is deselected
        // before this id is selected, so only one building stays selected.
        if (!m_bIsCreate)
        {
            GetBuildMgr().AllUnSelect();
            GetBuildMgr().OnSelectBuild(GetBuildId());
        }
    }

    public void OnUnSelect()
    {
        GetBuildMgr().SetAllFunBtnHide();
    }

    public void SetBulidInMap(int iX, int iY)
    {
        // Registers walls in the BuildWall table (other types are ignored there) before marking
        // the cells.
        if (GetBuildWall() != null)
        {
            GetBuildWall().OnBuildSetMapFlag(this, iX, iY);
        }

        // Type 11 passes -1 and type 10 passes 2 as the last argument; other types use the
        // overload without it.
        if (Client.GetBuildType(GetBuildDefId(), true) == 11)
        {
            GetMapMgr().SetBulidInMap(iX, iY, GetLandLength(), GetRealLength(), -1);
        }
        else if (Client.GetBuildType(GetBuildDefId(), true) == 10)
        {
            GetMapMgr().SetBulidInMap(iX, iY, GetLandLength(), GetRealLength(), 2);
        }
        else
        {
            GetMapMgr().SetBulidInMap(iX, iY, GetLandLength(), GetRealLength());
        }
    }

    public void ClearBulidInMap(int iX, int iY)
    {
        // Removes the wall entry first; unlike SetBulidInMap, clearing takes no type-specific
        // value.
        if (GetBuildWall() != null)
        {
            GetBuildWall().OnBuildClearMapFlag(this, iX, iY);
        }

        GetMapMgr().ClearBulidInMap(iX, iY, GetLandLength(), GetRealLength());
        
    }

    /// <summary>
    /// 设置建筑物所在区域是否能被放置
    /// </summary>
    /// <param name="iX"></param>
    /// <param name="iY"></param>
    public void SetFlagInMapBlock(int iX, int iY)
    {
        // Type 11 never sets placement flags, and nothing happens when Awake found no
        // MapEnableShow.
        if (Client.GetBuildType(GetBuildDefId(), true) != 11 && m_pMapEnableShow != null)
        {
            m_pMapEnableShow.SetFlagInMapBlock(iX, iY, GetLandLength());
        }
    }

    public void ClearFlagInMapBlock(int iX, int iY)
    {
        if (Client.GetBuildType(GetBuildDefId(), true) != 11 && m_pMapEnableShow != null)
        {
            m_pMapEnableShow.ClearFlagInMapBlock(iX, iY, GetLandLength());
        }
    }

    public Vector3 GetPeakToCenter(int x, int y)
    {
        // Uses the table footprint, so the result is only right after InitShow has run.
        return GetMapMgr().GetPeakToCenter(x, y, GetLandLength());
    }

    public void OnMapEnable(bool bMapUnEnable)
    {
        if (m_pCBBtnScript != null)
        {
            // The flag is inverted: an unusable map turns the button state off.
            if (bMapUnEnable)
            {
                m_pCBBtnScript.SetState(false);
            }
            else
            {
                m_pCBBtnScript.SetState(true);
            }
        }
    }

    public void PlayAudioEffect(string sType)
    {
        if (m_pXmlNode == null)
        {
            return;
        }

        // sType is a column name; a missing row or a sound id of 0 or less plays nothing.
        int iBack = m_pXmlNode.GetInt(sType);
        if (iBack <= 0)
        {
            return;
        }

        Client.PlayMusic(iBack);

    }

    public void OnCanGain(bool bCanGain, int iGainNum)
    {
        // Both stay 0 for BuildIDs other than 2 and 4, so the DragBuild is not updated for those
        // buildings.
        int iMax = 0;
        int iCur = 0;

        //银币
        if (m_iBuildNameId == 2)
        {
            iMax = GetBuildMgr().GetBuildData().GetBulidMoneyMax();
            iCur = Client.GetMoney();
        }

		//翠玉
        if (m_iBuildNameId == 4)
        {
            iMax = GetBuildMgr().GetBuildData().GetBulidJadeMax();
            iCur = Client.GetCoin();
        }
        
        // Once the amount held reaches the cap (for example 1000 of 1000), the DragBuild keeps its
        // previous gain state; the top info below is updated regardless.
        if (iCur < iMax)
        {
            m_pDragBuild.SetCanGain(bCanGain);
        }

        if (m_pBuildTopInfo != null)
        {
            m_pBuildTopInfo.OnCanGain(bCanGain);
        }
    }

    public void OnFullOrWait(bool bIsFull)
    {
        if (m_pBuildTopInfo != null)
        {
            m_pBuildTopInfo.OnFullOrWait(bIsFull);
        }
    }
    
}
