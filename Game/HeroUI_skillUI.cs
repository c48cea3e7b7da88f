/*
 * Shows the four skill slots named by the hero's HERO row. A slot is filled only when the hero's
 * own skill map holds that skill, and its cost is the ConsumeGold of the skill's current-level
 * row. A click asks, through a confirmation tip, to raise that slot's skill.
 */
using UnityEngine;

/// <summary>
/// 侠客技能页: 侠客表 Skill1..Skill4 四个技能的名字, 等级, 升级花费; 点击技能升级
/// </summary>
public class HeroUI_skillUI : HeroUI_page
{
    public UILabel[] mSkillName;    //技能名字 (4个)
    public UILabel[] mSkillLv;      //技能等级 (4个)
    public UILabel[] mSkillCost;    //升级花费 (4个)

    /// <summary>
    /// Kept per slot so each click knows which skill and cost belong to its button.
    /// </summary>
    private int[] iSkillId = new int[4];     //技能ID, 0为空位
    private int[] iSkillCost = new int[4];   //升级花费

    /// <summary>
    /// 显示侠客技能 (技能升级回包后也由 HeroManager 调用)
    /// </summary>
    public void SetHeroSkill(int _heroId)
    {
        iHeroId = _heroId;
        HeroData.HeroInfoData _info;
        if (!GetHeroData().m_HeroAllData.dHeroInfoDataMap.dHeroInfoData.TryGetValue(_heroId, out _info))
            return;
        UnityXmlNote _note = Client.GetDB().HERO.Get(_info.dSaveData.iDefID);
        if (_note == null)
            return;
        for (int i = 0; i < 4; i++)
        {
            int _skillId = _note.GetInt("Skill" + (i + 1));
            // Each slot is reset before the lookup, so an empty slot clears the previous hero's
            // skill, level and cost.
            iSkillId[i] = 0;
            iSkillCost[i] = 0;
            string _name = string.Empty;
            int _lv = 0;
            HeroData.HeroSkillData _skill;
            // 侠客没有的技能为空位
            if (_skillId > 0 && _info.dHeroSkillDataMap.dHeroSkillData.TryGetValue(_skillId, out _skill))
            {
                iSkillId[i] = _skillId;
                _lv = _skill.iLv;
                // 技能表ID = 技能ID*100+等级
                UnityXmlNote _skillNote = Client.GetDB().HEROSKILL.Get(_skill.GetSkillConfigID());
                if (_skillNote != null)
                {
                    _name = Client.GetLanguageById(_skillNote.GetInt("SkillNameID"));
                    iSkillCost[i] = _skillNote.GetInt("ConsumeGold");
                }
            }
            mSkillName[i].text = _name;
            mSkillLv[i].text = _lv.ToString();
            mSkillCost[i].text = iSkillCost[i].ToString();
        }
    }

    /// <summary>
    /// 升级技能: 提示10050确认后 MsgTipCallBackDef.StudySkill 读 iNowShowHeroId 和 iStudySkillId
    /// </summary>
    void StudySkill(int _index)
    {
        // An empty slot, id 0, ignores the click.
        if (iSkillId[_index] < 1)
            return;
        mHeroManager.iNowShowHeroId = iHeroId;
        // Hero and skill are placed on HeroManager before the tip opens, since its confirmation
        // reads them from there; the cost travels with the message.
        mHeroManager.iStudySkillId = iSkillId[_index];
        Client.GetUI().SendMessage("ShowStudyHeroSkill", iSkillCost[_index]);
    }

    public void ClickSkill1()
    {
        StudySkill(0);
    }

    public void ClickSkill2()
    {
        StudySkill(1);
    }

    public void ClickSkill3()
    {
        StudySkill(2);
    }

    public void ClickSkill4()
    {
        StudySkill(3);
    }
}
