/*
 * Keeps two occupancy grids over a fixed 2560 by 2560 map area: a coarse cell grid of UntilInfo
 * objects and an A* grid at twice its resolution, plus a cached world position for every A* cell.
 * Start runs InitData, InitMap and InitAStarMap in that order, because both grids are built from
 * the cell size and origin that InitData computes. Placing or clearing a building writes into both
 * grids at once: the cell grid gets the full square footprint and the A* grid a smaller inset
 * block. The other methods convert between world positions, cells and A* cells, clamp points to
 * the grid, and search outward for free space.
 */
using UnityEngine;

public class MapManager : MonoBehaviour {
	/// <summary>
	/// Occupancy values written into both grids; CheckBulidFlag treats only positive values as
	/// blocked, so TRAP and NONE cells still count as free for building.
	/// </summary>
	public struct MapFlag
	{
		public const int TRAP = -1;
		public const int NONE = 0;
		public const int NOMAL = 1;
		public const int WALL = 2;
	}

	/// <summary>
	/// Each map cell is split into m_UntilSplit by m_UntilSplit A* cells, so a 40 by 40 map gives
	/// an 80 by 80 A* grid.
	/// </summary>
	public const int m_UntilSplit = 2;
	
	public int mOpAllUntilX = 40;
	public int mOpAllUntilY = 40;
	
	/// <summary>
	/// Cell size in world units; InitData overwrites it with map size over cell count, 2560 / 40 =
	/// 64.
	/// </summary>
	public float mOpUntilX = 64f;
	public float mOpUntilY = 64f;
	
	public GameObject mOpMapArea = null; //地图区域

	public Camera mCamera = null;
	/// <summary>
	/// After InitData this is the world centre of cell (0, 0); grid x grows along world +x and grid
	/// y along world -z.
	/// </summary>
	private Vector3 mapPos; //地图区域而已打位置
	Vector2 mOpMapSize = new Vector2(2560f, 2560f); //地图区域大小
	
	public UntilInfo[,] mUntilList; //地图网格
	/// <summary>
	/// Holds MapFlag values per A* cell; 0 counts as free for GetPointEnablePos and ends the walk
	/// in GetPathEndPoint.
	/// </summary>
	public int[,] m_AStarMap; //A*寻路图
	/// <summary>
	/// Filled once by InitAStarMap so GetPosToAStarUntil is a lookup instead of a computation.
	/// </summary>
	public Vector3[,] m_AStarAllPos; //地图全部可到达
	
	public bool bDebugTest = false; //调试模式
	
	string prefabPath = "prefabs/build/";


	// Use this for initialization
	void Start () {
		
		// InitData must come first, because InitMap and InitAStarMap both read the mapPos and cell
		// size it sets.
		InitData();
		InitMap();
		InitAStarMap();
	}
	
	/// <summary>
	/// 初始化基数据
	/// </summary>
	public void InitData()
	{
		// The map area and camera can be assigned in the inspector; only missing ones are fetched
		// from Client.
		if(mOpMapArea == null)
		{
			mOpMapArea = Client.GetOpMap();
		}
		
		if(mCamera == null)
		{
			mCamera = Client.GetMainCamera();
		}
	
		mOpUntilX = mOpMapSize.x / mOpAllUntilX;
		mOpUntilY = mOpMapSize.y / mOpAllUntilY;

		mapPos = mOpMapArea.transform.position;
		// Moves from the map centre to the centre of the corner cell: with 64-unit cells, x drops
		// by 1280 - 32 = 1248 and z rises by 1248.
		mapPos.x -= mOpMapSize.x * 0.5f - mOpUntilX * 0.5f;
		mapPos.z += mOpMapSize.y * 0.5f - mOpUntilY * 0.5f;
	}
	
	
	/// <summary>
	/// 初始化地图
	/// </summary>
	public void InitMap()
	{
		//初始化地图网格
		mUntilList = new UntilInfo[mOpAllUntilX, mOpAllUntilY];
		for(int i=0; i<mOpAllUntilX; i++)
		{
			for(int j=0; j<mOpAllUntilY; j++)
			{
				mUntilList[i, j] = new UntilInfo();
				mUntilList[i, j].Init(i, j, mOpUntilX, mOpUntilY, mapPos);
			}
		}
	}

