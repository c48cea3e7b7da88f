// Stands in for NGUI 2.x's UITable: lays out its children in rows of `columns` cells (0 = one row),
// each cell as wide as its column's widest child and as tall as its row's tallest one, going down
// (or up), padding around each. A child's size comes from the widgets under it (NGUIMath). When it
// lays out and which children: UILayout.
using System.Collections.Generic;
using UnityEngine;

public class UITable : UILayout
{
    public enum Direction
    {
        Down,
        Up,
    }

    public int columns = 0;
    public Direction direction = Direction.Down;
    public Vector2 padding = Vector2.zero;

    protected override void Lay(List<Transform> children)
    {
        if (children.Count > 0)
        {
            RepositionVariableSize(children);
        }
    }

    // NGUI 2.x's layout: a column's box and a row's box both start as the empty box at the origin
    // and take in the boxes of their cells.
    void RepositionVariableSize(List<Transform> children)
    {
        float xOffset = 0f;
        float yOffset = 0f;
        int rowCount = columns > 0 ? children.Count / columns + 1 : 1;
        int colCount = columns > 0 ? columns : children.Count;
        NGUIMath.Box[,] bounds = new NGUIMath.Box[rowCount, colCount];
        NGUIMath.Box[] boundsCols = new NGUIMath.Box[colCount];
        NGUIMath.Box[] boundsRows = new NGUIMath.Box[rowCount];
        int x = 0;
        int y = 0;
        foreach (Transform t in children)
        {
            NGUIMath.Box b = NGUIMath.CalculateRelativeWidgetBounds(t);
            Vector3 scale = t.localScale;
            b = new NGUIMath.Box(b.xMin * scale.x, b.yMin * scale.y, b.xMax * scale.x, b.yMax * scale.y);
            bounds[y, x] = b;
            boundsCols[x] = boundsCols[x].Encapsulate(b);
            boundsRows[y] = boundsRows[y].Encapsulate(b);
            if (++x >= columns && columns > 0)
            {
                x = 0;
                ++y;
            }
        }
        x = 0;
        y = 0;
        foreach (Transform t in children)
        {
            NGUIMath.Box b = bounds[y, x];
            NGUIMath.Box col = boundsCols[x];
            NGUIMath.Box row = boundsRows[y];
            Vector3 pos = t.localPosition;
            pos.x = xOffset - col.xMin + padding.x;
            float centre = (b.height - row.height) * 0.5f - padding.y;
            if (direction == Direction.Down)
            {
                pos.y = -yOffset - b.yMax + centre;
            }
            else
            {
                pos.y = yOffset - b.yMin + centre;
            }
            t.localPosition = pos;
            xOffset += col.width + padding.x * 2f;
            if (++x >= columns && columns > 0)
            {
                x = 0;
                ++y;
                xOffset = 0f;
                yOffset += row.height + padding.y * 2f;
            }
        }
    }
}
