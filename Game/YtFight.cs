/*
 * Runs one combat unit on a scene object. It owns an AI, a logic state machine and a render state
 * machine, and it routes damage, healing, loot, pathfinding and death between them and the fight
 * manager reached through its FightData. Awake builds the AI from the virtual GetAIType and
 * registers this unit with all three helpers. InitFight must then be called with the unit's
 * FightData before the unit is usable, since nearly every method reads that data. Hits flow
 * OnSureHit, then BeHit or BeTreat, then SubLife and SubResource, and at zero life Dead.
 */
using System;
using System.Collections;
using UnityEngine;

public class YtFight : MonoBehaviour
{
    /// <summary>
    /// Created in Awake by GetAIType; the base version returns null, so only subclasses that
    /// override it get an AI.
    /// </summary>
    protected YtAI m_pAI;
    protected YtFSM m_pFSM = new YtFSM();
    /// <summary>
    /// Not created here; each subclass assigns its own render state machine before calling
    /// base.Awake, which registers it.
    /// </summary>
    protected YtRenderFSM m_pRenderFSM;
    protected ArrayList m_lCurPath = new ArrayList();
    protected FightData m_FightData = new FightData();
    protected BuildTopInfo m_pBuildTopInfo;
    /// <summary>
    /// Becomes true on the first BeHit and is never reset here; until then IsFullLife reports
    /// false.
    /// </summary>
    protected bool m_bBeSubLife;
    /// <summary>
    /// Holds the original grid start when FindPath had to move the start onto a walkable cell.
    /// OnFindPathEnd appends it to the next non-empty path and clears it; it is null when unused.
    /// </summary>
    protected Point FindPathOutSizePos;
    public YtFight()
    {
        
    }

    /// <summary>
    /// Must run after Awake, which created m_pAI and the render state machine. It loads the AI from
    /// the definition id, registers with the fight manager, starts rendering and then starts the AI
    /// through OnStart.
    /// </summary>
    public virtual YtFight InitFight(System.Object fightData)
    {
        m_pBuildTopInfo = GetComponentInChildren<BuildTopInfo>();
        m_FightData = (FightData)fightData;
        m_pAI.Init(m_FightData.GetFightBaseData().i64DefID);
        GetFightData().GetFightMgr().AddYtFight(this);
        m_pRenderFSM.Start();
        OnStart();
        return this;
    }

    public virtual void Awake()
    {
        m_pAI = GetAIType();
        m_pFSM.ReigsterFight(this);
        m_pAI.ReigsterFight(this);
        m_pRenderFSM.ReigsterFight(this);
    }

    /// <summary>
    /// Each helper is null-checked because OnDestroy sets them all to null.
    /// </summary>
    public virtual void Update()
    {
        if (m_pAI != null)
        {
            m_pAI.Update();
        }
        if (m_pFSM != null)
        {
            m_pFSM.Update();
        }
        if (m_pRenderFSM != null)
        {
            m_pRenderFSM.Update();
        }
    }

    public virtual YtAI GetAIType()
    {
        return null;
    }

    public YtAI GetAI()
    {
        return m_pAI;
    }

    public YtFSM GetFSM()
    {
        return m_pFSM;
    }

    public YtRenderFSM GetRenderFSM()
    {
        return m_pRenderFSM;
    }

    public FightData GetFightData()
    {
        return m_FightData;
    }

    public BuildTopInfo GetTopInfo()
    {
        return m_pBuildTopInfo;
    }
    public int GetFightId()
    {
        return GetFightData().GetFightId();
    }

    /// <summary>
    /// Any group other than the attack group is treated as defence, so its enemy is the attack
    /// group.
    /// </summary>
    public int GetEnemyGroup()
    {
        int iEnemyGroup;
        if (GetGroup() == (int)FightSpaceManager.ENFIGHTGROUP.ENFIGHTGROUP_ATTCK)
        {
            iEnemyGroup = (int)FightSpaceManager.ENFIGHTGROUP.ENFIGHTGROUP_DEF;
        }
        else
        {
            iEnemyGroup = (int)FightSpaceManager.ENFIGHTGROUP.ENFIGHTGROUP_ATTCK;
        }
        return iEnemyGroup;
    }

