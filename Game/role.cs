/*
 * Keeps the main HUD in step with the user data. Start subscribes handlers to UserDataListener
 * event keys, and each handler updates a label, slider or color. SetMainData takes the full base
 * record, calls the single-value handlers in a set order, then reloads the resource caps. The
 * current and cap values for two resources sit in fields shared by the value, cap and slider
 * methods, so a change on either side redraws the warning colors and the fill. A timer keeps the
 * nShield countdown label ticking.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using static Protocol;
using static Protocol.Login;
using static IODefine;
using synData;

public class role : MonoBehaviour
{
    public UILabel username;//玩家文字信息
    public UILabel level;

    public UILabel copper;//金钱
    public UILabel mineral;//水晶
    public UILabel prestige;//魔法石
    public UILabel gold;//明石（钻石

    public UILabel prolist1;//返回船数/总数


    public UIImageButton prolist2;//返回时间

    public UISlider exp;//等级进度条
    public UILabel mExpWord;//等级经验数值
    //碎片轮数
    public UILabel feats;

    //勋章UI
    public UILabel mFight;

    public UILabel mMaxMoney;
    public UILabel mMaxElixir;


    public UIImageButton mHero;
    public Prize_Login_btn mLoginPrize;
    public Prize_time_btn mTimePrize;

    public UISlider mSliderMoney;
    public UISlider mSliderElixir;

    int iLv = 0;
    int iOldLv = 0;
    /// <summary>
    /// Set from SetGold's value, which is shown in the copper label; compared with iMaxMoney for
    /// the warning color and slider.
    /// </summary>
    long iCurMoney = 0; //当前金钱数量
    /// <summary>
    /// Set from SetMineral; compared with iMaxElixir.
    /// </summary>
    long iCurElixir = 0; //当前的金灵石数量

    /// <summary>
    /// Caps read from the building data. They stay 0 until SetMaxMoney or SetMaxElixir runs, and
    /// while 0 the sliders are left untouched.
    /// </summary>
    int iMaxMoney = 0;
    int iMaxElixir = 0;

    /// <summary>
    /// Lets the first level change after start, the one from the initial data, pass without a
    /// level-up tip.
    /// </summary>
    bool bFirst = true;

    /// <summary>
    /// Event key 0 delivers the whole UserBaseData. The other keys deliver single values, whose
    /// boxed type must match each handler's cast.
    /// </summary>
    void Start()
    {
        GetUserData().UserDataListener.AddListener(new Listener.Fun_Call(SetMainData), 0);
        GetUserData().UserDataListener.AddListener(new Listener.Fun_Call(SetMineral), 8);
        GetUserData().UserDataListener.AddListener(new Listener.Fun_Call(SetExp), 2);
        GetUserData().UserDataListener.AddListener(new Listener.Fun_Call(SetGold), 7);
        GetUserData().UserDataListener.AddListener(new Listener.Fun_Call(Setlevel), 1);
        GetUserData().UserDataListener.AddListener(new Listener.Fun_Call(SetMoney), 4);
        GetUserData().UserDataListener.AddListener(new Listener.Fun_Call(SetName), 3);
        GetUserData().UserDataListener.AddListener(new Listener.Fun_Call(SetPrestige), 9);
        GetUserData().UserDataListener.AddListener(new Listener.Fun_Call(GetQueueNum), 13);
        GetUserData().UserDataListener.AddListener(new Listener.Fun_Call(SetFeats), 16);
        GetUserData().UserDataListener.AddListener(new Listener.Fun_Call(SetCup), 17);
        SetHeroBtnState( 0 );
    }

    private UserData GetUserData()
    {
        return Client.GetUser().GetUserData();
    }

    /// <summary>
    /// Order matters. Setlevel runs before SetExp, so the exp bar uses the new level's requirement.
    /// SetGold and SetMineral run before the cap methods, which then redraw colors and sliders
    /// against the right maxima.
    /// </summary>
    public void SetMainData(object _data)
    {
        UserData.UserBaseData _baseData = ((UserData.UserBaseData)_data);

        this.SetName(_baseData.szNkName);
        this.Setlevel(_baseData.nLv);
        this.SetMoney(_baseData.nMoney);
        this.SetExp(_baseData.nExp);
        this.SetGold(_baseData.userRes.i64Gold);
        this.SetMineral(_baseData.userRes.i64Elixir);
        this.SetFeats(_baseData.userRes.i64Feats);
        this.SetCup(_baseData.nCup);
        this.SetProlistBtn(_baseData.nShield);

        // Setlevel returns early on its first call without updating iOldLv, so it is synced here
        // for later comparisons.
        iLv = _baseData.nLv;
        iOldLv = iLv;

        SetMaxMoney();
        SetMaxElixir();
        //主角建筑是否建造了，如果没有建造，不显示魔神卡
        if (this.IsHandHeroBulid())
        {
            this.SetHeroBtnState( 1 );
        }
        else
        {
            this.SetHeroBtnState(0);
        }

       
        //签到
        this.mLoginPrize.SetDayIndex();
        this.mTimePrize.gameObject.SetActive(true);
        mTimePrize.Init();
    }


    /// <summary>
    /// Returns true if any building in the map has def id 60101; an empty map gives false. It is
    /// the same scan as in right_btn1.
    /// </summary>
    private bool IsHandHeroBulid()
    {
        bool _bIsHandHeroBulid = false;
        int _handHeroId = 60101;
        Dictionary<int, BuildData.BuildBaseData> _hashTable = Client.GetUser().GetUserData().GetBulidData().BuildDataMap;
        foreach (int _defId in _hashTable.Keys)
        {
            BuildData.BuildBaseData _buildData = _hashTable[_defId];

            if (_buildData.i64DefID == _handHeroId)
            {
                _bIsHandHeroBulid = true;
            }
        }

        return _bIsHandHeroBulid;
    }

    public void SetName( object _data )
    {
        string _name = (string)_data;
        username.text = string.Empty + _name;
    }

    /// <summary>
    /// Always stores the level, updates the label and notifies TaskManager with 11; a level-up tip
    /// appears only on a real change after the first one.
    /// </summary>
    public void Setlevel(object _data)
    {
        int _level = (int)_data;
        iLv = _level;
        level.text = _level.ToString();

        Client.GetOpMap().GetComponent<TaskManager>().UpDateTaskData(11, 0, 0);
        
            // Example: loaded at level 5, the first call finds iOldLv 0, clears bFirst and
            // returns. A later change to 6 shows tip 10024 with "6" and stores 6.
            if (iOldLv != _level)
            {
                if (bFirst)
                {
                    bFirst = false;
                    return;
                }

                Client.ShowMsgTip(10024, string.Empty + _level);
                iOldLv = _level;
            }
    }
    /// <summary>
    /// At or above the cap, both the copper and cap labels turn red; for example, 3000 against a
    /// cap of 3000 is red.
    /// </summary>
    public void SetGold(object _data)
    {
        long _gold = (long)_data;
        copper.text = GetNumType(_gold);
        Client.GetOpMap().GetComponent<TaskManager>().UpDateTaskData(8, 0, 0);

        iCurMoney = _gold;
        if (iCurMoney >= iMaxMoney)
        {
            copper.color = Color.red;
            mMaxMoney.color = Color.red;
        }
        else
        {
            copper.color = Color.white;
            mMaxMoney.color = Color.white;
        }

        SetMoneySlider();
    }
    /// <summary>
    /// Works the same as SetGold for the second resource, using iMaxElixir and the mineral label.
    /// </summary>
    public void SetMineral(object _data)
    {
        long _mineral = (long)_data;
        mineral.text = GetNumType(_mineral);
        Client.GetOpMap().GetComponent<TaskManager>().UpDateTaskData(9, 0, 0);

        iCurElixir = _mineral;
        if (iCurElixir >= iMaxElixir)
        {
            mineral.color = Color.red;
            mMaxElixir.color = Color.red;
        }
        else
        {
            mineral.color = Color.white;
            mMaxElixir.color = Color.white;
        }

        SetElixirSlider();
    }

    /// <summary>
    /// Skipped while the cap is below 1, so a zero cap never divides. Example: 1500 of 3000 sets
    /// 0.5.
    /// </summary>
    public void SetMoneySlider()
    {
        if (iMaxMoney < 1)
        {
            return;
        }
        float f = (float)iCurMoney / (float)iMaxMoney;
        mSliderMoney.sliderValue = f;
    }

    public void SetElixirSlider()
    {
        if (iMaxElixir < 1)
        {
            return;
        }

        float f = (float)iCurElixir / (float)iMaxElixir;
        mSliderElixir.sliderValue = f;
    }

    public void SetPrestige(object _data)
    {

    }

    /// <summary>
    /// The nMoney value goes to the gold label only, with no cap or color.
    /// </summary>
    public void SetMoney(object _data)
    {
        long _money = (long)_data;
        gold.text = GetNumType(_money);
    }

    /// <summary>
    /// The fill is exp over the current level's requirement, so 50 of 200 gives 0.25. It relies on
    /// iLv being set first.
    /// </summary>
    public void SetExp(object _data)
    {
        int _exp = (int)_data;
        float f = (float)_exp / (float)this.GetMaxExpByLv(iLv);
        exp.sliderValue = f;
        mExpWord.text =string.Empty+ _exp;
    }

    public void SetProlist1(string val)
    {
        prolist1.text = val;
    }

    /// <summary>
    /// Starts a timer that calls SetCooIime and writes the starting time at once, so the label is
    /// filled before the first tick.
    /// </summary>
    public void SetProlistBtn(long val)
    {
        Client.GetTimerMgr().SetTimer( val, new Timer.EventHandler(SetCooIime), 1);
        prolist2.transform.FindChild("time").GetComponent<UILabel>().text = Client.GetTimeShowType((int)val, false);
    }

    /// <summary>
    /// Forwarded, narrowed to int, only when CallHeroUI can be found.
    /// </summary>
    public void SetFeats(object _data)
    {
        long _feats = (long)_data;

        if (Client.Find("CallHeroUI") != null)
        {
            Client.Find("CallHeroUI").GetComponent<CallHeroUI>().SetFeats( (int)_feats );
        }

    }

    public void SetCup(object _data)
    {
        int _cup = (int)_data;
        mFight.text = _cup.ToString();
    }

    /// <summary>
    /// Reads the exp column of the level table. Levels below 1 return 1, so SetExp never divides by
    /// zero.
    /// </summary>
    private int GetMaxExpByLv(int lv)
    {
        if (lv < 1)
        {
            return 1;
        }

        int _maxExp = 0;
        UnityXmlNote _DBNote = Client.GetDB().USERLV.Get(lv);
        _maxExp = _DBNote.GetInt("exp");

        return _maxExp;
    }

    /// <summary>
    /// Counts queues with iTm above 0 as returned and takes the list size as the total, so 2 of 3
    /// gives "2/3". A null or empty list leaves the label unchanged.
    /// </summary>
    public void GetQueueNum( object aAllQueue)
    {
        int _returnNum = 0;  //已返回部队
        int _allNum = 0;  //所有队列

        ArrayList _allQueue = (ArrayList)aAllQueue;
        if (_allQueue == null || _allQueue.Count == 0)
        {
            return;
        }

        for (int i = 0; i < _allQueue.Count; i++)
        {
            synData.SynUserQueue _curQueue = (synData.SynUserQueue)_allQueue[i];
            if (_curQueue.iTm > 0)
            {
                _returnNum++;
            }
            _allNum = _allQueue.Count;
        }

        string _num = string.Empty + _returnNum + "/" + _allNum;
        SetProlist1(_num);
    }

    public void OpenQueueUi()
    {
        Client.ShowPanel("QueueParentUI");
    }

    /// <summary>
    /// Plain decimal text with no digit grouping.
    /// </summary>
    public string GetNumType( long _num )
    {
        string _numStr = string.Empty;
        _numStr = _num.ToString();
        return _numStr;
    }

    /// <summary>
    /// Reloads the money cap from building data, then recolors both labels and refills the slider
    /// against the current amount.
    /// </summary>
    public void SetMaxMoney()
    {
         int maxMoney = Client.GetUser().GetUserData().GetBulidData().GetBulidMoneyMax();
         mMaxMoney.text = maxMoney.ToString();
         iMaxMoney = maxMoney;
         if (iCurMoney >= iMaxMoney)
         {
             mMaxMoney.color = Color.red;
             copper.color = Color.red;
         }
         else
         {
             mMaxMoney.color = Color.white;
             copper.color = Color.white;
         }

         SetMoneySlider();
    }

    public void SetMaxElixir()
    {
        int maxElixir = Client.GetUser().GetUserData().GetBulidData().GetBulidJadeMax();
        mMaxElixir.text = maxElixir.ToString();
        iMaxElixir = maxElixir;
        if (iCurElixir >= iMaxElixir)
        {
            mMaxElixir.color = Color.red;
            mineral.color = Color.red;
        }
        else
        {
            mMaxElixir.color = Color.white;
            mineral.color = Color.white;
        }

        SetElixirSlider();
    }

    //  _type 0：搜索状态，1 有魔神卡的可显示状态
    public void SetHeroBtnState(int _type)
    {
    }

    /// <summary>
    /// Timer callback that looks up proList_btn again on each call and writes the remaining time.
    /// </summary>
    public void SetCooIime(float iTime)
    {
        prolist2 = Client.Find("proList_btn").GetComponent<UIImageButton>();
        prolist2.transform.FindChild("time").GetComponent<UILabel>().text = Client.GetTimeShowType((int)iTime, false);
    }

    /// <summary>
    /// Narrows the stored long amount to int for callers.
    /// </summary>
    public int GetCurMoney()
    {
        return (int)iCurMoney;
    }

    public int GetCurElixir()
    {
        return (int)iCurElixir;
    }

    public int GetMaxMoney()
    {
        return iMaxMoney;
    }

    public int GetMaxElixir()
    {
        return iMaxElixir;
    }
}
