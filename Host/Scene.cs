// Stands in for Unity's player and this game's two scenes, "login" and "main": the objects the code
// finds by name, with the components it takes from them and the inspector fields they dereference.
// The panels come from Prefabs.cs.
using System;
using System.Threading;
using UnityEngine;

namespace Host
{
    public static class Scene
    {
        /// <summary>
        /// Starts the player: the server-list address (null keeps WebServer's own), the prefabs,
        /// the level handler, then the "login" scene, built as Unity loads a scene (Awake and
        /// OnEnable after every inspector field is set).
        /// </summary>
        public static void Build(string serverListUrl)
        {
            if (serverListUrl != null)
            {
                WebServer.WebServerAddress = serverListUrl;
            }
            Engine.PrefabProvider = Prefabs.Load;
            Engine.LevelLoaded += OnLevelLoaded;
            Engine.BeginScene();
            GameObject input = new GameObject("Host.Input");
            input.AddComponent<Input.Pump>();
            UnityEngine.Object.DontDestroyOnLoad(input);
            BuildLogin();
            Engine.EndScene();
        }

        /// <summary>Runs frames (real clock) until cond holds; false if fSeconds of real time ran out first.</summary>
        public static bool RunUntil(Func<bool> cond, float fSeconds)
        {
            DateTime end = DateTime.Now.AddSeconds(fSeconds);
            while (DateTime.Now < end)
            {
                if (cond())
                {
                    return true;
                }
                Engine.RunFrame();
                Thread.Sleep(5);
            }
            return cond();
        }

        // Application.LoadLevelAsync: "main" before the login is sent, "login" after a disconnect.
        static void OnLevelLoaded(string level)
        {
            if (level == "main")
            {
                BuildMain();
            }
            else if (level == "login")
            {
                BuildLogin();
            }
        }

        static void BuildLogin()
        {
            // A ClientData made from its prefab while the old scene went (Client.GetClient, called
            // by BaseBuild.OnDestroy) stays; the scene's own would destroy itself (AudioManager
            // keeps the first).
            if (GameObject.Find("ClientData") == null)
            {
                Prefabs.ClientData(new GameObject("ClientData"));
            }

            GameObject ui = new GameObject("ui");
            ui.AddComponent<UIManagerForPanel>();
            ui.AddComponent<ClientGameManager>();
            ui.AddComponent<MsgTipManager>().UIParentOfPanel = ui;
            ui.AddComponent<ReciveMsgTips>();
            Camera(ui, "Camera");

            GameObject viewUI = new GameObject("viewUI");
            GameObject viewCamera = Camera(viewUI, "ViewCamera");
            viewCamera.AddComponent<UIViewport>();
            viewCamera.AddComponent<UIDraggableCamera>();
            viewCamera.AddComponent<ViewCameraControl>();
            Child(viewUI, "viewUIParent");

            GameObject topMenuUI = new GameObject("TopMenuUI");
            Camera(topMenuUI, "TopMeunCamera");

            // The login screen: the login part and its RegisterUI part, one shown at a time.
            GameObject loadUIObj = new GameObject("LoadUI");
            LoadUI loadUI = loadUIObj.AddComponent<LoadUI>();
            GameObject login = Child(loadUIObj, "Login");
            loadUI.mLoadUI = login;
            loadUI.mUserId = Prefabs.Input(login, "UserId");
            loadUI.mPassword = Prefabs.Input(login, "Password");
            loadUI.mUserCheckIn = Checkbox(login, "RememberUserId", loadUIObj, "OnRemUserIdActivate");
            loadUI.mPasswordChaenkIn = Checkbox(login, "RememberPassword", loadUIObj, "OnRemPasswordActivate");
            GameObject registerObj = Child(loadUIObj, "RegisterUI");
            registerObj.SetActive(false);
            RegisterUI register = registerObj.AddComponent<RegisterUI>();
            loadUI.mRegisterUI = register;
            register.mParent = loadUIObj;
            register.mLoad = login;
            register.mUserId = Prefabs.Input(registerObj, "UserId");
            register.mPassword1 = Prefabs.Input(registerObj, "Password1");
            register.mPassword2 = Prefabs.Input(registerObj, "Password2");
        }