	/// <summary>
	/// 初始化A*寻路对象地图
	/// </summary>
	public void InitAStarMap()
	{
		//数据初始化
		m_AStarMap = new int[mOpAllUntilX * m_UntilSplit, mOpAllUntilY *  m_UntilSplit];
		m_AStarAllPos = new Vector3[mOpAllUntilX * m_UntilSplit, mOpAllUntilY * m_UntilSplit];
		for(int i=0; i<mOpAllUntilX *m_UntilSplit; i++)
		{
			for(int j=0; j<mOpAllUntilY *m_UntilSplit; j++)
			{
				m_AStarMap[i, j] = 0;
				// With 64-unit cells, A* cell (x, y) sits at mapPos + (x * 32, 0.01, -y * 32), so
				// A* cell (2, 0) lands on the centre of map cell (1, 0).
				m_AStarAllPos[i, j] = GetPosToAStarUntil2(i, j);
			}
		}
	}


	/// <summary>
	/// 转换地图到A*寻路对象地图
	/// </summary>
	/// <param name="objLength">对象实际宽度.</param>
	/// <param name="truethLength">Truth length.对象可行宽度</param>
	public void TransformMapToAStarMap(int x, int y, int objLength, int truethLength, int value)
	{

		//A*寻路地图 转换为原图*2.
		//转换后眼睛正右方为起始位置(如果4*4 实际放置2*2,那么A*为2*2 专为4*4)
		//左下方实际位置为0.0(实际为1,1)
		//右下方实际位置为3,0(实际为2,1)
		//左上方实际位置为0,3(实际为1,2)
		//右上方实际位置为3,3(实际为，2)

		//x,y 为坐标表现的左下方的格子坐标

		int split =  (objLength - truethLength);


		//偏移处理后的坐标
		int offsetX = 0;
		int offsetY = 0;
		
		// The footprint is inset by split A* cells on each side: x = 3, y = 5, objLength = 4,
		// truethLength = 2 give split 2, so the 8 by 8 A* area starting at (6, 10) shrinks to the
		// 4 by 4 block from (8, 12) to (11, 15).
		offsetX  = x * m_UntilSplit + split;
		offsetY =  y * m_UntilSplit + split;


		int tempOffsetX = offsetX;
		// Walks the block row by row; count is the number of A* cells in it, the square of
		// truethLength * 2.
		int count = truethLength * m_UntilSplit * truethLength * m_UntilSplit;
		int i = 0;
		while(i < count)
		{
			// After each row of truethLength * 2 cells, x returns to the block's first column and
			// y moves up one row.
			if(i !=0 && i % (truethLength * m_UntilSplit) == 0)
			{
				offsetX = tempOffsetX;
				offsetY++;

			}
			
			//数据初始化
			if(CheckAStarUntilInMap(offsetX, offsetY)){
				// Cells outside the A* grid are skipped, so a building on the map edge is clipped
				// rather than rejected.
				m_AStarMap[offsetX, offsetY] = value;		
			}

			i++;
			offsetX++;

		}



	}


	/// <summary>
	/// Moves pEnd one step toward pStart on each axis where they differ, diagonally when both
	/// differ: start (2, 2) and end (5, 0) give (4, 1).
	/// </summary>
	public  Point GetNextEndPoint( Point pStart, Point pEnd)
	{
		Point newPoint = new Point(pEnd.X, pEnd.Y);

		if(pStart.X < pEnd.X)
		{
			newPoint.X = pEnd.X - 1;
		}

		if(pStart.X > pEnd.X)
		{
			newPoint.X = pEnd.X + 1;
		}

		if(pStart.Y < pEnd.Y)
		{
			newPoint.Y = pEnd.Y - 1;
		}

		if(pStart.Y > pEnd.Y)
		{
			newPoint.Y = pEnd.Y + 1;
		}

		return newPoint;
	}

	/// <summary>
	/// Walks the end point back toward pStart one step at a time until it reaches a cell it
	/// accepts; each step shortens the gap, so at worst it stops at pStart, and the recursion depth
	/// is at most the larger coordinate gap.
	/// </summary>
	public Point GetPathEndPoint(Point pStart, Point pEnd, int iFindType)
	{
		//万一自己定位自己身上，防止死循环


		if(pStart.EualsMe(pEnd))
			return pStart;

		// With iFindType 0 only NOMAL (1) cells are stepped over, so WALL and TRAP cells are
		// accepted as the end.
		if(m_AStarMap[pEnd.X, pEnd.Y] != 1 && iFindType == 0)
			return pEnd;


		// For other find types any positive cell, NOMAL or WALL, is stepped over; free and TRAP
		// cells end the walk.
		if(m_AStarMap[pEnd.X, pEnd.Y] <= 0)
			return pEnd;

		if(!CheckAStarUntilInMap(pEnd .X, pEnd.Y))
			return pEnd;


		pEnd = GetNextEndPoint(pStart, pEnd);
		return GetPathEndPoint(pStart, pEnd, iFindType);


	}

