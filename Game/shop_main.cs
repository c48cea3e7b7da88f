/*
 * Switches the shop between its category list (state 0) and its item list (any other state). It
 * also sets the title sprite and shows the player's money in the item view. Start caches the
 * panels and shows the category list. A request to open straight to resource packs or shields that
 * arrives before Start is kept in a flag and carried out at the end of Start. Later requests run
 * at once.
 */
using UnityEngine;

public class shop_main : MonoBehaviour {

    /// <summary>
    /// title
    /// </summary>
    public UISprite m_title;
    /// <summary>
    /// Start replaces m_return, m_cion, m_jade, m_res, m_shoplist and m_bulidlist with looked-up
    /// objects. m_title, m_footbk and m_footbk2 are not looked up.
    /// </summary>
    public GameObject m_return;
    public GameObject m_footbk;
    public GameObject m_footbk2;
    public GameObject m_shoplist;
    public GameObject m_bulidlist;
    public GameObject m_cion;
    public GameObject m_jade;
    public GameObject m_res;

    /// <summary>
    /// Set at the end of Start; before that, open requests are only recorded.
    /// </summary>
    private bool m_IsInit;

    private bool m_OpenByRecharge;

    private bool m_OpenByProtect;

	
	// Use this for initialization
	void Start () {
        m_return = Client.Find("Shop_return_btn");
        m_cion = Client.Find("Shop_coin_parent");
        m_jade = Client.Find("Shop_jade_parent");
        m_res = Client.Find("Shop_res_parent");
        m_shoplist = Client.Find("Shop_Class_Drag");
        m_bulidlist = Client.Find("Shop_Item_parent");
        SetShopState(0);
        m_IsInit = true;
        if (m_OpenByRecharge)
        {
            SetShopState(1);
            Client.Find("Shop_Item_parent").GetComponent<shop_item_parent>().SetShopItemData(1);
            m_OpenByRecharge = false;
        }
        // If both requests are pending, shields open last and stay shown.
        if (m_OpenByProtect)
        {
            SetShopState(6);
            Client.Find("Shop_Item_parent").GetComponent<shop_item_parent>().SetShopItemData(6);
            m_OpenByProtect = false;
        }
	}

    public void SetShopState(int type)
    {
        if (type == 0)
        {
            m_return.SetActive(false);
            m_footbk.SetActive(false);
            m_footbk2.SetActive(false);
            m_cion.SetActive(false);
            m_jade.SetActive(false);
            m_res.SetActive(false);
            m_shoplist.SetActive(true);
            m_bulidlist.SetActive(false);

            //添加标题
            SetTitle(0);
            
        }
        else
        {
            m_return.SetActive(true);
            m_footbk.SetActive(true);
            m_footbk2.SetActive(true);
            m_cion.SetActive(true);
            m_jade.SetActive(true);
            m_res.SetActive(true);
            m_shoplist.SetActive(false);
            m_bulidlist.SetActive(true);

            // The money labels are refreshed on every switch into the item view.
            SetMoneyNum();
        }
    }

    public void SetRechargeOpen()
    {
        // The flag is cleared once handled, so each request runs only once.
        m_OpenByRecharge = true;
        if (m_IsInit)
        {
            SetShopState(1);
            Client.Find("Shop_Item_parent").GetComponent<shop_item_parent>().SetShopItemData(1);
            m_OpenByRecharge = false;
        }
    }
    public void SetProtectOpen()
    {
        m_OpenByProtect = true;
        if (m_IsInit)
        {
            SetShopState(6);
            Client.Find("Shop_Item_parent").GetComponent<shop_item_parent>().SetShopItemData(6);
            m_OpenByProtect = false;
        }
    }

    void SetMoneyNum()
    {
        // Each value goes into the child label named num under its panel.
        m_cion.transform.Find("num").GetComponent<UILabel>().text = Client.GetMoney().ToString();
        m_jade.transform.Find("num").GetComponent<UILabel>().text = Client.GetCoin().ToString();
        m_res.transform.Find("num").GetComponent<UILabel>().text = Client.GetSilver().ToString();
    }

    public void SetShopType(int type)
    {
    }

    public void SetTitle(int type)
    {
        string name = string.Empty;
        // Unknown types leave the sprite name empty.
        switch (type)
        {
            case 0:
                name = "shangdianbiaoti";
                break;

            case 1:
                name = "ziyuanbao";
                break;
            case 2:
                name = "ziziyuanjianzhu";
                break;
            case 3:
                name = "zibingyingjianzhu";
                break;
            case 4:
                name = "zifangyujianzhu";
                break;
            case 5:
                name = "zizhuangshijianzhu";
                break;
            case 6:
                name = "zibaohuzhao";
                break;
        }

        // The sprite size is fixed at 223 by 121 for every title.
        UnityEngine.Vector3 tp = new UnityEngine.Vector3(223f, 121f, 1);
        m_title.spriteName = name;
        m_title.gameObject.transform.localScale = tp;
    }

    public void GetShopClass(int type)
    {

    }
}
