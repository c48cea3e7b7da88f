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
            { UI + "FunctionBtn_parent", FunctionBtnParent },
            { UI + "Queue", QueueRow },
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

        // One action button of the selected building (FunctionBtnManager names it FunctionBtn<i>).
        static GameObject FunctionBtnParent()
        {
            GameObject go = Node(null, "FunctionBtn_parent");
            FunctionBtn btn = go.AddComponent<FunctionBtn>();
            btn.mCostNum = Label(go, "CostNum");
            btn.mFunName = Label(go, "FunName");
            btn.mCostIcon = Part<UISprite>(go, "CostIcon");
            btn.mIcon = Part<UISprite>(go, "Icon");
            return go;
        }

        // A work queue row (Queue<i>): its labels, icons and the speed-up button.
        static GameObject QueueRow()
        {
            GameObject go = Node(null, "Queue");
            Queue q = go.AddComponent<Queue>();
            q.mIcon = Part<UISprite>(go, "Icon");
            q.mCostIcon = Part<UISprite>(go, "CostIcon");
            q.mName = Label(go, "Name");
            q.mTime = Label(go, "Time");
            q.mCost = Label(go, "Cost");
            q.mBtnWord = Label(go, "BtnWord");
            q.mAdd = Part<UIImageButton>(go, "Add");
            return go;
        }

        // The barracks screen: its labels, the queue grid, the soldier grid and the finish-now
        // button (FastBtn, BulidSoldier_finish_btn).
        static GameObject BulidSoldierPanel()
        {
            GameObject go = Node(null, "BulidSoldier");
            BulidSoldier p = go.AddComponent<BulidSoldier>();
            p.mPlace = Label(go, "Place");
            p.mAllTime = Label(go, "AllTime");
            p.mNnum = Label(go, "Num");
            p.mBulidList_grid = Part<UIGrid>(go, "BulidList_grid");
            p.mSoldierList_grid = Part<UIGrid>(go, "SoldierList_grid");
            p.mFastBtn = Part<UIImageButton>(go, "FastBtn");
            p.mFastBtn.gameObject.AddComponent<BulidSoldier_finish_btn>();
            return go;
        }

        // A soldier kind to press (train) or open (upgrade), with its info button.
        static GameObject SoldierListRow()
        {
            GameObject go = Node(null, "SoldierList_parent");
            go.AddComponent<UIImageButton>();
            SoldierList row = go.AddComponent<SoldierList>();
            row.mCost = Label(go, "Cost");
            row.mLv = Label(go, "Lv");
            row.mCostIcon = Part<UISprite>(go, "CostIcon");
            row.mIcon = Node(go, "Icon");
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
            p.mQueueGrid = Part<UIGrid>(p.mQueueParent, "Queue_grid");
            p.mSoldierList_grid = Part<UIGrid>(go, "SoldierList_grid");
            p.mHelpWord = Node(go, "HelpWord");
            return go;
        }

        // A soldier kind's details, with the upgrade and back buttons.
        static GameObject SoldierInfoPanel()
        {
            GameObject go = Node(null, "SoldierInfoOfBulid");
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
            Part<SoldierInfoOfBulid_btn>(go, "SoldierInfoOfBulid_btn");
            Part<SoldierInfoOfBulid_back>(go, "SoldierInfoOfBulid_back");
            return go;
        }

        // A hero card (recruit offer or swap entry).
        static CallHero_hero HeroCard(GameObject parent, string name)
        {
            CallHero_hero card = Part<CallHero_hero>(parent, name);
            GameObject go = card.gameObject;
            card.mIcon = Node(go, "Icon");
            card.mName = Label(go, "Name");
            card.mJob = Label(go, "Job");
            card.mFight = Label(go, "Fight");
            card.mHp = Label(go, "Hp");
            card.mCost = Label(go, "Cost");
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
            p.mGrid = Part<UIGrid>(go, "Grid");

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
            intensifyUIFunUI fun = Part<intensifyUIFunUI>(go, "intensifyUIFunUI");
            p.mIntensifyFun = fun;
            fun.mLevel = Label(fun.gameObject, "Level");
            fun.mBeforeAtk = Label(fun.gameObject, "BeforeAtk");
            fun.mBeforeHp = Label(fun.gameObject, "BeforeHp");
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
            go.AddComponent<CreateName>().lable = Input(go, "Input").label.gameObject;
            return go;
        }
    }
}
