// Stands in for NGUI 2.x's UICheckbox: a toggle. It keeps its state; a click ("OnClick") flips it,
// and every change after Start sends functionName(bool isChecked) to eventReceiver (this object
// when none is set). Start applies startsChecked and sends it once, as NGUI does.
using UnityEngine;

public class UICheckbox : MonoBehaviour
{
    public bool startsChecked = true;
    public GameObject eventReceiver;
    public string functionName = "OnActivate";

    bool mChecked = true;
    bool mStarted = false;

    public bool isChecked
    {
        get { return mChecked; }
        set { Set(value); }
    }

    void Start()
    {
        if (eventReceiver == null)
        {
            eventReceiver = gameObject;
        }
        mChecked = !startsChecked;
        mStarted = true;
        Set(startsChecked);
    }

    void OnClick()
    {
        if (enabled)
        {
            isChecked = !isChecked;
        }
    }

    void Set(bool state)
    {
        if (!mStarted)
        {
            mChecked = state;
            startsChecked = state;
        }
        else if (mChecked != state)
        {
            mChecked = state;
            if (eventReceiver != null && !string.IsNullOrEmpty(functionName))
            {
                eventReceiver.SendMessage(functionName, mChecked, SendMessageOptions.DontRequireReceiver);
            }
        }
    }
}
