// Stands in for the prefabs of Unity's project (Resources/prefabs/...): the panels and models the
// code instantiates and then uses without a null check, each with only the components, children and
// inspector fields the code dereferences. Every other prefab loads as the engine's blank
// placeholder.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Host
{
    public static class Prefabs
    {
        const string UI = "prefabs/Iphone_UI/";

        static readonly Dictionary<string, Func<GameObject>> s_builders = new Dictionary<string, Func<GameObject>>
        {
            { UI + "UILoading", UILoading },
            { UI + "mainUI", MainUI },
            { UI + "MsgTip_OneBtn", () => TipWindow<OneButton>("MsgTip_OneBtn") },
            { UI + "MsgTip_OneBtnNoClose", () => TipWindow<OneButton>("MsgTip_OneBtnNoClose") },
            { UI + "MsgTip_TwoBtn", () => TipWindow<MsgTipWindow>("MsgTip_TwoBtn") },
            { UI + "MsgTip_TwoBtnNoClose", () => TipWindow<MsgTipWindow>("MsgTip_TwoBtnNoClose") },
            { UI + "MsgTip_NoWindow", NoWindowTip },
            { UI + "MsgTip_NoWindow_Sub", NoWindowSub },
            { UI + "MsgTip_CreateName", CreateNameTip },
            { UI + "FBloading", () => Node(null, "FBloading").AddComponent<FBloading>().gameObject },
            { UI + "MapMenu", MapMenu },
            { UI + "MapMenu_group", MapMenuGroup },
            { UI + "gonggao", Notices },
            { UI + "Shop_ClassUI", ShopClassUI },
            { UI + "Shop_Bulid_btn_parent", ShopBuildItem },
            { UI + "Shop_Gold_btn", ShopGoldItem },
            { UI + "Shop_yuanbao", ShopPay },
            { UI + "GongGaoTitleFrame", () => Node(null, "GongGaoTitleFrame").AddComponent<UITable>().gameObject },
            { UI + "GongGaoTitleList", NoticeTitle },
            { "prefabs/game/MapBlock", MapBlock },
            { "prefabs/game/ClientData", () => ClientData(Node(null, "ClientData")) },
        };

        /// <summary>
        /// Engine.PrefabProvider: the prefab for a Resources path, or null. Building models
        /// ("buildModel/&lt;name&gt;/model") and soldiers ("prefabs/soldier/&lt;name&gt;") are one
        /// prefab each, with the name of their path.
        /// </summary>
        public static UnityEngine.Object Load(string path)
        {
            Func<GameObject> build;
            if (s_builders.TryGetValue(path, out build))
            {
                return build();
            }
            if (path.StartsWith("buildModel/") && path.EndsWith("/model"))
            {
                return BuildModel();
            }
            if (path.StartsWith("prefabs/soldier/"))
            {
                return Node(null, path.Substring(path.LastIndexOf('/') + 1)).AddComponent<BaseSoldier>().gameObject;
            }
            return null;
        }

        /// <summary>The game's client object: connection, user, tables, timers, SDK, sound, store.</summary>
        public static GameObject ClientData(GameObject go)
        {
            go.AddComponent<ClientDB>();
            go.AddComponent<ClientIO>();
            go.AddComponent<User>();
            go.AddComponent<WebServer>();
            go.AddComponent<TimerManager>();
            go.AddComponent<GameSDK>();
            go.AddComponent<AudioManager>();
            go.AddComponent<IAP>();
            return go;
        }

        /// <summary>
        /// A text box: UIInput with its UILabel on the child "Label" (empty placeholder text: the
        /// code reads label.text).
        /// </summary>
        public static UIInput Input(GameObject parent, string name)
        {
            GameObject go = Node(parent, name);
            UIInput input = go.AddComponent<UIInput>();
            input.label = Label(go, "Label");
            return input;
        }

        // A child of a prefab is a prefab part; a child of a scene object is a scene object.
        static readonly HashSet<GameObject> s_parts = new HashSet<GameObject>();

        static GameObject Node(GameObject parent, string name)
        {
            GameObject go;
            if (parent == null || s_parts.Contains(parent))
            {
                go = Engine.CreatePrefab(name);
                s_parts.Add(go);
            }
            else
            {
                go = new GameObject(name);
            }
            if (parent != null)
            {
                go.transform.parent = parent.transform;
            }
            return go;
        }

        static UILabel Label(GameObject parent, string name)
        {
            return Node(parent, name).AddComponent<UILabel>();
        }

        static T Part<T>(GameObject parent, string name) where T : Component
        {
            return Node(parent, name).AddComponent<T>();
        }

        static GameObject UILoading()
        {
            GameObject go = Node(null, "UILoading");
            go.AddComponent<loading>().myUISlider = Part<UISlider>(go, "Progress");
            return go;
        }

        // The home screen: the top bar (role), the task tracker and the building menu bar.
        static GameObject MainUI()
        {
            GameObject go = Node(null, "mainUI");
            go.AddComponent<mainUI>();
            Part<UIGrid>(go, "mainfoot_fun_btn_parent");
            Label(go, "BuildNameAndLv");
            Part<right_fight_btn>(go, "right_fight_btn");

            role r = Part<role>(go, "role");
            GameObject bar = r.gameObject;
            r.username = Label(bar, "username");
            r.level = Label(bar, "level");
            r.copper = Label(bar, "copper");
            r.mineral = Label(bar, "mineral");
            r.gold = Label(bar, "gold");
            r.prolist1 = Label(bar, "prolist1");
            r.prolist2 = Part<UIImageButton>(bar, "proList_btn");
            r.prolist2.gameObject.AddComponent<prolist2>();
            Label(r.prolist2.gameObject, "time");
            r.exp = Part<UISlider>(bar, "exp");
            r.mExpWord = Label(bar, "mExpWord");
            r.mFight = Label(bar, "mFight");
            r.mMaxMoney = Label(bar, "mMaxMoney");
            r.mMaxElixir = Label(bar, "mMaxElixir");
            r.mSliderMoney = Part<UISlider>(bar, "mSliderMoney");
            r.mSliderElixir = Part<UISlider>(bar, "mSliderElixir");
            r.mLoginPrize = Part<Prize_Login_btn>(bar, "Prize_Login_btn");
            r.mLoginPrize.mEffect = Node(r.mLoginPrize.gameObject, "Effect");
            r.mTimePrize = Part<Prize_time_btn>(bar, "Prize_time_btn");
            r.mTimePrize.mCutTime = Label(r.mTimePrize.gameObject, "CutTime");
            r.mTimePrize.mEffect = Node(r.mTimePrize.gameObject, "Effect");

            taskList tasks = Part<taskList>(go, "taskList");
            tasks.mJia = Node(tasks.gameObject, "Jia");
            tasks.mJian = Node(tasks.gameObject, "Jian");
            tasks.mInfoParent = Node(tasks.gameObject, "Info");
            tasks.mInfo = Label(tasks.mInfoParent, "Text");
            tasks.mCount = Label(tasks.mInfoParent, "Count");
            tasks.mName = Label(tasks.mInfoParent, "Name");
            return go;
        }

        // The campaign menu: its labels and the grid that takes one MapMenu_group per stage group.
        static GameObject MapMenu()
        {
            GameObject go = Node(null, "MapMenu");
            MapMenu menu = go.AddComponent<MapMenu>();
            menu.mCup = Label(go, "mCup");
            menu.mPvpCost = Label(go, "mPvpCost");
            menu.mPveStar = Label(go, "mPveStar");
            menu.mFightSign = Label(go, "mFightSign");
            menu.mMapMenu_pve = Node(go, "MapMenu_pve");
            Part<UIGrid>(menu.mMapMenu_pve, "MapMenu_pve_grid");
            return go;
        }

        // A stage group: stage buttons MapMenu_pve_map1..n under MapMenu_group_grid, n being the
        // largest group of the PveMap table.
        static GameObject MapMenuGroup()
        {
            Dictionary<int, int> groups = new Dictionary<int, int>();
            int n = 0;
            foreach (UnityXmlNote note in Client.GetDB().PVEMAP.GetXmlMap().Values)
            {
                int g = note.GetInt("group");
                groups[g] = groups.ContainsKey(g) ? groups[g] + 1 : 1;
                n = Math.Max(n, groups[g]);
            }
            GameObject go = Node(null, "MapMenu_group");
            GameObject grid = Node(go, "MapMenu_group_grid");
            for (int i = 1; i <= n; ++i)
            {
                MapMenu_pve_map map = Part<MapMenu_pve_map>(grid, "MapMenu_pve_map" + i);
                GameObject m = map.gameObject;
                map.mBtnbk = Part<UISprite>(m, "Bk");
                map.mBtn = Part<UIImageButton>(m, "Btn");
                map.mStar1 = Node(m, "Star1");
                map.mStar2 = Node(m, "Star2");
                map.mStar3 = Node(m, "Star3");
                map.mStar1ed = Node(m, "Star1ed");
                map.mStar2ed = Node(m, "Star2ed");
                map.mStar3ed = Node(m, "Star3ed");
                map.mName = Label(m, "Name");
            }
            return go;
        }

        // The notice board shown at the end of loading when there are notices: its view corners
        // and its close button (NoticeView.ClickCloseSure ends the loading).
        static GameObject Notices()
        {
            GameObject go = Node(null, "gonggao");
            go.AddComponent<UIDragCamera>();
            NoticeView view = go.AddComponent<NoticeView>();
            view.m_pViewUILeftTop = Node(go, "LeftTop").transform;
            view.m_pViewUIRightBottom = Node(go, "RightBottom").transform;
            view.m_CloseButton = Node(go, "Close");
            Label(view.m_CloseButton, "Label");
            return go;
        }

        // One notice title row (under GongGaoTitleFrame).
        static GameObject NoticeTitle()
        {
            GameObject go = Node(null, "GongGaoTitleList");
            go.AddComponent<UIDragCamera>();
            Part<NoticeList>(go, "Title").mTitle = Label(go, "Label");
            return go;
        }

        // The shop: title, the category buttons Shop_Class_0..5 (shop_btn types 1..6) under
        // Shop_Class_Drag, the item list Shop_Item_parent with its grid Shop_time_uigrid, the
        // currency bars with their "num" labels, the return and close buttons.
        static GameObject ShopClassUI()
        {
            GameObject go = Node(null, "Shop_ClassUI");
            shop_main shop = go.AddComponent<shop_main>();
            shop.m_title = Part<UISprite>(go, "Title");
            shop.m_footbk = Node(go, "footbk");
            shop.m_footbk2 = Node(go, "footbk2");
            Part<shop_return_btn>(go, "Shop_return_btn");
            Part<shop_close_btn>(go, "Shop_close_btn");
            foreach (string bar in new string[] { "Shop_coin_parent", "Shop_jade_parent", "Shop_res_parent" })
            {
                Label(Node(go, bar), "num");
            }
            GameObject classes = Node(go, "Shop_Class_Drag");
            for (int i = 0; i < 6; ++i)
            {
                Part<shop_btn>(classes, "Shop_Class_" + i).m_type = i + 1;
            }
            GameObject items = Node(go, "Shop_Item_parent");
            items.AddComponent<shop_item_parent>();
            items.AddComponent<UIDraggablePanel>();
            Part<UIGrid>(items, "Shop_time_uigrid");
            return go;
        }

        // A building entry of the shop: the button (shop_bulid_btn) with its labels, icon and
        // condition marks, beside the info, can-buy and cannot-buy faces.
        static GameObject ShopBuildItem()
        {
            GameObject go = Node(null, "Shop_Bulid_btn_parent");
            shop_bulid_btn btn = Part<shop_bulid_btn>(go, "Shop_Bulid_btn");
            GameObject b = btn.gameObject;
            b.AddComponent<UIImageButton>();
            btn.m_icon = Node(b, "Icon");
            btn.mCondition = Label(b, "Condition").gameObject;
            btn.mNumOver = Node(b, "NumOver");
            Part<UISprite>(b, "BUlid_cost_icon");
            Label(b, "Bulid_name");
            Label(b, "Bulid_time");
            Label(b, "Bulid_cost_num");
            Label(b, "Bulid_bulid_num");
            GameObject info = Part<UIImageButton>(go, "Shop_Bulid_info_btn").gameObject;
            Label(info, "Label");
            Part<UISprite>(info, "Background");
            Node(go, "Bulid_info_can_buy_btn");
            Node(go, "Bulid_info_cannot_btn");
            return go;
        }

        // A resource pack or shield entry of the shop.
        static GameObject ShopGoldItem()
        {
            GameObject go = Node(null, "Shop_Gold_btn");
            Shop_Gold_btn btn = go.AddComponent<Shop_Gold_btn>();
            btn.mName = Label(go, "Name");
            btn.mNum = Label(go, "Num");
            btn.mCost = Label(go, "Cost");
            btn.mIcon = Node(go, "Icon");
            return go;
        }

        // The top-up panel: the buttons Pay0..Pay4 (shop_Pay_button 0..4) send ButtonClick to it.
        static GameObject ShopPay()
        {
            GameObject go = Node(null, "Shop_yuanbao");
            go.AddComponent<Shop_Pay>();
            for (int i = 0; i < 5; ++i)
            {
                shop_Pay_button btn = Part<shop_Pay_button>(go, "Pay" + i);
                btn.mIndex = i;
                btn.mParentManager = go;
            }
            return go;
        }

        // A map tile marker (MapEnableShow).
        static GameObject MapBlock()
        {
            GameObject go = Node(null, "MapBlock");
            Part<tk2dSprite>(go, "Sprite");
            return go;
        }

        // A building: the model (with the drag handler), its grass base and its animation.
        static GameObject BuildModel()
        {
            GameObject go = Node(null, "model");
            BaseBuild build = go.AddComponent<BaseBuild>();
            build.m_gBuild = Node(go, "Build");
            build.m_gGrass = Part<tk2dTiledSprite>(go, "Grass").gameObject;
            build.m_gAnimation = Node(go, "Animation");
            return go;
        }

        // A tip window: title and body labels (MsgTipWindow.InitShowData).
        static GameObject TipWindow<T>(string name) where T : MsgTipWindow
        {
            GameObject go = Node(null, name);
            T tip = go.AddComponent<T>();
            tip.lableTitle = Label(go, "Title").gameObject;
            tip.lableBody = Label(go, "Body").gameObject;
            return go;
        }

        // Windowless tips: the stack's anchor and one stacked line (NoWindow.GetNewlable).
        static GameObject NoWindowTip()
        {
            GameObject go = Node(null, "MsgTip_NoWindow");
            go.AddComponent<NoWindow>().m_pLable = Node(go, "Lines");
            return go;
        }

        static GameObject NoWindowSub()
        {
            GameObject go = Node(null, "MsgTip_NoWindow_Sub");
            go.AddComponent<MsgTipNoWindowSub>().m_pLable = Label(go, "Label").gameObject;
            return go;
        }

        // The character name prompt: the name is typed into "Input", whose label CreateName reads.
        static GameObject CreateNameTip()
        {
            GameObject go = Node(null, "MsgTip_CreateName");
            go.AddComponent<CreateName>().lable = Input(go, "Input").label.gameObject;
            return go;
        }
    }
}
