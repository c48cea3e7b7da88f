/*
 * Marker over a resource building that has something to collect. Init reads the BuildID and hides
 * the marker; OnCanGain shows or hides it and tints its background red once the matching currency
 * has reached its cap.
 */
using UnityEngine;

public class BuildCanGain : MonoBehaviour
{
    public tk2dSprite m_pBk; // 背景

    private long m_i64DefId; // 建筑defid
    private int m_iBuildNameid; //建筑名字id

    //得到建筑数据管理
    public BuildData GetBulidData()
    {
        return Client.GetUser().GetUserData().GetBulidData();
    }

    public void Init(long i64DefId)
    {
        m_i64DefId = i64DefId;
        UnityXmlNote pBuildDef = Client.GetDB().BUILDDATADB.Get(m_i64DefId);
        m_iBuildNameid = pBuildDef.GetInt("BuildID");
        gameObject.SetActive(false);
    }

    public void OnCanGain(bool bCanGain)
    {
        if (!bCanGain)
        {
            gameObject.SetActive(false);
            return;
        }

        // BuildID 2 compares money with the money cap, and BuildID 4 compares coins with the jade
        // cap. Other IDs are shown with the colour unchanged. Example: a cap of 500 with 500 held
        // gives red.
        gameObject.SetActive(true);
        // 金币
        if (m_iBuildNameid == 2)
        {
            if (GetBulidData().GetBulidMoneyMax() <= Client.GetMoney())
            {
                m_pBk.color = Color.red;
            }
            else
            {
                m_pBk.color = Color.white;
            }
        }
		// 圆宝
        else if (m_iBuildNameid == 4)
        {
            if (GetBulidData().GetBulidJadeMax() <= Client.GetCoin())
            {
                m_pBk.color = Color.red;
            }
            else
            {
                m_pBk.color = Color.white;
            }
        }
    }
}
