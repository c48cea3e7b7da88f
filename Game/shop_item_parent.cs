/*
 * Builds and tears down the item list on the shop's second screen. SetShopItemData clears old
 * items and picks the definition-id categories for a shop type. It adds a build card for each
 * matching building row, plus pack tiles for type 1 and shield tiles for type 6. Every created
 * object is keyed by id in m_bulid_list so DeleteAllItem can destroy it. For purchases, a chosen
 * pack id or shield type is stored first and sent later. The server replies come back to the
 * handlers registered in Start.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using static Protocol;

public class shop_item_parent : MonoBehaviour
{
    UnityXml BuildData;
    Dictionary<long, UnityXmlNote> XmlMap;

    public UIGrid grid;

    /// <summary>
    /// Only makes instance names unique. It is never reset, so it keeps growing across listings.
    /// </summary>
    int count;

    /// <summary>
    /// 产品gameObject集合
    /// </summary>
    private Dictionary<long, GameObject> m_bulid_list;

    /// <summary>
    /// 金币产品数据
    /// </summary>
    private Dictionary<long, UnityXmlNote> GoldXmlMap;

    /// <summary>
    /// 盾牌类型
    /// </summary>
    private int iShieldType;

    List<long> showBuildList = new List<long>();
    /// <summary>
    /// Pack id chosen by Shop_Gold_btn. -1 means none, and Tip_BuyRespack then sends nothing.
    /// </summary>
    public int m_iBuyResId = -1;

    void Start()
    {
        // The reply handlers are registered once, when the component starts.
        Client.GetIO().AddCallBack(Protocol._MESSAGE_ID.USER_BUYRESPACK_ACK, GetHero_respack_ack);
        Client.GetIO().AddCallBack(Protocol._MESSAGE_ID.USER_BUYSHIELD_ACK, GetUser_buyshield_ack);
    }

    public void Init()
    {
        BuildData = Client.GetDB().BUILDDATADB;
        XmlMap = BuildData.GetXmlMap();
        GoldXmlMap = Client.GetDB().RMB.GetXmlMap();
        grid = Client.Find("Shop_time_uigrid").GetComponent<UIGrid>();
        // Init creates a fresh dictionary each time. It runs after DeleteAllItem, which still
        // needs the old dictionary to find the previous objects.
        m_bulid_list = new Dictionary<long, UnityEngine.GameObject>();
    }

    public void SetShopItemData(int type)
    {
        DeleteAllItem();
        Client.Find("Shop_ClassUI").GetComponent<shop_main>().SetTitle(type);
        Init();
        System.Collections.ArrayList vecArrayType =  GetAllShopType(type);
        
        foreach (UnityXmlNote node in XmlMap.Values)
        {
            int DefFirst = 0;
            int finalStrage = 0;
            UnityXmlNote indexnote = node;
            // A null node ends the whole method, skipping the pack and shield tiles and the grid
            // reposition.
            if (indexnote == null) { return; }
            long DefID = indexnote.GetValueByIndex(0);
            // The category is the id divided by 100000, with one trailing zero dropped, and the
            // last two digits must be 01. For example, 3020101 gives 30, then 3, and ends in 01,
            // so it is listed under type 2.
            DefFirst = (int)(DefID / 100000);
            if (DefFirst % 10 == 0)
            {
                DefFirst = DefFirst / 10;
            }

            finalStrage = (int)(DefID % 100);
            for (int i = 0, maxi = vecArrayType.Count; i < maxi; i++)
            {
                int index = (int)vecArrayType[i];
                if (DefFirst == index && finalStrage == 1)
                {//如果是建筑，这个类型为1
                    AddPreinstall(DefID);
                }
            }
            
        }

        if ( type == 1 ) {
            AddGoldPreinstall();
        }
        // Category -1 from GetAllShopType matches no non-negative id, so type 6 lists only these
        // shields.
        if ( type == 6 ) {
            AddProtectPreinstall();
        }
        grid.repositionNow = true;

        // Resets the drag panel so the new list starts at its first item.
        Client.Find("Shop_Item_parent").GetComponent<UIDraggablePanel>().ResetPosition();
    }

    /// <summary>
    /// {0,2,3,4,5,6,7,8,9,10,11,12,13,-1}
    /// </summary>
    /// <param name="typeId"></param>
    /// <returns></returns>
    public System.Collections.ArrayList GetAllShopType(int typeId)
    {
        System.Collections.ArrayList array = new System.Collections.ArrayList();
        // Maps a shop type to the id categories it lists, so type 3 gives 4 to 8. Any other type
        // gives an empty list.
        switch (typeId)
        {
            case 1:
                array.Add(0);
                break;
            case 2:
                array.Add(2);
                array.Add(3);
                break;
            case 3:
                array.Add(4);
                array.Add(5);
                array.Add(6);
                array.Add(7);
                array.Add(8);
                break;
            case 4:
                array.Add(9);
                array.Add(10);
                array.Add(11);
                array.Add(12);
                break;
            case 5:
                array.Add(13);
                break;
            case 6:
                array.Add(-1);
                break;
            default:
                break;
        }
        return array;
    }

    void  AddPreinstByList()
    {
        int limit = showBuildList.Count;
        for (int i = limit - 1; i >= 0; i--)
        {
            AddPreinstall(showBuildList[i]);
        }
    }

    private void AddProtectPreinstall() {
        // Shield tiles use keys 1, 2 and 3 in m_bulid_list.
        AddGoldPreinst(1, 2);
        AddGoldPreinst(2, 2);
        AddGoldPreinst(3, 2);
    }

    private void AddGoldPreinstall() {
        // Keys are copied into a list so each pack can be reached by position. Each tile is built
        // from the row's ID column.
        List<long> vecKeys =new List<long>( GoldXmlMap.Keys);
        for (int i = 0; i < GoldXmlMap.Count; i++)
        {
            UnityXmlNote node = GoldXmlMap[vecKeys[i]];
            int defid = node.GetInt("ID");
            AddGoldPreinst(defid,1);
        }
    }

    public void AddGoldPreinst(int defid,int type)
    {
        // Both add methods load a prefab under Shop_time_uigrid, give it a unique name, local
        // position (0, 0, -3) and unit scale, and let the grid reposition it.
        UnityEngine.Vector3 tp1 = new UnityEngine.Vector3(0, 0, -3);

        UnityEngine.Transform tr = Client.Find("Shop_time_uigrid").transform;
        UnityEngine.GameObject btnGo = Client.LoadPrefab(tr, Client.GetUIPath() + "Shop_Gold_btn", tp1, tr.rotation);
        btnGo.name = "Shop_Gold_btn" + count;
        count++;
        btnGo.transform.localPosition = tp1;
        btnGo.transform.localScale = new UnityEngine.Vector3(1, 1, 1);
        // Type 1 fills a resource-pack tile; any other value fills a shield tile.
        if (type == 1)
        {
            btnGo.GetComponentInChildren<Shop_Gold_btn>().SetGoldShopData(defid);
        }
        else
        {
            btnGo.GetComponentInChildren<Shop_Gold_btn>().SetProtectData(defid);
        }
        grid.repositionNow = true;
        // Dictionary.Add throws on a key that is already present, so each id can appear only once
        // per listing.
        m_bulid_list.Add(defid, btnGo);
    }

    public void AddPreinstall(long defid)
    {
        UnityEngine.Vector3 tp1 = new UnityEngine.Vector3(0, 0, -3);

        UnityEngine.Transform tr = Client.Find("Shop_time_uigrid").transform;
        UnityEngine.GameObject btnGo = Client.LoadPrefab(tr, Client.GetUIPath() + "Shop_Bulid_btn_parent", tp1, tr.rotation);
        btnGo.name = "Shop_Bulid_btn_parent" + count;
        count++;
        btnGo.transform.localPosition = tp1;
        btnGo.transform.localScale = new UnityEngine.Vector3(1, 1, 1);
        btnGo.GetComponentInChildren<shop_bulid_btn>().SetBulidData(defid);
        grid.repositionNow =true ;
        m_bulid_list.Add(defid, btnGo);
    }

    public void ReMoveItem(long id)
    {
        // The indexer throws for an id that is not in the list.
        UnityEngine.GameObject gameObject = m_bulid_list[id];
        if (gameObject != null)
        {
            UnityEngine.GameObject.Destroy(gameObject);
            m_bulid_list.Remove(id);
        }
    }

    public void DeleteAllItem()
    {
       
        if (m_bulid_list == null || m_bulid_list.Count < 1)
        {
            return;
        }
        // Objects are destroyed inside the loop and the dictionary is cleared after it, because
        // removing keys while enumerating would throw.
        foreach (long key in m_bulid_list.Keys)
        {
            UnityEngine.GameObject gameObject = m_bulid_list[key];
            if (gameObject != null)
            {
                UnityEngine.GameObject.Destroy(gameObject);
            }
            
        }
        m_bulid_list.Clear();
        showBuildList.Clear();
    }

    #region 买资源
    public void Tip_BuyRespack()
    {
        if (m_iBuyResId < 0)
        {
            return;
        }
        // For example, pack id 305 sends type 3 and index 5.
        int iType = m_iBuyResId / 100;
        int iIndex = m_iBuyResId % 100;
        Buyrespack(iType, iIndex);
    }

    public void Buyrespack(int type,int index)
    {
        Protocol.User.buyrespack pack = PackBuild.GetPackBuild().GetBuyrespackPack(type, index);

        Client.GetIO().SendIoMsg(pack.nMsgID, pack);
    }

    public void GetHero_respack_ack(IODefine.BodyData _data)
    {
        Protocol.User.buyrespack_ack pack = (Protocol.User.buyrespack_ack)_data.body;
        Client.print("nPackType" + pack.nPackType + ",nPackType" + pack.nResType);
        Client.ShowMsgTip(pack.nErrorCode);
    }
    #endregion

    #region 护盾
    public void BuyShield(int type)
    {
        // Only stores the type. BuyShieldTip sends it, and sends 0 if BuyShield was never called.
        iShieldType = type;
    }

    public void BuyShieldTip()
    {
        Protocol.User.buyshield pack = PackBuild.GetPackBuild().GetBuyShieldPack(iShieldType);

        Client.GetIO().SendIoMsg(pack.nMsgID, pack);
    }

    public void GetUser_buyshield_ack(IODefine.BodyData _data)
    {
        Protocol.User.buyshield_ack pack = (Protocol.User.buyshield_ack)_data.body;
        // For this code, tip 10061 is shown and the new shield value is passed to role. The
        // error-code tip below is shown in every case, so this path shows two tips.
        if (pack.nErrorCode == 90001180)
        {
            Client.ShowMsgTip(10061);
            Client.Find("role").GetComponent<role>().SetProlistBtn(pack.nShield);
            
        }
        if (pack.nErrorCode == 90001181)
        {
            Client.print("time"+90001181);
        }
        Client.ShowMsgTip(pack.nErrorCode);
    }
    #endregion
}
