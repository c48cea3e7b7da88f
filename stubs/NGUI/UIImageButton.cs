// Stands in for NGUI 2.x's UIImageButton: a button that swaps its target sprite between the normal
// and pressed names. isEnabled says whether it takes input (NGUI switches its collider; here
// UICamera.Notify checks it). useLongPress is this project's own addition: while the button is
// held (OnPress true) for LongPressDelay seconds it sends "OnLongPress" to its object, again every
// LongPressRepeat seconds while held, and "OnUnLongPress" when released after a long press.
using UnityEngine;

public class UIImageButton : MonoBehaviour
{
    const float LongPressDelay = 0.5f;
    const float LongPressRepeat = 0.2f;

    public UISprite target;
    public string normalSprite;
    public string hoverSprite;
    public string pressedSprite;
    public bool useLongPress = false;

    bool mEnabled = true;
    bool mPressed = false;
    bool mLongPressed = false;
    float mNextLongPress = 0f;

    public bool isEnabled
    {
        get { return mEnabled; }
        set
        {
            if (mEnabled != value)
            {
                mEnabled = value;
                mPressed = false;
                UpdateImage();
            }
        }
    }

    void Awake()
    {
        if (target == null)
        {
            target = GetComponentInChildren<UISprite>();
        }
    }

    void OnEnable()
    {
        UpdateImage();
    }

    void UpdateImage()
    {
        if (target != null && !string.IsNullOrEmpty(normalSprite))
        {
            target.spriteName = normalSprite;
        }
    }

    void OnPress(bool pressed)
    {
        if (!mEnabled)
        {
            return;
        }
        if (pressed)
        {
            if (target != null && !string.IsNullOrEmpty(pressedSprite))
            {
                target.spriteName = pressedSprite;
            }
        }
        else
        {
            UpdateImage();
        }
        if (!useLongPress)
        {
            return;
        }
        mPressed = pressed;
        if (pressed)
        {
            mLongPressed = false;
            mNextLongPress = Time.time + LongPressDelay;
        }
        else if (mLongPressed)
        {
            mLongPressed = false;
            gameObject.SendMessage("OnUnLongPress", null, SendMessageOptions.DontRequireReceiver);
        }
    }

    void Update()
    {
        if (mPressed && useLongPress && Time.time >= mNextLongPress)
        {
            mLongPressed = true;
            mNextLongPress = Time.time + LongPressRepeat;
            gameObject.SendMessage("OnLongPress", null, SendMessageOptions.DontRequireReceiver);
        }
    }
}
