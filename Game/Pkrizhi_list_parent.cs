/*
 * One battle log row, filled by either of two overloads: one takes a SynMailData, the other an
 * EmailData.PKOneDate. The row shows the name, lost gold and elixir, both cup values, a
 * percentage, a formatted time, a result text and the stars. It also keeps the enemy id for the
 * revenge and write buttons. An entry with an empty nickname or a time below 1 leaves the row
 * unchanged.
 */
using System;

using UnityEngine;
using synData;

public class Pkrizhi_list_parent : MonoBehaviour
{
    public UILabel mName;

    public UILabel mLostMoney;

    public UILabel mLostJade;

    public UILabel mTime;

    public UILabel mOtherCup;

    public UILabel mResult;

    public UILabel mPercent;

    public UILabel mSeflCup;

    public GameObject mStar1;

    public GameObject mStar1ed;

    public GameObject mStar2;

    public GameObject mStar2ed;

    public GameObject mStar3;

    public GameObject mStar3ed;
    
    /// <summary>
    /// Enemy id from the last filled entry; Revenge and Write send it.
    /// </summary>
    Int64 iUserId;

    /// <summary>
    /// Never set here, so Write passes 0.
    /// </summary>
    int iClanId;

    /// <summary>
    /// Only the PKOneDate overload stores the name. After the SynMailData overload, Write sends the
    /// name from an earlier fill, or an empty string.
    /// </summary>
    string sName = string.Empty;


    public void SetPkrizhiListData(SynMailData _SynMailData)
    {
        if (_SynMailData.szNickName == string.Empty)
        {
            return;
        }
        if (_SynMailData.iAttTm < 1)
        {
            return;
        }

        iUserId = _SynMailData.i64EnermyID;
        string sNmae = _SynMailData.szNickName;
        int iLostMoney = _SynMailData.iGold;
        int iLostElixir = _SynMailData.iElixir;
        int iTime = _SynMailData.iAttTm;
        int iCup = _SynMailData.iAttCup;
        int iStar = _SynMailData.iStar;
        int iPer = _SynMailData.iDeadper;
        int iSelfCup = _SynMailData.iCup;

        mName.text = sNmae;
        mLostMoney.text = string.Empty + iLostMoney;
        mLostJade.text = string.Empty + iLostElixir;
        mOtherCup.text = string.Empty + iCup;
        mPercent.text = string.Empty + iPer;
        mSeflCup.text = string.Empty + iSelfCup;
        // The time is formatted, then put into language text 873 through Client.GetReplaceString.
        string timeS = Client.GetTimeShowType(iTime,false);
        string msg = Client.GetLanguageById(873);
        string retMsg = Client.GetReplaceString(msg, timeS);
        mTime.text = retMsg;
        // One or more stars selects result text 872; zero stars selects 871.
        if (iStar >= 1)
        {
            mResult.text = Client.GetLanguageById(872);
        }
        else
        {
            mResult.text = Client.GetLanguageById(871);
        }

        SetStartShow(iStar);
    }

    /// <summary>
    /// Same display as the SynMailData overload, plus a null check on the entry and storing the
    /// name for Write.
    /// </summary>
    public void SetPkrizhiListData(EmailData.PKOneDate _PKOneDate)
    {
		if(_PKOneDate == null)
		{
			return;
		}
        if (_PKOneDate.dPKInfoDate.szNickName == string.Empty)
        {
            return;
        }
        if (_PKOneDate.dPKInfoDate.iAttTm < 1)
        {
            return;
        }

        iUserId = _PKOneDate.dPKInfoDate.i64EnermyID;
        string sNmae = _PKOneDate.dPKInfoDate.szNickName;
        int iLostMoney = _PKOneDate.dPKInfoDate.iGold;
        int iLostElixir = _PKOneDate.dPKInfoDate.iElixir;
        int iTime = _PKOneDate.dPKInfoDate.iAttTm;
        int iCup = _PKOneDate.dPKInfoDate.iAttCup;
        int iStar = _PKOneDate.dPKInfoDate.iStar;
        int iPer = _PKOneDate.dPKInfoDate.iDeadper;
        int iSelfCup = _PKOneDate.dPKInfoDate.iCup;

        mName.text = sNmae;
        mLostMoney.text = string.Empty + iLostMoney;
        mLostJade.text = string.Empty + iLostElixir;
        mOtherCup.text = string.Empty + iCup;
        mPercent.text = string.Empty + iPer;
        mSeflCup.text = string.Empty + iSelfCup;

        sName = sNmae;
        string timeS = Client.GetTimeShowType(iTime, false);
        string msg = Client.GetLanguageById(873);
        string retMsg = Client.GetReplaceString(msg, timeS);
        mTime.text = retMsg;
        if (iStar >= 1)
        {
            mResult.text = Client.GetLanguageById(872);
        }
        else
        {
            mResult.text = Client.GetLanguageById(871);
        }

        SetStartShow(iStar);
    }

    /// <summary>
    /// Each slot k shows mStark when k is at most the count, and mStarked otherwise. For example, 2
    /// shows stars 1 and 2 plus mStar3ed. A count of 0 or less shows only the ed objects, and
    /// anything above 3 acts as 3.
    /// </summary>
    public void SetStartShow(int _num)
    {
        mStar1.SetActive(true);
        mStar2.SetActive(true);
        mStar3.SetActive(true);

        mStar1ed.SetActive(true);
        mStar2ed.SetActive(true);
        mStar3ed.SetActive(true);
        if (_num > 2)
        {
            mStar1ed.SetActive(false);
            mStar2ed.SetActive(false);
            mStar3ed.SetActive(false);
        }
        else if (_num > 1)
        {
            mStar3.SetActive(false);
            mStar1ed.SetActive(false);
            mStar2ed.SetActive(false);
        }
        else if (_num > 0)
        {
            mStar2.SetActive(false);
            mStar3.SetActive(false);
            mStar1ed.SetActive(false);
        }
        else
        {
            mStar1.SetActive(false);
            mStar2.SetActive(false);
            mStar3.SetActive(false);
        }
    }

    public void Revenge()
    {
        Client.HidePanel("mail");
        // Hides the mail panel, then opens a fixed map id with the stored enemy id as the second
        // argument.
        Client.GetOpMap().GetComponent<GameMapManager>().OpenMap(30002, iUserId);
    }

    public void RePlay()
    {
    }


    public void Write()
    {
        Client.ShowTopMenuPanel("FriendFunBtn_parent");
        FriendFunBtn_parent obj = Client.Find("FriendFunBtn_parent").GetComponent<FriendFunBtn_parent>();
        // Passes the stored id, name, clan id and 3 to the friend menu, then places the menu at
        // 0,0,0.
        obj.OnFunData(iUserId, sName, iClanId, 3);
        obj.SetSelfPos(0, 0, 0);




    }

    /// <summary>
    /// Parent's local position minus the grandparent's local position. For example, (100,50,0) and
    /// (20,10,0) give (80,40,0).
    /// </summary>
    public Vector3 GetOffsetPos()
    {
        Vector3 _pos = transform.parent.localPosition;
        _pos -= transform.parent.parent.localPosition;
        return _pos;
    }
}
