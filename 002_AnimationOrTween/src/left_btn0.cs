using UnityEngine;
using Protocol;
using Protocol.Login;
using Protocol.Base;
using IODefine;

public class left_btn0 : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	void OnClick () {
        Client.ShowPanel("Bug");
	}

}
