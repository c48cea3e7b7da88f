/*
 * One player row. SetListData stores the user, name and type and fills the labels, and SetClick
 * opens the shared FriendFunBtn_parent popup for that user.
 */
using UnityEngine;

public class FriendList : MonoBehaviour {

	public UISprite mIcon;
	public UILabel mName;
	public UILabel mCup;
    private long iUserId;
    private int iType;
    private int iClanId;
	private Vector3 pParentPos;
	private string sName = string.Empty;

	void Start () {
		// Cached once, so SetClick can place the popup at the parent's position plus the row's
		// own.
		pParentPos = transform.parent.localPosition;
	}

    //列表数据
    public void SetListData(long _userId, string _name,int _cup,int _type){
        iUserId = _userId;
		sName = _name;
        iType = _type;
        mName.text = sName;
        mCup.text = string.Empty + _cup;
        mName.text = sName;
    }

    //被点击
	public void SetClick(){
		Client.ShowTopMenuPanel ("FriendFunBtn_parent");
		FriendFunBtn_parent pFun = Client.Find ("FriendFunBtn_parent").GetComponent<FriendFunBtn_parent> ();
		Vector3 vSelfPos = transform.localPosition;
		pFun.OnFunData(iUserId, sName, iClanId, iType);
        // For example, a parent at (0, 100) and a row at (20, -40) put the popup at (20, 60, -80).
        pFun.SetSelfPos(pParentPos.x + vSelfPos.x, pParentPos.y + vSelfPos.y, -80f);		
	}
}
