using UnityEngine;

public class MsgTipNoWindowSub : MonoBehaviour {

    public GameObject m_pLable;

    private NoWindow m_pNoWindow;

    private UILabel m_pUILable;

    /// <summary>
    /// Number of newer lines added since this one; 0 keeps it at the anchor point.
    /// </summary>
    int m_iPosIndex = 0;

    public int m_iMyId;

	// Use this for initialization
	void Awake () 
    {
        // The label is cached in Awake, so Init must come after the object is awake.
        m_pUILable = m_pLable.GetComponent<UILabel>();
	}

    public void AnimationFlish()
    {
        Destroy(gameObject);
    }

    void OnDestroy()
    {
        if (m_pNoWindow != null)
        {
            m_pNoWindow.OnDestroySub(m_iMyId);
        }
    }


    public MsgTipNoWindowSub Init(NoWindow pNoWindow, string sText, int iMyId)
    {

        m_pNoWindow = pNoWindow;
        m_pUILable.text = sText;
        m_iMyId = iMyId;
        m_pUILable.alpha = 50;
        return this;
    }

    public void UpDatePos()
    {
        m_iPosIndex++;
        // With the default maximum of 5, the line sits at y 0, 40, 80, 120 and 160, and the fifth
        // push destroys it.
        if (m_iPosIndex >= m_pNoWindow.m_iMaxLableNum)
        {
            Destroy(gameObject);
            return;
        }
        transform.localPosition = new Vector3(0, m_iPosIndex*40);
    }

}
