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
            { UI + "GongGaoTitleFrame", () => Node(null, "GongGaoTitleFrame").AddComponent<UITable>().gameObject },
            { UI + "GongGaoTitleList", NoticeTitle },
            { UI + "friend", Friends },
            { UI + "Friend_List", FriendRow },
            { UI + "FriendFunBtn_parent", FriendMenu },
            { UI + "mail", Mail },
            { UI + "mail_Mail_List", MailRow },
            { UI + "Pkrizhi_viewUI", () => Node(null, "Pkrizhi_viewUI").AddComponent<UITable>().gameObject },
            { UI + "Pkrizhi_list_parent", BattleLogRow },
            { UI + "Bug", BugReport },
            { UI + "VisitPlayerUI", VisitPlayer },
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

            role r = Part<role>(go, "role");
            GameObject bar = r.gameObject;
            r.username = Label(bar, "username");
            r.level = Label(bar, "level");
            r.copper = Label(bar, "copper");
            r.mineral = Label(bar, "mineral");
            r.gold = Label(bar, "gold");
            r.prolist1 = Label(bar, "prolist1");
            r.prolist2 = Part<UIImageButton>(bar, "proList_btn");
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

            // The side buttons of the friend, mail and bug-report panels.
            Part<right_btn2>(go, "right_btn2");
            Part<left_btn1>(go, "left_btn1");
            Part<left_btn0>(go, "left_btn0");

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

        // A tab bar: RadioParent sending functionName(index) to target, with tabs Radio0..n-1
        // (each a button with its Radio and the "Background" sprite Radio.SetLight changes).
        static RadioParent Tabs(GameObject parent, string name, GameObject target, int n)
        {
            RadioParent tabs = Part<RadioParent>(parent, name);
            tabs.target = target;
            tabs.functionName = "SetShowState";
            for (int i = 0; i < n; ++i)
            {
                UIImageButton button = Part<UIImageButton>(tabs.gameObject, "Radio" + i);
                Part<UISprite>(button.gameObject, "Background");
                Radio radio = button.gameObject.AddComponent<Radio>();
                radio.iIndex = i;
                radio.mObject = button;
                typeof(RadioParent).GetField("Radio" + i).SetValue(tabs, button);
            }
            return tabs;
        }

        // A list tab: its grid, which is also the rows' parent.
        static T ListTab<T>(GameObject parent, string name, out UIGrid grid) where T : Component
        {
            T tab = Part<T>(parent, name);
            grid = Part<UIGrid>(tab.gameObject, "Grid");
            return tab;
        }

        // The friend panel: tabs 0 friends, 1 requests (with the ignore-all button), 2 find (with
        // the search box).
        static GameObject Friends()
        {
            GameObject go = Node(null, "friend");
            FriendUI ui = go.AddComponent<FriendUI>();
            UIGrid grid;
            HandFriend hand = ListTab<HandFriend>(go, "Friend", out grid);
            hand.mGrid = grid;
            hand.item_parent = grid.transform;
            RequestFriend request = ListTab<RequestFriend>(go, "Request", out grid);
            request.mGrid = grid;
            request.item_parent = grid.transform;
            request.mSlightlyBtn = Node(request.gameObject, "SlightlyAll");
            FindFriend find = ListTab<FindFriend>(go, "Find", out grid);
            find.mGrid = grid;
            find.item_parent = grid.transform;
            ui.mFriend = hand.gameObject;
            ui.mRequest = request.gameObject;
            ui.mFind = find.gameObject;
            ui.mSerchFriend = Node(go, "Serch");
            ui.mFindFriend = Input(ui.mSerchFriend, "Input");
            ui.mRadioParent = Tabs(go, "Tabs", go, 3);
            return go;
        }

        // One player row of the friend panel's lists.
        static GameObject FriendRow()
        {
            GameObject go = Node(null, "Friend_List");
            FriendList row = go.AddComponent<FriendList>();
            row.mIcon = Part<UISprite>(go, "Icon");
            row.mName = Label(go, "Name");
            row.mCup = Label(go, "Cup");
            return go;
        }

        // The action menu on a player (top menu layer): one button group per type.
        static GameObject FriendMenu()
        {
            GameObject go = Node(null, "FriendFunBtn_parent");
            FriendFunBtn_parent menu = go.AddComponent<FriendFunBtn_parent>();
            menu.mParent = Node(go, "Parent");
            menu.mName = Label(menu.mParent, "Name");
            menu.mFriend = Node(menu.mParent, "Friend");
            menu.mRequest = Node(menu.mParent, "Request");
            menu.mFind = Node(menu.mParent, "Find");
            menu.mRanking = Node(menu.mParent, "Ranking");
            foreach (GameObject group in new[] { menu.mFriend, menu.mRequest, menu.mFind, menu.mRanking })
            {
                Part<UISlicedSprite>(group, "Background");
            }
            menu.mSprite = menu.mFriend.GetComponentInChildren<UISlicedSprite>();
            return go;
        }

        // The mail panel: tabs 0 battle log, 1 mail, 2 write, under "GameObject/Mail_yeqian".
        static GameObject Mail()
        {
            GameObject go = Node(null, "mail");
            mail m = go.AddComponent<mail>();
            UIGrid grid;
            Mail_pk pk = ListTab<Mail_pk>(go, "Mail_PK", out grid);
            pk.gameObject.AddComponent<UIDragCamera>();
            pk.mGrid = grid;
            pk.item_parent = grid.transform;
            pk.m_pViewUILeftTop = Node(pk.gameObject, "LeftTop").transform;
            pk.m_pViewUIRightBottom = Node(pk.gameObject, "RightBottom").transform;
            Mail_mail box = ListTab<Mail_mail>(go, "Mail_Mail", out grid);
            box.mGrid = grid;
            box.item_parent = grid.transform;
            Mail_write write = Part<Mail_write>(go, "Mail_Write");
            write.mName = Label(write.gameObject, "Name");
            write.mInfo = Input(write.gameObject, "Info");
            m.mMail_PK = pk.gameObject;
            m.mMail_Mail = box.gameObject;
            m.mMail_Write = write.gameObject;
            m.mRadioParent = Tabs(Node(go, "GameObject"), "Mail_yeqian", go, 3);
            return go;
        }

        // One mail row.
        static GameObject MailRow()
        {
            GameObject go = Node(null, "mail_Mail_List");
            mail_Mail_List row = go.AddComponent<mail_Mail_List>();
            row.mName = Label(go, "Name");
            row.mClan = Label(go, "Clan");
            row.mContent = Label(go, "Content");
            row.mTime = Label(go, "Time");
            return go;
        }

        // One battle report of the log: its labels and the three stars, filled and empty.
        static GameObject BattleLogRow()
        {
            GameObject go = Node(null, "Pkrizhi_list_parent");
            go.AddComponent<UIDragCamera>();
            Pkrizhi_list_parent row = go.AddComponent<Pkrizhi_list_parent>();
            row.mName = Label(go, "Name");
            row.mLostMoney = Label(go, "LostMoney");
            row.mLostJade = Label(go, "LostJade");
            row.mTime = Label(go, "Time");
            row.mOtherCup = Label(go, "OtherCup");
            row.mResult = Label(go, "Result");
            row.mPercent = Label(go, "Percent");
            row.mSeflCup = Label(go, "SelfCup");
            row.mStar1 = Node(go, "Star1");
            row.mStar1ed = Node(go, "Star1ed");
            row.mStar2 = Node(go, "Star2");
            row.mStar2ed = Node(go, "Star2ed");
            row.mStar3 = Node(go, "Star3");
            row.mStar3ed = Node(go, "Star3ed");
            return go;
        }

        // The bug report: its text box, whose label Bug_mail reads.
        static GameObject BugReport()
        {
            GameObject go = Node(null, "Bug");
            go.AddComponent<Bug_mail>().mTextLabel = Input(go, "Input").label;
            return go;
        }

        // The bar over a visited base: the player's name and cups, the own resources.
        static GameObject VisitPlayer()
        {
            GameObject go = Node(null, "VisitPlayerUI");
            VisitPlayerUI ui = go.AddComponent<VisitPlayerUI>();
            ui.m_pPlayName = Label(go, "Name");
            ui.m_pPlaynCup = Label(go, "Cup");
            ui.mSelfMoney = Label(go, "SelfMoney");
            ui.mSelfJade = Label(go, "SelfJade");
            ui.mMaxMoney = Label(go, "MaxMoney");
            ui.mMaxJade = Label(go, "MaxJade");
            ui.mMoneySilider = Part<UISlider>(go, "MoneySlider");
            ui.mJadeSilider = Part<UISlider>(go, "JadeSlider");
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
