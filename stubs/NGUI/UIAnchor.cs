// Stands in for NGUI 2.x's UIAnchor: each Update it puts its object on one side (or a corner, or
// the centre) of widgetContainer's box, moved by relativeOffset times the box's size. With no
// container (NGUI would then use the screen, which does not exist here) it leaves the object where
// it is.
using UnityEngine;

public class UIAnchor : MonoBehaviour
{
    public enum Side
    {
        BottomLeft,
        Left,
        TopLeft,
        Top,
        TopRight,
        Right,
        BottomRight,
        Bottom,
        Center,
    }

    public UIWidget widgetContainer = null;
    public Side side = Side.Center;
    public Vector2 relativeOffset = Vector2.zero;

    void Update()
    {
        if (widgetContainer == null)
        {
            return;
        }
        // The container's box in its parent's space.
        NGUIMath.Box r = NGUIMath.WidgetBoxInParent(widgetContainer);
        float cx = (r.xMin + r.xMax) * 0.5f;
        float cy = (r.yMin + r.yMax) * 0.5f;
        Vector3 v = new Vector3(cx, cy, 0f);
        if (side != Side.Center)
        {
            if (side == Side.Right || side == Side.TopRight || side == Side.BottomRight)
            {
                v.x = r.xMax;
            }
            else if (side == Side.Top || side == Side.Bottom)
            {
                v.x = cx;
            }
            else
            {
                v.x = r.xMin;
            }
            if (side == Side.Top || side == Side.TopRight || side == Side.TopLeft)
            {
                v.y = r.yMax;
            }
            else if (side == Side.Left || side == Side.Right)
            {
                v.y = cy;
            }
            else
            {
                v.y = r.yMin;
            }
        }
        v.x += relativeOffset.x * r.width;
        v.y += relativeOffset.y * r.height;

        Transform myTrans = transform;
        Transform parent = widgetContainer.transform.parent;
        if (myTrans.parent == parent)
        {
            Vector3 lp = myTrans.localPosition;
            if (lp.x != v.x || lp.y != v.y)
            {
                myTrans.localPosition = new Vector3(v.x, v.y, lp.z);
            }
        }
        else
        {
            v = NGUIMath.ToWorld(parent, v);
            Vector3 wp = myTrans.position;
            if (wp.x != v.x || wp.y != v.y)
            {
                myTrans.position = new Vector3(v.x, v.y, wp.z);
            }
        }
    }
}
