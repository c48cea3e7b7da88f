/*
 * Shows one hero's level and experience alongside account-wide training data: sites in use, this
 * hero's remaining time, the selected training type's cost, and the selected pill's count and
 * experience. Costs come from the HERODRILL row of the highest hero building level, so they follow
 * the building rather than the hero. Selections live in iPracticeType and iDrugId. Buttons pass
 * them with iHeroId to HeroManager; stopping training and buying a site go through a tip message
 * first.
 */
using UnityEngine;

/// <summary>
/// 侠客修炼页: 等级经验, 修炼位和修炼时间, 丹药; 修炼, 取消修炼, 买修炼位, 吃丹药, 买丹药
/// (HeroManager 也按名字 "HeroUI_exerciseUI" 查找本页)
/// </summary>
public class HeroUI_exerciseUI : HeroUI_page
{
    public UILabel mLevel;          //等级
    public UILabel mExp;            //经验 当前/升级所需
    public UILabel mSiteNum;        //修炼位 修炼中/总数
    public UILabel mPracticeTime;   //当前侠客修炼剩余时间
    public UILabel mPracticeCost;   //所选修炼的费用
    public UILabel mDrugNum;        //所选丹药数量
    public UILabel mDrugAdd;        //所选丹药经验

    private int iPracticeType = (int)HeroData.HeroPracticeType.HeroPracticeType_Gold1;   //所选修炼类型
    private int iDrugId = 0;        //所选丹药ID

    //侠客建筑等级 (修炼表按建筑等级)
    UnityXmlNote GetDrillNote()
    {
        // If there is no HERODRILL row for that level, every cost read from it falls back to 0.
        int _lv = Client.GetUser().GetUserData().GetBulidData().GetBulidMaxLv(VarDef.DEFINE_HERO_BUILD_ID, false);
        return Client.GetDB().HERODRILL.Get(_lv);
    }

    /// <summary>
    /// 显示侠客修炼数据 (吃丹药回包后也由 HeroManager 调用)
    /// </summary>
    public void SetExerciseData(int _heroId)
    {
        iHeroId = _heroId;
        HeroData.HeroInfoData _info;
        if (GetHeroData().m_HeroAllData.dHeroInfoDataMap.dHeroInfoData.TryGetValue(_heroId, out _info))
        {
            int _lv = _info.dSaveData.iLv;
            int _maxExp = 0;
            UnityXmlNote _expNote = Client.GetDB().HEROEXP.Get(_lv);
            if (_expNote != null)
            {
                _maxExp = _expNote.GetInt("LevelupExp");
            }
            mLevel.text = _lv.ToString();
            // The target comes from the HEROEXP row of the current level. For example, 120
            // experience with LevelupExp 300 shows 120/300; a missing row shows 120/0.
            mExp.text = _info.dSaveData.iExp + "/" + _maxExp;
        }
        // Sites and pills do not depend on the hero, so they refresh even when the key has no hero
        // info.
        SetPracticeData();
        SetDrugData();
    }

    //修炼位和修炼时间
    void SetPracticeData()
    {
        HeroData.HeroPracticeDataMap _map = GetHeroData().m_HeroAllData.dHeroBaseInfoData.dHeroBaseSaveData.dHeroPracticeData;
        int _busy = 0;
        int _time = 0;
        foreach (HeroData.HeroPracticeData _practice in _map.dHeroPracticeDataMap.Values)
        {
            // A site counts as busy only with both a hero and time left; 3 sites with 2 busy read
            // 2/3. This hero's time stays 0 when it is not training.
            if (_practice.iHeroID > 0 && _practice.iPracticeTm > 0)
            {
                _busy++;
                if (_practice.iHeroID == iHeroId)
                {
                    _time = _practice.iPracticeTm;
                }
            }
        }
        mSiteNum.text = _busy + "/" + _map.dHeroPracticeDataMap.Count;
        mPracticeTime.text = Client.GetTimeShowType(_time, true);
        SetPracticeCost();
    }

    //修炼费用: 金粮修炼读 Gold, 元宝修炼读 RMB
    void SetPracticeCost()
    {
        int _cost = 0;
        UnityXmlNote _note = GetDrillNote();
        if (_note != null)
        {
            // Types below HeroPracticeType_Rmb read the Gold column; the rest read RMB.
            if (iPracticeType < (int)HeroData.HeroPracticeType.HeroPracticeType_Rmb)
            {
                _cost = _note.GetInt("Gold");
            }
            else
            {
                _cost = _note.GetInt("RMB");
            }
        }
        mPracticeCost.text = _cost.ToString();
    }

