/*
 * Hides every panel, opens Shop_ClassUI through the UI manager, and calls SetProtectOpen on its
 * shop_main.
 */
using UnityEngine;
using static Protocol;
using static IODefine;

public class prolist2 : MonoBehaviour {

    void OnClick()
    {
        Client.GetUIMgr().HideAllPanel();
        Client.GetUIMgr().ShowPanel("Shop_ClassUI",true);
        Client.Find("Shop_ClassUI").GetComponent<shop_main>().SetProtectOpen();
    }
}
