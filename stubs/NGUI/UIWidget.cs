// Stands in for NGUI 2.x's UIWidget: the base of every drawn UI element (label, sprite). It keeps
// the widget's colour and alpha; nothing is drawn.
using UnityEngine;

public abstract class UIWidget : MonoBehaviour
{
    Color mColor = Color.white;

    public Color color
    {
        get { return mColor; }
        set { mColor = value; }
    }

    public float alpha
    {
        get { return mColor.a; }
        set
        {
            Color c = mColor;
            c.a = value;
            mColor = c;
        }
    }
}
