// Stands in for NGUI 2.x's UIGrid: lays out its children in fixed cells of cellWidth x cellHeight,
// along x (Horizontal) or down (Vertical), starting a new line after maxPerLine (0 = one line).
// When it lays out and which children: UILayout.
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : UILayout
{
    public enum Arrangement
    {
        Horizontal,
        Vertical,
    }

    public Arrangement arrangement = Arrangement.Horizontal;
    public int maxPerLine = 0;
    public float cellWidth = 200f;
    public float cellHeight = 200f;

    protected override void Lay(List<Transform> list)
    {
        int x = 0;
        int y = 0;
        foreach (Transform t in list)
        {
            float depth = t.localPosition.z;
            t.localPosition = (arrangement == Arrangement.Horizontal) ?
                new Vector3(cellWidth * x, -cellHeight * y, depth) :
                new Vector3(cellWidth * y, -cellHeight * x, depth);
            if (++x >= maxPerLine && maxPerLine > 0)
            {
                x = 0;
                ++y;
            }
        }
    }
}
