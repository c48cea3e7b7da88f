using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// A* path search over a map manager's grid (MapManager.m_AStarMap: 0 free, -1 trap, 1 building,
/// 2 wall), owned by FightManager and BulidManager. It is asynchronous: FindPath queues a request,
/// and the owner's Update calls Update, which searches the queued requests and sends each result
/// to the owner as OnFindPathEnd(ClassFindPathEnd). The path is an ArrayList of Point, finish
/// first and start last, both included; it is empty when there is no way (YtFight then takes a
/// wall as its target).
/// Which cells can be walked follows the type, as in MapManager.GetPathEndPoint, which moves the
/// two ends onto such cells first: type 1 (fights, FightManager) walks only free cells and traps;
/// type 0 (the home base, BulidManager) walks every cell but buildings, walls included. Moves go
/// to the 8 neighbours (GetNextEndPoint steps diagonally too), but not diagonally past the corner
/// of a cell that cannot be walked.
/// </summary>
public class OptimizeAStar
{
    public class ClassFindPathEnd
    {
        public int m_iId;
        public ArrayList m_aPath;
    }

    private class FindPathInfo
    {
        public int m_iId;
        public int[,] m_aMap;
        public Point m_pStart;
        public Point m_pEnd;
        public int m_iType;
    }

    private const int COST_STRAIGHT = 10;
    private const int COST_DIAGONAL = 14;

    /// <summary>
    /// Where results go. Never set (FightManager): to the fight map area, FightOpMapArea, whose
    /// FightManager hands them to its fighters. To_fight (set by BulidManager only): to the home
    /// map area, OpMapArea, whose BulidManager hands them to its fighters (HomeFighters).
    /// </summary>
    private ClientTools.CallBack_Type m_eCallBackType;
    private List<FindPathInfo> m_aRequest = new List<FindPathInfo>();

    public void SetCallBackType(ClientTools.CallBack_Type type)
    {
        m_eCallBackType = type;
    }

    public void FindPath(int iFightId, int[,] map, Point pStart, Point pEnd)
    {
        FindPath(iFightId, map, pStart, pEnd, 1);
    }

    public void FindPath(int iFightId, int[,] map, Point pStart, Point pEnd, int iType)
    {
        FindPathInfo info = new FindPathInfo();
        info.m_iId = iFightId;
        info.m_aMap = map;
        info.m_pStart = pStart;
        info.m_pEnd = pEnd;
        info.m_iType = iType;
        m_aRequest.Add(info);
    }

    /// <summary>
    /// Answers the requests queued before this call; requests made while the results are handed
    /// out wait for the next call. OnFlish in between drops the rest.
    /// </summary>
    public void Update()
    {
        int iCount = m_aRequest.Count;
        while (iCount > 0 && m_aRequest.Count > 0)
        {
            FindPathInfo info = m_aRequest[0];
            m_aRequest.RemoveAt(0);
            iCount--;

            ClassFindPathEnd pEnd = new ClassFindPathEnd();
            pEnd.m_iId = info.m_iId;
            pEnd.m_aPath = Search(info);
            GetCallBackObject().SendMessage("OnFindPathEnd", pEnd);
        }
    }

    /// <summary>
    /// The fight or the home base is over: queued requests are dropped.
    /// </summary>
    public void OnFlish()
    {
        m_aRequest.Clear();
    }

    private GameObject GetCallBackObject()
    {
        if (m_eCallBackType == ClientTools.CallBack_Type.To_fight)
        {
            return Client.GetOpMap();
        }
        return Client.GetFightOpMap();
    }

    private bool IsPass(int iValue, int iType)
    {
        if (iType == 0)
        {
            return iValue != MapManager.MapFlag.NOMAL;
        }
        return iValue <= MapManager.MapFlag.NONE;
    }

    private ArrayList Search(FindPathInfo info)
    {
        ArrayList aPath = new ArrayList();
        int[,] map = info.m_aMap;
        int iW = map.GetLength(0);
        int iH = map.GetLength(1);
        Point pStart = info.m_pStart;
        Point pEnd = info.m_pEnd;
        if (pStart.X < 0 || pStart.Y < 0 || pStart.X >= iW || pStart.Y >= iH
            || pEnd.X < 0 || pEnd.Y < 0 || pEnd.X >= iW || pEnd.Y >= iH)
        {
            return aPath;
        }
        if (pStart.EualsMe(pEnd))
        {
            aPath.Add(new Point(pEnd.X, pEnd.Y));
            return aPath;
        }
        // The start is where the fighter stands, walkable or not; the finish must be walkable.
        if (!IsPass(map[pEnd.X, pEnd.Y], info.m_iType))
        {
            return aPath;
        }

        // Cell (x, y) is index x * iH + y.
        int iStart = pStart.X * iH + pStart.Y;
        int iEnd = pEnd.X * iH + pEnd.Y;
        int[] aCost = new int[iW * iH];
        int[] aFrom = new int[iW * iH];
        bool[] aClosed = new bool[iW * iH];
        for (int i = 0; i < aCost.Length; i++)
        {
            aCost[i] = int.MaxValue;
            aFrom[i] = -1;
        }
        PriorityQueue<int, int> open = new PriorityQueue<int, int>();
        aCost[iStart] = 0;
        open.Enqueue(iStart, Estimate(pStart.X, pStart.Y, pEnd));

        int iCur;
        int iPriority;
        while (open.TryDequeue(out iCur, out iPriority))
        {
            if (aClosed[iCur])
            {
                continue;
            }
            aClosed[iCur] = true;
            if (iCur == iEnd)
            {
                break;
            }
            int iX = iCur / iH;
            int iY = iCur % iH;
            for (int dx = -1; dx <= 1; dx++)
            {
                for (int dy = -1; dy <= 1; dy++)
                {
                    if (dx == 0 && dy == 0)
                    {
                        continue;
                    }
                    int iNX = iX + dx;
                    int iNY = iY + dy;
                    if (iNX < 0 || iNY < 0 || iNX >= iW || iNY >= iH || !IsPass(map[iNX, iNY], info.m_iType))
                    {
                        continue;
                    }
                    if (dx != 0 && dy != 0 && (!IsPass(map[iNX, iY], info.m_iType) || !IsPass(map[iX, iNY], info.m_iType)))
                    {
                        continue;
                    }
                    int iNext = iNX * iH + iNY;
                    int iCost = aCost[iCur] + (dx != 0 && dy != 0 ? COST_DIAGONAL : COST_STRAIGHT);
                    if (aClosed[iNext] || iCost >= aCost[iNext])
                    {
                        continue;
                    }
                    aCost[iNext] = iCost;
                    aFrom[iNext] = iCur;
                    open.Enqueue(iNext, iCost + Estimate(iNX, iNY, pEnd));
                }
            }
        }

        if (!aClosed[iEnd])
        {
            return aPath;
        }
        // Walking back from the finish gives finish first, start last.
        for (int i = iEnd; i != -1; i = aFrom[i])
        {
            aPath.Add(new Point(i / iH, i % iH));
        }
        return aPath;
    }

    /// <summary>
    /// Octile distance: diagonal steps first, then straight ones.
    /// </summary>
    private int Estimate(int iX, int iY, Point pEnd)
    {
        int iDX = System.Math.Abs(iX - pEnd.X);
        int iDY = System.Math.Abs(iY - pEnd.Y);
        return COST_STRAIGHT * System.Math.Max(iDX, iDY) + (COST_DIAGONAL - COST_STRAIGHT) * System.Math.Min(iDX, iDY);
    }
}
