// Stands in for NGUI 2.x's UISprite: a widget that shows one sprite of an atlas. It keeps the
// sprite's name; there is no atlas and nothing is drawn.
using UnityEngine;

public class UISprite : UIWidget
{
    string mSpriteName = "";

    public string spriteName
    {
        get { return mSpriteName; }
        set { mSpriteName = value ?? ""; }
    }
}
