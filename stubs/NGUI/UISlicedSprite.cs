// Stands in for NGUI 2.x's UISlicedSprite: a nine-sliced UISprite. It adds nothing the code uses.
using UnityEngine;

public class UISlicedSprite : UISprite
{
}
