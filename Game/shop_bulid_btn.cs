/*
 * Build tile in the shop's building list. shop_item_parent loads the card and calls SetBulidData
 * with a building definition id. That call caches components and tables in Init, reads the
 * building's data row, and compares the player's count with the allowed maximum. It then fills in
 * the name, time, cost, icons and count. SetIsCanBuy records whether buying is allowed and
 * restyles the card. OnClick calls BulidManager.CreateBuild, clears the item list and returns to
 * mainUI.
 */
using System.Text;

public class shop_bulid_btn : UnityEngine.MonoBehaviour {

    public UnityEngine.GameObject m_icon;
    long m_bulideid;
    int m_type;
    UILabel m_name;
    UILabel m_time;
    UILabel m_cost;
    UILabel m_bulidnum;
    UISprite m_costicon;
    private BulidManager m_bdmg;
    UnityXml BuildDataXml;
    UnityXml BuildQuantity;
    UnityXmlNote m_UnityXmlNote;
    BuildData.BuildBaseData m_main_builid;

    bool bIsCanBuy;

    public UnityEngine.GameObject mCondition;
    public UnityEngine.GameObject mNumOver;

    /// <summary>
    /// Looks up child labels and a sprite by name, so the card prefab must contain them.
    /// BulidManager comes from the op map.
    /// </summary>
    void Init()
    {
        m_bdmg = Client.GetOpMap().GetComponent<BulidManager>();
        m_costicon = transform.Find("BUlid_cost_icon").GetComponent<UISprite>();
        m_name = transform.Find("Bulid_name").GetComponent<UILabel>();
        m_time = transform.Find("Bulid_time").GetComponent<UILabel>();
        m_cost = transform.Find("Bulid_cost_num").GetComponent<UILabel>();
        m_bulidnum = transform.Find("Bulid_bulid_num").GetComponent<UILabel>();
        BuildDataXml = Client.GetDB().BUILDDATADB;
        BuildQuantity = Client.GetDB().BUILDQUANTITY;
    }
    public void OnClick()
    {
        UnityEngine.MonoBehaviour.print(m_bulideid);
        // Cards at their limit, or below the main-building level requirement, ignore clicks.
        if (!bIsCanBuy)
        {
            return;
        }
        if (m_bdmg != null)
        {
            // m_bulideid / 100 drops the last two digits (2020201 gives 20202) before comparing
            // with the hero building id. Below player level 10, only a message tip is shown.
            if (m_bulideid / 100 == VarDef.DEFINE_HERO_BUILD_ID && Client.GetLevel() < 10)
            {
                Client.ShowMsgTip(90001132);
                return;
            }

            m_bdmg.CreateBuild(m_bulideid);
            
            // This also destroys the card that holds this script. Unity defers Destroy until after
            // the current frame's updates, so the remaining lines still run.
            Client.Find("Shop_Item_parent").GetComponent<shop_item_parent>().DeleteAllItem();
            Client.Find("Shop_ClassUI").GetComponent<shop_main>().SetShopState(0);
            Client.HidePanel("Shop_ClassUI");
            Client.ShowPanel("mainUI");
        }
    }
    BuildData GetBuildData()
    {
        return Client.GetUser().GetUserData().GetBulidData();
    }

    UnityXmlNote GetBulidDataInDB(long id)
    {
        UnityXmlNote node = BuildDataXml.Get(id);
        if (node == null)
        {
            return null;
        }
        return node;
    }

    int GetMaxNum(int lv)
    {
        int num = 0;
        UnityXmlNote node = BuildQuantity.Get(lv);
        if (node == null)
        {
            return 0;
        }
        num = node.GetValueByIndex(m_type);
        return num;
    }
    public void SetBulidData(long id)
    {
        // Four specific ids get a GuideObject with a guide step and the "guide" tag before
        // anything else runs.
        if (id == 2020201)
        {
            this.gameObject.AddComponent<GuideObject>().SetMyGuideId((int)Client.GUIDE_STATE.GUIDE_3);
            this.gameObject.tag = "guide";
        }
        if (id == 3020101)
        {
            this.gameObject.AddComponent<GuideObject>().SetMyGuideId((int)Client.GUIDE_STATE.GUIDE_9);
            this.gameObject.tag = "guide";
        }
        if (id == 6010101)
        {
            this.gameObject.AddComponent<GuideObject>().SetMyGuideId((int)Client.GUIDE_STATE.GUIDE_64);
            this.gameObject.tag = "guide";
        }
        if (id == 9010101)
        {
            this.gameObject.AddComponent<GuideObject>().SetMyGuideId((int)Client.GUIDE_STATE.GUIDE_510);
            this.gameObject.tag = "guide";
        }
        Init();
        m_bulideid = id;
        m_UnityXmlNote = GetBulidDataInDB(id);
        // The cast applies to id before the division, so 2020201 gives 202.
        m_type = (int)id / 10000;
        // With no data row, the card keeps its prefab texts and bIsCanBuy keeps its previous
        // value.
        if (m_UnityXmlNote == null)
        {
            return;
        }
        string icon = m_UnityXmlNote.GetString("Icon");
        int rec = m_UnityXmlNote.GetInt("BuildResource");
        string resIcon = Client.GetMoneyIcon(rec);
        int cost = m_UnityXmlNote.GetInt("BuildCost");
        int name = m_UnityXmlNote.GetInt("TID");
        int time = m_UnityXmlNote.GetInt("BuildTimeM");
        int nInfoId = m_UnityXmlNote.GetInt("InfoTID");
        int curbulidNum = 0;
        int maxNum = 0;
        m_main_builid = GetBuildData().GetMainBuildData();
        // Without main building data both counts stay 0, which SetIsCanBuy treats as the
        // main-building-level case.
        if (m_main_builid != null)
        {
            curbulidNum = GetBuildData().GetBuildNumByDefId(id, 0, true);

            maxNum = m_bdmg.GetCanBuildMaxNum(id);
        }
        SetIsCanBuy(curbulidNum, maxNum);
        
        // "0" means no icon. The quad is scaled to a fifth of the texture size with zero height,
        // so a 200x150 texture gives (40, 0, 30).
        if (icon != null && icon != "0")
        {
            string path = Client.GetBuildModelPath() + icon;
            UnityEngine.Texture mBackTxr = (UnityEngine.Texture)UnityEngine.Resources.Load(path);
            m_icon.transform.localScale =new UnityEngine.Vector3( mBackTxr.width * 0.2f, 0 , mBackTxr.height * 0.2f);
            m_icon.renderer.material.mainTexture = mBackTxr;
        }

        // The resource sprite is also skipped when the building icon is "0".
        if (m_costicon != null && icon !="0")
        {
            m_costicon.spriteName = resIcon;
        }
        m_name.text = Client.GetLanguageById(name);
        // BuildTimeM is multiplied by 60 before formatting. An empty result is shown as "null".
        string sTime = Client.GetTimeShowType(time * 60, false);
        if (sTime == string.Empty) { sTime = "null"; }
        m_time.text = sTime;
        m_cost.text = cost.ToString();
        m_bulidnum.text = curbulidNum.ToString() + "/" + maxNum.ToString();
        SetBuildTipInfo(nInfoId);
    }

