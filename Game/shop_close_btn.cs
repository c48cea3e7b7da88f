/*
 * Closes the shop: resets shop_main to its category list, hides Shop_ClassUI and shows mainUI.
 */
using UnityEngine;

public class shop_close_btn : MonoBehaviour {

    public void OnClick()
    {
        Client.Find("Shop_ClassUI").GetComponent<shop_main>().SetShopState(0);
        Client.HidePanel("Shop_ClassUI");
        Client.ShowPanel("mainUI");
    }
}
