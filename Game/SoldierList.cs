/*
 * Drives one soldier entry in a training or upgrade list. SetSoldierType must be called before
 * SetSoldierData, because bType decides which guide step is attached, which cost columns are read
 * from CHARACTERSR, and whether a press later queues soldiers through SoldierManager or opens the
 * SoldierInfoOfBulid panel. SetBulidId supplies the building whose queue and space IsCanBuild
 * checks before anything is queued.
 */
using System.Text;
using System.Collections.Generic;

using UnityEngine;

public class SoldierList : MonoBehaviour
{
    public UILabel mCost;
    public UILabel mLv;
    public UISprite mCostIcon;
    public GameObject mIcon;

    private UnityXml mSoldierDB;

    int iBulidId;
    long I64DefId;

    /// <summary>
    /// This is the count handed to CreatSoldier: a press sets it to 1, and guide steps 20 and 35
    /// override it to 15 once.
    /// </summary>
    int iEndNum;
    int iSoldierNum;

    /// <summary>
    /// True for the training list and false for the upgrade list.
    /// </summary>
    bool bType;

    int iPopulation;

    /// <summary>
    /// Set when this entry carries a guide step and cleared the first time that step is acted on,
    /// so each guide branch runs only once.
    /// </summary>
    bool bIsFirst;

    void Start()
    {
        this.GetComponent<UIImageButton>().useLongPress = true;
    }

    void Update()
    {
        //根据引导来隐藏选项小图标
        SetGuideHide();
    }

    //获得login管理
    UserData GetUserData()
    {
        return Client.GetUser().GetUserData();
    }

    UnityXmlNote GetSoldierInDB(long defId)
    {
        UnityXmlNote note = mSoldierDB.Get(defId);
        if (note == null)
            return null;
        return note;
    }

    //链接xml
    public void SetSoldierData(long defId)
    {
        // The guide setup runs before the data load. 10101 also passes the 101xx test below, so it
        // gets guide 20 when bType is true or guide 80 when false, never both.
        if (defId == 10101)
        {
            bIsFirst = true;
            
            //并指定引导ID
            if (bType)
            {
                gameObject.AddComponent<GuideObject>().SetMyGuideId(20);
            }

            gameObject.tag = "guide";
        }

        if (defId == 10201)
        {
            bIsFirst = true;

            //引导步骤添加
            gameObject.AddComponent<GuideObject>().SetMyGuideId(35);

            gameObject.tag = "guide";
        }

        //战斗兵引导
        if (defId / 100 == 101)
        {
            bIsFirst = true;

            if (!bType)
            {
                gameObject.AddComponent<GuideObject>().SetMyGuideId(80);
            }
            gameObject.tag = "guide";
        }

        I64DefId = defId;
        mSoldierDB = Client.GetDB().CHARACTERSR;
        UnityXmlNote note = GetSoldierInDB(defId);

        int iNum = 0;
        int iPay = 0;

        //根据当前使用状态，决定表格读取什么数据
        if (bType)
        {
            iNum = note.GetInt("TrainingResource");
            iPay = note.GetInt("TrainingCost");
        }
        else
        {
            iNum = note.GetInt("UpgradeResource");
            iPay = note.GetInt("UpgradeCost");
        }

        iPopulation = note.GetInt("Population");
        string strSWFName = note.GetString("SWF");
        // The last two digits are the level, e.g. 10103 gives level 3, and 10103 / 100 gives 101,
        // the value used by the guide test and the queue keys.
        int iSoldierLv = (int)(defId % 100);//兵的等级
        SetLvShow(iSoldierLv);
        string name = Client.GetMoneyIcon(iNum);
        mCostIcon.spriteName = name;
        mCost.text = iPay.ToString();

        ////创建对应patch的士兵名
        if (strSWFName != string.Empty && strSWFName != null)
        {
            string strFramePath = Client.GetSoldierIcon() + strSWFName + "_xiao";
            
            Texture texture = (Texture)Resources.Load(strFramePath);
            mIcon.renderer.material.mainTexture = texture;

        }
    }

    /// <summary>
    /// Update calls this every frame, so for any defId outside 101xx the info button child is
    /// looked up and its guide hidden again on each frame.
    /// </summary>
    public void SetGuideHide()
    {
        //选中系统兵
        if (I64DefId / 100 != 101)
        {
            transform.FindChild("SoldierList_InfoBtn").GetComponent<GuideObject>().HideGuide();
        }
    }

    //由之前传入的值 判断是加工作台 还是兵营
    public void SetSoldierType(bool type)
    {
        bType = type;
    }

    //获得建筑物id
    public void SetBulidId(int id)
    {
        iBulidId = id;
    }

    //设置显示等级
    public void SetLvShow(int lv)
    {
        mLv.text = lv.ToString();
    }

    //获得对应建筑物的空间
    public int GetBulidSpace(int _bulidId)
    {
        int iBulidSpace = 0;

        //获得基础建筑数据
        BuildData.BuildBaseData buildBaseData = GetUserData().GetBulidData().GetBuildData(_bulidId);
        long iDefId = buildBaseData.i64DefID;
        int iBulidLv = buildBaseData.iLv;

        // Building rows are keyed by defId followed by two level digits, e.g. defId 1002 at level
        // 3 looks up row 100203.
        long iBulidId = iDefId * 100 + iBulidLv; //传入的是defid 和 等级

        UnityXmlNote note = Client.GetDB().BUILDDATADB.Get(iBulidId);

        iBulidSpace = note.GetInt("NumberBuildingunits");

        return iBulidSpace;
    }