    /// <summary>
    /// 选择修炼类型(RadioParent): 0-2 金粮修炼 11-13, 3-5 元宝修炼 21-23
    /// </summary>
    public void SetPracticeType(int _index)
    {
        // Radio indexes 0 to 2 count up from Gold1 and 3 to 5 from Rmb1, so index 4 gives Rmb1 +
        // 1. The index is not range-checked.
        if (_index < 3)
        {
            iPracticeType = (int)HeroData.HeroPracticeType.HeroPracticeType_Gold1 + _index;
        }
        else
        {
            iPracticeType = (int)HeroData.HeroPracticeType.HeroPracticeType_Rmb1 + _index - 3;
        }
        SetPracticeCost();
    }

    //点击修炼
    public void ClickPractice()
    {
        mHeroManager.HeroPractice(iHeroId, iPracticeType);
    }

    //点击取消修炼 (提示10071)
    public void ClickStopPractice()
    {
        // Only asks for confirmation; StopHeroPracticeTip then cancels training for this page's
        // current hero.
        Client.GetUI().SendMessage("ShowStopHeroPractice");
    }

    //提示10071确认: 取消当前侠客的修炼
    public void StopHeroPracticeTip()
    {
        mHeroManager.CancelHeroPractice(iHeroId);
    }

    //点击增加修炼位 (提示10072, 费用读修炼表 Cost)
    public void ClickAddSite()
    {
        int _cost = 0;
        UnityXmlNote _note = GetDrillNote();
        if (_note != null)
        {
            _cost = _note.GetInt("Cost");
        }
        // The cost travels with the tip message so the prompt can show it.
        Client.GetUI().SendMessage("ShowCostAddHeroSiteTip", _cost);
    }

    //修炼位或修炼变化后回调
    public void BackAddSite()
    {
        SetPracticeData();
    }

    //取消修炼后回调
    public void CancelExercise(int _heroId)
    {
        // Refreshes the site count, the shown hero's time and the cost.
        SetPracticeData();
    }

    /// <summary>
    /// 选择丹药(RadioParent): 丹药表第 _index 行
    /// </summary>
    public void SetDrugShow(int _index)
    {
        if (Client.GetDB().HERODRUG.GetCount() < 1)
            return;
        int i = 0;
        // Rows are counted in the map's enumeration order. An index past the last row leaves
        // iDrugId unchanged, but the pill display still refreshes.
        foreach (UnityXmlNote _note in Client.GetDB().HERODRUG.GetXmlMap().Values)
        {
            if (i == _index)
            {
                iDrugId = _note.GetInt("ID");
                break;
            }
            i++;
        }
        SetDrugData();
    }

    /// <summary>
    /// 刷新所选丹药 (买丹药回包后也由 HeroManager 调用); 未选时取丹药表第一行
    /// </summary>
    public void SetDrugData()
    {
        UnityXmlNote _note = Client.GetDB().HERODRUG.Get(iDrugId);
        // iDrugId starts at 0. When no row has that id, the first row in enumeration order is used
        // and its ID kept, so later use and buy clicks send that pill.
        if (_note == null)
        {
            if (Client.GetDB().HERODRUG.GetCount() < 1)
                return;
            foreach (UnityXmlNote _first in Client.GetDB().HERODRUG.GetXmlMap().Values)
            {
                _note = _first;
                break;
            }
            iDrugId = _note.GetInt("ID");
        }
        int _count = 0;
        HeroData.HeroDrugData _drug;
        if (GetHeroData().m_HeroAllData.dHeroBaseInfoData.dHeroBaseSaveData.dHeroDrugData.dHeroDrugDataMap.TryGetValue(iDrugId, out _drug))
        {
            // A pill the account does not own shows a count of 0.
            _count = _drug.iCount;
        }
        mDrugNum.text = _count.ToString();
        mDrugAdd.text = _note.GetInt("Increase").ToString();
    }

    //点击吃丹药
    public void ClickUseDrug()
    {
        mHeroManager.HeroUseDrug(iHeroId, iDrugId);
    }

    //点击买丹药: 打开购买面板
    public void ClickBuyDrug()
    {
        Client.ShowPanel("HeroUI_BuyDan");
    }

    //购买面板确认: 买一个所选丹药 (成功后 HeroManager 关闭购买面板)
    public void ClickEnsureBuyDrug()
    {
        // Each confirmation buys one pill.
        mHeroManager.BuyDrug(iDrugId, 1);
    }
}
