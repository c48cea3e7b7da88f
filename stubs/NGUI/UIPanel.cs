// Stands in for NGUI 2.x's UIPanel: the component that draws the widgets under it. The code only
// switches it on and off (Behaviour.enabled); nothing is drawn.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
}
