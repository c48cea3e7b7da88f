/*
 * Runs a soldier on the home base. It registers with the build manager instead of the fight
 * manager and uses that manager's map for grid conversion and for pathfinding toward a given
 * point. Its InitFight leaves the top-info reference unset, so SubLife skips the life bar.
 * CheckYtFight accepts every candidate.
 */
using System;
using System.Collections;
using UnityEngine;

public class YtFightHomeSoldier : YtFight
{
	public YtFightHomeSoldier():base()
	{
	}

    public override YtFight InitFight(System.Object fightData)
    {
        m_FightData = (FightData)fightData;
        m_pAI.Init(m_FightData.GetFightBaseData().i64DefID);
        GetFightData().GetBuildMgr().AddYtFight(this);
        m_pRenderFSM.Start();
        OnStart();
        return this;
    }

	public override void Awake()
	{
		m_pRenderFSM = new YtSoldierRenderFSM();
		base.Awake();
	}

    public override bool CheckYtFight(YtFight pFight)
    {
        return true;
    }

    public override MapManager GetMapManager()
    {
        return GetBuildManger().GetMapManger();
    }


    public override Point PosToAStarUntil()
    {
        return GetBuildManger().GetMapManger().PosToAStarUntil(GetPos(), GetAI().GetItSelfWidth(), GetAI().GetLandWidth());
    }

    public override YtAI GetAIType()
    {
        return new YtHomeSoldierAI();
    }

    /// <summary>
    /// Follows the base FindPath steps with two differences: endpoint adjustment uses mode 0, and
    /// only flying units get the direct two-point path. A unit already on the target cell still
    /// goes to the build manager.
    /// </summary>
    public override void FindPath(Point pPoint)
    {
        Point pFinalPoint = pPoint;
        Point pStartPoint = PosToAStarUntil();
        int iIsFlying = GetFightData().GetIsFlying();
        ArrayList pPath = new ArrayList();
        Point pActivityPoint = GetBuildManger().GetMapManger().CheckAStarArea(pStartPoint);//判断自身是不是在不能移动的地方
        if (pActivityPoint != null)
        {
            FindPathOutSizePos = pStartPoint;
            pStartPoint = pActivityPoint;
        }
        else
        {
            FindPathOutSizePos = null;
        }
        pStartPoint = GetBuildManger().GetMapManger().GetPathEndPoint(pFinalPoint, pStartPoint, 0);
        pFinalPoint = GetBuildManger().GetMapManger().GetPathEndPoint(pStartPoint, pFinalPoint, 0);
        if (iIsFlying == 1)
        {
            pPath.Add(pFinalPoint);
            pPath.Add(pStartPoint);
            OnFindPathEnd(pPath);
            return;
        }
        GetBuildManger().FindPath(GetFightId(), pStartPoint, pFinalPoint);
    }


}
