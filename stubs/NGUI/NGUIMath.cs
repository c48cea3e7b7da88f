// Stands in for the widget-bounds part of NGUI 2.x's NGUIMath, used by UITable and UIAnchor. As in
// NGUI 2.x a widget's size is its transform's scale and (its pivot being the centre here) it
// covers its position +- half its scale. Rotation is not taken into account.
using UnityEngine;

public static class NGUIMath
{
    public struct Box
    {
        public float xMin;
        public float yMin;
        public float xMax;
        public float yMax;

        public Box(float x0, float y0, float x1, float y1)
        {
            xMin = x0;
            yMin = y0;
            xMax = x1;
            yMax = y1;
        }

        public float width { get { return xMax - xMin; } }
        public float height { get { return yMax - yMin; } }

        public Box Encapsulate(Box b)
        {
            return new Box(System.Math.Min(xMin, b.xMin), System.Math.Min(yMin, b.yMin),
                System.Math.Max(xMax, b.xMax), System.Math.Max(yMax, b.yMax));
        }
    }

    // The box of the active widgets under root (root's own widget included), in root's local
    // space; an empty box at the origin when there is none.
    public static Box CalculateRelativeWidgetBounds(Transform root)
    {
        bool has = false;
        Box r = new Box(0f, 0f, 0f, 0f);
        Collect(root, Vector3.zero, Vector3.one, ref has, ref r);
        return r;
    }

    // The box a widget covers in its parent's local space.
    public static Box WidgetBoxInParent(UIWidget w)
    {
        Transform t = w.transform;
        return Around(t.localPosition, t.localScale);
    }

    // A point in parent's local space, in world space (rotation not taken into account).
    public static Vector3 ToWorld(Transform parent, Vector3 v)
    {
        for (Transform t = parent; t != null; t = t.parent)
        {
            Vector3 p = t.localPosition;
            Vector3 s = t.localScale;
            v = new Vector3(p.x + s.x * v.x, p.y + s.y * v.y, p.z + s.z * v.z);
        }
        return v;
    }

    static Box Around(Vector3 pos, Vector3 scale)
    {
        float hx = System.Math.Abs(scale.x) * 0.5f;
        float hy = System.Math.Abs(scale.y) * 0.5f;
        return new Box(pos.x - hx, pos.y - hy, pos.x + hx, pos.y + hy);
    }

    static void Collect(Transform node, Vector3 pos, Vector3 scale, ref bool has, ref Box r)
    {
        if (!node.gameObject.activeSelf)
        {
            return;
        }
        UIWidget w = node.GetComponent<UIWidget>();
        if (w != null && w.enabled)
        {
            Box b = Around(pos, scale);
            r = has ? r.Encapsulate(b) : b;
            has = true;
        }
        for (int i = 0; i < node.childCount; ++i)
        {
            Transform c = node.GetChild(i);
            Vector3 lp = c.localPosition;
            Vector3 ls = c.localScale;
            Vector3 cpos = new Vector3(pos.x + scale.x * lp.x, pos.y + scale.y * lp.y, pos.z + scale.z * lp.z);
            Vector3 cscale = new Vector3(scale.x * ls.x, scale.y * ls.y, scale.z * ls.z);
            Collect(c, cpos, cscale, ref has, ref r);
        }
    }
}