    public void SetCurPath(ArrayList pList)
    {
        m_lCurPath = pList;
    }

    public ArrayList GetCurPath()
    {
        return m_lCurPath;
    }

    public Vector3 GetPos()
    {
        return GetFightData().GetFightBaseData().vPos;
    }

    public int GetFighterType()
    {
        return GetFightData().GetFighterType();
    }

    public int GetAllElixir()
    {
        return GetFightData().GetFightBaseData().iAllElixir;
    }
    public int GetAllGold()
    {
        return GetFightData().GetFightBaseData().iAllGold;
    }

    public void SetPos(Vector3 vPos)
    {
        GetFightData().UpdatePos(vPos);
    }
    public Int64 GetDefId()
    {
        return GetFightData().GetFightBaseData().i64DefID;
    }

    public BuildWall GetBuildWall()
    {
        return GetFightData().GetFightMgr().GetBuildWall();
    }

    public float GetDistance(YtFight pFight)
    {
        return GetFightData().GetFightMgr().GetDistance(this, pFight);
    }

    /// <summary>
    /// Converts the world position to an A* grid point, sized by the AI's own width and landing
    /// width.
    /// </summary>
    public virtual Point PosToAStarUntil()
    {
        return GetFightData().GetFightMgr().PosToAStarUntil(GetPos(), GetAI().GetItSelfWidth(), GetAI().GetLandWidth());
    }

    /// <summary>
    /// Plans a route to pFight's grid cell, with both ends first adjusted by the map manager.
    /// Flying units, and units already on the target cell, get a direct two-point path delivered at
    /// once. Other units hand the request to the fight manager by fight id, and this method returns
    /// no result.
    /// </summary>
    public virtual void FindPath(YtFight pFight)
    {
        Point pFinalPoint = pFight.PosToAStarUntil();
        Point pStartPoint = PosToAStarUntil();
        int iIsFlying = GetFightData().GetIsFlying();
        ArrayList pPath = new ArrayList();
        Point pActivityPoint = GetFightManager().GetMapManger().CheckAStarArea(pStartPoint);//判断自身是不是在不能移动的地方
        if (pActivityPoint != null)
        {
            FindPathOutSizePos = pStartPoint;
            pStartPoint = pActivityPoint;
        }
        else
        {
            FindPathOutSizePos = null;
        }
	    // Each end is adjusted against the other; the second call uses the already-adjusted start.
	    pStartPoint = GetFightManager().GetMapManger().GetPathEndPoint(pFinalPoint, pStartPoint, 1);
        pFinalPoint = GetFightManager().GetMapManger().GetPathEndPoint(pStartPoint, pFinalPoint, 1);
        if (iIsFlying == 1 || pStartPoint.EualsMe(pFinalPoint))//是路线或飞行者
        {
            // Two-point paths put the destination first and the start last.
            pPath.Add(pFinalPoint);
            pPath.Add(pStartPoint);
            OnFindPathEnd(pPath);
            return;
        }
        GetFightManager().FindPath(GetFightId(), pStartPoint, pFinalPoint);
    }

    public virtual void FindPath(Point pPoint)
    {

    }

