/*
 * Fills the timed-reward panel for one award id. It reads Gold, Elixir, Money and Feats from the
 * Award table and packs the positive amounts into the mAwardGameObj slots in that order. The claim
 * button is enabled only when the caller says the reward is ready. ClickGetPrize sends the claim
 * request and is ignored while bIsCanClick is false; Prize_time_btn handles the acknowledgement.
 */
using UnityEngine;

/// <summary>
/// 计时奖励
/// </summary>
public class Prize_time_ui : MonoBehaviour {

	public UILabel mAwardText1;
	public UILabel mAwardText2;
	public UILabel mAwardText3;
	public UILabel mAwardText4;
	public UISprite mAwardIcon1;
    public UISprite mAwardIcon2;
    public UISprite mAwardIcon3;
    public UISprite mAwardIcon4;
	public GameObject[] mAwardGameObj;
	public UIImageButton mButton;
	private bool bIsCanClick;

	private int mAwardNum ;

	public void SetPtize(int awardId, bool isCanClick){
		ClearAward();
		// The flag is stored before the table lookup. An unknown awardId therefore still changes
		// claimability but leaves the slots and button as they were, apart from the cleared
		// labels.
		bIsCanClick = isCanClick;
		UnityXmlNote pNode = Client.GetDB().Award.Get(awardId);
		if(pNode == null){
			return ;
		}
		int iGold = pNode.GetInt("Gold");
		int iElixir = pNode.GetInt("Elixir");
		int iExp = pNode.GetInt("Exp");
        int iFeats = pNode.GetInt("Feats");
        int iCardPoint = pNode.GetInt("Money");
		
		
		// Slots fill in call order and skip amounts under 1, so the visible slots are packed with
		// no gaps. Exp is read but never shown here.
		SetAllAwardHid();
		SetAwardShowPrize(iGold,1);
		SetAwardShowPrize(iElixir,2);
        SetAwardShowPrize(iCardPoint, 3);
        SetAwardShowPrize(iFeats, 4);
		
        if (isCanClick)
        {
            mButton.isEnabled = true;
        }
        else
        {
            mButton.isEnabled = false;
        }
	}

	private void ClearAward(){
		mAwardText1.text = string.Empty;
		mAwardText2.text = string.Empty;
		mAwardText3.text = string.Empty;
		mAwardText4.text = string.Empty;
	}

	/// <summary>
	/// Writes into the first of the four fixed labels whose text is empty, so ClearAward must run
	/// first. Amounts under 1 and any fifth value are dropped.
	/// </summary>
	private void SetAwardShow(int _data, int type){
		if(_data<1){
			return ;
		}
		if(mAwardText1.text == string.Empty ){
			mAwardText1.text = string.Empty+ _data;
			mAwardIcon1.spriteName = Client.GetMoneyIcon(type);
		}else if(mAwardText2.text == string.Empty ){
			mAwardText2.text = string.Empty+ _data;
			mAwardIcon2.spriteName = Client.GetMoneyIcon(type);
		}else if(mAwardText3.text == string.Empty ){
			mAwardText3.text = string.Empty+ _data;
			mAwardIcon3.spriteName = Client.GetMoneyIcon(type);
		}else if(mAwardText4.text == string.Empty ){
			mAwardText4.text = string.Empty+ _data;
			mAwardIcon4.spriteName = Client.GetMoneyIcon(type);
		}

	}

    public void ClickGetPrize()
    {
		if(!bIsCanClick){
			return ;
		}
        Protocol.User.getcountaward pUser_getcountaward_Pack = PackBuild.GetPackBuild().GetGetCountAwardPack();
        Client.GetIO().SendIoMsg(pUser_getcountaward_Pack.nMsgID, pUser_getcountaward_Pack);
    }

	public void ClickClose(){
		Client.HidePanel("jishijiangli");
	}

	public void SetAllAwardHid(){
		mAwardNum = 0;
		foreach(GameObject go in mAwardGameObj){
			go.GetComponent<UIPanel>().enabled = false;
		}
	}

	public void SetAwardShowPrize(int _data,int _type){
		if(_data<1){
			return ;
		}
		// Once every slot is used, further amounts are dropped. mAwardNum is reset only by
		// SetAllAwardHid, and slots are shown by enabling their UIPanel rather than activating the
		// object.
		if(mAwardNum>=mAwardGameObj.Length){
			return;
		}
		GameObject pGameObject = mAwardGameObj[mAwardNum++];
		pGameObject.transform.FindChild("num").gameObject.GetComponent<UILabel>().text=string.Empty+_data;
		pGameObject.transform.FindChild("icon").gameObject.GetComponent<UISprite>().spriteName = Client.GetMoneyIcon(_type);
		pGameObject.GetComponent<UIPanel>().enabled = true;
	}
	
}
