/*
 * Opens the Ranking panel, then asks the server for rankings using the version stored in the local
 * rank data.
 */
using UnityEngine;
using static Protocol;
using static Protocol.Login;
using static IODefine;

public class left_btn2 : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	void OnClick () {
        Client.ShowPanel("Ranking");
        int ver =  Client.GetUser().GetUserData().GetRankData().GetCurVersion();
        Client.GetIO().GetRanking(ver);
	}
}
