/*
 * Draws an occupancy overlay with one block object per map cell, created on first use and counted
 * so overlapping footprints share blocks. Setting or clearing a footprint walks a square one cell
 * larger than the building on every side and raises or lowers each cell's count. A block stays
 * visible while its count is positive. When hidden, the overlay root is parked at
 * GAMEOBJECT_OUTPOS; Show moves it back to its saved position and can schedule HideSelf after 3
 * seconds.
 */
using UnityEngine;
using System.Collections.Generic;

public class MapEnableShow : MonoBehaviour
{
    public const string UPLINE = "lineup"; //上面凸出
    public const string NONELINE = "noneline"; //无凸出

    public class OneBlock
    {
        /// <summary>
        /// Number of footprints covering this cell. SubNum clamps it at zero.
        /// </summary>
        public int iShowNum;
        public GameObject gGo;
        public tk2dSprite pSprite;

        public OneBlock Init(int showNum, GameObject go, tk2dSprite sprite)
        {
            iShowNum = showNum;
            gGo = go;
            pSprite = sprite;
            return this;
        }

        public void AddNum()
        {
            iShowNum += 1;
        }

        public void SubNum()
        {
            iShowNum -= 1;
            if (iShowNum < 0)
            {
                iShowNum = 0;
            }
        }
    }

    private MapManager m_pMapMar;
    public Color m_pHomeColor = Color.white;
    public Color m_pFightColor = Color.red;
    /* 隐藏的位置 */
    public Vector3 GAMEOBJECT_OUTPOS = new Vector3(20000, 20000, 20000);
    /// <summary>
    /// Cells are keyed as x * 1000 + y; for example, (12, 7) gives 12007. Decoding with / and %
    /// needs y below 1000 and both values non-negative.
    /// </summary>
    private int m_iOpBase = 1000;
    public Dictionary<int, OneBlock> AllBlockMap = new Dictionary<int,OneBlock>();

    private Vector3 m_vLocalPos = Vector3.zero;

    void Start()
    {
        m_vLocalPos = this.transform.localPosition;
        this.transform.localPosition = GAMEOBJECT_OUTPOS;
    }

    /// <summary>
    /// The map is chosen once, on first use, from the user's current map type, and then cached.
    /// </summary>
    private MapManager GetMapMgr()
    {
        if (m_pMapMar == null)
        {
            if (Client.GetUser().GetCurMapType() == (int)EnumMapType.HomeMap)
            {
                m_pMapMar = Client.GetOpMap().GetComponent<MapManager>();
            }
            else
            {
                m_pMapMar = Client.GetFightOpMap().GetComponent<MapManager>();
            }
        }
        return m_pMapMar;
    }

    /// <summary>
    /// Hides every block but leaves its count unchanged.
    /// </summary>
    public void Init()
    {
        foreach (OneBlock oTemp in AllBlockMap.Values)
        {
            oTemp.gGo.SetActive(false);
        }
    }

    /// <summary>
    /// True when the cell at vPos has no block or only an inactive one.
    /// </summary>
    public bool IsEnableByPoint(Vector3 vPos)
    {
        UntilInfo pInfo = GetMapMgr().PosToUntil(vPos);

        int iId = GetIdByXY(pInfo.x, pInfo.y);
        if (!AllBlockMap.ContainsKey(iId))
        {
            return true;
        }
        if (!AllBlockMap[iId].gGo.activeSelf)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// 显示
    /// </summary>
    public void Show(bool bIsOutoHide)
    {
        this.transform.localPosition = m_vLocalPos;
        if (bIsOutoHide)
        {
            Client.GetTimerMgr().SetTimer(3.0f, new Timer.EventHandler(HideSelf));
        }
    }

    public void HideSelf(float fTm)
    {
        Hide();
    }
    /// <summary>
    /// 隐藏
    /// </summary>
    public void Hide()
    {
        this.transform.localPosition = GAMEOBJECT_OUTPOS;
    }

    /// <summary>
    /// 设置占用
    /// </summary>
    public void SetFlagInMapBlock(int iX, int iY, int iLength)
    {
        SetFlagInMapBlock(iX, iY, iLength, true);
    }
    /// <summary>
    /// 清除占用
    /// </summary>
    public void ClearFlagInMapBlock(int iX, int iY, int iLength)
    {
        SetFlagInMapBlock(iX, iY, iLength, false);
    }

    private int GetIdByXY(int iX, int iY)
    {
        return iX * m_iOpBase + iY;
    }
    private int GetXById(int iId)
    {
        return iId / m_iOpBase;
    }
    private int GetYById(int iId)
    {
        return iId % m_iOpBase;
    }

    /// <summary>
    /// Returns the cached block, or loads a new one at the cell's position with count 0. Its sprite
    /// is the first tk2dSprite among its children.
    /// </summary>
    private OneBlock GetBlock(int iId)
    {
        OneBlock oTemp = null;
        if (AllBlockMap.ContainsKey(iId))
        {
            oTemp = AllBlockMap[iId];
        }
        else
        {
            GameObject go = LoadMapBlock(iId);
            tk2dSprite sprite = go.GetComponentInChildren<tk2dSprite>();
            oTemp = new OneBlock().Init(0, go, sprite);
            AllBlockMap.Add(iId, oTemp);
        }
        return oTemp;
    }

    private GameObject LoadMapBlock(int iId)
    {
        Vector3 vPos = GetMapMgr().GetPosInMap(GetXById(iId), GetYById(iId));
        GameObject oTemp = Client.LoadPrefab(this.transform, Client.GetMapBlockPath(), new Vector3(0, 0, 0), this.transform.rotation);
        oTemp.transform.localPosition = vPos;
        return oTemp;
    }

    /// <summary>
    /// For a building at (5, 5) with length 2, the loop covers x and y from 4 to 7, a 4 x 4 square.
    /// Index i walks row by row and resets x every iLength steps. Cells outside the map are
    /// skipped.
    /// </summary>
    private void SetFlagInMapBlock(int x, int y, int iLength, bool bIsSet)
    {
       //格子显示多大的块？
        x = x - 1;
        y = y - 1;
        iLength = iLength + 2;
        int iTouTX = x;
        int iTouTY = y;
        int iArray = iLength * iLength;
        for (int i = 0; i < iArray; i++)
        {
            if (i != 0 && i % iLength == 0)
            {
                iTouTX = x;
                iTouTY++;
            }
            if (GetMapMgr().CheckUntilInMap(iTouTX, iTouTY))
            {
                CheckFlagInMapBlock(iTouTX, iTouTY, bIsSet);
            }
            iTouTX++;
        }
    }

    /// <summary>
    /// Setting activates the block, colours it for the home or fight map and increments its count.
    /// Clearing decrements the count and hides the block when it reaches zero.
    /// </summary>
    private void CheckFlagInMapBlock(int x, int y, bool bIsSet)
    {
        int iId = GetIdByXY(x, y);
        OneBlock oTemp = GetBlock(iId);
        if (bIsSet == true)
        {
            if (!oTemp.gGo.activeSelf)
            {
                oTemp.gGo.SetActive(true);
            }
            if (Client.GetUser().GetCurMapType() != (int)EnumMapType.HomeMap)
            {
                oTemp.pSprite.color = m_pFightColor;
            }
            else
            {
                oTemp.pSprite.color = m_pHomeColor;
            }
            oTemp.AddNum();
        }
        else
        {
            oTemp.SubNum();
            if (oTemp.iShowNum == 0)
            {
                oTemp.gGo.SetActive(false);
            }
        }
    }
}
