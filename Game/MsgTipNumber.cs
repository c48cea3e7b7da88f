/*
 * A badge that shows a count and pins itself to one side of a sprite in its parent. SetNumber
 * packs both into one int: the last three digits are the count, and the thousands part picks the
 * anchor side. A count of zero hides the badge by destroying its object. The anchor is added only
 * once.
 */
using UnityEngine;


public class MsgTipNumber : MonoBehaviour
{

	public UILabel m_pShowLaber;

	int m_iCurNumber;

	public int m_iMaxNumber = 99;

	public string m_sThanMaxMumber = "!";

	public float m_fOffset = 0.1f;

	/// <summary>
	/// Divisor that splits the packed number: the remainder is the count, and the multiple of it is
	/// the side.
	/// </summary>
	int m_iSideBaseData = 1000;

	void Start () 
    {
        if (m_pShowLaber == null)
        {
            m_pShowLaber = GetComponentInChildren<UILabel>();
        }


	}

    public void SetNumber(int iNumber)
    {
        // For example, 2015 gives count 15 and side 2000, which anchors Left with x offset
        // m_fOffset. 3120 gives count 120, which shows as "!" with the default maximum of 99.
        m_iCurNumber = iNumber % m_iSideBaseData;
        int iSide = iNumber / m_iSideBaseData * m_iSideBaseData;
        

        // A packed value with a zero count, such as 4000, or a negative input destroys the badge.
        if (m_iCurNumber <= 0)
        {
            Hide();
            return;
        }
        string sText = m_iCurNumber.ToString();
        // The replacement text is used only when it is non-empty; with an empty string the real
        // count is shown.
        if (m_iCurNumber > m_iMaxNumber && !string.IsNullOrEmpty(m_sThanMaxMumber))
        {
            sText = m_sThanMaxMumber;
        }
        m_pShowLaber.text = sText;
        AddAnchor(iSide);
    }

    public void AddAnchor(int iSide)
    {
        // An anchor from an earlier call is kept, so the first number shown fixes the side.
        if (gameObject.GetComponent<UIAnchor>() != null)
        {
            return;
        }
        UIAnchor.Side aSide = UIAnchor.Side.Center;
        Vector2 aOffset = new Vector2(0,0);//偏移
        // Sides 1000 to 8000 go clockwise from bottom left, and 9000 is the center. Each offset
        // points toward the middle: positive x on the left edges, negative on the right, positive
        // y at the bottom, negative at the top. Any other value, such as 0 from a plain count,
        // gives Center with no offset.
        switch (iSide)
        {
            case 1000:
                {
                    aSide = UIAnchor.Side.BottomLeft;
                    aOffset.x = m_fOffset;
                    aOffset.y = m_fOffset;
                }
                break;
            case 2000:
                {
                    aSide = UIAnchor.Side.Left;
                    aOffset.x = m_fOffset;
                }
                break;
            case 3000:
                {
                    aSide = UIAnchor.Side.TopLeft;
                    aOffset.x = m_fOffset;
                    aOffset.y = -m_fOffset;
                }
                break;
            case 4000:
                {
                    aSide = UIAnchor.Side.Top;
                    aOffset.y = -m_fOffset;
                }
                break;
            case 5000:
                {
                    aSide = UIAnchor.Side.TopRight;
                    aOffset.x = -m_fOffset;
                    aOffset.y = -m_fOffset;
                }
                break;
            case 6000:
                {
                    aSide = UIAnchor.Side.Right;
                    aOffset.x = -m_fOffset;
                }
                break;
            case 7000:
                {
                    aSide = UIAnchor.Side.BottomRight;
                    aOffset.x = -m_fOffset;
                    aOffset.y = m_fOffset;
                }
                break;
            case 8000:
                {
                    aSide = UIAnchor.Side.Bottom;
                    aOffset.y = m_fOffset;
                }
                break;
            case 9000:
                {
                    aSide = UIAnchor.Side.Center;
                }
                break;
        }
        UIAnchor aUIAnchor = gameObject.AddComponent<UIAnchor>();
        aUIAnchor.side = aSide;
        // The anchor follows the first UISprite found under this object's parent.
        aUIAnchor.widgetContainer = transform.parent.GetComponentInChildren<UISprite>();
        aUIAnchor.relativeOffset = aOffset;
    }

    public void Hide()
    {
        Destroy(gameObject);
    }




}
