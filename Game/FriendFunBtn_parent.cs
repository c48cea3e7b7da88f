/*
 * Drives the popup opened from a player row. OnFunData stores the target user and name and shows
 * one of four button groups. Each button forwards the stored user id to FriendManager and then
 * closes the popup. mFriendManager is found in Start, so the handlers rely on Start having run.
 */
using UnityEngine;

public class FriendFunBtn_parent : MonoBehaviour {


	public GameObject mFriend;
	public GameObject mRequest;
	public GameObject mFind;
	public GameObject mRanking;
	public UILabel mName;
	public GameObject mParent;
    public UISlicedSprite mSprite;
	private FriendManager mFriendManager;
    private long mI64UserId;
    private int iClanId;
	private string sName = string.Empty;

	void Start () {
        mFriendManager = Client.GetOpMap().GetComponent<FriendManager>();
	}

	public void SetSelfPos(Transform OtherTransform){
		// z is fixed at -80, the same depth FriendList passes to the other overload.
		Vector3 vPos = new Vector3 (OtherTransform.localPosition.x, OtherTransform.localPosition.y, -80f);
		mParent.transform.localPosition = vPos;
	}

	public void SetSelfPos(float x,float y, float z){
		Vector3 vSize = mSprite.gameObject.transform.localScale;
		float fx = x;
		float fy = y;
		mParent.transform.localPosition = new Vector3 (fx, fy, z);
	}

    //设置不同的模式
    public void SetShowType(int _type)
    {
        mFriend.SetActive(false);
        mRequest.SetActive(false);
        mFind.SetActive(false);
		mRanking.SetActive (false);
        // Type 1 is friend, 2 is request, 3 is find and 4 is ranking. Any other value leaves every
        // group hidden and mSprite unchanged.
        switch (_type)
        {
            case 1:
                mFriend.SetActive(true);
                mSprite = mFriend.GetComponentInChildren<UISlicedSprite>();               
                break;
            case 2:
                mRequest.SetActive(true);
                mSprite = mRequest.GetComponentInChildren<UISlicedSprite>();
                break;
            case 3:
                mFind.SetActive(true);
                mSprite = mFind.GetComponentInChildren<UISlicedSprite>();
                break;
			case 4:
				mRanking.SetActive(true);
				mSprite = mRanking.GetComponentInChildren<UISlicedSprite>();
				break;
        }
    }

    public void OnFunData(long _userId, string _name,int _clanId, int _type)
    {
        mI64UserId = _userId;
        mName.text = _name;
        iClanId = _clanId;
		sName = _name;
        SetShowType(_type);
    }

	#region 朋友

    //添加好友
	public void AddFriend(){
		mFriendManager.ApplyFriend (mI64UserId);
        ClickClose();
	}

    //删除好友
	public void DelFriend(){
		mFriendManager.DelFriend (mI64UserId);
        ClickClose();
	}

    //拜访
	public void Access(){
		mFriendManager.Visituser (mI64UserId);
        ClickClose();
	}

	//拜访
	public void RankingAccess(){
		// The ranking panel is hidden before the visit.
		Client.HidePanel ("Ranking");
		mFriendManager.Visituser (mI64UserId);
		ClickClose ();
	}

    //查看部落
    public void LookClan()
    {
		// Unlike the other actions, this one leaves the popup open.
		mFriendManager.CompareNotes (mI64UserId);        
	}

    //写信
    public void WriteTo()
    {
		Client.ShowPanel ("mail");
		// The mail panel is shown, given the stored id and name and switched to radio entry 2, and
		// then the friend panel is hidden.
		mail pMail = Client.Find ("mail").GetComponent<mail> ();
		pMail.SetWriteToIdAndName (mI64UserId, sName);
		Client.Find ("mail").GetComponentInChildren<RadioParent> ().SetRadioShow (2);
		Client.HidePanel ("friend");
        ClickClose();

	}
	#endregion



	#region 请求
    //通过
	public void AgreetTo(){
		mFriendManager.AgreetTo (mI64UserId);
        ClickClose();
	}

    //忽略
	public void Slightly(){
		mFriendManager.Slightly (mI64UserId);
        ClickClose();
	}
	
	#endregion


    public void ClickClose()
    {
        Client.HideTopMenuPanel("FriendFunBtn_parent");
    }
}
