/*
 * Back button of the item list. Using objects cached in Start, it returns shop_main to its
 * category list and destroys the listed items.
 */
using UnityEngine;

public class shop_return_btn : MonoBehaviour {

    GameObject m_ShopParent;
    GameObject m_ShopItemParent;
	// Use this for initialization
	void Start () {
        m_ShopParent = Client.Find("Shop_ClassUI");
        m_ShopItemParent = Client.Find("Shop_Item_parent");
	}

    public void OnClick()
    {
        m_ShopParent.GetComponent<shop_main>().SetShopState(0);
        m_ShopItemParent.GetComponent<shop_item_parent>().DeleteAllItem();
    }
}
