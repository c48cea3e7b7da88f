/*
 * Label over a building for a full or waiting state. Init picks its text by BuildID and hides it,
 * and OnFullOrWait turns it on or off.
 */
using UnityEngine;

public class BuildFullOrWait : MonoBehaviour
{
    public UILabel m_pLable;                    // 显示label
    protected int m_iTextIdFull = 542;          //已满（文本ID）
    protected int m_iTextIdWait = 543;          //等待（文本ID）

    public void Init(long i64DefId)
    {
        UnityXmlNote pBuildDef = Client.GetDB().BUILDDATADB.Get(i64DefId);
        int iBuildNameId = pBuildDef.GetInt("BuildID");

        // BuildID 7 uses text 542 and BuildID 6 uses text 543; for any other ID the label keeps
        // its preset text.
        if (iBuildNameId == 7)
        {
            m_pLable.text = Client.GetLanguageById(m_iTextIdFull);
        }

        if (iBuildNameId == 6)
        {
            m_pLable.text = Client.GetLanguageById(m_iTextIdWait);
        }

        gameObject.SetActive(false);
    }

    public void OnFullOrWait(bool bIsFullOrWait)
    {
        gameObject.SetActive(bIsFullOrWait);
    }
}
