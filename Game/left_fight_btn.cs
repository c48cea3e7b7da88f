/*
 * On click, shows the MapMenu panel through the UI manager, passing true.
 */
using UnityEngine;
using static Protocol;
using static IODefine;

public class left_fight_btn : MonoBehaviour {

    void OnClick()
    {
        Client.GetUIMgr().ShowPanel("MapMenu",true);
    }
}
