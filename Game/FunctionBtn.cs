/*
 * Drives one building-action button. SetType sets up the GuideObject for the action, clears and
 * refills the label, icon and optional cost, then moves the button into view. OnClick later runs
 * the stored action and calls SetAllFunBtnHide on FunctionBtnManager. The building id and action
 * type stored by SetType are the state the click path reads. Init must run before any cost lookup,
 * because it loads the building table that SetData reads and caches the BulidManager that the sell
 * action uses.
 */
using UnityEngine;
using static Protocol;
using static IODefine;



public class FunctionBtn:MonoBehaviour
{
    public UILabel mCostNum;
    public UILabel mFunName;
    public UISprite mCostIcon;
    public UISprite mIcon;
    /// <summary>
    /// Action type chosen by SetType; it is -1 after Clear, which matches no case in OnClickFun.
    /// </summary>
    int iType = -1;
    /// <summary>
    /// Building id the action applies to; it is 0 after Clear.
    /// </summary>
    int iID = 0;
    UnityXml BuildDBData;

    BulidManager mbdmgr;
    /// <summary>
    /// Set only by type 5: true when the building has a non-zero gains count. The click checks it
    /// before collecting.
    /// </summary>
    bool isCanGains = false;

    /// <summary>
    /// Mirrors SetShow and SetHide so other code can tell whether the button is in view.
    /// </summary>
    public bool bIsShow = false;

    private BuildData GetBuildData()
    {
        return Client.GetUser().GetUserData().GetBulidData();
    }

    /// <summary>
    /// Loads the building table and caches the BulidManager on the operation map. SetType calls it
    /// on every setup, before any table lookup.
    /// </summary>
    private void Init()
    {
        BuildDBData = Client.GetDB().BUILDDATADB;
        mbdmgr = Client.GetOpMap().GetComponent<BulidManager>();
    }

    /// <summary>
    /// Resets texts, sprites and the stored id and type, and hides the cost icon, so a reused
    /// button keeps nothing from its previous action. isCanGains is left as is; only type 5 sets it
    /// again.
    /// </summary>
    public void Clear()
    {
        mCostNum.text = string.Empty;
        mFunName.text = string.Empty;
        mIcon.spriteName = string.Empty;
        mCostIcon.spriteName = string.Empty;
        this.iType = -1;
        this.iID = 0;
        bIsShow = false;
        this.mCostIcon.gameObject.SetActive( false );
    }

    /// <summary>
    /// Looks up a building table row by its composite id; returns null when the row is absent.
    /// </summary>
    public UnityXmlNote GetBulidDataInDB(long bulidId)
    {
        UnityXmlNote _BulidDBNote = BuildDBData.Get(bulidId);
        if (_BulidDBNote == null)
        {
            return null;
        }
        return _BulidDBNote;
    }

    /// <summary>
    /// Shows the button by moving it to its parent's origin.
    /// </summary>
    public void SetShow()
    {       
        UnityEngine.Vector3 _pos = new UnityEngine.Vector3(0,0,0);
		this.transform.localPosition = _pos;
        bIsShow = true;
    }

    /// <summary>
    /// Hides the button by pushing it to z = -20000 instead of deactivating it, so its components
    /// stay live.
    /// </summary>
    public void SetHide()
    {
        UnityEngine.Vector3 _pos = new UnityEngine.Vector3(0, 0, -20000);
        this.transform.localPosition = _pos;
        bIsShow = false;
    }

    /// <summary>
    /// Adds a GuideObject and the "guide" tag on first use, then sets guide ids for types 1 to 4.
    /// Other types keep whatever the component already holds.
    /// </summary>
    public void SetType( int id,int type)
    {
        GuideObject _Gobj = this.GetComponent<GuideObject>();
        if (_Gobj == null)
        {
            _Gobj = this.gameObject.AddComponent<GuideObject>();
            this.gameObject.tag = "guide";
        }

        if (type == 2)
        {
            _Gobj.m_iMyGuideId = -1;
            _Gobj.m_GuideIdArray = new int[4];
            _Gobj.m_GuideIdArray[0] = 14;
            _Gobj.m_GuideIdArray[1] = 53;
            _Gobj.m_GuideIdArray[2] = 504;
            _Gobj.m_GuideIdArray[3] = 82;
        }

        if (type == 3)
        {
            _Gobj.m_iMyGuideId = -1;
            _Gobj.m_GuideIdArray = new int[2];
            _Gobj.m_GuideIdArray[0] = 19;
            _Gobj.m_GuideIdArray[1] = 34;
        }

        if (type == 1)
        {
            _Gobj.m_iMyGuideId = 515;
            _Gobj.m_GuideIdArray = null;
        }

        if (type == 4)
        {
            _Gobj.m_iMyGuideId = 79;
            _Gobj.m_GuideIdArray = null;
        }

        // Clear and then Init must come before the switch: Clear wipes the old action, and Init
        // loads the table that SetData reads in case 2.
        this.Clear();
        this.Init();
        this.iID = id;
        this.iType = type;

        string _name =string.Empty;
        string _icon = string.Empty;
        // Each case picks a sprite name and a localized label. Type 2 also fills the upgrade cost,
        // and type 5 fills the collectable count. Types 6 and 7 share one label id, as do 1 and
        // 10, and 11 and 12. Unknown types leave icon and label empty.
        switch (type)
        {
            case 1:
                _icon = "info";
                _name = Client.GetLanguageById(700);
                break;
            case 2:
                _icon = "levelup";
                _name = Client.GetLanguageById(701);
                this.SetData(id);
                break;
            case 3:
                _icon = "soldierProduce";
                _name = Client.GetLanguageById(703);
                break;
            case 4:
                _icon = "technology";
                _name = Client.GetLanguageById(702);
                break;
            case 5:
                // Example: a gains count of 12 shows "12" and enables collecting; a count of 0
                // blanks the text and disables collecting.
                this.mCostNum.gameObject.SetActive( true );
                _icon = "gains";
                _name = Client.GetLanguageById(705);
                int _num = Client.GetUser().GetUserData().GetBulidData().GetGainsNum(id);
                this.mCostNum.text = _num.ToString();
                isCanGains = true;
                if (_num == 0)
                {
                    isCanGains = false;
                    this.mCostNum.text = string.Empty;
                }
                break;
            case 6:
                _icon = "removeAt";
                _name = Client.GetLanguageById(727);
                break;
            case 7:
                _icon = "sell";
                _name = Client.GetLanguageById(727);
                break;
            case 8:
                _icon = "soldierCheckIn";
                _name = Client.GetLanguageById(729);
                break;
            case 9:
                _icon = "selectLine";
                _name = Client.GetLanguageById(728);
                break;
            case 10:
                _icon = "turnOff";
                _name = Client.GetLanguageById(700);
                break;
            case 11:
                _icon = "herofun";
                _name = Client.GetLanguageById(546);
                break;
            case 12:
                _icon = "herofun";
                _name = Client.GetLanguageById(876);
                break;
            default:
                break;
        }

        // The default case leaves _icon empty rather than null, so this branch still runs and
        // writes the empty values.
        if (_icon != null && _icon != "0")
        {
            this.mFunName.text = _name;
            this.mIcon.spriteName = _icon;
        }


        this.SetShow();
    }

