/*
 * Drives one hero card, used both in the recruitment slots and in the replacement list.
 * SetHeroData reads the hero row from the HERO table, fills icon, frame, name, job, attack and HP,
 * and through SetCallHeroCost stores a price read from the HERORANK table. SetHeroCallData adds
 * the slot index and the employed state, while SetHeroChangeData hides the employed marker. Clicks
 * go to HeroManager with the stored slot index or hero id.
 */
using UnityEngine;

public class CallHero_hero : MonoBehaviour
{
    public GameObject mIcon;
    public UILabel mName;
    public UILabel mJob;
    public UILabel mFight;
    public UILabel mHp;
    public UILabel mCost;
    public UIImageButton mCall;
    public UISprite mButtonBk;
    public UILabel mButtonText;
    public GameObject mButton;
    public GameObject mButtonEd;
    public UISprite mIconBk;
    private HeroManager mHeroManager;

    /// <summary>
    /// Slot index that ClickCall sends to EmployHero; stays 0 for cards set only through
    /// SetHeroChangeData.
    /// </summary>
    public int iHeroIndex = 0;
    /// <summary>
    /// Set by SetHeroIsCalled; while true ClickCall does nothing.
    /// </summary>
    private bool bIsCalled = false;
    /// <summary>
    /// Price chosen by SetCallHeroCost; it is 0 until a hero is set and is checked against
    /// resources in ClickCall.
    /// </summary>
    private int iCost = 0;
    private int iHeroId = 0;

    void Start()
    {
        mHeroManager = Client.GetOpMap().GetComponent<HeroManager>();
    }

    UnityXmlNote GetHeroDataInDB(int defId)
    {
        UnityXmlNote _note = Client.GetDB().HERO.Get(defId);
        return _note;
    }

    HeroData GetHeroData()
    {
        return Client.GetUser().GetUserData().GetHeroData();
    }

    public int GetHeroID()
    {
        return iHeroId;
    }

    //设置侠客数据信息
    public void SetHeroData(int defId, int type)
    {
        // The id is stored before the lookup, so GetHeroID and the click handlers use it even when
        // no row is found and the labels keep their old values.
        iHeroId = defId;
        UnityXmlNote _note = GetHeroDataInDB(defId);

        if (_note != null)
        {
            string _icon = _note.GetString("Icon");
            int _Atk = _note.GetInt("ATK");
            int _Hp = _note.GetInt("HP");
            int _HeroId = _note.GetInt("HeroID");
            int _Job = _note.GetInt("Occupation");
            int _rank = _note.GetInt("Rank");

            //设置侠客类型和花费
            SetCallHeroCost(_rank, type);

            string iconPath = Client.GetHeroIconPath() + _icon;
            Texture t = (Texture)Resources.Load(iconPath);
            mIcon.renderer.material.mainTexture = t;
            // The frame is picked from the rank: rank 250 gives quality 2 and sprite kuang2.
            string _bk = GetHeroBkByDefId(_rank);
            mIconBk.spriteName = _bk;

            mName.text = GetNameById(_HeroId);
            mJob.text = Client.GetHeroJob(_Job);
            mFight.text = _Atk.ToString();
            mHp.text = _Hp.ToString();
        }
    }

    string GetHeroBkByDefId(int defId)
    {
        string _sBk = string.Empty;
        // Quality is the hundreds part; values outside 1 to 4 leave the sprite name empty.
        int _Quality = defId / 100;
        switch (_Quality)
        {
            case 1:
                _sBk = "kuang1";
                break;
            case 2:
                _sBk = "kuang2";
                break;
            case 3:
                _sBk = "kuang3";
                break;
            case 4:
                _sBk = "kuang4";
                break;
        }
        return _sBk;
    }

    //侠客招募数据
    public void SetHeroCallData(int index, int defId)
    {
        iHeroIndex = index;
        mButton.SetActive(true);
        // Both buttons are switched on first; if the queue has no entry for this index they stay
        // that way.
        mButtonEd.SetActive(true);
        // Type 1 makes SetCallHeroCost read the Price column.
        SetHeroData(defId, 1);

        HeroData.HeroUpdateQueueDataMap mHeroUpdateQueue = GetHeroData().m_HeroAllData.dHeroBaseInfoData.dHeroBaseSaveData.dHeroUpdateQueueData;
        if (mHeroUpdateQueue.dHeroUpdateQueueDataMap.ContainsKey(index))
        {
            HeroData.HeroUpdateQueueData mHeroOne = mHeroUpdateQueue.dHeroUpdateQueueDataMap[index];
            SetHeroIsCalled(mHeroOne.iEmploy);
        }
    }

    //侠客更换数据
    public void SetHeroChangeData(int defId)
    {
        SetHeroData(defId, 2);
        // Replacement cards never show the employed marker; the hire button keeps whatever state
        // it had.
        mButtonEd.SetActive(false);

    }

    public void SetCallHeroCost(int _rank, int type)
    {
        UnityXmlNote _note = Client.GetDB().HERORANK.Get(_rank);
        int _cost = 0;
        // Type 1 reads Price and any other type reads Expense; SetHeroChangeData passes 2.
        if (type == 1)
        {
            _cost = _note.GetInt("Price");
        }
        else
        {
            _cost = _note.GetInt("Expense");
        }
        iCost = _cost;
        mCost.text = _cost.ToString();
    }

    public string GetNameById(int id)
    {
        string str = string.Empty;
        str = Client.GetLanguageById(id);
        return str;
    }

    public void SetHeroIsCalled(int isCalled)
    {
        // Only 1 counts as employed; any other value re-enables the hire button.
        if (isCalled == 1)
        {
            bIsCalled = true;
            mButton.SetActive(false);
            mButtonEd.SetActive(true);
        }
        else
        {
            bIsCalled = false;
            mButton.SetActive(true);
            mButtonEd.SetActive(false);
        }
    }

    //点击侠客招募
    public void ClickCall()
    {
        // An already employed slot ignores clicks.
        if (bIsCalled)
            return;

        if (Client.GetResource() < iCost)
        {
            // The buy tip is shown when resources are short, and no hire request is sent.
            Client.GetUI().SendMessage("ShowBuyFeatsTip", iCost);
            return;
        }

        mHeroManager.EmployHero(iHeroIndex);
    }

    //点击侠客更换
    public void ClickChange()
    {
        // Sends the hero id stored by SetHeroData.
        mHeroManager.ExchangeHero(iHeroId);
    }

    // 点击显示侠客属性界面
    public void ClickHeroInfo()
    {
        Client.HidePanel("mainUI");
        Client.ShowPanel("HeroInfoUI");
        Client.Find("HeroInfoUI").GetComponent<HeroInfoUI>().SetHeroData(iHeroId);

    }
}
