/*
 * Runs an attacking soldier. It supplies the soldier AI and render state machine, widens its
 * attack reach by the size of its current target, and limits enemy search to the AI's wander
 * range.
 */
using UnityEngine;

public class YtFightSoldier : YtFight
{
	public YtFightSoldier():base()
	{
	}

	public override void Awake()
	{
		m_pRenderFSM = new YtSoldierRenderFSM();
		base.Awake();
	}

    public override YtAI GetAIType()
    {
        return new YtSoldierAI();
    }

    public override bool InAttackRange(YtFight pFight)
    {
        float fDistance = GetDistance(pFight);
        float fMinRange = GetAI().GetMinAttAckRange();
        float fAttackRange = GetAI().GetAttackRange();
        YtFight pTargetFight = GetAI().GetCurTarget();
        // Reach grows by half the current target's width in map units. For example, range 3 plus
        // width 2 at 1.5 per unit gives 4.5. The width comes from the AI's current target, not
        // from pFight.
        if(pTargetFight != null && fAttackRange > 0.0f)
        {
            fAttackRange += pTargetFight.GetAI().GetItSelfWidth() * GetFightManager().GetMapManger().mOpUntilX * 0.5f;
        }
        if (fMinRange <= 0f || fDistance >= fMinRange)
        {
            if (fAttackRange <= 0f || fDistance <= fAttackRange)
            {
                return true;
            }
        }
        return false;
    }

    public override bool InFindEnemyRange(YtFight pFight)
    {
        // Zero or negative wander range accepts any fighter; otherwise only fighters within that
        // distance pass.
        return (GetAI().GetWanderRange() <= 0 || GetDistance(pFight) <= GetAI().GetWanderRange());
    }

}
