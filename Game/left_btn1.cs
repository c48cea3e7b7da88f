/*
 * Opens the mail panel on click. From Start it also listens for friend data event 11 and shows
 * that count as a number tip on the right_btn2 object.
 */
using UnityEngine;
using static Protocol;
using static Protocol.Login;
using static IODefine;

public class left_btn1 : MonoBehaviour {

	// Use this for initialization
    void Start()
    {
        GetFriendData().FriendDataListener.AddListener(new Listener.Fun_Call(OnRequestCountChange), 11);
    }

    /// <summary>
    /// The tip value is 3000 plus the count, so a count of 2 gives 3002. The payload must be a
    /// boxed int.
    /// </summary>
    public void OnRequestCountChange(object iCount)
    {
        int _iCount = (int)iCount;
        Client.ShowNumberTip(Client.Find("right_btn2"), 3000 + _iCount);
    }

    private FriendData GetFriendData()
    {
        return Client.GetUser().GetUserData().GetFriendData();
    }

	void OnClick ()
    {
        Client.ShowPanel("mail");
	}
}
