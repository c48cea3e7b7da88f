/*
 * Fills a read-only hero card from the HERO row of a definition id, not from an owned hero. Attack
 * and life are therefore the table's base values, with no level or equipment. Skill names come
 * from each skill's first-level HEROSKILL row.
 */
using UnityEngine;

/// <summary>
/// 侠客信息界面: 按侠客表显示一个侠客(defId)的名字, 职业, 攻击, 生命和技能
/// </summary>
public class HeroInfoUI : MonoBehaviour
{
    public UILabel mName;           //名字
    public UILabel mJob;            //职业
    public UILabel mAtk;            //攻击
    public UILabel mHp;             //生命
    public UILabel[] mSkillName;    //技能名字 (4个)

    /// <summary>
    /// iHeroId 为侠客表ID (CallHero_hero 的 defId)
    /// </summary>
    public void SetHeroData(int iHeroId)
    {
        // An unknown id returns at once and leaves every label as it was.
        UnityXmlNote _note = Client.GetDB().HERO.Get(iHeroId);
        if (_note == null)
            return;
        mName.text = Client.GetLanguageById(_note.GetInt("HeroID"));
        mJob.text = Client.GetHeroJob(_note.GetInt("Occupation"));
        mAtk.text = _note.GetInt("ATK").ToString();
        mHp.text = _note.GetInt("HP").ToString();
        for (int i = 0; i < 4; i++)
        {
            string _name = string.Empty;
            int _skillId = _note.GetInt("Skill" + (i + 1));
            if (_skillId > 0)
            {
                // 招募时技能为1级: 技能表ID = 技能ID*100+1
                UnityXmlNote _skillNote = Client.GetDB().HEROSKILL.Get(_skillId * 100 + 1);
                if (_skillNote != null)
                {
                    _name = Client.GetLanguageById(_skillNote.GetInt("SkillNameID"));
                }
            }
            // A slot with no skill id or no skill row gets an empty name, which clears the
            // previous hero's text. mSkillName needs at least four entries.
            mSkillName[i].text = _name;
        }
    }

    //关闭界面
    public void ClickClose()
    {
        Client.HidePanel("HeroInfoUI");
    }
}
