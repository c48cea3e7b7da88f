/*
 * Holds the guide arrow and the guide logic of each guided object. A GuideObject tags itself guide
 * in Start so Guide_UI can reach it. ShowGuide checks whether the current guide id is its own or
 * is in m_GuideIdArray, reads that step from the GUIDE table, creates an arrow prefab at a
 * position taken from its collider or area sprite, and may lock four cameras onto itself. A click,
 * a mouse press for some ids, or a 15 second timeout hides the arrow and clears the camera lock;
 * OnClick and id 516 also ask Guide_UI for the NextId step.
 */
using UnityEngine;
using System;

//箭头控制
public class GuideArrow : MonoBehaviour
{
    public tk2dSprite mArrow;  //箭头
    public tk2dSprite mRoleIcon; //殿下头像
    public tk2dSlicedSprite mbk; //黑边框
    public UILabel mWord;             //提示词语
    public int iArrowType = 0;

    /// <summary>
    /// Set by SetWord from the GuideObject's m_bGameGuide flag.
    /// </summary>
    public bool bIsBulid=false;
    public int iArrowX = 75;
    public int iArrowy = 123;
    public void SetWord(int id, bool isBulid)
    {
        bIsBulid = isBulid;
        // The text id comes from the step's Tid column.
        mWord.text = Client.GetLanguageById(id);
    }
}

public class GuideObject : MonoBehaviour
{
    /// <summary>
    /// Direction codes for the Type column of the GUIDE table; GetPrefabName and GetArrowPos switch
    /// on them.
    /// </summary>
    public struct GuildeDirect
    {
        public const int NO = -1;
        public const int BOTTON = 1;
        public const int UP = 2;
        public const int RIGHT = 3;
        public const int LEFT = 4;
    };

    /// <summary>
    /// May be replaced by a matching entry of m_GuideIdArray in CheckGuideIdEqual.
    /// </summary>
    public int m_iMyGuideId = -1;
    public int[] m_GuideIdArray = null;
    public bool m_bGameGuide = false;
    public Transform m_gGameGuideParent = null;              //如果是游戏内部使用箭头。则需指定父节点。

    /// <summary>
    /// When set, its transform gives the arrow's target area instead of the BoxCollider.
    /// </summary>
    public UISprite m_pAreaSprite = null;
    private GameObject m_gGuideArrow = null;                 //箭头物体
    private UICamera m_UICamera = null;
    /// <summary>
    /// True while a step is shown, so OnClick moves on only once per show.
    /// </summary>
    private bool bIsShow = false;
    /// <summary>
    /// NextId of the shown step, passed to Guide_UI on click or for id 516.
    /// </summary>
    private int iNextGuide = -1;
    /// <summary>
    /// While true, Update runs the timeout and mouse checks; set by SetShowLastGuide and cleared
    /// whenever the arrow is hidden through them.
    /// </summary>
    private bool isCanDesTroy = false;
    /// <summary>
    /// Time.time at which the timeout started.
    /// </summary>
    private float iTime = 0;

    // Use this for initialization
    void Start()
    {
        // The tag lets Guide_UI find this object with FindGameObjectsWithTag.
        gameObject.tag = "guide";
        ShowGuide();
    }

    // Update is called once per frame
    void Update()
    {
        if (isCanDesTroy == true)
        {
            // After 15 seconds the arrow is hidden without moving on to the next step.
            if (Time.time - iTime > 15)
            {
                HideGuide();
                isCanDesTroy = false;
            }

            if (Input.GetMouseButtonDown(0))
            {
                MyOnMouseDown();
            }
            if (Input.GetMouseButtonDown(0))
            {
                MyOnMouseDown();
            }
        }
    }

    public void MyOnMouseDown()
    {
        // For 516 any mouse press hides the arrow and moves on to NextId; ids above 1000 only hide
        // it.
        if (m_iMyGuideId == 516)
        {
            HideGuide();
            isCanDesTroy = false;
            Client.GetOpMap().GetComponent<Guide_UI>().SetGuideShow(iNextGuide);
        }

        if (m_iMyGuideId > 1000)
        {
            HideGuide();
            isCanDesTroy = false;
        }
    }

    public void SetMyGuideId(int iId)
    {
        m_iMyGuideId = iId;
    }

