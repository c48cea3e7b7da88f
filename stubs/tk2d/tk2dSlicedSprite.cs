// Stands in for 2D Toolkit 1.x's tk2dSlicedSprite: a nine-sliced sprite sized by dimensions (in
// pixels). It keeps the dimensions; nothing is drawn.
using UnityEngine;

public class tk2dSlicedSprite : tk2dBaseSprite
{
    Vector2 mDimensions = new Vector2(50f, 50f);

    public Vector2 dimensions
    {
        get { return mDimensions; }
        set { mDimensions = value; }
    }
}