	/// <summary>
	/// Methods that index mUntilList need InitMap to run again after this.
	/// </summary>
	public void ClearMap()
	{
		this.mUntilList = null;
	}

	public bool CheckAStarUntilInMap(int x, int y)
	{
		if(x >= 0 && y >= 0 && x < this.mOpAllUntilX * m_UntilSplit && y < this.mOpAllUntilY * m_UntilSplit)
		{
			return true;
		}

		return false;
	}



	/// <summary>
	/// Returns null when the point is already inside the A* grid; otherwise clamps each
	/// out-of-range axis to the nearest edge, so (-3, 90) on an 80 by 80 grid becomes (0, 79).
	/// </summary>
	public Point CheckAStarArea(Point pStart)
	{

		if(CheckAStarUntilInMap(pStart.X , pStart.Y))
			return null;

		Point pEnd = new Point(pStart.X , pStart.Y);

		if( pStart.X < 0)
		{
			pEnd.X  = 0;
		}

		if( pStart.X >= this.mOpAllUntilX  * m_UntilSplit)
		{
			pEnd.X =  this.mOpAllUntilX * m_UntilSplit- 1;
		}

		if( pStart.Y < 0)
		{
			pEnd.Y  = 0;
		}


		if( pStart.Y >= this.mOpAllUntilY * m_UntilSplit)
		{
			pEnd.Y =  this.mOpAllUntilY * m_UntilSplit- 1;
		}

		return pEnd;




	}

