using UnityEngine;
using Protocol;
using Protocol.Base;
using Protocol.Role;
using IODefine;
using Protocol.Battle;

public class left_fight_btn : MonoBehaviour {

    void OnClick()
    {
        // The second argument is passed as true, unlike plain ShowPanel.
        Client.GetUIMgr().ShowPanel("MapMenu",true);
    }
}