    /// <summary>
    /// Shows the cost of raising the building one level. It reads the def id and level from the
    /// user's building data, builds the table id, and copies BuildCost plus the currency icon for
    /// BuildResource.
    /// </summary>
    private void SetData(int id)
    {
        this.mCostIcon.gameObject.SetActive( true );
       
        BuildData.BuildBaseData _BuildData = GetBuildData().GetBuildData(id);

        long _bulidDefId = _BuildData.i64DefID;
        int _level = _BuildData.iLv;
        // At or above the max level the lookup is pinned to level 59, so the row for level 60 is
        // read.
        if (_level >= VarDef.BUILD_MAX_LV)
        {
            _level = 59;
        }
        //升级消耗
        long _bulidDbId = _bulidDefId * 100 + _level + 1;

        UnityXmlNote _BulidDBNote = GetBulidDataInDB(_bulidDbId);
        int _cost = _BulidDBNote.GetInt("BuildCost");
        int _resource = _BulidDBNote.GetInt("BuildResource");

        string icon = Client.GetMoneyIcon(_resource);
        this.mCostNum.text = _cost.ToString();
        // The previous sprite stays when GetMoneyIcon returns null.
        if (icon != null)
        {
            this.mCostIcon.spriteName = icon;
        }
    }

    /// <summary>
    /// Runs the action for the stored type. It opens the matching panel and passes it the building
    /// id, collects gains, or sends a sell request; types 6, 8, 9 and 10 do nothing on click.
    /// </summary>
    private void OnClickFun(int type)
    {
        switch (type)
        {
            case 1:
                Client.ShowPanel("BulidInfoUI");
                Client.Find("BulidInfoUI").GetComponent<BulidInfoUI>().SetBulidInfoUIData(iID); //请求建筑信息
                break;
            case 2:
                Client.GetUIMgr().ShowPanel("LevelUpUI");
                Client.Find("LevelUpUI").GetComponent<LevelUpUI>().SetType(iID); //请求建筑升级信息
                break;
            case 3:
                Client.GetUIMgr().ShowPanel("BulidSoldier");
                Client.Find("BulidSoldier").GetComponent<BulidSoldier>().Init(iID);
                break;
            case 4:
                Client.ShowPanel("SoldierLevelUp");
                Client.Find("SoldierLevelUp").GetComponent<SoldierLevelUp>().Init(iID);
                break;
            case 5:
                // Collecting is skipped when SetType found nothing to gather.
                if (!isCanGains)
                {
                    return;
                }
                Client.GetOpMap().GetComponent<BulidManager>().BuildGains(iID);
                break;
            case 6:
                break;
            case 7:
                // Uses the BulidManager cached by Init.
                mbdmgr.SendSellBuildMsg(iID);
                break;
            case 8:
                break;
            case 9:
                break;
            case 10:
                break;
            // The hero actions hide mainUI before opening their own panel.
            case 11:
                Client.HidePanel("mainUI");
                Client.ShowPanel("HeroUI");
                Client.Find("HeroUI").GetComponent<HeroUI>().InitHeroUI();
                break;
            case 12:
                Client.HidePanel("mainUI");
                Client.ShowPanel("CallHeroUI");
                Client.Find("CallHeroUI").GetComponent<CallHeroUI>().SetCallHeroData();
                break;
            default:
                break;

        }
    }
    /// <summary>
    /// All buttons are hidden after the action, even when the action itself returns early.
    /// </summary>
    public void OnClick()
    {
        this.OnClickFun(iType);
        Client.GetOpMap().GetComponent<FunctionBtnManager>().SetAllFunBtnHide();
    }
}
