/*
 * Switches the friend window between its three lists and runs nickname searches. SetShowState
 * hides every list, then shows and refills the one picked by index. FindFriendBtn checks the typed
 * name before asking FriendManager to search, and the result comes back through BackFindFriendBtn
 * into the find list.
 */
using UnityEngine;

public class FriendUI : MonoBehaviour {
	public GameObject mFriend;
	public GameObject mRequest;
	public GameObject mFind;
	public UIInput mFindFriend;
    public GameObject mSerchFriend;
	public RadioParent mRadioParent;
	private FriendManager friendManager;

	void Start () {
		friendManager = Client.GetOpMap ().GetComponent<FriendManager> ();
	}

	public void SetShowState(int _index){
		mFriend.GetComponent<HandFriend> ().SetHide ();
		mRequest.GetComponent<RequestFriend> ().SetHide ();
		mFind.GetComponent<FindFriend>().SetHide ();
		// Index 0 is friends, 1 is requests and 2 is find; other values leave all three hidden.
		// The search box is shown only with the find list.
		switch (_index) {
			case 0:		
					mFriend.GetComponent<HandFriend> ().SetShow ();
					mFriend.GetComponent<HandFriend> ().SetFriendData ();
                    if (mSerchFriend != null)
                    {
                        mSerchFriend.SetActive(false);
                    }
					break;
			case 1:						
					mRequest.GetComponent<RequestFriend> ().SetShow ();
					mRequest.GetComponent<RequestFriend> ().SetFriendData ();
                    if (mSerchFriend != null)
                    {
                        mSerchFriend.SetActive(false);
                    }
					break;
			case 2:
					// The recommended list is requested before the find list is rebuilt from the
					// current data.
					Client.GetOpMap ().GetComponent<FriendManager> ().GetRecommentList ();
					mFind.GetComponent<FindFriend> ().SetShow();
					mFind.GetComponent<FindFriend> ().SetFriendData ();
				    if (mSerchFriend != null)
                    {
                        mSerchFriend.SetActive(true);
                    }
					break;
		}
	}

	public void SetTypeShow(){
	
	}
		
	public void FindFriendBtn()
	{
		string sNkName = mFindFriend.text;

        // Empty input and the user's own name each show a tip and send no search.
        if (string.IsNullOrEmpty(sNkName))
        {
            Client.ShowMsgTip(10000001);
            return ;
        }

        if (string.Equals(sNkName, Client.GetMyName()))
        {
            Client.ShowMsgTip(90007183);
            return;
        }

		// friendManager is set in Start, and before then the search is skipped without a tip.
		if (friendManager != null) {
				friendManager.SerchFriendByNkName (sNkName);
		}
	}

     //反馈查找好友
    public void BackFindFriendBtn(long i64UserId, string sName,int iCup)
    {
		if (mFind != null) {
			mFind.GetComponent<FindFriend>().BackSerchFriendByNkName(i64UserId, sName, iCup);
		}
	}

	public void ClickClose()
    {
		Client.HidePanel ("friend");
	}

	public void FindFriendBack(int _index)
	{
		mRadioParent.SetRadioData (_index);
	}

}
