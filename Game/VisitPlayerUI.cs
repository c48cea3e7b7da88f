/*
 * Fills the panel shown while visiting another player: their name and cup count, plus Client's
 * gold and jade balances with bars against the storage caps. Leave hands off to
 * PlayerBuildManager.
 */
using UnityEngine;

public class VisitPlayerUI : MonoBehaviour {


    public UILabel m_pPlayName;
    public UILabel m_pPlaynCup;
    public UILabel mSelfMoney;
    public UILabel mSelfJade;
    public UILabel mMaxMoney;
    public UILabel mMaxJade;
    public UISlider mMoneySilider;
    public UISlider mJadeSilider;

	// Use this for initialization
	void Start () {
		
	}

    public void InitPlayInfo(string sName,int iCup)
    {
        m_pPlayName.text = sName;
        m_pPlaynCup.text = iCup.ToString();
        SetSelfMoney();
        SetSelfJade();
    }

    //设置金币视图
    public void SetSelfMoney()
    {
        int iMoney = Client.GetMoney();
        mSelfMoney.text = iMoney.ToString();

        int iMaxMoney = Client.GetUser().GetUserData().GetBulidData().GetBulidMoneyMax();
        // A cap below 1 returns before the division, leaving the bar, cap label and colors as they
        // were.
        if (iMaxMoney < 1)
        {
            return;
        }
        // Unlike the battle screen, the fill is the balance over the cap, so 1500 of 2000 gives
        // 0.75.
        float fmoney = (float)iMoney / (float)iMaxMoney;
        mMoneySilider.sliderValue = fmoney;
        mMaxMoney.text = string.Empty + iMaxMoney;

        // At or above the cap both labels turn red, so 2000 of 2000 is red.
        if (iMoney >= iMaxMoney)
        {
            mSelfMoney.color = Color.red;
            mMaxMoney.color = Color.red;
        }
        else
        {
            mSelfMoney.color = Color.white;
            mMaxMoney.color = Color.white;
        }
    }

    //设置圣水视图
    public void SetSelfJade()
    {
        int iJade = Client.GetCoin();
        mSelfJade.text = iJade.ToString();

        int iMaxJade = Client.GetUser().GetUserData().GetBulidData().GetBulidJadeMax();
        if (iMaxJade < 1)
        {
            return;
        }
        // Same rules as gold: the fill is the balance over the cap, and the labels turn red at or
        // above it.
        float fJade = (float)iJade / (float)iMaxJade;
        mJadeSilider.sliderValue = fJade;
        mMaxJade.text = string.Empty + iMaxJade;

        if (iJade >= iMaxJade)
        {
            mSelfJade.color = Color.red;
            mMaxJade.color = Color.red;
        }
        else
        {
            mSelfJade.color = Color.white;
            mMaxJade.color = Color.white;
        }
    }

    public void Leave()
    {
        Client.GetPlayOpMap().GetComponent<PlayerBuildManager>().Leave();
    }
}