    //外部接口，由Guide_UI统一调用
    public void ShowGuide()
    {
        isCanDesTroy = false;
        // Matches the current id directly or through m_GuideIdArray, which may overwrite
        // m_iMyGuideId.
        if (CheckGuideIdEqual(Guide_UI.m_iCurGuideId))
        {
            if (!Client.GetUser().CanGuide())
            {
                // When guiding is not allowed, the id is stored in the user flag and nothing is
                // shown.
                Client.GetUser().GetUserData().GetUserFlag().iGuide = Guide_UI.m_iCurGuideId;
                return;
            }
            // 获取引导单子 从db中
            UnityXmlNote _note = Client.GetDB().GUIDE.Get(m_iMyGuideId);
            if (_note == null)
                return;
            //单子显示
            bIsShow = true;

            // 是否需要强制点击建筑物，显示建筑物建造界面
            int iClickBulid = _note.GetInt("build");
            iNextGuide = _note.GetInt("NextId");

            //强制建造；，如果建造动作已执行结束，直接引导到下一步
            if (iClickBulid >0 && GetComponent<DragBuild>()!=null && GetComponent<DragBuild>().GetSelect())
            {
                Client.GetOpMap().GetComponent<Guide_UI>().SetGuideShow(iNextGuide);
                return;
            }

            //引导类型和东西
            int iType = _note.GetInt("Type");
            int iTid = _note.GetInt("Tid");

            // 查看是否需要引导。需要的话强制摄像机不允许点击其它地方所有点击事件锁定
            int iForce = _note.GetInt("Force");

            // Type -1 later selects AttowsNoAttows at a zero offset and starts the timeout.
            if (m_iMyGuideId == 29)//查看任务主线按钮指导
                iType = -1;

            //生成箭头引导物体
            if (m_gGuideArrow == null)
            {
                // An existing arrow is reused, so showing the step again only updates its text.
                m_gGuideArrow = LoadPrefab(iType);
            }

            //设置物体箭头提示
            m_gGuideArrow.GetComponent<GuideArrow>().SetWord(iTid, m_bGameGuide);

            // 除了宝箱引导和任务主线按钮引导其他都需要强制摄像机做限制
            if (Guide_UI.m_iCurGuideId != 63 && Guide_UI.m_iCurGuideId != 29 && iForce == 1)
            {
                SetCameraGuide(gameObject);

            }

            // Arrowless steps and ids 1010, 1001 and 516 get the 15 second timeout and mouse
            // handling in Update.
            if (iType < 0 || m_iMyGuideId == 1010 || m_iMyGuideId == 1001 || m_iMyGuideId == 516)
                SetShowLastGuide();

            Client.GetUser().g_iGuideId = m_iMyGuideId;

            if (m_iMyGuideId == 1001)
                Client.GetUser().g_iGuideQueue = 1;


            // The global current id is saved, not this object's id.
            Client.GetIO().SaveGuideToServer(Guide_UI.m_iCurGuideId);
        }
    }

    private bool CheckGuideIdEqual(int iId)
    {
        // The array is searched only when the own id differs; the first matching entry wins.
        if (m_iMyGuideId == iId)
            return true;

        if (m_GuideIdArray != null && m_GuideIdArray.Length > 0)
        {
            for (int i = 0, iLen = m_GuideIdArray.Length; i < iLen; ++i)
            {
                if (m_GuideIdArray[i] == iId)
                {
                    //交换ID.置换成功则执行
                    m_iMyGuideId = m_GuideIdArray[i];
                    return true;
                }
            }
        }

        return false;
    }

    //生成箭头引导物体
    public GameObject LoadPrefab(int iType)
    {
        GameObject _go = null;
        // In-game arrows with a positive type on map type 1 go to the origin of
        // m_gGameGuideParent; all others go under this object's parent at GetArrowPos.
        if (m_bGameGuide && iType > 0 && Client.GetUser().GetCurMapType() == 1) //对建筑物引导。并且处于本地图
        {
            _go = Client.LoadPrefab(m_gGameGuideParent
                                   , Client.GetUIPath() + "gameGuide"
                                   , Vector3.zero
                                   , m_gGameGuideParent.rotation);

            _go.name = "gameGuide" + m_iMyGuideId;
            _go.transform.localPosition = Vector3.zero;
            _go.transform.localScale = new Vector3(1, 1, 1);
        }
        else
        {
            //获取位置
            Vector3 vec3 = GetArrowPos(iType);
            Transform pTransform = transform.parent.transform;

            //根据位置生成箭头
            string _path = GetPrefabName(iType);

            _go = Client.LoadPrefab(pTransform
                                    , Client.GetUIPath() + _path
                                    , vec3
                                    , pTransform.rotation);
            _go.name = _path + "" + m_iMyGuideId;
            // The world position is zeroed first, then the local position sets the actual offset.
            _go.transform.position = Vector3.zero;
            _go.transform.localPosition = vec3;
            _go.transform.localScale = new Vector3(1, 1, 1);
        }

        return _go;
    }

    //获取相机
    public GameObject GetCamera()
    {
        return m_bGameGuide ? Client.GetMainCameraGo() : Client.GetUICameraGo();
    }

    //启动摄像机引导
    public void SetCameraGuide(GameObject go)
    {
        // All four cameras get the same guide object; ClearCameraGuide undoes each one in the same
        // order.
        UICamera _cameraGuid = GetUICamera(Client.GetMainCameraGo()); //获取物体相机扩展

        _cameraGuid.guideObject = go; //设置引导摄像机
        _cameraGuid.Guide = true;     //引导开关

        _cameraGuid = GetUICamera(Client.GetUICameraGo());
        _cameraGuid.guideObject = go;
        _cameraGuid.Guide = true;

        _cameraGuid = GetUICamera(Client.GetViewUICamera());
        _cameraGuid.guideObject = go;
        _cameraGuid.Guide = true;

        _cameraGuid = GetUICamera(Client.GetTopMeunCamera());
        _cameraGuid.guideObject = go;
        _cameraGuid.Guide = true;
    }

