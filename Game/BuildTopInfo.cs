/*
 * Holder for the widgets over a building. BaseBuild calls Init with the def id and forwards life,
 * can-gain and full/wait updates here, which pass them on to the child components. It also
 * supplies anchor points for attack and hit effects.
 */
using UnityEngine;

public class BuildTopInfo : MonoBehaviour
{
    public BuildLife m_gBuildLife;              //生命条
    public BuildCanGain m_pCanGain;              //资源可以获取
    public BuildFullOrWait m_pFullOrWait;          //满仓库或者等待显示

    public Transform m_tAttEffectPos;               //攻击特效的位置点
    public Transform m_tBeHitEffectPos;              //受击特效的位置点

    private long m_i64DefId;

    public void Init(long i64Defid)
    {
        m_i64DefId = i64Defid;
        // Either child may be absent; each one present reads the table row itself.
        if (m_pFullOrWait != null)
        {
            m_pFullOrWait.Init(m_i64DefId);
        }

        if (m_pCanGain != null)
        {
            m_pCanGain.Init(m_i64DefId);
        }
    }

    public void SetLife(int iCurLife, int iMaxLife, int iColorType)
    {
        m_gBuildLife.SetLife(iCurLife, iMaxLife, iColorType);
    }

    public void OnCanGain(bool bCanGain)
    {
        if (m_pCanGain != null)
        {
            m_pCanGain.OnCanGain(bCanGain);
        }
    }

    public void OnFullOrWait(bool bIsFull)
    {
        if (m_pFullOrWait != null)
        {
            m_pFullOrWait.OnFullOrWait(bIsFull);
        }
    }

    /// <summary>
    /// 得到攻击特效位置，现在暂时找父对象
    /// </summary>
    /// <returns></returns>
    public Transform GetAttEffectPosTrans()
    {
        // Without an assigned anchor, the parent transform is used.
        if (m_tAttEffectPos != null)
        {
            return m_tAttEffectPos;
        }
        else
        {
            return transform.parent;
        }
    }

    /// <summary>
    /// 得到被击中特效位置，现在暂时找父对象
    /// </summary>
    /// <returns></returns>
    public Transform GetBeHitEffectPosTrans()
    {
        if (m_tBeHitEffectPos != null)
        {
            return m_tBeHitEffectPos;
        }
        else
        {
            return transform.parent;
        }
    }
}
