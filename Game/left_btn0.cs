/*
 * Opens the "Bug" panel when clicked.
 */
using UnityEngine;
using static Protocol;
using static Protocol.Login;
using static IODefine;

public class left_btn0 : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	void OnClick () {
        Client.ShowPanel("Bug");
	}

}
