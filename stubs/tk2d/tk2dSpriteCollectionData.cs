// Stands in for 2D Toolkit's tk2dSpriteCollectionData (with tk2dSpriteDefinition): a sprite
// collection, here only the sprites' names, looked up by name for SetSprite. No art is loaded.
using UnityEngine;

public class tk2dSpriteDefinition
{
    public string name;
}

public class tk2dSpriteCollectionData : MonoBehaviour
{
    public tk2dSpriteDefinition[] spriteDefinitions = new tk2dSpriteDefinition[0];

    // The id (index) of the sprite with that name, or defaultValue.
    public int GetSpriteIdByName(string name, int defaultValue)
    {
        for (int i = 0; i < spriteDefinitions.Length; ++i)
        {
            if (spriteDefinitions[i] != null && spriteDefinitions[i].name == name)
            {
                return i;
            }
        }
        return defaultValue;
    }
}
