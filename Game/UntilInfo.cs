using UnityEngine;

/// <summary>
/// A cell of the building grid (MapManager.mUntilList): its coordinates, its MapManager.MapFlag
/// and its world position.
/// </summary>
public class UntilInfo
{
    public int x;
    public int y;
    public int flag = MapManager.MapFlag.NONE;
    public Vector3 pos;

    public UntilInfo Init(int x, int y)
    {
        this.x = x;
        this.y = y;
        return this;
    }

    /// <summary>
    /// pos is the cell's centre: mapPos is the centre of cell (0,0), x goes along world x and y
    /// toward negative world z, one cell every untilW / untilH (as MapManager.GetPosInMap).
    /// </summary>
    public UntilInfo Init(int x, int y, float untilW, float untilH, Vector3 mapPos)
    {
        Init(x, y);
        pos = new Vector3(x * untilW, 0f, -y * untilH) + mapPos;
        return this;
    }

    public bool EqualsPos(int x, int y)
    {
        return this.x == x && this.y == y;
    }

    public bool EqualsPos(UntilInfo other)
    {
        return other != null && EqualsPos(other.x, other.y);
    }
}