    //清理摄像机引导
    public void ClearCameraGuide()
    {
        UICamera _cameraGuid = GetUICamera(Client.GetMainCameraGo()); //获取物体相机扩展

        _cameraGuid.guideObject = null;
        _cameraGuid.Guide = false;

        _cameraGuid = GetUICamera(Client.GetUICameraGo());
        _cameraGuid.guideObject = null;
        _cameraGuid.Guide = false;

        _cameraGuid = GetUICamera(Client.GetViewUICamera());
        _cameraGuid.guideObject = null;
        _cameraGuid.Guide = false;

        _cameraGuid = GetUICamera(Client.GetTopMeunCamera());
        _cameraGuid.guideObject = null;
        _cameraGuid.Guide = false;
    }

    //获取扩展脚本
    public UICamera GetUICamera(GameObject go)
    {
        return go.GetComponent<UICamera>();
    }

    //获取预制物体
    public string GetPrefabName(int type)
    {
        // Any other type returns an empty string.
        string _str = string.Empty;
        switch (type)
        {
            case GuildeDirect.UP:
                _str = "Attowsup";
                break;
            case GuildeDirect.BOTTON:
                _str = "Attowsbottom";
                break;
            case GuildeDirect.LEFT:
                _str = "Attowsleft";
                break;
            case GuildeDirect.RIGHT:
                _str = "Attowsright";
                break;
            case GuildeDirect.NO:
                _str = "AttowsNoAttows";
                break;
        }
        return _str;
    }

    //最后一个显示停止触发器
    public void SetShowLastGuide()
    {
        isCanDesTroy = true;
        iTime = Time.time;
    }

    //获取箭头区域
    public Vector3 GetArrowPos(int type)
    {
        // Negative types sit at the local origin; type 0 passes this check, matches no case below
        // and lands at the object's own x and y.
        if (type < 0)
            return Vector3.zero;

        float _x;
        float _y;
        float _ssX;
        float _ssY;
        float _cx;
        float _cy;
        if (m_pAreaSprite == null)
        {
            BoxCollider _pCollier = gameObject.GetComponent<BoxCollider>();
            _x = transform.localPosition.x;
            _y = transform.localPosition.y;
            _ssX = _pCollier.size.x;
            _ssY = _pCollier.size.y;
            // If either collider side is exactly 1, both sizes come from the object's local scale.
            if (_ssX == 1 || _ssY == 1)
            {
                _ssX = transform.localScale.x;
                _ssY = transform.localScale.y;
            }
            _cx = _pCollier.center.x;
            _cy = _pCollier.center.y;
        }
        else
        {
            Transform _pTransform = m_pAreaSprite.transform;
            _x = transform.localPosition.x;
            _y = transform.localPosition.y;
            _ssX = _pTransform.localScale.x;
            _ssY = _pTransform.localScale.y;
            _cx = _pTransform.localPosition.x;
            _cy = _pTransform.localPosition.y;
        }

        // z stays -10; x and y become offsets added to the object's local position.
        Vector3 vec3 = new Vector3(0, 0, -10);

        switch (type)
        {
            // Example for BOTTON: height 100 and centre y 10 give y = 50 + 10 = 60 above the
            // object, while x is the mirrored centre -cx.
            case GuildeDirect.BOTTON:
                vec3.x = -_cx; //如果Sprite轴向上偏1，则箭头也一致
                vec3.y = _ssY / 2 + _cy;
                break;
            case GuildeDirect.UP:
                vec3.x = _cx;
                vec3.y = -_ssY / 2 - _cy;
                break;
            case GuildeDirect.LEFT:
                vec3.x = _ssX / 2 - _cx;
                vec3.y = _cy;
                break;
            case GuildeDirect.RIGHT:
                // LEFT and RIGHT sit half a width from the centre on opposite sides, with y
                // following the centre.
                vec3.x = -_ssX / 2 + _cx;
                vec3.y = _cy;
                break;
        }

        vec3.x += _x;
        vec3.y += _y;

        return vec3;
    }

    //引导内外触发判断
    public void HideGuideWithoutId(object _pack)
    {
        int iGuideId = (int)_pack;
        // The object whose id equals the argument keeps its arrow; all others hide theirs.
        if (m_iMyGuideId == iGuideId)
            return;
        HideGuide();
    }

    //隐藏单子引导
    public void HideGuide()
    {
        // With no arrow this returns early, which also skips clearing the camera lock.
        if (m_gGuideArrow == null)
            return;
        Destroy(m_gGuideArrow);
        ClearCameraGuide();

        m_gGuideArrow = null;
    }

    void OnClick()
    {
        // Only the first click after a show moves the guide on.
        if (bIsShow)
        {
            bIsShow = false;

            //删除物体
            HideGuide();

            Guide_UI pUI = Client.GetOpMap().GetComponent<Guide_UI>();
            pUI.SetGuideShow(iNextGuide);
        }
    }
}
