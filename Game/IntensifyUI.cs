/*
 * Holds the hero key and slot number of the piece being strengthened. SetIntensifyData stores
 * them, then SetIndexShow(0) looks the piece up again, names it from its HEROEQUIP row and hands
 * it to the intensifyUIFunUI panel.
 */
using UnityEngine;

/// <summary>
/// 装备强化界面: 显示一个侠客的一件装备, 强化面板为 intensifyUIFunUI
/// </summary>
public class IntensifyUI : MonoBehaviour
{
    public intensifyUIFunUI mIntensifyFun;  //强化面板
    public UILabel mEquipName;              //装备名称

    private int iHeroId = 0;
    private int iEquipId = 0;               //装备位 1帽子 2衣服 3武器 4鞋子

    HeroData GetHeroData()
    {
        return Client.GetUser().GetUserData().GetHeroData();
    }

    /// <summary>
    /// 装备页点击装备时设置
    /// </summary>
    public void SetIntensifyData(int _heroId, int _equipId)
    {
        iHeroId = _heroId;
        iEquipId = _equipId;
        SetIndexShow(0);
    }

    HeroData.HeroEquipmentData GetEquipData()
    {
        HeroData.HeroInfoData _info;
        if (!GetHeroData().m_HeroAllData.dHeroInfoDataMap.dHeroInfoData.TryGetValue(iHeroId, out _info))
            return null;
        HeroData.HeroEquipmentData _equip;
        // Returns null when the hero or the slot is missing.
        _info.dHeroEquipmentDataMap.dHeroEquipmentData.TryGetValue(iEquipId, out _equip);
        return _equip;
    }

    /// <summary>
    /// 0: 显示强化面板并按当前装备数据刷新; 其他: 隐藏强化面板
    /// </summary>
    public void SetIndexShow(int _index)
    {
        switch (_index)
        {
            case 0:
                HeroData.HeroEquipmentData _equip = GetEquipData();
                // With no piece or no name row, the name label keeps its old text. The panel is
                // still shown and gets _equip even when it is null.
                if (_equip != null)
                {
                    UnityXmlNote _note = Client.GetDB().HEROEQUIP.Get(_equip.GetConfigID());
                    if (_note != null)
                    {
                        mEquipName.text = Client.GetLanguageById(_note.GetInt("NameID"));
                    }
                }
                mIntensifyFun.SetShow();
                mIntensifyFun.SetIntensifyData(iHeroId, _equip);
                break;
            // Any other index only hides the strengthening panel.
            default:
                mIntensifyFun.SetHide();
                break;
        }
    }

    //关闭界面
    public void ClickClose()
    {
        Client.HidePanel("IntensifyUI");
    }
}
