/*
 * Lists each equipment slot's level for one hero and totals the ATK and HP of all pieces. Clicking
 * a slot opens IntensifyUI for that hero and slot.
 */
using UnityEngine;

/// <summary>
/// 侠客装备页: 四件装备的等级和装备总加成; 点击装备打开强化界面
/// </summary>
public class HeroUI_equipmentUI : HeroUI_page
{
    public UILabel mCapLv;          //帽子等级
    public UILabel mDressLv;        //衣服等级
    public UILabel mWeaponLv;       //武器等级
    public UILabel mShoesLv;        //鞋子等级
    public UILabel mEquipAtk;       //装备总攻击
    public UILabel mEquipHp;        //装备总生命

    /// <summary>
    /// 显示侠客装备 (强化回包后也由 HeroManager 调用)
    /// </summary>
    public void SetHeroEquipmentData(int _heroId)
    {
        iHeroId = _heroId;
        HeroData.HeroInfoData _info;
        if (!GetHeroData().m_HeroAllData.dHeroInfoDataMap.dHeroInfoData.TryGetValue(_heroId, out _info))
            return;
        int _atk = 0;
        int _hp = 0;
        // The totals count every piece in the map, including any key outside the four slots. An
        // empty map shows 0 and 0.
        foreach (int _key in _info.dHeroEquipmentDataMap.dHeroEquipmentData.Keys)
        {
            HeroData.HeroEquipmentData _equip = _info.dHeroEquipmentDataMap.dHeroEquipmentData[_key];
            _atk += _equip.iATK;
            _hp += _equip.iHP;
            // A slot absent from the map is not written, so its label keeps the text it had
            // before.
            switch (_key)
            {
                case (int)HeroData.HeroEquipID.HeroEquipID_Cap:
                    mCapLv.text = _equip.iLv.ToString();
                    break;
                case (int)HeroData.HeroEquipID.HeroEquipID_Dress:
                    mDressLv.text = _equip.iLv.ToString();
                    break;
                case (int)HeroData.HeroEquipID.HeroEquipID_Weapon:
                    mWeaponLv.text = _equip.iLv.ToString();
                    break;
                case (int)HeroData.HeroEquipID.HeroEquipID_Shoes:
                    mShoesLv.text = _equip.iLv.ToString();
                    break;
            }
        }
        mEquipAtk.text = _atk.ToString();
        mEquipHp.text = _hp.ToString();
    }

    //打开强化界面
    void OpenIntensify(int _equipId)
    {
        Client.ShowPanel("IntensifyUI");
        // IntensifyUI receives iHeroId, the hero this page last loaded, together with the slot
        // number passed by the click handler.
        Client.Find("IntensifyUI").GetComponent<IntensifyUI>().SetIntensifyData(iHeroId, _equipId);
    }

    public void ClickCap()
    {
        // Each slot handler differs only in the HeroEquipID slot it passes.
        OpenIntensify((int)HeroData.HeroEquipID.HeroEquipID_Cap);
    }

    public void ClickDress()
    {
        OpenIntensify((int)HeroData.HeroEquipID.HeroEquipID_Dress);
    }

    public void ClickWeapon()
    {
        OpenIntensify((int)HeroData.HeroEquipID.HeroEquipID_Weapon);
    }

    public void ClickShoes()
    {
        OpenIntensify((int)HeroData.HeroEquipID.HeroEquipID_Shoes);
    }
}
