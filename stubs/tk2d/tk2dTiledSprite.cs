// Stands in for 2D Toolkit 1.x's tk2dTiledSprite: a sprite tiled over an area of dimensions (in
// pixels). It keeps the dimensions; nothing is drawn.
using UnityEngine;

public class tk2dTiledSprite : tk2dBaseSprite
{
    Vector2 mDimensions = new Vector2(50f, 50f);

    public Vector2 dimensions
    {
        get { return mDimensions; }
        set { mDimensions = value; }
    }
}
