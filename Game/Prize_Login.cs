/*
 * Holds two day-award components. Prize_Login_List shows the award of one daily-award row in up to
 * four slots and switches its button between hidden, enabled and disabled. Prize_Login_btn reads
 * the current day award id, lights an effect when it is positive, opens the qiandao panel with
 * that id on click, and handles the claim reply.
 */
using UnityEngine;
using static Protocol;
using static Protocol.User;

public class Prize_Login_List : MonoBehaviour
{
    public UILabel mAwardText1;
	public UILabel mAwardText2;
	public UILabel mAwardText3;
	public UILabel mAwardText4;
    public UISprite mAwardIcon1;
	public UISprite mAwardIcon2;
	public UISprite mAwardIcon3;
	public UISprite mAwardIcon4;
    public UIImageButton mButton;
    public GameObject mWord;
	public GameObject mAwardParent1;
	public GameObject mAwardParent2;
	public GameObject mAwardParent3;
	public GameObject mAwardParent4;

    public int miIndex = 0;
    void Start()
    {
        SetAward();      
    }
    public void SetAward()
    {
		ClearAward();
		// Looks up the daily-award row by miIndex and then the award row it names; if either is
		// missing, the slots stay cleared but active.
		UnityXmlNote xml = Client.GetDB().DAYAWARD.Get(miIndex);
		if(xml == null)
			return;
		int awardid = xml.GetInt("Awardid");
		UnityXmlNote xmlAward = Client.GetDB().Award.Get(awardid);
		if(xmlAward == null)
			return;
		int gold = xmlAward.GetInt("Gold");
		int elixir = xmlAward.GetInt("Elixir");
		int feats = xmlAward.GetInt("Feats");
		int exp = xmlAward.GetInt("Exp");
		int money = xmlAward.GetInt("Money");
		// Call order sets slot order: gold 0, elixir 50, exp 10 puts 50 with icon 2 in slot 1 and
		// 10 with icon 5 in slot 2, and the empty slots 3 and 4 are hidden.
		SetAwardShow(gold,1);
		SetAwardShow(elixir,2);
		SetAwardShow(exp,5);
		SetAwardShow(feats,4);
		SetAwardShow(money,3);
		SetAwardHied();
    }

	private void ClearAward()
	{
		mAwardText1.text = string.Empty;
		mAwardText2.text = string.Empty;
		mAwardText3.text = string.Empty;
		mAwardText4.text = string.Empty;
		mAwardParent1.SetActive(true);
		mAwardParent2.SetActive(true);
		mAwardParent3.SetActive(true);
		mAwardParent4.SetActive(true);
	}

	private void SetAwardShow(int _data,int type)
	{
		// Amounts below 1 are skipped; the value goes into the first slot with empty text, and a
		// fifth positive value finds none and is dropped.
		if(_data < 1)
			return;
		if(mAwardText1.text == string.Empty)
		{
			mAwardText1.text = "" + _data;
			mAwardIcon1.spriteName = Client.GetMoneyIcon(type);
			return;
		}
		if(mAwardText2.text == string.Empty)
		{
			mAwardText2.text = "" + _data;
			mAwardIcon2.spriteName = Client.GetMoneyIcon(type);
			return;
		}
		if(mAwardText3.text == string.Empty)
		{
			mAwardText3.text = "" + _data;
			mAwardIcon3.spriteName = Client.GetMoneyIcon(type);
			return;
		}
		if(mAwardText4.text == string.Empty)
		{
			mAwardText4.text = "" + _data;
			mAwardIcon4.spriteName = Client.GetMoneyIcon(type);
			return;
		}

	}

	private void SetAwardHied()
	{
		if(mAwardText1.text == string.Empty)
		{
			mAwardParent1.SetActive(false);
		}
		if(mAwardText2.text == string.Empty)
		{
			mAwardParent2.SetActive(false);
		}
		if(mAwardText3.text == string.Empty)
		{
			mAwardParent3.SetActive(false);
		}
		if(mAwardText4.text == string.Empty)
		{
			mAwardParent4.SetActive(false);
		}
	}

    public void SetCanClick(int type)
    { 
	   // -1 hides the button and shows mWord, 1 shows an enabled button, 2 a disabled one; any
	   // other value changes nothing.
	   switch(type)
        {
			case -1:
				mButton.isEnabled = false;
				mButton.gameObject.SetActive(false);
	            mWord.SetActive(true);
	            break;
            case 1:
                mButton.gameObject.SetActive(true);
                mButton.isEnabled = true;
                mWord.SetActive(false);
                break;
            case 2:
                mButton.gameObject.SetActive(true);
                mButton.isEnabled = false;
                mWord.SetActive(false);
                break;
        }
    }
}

public class Prize_Login_btn : MonoBehaviour
{
    private int mIindex = 0; //领取奖励的Index
	public GameObject mEffect;
    void Start()
    {
        Client.GetIO().AddCallBack(Protocol._MESSAGE_ID.USER_GETDAYAWARD_ACK, SetLoginPrizeData);
        SetDayIndex();
    }

    public void SetLoginPrizeData(IODefine.BodyData _data)
    {
        Protocol.User.getdayaward_ack ack = (Protocol.User.getdayaward_ack)_data.body;
        // On this code the index is negated, so a positive id such as 3 becomes -3 before it goes
        // to the qiandao panel, and the effect is turned off; a tip for the code is shown in every
        // case.
        if(ack.nErrorCode == 90001200)
        {
            mIindex = -mIindex;
            Client.Find("qiandao").GetComponent<Prize_Login_ui>().SetLoginPrizeData(mIindex);
			mEffect.SetActive(false);
        }
        Client.ShowMsgTip(ack.nErrorCode);
    }
    public void SetDayIndex()//设置
    {
        mIindex = Client.GetUser().GetUserData().GetUserFlag().iDayAwardID;
		if(mIindex >0)
		{
			mEffect.SetActive(true);
		}
		else
		{
			mEffect.SetActive(false);
		}
    }
    public void OnClick()
    {
        Client.ShowPanel("qiandao");
        Client.Find("qiandao").GetComponent<Prize_Login_ui>().SetLoginPrizeData(mIindex);
    }
}
