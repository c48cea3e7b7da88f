// Stands in for NGUI 2.x's UIInput: a text box that shows its text in a child UILabel. It keeps
// the typed text, takes typed characters by the "OnInput" message (as NGUI's UICamera sends
// Input.inputString to the selected object), and on Enter sends functionName with the text to
// eventReceiver (NGUI's "OnSubmit"). The label's text at start is the placeholder (default) text.
using UnityEngine;

public class UIInput : MonoBehaviour
{
    public UILabel label;
    public int maxChars = 0;
    public GameObject eventReceiver;
    public string functionName = "OnSubmit";

    string mText = "";
    string mDefaultText = "";
    bool mDoInit = true;
    bool mSelected = false;

    public string text
    {
        get
        {
            if (mDoInit)
            {
                Init();
            }
            return mText;
        }
        set
        {
            if (mDoInit)
            {
                Init();
            }
            mText = value ?? "";
            UpdateLabel();
        }
    }

    void Init()
    {
        mDoInit = false;
        if (label == null)
        {
            label = GetComponentInChildren<UILabel>();
        }
        if (label != null)
        {
            mDefaultText = label.text;
        }
    }

    void Start()
    {
        if (mDoInit)
        {
            Init();
        }
    }

    void UpdateLabel()
    {
        if (label != null)
        {
            label.text = (mText.Length == 0 && !mSelected) ? mDefaultText : mText;
        }
    }

    // Selecting takes up what the label shows (the code writes numbers into the label directly);
    // the placeholder counts as empty. Deselecting an empty box shows the placeholder again.
    void OnSelect(bool isSelected)
    {
        if (mDoInit)
        {
            Init();
        }
        if (isSelected)
        {
            if (label != null)
            {
                mText = label.text == mDefaultText ? "" : label.text;
            }
            mSelected = true;
        }
        else
        {
            mSelected = false;
        }
        UpdateLabel();
    }

    // Typed characters: '\b' deletes the last one, '\n' or '\r' submits, others are appended up to
    // maxChars (0 = no limit). Typing into a box that is not selected selects it first, as the
    // click that NGUI needs before typing would.
    void OnInput(string input)
    {
        if (!mSelected)
        {
            OnSelect(true);
        }
        foreach (char c in input)
        {
            if (c == '\b')
            {
                if (mText.Length > 0)
                {
                    mText = mText.Substring(0, mText.Length - 1);
                }
            }
            else if (c == '\r' || c == '\n')
            {
                UpdateLabel();
                Submit();
                return;
            }
            else if (c >= ' ' && (maxChars <= 0 || mText.Length < maxChars))
            {
                mText += c;
            }
        }
        UpdateLabel();
    }

    void Submit()
    {
        if (eventReceiver == null)
        {
            eventReceiver = gameObject;
        }
        if (!string.IsNullOrEmpty(functionName))
        {
            eventReceiver.SendMessage(functionName, mText, SendMessageOptions.DontRequireReceiver);
        }
        OnSelect(false);
    }
}