    /// <summary>
    /// An empty path means the target is unreachable, and there are three cases. With no target,
    /// the empty path goes to the AI. With a wall target, a straight two-point path lets the unit
    /// walk up to the wall. Otherwise a wall is picked as the new target and pathing restarts
    /// toward it.
    /// </summary>
    public virtual void OnFindPathEnd(ArrayList aPath)
    {
        if (aPath == null || aPath.Count == 0)
        {
            YtFight pTargertFight = GetAI().GetCurTarget();
            if (pTargertFight == null || Client.GetBuildType(pTargertFight.GetDefId(), true) == (int)FigthActorType.FIGHT_BUILD_WALD)
            {
                if (pTargertFight == null)
                {
                    GetAI().OnFindPathEnd(aPath);
                    return;
                }
                Point pFinalPoint = pTargertFight.PosToAStarUntil();
                Point pStartPoint = PosToAStarUntil();
                ArrayList PathList = new ArrayList();
                PathList.Add(pFinalPoint);
                PathList.Add(pStartPoint);
                GetAI().OnFindPathEnd(PathList);
                return;
            }
            YtFight pWall = GetBuildWall().GetTargetWall(this, pTargertFight);//找到要攻击的墙
            GetAI().SetCurTarget(pWall);
            FindPath(pWall);
        }
        else
        {
            // The saved blocked start cell is appended once and cleared, so a later path does not
            // reuse it.
            if (FindPathOutSizePos != null)
            {
                aPath.Add(FindPathOutSizePos);
                FindPathOutSizePos = null;
            }
            GetAI().OnFindPathEnd(aPath);
        }
    }

    /// <summary>
    /// Only units currently targeting a wall pass the wall's death on to their AI.
    /// </summary>
    public void OnWallDead()
    {
        if (GetAI().GetCurTarget() != null)
        {
            if (Client.GetBuildType(GetAI().GetCurTarget().GetDefId(), true) == (int)FigthActorType.FIGHT_BUILD_WALD)
            {
                GetAI().OnWallDead();
            }
        }
    }

    public ArrayList GetRangeFightByGroup(YtFight pFight, int iRange)
    {
        return GetFightData().GetFightMgr().GetRangeFightByGroup(pFight, iRange);
    }

    /// <summary>
    /// Healing modes search the unit's own group and every other mode searches the enemy group. The
    /// AI's wall-removal setting is passed through.
    /// </summary>
    public YtFight GetRangeFightByGroup(ArrayList aFavoiteList)
    {
        YtFight pFight = null;
        int iAttckMode = GetAI().GetAttackMode();
        if (iAttckMode == (int)FightSpaceManager.ATTCETMODE.FIGHT_TREAT_RANGE || iAttckMode == (int)FightSpaceManager.ATTCETMODE.FIGHT_TREAT)
        {
            pFight = GetFightData().GetFightMgr().GetRangeFightByGroup(this, aFavoiteList, GetGroup(), GetAI().GetRemoveWall());
        }
        else
        {
            pFight = GetFightData().GetFightMgr().GetRangeFightByGroup(this, aFavoiteList, GetEnemyGroup(), GetAI().GetRemoveWall());
        }
        return pFight;
    }

    public virtual MapManager GetMapManager()
    {
        return GetFightData().GetFightMgr().GetMapManger();
    }

    public FightManager GetFightManager()
    {
        return GetFightData().GetFightMgr();
    }

    public BulidManager GetBuildManger()
    {
        return GetFightData().GetBuildMgr();
    }

    public virtual void OnStart()
    {
        m_pAI.Start();
    }

    public virtual void OnFilsh()
    {
        m_pAI.Stop();
    }

    public virtual void OnDestroy()
    {
        m_pAI.Clear();
        m_pFSM.Clear();
        m_pRenderFSM.Clear();
        m_FightData = null;
        m_pAI = null;
        m_pFSM = null;
        m_pRenderFSM = null;
        m_pBuildTopInfo = null;
    }

    /// <summary>
    /// A healer at full life declines any target; otherwise the fight manager decides.
    /// </summary>
    public virtual bool CheckYtFight(YtFight pFight)
    {
        if(IsTreatModel() && IsFullLife())
			{
				return false;
			}
        return GetFightData().GetFightMgr().CheckYtFight(pFight);
    }

    public GameObject GetGameObject()
    {
        return GetFightData().GetGameObject();
    }

    public void SetAttribute(int iAttack)
    {
        GetFightData().SetAttack(iAttack);
    }

    public virtual void SetGroup(int iGroup)
    {
        GetFightData().SetGroup(iGroup);
    }

    public virtual int GetGroup()
    {
        return GetFightData().GetGroup();
    }

    public virtual int GetLife()
    {
        return GetFightData().GetLife();
    }

