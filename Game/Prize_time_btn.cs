/*
 * Shows a countdown button for a chain of timed rewards from the COUNTAWARD table, where each
 * entry gives a required time, an award id and the next entry's id. Start registers the claim
 * acknowledgement and loads the current entry from user flags. A confirmed claim advances the
 * button to the next entry and refreshes the reward panel. A click opens that panel with the
 * current award id and claimable flag.
 */
using UnityEngine;

public class Prize_time_btn : MonoBehaviour {
	public UILabel mCutTime;
	public GameObject mEffect;
	private int m_iNextPrizeId;
	private int m_iAwardId;
    private bool m_bIsCan;

	void Start(){
		Client.GetIO().AddCallBack(Protocol._MESSAGE_ID.USER_GETCOUNTAWARD_ACK, BackCallPrize);
		Init();
	}

	public void Init(){
        mEffect.SetActive(false);
		int iPreizeId = Client.GetUser().GetUserData().GetUserFlag().iCountAwardID;
		int iTime = Client.GetUser().GetUserData().GetUserFlag().iCountAwardTm;
		SetPrizeState(iTime, iPreizeId);
	}

	public void SetPrizeState(int iTime, int iPreizeId){
        // Claimability is reset here and is set again only when SetCutTime sees less than one
        // second left. An id below 1, or one missing from the table, hides the button.
        m_bIsCan = false;
		if(iPreizeId < 1){ //领取完全
			SetHide();
			return ;
		}

		UnityXmlNote pNode;
		pNode = Client.GetDB().COUNTAWARD.Get(iPreizeId);

		if(pNode == null){
			SetHide();
			return ;
		}

		int iAwardTime = pNode.GetInt("time");
		int iAwardId = pNode.GetInt("Awardid");
		int iNextID = pNode.GetInt("NextID");
		m_iNextPrizeId = iNextID;
		m_iAwardId = iAwardId;
		//可领取
		if(iAwardTime <= iTime){
			SetCutTime(0);
		}else{ //倒计时
			// Example: entry time 600 and iTime 450 start a timer of 150 that reports to
			// SetCutTime.
			int cutTime = (iAwardTime - iTime);
			Client.GetTimerMgr().SetTimer(cutTime, SetCutTime, 1);
		}

	}

	//倒计时时间显示
	public void SetCutTime(float time){
		if((int)time < 1){
            m_bIsCan = true;
			mCutTime.text = Client.GetLanguageById(2040);
            mEffect.SetActive(true);
			return;
		}
        mEffect.SetActive(false);
        mCutTime.text = Client.GetTimeShowType((int)time, true); 
	}

	//回调领取奖励
	public void BackCallPrize(IODefine.BodyData _data){
		Protocol.User.getcountaward_ack pUserSelectItemKind_Ack = (Protocol.User.getcountaward_ack)_data.body;
		
		if(pUserSelectItemKind_Ack.nErrorCode==90001190){
			BackPrize();
		}
		Client.ShowMsgTip(pUserSelectItemKind_Ack.nErrorCode);
	}

	//返回领取后的按钮状态
	public void BackPrize(){
		// Elapsed time 0 makes the next entry count down its whole time, unless that time is 0 or
		// less.
		SetPrizeState(0, m_iNextPrizeId);
		GameObject pPrize_time_ui = Client.Find("jishijiangli");
        pPrize_time_ui.GetComponent<Prize_time_ui>().SetPtize(m_iAwardId, m_bIsCan);
	}

	//隐藏按钮
	public void SetHide(){
		gameObject.SetActive(false);
	}


	void OnClick(){
		Client.ShowPanel("jishijiangli");
		GameObject pPrize_time_ui = Client.Find("jishijiangli");
		pPrize_time_ui.GetComponent<Prize_time_ui>().SetPtize(m_iAwardId, m_bIsCan);
	}
}