    void SetIsCanBuy(int cur, int max)
    {
        // For example, 3 of 3 shows the limit-reached marker. 0 of 0 shows the condition label,
        // with the needed main building level from BulidManager inserted into the
        // SHOP_MAINBUILD_ENOUGHLV text.
        if (cur >= max)
        {
            SetIsCanBuyState(false);
            if (max == 0)
            {
                mCondition.SetActive(true);
                mNumOver.SetActive(false);
                
                int mainLv = m_bdmg.GetCanBuildMainBuildLv(m_bulideid);
                string str = Client.GetLanguageById(VarDef.SHOP_MAINBUILD_ENOUGHLV);
                str = Client.GetReplaceString(str, mainLv.ToString());
                mCondition.GetComponent<UILabel>().text = str;
            
            }
            else
            {
                mNumOver.SetActive(true);
                mCondition.SetActive(false);
            }
        }
        else
        {
            SetIsCanBuyState(true);
            mCondition.SetActive(false);
            mNumOver.SetActive(false);
        }
    }

    void SetBuildTipInfo(int tipId)
    {
        // Writes to the sibling Shop_Bulid_info_btn. Its label keeps the prefab text when the
        // language lookup is empty or null.
        UILabel label = transform.parent.FindChild("Shop_Bulid_info_btn").gameObject.GetComponentInChildren<UILabel>();
        string str = Client.GetLanguageById(tipId);
        if (str != string.Empty && str != null)
        {
            label.text = str;
        }
        // The sibling is hidden after being filled, so a new card opens with it out of view.
        transform.parent.FindChild("Shop_Bulid_info_btn").gameObject.SetActive(false);
        
    }

    /// <summary>
    /// Besides storing the flag, this shows either the can-buy or the cannot-buy sibling marker. It
    /// also sets the sprites of this button, the info button and the info button's sprite. When
    /// buying is off, every button state uses the same sprite.
    /// </summary>
    void SetIsCanBuyState(bool type)
    {
        bIsCanBuy = type;
        UIImageButton img1 = gameObject.GetComponent<UIImageButton>();
        UIImageButton img2 = transform.parent.FindChild("Shop_Bulid_info_btn").gameObject.GetComponent<UIImageButton>();
        UISprite img3 = transform.parent.FindChild("Shop_Bulid_info_btn").gameObject.GetComponentInChildren<UISprite>();
        if (type)
        {
            
            transform.parent.FindChild("Bulid_info_can_buy_btn").gameObject.SetActive(true);
            transform.parent.FindChild("Bulid_info_cannot_btn").gameObject.SetActive(false);
            img1.normalSprite = "xiaobeijing";
            img1.hoverSprite = "shangdianbeijing_1ed";
            img1.pressedSprite = "shangdianbeijing_1ed";
            img2.normalSprite = "xiaobeijing";
            img2.hoverSprite = "shangdianbeijing_1ed";
            img2.pressedSprite = "shangdianbeijing_1ed";
            img3.spriteName = "xiaobeijing";
        }
        else
        {
            
            transform.parent.FindChild("Bulid_info_can_buy_btn").gameObject.SetActive(false);
            transform.parent.FindChild("Bulid_info_cannot_btn").gameObject.SetActive(true);
            img1.normalSprite = "shangdianbeijing_1ed";
            img1.hoverSprite = "shangdianbeijing_1ed";
            img1.pressedSprite = "shangdianbeijing_1ed";
            img2.normalSprite = "shangdianbeijing_1ed";
            img2.hoverSprite = "shangdianbeijing_1ed";
            img2.pressedSprite = "shangdianbeijing_1ed";
            img3.spriteName = "shangdianbeijing_1ed";
        }
    }
}
