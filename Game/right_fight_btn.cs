/*
 * Hides all panels, opens Shop_ClassUI, and has BulidManager run DelectCurBuild.
 */
using UnityEngine;
using static Protocol;
using static IODefine;

public class right_fight_btn : MonoBehaviour {

    void OnClick()
    {
        Client.GetUIMgr().HideAllPanel();
        Client.GetUIMgr().ShowPanel("Shop_ClassUI",true);
        Client.GetOpMap().GetComponent<BulidManager>().DelectCurBuild();
    }
}
