/*
 * Opens the friend panel when clicked.
 */
using UnityEngine;
using static Protocol;
using static Protocol.Login;
using static IODefine;

public class right_btn2 : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	void OnClick () {
        Client.ShowPanel("friend");
	}
}
