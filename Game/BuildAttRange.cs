/*
 * Shows a building's attack range as two rings. For type 9 buildings, Init sizes a white
 * maximum-range ring and an optional red minimum-range ring from the table. FollowMe moves the
 * rings only when Init enabled them, and Hide parks them at a far-away point.
 */
using UnityEngine;
public class BuildAttRange : MonoBehaviour
{
    public tk2dSprite m_pRangeWhite;
    public tk2dSprite m_pRangeRed;

    UnityXml BuildData = null;

    Vector3 outPos = new Vector3(10000, 10000, 10000);
    /// <summary>
    /// Table ranges are divided by this value, so an AttackRange of 512 scales the ring by 2.
    /// </summary>
    float m_iUntilW = 256;

    bool m_bIsCanShow = false;

    // Use this for initialization
    void Start()
    {
        BuildData = Client.GetDB().BUILDDATADB;
        m_pRangeRed.gameObject.SetActive(false);
    }
    public void Init(long i64DefId)
    {
        if(Client.GetBuildType(i64DefId, true) == 9)
        {
            UnityXmlNote pXmlNote = BuildData.Get(i64DefId);
            int iMax = pXmlNote.GetInt("AttackRange");
            m_pRangeWhite.scale = new Vector3(iMax / m_iUntilW, iMax / m_iUntilW, 1);

            // A MinAttackRange of 0 or less hides the red ring.
            int iMin = pXmlNote.GetInt("MinAttackRange");
            if (iMin > 0)
            {
                m_pRangeRed.gameObject.SetActive(true);
                m_pRangeRed.scale = new Vector3(iMin / m_iUntilW, iMin / m_iUntilW, 1);
            }
            else
            {
                m_pRangeRed.gameObject.SetActive(false);
            }

            m_bIsCanShow = true;
        }
        else
        {
            // For other types FollowMe ignores calls, so the rings stay wherever they are.
            m_bIsCanShow = false;
        }
    }

    public void FollowMe(Vector3 pos)
    {
        if (m_bIsCanShow)
        {
            transform.position = pos;
        }
    }

    public void Hide()
    {
        // Moves the rings rather than deactivating them, so FollowMe can bring them back directly.
        transform.position = outPos;
    }
}
