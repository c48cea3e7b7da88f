// Stands in for 2D Toolkit 1.x's tk2dBaseSprite: the base of the tk2d sprites. It keeps the sprite
// id in its collection, its colour and its scale (tk2d scales the mesh, not the transform);
// nothing is drawn.
using UnityEngine;

public abstract class tk2dBaseSprite : MonoBehaviour
{
    public tk2dSpriteCollectionData Collection;
    public int spriteId = 0;

    Color mColor = Color.white;
    Vector3 mScale = Vector3.one;

    public Color color
    {
        get { return mColor; }
        set { mColor = value; }
    }

    public Vector3 scale
    {
        get { return mScale; }
        set { mScale = value; }
    }

    public void FlipX()
    {
        scale = new Vector3(-mScale.x, mScale.y, mScale.z);
    }

    // As tk2d: a name that is not in the collection is an error and the sprite stays as it was.
    public void SetSprite(string spriteName)
    {
        int id = Collection != null ? Collection.GetSpriteIdByName(spriteName, -1) : -1;
        if (id == -1)
        {
            Debug.LogError("SetSprite - Sprite not found in collection: " + spriteName);
            return;
        }
        spriteId = id;
    }
}
