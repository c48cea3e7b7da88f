/*
 * Table of wall buildings keyed by logical cell. BaseBuild uses it to find neighbouring walls, and
 * GetTargetWall uses it to choose which wall a fighter should attack. BaseBuild adds and removes
 * entries while it marks and clears map cells, and only type 10 buildings are stored.
 */
using System.Collections.Generic;
using UnityEngine;

public class BuildWall
{
    /// <summary>
    /// Texture suffixes that BaseBuild.GetWallDirect picks from the neighbouring walls.
    /// </summary>
    public struct WallDirect
    {
        public const string NORMAL = "01";
        public const string LEFTUP = "03";
        public const string RIGHTUP = "02";
        public const string LEFTRIGHT = "04";
    }

    public const int MAXNOTICEATTACEDIS = 640;
    public Dictionary<int, BaseBuild> wallObjList = new Dictionary<int, BaseBuild>();

    private int GetBuildOpId(int x, int y)
    {
        // Packs a cell into one key: (3, 7) gives 3007. Keys stay distinct only while y is in
        // 0..999.
        return (x * 1000) + y;
    }

    /// <summary>
    /// 建造放置坐标后，刷新挂载对象表
    /// </summary>
    /// <param name="pBaseBuild"></param>
    /// <param name="iX"></param>
    /// <param name="iY"></param>
    public void OnBuildSetMapFlag(BaseBuild pBaseBuild, int iX, int iY)
    {
        if (Client.GetBuildType(pBaseBuild.GetBuildDefId(), true) != 10)
        {
            return;
        }

        // A second wall at the same cell replaces the first.
        int iOpId = GetBuildOpId(iX, iY);

        if (wallObjList.ContainsKey(iOpId))
        {
            wallObjList[iOpId] = pBaseBuild;
        }
        else
        {
            wallObjList.Add(iOpId, pBaseBuild);
        }

    }

    /// <summary>
    /// 建造清除坐标后，刷新挂载对象表
    /// </summary>
    /// <param name="pBaseBuild"></param>
    /// <param name="iX"></param>
    /// <param name="iY"></param>
    public void OnBuildClearMapFlag(BaseBuild pBaseBuild, int iX, int iY)
    {
        if (Client.GetBuildType(pBaseBuild.GetBuildDefId(), true) != 10)
        {
            return;
        }

        // The entry at the cell is removed whichever wall it holds.
        int iOpId = GetBuildOpId(iX, iY);

        if (wallObjList.ContainsKey(iOpId))
        {
            wallObjList.Remove(iOpId);
        }
    }

    /// <summary>
    /// 得到当前坐标的建筑物
    /// </summary>
    /// <param name="iX"></param>
    /// <param name="iY"></param>
    public BaseBuild GetWallByUntilPos(int iX, int iY)
    {
        // Returns null for an empty cell.
        int iOpId = GetBuildOpId(iX, iY);
        BaseBuild pBuild = null;

        if (wallObjList.TryGetValue(iOpId, out pBuild))
        {
            return pBuild;
        }

        return pBuild;
    }

    /// <summary>
    /// 找到当前移动的城墙该攻击的目标
    /// </summary>
    /// <param name="pFight"></param>
    /// <param name="pTarFight"></param>
    /// <returns></returns>
    public YtFight GetTargetWall(YtFight pFight, YtFight pTarFight)
    {
        // Among live walls with a YtFight, keeps the one with the shortest detour
        // pFight→wall→target that is also closer to pFight than the previous pick. A wall whose
        // detour equals the direct distance lies on the line between them and is taken at once.
        // From (0,0) to (10,0), a wall at (4,0) gives 4+6=10 and ends the search; a wall at (4,3)
        // gives 5+6.7=11.7.
        Vector3 pSelfPos = pFight.GetPos();
        Vector3 pTargetPos = pTarFight.GetPos();
        YtFight pTargetWall = null;

        float fOldDis = Vector3.Distance(pSelfPos, pTargetPos);
        float fCurMax = -1;
        float fCurMin = -1;

        foreach (var item in wallObjList.Values)
        {
            if (item == null)
            {
                continue;
            }

            YtFight pOtherWall = item.gameObject.GetComponent<YtFight>();
            
            if (pOtherWall == null || pOtherWall.GetFightData().GetDead() == 1)
            {
                continue;
            }

            Vector3 pWallPos = pOtherWall.GetPos();

            var fGetDis = Vector3.Distance(pSelfPos, pWallPos);
            var fTotalDis = fGetDis + Vector3.Distance(pTargetPos, pWallPos);

            if (fCurMax < 0 || (fCurMax > fTotalDis && (fCurMin < 0 || fCurMin > fGetDis)))
            {
                fCurMax = fTotalDis;
                fCurMin = fGetDis;
                pTargetWall = pOtherWall;
            }

            // By the triangle inequality the detour is never shorter than the direct distance, so
            // this holds only for a wall on the line, within floating-point rounding. The first
            // such wall in dictionary order wins.
            if (fTotalDis <= fOldDis)
            {
                pTargetWall = pOtherWall;
                break;
            }
        }

        // Null when no live wall was found.
        return pTargetWall;
    }

}