    /// <summary>
    /// Preferred targets take the AI's damage multiplier: attack 20 with multiplier 3 gives 60
    /// against a fighter in the favourite list.
    /// </summary>
    public virtual int GetAttack(YtFight pFight)
    {
        int iAttack = GetFightData().GetAttack();
        
        if (GetFightManager().IsFavoite(GetAI().GetFavoriteList(), pFight))
        {
            iAttack *= GetAI().GetPreferedTargetDamageMod();
        }
        return iAttack;
    }

    public virtual void Hit(YtFight pFight)
    {
        GetRenderFSM().OnHit(pFight);
    }

    public bool IsTreatModel()
    {
        int iAttMode = GetAI().GetAttackMode();
        if (iAttMode == (int)FightSpaceManager.ATTCETMODE.FIGHT_TREAT_RANGE || iAttMode == (int)FightSpaceManager.ATTCETMODE.FIGHT_TREAT)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Reports false until the unit has been hit once, so a healer that was never hit still passes
    /// CheckYtFight's full-life test.
    /// </summary>
    public bool IsFullLife()
    {
        if(!m_bBeSubLife)
        {
            return false;
        }
        return (GetLife() >= GetFightData().GetAllLife());
    }

    /// <summary>
    /// Single-target overload that aims at the target's current position.
    /// </summary>
    public virtual void OnSureHit(YtFight pFight)
    {
        OnSureHit(pFight, pFight.GetPos());
    }

    /// <summary>
    /// Applies the effect on impact. Area damage and area healing reach every fighter the fight
    /// manager finds within the AI's damage radius of vEndPos; the single modes affect only pFight.
    /// </summary>
    public void OnSureHit(YtFight pFight, Vector3 vEndPos)
    {
        int iAttMode = GetAI().GetAttackMode();
        if (iAttMode == (int)FightSpaceManager.ATTCETMODE.FIGHT_RANGE)
        {
            ArrayList aFights = GetFightData().GetFightMgr().GetRangeFightByGroup(pFight, GetAI().GetDamageRadius(), vEndPos);
            for (int i = 0; i < aFights.Count; i++)
            {
                YtFight pFgihter = (YtFight)aFights[i];
                pFgihter.BeHit(this);
            }
        }
        else if (iAttMode == (int)FightSpaceManager.ATTCETMODE.FIGHT_TREAT_RANGE)
        {
            ArrayList aFights = GetFightData().GetFightMgr().GetRangeFightByGroup(pFight, GetAI().GetDamageRadius(), vEndPos);
            for (int i = 0; i < aFights.Count; i++)
            {
                YtFight pFgihter = (YtFight)aFights[i];
                pFgihter.BeTreat(this);
            }
        }
        else if (iAttMode == (int)FightSpaceManager.ATTCETMODE.FIGHT_TREAT)
        {
            pFight.BeTreat(this);
        }
        else
        {
            pFight.BeHit(this);
        }
    }

    /// <summary>
    /// Subtracting the full maximum life brings life to zero or below, so the unit dies through the
    /// usual SubLife path and pays its loot.
    /// </summary>
    public virtual void KillSelf()
    {
        SubLife(GetFightData().GetAllLife());
    }

    /// <summary>
    /// Positive values damage and negative values heal. Dead units ignore further changes, and
    /// healing above the maximum is clamped back to it.
    /// </summary>
    public virtual void SubLife(int iLife)
    {
		if (GetFightData().GetDead() == (int)FightSpaceManager.FIGHTISDEAD.TRUE)
		{
			return;
		}
        GetFightData().SubLife(iLife);
        GetRenderFSM().OnSubLife(iLife);
		if (m_pBuildTopInfo != null)
		{
			m_pBuildTopInfo.SetLife(GetLife(), GetFightData().GetAllLife(), GetGroup());
		}
        // Only healing can lift life past the maximum, so this caps it.
        if (GetLife() >= GetFightData().GetAllLife())
        {
            GetFightData().SetLife(GetFightData().GetAllLife());
        }
        if (GetFightData().GetLife() <= 0)
        {
            // On death the remaining stores are handed over in full regardless of the damage
            // amount, before Dead can end the fight and report the loot.
            SubResource(iLife, true);
            Dead();
        }
        else
        {
            SubResource(iLife, false);
        }
    }

    /// <summary>
    /// The damage comes from the attacker's GetAttack against this unit, so preferred-target
    /// bonuses apply.
    /// </summary>
    public virtual void BeHit(YtFight pFight)
    {
        if(!m_bBeSubLife)
        {
            m_bBeSubLife = true;
        }
        int iAttrtion = pFight.GetAttack(this);
        SubLife(iAttrtion);
        GetRenderFSM().OnBeHit(pFight);
    }

    public virtual void BeTreat(YtFight pFight)
    {
        // Healers do not accept healing themselves.
        if (IsTreatModel())
        {
            return;
        }
        int iAttrtion = pFight.GetAttack(this);
        // The healer's attack value is the heal amount, negated so that SubLife adds it.
        SubLife(-iAttrtion);
        GetRenderFSM().OnBeTreat(pFight);
    }

    /// <summary>
    /// Pays out this unit's stored elixir and gold through the fight manager. While alive, each
    /// point of damage pays the integer share of the store per life point. For example, 1000 gold
    /// over 400 life gives 2 per point, so 50 damage pays 100. Payment is skipped once the paid
    /// counter reaches the store. On death, the unpaid remainder is paid and the counters are set
    /// to the full totals.
    /// </summary>
    public virtual void SubResource(int iAtt,bool bIsDead)
    {
        int iAllElixir = GetFightData().GetFightBaseData().iAllElixir;
        int iAllGold = GetFightData().GetFightBaseData().iAllGold;

        if (bIsDead == false)
        {
           if (iAllElixir > 0 && iAllElixir > GetFightData().GetFightBaseData().iElixir)
           {
               // This is integer division, so a store smaller than the maximum life yields 0 per
               // point and pays nothing until death.
               int iOneLifeElixir = GetAllElixir() / GetFightData().GetAllLife();
               int iGainElixir = iOneLifeElixir * iAtt;
               GetFightData().GetFightBaseData().iElixir += iGainElixir;
               GetFightData().GetFightMgr().OnGainElixir(iGainElixir);
           }
        
           if (iAllGold > 0 && iAllGold > GetFightData().GetFightBaseData().iGold)
           {
               int iOneLifeGlod = GetAllGold() / GetFightData().GetAllLife();
               int iGainGold = iOneLifeGlod * iAtt;
               GetFightData().GetFightBaseData().iGold += iGainGold;
               GetFightData().GetFightMgr().OnGainGold(iGainGold);
           }
        }
        else
        {
            if (iAllElixir > 0)
            {
                // Pays only what earlier hits have not already paid.
                GetFightData().GetFightMgr().OnGainElixir(iAllElixir - GetFightData().GetFightBaseData().iElixir);
                GetFightData().GetFightBaseData().iElixir = iAllElixir;
            }
            if (iAllGold > 0)
            {
                GetFightData().GetFightMgr().OnGainGold(iAllGold - GetFightData().GetFightBaseData().iGold);
                GetFightData().GetFightBaseData().iGold = iAllGold;
            }
        }

    }

    /// <summary>
    /// The dead flag is set before the fight manager is told, so any later SubLife returns early.
    /// </summary>
    public virtual void Dead()
    {
        GetAI().Leave();
        GetFightData().SetDead((int)FightSpaceManager.FIGHTISDEAD.TRUE);
        GetRenderFSM().OnDead();
        GetFightData().GetFightMgr().OnFighterDead(this);
    }

    /// <summary>
    /// Base units never attack; subclasses provide the range checks.
    /// </summary>
    public virtual bool InAttackRange(YtFight pFight)
    {
        return false;
    }

    /// <summary>
    /// Base units accept enemies at any distance.
    /// </summary>
    public virtual bool InFindEnemyRange(YtFight pFight)
    {
        return true;
    }
}
