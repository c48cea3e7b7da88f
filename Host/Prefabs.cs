// Stands in for the prefabs of Unity's project (Resources/prefabs/...): the panels and models the
// code instantiates and then uses without a null check, each with only the components, children and
// inspector fields the code dereferences. Every other prefab loads as the engine's blank
// placeholder.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Host
{
    /// <summary>
    /// Every builder makes a fresh tree on each call, since Load invokes the delegate rather than
    /// keeping its result. Every object below a root made by Node(null, ...) is a prefab part,
    /// because Node records each such root and each child of a recorded object in s_parts. A tree
    /// built under a scene object never enters that set.
    /// </summary>
    public static class Prefabs
    {
        /// <summary>
        /// Keys are this prefix joined with a prefab name when the type is initialised, so a Load
        /// path must match the whole string exactly, letter case included (the dictionary uses the
        /// default, case-sensitive string comparer).
        /// </summary>
        const string UI = "prefabs/Iphone_UI/";

        /// <summary>
        /// The initialiser only stores delegates; none run until Load calls one, so s_parts,
        /// declared later, already exists by then. A duplicate key here would make the collection
        /// initialiser's Add throw, and with it the type's static initialisation. The inline
        /// lambdas cover entries whose tree is one component, or that reuse a builder which also
        /// serves a child of some panel.
        /// </summary>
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
            { UI + "MsgTip_NumberTip", NumberTip },
            { UI + "MsgTip_CreateName", CreateNameTip },
            { UI + "FBloading", Curtain },
            { UI + "MapMenu", MapMenu },
            { UI + "MapMenu_group", MapMenuGroup },
            { UI + "MapOpenAndMop", MapOpenAndMop },
            { UI + "MapMopUI", MapMopUI },
            { UI + "MapMopReward", MapMopReward },
            { UI + "MapDailyMenu", MapDailyMenu },
            { UI + "MapDailyList", MapDailyRow },
            { UI + "MapDailyAddCount", MapDailyAddCount },
            { UI + "FiightUI", FiightUI },
            { UI + "FightUI_Soldier_icon", SoldierIcon },
            { UI + "FiightEndUI", FiightEndUI },
            { UI + "ResourceGainText", GainText },
            { UI + "gonggao", Notices },
            { UI + "Shop_ClassUI", ShopClassUI },
            { UI + "Shop_Bulid_btn_parent", ShopBuildItem },
            { UI + "Shop_Gold_btn", ShopGoldItem },
            { UI + "Shop_yuanbao", ShopPay },
            { UI + "GongGaoTitleFrame", () => Node(null, "GongGaoTitleFrame").AddComponent<UITable>().gameObject },
            { UI + "GongGaoTitleList", NoticeTitle },
            { UI + "GongGaoContentFrame", NoticeContent },
            { UI + "CreateBuild_Btn", CreateBuildButtons },
            { UI + "FunctionBtn_parent", FunctionButton },
            { UI + "LevelUpUI", LevelUpPanel },
            { UI + "BulidInfoUI", BulidInfoPanel },
            { UI + "LevelUp_progress_parent", LevelUpProgress },
            { UI + "LevelUp_open_icon", LevelUpOpenIcon },
            { UI + "LevelUp_openBulid_info", () => OpenBulidInfo(Node(null, "LevelUp_openBulid_info")).gameObject },
            { UI + "QueueParentUI", QueuePanel },
            { UI + "Queue", () => QueueRow(Node(null, "Queue")).gameObject },
            { UI + "TaskInform", TaskInform },
            { UI + "TaskDaily", TaskDaily },
            { UI + "TaskDaily_List", TaskDailyRow },
            { UI + "qiandao", SignIn },
            { UI + "jishijiangli", TimedAward },
            { UI + "huanqujiangli", ActivityGain },
            { UI + "Ranking", Ranking },
            { UI + "Ranking_viewUI", () => Node(null, "Ranking_viewUI").AddComponent<UITable>().gameObject },
            { UI + "Ranking_list", RankingRow },
            { UI + "Attowsup", () => GuideArrow("Attowsup") },
            { UI + "Attowsbottom", () => GuideArrow("Attowsbottom") },
            { UI + "Attowsleft", () => GuideArrow("Attowsleft") },
            { UI + "Attowsright", () => GuideArrow("Attowsright") },
            { UI + "AttowsNoAttows", () => GuideArrow("AttowsNoAttows") },
            { UI + "friend", Friends },
            { UI + "Friend_List", FriendRow },
            { UI + "FriendFunBtn_parent", FriendMenu },
            { UI + "mail", Mail },
            { UI + "mail_Mail_List", MailRow },
            { UI + "Pkrizhi_viewUI", () => Node(null, "Pkrizhi_viewUI").AddComponent<UITable>().gameObject },
            { UI + "Pkrizhi_list_parent", BattleLogRow },
            { UI + "Bug", BugReport },
            { UI + "VisitPlayerUI", VisitPlayer },
            { UI + "BulidSoldier", BulidSoldierPanel },
            { UI + "SoldierList_parent", SoldierListRow },
            { UI + "BulidSoldIer_BulidList", TrainingRow },
            { UI + "SoldierLevelUp", SoldierLevelUpPanel },
            { UI + "SoldierInfoOfBulid", SoldierInfoPanel },
            { UI + "CallHeroUI", CallHeroPanel },
            { UI + "ChagneHeroUI", ChangeHeroPanel },
            { UI + "ChagneHeroUI_hero", () => HeroCard(null, "ChagneHeroUI_hero").gameObject },
            { UI + "HeroUI", HeroPanel },
            { UI + "IntensifyUI", IntensifyPanel },
            { UI + "HeroInfoUI", HeroInfoPanel },
            { "prefabs/game/MapBlock", MapBlock },
            { "prefabs/Effect/Anieffect", AniEffect },
            { "prefabs/game/ClientData", () => ClientData(Node(null, "ClientData")) },
        };

        /// <summary>
        /// Engine.PrefabProvider: the prefab for a Resources path, or null. Building models
        /// ("buildModel/&lt;name&gt;/model") and soldiers ("prefabs/soldier/&lt;name&gt;") are one
        /// prefab each, with the name of their path.
        /// </summary>
        public static UnityEngine.Object Load(string path)
        {
            // Lookup order decides which builder wins: the exact table entry first, then the
            // building pattern, then the soldier prefix.
            Func<GameObject> build;
            if (s_builders.TryGetValue(path, out build))
            {
                // The builder's result is returned as is, with no copy, so the caller owns the new
                // tree.
                return build();
            }
            // Any building name matches, e.g. "buildModel/Barracks/model", and every building gets
            // the same tree rooted at "model"; the name between the slashes is not used.
            if (path.StartsWith("buildModel/") && path.EndsWith("/model"))
            {
                return BuildModel();
            }
            if (path.StartsWith("prefabs/soldier/"))
            {
                // The name is the text after the last slash: for "prefabs/soldier/Archer" the last
                // '/' is at index 15, so Substring(16) gives "Archer". A deeper path such as
                // "prefabs/soldier/a/b" gives "b", and "prefabs/soldier/" alone gives an empty
                // name.
                GameObject soldier = Node(null, path.Substring(path.LastIndexOf('/') + 1));
                // A soldier gets BaseSoldier and the plain life bar, without the production icons
                // that BuildModel hangs on a building's bar.
                soldier.AddComponent<BaseSoldier>();
                TopInfo(soldier);
                return soldier;
            }
            // Paths that differ from a table key only in case, or that fit neither pattern, end
            // here.
            return null;
        }

        /// <summary>The game's client object: connection, user, tables, timers, SDK, sound, store.</summary>
        public static GameObject ClientData(GameObject go)
        {
            // Takes the object instead of making one, so the components can go onto an object the
            // caller already has; the table's entry hands it a new prefab root. The components are
            // attached in the order written, all onto the same object.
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
            // Node picks prefab part or scene object from the parent, so a box under a scene
            // object is a scene object, and so is its "Label".
            GameObject go = Node(parent, name);
            UIInput input = go.AddComponent<UIInput>();
            // The label is a child of the box, unlike the exchange code box in SignIn, whose label
            // is a sibling.
            input.label = Label(go, "Label");
            return input;
        }

        // A child of a prefab is a prefab part; a child of a scene object is a scene object.
        static readonly HashSet<GameObject> s_parts = new HashSet<GameObject>();

        /// <summary>
        /// Three cases, e.g. Node(null, "mainUI") makes a recorded prefab root; Node(thatRoot,
        /// "role") is a recorded part because its parent is in the set; Node(sceneObject, "Input")
        /// is a plain new GameObject, left out of the set, so its own children are plain too.
        /// </summary>
        static GameObject Node(GameObject parent, string name)
        {
            GameObject go;
            if (parent == null || s_parts.Contains(parent))
            {
                // Recording the new object is what makes every later child of it take this branch
                // as well.
                go = Engine.CreatePrefab(name);
                s_parts.Add(go);
            }
            else
            {
                go = new GameObject(name);
            }
            // Parenting happens after creation and only when a parent is given, so a root made
            // with a null parent stays unparented.
            if (parent != null)
            {
                go.transform.parent = parent.transform;
            }
            return go;
        }

        /// <summary>
        /// Returns the label rather than its object, so callers can assign it to a UILabel field or
        /// chain .gameObject.
        /// </summary>
        static UILabel Label(GameObject parent, string name)
        {
            return Node(parent, name).AddComponent<UILabel>();
        }

        /// <summary>
        /// Same as Label for any component: the new child takes its name, so GameObject.Find can
        /// reach it by path, e.g. "mainUI/role/username".
        /// </summary>
        static T Part<T>(GameObject parent, string name) where T : Component
        {
            return Node(parent, name).AddComponent<T>();
        }

        static GameObject UILoading()
        {
            GameObject go = Node(null, "UILoading");
            // The slider is a child of the root, while the loading component sits on the root
            // itself.
            go.AddComponent<loading>().myUISlider = Part<UISlider>(go, "Progress");
            return go;
        }

        // The home screen: the top bar (role), the task tracker and the building menu bar.
        static GameObject MainUI()
        {
            // The root holds mainUI; the grid, the name label and the fight button below it get no
            // field here, only their names.
            GameObject go = Node(null, "mainUI");
            go.AddComponent<mainUI>();
            Part<UIGrid>(go, "mainfoot_fun_btn_parent");
            Label(go, "BuildNameAndLv");
            Part<right_fight_btn>(go, "right_fight_btn");

            // The role component sits on the child "role", and that child's object is the bar
            // every role label below hangs from.
            role r = Part<role>(go, "role");
            GameObject bar = r.gameObject;
            r.username = Label(bar, "username");
            r.level = Label(bar, "level");
            r.copper = Label(bar, "copper");
            r.mineral = Label(bar, "mineral");
            r.gold = Label(bar, "gold");
            r.prolist1 = Label(bar, "prolist1");
            // prolist2 is both a field holding the image button and a component added to that
            // button's object, which also carries the "time" label.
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
            // Each prize button keeps its "Effect" child in its own field; the time prize also
            // keeps a "CutTime" label.
            r.mLoginPrize.mEffect = Node(r.mLoginPrize.gameObject, "Effect");
            r.mTimePrize = Part<Prize_time_btn>(bar, "Prize_time_btn");
            r.mTimePrize.mCutTime = Label(r.mTimePrize.gameObject, "CutTime");
            r.mTimePrize.mEffect = Node(r.mTimePrize.gameObject, "Effect");

            // The side buttons of the friend, mail and bug-report panels.
            Part<right_btn2>(go, "right_btn2");
            // These buttons get no fields: nothing here keeps a reference, so they are reached by
            // name under the root.
            Part<left_btn1>(go, "left_btn1");
            Part<left_btn0>(go, "left_btn0");

            // The task tracker's labels live under "Info", not directly under taskList, so their
            // paths are "mainUI/taskList/Info/Text" and so on.
            taskList tasks = Part<taskList>(go, "taskList");
            tasks.mJia = Node(tasks.gameObject, "Jia");
            tasks.mJian = Node(tasks.gameObject, "Jian");
            tasks.mInfoParent = Node(tasks.gameObject, "Info");
            tasks.mInfo = Label(tasks.mInfoParent, "Text");
            tasks.mCount = Label(tasks.mInfoParent, "Count");
            tasks.mName = Label(tasks.mInfoParent, "Name");
            // Both toggle buttons point back at the taskList object through mParentName, so the
            // component they need is found from there.
            tasks.mJia.AddComponent<tasklist_jia_btn>().mParentName = tasks.gameObject;
            tasks.mJian.AddComponent<tasklist_jian_btn>().mParentName = tasks.gameObject;

            // The left-hand buttons: daily tasks, ranking, campaign menu.
            Part<left_tipbtn>(go, "left_tipbtn");
            Part<left_btn2>(go, "left_btn2");
            Part<left_fight_btn>(go, "left_fight_btn");
            return go;
        }

        // The campaign menu: its labels and the grid that takes one MapMenu_group per stage group.
        static GameObject MapMenu()
        {
            GameObject go = Node(null, "MapMenu");
            // The four labels sit directly under the root; the stage-group grid lives one level
            // down, under MapMenu_pve.
            MapMenu menu = go.AddComponent<MapMenu>();
            menu.mCup = Label(go, "mCup");
            menu.mPvpCost = Label(go, "mPvpCost");
            menu.mPveStar = Label(go, "mPveStar");
            menu.mFightSign = Label(go, "mFightSign");
            menu.mMapMenu_pve = Node(go, "MapMenu_pve");
            // The grid gets no field; it is reached through mMapMenu_pve by its name.
            Part<UIGrid>(menu.mMapMenu_pve, "MapMenu_pve_grid");
            return go;
        }

        // A stage group: stage buttons MapMenu_pve_map1..n under MapMenu_group_grid, n being the
        // largest group of the PveMap table.
        static GameObject MapMenuGroup()
        {
            // Counts entries per group to size the widest group, e.g. groups 1, 1, 2, 1, 2 give
            // {1: 3, 2: 2} and n = 3, so each group prefab carries MapMenu_pve_map1..3.
            Dictionary<int, int> groups = new Dictionary<int, int>();
            int n = 0;
            // The table is read on each call, so the button count follows the table at the moment
            // Load runs; an empty table gives n = 0 and a grid with no buttons.
            foreach (UnityXmlNote note in Client.GetDB().PVEMAP.GetXmlMap().Values)
            {
                int g = note.GetInt("group");
                // The first entry of a group sets its count to 1; later entries add one to it.
                groups[g] = groups.ContainsKey(g) ? groups[g] + 1 : 1;
                n = Math.Max(n, groups[g]);
            }
            GameObject go = Node(null, "MapMenu_group");
            GameObject grid = Node(go, "MapMenu_group_grid");
            // Buttons are numbered from 1 up to n inclusive, matching the names the stage code
            // looks up.
            for (int i = 1; i <= n; ++i)
            {
                MapMenu_pve_map map = Part<MapMenu_pve_map>(grid, "MapMenu_pve_map" + i);
                GameObject m = map.gameObject;
                map.mBtnbk = Part<UISprite>(m, "Bk");
                map.mBtn = Part<UIImageButton>(m, "Btn");
                // Of a stage button's parts, only "Btn" gets a BoxCollider.
                map.mBtn.gameObject.AddComponent<BoxCollider>();
                // Empty star nodes (Star1..3) and filled ones (Star1ed..3ed) are separate objects
                // kept in separate fields.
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

        // A stage's dialog: open it, or sweep it n times (the count typed into Input).
        static GameObject MapOpenAndMop()
        {
            GameObject go = Node(null, "MapOpenAndMop");
            MapOpenAndMop dlg = go.AddComponent<MapOpenAndMop>();
            dlg.mCost = Label(go, "Cost");
            dlg.mTime = Label(go, "Time");
            dlg.mJade = Label(go, "Jade");
            // The sweep count box is the shared text box, so its typed text sits on
            // "MapOpenAndMop/Input/Label".
            dlg.mInput = Input(go, "Input");
            dlg.mMop = Part<UIImageButton>(go, "Mop");
            return go;
        }

        // A scene effect (upgrade, hits, cranes and clouds): the tk2d sprite that Play starts.
        static GameObject AniEffect()
        {
            GameObject go = Node(null, "Anieffect");
            // The effect and its animated sprite share the root, so the field refers to a
            // component on the same object.
            go.AddComponent<AinEffect>().m_AnimatedSprite = go.AddComponent<tk2dAnimatedSprite>();
            return go;
        }

        // A finished sweep's reward: its labels.
        static GameObject MapMopReward()
        {
            GameObject go = Node(null, "MapMopReward");
            // The reward component sits on the root, with its five labels directly under it.
            MapMopReward reward = go.AddComponent<MapMopReward>();
            reward.mInfo = Label(go, "Info");
            reward.mMoney = Label(go, "Money");
            reward.mJade = Label(go, "Jade");
            reward.mPrestige = Label(go, "Prestige");
            reward.mExp = Label(go, "Exp");
            return go;
        }

        // The activity maps: the grid MapDailyList_parent that takes one MapDailyList per map,
        // and the close button.
        static GameObject MapDailyMenu()
        {
            GameObject go = Node(null, "MapDailyMenu");
            // The grid child is named MapDailyList_parent and is kept both as a field and by that
            // name.
            go.AddComponent<MapDailyMenu>().mGrid = Part<UIGrid>(go, "MapDailyList_parent");
            // The close button is a child named "Close" carrying its own handler; no field refers
            // to it.
            Part<MapDailyMenu_close_btn>(go, "Close");
            return go;
        }

        // One activity map: name, reward, attempts left, explanation.
        static GameObject MapDailyRow()
        {
            GameObject go = Node(null, "MapDailyList");
            // The row component sits on the root, so each row instance is one object with four
            // labels under it.
            MapDailyList row = go.AddComponent<MapDailyList>();
            row.mName = Label(go, "Name");
            row.mReward = Label(go, "Reward");
            row.mCount = Label(go, "Count");
            row.mExplain = Label(go, "Explain");
            return go;
        }

        // Buying attempts of an activity map: the count box, its limit and the price.
        static GameObject MapDailyAddCount()
        {
            GameObject go = Node(null, "MapDailyAddCount");
            MapDailyAddCount add = go.AddComponent<MapDailyAddCount>();
            add.mCost = Label(go, "Cost");
            // The purchase count is typed into the shared text box, whose label is the child
            // "Label".
            add.mInput = Input(go, "Input");
            add.mBuyMax = Label(go, "BuyMax");
            return go;
        }

        // A running sweep: its labels, the state words and its Finish and Cancel buttons.
        static GameObject MapMopUI()
        {
            GameObject go = Node(null, "MapMopUI");
            MapMopUI mop = go.AddComponent<MapMopUI>();
            mop.mName = Label(go, "Name");
            mop.mTime = Label(go, "Time");
            mop.mMopNum = Label(go, "MopNum");
            // The state words, the icon and the buttons are bare nodes; only the three text fields
            // are labels.
            mop.mWordMoping = Node(go, "WordMoping");
            mop.mWordMoped = Node(go, "WordMoped");
            mop.mIconObject = Node(go, "Icon");
            mop.mFinish = Node(go, "Finish");
            mop.mCancel = Node(go, "Cancel");
            mop.mShowReward = Node(go, "ShowReward");
            return go;
        }

        // The battle screen: both sides' labels and bars, the stars, the hero pictures and the
        // troop icons' grid "Grid".
        static GameObject FiightUI()
        {
            GameObject go = Node(null, "FiightUI");
            FiightUI ui = go.AddComponent<FiightUI>();
            // The troop grid is a child of the draggable panel, not of the root: its path is
            // "FiightUI/Panel/Grid".
            ui.mUIDraggablePanel = Part<UIDraggablePanel>(go, "Panel");
            ui.mGrid = Part<UIGrid>(ui.mUIDraggablePanel.gameObject, "Grid");
            ui.mOtherIcon = Part<UISprite>(go, "OtherIcon");
            ui.mOtherName = Label(go, "OtherName");
            ui.mOtherMoney = Label(go, "OtherMoney");
            ui.mOtherJade = Label(go, "OtherJade");
            ui.mSelfMoney = Label(go, "SelfMoney");
            ui.mSelfJade = Label(go, "SelfJade");
            ui.mSelfGold = Label(go, "SelfGold");
            ui.mPlan = Label(go, "Plan");
            ui.mCutTime = Label(go, "CutTime");
            ui.mMoneySilider = Part<UISlider>(go, "MoneySlider");
            ui.mJadeSilider = Part<UISlider>(go, "JadeSlider");
            ui.mFindNext = Part<UIImageButton>(go, "FindNext");
            // The cup labels hang under "PvpCup", so hiding that node covers both.
            ui.mPvpCup = Node(go, "PvpCup");
            ui.mWinCup = Label(ui.mPvpCup, "WinCup");
            ui.mFailCup = Label(ui.mPvpCup, "FailCup");
            ui.mMaxMoney = Label(go, "MaxMoney");
            ui.mMaxJade = Label(go, "MaxJade");
            ui.mOtherHeroIcon = Node(go, "OtherHeroIcon");
            ui.mSelfIcon = Node(go, "SelfIcon");
            ui.mOtherHeroWord = Node(go, "OtherHeroWord");
            ui.mSelfHeroWord = Node(go, "SelfHeroWord");
            // Only empty star nodes exist on this screen; the result screen has both empty and
            // filled ones.
            ui.mStar1 = Node(go, "Star1");
            ui.mStar2 = Node(go, "Star2");
            ui.mStar3 = Node(go, "Star3");
            ui.mInfoWord = Node(go, "InfoWord");
            return go;
        }

        // One troop icon of the battle and result screens.
        static GameObject SoldierIcon()
        {
            GameObject go = Node(null, "FightUI_Soldier_icon");
            // The icon's component sits on its root; the count, the level and three bare nodes
            // hang under it.
            FightUI_Soldier_icon icon = go.AddComponent<FightUI_Soldier_icon>();
            icon.mNum = Label(go, "Num");
            icon.mLv = Label(go, "Lv");
            icon.mIcon = Node(go, "Icon");
            icon.mLight = Node(go, "Light");
            icon.mBtn = Node(go, "Btn");
            return go;
        }

        // The result screen: stars, win/lose words, the reward labels and the used troops' grid.
        static GameObject FiightEndUI()
        {
            GameObject go = Node(null, "FiightEndUI");
            // Each star has an empty and a filled node, and the result words are separate objects
            // for win and lose.
            FiightEndUI end = go.AddComponent<FiightEndUI>();
            end.mStar1 = Node(go, "Star1");
            end.mStar2 = Node(go, "Star2");
            end.mStar3 = Node(go, "Star3");
            end.mStar1ed = Node(go, "Star1ed");
            end.mStar2ed = Node(go, "Star2ed");
            end.mStar3ed = Node(go, "Star3ed");
            end.mWinWord = Node(go, "WinWord");
            end.mFailureWord = Node(go, "FailureWord");
            end.mReward2 = Label(go, "Reward2");
            end.mReward3 = Label(go, "Reward3");
            end.mReward4 = Label(go, "Reward4");
            end.mReward5 = Label(go, "Reward5");
            end.mUIDraggablePanel = Part<UIDraggablePanel>(go, "Panel");
            // As on the battle screen, the grid is under the draggable panel; here it is named
            // "SoldierGrid".
            end.mGrid = Part<UIGrid>(end.mUIDraggablePanel.gameObject, "SoldierGrid");
            return go;
        }

        // The notice board shown at the end of loading when there are notices: its view corners
        // and its close button (NoticeView.ClickCloseSure ends the loading).
        static GameObject Notices()
        {
            GameObject go = Node(null, "gonggao");
            // UIDragCamera sits on the root beside NoticeView; the two view corners are only empty
            // nodes whose transforms are kept.
            go.AddComponent<UIDragCamera>();
            NoticeView view = go.AddComponent<NoticeView>();
            view.m_pViewUILeftTop = Node(go, "LeftTop").transform;
            view.m_pViewUIRightBottom = Node(go, "RightBottom").transform;
            view.m_CloseButton = Node(go, "Close");
            // The close button carries a "Label" child but no component of its own.
            Label(view.m_CloseButton, "Label");
            return go;
        }

        // One notice title row (under GongGaoTitleFrame).
        static GameObject NoticeTitle()
        {
            GameObject go = Node(null, "GongGaoTitleList");
            go.AddComponent<UIDragCamera>();
            // The title row's NoticeList sits on the child "Title", while its label is a sibling
            // under the root, not under "Title".
            Part<NoticeList>(go, "Title").mTitle = Label(go, "Label");
            return go;
        }

        // A notice's full text (NoticeList.ClickShowContent shows it in place of the titles).
        static GameObject NoticeContent()
        {
            GameObject go = Node(null, "GongGaoContentFrame");
            NoticeContextFrame frame = go.AddComponent<NoticeContextFrame>();
            // The content field keeps the drag surface's object; the label is a separate child of
            // the root.
            frame.mContent = Part<UIDragCamera>(go, "Content").gameObject;
            frame.m_Label = Label(go, "Label");
            return go;
        }

        // The shop: title, the category buttons Shop_Class_0..5 (shop_btn types 1..6) under
        // Shop_Class_Drag, the item list Shop_Item_parent with its grid Shop_time_uigrid, the
        // currency bars with their "num" labels, the return and close buttons.
        static GameObject ShopClassUI()
        {
            GameObject go = Node(null, "Shop_ClassUI");
            // The shop component sits on the root; the footer nodes are bare.
            shop_main shop = go.AddComponent<shop_main>();
            shop.m_title = Part<UISprite>(go, "Title");
            shop.m_footbk = Node(go, "footbk");
            shop.m_footbk2 = Node(go, "footbk2");
            // The return and close buttons are found by name; nothing here keeps a reference to
            // them.
            Part<shop_return_btn>(go, "Shop_return_btn");
            Part<shop_close_btn>(go, "Shop_close_btn");
            // Each currency bar is a bare node with one "num" label; no field refers to either.
            foreach (string bar in new string[] { "Shop_coin_parent", "Shop_jade_parent", "Shop_res_parent" })
            {
                Label(Node(go, bar), "num");
            }
            GameObject classes = Node(go, "Shop_Class_Drag");
            // Button index and type differ by one, e.g. i = 2 builds "Shop_Class_2" with m_type 3.
            for (int i = 0; i < 6; ++i)
            {
                Part<shop_btn>(classes, "Shop_Class_" + i).m_type = i + 1;
            }
            GameObject items = Node(go, "Shop_Item_parent");
            // The item list keeps both its handler and its draggable panel on the same object,
            // with the grid Shop_time_uigrid under it.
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
            // The entry's button sits on the child Shop_Bulid_btn, and all its labels hang under
            // that button, not under the root.
            shop_bulid_btn btn = Part<shop_bulid_btn>(go, "Shop_Bulid_btn");
            GameObject b = btn.gameObject;
            b.AddComponent<UIImageButton>();
            btn.m_icon = Node(b, "Icon");
            // mCondition keeps the label's object, not the UILabel.
            btn.mCondition = Label(b, "Condition").gameObject;
            btn.mNumOver = Node(b, "NumOver");
            Part<UISprite>(b, "BUlid_cost_icon");
            Label(b, "Bulid_name");
            Label(b, "Bulid_time");
            Label(b, "Bulid_cost_num");
            Label(b, "Bulid_bulid_num");
            // The info button is a sibling of the main button, with a "Label" and a "Background"
            // sprite of its own.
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
            // The pack component sits on the root, with its labels and icon node directly under
            // it.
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
            // Each of the five buttons gets its index (Pay0 has 0, Pay4 has 4) and the panel root
            // as its manager.
            for (int i = 0; i < 5; ++i)
            {
                shop_Pay_button btn = Part<shop_Pay_button>(go, "Pay" + i);
                btn.mIndex = i;
                btn.mParentManager = go;
            }
            return go;
        }

        // A tab bar: RadioParent sending functionName(index) to target, with tabs Radio0..n-1
        // (each a button with its Radio and the "Background" sprite Radio.SetLight changes).
        static RadioParent Tabs(GameObject parent, string name, GameObject target, int n)
        {
            // The target is the given object and the method name is fixed, so every tab bar made
            // here calls SetShowState on that target.
            RadioParent tabs = Part<RadioParent>(parent, name);
            tabs.target = target;
            tabs.functionName = "SetShowState";
            for (int i = 0; i < n; ++i)
            {
                // Indices start at 0: the i-th tab is named "Radio" + i and gets that same iIndex.
                UIImageButton button = Part<UIImageButton>(tabs.gameObject, "Radio" + i);
                Part<UISprite>(button.gameObject, "Background");
                Radio radio = button.gameObject.AddComponent<Radio>();
                radio.iIndex = i;
                radio.mObject = button;
                // The button is also stored in RadioParent's public field of the same name, found
                // by reflection; n must not exceed the number of RadioN fields that type declares,
                // or GetField returns null and SetValue throws.
                typeof(RadioParent).GetField("Radio" + i).SetValue(tabs, button);
            }
            return tabs;
        }

        // A list tab: its grid, which is also the rows' parent.
        static T ListTab<T>(GameObject parent, string name, out UIGrid grid) where T : Component
        {
            // The tab's component sits on its own child, and the grid is a child of that tab.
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
            // Each list tab's mGrid and item_parent point at the same grid, so rows are parented
            // where the grid arranges them.
            HandFriend hand = ListTab<HandFriend>(go, "Friend", out grid);
            hand.mGrid = grid;
            hand.item_parent = grid.transform;
            RequestFriend request = ListTab<RequestFriend>(go, "Request", out grid);
            request.mGrid = grid;
            request.item_parent = grid.transform;
            // The ignore-all button belongs to the request tab only.
            request.mSlightlyBtn = Node(request.gameObject, "SlightlyAll");
            FindFriend find = ListTab<FindFriend>(go, "Find", out grid);
            find.mGrid = grid;
            find.item_parent = grid.transform;
            ui.mFriend = hand.gameObject;
            ui.mRequest = request.gameObject;
            ui.mFind = find.gameObject;
            // The search box hangs under the "Serch" node, so its label's path is
            // "friend/Serch/Input/Label".
            ui.mSerchFriend = Node(go, "Serch");
            ui.mFindFriend = Input(ui.mSerchFriend, "Input");
            // The tab bar targets the panel root, where FriendUI sits.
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
            // Each button group gets its own "Background" sliced sprite.
            foreach (GameObject group in new[] { menu.mFriend, menu.mRequest, menu.mFind, menu.mRanking })
            {
                Part<UISlicedSprite>(group, "Background");
            }
            // This looks under mFriend only, so it depends on the loop above having already added
            // that group's sprite.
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
            // The battle log tab alone carries a drag surface and view corners; the mail tab has
            // only its grid.
            pk.gameObject.AddComponent<UIDragCamera>();
            pk.mGrid = grid;
            pk.item_parent = grid.transform;
            pk.m_pViewUILeftTop = Node(pk.gameObject, "LeftTop").transform;
            pk.m_pViewUIRightBottom = Node(pk.gameObject, "RightBottom").transform;
            Mail_mail box = ListTab<Mail_mail>(go, "Mail_Mail", out grid);
            box.mGrid = grid;
            box.item_parent = grid.transform;
            Mail_write write = Part<Mail_write>(go, "Mail_Write");
            // The write tab's name is a plain label, while its body text is a text box.
            write.mName = Label(write.gameObject, "Name");
            write.mInfo = Input(write.gameObject, "Info");
            m.mMail_PK = pk.gameObject;
            m.mMail_Mail = box.gameObject;
            m.mMail_Write = write.gameObject;
            // The tab bar sits under an extra node, giving paths such as
            // "mail/GameObject/Mail_yeqian/Radio1".
            m.mRadioParent = Tabs(Node(go, "GameObject"), "Mail_yeqian", go, 3);
            return go;
        }

        // One mail row.
        static GameObject MailRow()
        {
            GameObject go = Node(null, "mail_Mail_List");
            // The row component sits on the root, with its four labels directly under it.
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
            // The drag surface and the row component share the root.
            Pkrizhi_list_parent row = go.AddComponent<Pkrizhi_list_parent>();
            row.mName = Label(go, "Name");
            row.mLostMoney = Label(go, "LostMoney");
            row.mLostJade = Label(go, "LostJade");
            row.mTime = Label(go, "Time");
            row.mOtherCup = Label(go, "OtherCup");
            row.mResult = Label(go, "Result");
            row.mPercent = Label(go, "Percent");
            // The field named mSeflCup is filled from the label named "SelfCup".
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
            // The report keeps the box's label, not the UIInput, so the text it reads is that
            // label's.
            go.AddComponent<Bug_mail>().mTextLabel = Input(go, "Input").label;
            return go;
        }

        // The bar over a visited base: the player's name and cups, the own resources.
        static GameObject VisitPlayer()
        {
            GameObject go = Node(null, "VisitPlayerUI");
            // The visitor bar holds the other player's name and cups beside the player's own
            // resources and their bars.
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
            // The tile's sprite is a child, not on the root, and no component refers to it.
            Part<tk2dSprite>(go, "Sprite");
            return go;
        }

        // A building: the model (with the drag handler), its grass base and its animation.
        static GameObject BuildModel()
        {
            GameObject go = Node(null, "model");
            // The model's BaseBuild sits on the root named "model"; the building, grass and
            // animation parts are its children.
            BaseBuild build = go.AddComponent<BaseBuild>();
            build.m_gBuild = Node(go, "Build");
            // The grass field keeps the sprite's object, not the tk2dTiledSprite.
            build.m_gGrass = Part<tk2dTiledSprite>(go, "Grass").gameObject;
            build.m_gAnimation = Node(go, "Animation");
            // A building's bar also has the production icons: "can collect" and "full"/"waiting".
            BuildTopInfo top = TopInfo(go);
            // These icons hang under the bar's object, so they show and hide with the bar.
            top.m_pCanGain = Part<BuildCanGain>(top.gameObject, "BuildCanGain");
            // The "can collect" icon keeps its background sprite in m_pBk; the "full or waiting"
            // icon keeps its label in m_pLable.
            top.m_pCanGain.m_pBk = Part<tk2dSprite>(top.m_pCanGain.gameObject, "Bk");
            top.m_pFullOrWait = Part<BuildFullOrWait>(top.gameObject, "BuildFullOrWait");
            top.m_pFullOrWait.m_pLable = Label(top.m_pFullOrWait.gameObject, "Label");
            return go;
        }

        // A floating number (a collection, or the hit points a fighter loses): its clip plays by
        // itself and ends in OnAniPlayEnd, which removes it.
        static GameObject GainText()
        {
            GameObject go = Node(null, "ResourceGainText");
            // The text component and the Animation share the root, so the clip's end event names a
            // method on that object.
            go.AddComponent<ResourceGainText>().m_pLable = Label(go, "Label");
            // The clip is set as the Animation's default clip, not added under a name.
            go.AddComponent<Animation>().clip = Clip("OnAniPlayEnd");
            return go;
        }

        // The map's curtain: FBloading plays its close and open clips, whose end events call
        // CloseAniPlayEnd and OpenAinPlayEnd.
        static GameObject Curtain()
        {
            GameObject go = Node(null, "FBloading");
            go.AddComponent<FBloading>();
            Animation anim = go.AddComponent<Animation>();
            // The clips are stored under the names FBLoadingClose and FBLoadingOpen, each ending
            // in the event that names its own callback.
            anim.AddClip(Clip("CloseAniPlayEnd"), "FBLoadingClose");
            anim.AddClip(Clip("OpenAinPlayEnd"), "FBLoadingOpen");
            return go;
        }

        // A blank animation clip with one event at its end.
        static AnimationClip Clip(string function)
        {
            AnimationClip clip = new AnimationClip();
            // Only the event's function name is set; its time keeps the AnimationEvent default.
            AnimationEvent end = new AnimationEvent();
            end.functionName = function;
            clip.AddEvent(end);
            return clip;
        }

        // The life bar over a building or a soldier (the battle's hit points and effect anchor).
        static BuildTopInfo TopInfo(GameObject parent)
        {
            // The bar is a child "TopInfo" of whatever it is given, with its life bar "Life" under
            // it and the sliced sprite "Bar" under that.
            BuildTopInfo top = Part<BuildTopInfo>(parent, "TopInfo");
            top.m_gBuildLife = Part<BuildLife>(top.gameObject, "Life");
            top.m_gBuildLife.m_pLife = Part<tk2dSlicedSprite>(top.m_gBuildLife.gameObject, "Bar");
            return top;
        }

        // The confirm and cancel buttons over a building being placed: the confirm button's image.
        static GameObject CreateBuildButtons()
        {
            GameObject go = Node(null, "CreateBuild_Btn");
            // The confirm field keeps the button's object; the cancel button has no node here.
            go.AddComponent<CreateBuildBtn>().m_gSureGo = Part<UIImageButton>(go, "Sure").gameObject;
            return go;
        }

        // One action button of a selected building (FunctionBtnManager names it FunctionBtn<index>).
        static GameObject FunctionButton()
        {
            GameObject go = Node(null, "FunctionBtn_parent");
            // The button component sits on the child "FunctionBtn", one level below the root that
            // Load returns.
            FunctionBtn btn = Part<FunctionBtn>(go, "FunctionBtn");
            btn.mCostNum = Label(btn.gameObject, "CostNum");
            btn.mFunName = Label(btn.gameObject, "FunName");
            btn.mCostIcon = Part<UISprite>(btn.gameObject, "CostIcon");
            btn.mIcon = Part<UISprite>(btn.gameObject, "Icon");
            return go;
        }

        // The upgrade panel: name, level, time, icon, cost, the bars' grid, the unlock lists and
        // the ensure button.
        static GameObject LevelUpPanel()
        {
            GameObject go = Node(null, "LevelUpUI");
            LevelUpUI ui = go.AddComponent<LevelUpUI>();
            ui.mName = Label(go, "Name");
            ui.mLv = Label(go, "Lv");
            ui.mTime = Label(go, "Time");
            ui.mIcon = Node(go, "Icon");
            // The two unlock texts are kept as the labels' objects, not as UILabels.
            ui.mInfo1 = Label(go, "Info1").gameObject;
            ui.mInfo2 = Label(go, "Info2").gameObject;
            // The upgrade button is a bare node holding its cost label and cost icon.
            ui.mButton = Node(go, "LevelUp_btn");
            Label(ui.mButton, "LevelUp_btn_cost");
            Part<UISprite>(ui.mButton, "LevelUp_btn_cost_icon");
            ui.grid = Part<UIGrid>(go, "LevelUp_res_praent");
            // The unlock list keeps the grid's object, while the unlock info holder is a bare
            // node.
            ui.mOpenParent = Part<UIGrid>(go, "OpenParent").gameObject;
            ui.mOpenInfParent = Node(go, "OpenInfParent");
            // The ensure and close buttons carry their handlers and are reached by name.
            Part<LevelUpEnsure>(go, "LevelUp_btn_ensure");
            Part<LevelUpClose>(go, "Close");
            return go;
        }

        // A building's info panel: name, title, description, icon, the bars' grid (found by name),
        // the fight info and the stationed soldiers' grid.
        static GameObject BulidInfoPanel()
        {
            GameObject go = Node(null, "BulidInfoUI");
            BulidInfoUI ui = go.AddComponent<BulidInfoUI>();
            ui.mName = Label(go, "Name");
            ui.mTitle = Label(go, "Title");
            ui.mInfo = Label(go, "Info");
            ui.mIcon = Node(go, "Icon");
            ui.grid = Part<UIGrid>(go, "BulidInfoUI_res_praent");
            // The same builder as the LevelUp_openBulid_info table entry, here run on a child
            // named "FightInfo" instead of a new root.
            ui.mFightBulidInfo = OpenBulidInfo(Node(go, "FightInfo"));
            ui.mFight = Node(go, "Fight");
            ui.mHandSolider = Part<UIGrid>(go, "HandSolider");
            return go;
        }

        // One bar of the upgrade panel (what the level adds).
        static GameObject LevelUpProgress()
        {
            GameObject go = Node(null, "LevelUp_progress_parent");
            // The bar component sits on the root; the field MoneyName is filled from the label
            // "Name".
            LevelUp_progress_parent bar = go.AddComponent<LevelUp_progress_parent>();
            bar.mProgressIcon = Part<UISprite>(go, "Icon");
            bar.mNum = Label(go, "Num");
            bar.MoneyName = Label(go, "Name");
            bar.mPorgressBk = Part<UISlicedSprite>(go, "Bk");
            bar.mProgress = Part<UISlider>(go, "Progress");
            bar.mProgressAdd = Part<UISprite>(go, "Add");
            return go;
        }

        // One building (or soldier) the next main-building level opens.
        static GameObject LevelUpOpenIcon()
        {
            GameObject go = Node(null, "LevelUp_open_icon");
            // The "New" marker and the count holder are bare nodes beside the labels.
            LevelUp_open_icon icon = go.AddComponent<LevelUp_open_icon>();
            icon.mNum = Label(go, "Num");
            icon.mIcon = Node(go, "Icon");
            icon.mName = Label(go, "Name");
            icon.mNewObj = Node(go, "New");
            icon.mNumObj = Node(go, "NumObj");
            return go;
        }

        // A tower's fight info (on the info panel, and one unlocked tower's on the upgrade panel).
        static LevelUp_openBulid_info OpenBulidInfo(GameObject go)
        {
            // Adds the component to the given object, so the caller decides whether it is a root
            // or a child.
            LevelUp_openBulid_info info = go.AddComponent<LevelUp_openBulid_info>();
            info.mFightType = Label(go, "FightType");
            info.mHobby = Label(go, "Hobby");
            info.mHurt = Label(go, "Hurt");
            info.mScope = Label(go, "Scope");
            return info;
        }

        // The work queue panel: the list's grid, the add row and the tabs (their Start fills the
        // list).
        static GameObject QueuePanel()
        {
            GameObject go = Node(null, "QueueParentUI");
            QueueParentUI ui = go.AddComponent<QueueParentUI>();
            // The list's grid is a child of QueueParent, not of the root.
            ui.mQueueParent = Node(go, "QueueParent");
            ui.grid = Part<UIGrid>(ui.mQueueParent, "Queue_list_parent");
            // The add row uses the same row builder as a queue entry, so it has every label and
            // button a row has.
            ui.mQueueAdd = QueueRow(Node(go, "Queue_add")).gameObject;
            // The tab bar sits under a "Radio" node, and its buttons are set straight into the
            // three fields.
            QueueParent_Radio_parent tabs = Part<QueueParent_Radio_parent>(Node(go, "Radio"), "QueueParent_Radio_parent");
            // Queue tabs are numbered from 1: Radio0 gets iIndex 1 and Radio2 gets 3, unlike Tab
            // and Tabs, which start at 0.
            tabs.Radio0 = QueueTab(tabs.gameObject, "Radio0", 1);
            tabs.Radio1 = QueueTab(tabs.gameObject, "Radio1", 2);
            tabs.Radio2 = QueueTab(tabs.gameObject, "Radio2", 3);
            Part<QueueParentUI_close_btn>(go, "Close");
            return go;
        }

        /// <summary>
        /// The button and its QueueParentUI_Radio share one object, and that object also holds the
        /// "Background" sprite.
        /// </summary>
        static UIImageButton QueueTab(GameObject parent, string name, int index)
        {
            UIImageButton btn = Part<UIImageButton>(parent, name);
            QueueParentUI_Radio tab = btn.gameObject.AddComponent<QueueParentUI_Radio>();
            tab.iIndex = index;
            tab.mObject = btn;
            Part<UISprite>(btn.gameObject, "Background");
            return btn;
        }

        // A queue row (and the panel's add row): icon, time, cost and its buttons.
        static Queue QueueRow(GameObject go)
        {
            // Adds Queue to the given object, so it serves both the table's "Queue" root and the
            // panel's "Queue_add" child.
            Queue q = go.AddComponent<Queue>();
            q.mIcon = Part<UISprite>(go, "Icon");
            q.mCostIcon = Part<UISprite>(go, "CostIcon");
            q.mName = Label(go, "Name");
            q.mTime = Label(go, "Time");
            q.mCost = Label(go, "Cost");
            q.mBtnWord = Label(go, "BtnWord");
            // "Add" is the row's only button part.
            q.mAdd = Part<UIImageButton>(go, "Add");
            return q;
        }

        // A tip window: title and body labels (MsgTipWindow.InitShowData).
        static GameObject TipWindow<T>(string name) where T : MsgTipWindow
        {
            // The four tip entries differ only in the root's name and in T, and the constraint
            // makes sure OneButton is a MsgTipWindow, so the same two fields exist.
            GameObject go = Node(null, name);
            T tip = go.AddComponent<T>();
            // Title and body are kept as the labels' objects.
            tip.lableTitle = Label(go, "Title").gameObject;
            tip.lableBody = Label(go, "Body").gameObject;
            return go;
        }

        // Windowless tips: the stack's anchor and one stacked line (NoWindow.GetNewlable).
        static GameObject NoWindowTip()
        {
            GameObject go = Node(null, "MsgTip_NoWindow");
            // The stack anchor "Lines" is a bare node; each stacked line is a separate
            // MsgTip_NoWindow_Sub prefab.
            go.AddComponent<NoWindow>().m_pLable = Node(go, "Lines");
            return go;
        }

        static GameObject NoWindowSub()
        {
            GameObject go = Node(null, "MsgTip_NoWindow_Sub");
            // The sub line keeps its label's object, not the UILabel.
            go.AddComponent<MsgTipNoWindowSub>().m_pLable = Label(go, "Label").gameObject;
            return go;
        }

        // The count badge on a button (Client.ShowNumberTip): its label.
        static GameObject NumberTip()
        {
            GameObject go = Node(null, "MsgTip_NumberTip");
            // The badge's one label is the child "Label".
            go.AddComponent<MsgTipNumber>().m_pShowLaber = Label(go, "Label");
            return go;
        }

        // The barracks screen: its labels, the queue grid, the soldier grid and the finish-now
        // button (FastBtn, BulidSoldier_finish_btn).
        static GameObject BulidSoldierPanel()
        {
            GameObject go = Node(null, "BulidSoldier");
            // The barracks component sits on the root; mNnum comes from the label named "Num".
            BulidSoldier p = go.AddComponent<BulidSoldier>();
            p.mPlace = Label(go, "Place");
            p.mAllTime = Label(go, "AllTime");
            p.mNnum = Label(go, "Num");
            p.mBulidList_grid = Part<UIGrid>(go, "BulidList_grid");
            p.mSoldierList_grid = Part<UIGrid>(go, "SoldierList_grid");
            p.mFastBtn = Part<UIImageButton>(go, "FastBtn");
            // The finish-now button carries both the image button and its own handler on one
            // object.
            p.mFastBtn.gameObject.AddComponent<BulidSoldier_finish_btn>();
            return go;
        }

        // A soldier kind to press (train) or open (upgrade), with its info button.
        static GameObject SoldierListRow()
        {
            GameObject go = Node(null, "SoldierList_parent");
            // The row itself is the button: the image button and SoldierList share the root.
            go.AddComponent<UIImageButton>();
            SoldierList row = go.AddComponent<SoldierList>();
            row.mCost = Label(go, "Cost");
            row.mLv = Label(go, "Lv");
            row.mCostIcon = Part<UISprite>(go, "CostIcon");
            row.mIcon = Node(go, "Icon");
            // The info button is a child holding only a GuideObject.
            Part<GuideObject>(go, "SoldierList_InfoBtn");
            return go;
        }

        // A kind in training: count, icon, progress and the cancel button (Cut).
        static GameObject TrainingRow()
        {
            GameObject go = Node(null, "BulidSoldIer_BulidList");
            BulidSoldIer_BulidList row = go.AddComponent<BulidSoldIer_BulidList>();
            row.mNum = Label(go, "Num");
            row.mIcon = Node(go, "Icon");
            // The cancel field keeps the object of the "Cut" child, where the cancel handler sits.
            row.mCutDown = Part<BulidList_cut_btn>(go, "Cut").gameObject;
            row.mSlider = Part<UISlider>(go, "Slider");
            return go;
        }

        // The laboratory screen: the research queue grid and the soldier grid.
        static GameObject SoldierLevelUpPanel()
        {
            GameObject go = Node(null, "SoldierLevelUp");
            SoldierLevelUp p = go.AddComponent<SoldierLevelUp>();
            p.mQueueParent = Node(go, "QueueParent");
            // The research queue grid hangs under QueueParent, while the soldier grid is a direct
            // child of the root.
            p.mQueueGrid = Part<UIGrid>(p.mQueueParent, "Queue_grid");
            p.mSoldierList_grid = Part<UIGrid>(go, "SoldierList_grid");
            p.mHelpWord = Node(go, "HelpWord");
            return go;
        }

        // A soldier kind's details, with the upgrade and back buttons.
        static GameObject SoldierInfoPanel()
        {
            GameObject go = Node(null, "SoldierInfoOfBulid");
            // Every detail is a label under the root except the cost type sprite and the icon
            // node.
            SoldierInfoOfBulid p = go.AddComponent<SoldierInfoOfBulid>();
            p.mName = Label(go, "Name");
            p.mCoolTime = Label(go, "CoolTime");
            p.mHobby = Label(go, "Hobby");
            p.mHurtType = Label(go, "HurtType");
            p.mFightTYpe = Label(go, "FightType");
            p.mPeople = Label(go, "People");
            p.mTime = Label(go, "Time");
            p.mSpeed = Label(go, "Speed");
            p.mAttack = Label(go, "Attack");
            p.mHp = Label(go, "Hp");
            p.mCost = Label(go, "Cost");
            p.mCostType = Part<UISprite>(go, "CostType");
            p.mIcon = Node(go, "Icon");
            p.mExplain = Label(go, "Explain");
            // The upgrade and back buttons carry their handlers and are found by name.
            Part<SoldierInfoOfBulid_btn>(go, "SoldierInfoOfBulid_btn");
            Part<SoldierInfoOfBulid_back>(go, "SoldierInfoOfBulid_back");
            return go;
        }

        // A hero card (recruit offer or swap entry).
        static CallHero_hero HeroCard(GameObject parent, string name)
        {
            // With a null parent the card is a new root (the swap card entry); with the recruit
            // screen as parent it is a named child.
            CallHero_hero card = Part<CallHero_hero>(parent, name);
            GameObject go = card.gameObject;
            card.mIcon = Node(go, "Icon");
            card.mName = Label(go, "Name");
            card.mJob = Label(go, "Job");
            card.mFight = Label(go, "Fight");
            card.mHp = Label(go, "Hp");
            card.mCost = Label(go, "Cost");
            // The call button, its background and text hang under "Button"; "ButtonEd" is a
            // separate sibling node.
            card.mButton = Node(go, "Button");
            card.mCall = Part<UIImageButton>(card.mButton, "Call");
            card.mButtonBk = Part<UISprite>(card.mButton, "Bk");
            card.mButtonText = Label(card.mButton, "Text");
            card.mButtonEd = Node(go, "ButtonEd");
            card.mIconBk = Part<UISprite>(go, "IconBk");
            return card;
        }

        // The recruit screen: its labels and the three offers CallHero_hero1..3.
        static GameObject CallHeroPanel()
        {
            GameObject go = Node(null, "CallHeroUI");
            CallHeroUI p = go.AddComponent<CallHeroUI>();
            p.mCoolTime = Label(go, "CoolTime");
            p.mCallNum = Label(go, "CallNum");
            p.mSincerity = Label(go, "Sincerity");
            p.mCost = Label(go, "Cost");
            p.mFeats = Label(go, "Feats");
            // The three offers are built the same way and differ only in name, from CallHero_hero1
            // to CallHero_hero3.
            p.mCallHero_hero1 = HeroCard(go, "CallHero_hero1");
            p.mCallHero_hero2 = HeroCard(go, "CallHero_hero2");
            p.mCallHero_hero3 = HeroCard(go, "CallHero_hero3");
            return go;
        }

        // The swap screen: its labels and the scrolled grid of ChagneHeroUI_hero cards.
        static GameObject ChangeHeroPanel()
        {
            GameObject go = Node(null, "ChagneHeroUI");
            ChagneHeroUI p = go.AddComponent<ChagneHeroUI>();
            p.mSincerity = Label(go, "Sincerity");
            p.mHeroNum = Label(go, "HeroNum");
            // The draggable view is a child of the root, and the card grid is a child of that
            // view.
            GameObject view = Node(go, "ChagneHeroUI_parent");
            view.AddComponent<UIDraggablePanel>();
            p.mGrid = Part<UIGrid>(view, "Grid");
            return go;
        }

        // The hero screen: the icon grid and its four pages, each named after its script.
        static GameObject HeroPanel()
        {
            GameObject go = Node(null, "HeroUI");
            HeroUI p = go.AddComponent<HeroUI>();
            // The icon grid sits directly under the root, beside the four pages.
            p.mGrid = Part<UIGrid>(go, "Grid");

            // Each page keeps its script on a child named after it, and the panel stores that
            // child's object while the page script gets the labels.
            HeroUI_attributeUI attr = Part<HeroUI_attributeUI>(go, "HeroUI_attributeUI");
            p.mAttribute = attr.gameObject;
            attr.mName = Label(p.mAttribute, "Name");
            attr.mJob = Label(p.mAttribute, "Job");
            attr.mLevel = Label(p.mAttribute, "Level");
            attr.mAtk = Label(p.mAttribute, "Atk");
            attr.mHp = Label(p.mAttribute, "Hp");
            attr.mWorkBtn = Node(p.mAttribute, "WorkBtn");
            attr.mWorkEd = Node(p.mAttribute, "WorkEd");

            HeroUI_equipmentUI equip = Part<HeroUI_equipmentUI>(go, "HeroUI_equipmentUI");
            p.mEquipment = equip.gameObject;
            equip.mCapLv = Label(p.mEquipment, "CapLv");
            equip.mDressLv = Label(p.mEquipment, "DressLv");
            equip.mWeaponLv = Label(p.mEquipment, "WeaponLv");
            equip.mShoesLv = Label(p.mEquipment, "ShoesLv");
            equip.mEquipAtk = Label(p.mEquipment, "EquipAtk");
            equip.mEquipHp = Label(p.mEquipment, "EquipHp");

            HeroUI_exerciseUI ex = Part<HeroUI_exerciseUI>(go, "HeroUI_exerciseUI");
            p.mIntensify = ex.gameObject;
            ex.mLevel = Label(p.mIntensify, "Level");
            ex.mExp = Label(p.mIntensify, "Exp");
            ex.mSiteNum = Label(p.mIntensify, "SiteNum");
            ex.mPracticeTime = Label(p.mIntensify, "PracticeTime");
            ex.mPracticeCost = Label(p.mIntensify, "PracticeCost");
            ex.mDrugNum = Label(p.mIntensify, "DrugNum");
            ex.mDrugAdd = Label(p.mIntensify, "DrugAdd");

            HeroUI_skillUI skill = Part<HeroUI_skillUI>(go, "HeroUI_skillUI");
            p.mSkill = skill.gameObject;
            // The skill arrays hold four entries each, index i being filled from the labels with
            // suffix i + 1, e.g. index 0 from Name1, Lv1 and Cost1.
            skill.mSkillName = new UILabel[4];
            skill.mSkillLv = new UILabel[4];
            skill.mSkillCost = new UILabel[4];
            for (int i = 0; i < 4; ++i)
            {
                skill.mSkillName[i] = Label(p.mSkill, "Name" + (i + 1));
                skill.mSkillLv[i] = Label(p.mSkill, "Lv" + (i + 1));
                skill.mSkillCost[i] = Label(p.mSkill, "Cost" + (i + 1));
            }
            return go;
        }

        // The equipment strengthening screen and its strengthen panel.
        static GameObject IntensifyPanel()
        {
            GameObject go = Node(null, "IntensifyUI");
            IntensifyUI p = go.AddComponent<IntensifyUI>();
            p.mEquipName = Label(go, "EquipName");
            // The strengthen panel is stored as the component itself, not its object.
            intensifyUIFunUI fun = Part<intensifyUIFunUI>(go, "intensifyUIFunUI");
            p.mIntensifyFun = fun;
            fun.mLevel = Label(fun.gameObject, "Level");
            fun.mBeforeAtk = Label(fun.gameObject, "BeforeAtk");
            fun.mBeforeHp = Label(fun.gameObject, "BeforeHp");
            // The field mAfterAck is filled from the label named "AfterAtk".
            fun.mAfterAck = Label(fun.gameObject, "AfterAtk");
            fun.mAfterHp = Label(fun.gameObject, "AfterHp");
            fun.mCost = Label(fun.gameObject, "Cost");
            return go;
        }

        // A hero definition's details.
        static GameObject HeroInfoPanel()
        {
            GameObject go = Node(null, "HeroInfoUI");
            HeroInfoUI p = go.AddComponent<HeroInfoUI>();
            p.mName = Label(go, "Name");
            p.mJob = Label(go, "Job");
            p.mAtk = Label(go, "Atk");
            p.mHp = Label(go, "Hp");
            // Four skill labels, index i filled from "Skill" + (i + 1), so index 3 reads Skill4.
            p.mSkillName = new UILabel[4];
            for (int i = 0; i < 4; ++i)
            {
                p.mSkillName[i] = Label(go, "Skill" + (i + 1));
            }
            return go;
        }

        // The character name prompt: the name is typed into "Input", whose label CreateName reads.
        static GameObject CreateNameTip()
        {
            GameObject go = Node(null, "MsgTip_CreateName");
            // The prompt keeps the label's object, which sits on "MsgTip_CreateName/Input/Label".
            go.AddComponent<CreateName>().lable = Input(go, "Input").label.gameObject;
            return go;
        }
        // The task popup (TaskInform_Leave_btn / OnShowTipPress move the task queue on).
        static GameObject TaskInform()
        {
            GameObject go = Node(null, "TaskInform");
            // The task popup's labels hang directly under the root; the leave button carries its
            // own handler.
            TaskInform t = go.AddComponent<TaskInform>();
            t.mTitle = Label(go, "Title");
            t.mName = Label(go, "Name");
            t.mTaskInfo = Label(go, "TaskInfo");
            t.mMoney = Label(go, "Money");
            t.mJade = Label(go, "Jade");
            t.mPrestige = Label(go, "Prestige");
            t.mExp = Label(go, "Exp");
            Part<TaskInform_Leave_btn>(go, "Leave");
            return go;
        }

        // The daily task panel: the grid its rows go under, and its close button.
        static GameObject TaskDaily()
        {
            GameObject go = Node(null, "TaskDaily");
            go.AddComponent<TaskDaily>();
            // The row grid gets no field; it is found by its name TaskDaily_List_parent.
            Part<UIGrid>(go, "TaskDaily_List_parent");
            Part<TaskDaily_close_btn>(go, "Close");
            return go;
        }

        /// <summary>
        /// One daily task row: the row component on the root and seven labels under it.
        /// </summary>
        static GameObject TaskDailyRow()
        {
            GameObject go = Node(null, "TaskDaily_List");
            TaskDaily_List row = go.AddComponent<TaskDaily_List>();
            row.mName = Label(go, "Name");
            row.mInfo = Label(go, "Info");
            row.mMoney = Label(go, "Money");
            row.mRes = Label(go, "Res");
            row.mPrestige = Label(go, "Prestige");
            row.mExp = Label(go, "Exp");
            row.mCount = Label(go, "Count");
            return go;
        }

        // The award panel: the sign-in days (tab 0), the exchange code (tab 1, its text box
        // "Ma_Label") and the material-exchange activity (tab 2), switched by qiandao_Radio_parent.
        static GameObject SignIn()
        {
            GameObject go = Node(null, "qiandao");
            Prize_Login_ui ui = go.AddComponent<Prize_Login_ui>();
            ui.mPrizeLoginList = Node(go, "LoginPrize_ui");
            // Days run from 1 to 7 and each day's miIndex is its number, e.g. "Day3" has miIndex
            // 3.
            for (int i = 1; i <= 7; ++i)
            {
                Prize_Login_List day = Part<Prize_Login_List>(ui.mPrizeLoginList, "Day" + i);
                day.miIndex = i;
                GameObject d = day.gameObject;
                // Each of the four award slots is a node holding a "Text" label and an "Icon"
                // sprite, kept in parallel fields.
                day.mAwardParent1 = Node(d, "Award1");
                day.mAwardParent2 = Node(d, "Award2");
                day.mAwardParent3 = Node(d, "Award3");
                day.mAwardParent4 = Node(d, "Award4");
                day.mAwardText1 = Label(day.mAwardParent1, "Text");
                day.mAwardText2 = Label(day.mAwardParent2, "Text");
                day.mAwardText3 = Label(day.mAwardParent3, "Text");
                day.mAwardText4 = Label(day.mAwardParent4, "Text");
                day.mAwardIcon1 = Part<UISprite>(day.mAwardParent1, "Icon");
                day.mAwardIcon2 = Part<UISprite>(day.mAwardParent2, "Icon");
                day.mAwardIcon3 = Part<UISprite>(day.mAwardParent3, "Icon");
                day.mAwardIcon4 = Part<UISprite>(day.mAwardParent4, "Icon");
                // The day's button and its "Word" node are direct children of the day.
                day.mButton = Part<UIImageButton>(d, "Button");
                day.mWord = Node(d, "Word");
            }
            ui.mExchange = Node(go, "Ma_reward_ui");
            // The code box's label is a sibling under Ma_reward_ui, not a child of the box.
            Part<UIInput>(ui.mExchange, "Ma_Input").label = Label(ui.mExchange, "Ma_Label");
            ui.mExchangeReward = Node(go, "Prize_Activity");
            // The activity component sits on the Prize_Activity node that the panel also keeps as
            // mExchangeReward.
            Prize_Activity act = ui.mExchangeReward.AddComponent<Prize_Activity>();
            // Three exchange labels, Label0..Label2, each a node with an inner "Label".
            act.m_ExchangeLabels = new GameObject[3];
            for (int i = 0; i < 3; ++i)
            {
                act.m_ExchangeLabels[i] = Node(ui.mExchangeReward, "Label" + i);
                Label(act.m_ExchangeLabels[i], "Label");
            }
            act.m_ExchangeBars = new GameObject[3];
            // Three exchange bars, Bar0..Bar2, each with three material slots, a reward slot, a
            // button and three name labels.
            for (int i = 0; i < 3; ++i)
            {
                GameObject b = Node(ui.mExchangeReward, "Bar" + i);
                Prize_Activity_ExchangeBar bar = b.AddComponent<Prize_Activity_ExchangeBar>();
                bar.m_Show01 = Shown(b, "Show01");
                bar.m_Show02 = Shown(b, "Show02");
                bar.m_Show03 = Shown(b, "Show03");
                bar.m_Reward = Shown(b, "Reward");
                bar.m_ClickButton = Part<UIImageButton>(b, "Button").gameObject;
                // The bar's names are kept as the labels' objects, in the order Name1, Name2,
                // Name3.
                bar.mName = new GameObject[] { Label(b, "Name1").gameObject, Label(b, "Name2").gameObject, Label(b, "Name3").gameObject };
                act.m_ExchangeBars[i] = b;
            }
            // Here the tab fields are set directly, with indices 0 to 2, instead of through the
            // reflection in Tabs.
            RadioParent tabs = Part<RadioParent>(Node(go, "GameObject"), "qiandao_Radio_parent");
            tabs.target = go;
            tabs.functionName = "SetShowState";
            tabs.Radio0 = Tab(tabs.gameObject, "Radio0", 0);
            tabs.Radio1 = Tab(tabs.gameObject, "Radio1", 1);
            tabs.Radio2 = Tab(tabs.gameObject, "Radio2", 2);
            return go;
        }

        // An icon with its count (an exchange bar's material or reward).
        static GameObject Shown(GameObject parent, string name)
        {
            // A slot is a node with an "Icon" sprite and a "Num" label; the caller keeps only the
            // node.
            GameObject go = Node(parent, name);
            Part<UISprite>(go, "Icon");
            Label(go, "Num");
            return go;
        }

        // A tab of a RadioParent: Radio on the button, whose "Background" sprite it swaps.
        static UIImageButton Tab(GameObject parent, string name, int index)
        {
            // The same setup as one pass of the loop in Tabs, except that the caller stores the
            // returned button in the RadioParent field itself.
            UIImageButton btn = Part<UIImageButton>(parent, name);
            Radio r = btn.gameObject.AddComponent<Radio>();
            r.iIndex = index;
            r.mObject = btn;
            Part<UISprite>(btn.gameObject, "Background");
            return btn;
        }

        // The timed award: award slots (each a UIPanel with "num" and "icon") and the claim button.
        static GameObject TimedAward()
        {
            GameObject go = Node(null, "jishijiangli");
            Prize_time_ui ui = go.AddComponent<Prize_time_ui>();
            // The award texts are numbered 1 to 4, while the slots below are numbered 0 to 3.
            ui.mAwardText1 = Label(go, "Text1");
            ui.mAwardText2 = Label(go, "Text2");
            ui.mAwardText3 = Label(go, "Text3");
            ui.mAwardText4 = Label(go, "Text4");
            ui.mAwardGameObj = new GameObject[4];
            for (int i = 0; i < 4; ++i)
            {
                // Each slot, Award0..Award3, is a UIPanel holding a "num" label and an "icon"
                // sprite; the array index equals the name's suffix.
                GameObject slot = Node(go, "Award" + i);
                slot.AddComponent<UIPanel>();
                Label(slot, "num");
                Part<UISprite>(slot, "icon");
                ui.mAwardGameObj[i] = slot;
            }
            ui.mButton = Part<UIImageButton>(go, "Button");
            return go;
        }

        // The activity reward popup: four slots, each an attribute icon, an item icon and a count.
        static GameObject ActivityGain()
        {
            GameObject go = Node(null, "huanqujiangli");
            Prize_Gain gain = go.AddComponent<Prize_Gain>();
            // Four parallel arrays, index i describing slot "Gain" + i, e.g. index 0 holds Gain0,
            // its Icon, its Icon2 and its Num.
            gain.m_Gains = new GameObject[4];
            gain.m_ICoins = new GameObject[4];
            gain.m_ICoins2 = new GameObject[4];
            gain.m_Nums = new UILabel[4];
            for (int i = 0; i < 4; ++i)
            {
                gain.m_Gains[i] = Node(go, "Gain" + i);
                gain.m_ICoins[i] = Part<UISprite>(gain.m_Gains[i], "Icon").gameObject;
                gain.m_ICoins2[i] = Part<UISprite>(gain.m_Gains[i], "Icon2").gameObject;
                gain.m_Nums[i] = Label(gain.m_Gains[i], "Num");
            }
            return go;
        }

        // The ranking panel: the list's view corners and its drag surface.
        static GameObject Ranking()
        {
            GameObject go = Node(null, "Ranking");
            go.AddComponent<UIDragCamera>();
            // The drag surface, the data set and UIRank share the root, and UIRank is pointed at
            // that same data set.
            RankDataSet set = go.AddComponent<RankDataSet>();
            set.m_pViewUILeftTop = Node(go, "LeftTop").transform;
            set.m_pViewUIRightBottom = Node(go, "RightBottom").transform;
            go.AddComponent<UIRank>().pRankDataSet = set;
            // The close button is a child carrying its own handler.
            Part<Rank_close_btn>(go, "Close");
            return go;
        }

        // One ranking row (under Ranking_viewUI).
        static GameObject RankingRow()
        {
            GameObject go = Node(null, "Ranking_list");
            go.AddComponent<UIDragCamera>();
            // The row component sits on the child "Row", with its labels under it; the drag
            // surface is on the root.
            RankingList row = Part<RankingList>(go, "Row");
            row.mName = Label(row.gameObject, "Name");
            row.mCupNum = Label(row.gameObject, "CupNum");
            row.mRanking = Label(row.gameObject, "Ranking");
            return go;
        }

        // A tutorial arrow beside its target: the text under it.
        static GameObject GuideArrow(string name)
        {
            // All five arrow entries share this builder and differ only in the root's name; each
            // gets one "Word" label.
            GameObject go = Node(null, name);
            go.AddComponent<GuideArrow>().mWord = Label(go, "Word");
            return go;
        }
    }
}
