// Stands in for NGUI 2.x's UIViewport: names the two UI corners (topLeft, bottomRight) of the screen
// area a second camera draws into. It keeps them; there is no screen, so no camera rect is set.
using UnityEngine;

public class UIViewport : MonoBehaviour
{
    public Transform topLeft;
    public Transform bottomRight;
}