    //点击士兵的时候加入新的士兵升级
    void MyOnMouseUp()
    {        
        // In training mode soldiers are queued only after IsCanBuild passes. In upgrade mode the
        // SoldierLevelUp panel is cleared and swapped for the info panel in mode 2.
        if (bType)
        {
            if (!IsCanBuild(I64DefId)) return;

            if (Client.GetUser().g_iGuideId == 20 && bIsFirst)
            {
                iEndNum = 15;
                bIsFirst = false;
            }

            if (Client.GetUser().g_iGuideId == 35 && bIsFirst)
            {
                iEndNum = 15;
                bIsFirst = false;
            }

            Client.GetOpMap().GetComponent<SoldierManager>().CreatSoldier(iBulidId, I64DefId, iEndNum);
        }
        else
        {
            Client.Find("SoldierLevelUp").GetComponent<SoldierLevelUp>().DelAllSoldierList();
            Client.HidePanel("SoldierLevelUp");

            Client.ShowPanel("SoldierInfoOfBulid");
            Client.Find("SoldierInfoOfBulid").GetComponent<SoldierInfoOfBulid>().Init(iBulidId, I64DefId, 2);

            if (bIsFirst && Client.GetUser().g_iGuideId == 80)
            {
                bIsFirst = false;
                //此步引导需要点击后才能进行下一部，所以发消息来设置引导
                Client.GetOpMap().GetComponent<Guide_UI>().SetGuideShow(81);
            }

        }
    }

    private void OnPress(bool pressed)
    {
        // Only press-down acts, queuing once with a count of 1 through OnLongPress; release does
        // nothing here.
        if (pressed == true)
        {
            OnLongPress();
        }
    }

    //长按事件
    void OnLongPress()
    {
        iEndNum = 1;
        MyOnMouseUp();
    }

    void OnUnLongPress()
    {
        iEndNum = 0;
    }

    //判断该兵是否能被生成
    public bool IsCanBuild(long I64DbId)
    {
        bool bIsCan = true;

        //获得当前的兵种
        Dictionary<long, SoldierData.CreatSoldierData> dicSoldierList = null;
        Dictionary<int, Dictionary<long, SoldierData.CreatSoldierData>> dicAllCreatSoldierList = GetUserData().GetSoldierData().AllCreatSoldierList;

        //如果该建筑物没有队列，则绝对生成
        if (!dicAllCreatSoldierList.ContainsKey(iBulidId))
        {
            // A building with no queue yet returns early, so neither the kind limit nor the space
            // check applies.
            return bIsCan;
        }

        //获得对应建筑ID的兵种列表
        dicSoldierList = dicAllCreatSoldierList[iBulidId];

        //获得该兵的defid
        long iSoldierDefId = I64DbId / 100;
        //队列中兵的列数
        int iDicSoldierCount = dicSoldierList.Count;
        //已经建造了的兵种列表有无重复
        bool bIsExist = dicSoldierList.ContainsKey(iSoldierDefId);
        //如果当前兵种列表大于5
        if (iDicSoldierCount >= 5 && !bIsExist)
        {
            bIsCan = false;
            Client.ShowMsgTip(10025);
            return bIsCan;
        }

        //根据队列得到的空间和建筑本身提供的实际空间计算是否不能建造
        //获得队列中已经生产的兵力所占的空间
        int iSpace = GetUserData().GetSoldierData().GetNeedHomeSpace(iBulidId);
        //获得对应建筑物本身提供的实际空间
        int iRealSpace = GetBulidSpace(iBulidId);
        // Free space is the building's capacity minus what its queue already needs. For example,
        // with capacity 20 and 15 queued, a soldier of population 6 exceeds the free 5 and is
        // refused with tip 90001004.
        int iCurBulidSpace = iRealSpace - iSpace;
        if (iPopulation > iCurBulidSpace)//超过人口数
        {
            bIsCan = false;
            Client.ShowMsgTip(90001004);
            return bIsCan;
        }

        return bIsCan;
    }

    void MyOnMouseDown()
    {
        iEndNum = 0;
        // After the reset the count is always 1.
        iEndNum += 1;
        Client.print(iEndNum);
    }
    public int GetMaxPeole()
    {
        return 0;
    }

    //显示详细人物信息
    public void ClickShowInfo()
    {
        Client.Find("BulidSoldier").GetComponent<BulidSoldier>().DelAllSoldierList();
        Client.Find("BulidSoldier").GetComponent<BulidSoldier>().DelAllBulidList();
        Client.HidePanel("BulidSoldier");

        Client.ShowPanel("SoldierInfoOfBulid");

        // The info panel opens in mode 1, where MyOnMouseUp uses mode 2, and only after
        // BulidSoldier's lists are cleared and its panel hidden.
        Client.Find("SoldierInfoOfBulid").GetComponent<SoldierInfoOfBulid>().Init(iBulidId, I64DefId, 1);
    }

}
