/*
 * Drives the sign-in reward panel. It marks every Prize_Login_List in the scene by comparing each
 * list's miIndex with a signed day index. It sends the daily-award and exchange requests and
 * switches between three child views. ExchangeClick registers ExchangeAck before sending the
 * exchange request. That handler closes the panel through ClickClose on one specific error code,
 * which also empties the exchange input label.
 */
using UnityEngine;

/// <summary>
/// 领取奖励页面
/// LoginPrize_ui
/// Ma_reward_ui
/// </summary>
public class Prize_Login_ui : MonoBehaviour {
	public GameObject mPrizeLoginList; //领取签到奖励
	public GameObject mExchange;		//会员兑换
	public GameObject mExchangeReward;  //兑换领取奖励
	public Prize_Login_List mList1;
	public Prize_Login_List mList2;
	public Prize_Login_List mList3;
	public Prize_Login_List mList4;
	public Prize_Login_List mList5;
	

	/// <summary>
	/// The absolute value gives the position and the sign gives the state of that position. For
	/// index 3, entries with miIndex below 3 get -1, entry 3 gets 1 and entries above 3 get 2. For
	/// index -3, entry 3 gets -1 as well. Entries are found with FindObjectsOfType, so every active
	/// Prize_Login_List is updated, not only mList1 to mList5.
	/// </summary>
	public void SetLoginPrizeData(int index){
		int iAbsIndex = Mathf.Abs(index);
		
		Prize_Login_List[] pPrize_Login_List_Array = FindObjectsOfType(typeof(Prize_Login_List)) as Prize_Login_List[];
		foreach(Prize_Login_List pList in pPrize_Login_List_Array){
			if(iAbsIndex > pList.miIndex){
				pList.SetCanClick(-1);
			}
			if(iAbsIndex == pList.miIndex){
				if(index >0){
					pList.SetCanClick(1);
				}else{
					pList.SetCanClick(-1);
				}
				
			}
			if(iAbsIndex < pList.miIndex){
				pList.SetCanClick(2);
			}
		}
	}

    public void ClickCall()
    {
        Protocol.User.getdayaward pGetDayAward_Pack = PackBuild.GetPackBuild().GetGetDayAwardPack();
        Client.GetIO().SendIoMsg(pGetDayAward_Pack.nMsgID, pGetDayAward_Pack);
    }

	public void ExchangeClick(){
		UILabel pUILabel  = mExchange.transform.FindChild("Ma_Label").GetComponent<UILabel>();
		if(pUILabel != null){
			Client.GetIO().AddCallBack(Protocol._MESSAGE_ID.CLIENTPRO_EXCHANGE_ACK, ExchangeAck);
			Protocol.User.Exchange pExchangePack = PackBuild.GetPackBuild().GetUserExchange(pUILabel.text);
			Client.GetIO().SendIoMsg(pExchangePack.nMsgID , pExchangePack);
		}

	}

	private void ExchangeAck(IODefine.BodyData _data)
	{
		Protocol.User.Exchange_Ack pUser_exchange_ack = (Protocol.User.Exchange_Ack)_data.body;
		Client.print(pUser_exchange_ack.nErrorCode);
		Client.ShowMsgTip(pUser_exchange_ack.nErrorCode);
		if(pUser_exchange_ack.nErrorCode==90000310){ //兑换成功，关闭当前页面
			ClickClose();				
			
		}
	}

	public void ClickClose(){
		UILabel pUILabel  = mExchange.transform.FindChild("Ma_Label").GetComponent<UILabel>();
		if(pUILabel != null){
			pUILabel.text = string.Empty;
		}
		Client.HidePanel("qiandao");
	}

	/// <summary>
	/// All three views are hidden first, so at most one is active afterwards. Any index other than
	/// 0, 1 or 2 leaves them all hidden. Index 2 also requests exchange activity data for the
	/// stored exchange version.
	/// </summary>
	public void SetShowState(int index){
		mPrizeLoginList.SetActive(false);
		mExchange.SetActive(false);
		mExchangeReward.SetActive(false);
		switch(index){
		case 0:
			mPrizeLoginList.SetActive(true);
			break;
		case 1:
			mExchange.SetActive(true);
			break;
		case 2:
			mExchangeReward.SetActive(true);
			Client.GetIO().GetExchangeActivity(Client.GetUser().GetUserData().GetExchangeData().GetVersion());
			break;
		}
	}

	public void OnPanelShow()
	{
        RadioParent rp = transform.FindChild("GameObject").FindChild("qiandao_Radio_parent").GetComponent<RadioParent>();
        rp.SetRadioShow(0);
	}
	
}