	public bool CheckUntilInMap(int x, int y)
	{
		if(x >= 0 && y >= 0 && x < this.mOpAllUntilX && y < this.mOpAllUntilY)
		{
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// Marks the footprint as NOMAL.
	/// </summary>
	public void SetBulidInMap(int x, int y, int objLength, int trueth)
	{
		SetBulidInMap(x,y,objLength,trueth,MapFlag.NOMAL);
	}

	/// <summary>
	/// 设置建筑物坐标 占用
	/// </summary>
	/// <param name="x"> 左下角的坐标.</param>
	/// <param name="y">y.</param>
	public void SetBulidInMap(int x, int y, int objLength, int trueth, int iFlag)
	{
		// Writes iFlag into the objLength by objLength square whose smallest corner is (x, y), row
		// by row, skipping cells off the grid.
		int offsetX = x;
		int offsetY = y;

		int count = objLength * objLength;
		int i = 0;
		while(i < count)
		{
			if(i !=0 && i % objLength == 0)
			{
				offsetX = x ;
				offsetY++;
			}
			

			if(CheckUntilInMap(offsetX, offsetY))
				mUntilList[offsetX, offsetY].flag = iFlag;
			
			i++;
			offsetX++;
			
		}

		// The A* grid receives only the smaller trueth-sized inset block described in
		// TransformMapToAStarMap.
		TransformMapToAStarMap(x, y, objLength, trueth, iFlag);
	}

	/// <summary>
	/// 清除建筑物坐标占用
	/// </summary>
	/// <param name="x">左下角的坐标.</param>
	/// <param name="y">y.</param>
	public void ClearBulidInMap(int x, int y, int objLength, int trueth)
	{
		int offsetX = x;
		int offsetY = y;
		
		int count = objLength * objLength;
		int i = 0;
		while(i < count)
		{
			if(i !=0 && i % objLength == 0)
			{
				offsetX = x ;
				offsetY++;
			}
			
			if(CheckUntilInMap(offsetX, offsetY))
				mUntilList[offsetX, offsetY].flag = 0;
			
			i++;
			offsetX++;
			
		}

		// Resets both grids to NONE for the same footprint, so any flag, TRAP included, is
		// cleared.
		TransformMapToAStarMap(x, y, objLength, trueth, 0);
	}

	/// <summary>
	/// 检测建筑物所占据的坐标是否可行
	/// </summary>
	/// <returns><c>true</c>, if bulid flag was checked, <c>false</c> otherwise.</returns>
	/// <param name="x">Left bottom coordinates.</param>
	/// <param name="y">y.</param>
	public bool CheckBulidFlag(int x, int y, int objLength)
	{
		// Checks the same square as SetBulidInMap, but any cell off the grid rejects the
		// placement; an objLength of 0 checks nothing and returns true.
		int offsetX = x;
		int offsetY = y;
		
		int count = objLength * objLength;
		int i = 0;
		while(i < count)
		{
			if(i !=0 && i % objLength == 0)
			{
				offsetX = x ;
				offsetY++;
			}
			
			if(!CheckUntilInMap(offsetX, offsetY))
				return false;
			
			if(mUntilList[offsetX, offsetY].flag > 0)
				return false;
			
			i++;
			offsetX++;
			
		}
		
		return true;
	}
	
	
	/// <summary>
	/// 预加载建筑预设
	/// </summary>
	/// <param name="pName">P name.</param>
	/// <param name="pos">Position.</param>
	/// <param name="sc">Sc.</param>
	public GameObject LoadPrefab (string pName, Vector3 pos, Vector3 sc)
	{
		// Loads from the Resources folder under prefabPath, places the copy at pos with the map
		// area's rotation and parents it to the fight game object.
		GameObject 	Bullet 				= Resources.Load(prefabPath+pName) as GameObject;
		GameObject 	newBullet 			= Instantiate(Bullet, pos, mOpMapArea.transform.rotation) as GameObject;	
		newBullet.transform.parent = Client.GetFightGame().transform;
		return newBullet;
	}
	
	public UntilInfo PosToUntil(Vector3 pos)
	{
		Vector3 centerPos = pos - mapPos;
		float untilGoWorldX = (centerPos.x) / mOpUntilX;
		// World -z maps to grid +y; offsets are measured from the centre of cell (0, 0) and the
		// int cast truncates toward zero, so an x offset of 200 gives 200 / 64 = 3.125, cell 3.
		float untilGoWorldY = (-centerPos.z) / mOpUntilY;

		if(!CheckUntilInMap((int)untilGoWorldX, (int)untilGoWorldY))
			return new UntilInfo().Init((int)untilGoWorldX, (int)untilGoWorldY);

		return mUntilList[(int)untilGoWorldX, (int)untilGoWorldY];
	}
	
	public Vector3 GetPosInMap(int x, int y)
	{
		if(!CheckUntilInMap(x,y))
		{
			Vector3 newPos = new Vector3(0f, 0f, 0f);
			newPos.x = x * mOpUntilX;
			// Off-grid cells get a position extrapolated from mapPos with the same cell spacing.
			newPos.z = -y * mOpUntilY;
			newPos +=  mapPos;
			return newPos;
		}
		UntilInfo untilInfo = mUntilList[x, y];
		
		return untilInfo.pos;
	}

	public Vector3 GetMapPos()
	{
		return mapPos;
	}


	/// <summary>
	/// A*地图坐标转换
	/// </summary>
	/// <returns>转换 后，为中心.</returns>
	/// <param name="pos">Position.</param>
	/// <param name="iWidth">对象实际占格子宽度.</param> 
	/// <param name="iLandWidth">对象可行format宽度</param>
	public Point PosToAStarUntil(Vector3 pos, int iWidth, int iLandWidth)
	{
		// Example with 64-unit cells, iLandWidth 3 and iWidth 1: split is 2, a centre lying in
		// cell (5, 5) is shifted 64 units to cell (4, 4), and the result is A* cell (10, 10).
		int split = (iLandWidth - iWidth);
		//修正为以0.0位为左下角
		Vector3 vPos = GetCenterToPeak(pos, iLandWidth);
		UntilInfo until = PosToUntil(vPos);

		return new Point(until.x * m_UntilSplit + split, until.y * m_UntilSplit + split);
	}

	public Vector3 GetPosToAStarUntil(int x, int y)
	{
		if(!CheckAStarUntilInMap(x,y))
		{
			// Off-grid A* cells return Vector3.zero.
			return Vector3.zero;
		}

		return m_AStarAllPos[x, y];
	}

	public Vector3 GetPosToAStarUntil2(int x, int y)
	{
		Vector3 newPos = new Vector3(0f, 0.01f, 0f);
		// Half-cell spacing from mapPos, with y lifted 0.01 above the map origin's height.
		newPos.x = x * mOpUntilX / m_UntilSplit;
		newPos.z= - y * mOpUntilY / m_UntilSplit;
		newPos +=  mapPos;
		return newPos;
	}



	/// <summary>
	/// 坐标如果以中心为基准，转换为，以0.0为左下角基准
	/// </summary>
	public Vector3 GetCenterToPeak(Vector3 pos, int iLandLength)
	{		

		Vector3 vPos = new Vector3(0f, 0f, 0f);
		// Shifts a footprint's centre back by (iLandLength - 1) half cells to the centre of its
		// corner cell; the returned y is always 0, and for iLandLength 1 only y changes.
		vPos.x = pos.x - (iLandLength - 1) * mOpUntilX * 0.5f;
		vPos.z = pos.z +  (iLandLength - 1) * mOpUntilY * 0.5f;

		return vPos;
	}
	
	/// <summary>
	/// 坐标如果以0.0为左下角，转换为.，以中心为基准，
	/// </summary>
	public Vector3 GetPeakToCenter(int x, int y, int iLandLength)
	{
		Vector3 pos =  GetPosInMap(x, y);

		Vector3 vCenter = new Vector3(0f, 0f, 0f);
		// Inverse of GetCenterToPeak starting from cell (x, y): iLandLength 3 moves 64 units along
		// +x and -z with 64-unit cells.
		vCenter.x = pos.x + (iLandLength - 1) * mOpUntilX * 0.5f;
		vCenter.z = pos.z - (iLandLength - 1) * mOpUntilY * 0.5f;

		return vCenter;
	}
	

	/// <summary>
	/// 找中心可行坐标
	/// </summary>
	public UntilInfo GetAreaEnablePos( UntilInfo centerPoint, int iLandLength)
	{
		// Searches the cell grid (iType 1) up to 20 rings out.
		return GetPointEnablePos(20, centerPoint, iLandLength, 1);		
	}

	/// <summary>
	/// Scans square rings of growing radius around the centre and returns the first ring cell whose
	/// iLandLength square, extending toward +x and +y, lies fully on the grid and is free; iType 1
	/// checks mUntilList flags and iType 2 checks m_AStarMap.
	/// </summary>
	public UntilInfo GetPointEnablePos(int iMaxSeachLength, UntilInfo centerPoint, int iLandLength, int iType)
	{
		
		int iMax = iMaxSeachLength;
		int tempOffsetX = centerPoint.x;
		int tempOffsetY = centerPoint.y;


		for(int i=0; i<iMax; i++)
		{
			for (int j = tempOffsetX - i; j < tempOffsetX + i + 1; j++ )
			{
				for (int k = tempOffsetY - i; k < tempOffsetY + i + 1; k++)
				{

					// Interior cells belong to smaller rings and are skipped, so ring i visits
					// only its border and ring 0 is the centre alone; columns are scanned first,
					// so ring 1 around (10, 10) tries (9, 9), (9, 10), (9, 11), (10, 9) and so on.
					if (j >= (tempOffsetX - i + 1) && j <= (tempOffsetX + i - 1) && k >= (tempOffsetY - i + 1) &&  k <= (tempOffsetY + i - 1))
					{
						continue;
					} 
					else
					{
						//索引地图检查
						if(iType == 1)
						{
							// Rejects a blocked corner cell before the full square check.
							if(!CheckUntilInMap(j, k) || mUntilList[j, k].flag != 0)
								continue;
						}						
						else if(iType == 2){

							if(!CheckAStarUntilInMap(j, k) || m_AStarMap[j, k] != 0)
								continue;
						}

						bool isFind = false;
						int offsetX = j;
						int offsetY =  k;
						
						int count = iLandLength * iLandLength;
						int z = 0;
						while(z < count)
						{
							// Same row-by-row walk over the square as SetBulidInMap; the first
							// blocked or off-grid cell stops it.
							if(z !=0 && z % iLandLength == 0)
							{
								offsetX = j ;
								offsetY++;
							}
							
							//索引地图检查
							if(iType == 1)
							{
								if(!CheckUntilInMap(offsetX, offsetY) || mUntilList[offsetX, offsetY].flag != 0)
								{
									isFind = true;
									break;
								}
							}

							else if(iType == 2)
							{
								if(!CheckAStarUntilInMap(offsetX, offsetY) || m_AStarMap[offsetX, offsetY] != 0)
								{
									isFind = true;
									break;
								}
							}


							z++;
							offsetX++;
						}
						
						if(!isFind)
						{
							// Returns a new UntilInfo holding only the coordinates, not the stored
							// grid cell.
							return new UntilInfo().Init(j, k);
						}
					}
					
				}
			}
		}
		
		// No free square was found within iMaxSeachLength rings.
		return null;

	}
}