        static void BuildMain()
        {
            GameObject game = new GameObject("game");
            // The home map's decoration: the cranes and clouds that drift over it.
            Child(game, "SceneEffect").AddComponent<SceneEffectMove>();
            // Each map's ground takes the presses and drags on it (EventToMoveCamera puts it on
            // layer 10 for the deploy raycast); the fight and visit maps' buildings get FbDragBuild
            // from BaseBuild.
            GameObject gameMap = new GameObject("gameMap");
            gameMap.AddComponent<EventToMoveCamera>();
            GameObject opMap = new GameObject("OpMapArea");
            opMap.AddComponent<BulidManager>();
            opMap.AddComponent<MapManager>().mOpMapArea = opMap;
            opMap.AddComponent<FunctionBtnManager>();
            opMap.AddComponent<GameMapManager>();
            opMap.AddComponent<TaskManager>();
            opMap.AddComponent<Guide_UI>();
            opMap.AddComponent<FriendManager>();
            opMap.AddComponent<MailManager>();
            opMap.AddComponent<HeroManager>();
            opMap.AddComponent<SoldierManager>();

            // Above the ground (x, z), looking straight down, turned 45 degrees about the vertical so
            // that the square map shows as a diamond: MoveCamera.CameraPosReSet clamps the view to it.
            GameObject mainCamera = Camera(null, "MainCamera");
            mainCamera.transform.position = new Vector3(0f, 1000f, 0f);
            mainCamera.transform.rotation = new Quaternion(0.6532815f, 0.2705981f, -0.2705981f, 0.6532815f);
            MoveCamera move = mainCamera.AddComponent<MoveCamera>();
            move.cam = mainCamera.GetComponent<Camera>();
            move.gameMap = gameMap.transform;
            // The zoom slider: its changes go to the main camera (MoveCamera.OnSliderChange); it
            // starts at the camera's start zoom (70% of maxSize).
            UISlider slider = new GameObject("Slider").AddComponent<UISlider>();
            slider.sliderValue = (move.maxSize * 0.7f - move.minSize) / (move.maxSize - move.minSize);
            slider.fullSize = new Vector2(200f, 20f);
            slider.eventReceiver = mainCamera;

            Child(new GameObject("FightGame"), "FightMap").AddComponent<EventToMoveCamera>();
            GameObject fightMap = new GameObject("FightOpMapArea");
            fightMap.AddComponent<FightManager>();
            fightMap.AddComponent<MapManager>().mOpMapArea = fightMap;

            Child(new GameObject("PlayerGame"), "PlayerMap").AddComponent<EventToMoveCamera>();
            GameObject playerMap = new GameObject("PlayerOpMapArea");
            playerMap.AddComponent<PlayerBuildManager>();
            playerMap.AddComponent<MapManager>().mOpMapArea = playerMap;

            MoveArrows arrows = new GameObject("MoveArrows").AddComponent<MoveArrows>();
            arrows.arrow1 = Child(arrows.gameObject, "Arrow1");
            arrows.arrow2 = Child(arrows.gameObject, "Arrow2");
            arrows.arrow3 = Child(arrows.gameObject, "Arrow3");
            arrows.arrow4 = Child(arrows.gameObject, "Arrow4");
            BuildAttRange range = new GameObject("bulidRange").AddComponent<BuildAttRange>();
            range.m_pRangeWhite = Child(range.gameObject, "White").AddComponent<tk2dSprite>();
            range.m_pRangeRed = Child(range.gameObject, "Red").AddComponent<tk2dSprite>();

            new GameObject("MapEnableShow").AddComponent<MapEnableShow>();
            new GameObject("FightMapEnableShow").AddComponent<MapEnableShow>();
        }

        static GameObject Child(GameObject parent, string name)
        {
            GameObject go = new GameObject(name);
            go.transform.parent = parent.transform;
            return go;
        }

        // A camera with NGUI's event component (LogicObject.SetCameraGuide locks each one).
        static GameObject Camera(GameObject parent, string name)
        {
            GameObject go = parent == null ? new GameObject(name) : Child(parent, name);
            go.AddComponent<Camera>();
            go.AddComponent<UICamera>();
            return go;
        }

        static UICheckbox Checkbox(GameObject parent, string name, GameObject receiver, string function)
        {
            UICheckbox box = Child(parent, name).AddComponent<UICheckbox>();
            box.eventReceiver = receiver;
            box.functionName = function;
            return box;
        }
    }
}
