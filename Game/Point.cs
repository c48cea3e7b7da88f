/// <summary>
/// A cell of the path-finding grid (MapManager.m_AStarMap). Paths are ArrayLists of Point.
/// </summary>
public class Point
{
    public int X;
    public int Y;

    public Point(int x, int y)
    {
        X = x;
        Y = y;
    }

    /// <summary>
    /// Same cell.
    /// </summary>
    public bool EualsMe(Point p)
    {
        return p != null && X == p.X && Y == p.Y;
    }
}
