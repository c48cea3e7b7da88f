/*
 * Drives the hero recruitment panel: Start caches the HeroManager from the op map and shows the
 * current resource count. SetCallHeroData then fills the three CallHero_hero slots from the saved
 * hero update queue and refreshes the hero count, sincerity value and reset cooldown. The buttons
 * either pass a request to HeroManager or switch panels through Client.
 */
using UnityEngine;

/// <summary>
/// 侠客招募UI
/// </summary>
public class CallHeroUI : MonoBehaviour
{
    public UILabel mCoolTime;       //冷却时间
    public UILabel mCallNum;        //招募数量
    public UILabel mSincerity;      //军师令显示
    public UILabel mCost;           //重置所需军师令
    public UILabel mFeats;          //军师令显示
    public CallHero_hero mCallHero_hero1;
    public CallHero_hero mCallHero_hero2;
    public CallHero_hero mCallHero_hero3;

    /// <summary>
    /// Set in Start and used only by ClickReset.
    /// </summary>
    private HeroManager mHeroManager;

    void Start()
    {
        mHeroManager = Client.GetOpMap().GetComponent<HeroManager>();
        SetFeats(Client.GetResource());
    }

    HeroData GetHeroData()
    {
        return Client.GetUser().GetUserData().GetHeroData();
    }

    //设置军师令
    public void SetFeats(int _feats)
    {
        mFeats.text = "" + _feats;
    }

    public void SetCallHeroData()
    {
        // Slot contents come from the saved update queue; a null queue returns before the count,
        // sincerity and cooldown labels are refreshed too.
        HeroData.HeroUpdateQueueDataMap mHeroUpdateQueue = GetHeroData().m_HeroAllData.dHeroBaseInfoData.dHeroBaseSaveData.dHeroUpdateQueueData;
        if (mHeroUpdateQueue == null)
            return;
        foreach (int iIndex in mHeroUpdateQueue.dHeroUpdateQueueDataMap.Keys)
        {
            HeroData.HeroUpdateQueueData mHeroOne = mHeroUpdateQueue.dHeroUpdateQueueDataMap[iIndex];
            // Only keys 0, 1 and 2 map to a slot, and any other key is ignored; each slot then
            // re-reads its own employ flag from this same queue.
            switch (iIndex)
            {
                case 0:
                    mCallHero_hero1.GetComponent<CallHero_hero>().SetHeroCallData(iIndex, mHeroOne.iDefID);
                    break;
                case 1:
                    mCallHero_hero2.GetComponent<CallHero_hero>().SetHeroCallData(iIndex, mHeroOne.iDefID);
                    break;
                case 2:
                    mCallHero_hero3.GetComponent<CallHero_hero>().SetHeroCallData(iIndex, mHeroOne.iDefID);
                    break;
            }
        }

        int iCurHeroNum = GetHeroData().GetHandHeroNum();
        int iMaxHeroNum = GetHeroMaxNum();

        // Shown as current/max, e.g. 3 heroes with a cap of 7 gives "3/7".
        mCallNum.text = "" + iCurHeroNum + "/" + iMaxHeroNum;
        SetSincerity(Client.GetUser().GetUserData().GetUserBaseData().userRes.i64SincerityValue);
        SetCoolTime(GetHeroData().m_HeroAllData.iHeroResetTime);
    }

    public void SetCoolTime(int _time)
    {
        int iTime = _time;
        mCoolTime.text = Client.GetTimeShowType(iTime, true);
        // The cost text is a fixed 2000, the same amount ClickReset checks.
        mCost.text = "2000";
    }

    public void SetSincerity(long _Sincerity)
    {
        mSincerity.text = _Sincerity.ToString();
    }

    //获取侠客最大人数
    private int GetHeroMaxNum()
    {
        // Cap rule: 0 when the building looked up by id 60101 is below level 1, otherwise level/10
        // + 5 clamped to 10 with integer division, so level 9 gives 5, level 23 gives 7 and level
        // 60 gives 11, clamped to 10.
        int num = 0;
        int _lv = 0;
        int id = 60101;
        _lv = Client.GetUser().GetUserData().GetBulidData().GetBulidMaxLv(id, false);
        if (_lv < 1)
            return num;
        num = _lv / 10 + 5;
        if (num > 10)
            num = 10;

        return num;
    }

    /// <summary>
    /// 关闭界面事件
    /// </summary>
    public void ClickClose()
    {
        Client.HidePanel("CallHeroUI");
        Client.ShowPanel("mainUI");
    }

    /// <summary>
    /// 侠客替换
    /// </summary>
    public void ClickChange()
    {
        // ClickClose shows mainUI, so it is hidden again before the replacement panel opens.
        ClickClose();
        Client.HidePanel("mainUI");
        Client.ShowPanel("ChagneHeroUI");
    }

    /// <summary>
    /// 重置侠客
    /// </summary>
    public void ClickReset()
    {
        // Compared against Client.GetResource, the same value SetFeats displays in Start.
        int iCost = 2000;
        if (iCost > Client.GetResource())
        {
            // The buy tip is shown and the reset request is not sent.
            Client.GetUI().SendMessage("ShowBuyFeatsTip", iCost);
            return;
        }
        mHeroManager.ResetHero();
    }

    /// <summary>
    /// 打开侠客属性界面
    /// </summary>
    public void ClickOpenHeroUI()
    {
        ClickClose();
        Client.HidePanel("mainUI");
        Client.ShowPanel("HeroUI");
        // The panel is looked up by name once shown and then initialised.
        Client.Find("HeroUI").GetComponent<HeroUI>().InitHeroUI();
    }
}
