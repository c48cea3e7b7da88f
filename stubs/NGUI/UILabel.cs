// Stands in for NGUI 2.x's UILabel: a text widget. It keeps its text (never null); nothing is drawn.
using UnityEngine;

public class UILabel : UIWidget
{
    string mText = "";

    public string text
    {
        get { return mText; }
        set { mText = value ?? ""; }
    }
}
