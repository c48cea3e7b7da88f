/*
 * One tile in the shop's resource-pack or shield listing. shop_item_parent loads the tile and
 * calls SetGoldShopData or SetProtectData, which fill the labels and icon and set iType to 1 or 0.
 * On click, a pack stores its id in shop_item_parent.m_iBuyResId and sends ShowBuyResTip with a
 * TipBuyData. A shield calls BuyShield and sends ShowBuyShieldTip with a "cost,text" string.
 */
using System.Text;

public class Shop_Gold_btn : UnityEngine.MonoBehaviour {

    public UILabel mName;
    public UILabel mNum;
    public UILabel mCost;
    public UnityEngine.GameObject mIcon;

    /// <summary>
    /// ID 
    /// </summary>
    private int iDefId;
    /// <summary>
    /// 0为盾牌，1为资源
    /// </summary>
    private int iType;
    /// <summary>
    /// 资源类型
    /// </summary>
    private int iResType;
    /// <summary>
    /// 资源数量
    /// </summary>
    private int iResNum;
    /// <summary>
    /// 盾牌消耗
    /// </summary>
    private int iShieldCost;

    private string sShieldTime = string.Empty;
    
    public void OnClick()
    {
        if (iType == 1)
        {

            Client.Find("Shop_Item_parent").GetComponent<shop_item_parent>().m_iBuyResId = iDefId;

            TipBuyData data;
            data.iResType = iResType;
            data.iNum = iResNum;
            Client.GetUI().SendMessage("ShowBuyResTip",data);
        }
        else
        {
            Client.Find("Shop_Item_parent").GetComponent<shop_item_parent>().BuyShield(iDefId);

            // For example, shield 2 gives "150," followed by the text looked up for language id
            // 548.
            string str = string.Empty + iShieldCost;
            str = str + "," + sShieldTime;
            Client.GetUI().SendMessage("ShowBuyShieldTip", str);
        }
    }

    #region 资源包
    public void SetGoldShopData(int defId)
    {
        iDefId = defId;
        iType = 1;
        UnityXmlNote Node = Client.GetDB().RMB.Get(defId);
        
        int TID = Node.GetInt("TID");
        int Price = Node.GetInt("Price");
        string Icon = Node.GetString("Icon");
        int num = 0;
        int gold = Node.GetInt("Gold");
        int elixir = Node.GetInt("Elixir");
        int feats = Node.GetInt("Feats");
        // When more than one amount is positive, the last check wins: feats over elixir over gold.
        // So Gold 500 with Feats 20 gives type 530 and amount 20.
        if (gold > 0)
        {
            iResType = 528;
            num = gold;
        }
        if (elixir > 0)
        {
            iResType = 529;
            num = elixir; 
        }
        if (feats > 0)
        {
            iResType = 530;
            num = feats; 
        }
        iResNum = num;

        string lname = Client.GetLanguageById(TID);
        mName.text = lname;
        mNum.text = num.ToString();
        mNum.gameObject.SetActive(false);
        mCost.text = Price.ToString();
        string path = Client.GetRmbIconPath() + Icon;
        UnityEngine.Texture txr = (UnityEngine.Texture)UnityEngine.Resources.Load(path);
        mIcon.renderer.material.mainTexture = txr;
        
    }
    #endregion

    #region 保护罩
    public void SetProtectData(int defId)
    { 
        iType = 0;
        iDefId = defId;
        int iLang = 0;
        int num = 0;
        string path = string.Empty;
        // Ids 1 to 3 map to fixed costs of 100, 150 and 250. Any other id keeps language id 0,
        // cost 0 and an empty icon path.
        switch (defId)
        {
            case 1:
                iLang = 547;
                num = 100;
                path = "baohuzao1";
                break;
            case 2:
                iLang = 548;
                num = 150;
                path = "baohuzao2";
                break;
            case 3:
                iLang = 549;
                num = 250;
                path = "baohuzao3";
                break;
        }
        mNum.text = string.Empty;
        mName.text = Client.GetLanguageById(iLang);
        mCost.text = string.Empty + num;
        string ipath = Client.GetRmbIconPath() + path;
        UnityEngine.Texture txr = (UnityEngine.Texture)UnityEngine.Resources.Load(ipath);
        mIcon.renderer.material.mainTexture = txr;

        iShieldCost = num;
        // The shield tip string reuses the same language text as the name label.
        sShieldTime = Client.GetLanguageById(iLang);
    }
    #endregion
    /// <summary>
    /// Payload sent with ShowBuyResTip: the resource type code and the amount.
    /// </summary>
    public struct TipBuyData
    {
        public int iResType;
        public int iNum;
    }

}
