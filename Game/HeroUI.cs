/*
 * Hosts the owned-hero screen. SetHeroList rebuilds one icon per hero info entry and keeps the
 * shown hero if it still exists; otherwise it picks the first key in enumeration order.
 * SetShowHero hands the chosen key to all four pages at once, so SetShowState only moves pages in
 * and out of view and never reloads data. The next and previous buttons step through mHeroIdList,
 * which holds the same keys in the same order as the icons.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 侠客属性界面: 侠客头像列表和四个分页(属性, 装备, 修炼, 技能), 一次显示一个侠客
/// </summary>
public class HeroUI : MonoBehaviour
{
    public GameObject mAttribute;   //属性页 HeroUI_attributeUI
    public GameObject mEquipment;   //装备页 HeroUI_equipmentUI
    public GameObject mIntensify;   //修炼页 HeroUI_exerciseUI
    public GameObject mSkill;       //技能页 HeroUI_skillUI
    public UIGrid mGrid;            //侠客头像列表

    /// <summary>
    /// Icons keyed by hero key. DeleteAllHeroIcon destroys them and clears both collections
    /// together, so the two stay in step.
    /// </summary>
    Dictionary<int, GameObject> mHeroIconList = new Dictionary<int, GameObject>();
    List<int> mHeroIdList = new List<int>();

    private int iHeroId = 0;        //当前显示的侠客ID

    HeroData GetHeroData()
    {
        return Client.GetUser().GetUserData().GetHeroData();
    }

    /// <summary>
    /// 打开界面: 刷新侠客列表, 显示属性页
    /// </summary>
    public void InitHeroUI()
    {
        SetHeroList();
        SetShowState(0);
    }

    /// <summary>
    /// 按侠客数据重建头像列表; 当前侠客已不在时显示第一个侠客
    /// </summary>
    public void SetHeroList()
    {
        DeleteAllHeroIcon();
        // Map keys are unique and both collections were just cleared, so the Add into
        // mHeroIconList cannot meet a duplicate key.
        Dictionary<int, HeroData.HeroInfoData> _heroMap = GetHeroData().m_HeroAllData.dHeroInfoDataMap.dHeroInfoData;
        foreach (int _id in _heroMap.Keys)
        {
            mHeroIdList.Add(_id);
            AddHeroIcon(_id);
        }
        mGrid.repositionNow = true;

        if (!_heroMap.ContainsKey(iHeroId))
        {
            // With no heroes the key stays 0, and the pages then find no hero info for it.
            iHeroId = 0;
            if (mHeroIdList.Count > 0)
            {
                iHeroId = mHeroIdList[0];
            }
        }
        SetShowHero(iHeroId);
    }

    void AddHeroIcon(int _heroId)
    {
        Vector3 vec3 = new Vector3(0, 0, -3);
        Transform pTransform = mGrid.transform;
        GameObject heroObj = Client.LoadPrefab(pTransform
                                                , Client.GetUIPath() + "HeroUI_hero"
                                                , vec3
                                                , pTransform.rotation);
        heroObj.name = "HeroUI_hero" + _heroId;
        // Local position and unit scale are set after loading, so each icon sits at z -3 under the
        // grid whatever LoadPrefab did with the passed values. The grid lays the icons out once
        // repositionNow is handled.
        heroObj.transform.localPosition = vec3;
        heroObj.transform.localScale = new Vector3(1, 1, 1);
        mHeroIconList.Add(_heroId, heroObj);
    }

    /// <summary>
    /// 删除所有侠客头像, 下次 SetHeroList 重建
    /// </summary>
    public void DeleteAllHeroIcon()
    {
        foreach (int _id in mHeroIconList.Keys)
        {
            Destroy(mHeroIconList[_id]);
        }
        mHeroIconList.Clear();
        mHeroIdList.Clear();
    }

    /// <summary>
    /// 各分页显示该侠客
    /// </summary>
    public void SetShowHero(int _heroId)
    {
        iHeroId = _heroId;
        mAttribute.GetComponent<HeroUI_attributeUI>().SetHeroAttribute(_heroId);
        mEquipment.GetComponent<HeroUI_equipmentUI>().SetHeroEquipmentData(_heroId);
        mIntensify.GetComponent<HeroUI_exerciseUI>().SetExerciseData(_heroId);
        mSkill.GetComponent<HeroUI_skillUI>().SetHeroSkill(_heroId);
    }

    //下一个侠客
    public void ClickNextHero()
    {
        if (mHeroIdList.Count < 1)
            return;
        // A hero missing from the list gives IndexOf -1, so the step lands on index 0. With three
        // heroes and the last one shown, (2 + 1) % 3 wraps to 0.
        int _index = (mHeroIdList.IndexOf(iHeroId) + 1) % mHeroIdList.Count;
        SetShowHero(mHeroIdList[_index]);
    }

    //上一个侠客
    public void ClickLastHero()
    {
        if (mHeroIdList.Count < 1)
            return;
        // From index 0, or from a missing hero (-1 - 1 = -2), the step wraps to the last hero.
        int _index = mHeroIdList.IndexOf(iHeroId) - 1;
        if (_index < 0)
            _index = mHeroIdList.Count - 1;
        SetShowHero(mHeroIdList[_index]);
    }

    /// <summary>
    /// 分页切换(RadioParent): 0属性 1装备 2修炼 3技能
    /// </summary>
    public void SetShowState(int _index)
    {
        mAttribute.GetComponent<HeroUI_attributeUI>().SetHide();
        mEquipment.GetComponent<HeroUI_equipmentUI>().SetHide();
        mIntensify.GetComponent<HeroUI_exerciseUI>().SetHide();
        mSkill.GetComponent<HeroUI_skillUI>().SetHide();
        // All four pages are hidden first, so an index outside 0 to 3 leaves none shown.
        switch (_index)
        {
            case 0:
                mAttribute.GetComponent<HeroUI_attributeUI>().SetShow();
                break;
            case 1:
                mEquipment.GetComponent<HeroUI_equipmentUI>().SetShow();
                break;
            case 2:
                mIntensify.GetComponent<HeroUI_exerciseUI>().SetShow();
                break;
            case 3:
                mSkill.GetComponent<HeroUI_skillUI>().SetShow();
                break;
        }
    }

    //关闭界面
    public void ClickClose()
    {
        Client.HidePanel("HeroUI");
        Client.ShowPanel("mainUI");
    }
}
