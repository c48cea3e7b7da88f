/*
 * Runs a building unit. It supplies the building AI and render state machine and allows both
 * attacking and enemy search only within a distance band.
 */
using UnityEngine;

public class YtFightBuild : YtFight
{
	public YtFightBuild():base()
	{
	}

	public override void Awake()
	{
		m_pRenderFSM = new YtBuildRenderFSM();
		base.Awake();
	}

    public override YtAI GetAIType()
    {
        return new YtBuildAI();
    }


    void Start()
    {
        m_pRenderFSM.Start();
    }

    /// <summary>
    /// A non-positive minimum or maximum disables that bound. With minimum 2 and maximum 6,
    /// distance 4 passes and distance 1 fails.
    /// </summary>
    public override bool InAttackRange(YtFight pFight)
    {
        float fDistance = GetDistance(pFight);
        float fMinRange = GetAI().GetMinAttAckRange();
        float fAttackRange = GetAI().GetAttackRange();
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
        return InAttackRange(pFight);
    }

}
