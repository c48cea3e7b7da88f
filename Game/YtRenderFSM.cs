/*
 * Turns a unit's combat events into SendMessage calls on its GameObject. It also spawns floating
 * life-change numbers and plays animated effects, including projectiles that get a Parabola
 * component and a completion delegate. ReigsterFight must bind the unit before any event method
 * runs, and Clear drops the unit and effect references.
 */
using System;
using UnityEngine;

public class YtRenderFSM
{
    /// <summary>
    /// Keys looked up in each unit's definition row to find its effect clip names.
    /// </summary>
    public struct EffectName
    {
        public const string EFFECTFLYTYPE = "EffectType";
        public const string DESTROY = "DestroyEffect";
        public const string ONHIT = "AttackEffect";
        public const string ONHITNEXT = "NextEffect";
        public const string BEHIT = "HitEffect";
        public const string ONBETREAT = "HpupEffect";

    }

	/// <summary>
	/// Used with m_pAinEffect so PlayAniEffect can skip restarting a clip that is still playing.
	/// </summary>
	private string m_sLastClipName=string.Empty;
    protected YtFight	m_pFight;
	private GameObject	m_gCurPlayEffect;
	private AinEffect	m_pAinEffect;
    /// <summary>
    /// Time of the last popup; it is zero until the first, so the first change always shows.
    /// </summary>
    private float m_fLastSubLifeTm;

    public YtRenderFSM()
    {

    }

    public void ReigsterFight(YtFight pFight)
    {
        m_pFight = pFight;
    }

    public virtual void Start()
    {

    }

    public void Update()
    {

    }

    public void Clear()
    {
        m_pFight = null;
		m_gCurPlayEffect=null;
		m_pAinEffect=null;
    }



    /// <summary>
    /// Shows at most one popup per 200 ms and drops changes inside that window. The colour index
    /// depends on group and sign: attack-group healing (negative) uses 0, attack-group damage uses
    /// 1, and other groups use 2 and 3.
    /// </summary>
    public void OnSubLife(int iLife)
    {
        if(m_fLastSubLifeTm > 0.0f && (Time.time - m_fLastSubLifeTm) * 1000.0f < 200.0f)
        {
            return;
        }

        if(m_pFight == null || m_pFight.GetTopInfo() == null)
        {
            return;
        }

        GameObject pNewGobj = Client.LoadPrefab(m_pFight.GetTopInfo().gameObject.transform, Client.GetResourceGainTextPath(), new Vector3(0.0f, 0.0f, 0.0f), m_pFight.GetTopInfo().gameObject.transform.rotation);

        pNewGobj.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
        Color theColor;
        FightManager pFightMgr = m_pFight.GetFightManager();
        if (m_pFight.GetGroup() == (int)FightSpaceManager.ENFIGHTGROUP.ENFIGHTGROUP_ATTCK)
        {
            if (iLife < 0)
            {
                theColor = pFightMgr.FightSubLifeColor[0];
            }
            else
            {
                theColor = pFightMgr.FightSubLifeColor[1];
            }
        }
        else
        {
            if (iLife < 0)
            {
                theColor = pFightMgr.FightSubLifeColor[2];
            }
            else
            {
                theColor = pFightMgr.FightSubLifeColor[3];
            }
        }

        pNewGobj.GetComponent<ResourceGainText>().Init(iLife, theColor);
        m_fLastSubLifeTm = Time.time;
    }

    public virtual void OnIdle()
    {
        
    }

    public virtual void OnHit(YtFight pFight)
    {
        m_pFight.GetGameObject().SendMessage("OnHit");
    }

    public virtual void OnAttack()
    {
        m_pFight.GetGameObject().SendMessage("OnAttack");
    }

    public virtual void OnBeHit(YtFight pFight)
    {
        m_pFight.GetGameObject().SendMessage("OnBeHit");
    }

    /// <summary>
    /// Healing sends the same "OnBeHit" message as damage.
    /// </summary>
    public virtual void OnBeTreat(YtFight pFight)
    {
        m_pFight.GetGameObject().SendMessage("OnBeHit");
    }

    public virtual void OnWalk()
    {

    }

    public virtual void OnDead()
    {
        m_pFight.GetGameObject().SendMessage("OnDead");
    }

    public virtual string GetEffectName(string sEffectName)
    {
        return string.Empty;
    }

    /// <summary>
    /// Spawns the effect at the top-info attack point under the fight game object. It then gives it
    /// a Parabola aimed at vEndPos, carrying the speed, fly type, target and completion delegate.
    /// Returns null when PlayAniEffect spawned nothing.
    /// </summary>
    public GameObject PlayAniAttackEffect(string sClipName, Vector3 vEndPos, float fFlaySpeed, int iFlyType, Parabola.FlyCompleteDelegate pFlyCompleteDelegate, YtFight pFight)
    {
        Vector3 vBeginPos = m_pFight.GetTopInfo().GetAttEffectPosTrans().position;
		GameObject pFlyG = PlayAniEffect(sClipName, vBeginPos, Client.GetFightGame(),null);
        if(pFlyG == null)
        {
            return null;
        }
        Parabola pFlyObj = pFlyG.AddComponent<Parabola>();
        pFlyObj.targetPosition = vEndPos;
        pFlyObj.m_pFight = pFight;
        pFlyObj.Speed = fFlaySpeed;
        pFlyObj.FlyType = iFlyType;
        pFlyObj.m_pFlyCompleteDelegate = pFlyCompleteDelegate;
        return pFlyG;
    }

	/// <summary>
	/// Returns null for an empty clip name, or when the same clip is still playing on the last
	/// effect. Otherwise it loads a new effect prefab under gParent, sets its local position and
	/// unit scale, optionally attaches the completion callback and starts the clip.
	/// </summary>
	public GameObject PlayAniEffect(string sClipName, Vector3 vPos,GameObject gParent,tk2dAnimatedSprite.AnimationCompleteDelegate needCallBack)
    {
        if(string.IsNullOrEmpty(sClipName))
        {
            return null;
        }

		if (m_pAinEffect != null && m_pAinEffect.m_AnimatedSprite.Playing && string.Equals (m_sLastClipName, sClipName)) {
			return null;
		}

        m_gCurPlayEffect = Client.LoadPrefab(gParent.transform, Client.GetAniEffectPath(), vPos, new Quaternion(0,0,0,0));
		m_pAinEffect = m_gCurPlayEffect.GetComponent<AinEffect> ();
        m_gCurPlayEffect.transform.localPosition = vPos;
        m_gCurPlayEffect.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

        if (needCallBack != null)
        {
			m_pAinEffect.m_AnimatedSprite.animationCompleteDelegate = needCallBack;
        }

        m_gCurPlayEffect.SendMessage("Play", sClipName);

		m_sLastClipName = sClipName;
		return m_gCurPlayEffect;
    }
}
