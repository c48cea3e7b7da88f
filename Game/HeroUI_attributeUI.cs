/*
 * Shows one owned hero's attributes and work state. The hero key leads to the save data, its
 * definition id to the HERO row, and that row's Rank to the HERORANK growth values. HeroData turns
 * those into level-scaled attack and life. BackSetHeroWork refreshes the work button after a
 * change.
 */
using UnityEngine;

/// <summary>
/// 侠客属性页: 名字, 职业, 等级, 攻击, 生命, 岗位; 上岗和遣返
/// </summary>
public class HeroUI_attributeUI : HeroUI_page
{
    public UILabel mName;           //名字
    public UILabel mJob;            //职业
    public UILabel mLevel;          //等级
    public UILabel mAtk;            //攻击(含装备)
    public UILabel mHp;             //生命(含装备)
    public GameObject mWorkBtn;     //上岗按钮
    public GameObject mWorkEd;      //已上岗

    public void SetHeroAttribute(int _heroId)
    {
        // The key is stored before the lookup, so the work and fire buttons act on it even when it
        // has no info.
        iHeroId = _heroId;
        HeroData.HeroInfoData _info;
        if (!GetHeroData().m_HeroAllData.dHeroInfoDataMap.dHeroInfoData.TryGetValue(_heroId, out _info))
            return;
        UnityXmlNote _note = Client.GetDB().HERO.Get(_info.dSaveData.iDefID);
        if (_note == null)
            return;
        UnityXmlNote _rank = Client.GetDB().HERORANK.Get(_note.GetInt("Rank"));
        int _lv = _info.dSaveData.iLv;

        // 装备加成
        int _equipAtk = 0;
        int _equipHp = 0;
        foreach (HeroData.HeroEquipmentData _equip in _info.dHeroEquipmentDataMap.dHeroEquipmentData.Values)
        {
            _equipAtk += _equip.iATK;
            _equipHp += _equip.iHP;
        }
        // Equipment is summed over every piece and added after level scaling. For example, pieces
        // with ATK 10 and 15 add 25 to the shown attack.
        int _atk = GetHeroData().GetHeroSelfAtkOrHp(_note.GetInt("ATK"), _rank.GetInt("ATKAdolesce"), _lv) + _equipAtk;
        int _hp = GetHeroData().GetHeroSelfAtkOrHp(_note.GetInt("HP"), _rank.GetInt("HPAdolesce"), _lv) + _equipHp;

        mName.text = Client.GetLanguageById(_note.GetInt("HeroID"));
        mJob.text = Client.GetHeroJob(_note.GetInt("Occupation"));
        mLevel.text = _lv.ToString();
        mAtk.text = _atk.ToString();
        mHp.text = _hp.ToString();

        SetWorkShow(GetHeroWorkType(_heroId));
    }

    //侠客岗位 0休息 1出战 2防守
    int GetHeroWorkType(int _heroId)
    {
        HeroData.HeroWorkData _work;
        if (GetHeroData().m_HeroAllData.dHeroBaseInfoData.dHeroBaseSaveData.dHeroWorkData.dHeroWorkDataMap.TryGetValue(_heroId, out _work))
        {
            return _work.iType;
        }
        // A hero absent from the work map counts as type 0, resting.
        return 0;
    }

    void SetWorkShow(int _type)
    {
        // Any type above 0, fighting or defending, hides the work button and shows the on-duty
        // marker.
        bool bWork = _type > 0;
        mWorkBtn.SetActive(!bWork);
        mWorkEd.SetActive(bWork);
    }

    /// <summary>
    /// 设置岗位回调: 同职业的其他侠客已被撤下, 当前侠客按数据刷新
    /// </summary>
    public void BackSetHeroWork(int iHeroID, int workType)
    {
        if (iHeroID == iHeroId)
        {
            SetWorkShow(workType);
        }
        else
        {
            // When another hero changed, the shown hero's type is read again from the work map
            // rather than assumed unchanged.
            SetWorkShow(GetHeroWorkType(iHeroId));
        }
    }

    //点击上岗
    public void ClickSetWork()
    {
        mHeroManager.SetHeroWork(iHeroId);
    }

    //点击遣返 (提示10056确认后 MsgTipCallBackDef.ShowFireHero)
    public void ClickFire()
    {
        // The message carries no id, so the key is left on HeroManager for the confirmation path
        // to find.
        mHeroManager.iNowShowHeroId = iHeroId;
        Client.GetUI().SendMessage("ShowFireHeroTip");
    }
}
