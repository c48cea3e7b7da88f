/*
 * One row of the ranking list. SetRankData copies a player's id, name and cup count, plus the
 * 1-based rank from RankDataSet, into the labels. OpenMenu opens the FriendFunBtn_parent menu for
 * that player.
 */
using UnityEngine;

/// <summary>
/// 控制显示哪个排名的日志
/// </summary>
public class RankingList : MonoBehaviour
{
	public UILabel mName;
	public UILabel mCupNum;
	public long iUserId;
	public UILabel mRanking;
	
	private Vector3 pParentPos;
	private string sName;

	void Start ()
	{
		pParentPos = transform.parent.localPosition;
	}

	/// <summary>
	/// 设置当前玩家的名字
	/// </summary>
	/// <param name="_UserRankData">当前pos对应的玩家排名信息</param>
    public void SetRankData(RankData.UserRankData _UserRankData, int _ranking)
    {
        iUserId = _UserRankData.m_i64UserId;
		mRanking.text = _ranking.ToString();
        mName.text = _UserRankData.m_sUserName;
        mCupNum.text = _UserRankData.m_iCupNum.ToString();
        sName = _UserRankData.m_sUserName;
    }
	
	// 打开悬浮菜单
	public void OpenMenu(){
		// The local player's own row opens no menu. Otherwise the menu gets the stored id and name
		// with fixed arguments 0 and 4 and is placed at the origin.
		if (iUserId == Client.GetUser().GetUserData().GetUserBaseData().nUserID) {
			return;
		}
		Client.ShowTopMenuPanel("FriendFunBtn_parent");
		FriendFunBtn_parent item = Client.Find ("FriendFunBtn_parent").GetComponent<FriendFunBtn_parent>();
		Vector3 pos2 = transform.localPosition;
		item.OnFunData (iUserId,sName,0,4);
		item.SetSelfPos(0,0,0);
	}
}
