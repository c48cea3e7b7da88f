using UnityEngine;
using Protocol;
using Protocol.Login;
using Protocol.Base;
using IODefine;
using Protocol.Friend;

public class right_btn2 : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	void OnClick () {
        Client.ShowPanel("friend");
	}
}
