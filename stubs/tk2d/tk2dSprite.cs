// Stands in for 2D Toolkit 1.x's tk2dSprite: the plain sprite. It adds nothing to tk2dBaseSprite.
using UnityEngine;

public class tk2dSprite : tk2dBaseSprite
{
}
