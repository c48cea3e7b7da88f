// Stands in for NGUI 2.x's UISlider: a progress bar / slider. It keeps its value, clamped to 0..1
// as NGUI does; nothing is drawn.
using UnityEngine;

public class UISlider : MonoBehaviour
{
    float mValue = 1f;

    public float sliderValue
    {
        get { return mValue; }
        set { mValue = value < 0f ? 0f : (value > 1f ? 1f : value); }
    }
}
