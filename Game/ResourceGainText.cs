/*
 * Shows a gained amount on a label, optionally tinted, and destroys its own game object when
 * OnAniPlayEnd is called.
 */
using UnityEngine;

public class ResourceGainText : MonoBehaviour 
{
    public UILabel m_pLable;
	// Use this for initialization
	public void Init(int iGainNum) {
        m_pLable.text = iGainNum.ToString();
    }

    public void Init(int iGainNum,Color pColor) {
        m_pLable.text = iGainNum.ToString();
        m_pLable.color = pColor;
    }

    public void OnAniPlayEnd() {
        Destroy(this.gameObject);
    }
}
