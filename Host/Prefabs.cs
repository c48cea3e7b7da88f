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
            { UI + "MapOpenAndMop", MapOpenAndMop },
            { UI + "MapMopUI", MapMopUI },
            { UI + "FiightUI", FiightUI },
            { UI + "FightUI_Soldier_icon", SoldierIcon },
            { UI + "FiightEndUI", FiightEndUI },
            { UI + "ResourceGainText", GainText },
            { UI + "gonggao", Notices },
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
                GameObject soldier = Node(null, path.Substring(path.LastIndexOf('/') + 1));
                soldier.AddComponent<BaseSoldier>();
                TopInfo(soldier);
                return soldier;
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
            Part<left_fight_btn>(go, "left_fight_btn");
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

        // A stage's dialog: open it, or sweep it n times (the count typed into Input).
        static GameObject MapOpenAndMop()
        {
            GameObject go = Node(null, "MapOpenAndMop");
            MapOpenAndMop dlg = go.AddComponent<MapOpenAndMop>();
            dlg.mCost = Label(go, "Cost");
            dlg.mTime = Label(go, "Time");
            dlg.mJade = Label(go, "Jade");
            dlg.mInput = Input(go, "Input");
            dlg.mMop = Part<UIImageButton>(go, "Mop");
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
            ui.mPvpCup = Node(go, "PvpCup");
            ui.mWinCup = Label(ui.mPvpCup, "WinCup");
            ui.mFailCup = Label(ui.mPvpCup, "FailCup");
            ui.mMaxMoney = Label(go, "MaxMoney");
            ui.mMaxJade = Label(go, "MaxJade");
            ui.mOtherHeroIcon = Node(go, "OtherHeroIcon");
            ui.mSelfIcon = Node(go, "SelfIcon");
            ui.mOtherHeroWord = Node(go, "OtherHeroWord");
            ui.mSelfHeroWord = Node(go, "SelfHeroWord");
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
            end.mGrid = Part<UIGrid>(end.mUIDraggablePanel.gameObject, "SoldierGrid");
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
            TopInfo(go);
            return go;
        }

        // A floating number (a collection, or the hit points a fighter loses).
        static GameObject GainText()
        {
            GameObject go = Node(null, "ResourceGainText");
            go.AddComponent<ResourceGainText>().m_pLable = Label(go, "Label");
            return go;
        }

        // The life bar over a building or a soldier (the battle's hit points and effect anchor).
        static void TopInfo(GameObject parent)
        {
            BuildTopInfo top = Part<BuildTopInfo>(parent, "TopInfo");
            top.m_gBuildLife = Part<BuildLife>(top.gameObject, "Life");
            top.m_gBuildLife.m_pLife = Part<tk2dSlicedSprite>(top.m_gBuildLife.gameObject, "Bar");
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
