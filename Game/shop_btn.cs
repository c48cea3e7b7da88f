/*
 * A category button on the shop's first screen. Start caches the Shop_ClassUI object. OnClick uses
 * that object to switch shop_main to the item list, then asks shop_item_parent to build the items
 * for m_type.
 */
using UnityEngine;

public class shop_btn : MonoBehaviour {

    public int m_type;
    public GameObject m_parent;
    public UILabel m_ShopTitle;
    public UISprite m_ShopIcon;
    GameObject m_Shop_Patent;
	
    // Use this for initialization
	void Start () {
        m_Shop_Patent = Client.Find("Shop_ClassUI");
	}
	

    public void OnClick()
    {
        print("m_type=" + m_type);
        m_Shop_Patent.GetComponent<shop_main>().SetShopState(1);
        Client.Find("Shop_Item_parent").GetComponent<shop_item_parent>().SetShopItemData(m_type);
    }

    public void SetType( int type)
    {
        m_type = type;
        // Types 1 to 6 pick Shop_Class_0 to Shop_Class_5 (type minus one). Other values leave
        // m_parent unchanged.
        switch (type)
        {
            case 1:
                m_parent = Client.Find("Shop_Class_0");
                break;
            case 2:
                m_parent = Client.Find("Shop_Class_1");
                break;
            case 3:
                m_parent = Client.Find("Shop_Class_2");
                break;
            case 4:
                m_parent = Client.Find("Shop_Class_3");
                break;
            case 5:
                m_parent = Client.Find("Shop_Class_4");
                break;
            case 6:
                m_parent = Client.Find("Shop_Class_5");
                break;
            default :
                break;
                
        }
    }

    public void SetShopIcon(string str)
    {
        // The sprite is looked up on the child named Background on every call, replacing any
        // assigned m_ShopIcon.
        m_ShopIcon = transform.Find("Background").GetComponent<UISprite>();
        m_ShopIcon.spriteName = str;
    }

}
