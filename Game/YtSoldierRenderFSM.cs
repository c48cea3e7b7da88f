/*
 * Presents a soldier. On Start it loads the unit's definition row from the character table and
 * reads every effect clip name from it. An attack launches a projectile effect whose arrival calls
 * OnHitEffectEnd; if no attack effect is configured, it calls OnHitEffectEnd at once.
 * OnHitEffectEnd applies the real hit through OnSureHit, so damage lands when the projectile
 * arrives, not when the attack starts.
 */
using UnityEngine;

public class YtSoldierRenderFSM : YtRenderFSM
{
    private UnityXmlNote m_pXmlNode;

    public YtSoldierRenderFSM()
    {
        
    }

    public override void Start()
    {
        base.Start();
        // GetEffectName and the fly type both read this row, so Start must run before any effect
        // is played.
        m_pXmlNode = Client.GetDB().CHARACTERSR.Get(m_pFight.GetDefId());
    }

    public override void OnIdle()
    {
        m_pFight.GetGameObject().SendMessage("OnIdle");
        base.OnIdle();
    }

    public override void OnHit(YtFight pFight)
    {
        base.OnHit(pFight);
        string sAttackName = GetEffectName(YtRenderFSM.EffectName.ONHIT);
        Vector3 vTargertPos = pFight.GetTopInfo().GetBeHitEffectPosTrans().position;
        if (!string.IsNullOrEmpty(sAttackName))
        {
            int iFlyType = m_pXmlNode.GetInt(EffectName.EFFECTFLYTYPE);
            PlayAniAttackEffect(GetEffectName(YtRenderFSM.EffectName.ONHIT), vTargertPos, m_pFight.GetAI().GetAttackSpeed(), iFlyType,
                new Parabola.FlyCompleteDelegate(OnHitEffectEnd),pFight);
        }
        else
        {
            OnHitEffectEnd(pFight, vTargertPos);
        }
    }

    public override void OnBeHit(YtFight pFight)
    {
        base.OnBeHit(pFight);
        PlaySoliderEffect(GetEffectName(YtRenderFSM.EffectName.BEHIT));
    }

    public override void OnBeTreat(YtFight pFight)
    {
        base.OnBeTreat(pFight);
        PlaySoliderEffect(GetEffectName(YtRenderFSM.EffectName.ONBETREAT));
    }

    /// <summary>
    /// Ignores a null target. Otherwise it deals the hit at the impact point and plays the
    /// follow-up effect there under the fight game object.
    /// </summary>
    public void OnHitEffectEnd(YtFight pFight, Vector3 vEndPos)
    {
        if (pFight != null)
        {
            m_pFight.OnSureHit(pFight, vEndPos);
            PlaySoliderEffect(GetEffectName(YtRenderFSM.EffectName.ONHITNEXT), Client.GetFightGame(), vEndPos);
        }
    }

    public override void OnDead()
    {
        base.OnDead();
        Vector3 vPos = Vector3.zero;
        // The destroy effect sits at the local origin of the unit's own object.
        PlaySoliderEffect(GetEffectName(YtRenderFSM.EffectName.DESTROY), m_pFight.GetGameObject(), vPos);
    }

    public override void OnWalk()
    {
        base.OnWalk();
        m_pFight.GetGameObject().SendMessage("OnWalk");
    }

    public override string GetEffectName(string sEffectName)
    {
        base.GetEffectName(sEffectName);
        return m_pXmlNode.GetString(sEffectName);
    }

    /// <summary>
    /// Plays at the top info's be-hit local position, parented to the top info.
    /// </summary>
    private void PlaySoliderEffect(string sEffectName)
    {
        Vector3 vPos = m_pFight.GetTopInfo().GetBeHitEffectPosTrans().localPosition;
        PlayAniEffect(sEffectName, vPos, m_pFight.GetTopInfo().gameObject,null);
    }

    private void PlaySoliderEffect(string sEffectName, Vector3 vPos)
    {
        PlayAniEffect(sEffectName, vPos, m_pFight.GetTopInfo().gameObject,null);
    }

    private void PlaySoliderEffect(string sEffectName, GameObject gGo, Vector3 vPos)
    {
        PlayAniEffect(sEffectName, vPos, gGo,null);
    }

    private void PlaySoliderEffect(string sEffectName, tk2dAnimatedSprite.AnimationCompleteDelegate needCallBack)
    {
        Vector3 vPos = m_pFight.GetTopInfo().GetBeHitEffectPosTrans().localPosition;
        PlayAniEffect(sEffectName, vPos, m_pFight.GetTopInfo().gameObject, needCallBack);
    }

}
