// Stands in for NGUI 2.x's UISlider: a progress bar / slider. It keeps its value, clamped to 0..1
// as NGUI does, and sends each change as functionName(value) to eventReceiver when one is set. A
// drag on it moves the value by the drag along its length (fullSize.x pixels), as the thumb
// follows the pointer; nothing is drawn.
using UnityEngine;

public class UISlider : MonoBehaviour
{
    public GameObject eventReceiver;
    public string functionName = "OnSliderChange";
    public Vector2 fullSize = Vector2.zero;

    float mValue = 1f;

    public float sliderValue
    {
        get { return mValue; }
        set
        {
            float v = value < 0f ? 0f : (value > 1f ? 1f : value);
            if (v != mValue)
            {
                mValue = v;
                if (eventReceiver != null && !string.IsNullOrEmpty(functionName))
                {
                    eventReceiver.SendMessage(functionName, mValue, SendMessageOptions.DontRequireReceiver);
                }
            }
        }
    }

    void OnDrag(Vector2 delta)
    {
        sliderValue = mValue + delta.x / fullSize.x;
    }
}
