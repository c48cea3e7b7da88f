/*
 * Static locator and helper set for the game client. Most getters cache a static reference on
 * first use: either a scene object found by name, or a component on the ClientData object, which
 * GetClient finds or instantiates. A getter searches again only while its field compares equal to
 * null, and Unity also reports destroyed objects as null. Panel, tip, music and SDK helpers
 * forward calls through these getters. Path helpers build Resources paths, and the remaining
 * methods format times, numbers and table text or read the user's resource totals.
 */
using UnityEngine;
using System;
using System.Text;
using System.Security.Cryptography;


public class Client
{
	/// <summary>
	/// These static caches outlive scene loads; a cached object that was destroyed is found again
	/// only because Unity's null comparison treats it as null.
	/// </summary>
	public static AudioManager Client_AudioMgr;
	public static ClientIO Client_ClientIO;
	public static ClientDB Client_ClientDB;
	public static WebServer Client_WebServer;
	public static User Client_User;
	public static TimerManager Client_TimerMgr;
	public static GameSDK Client_GameSDK;

	public static GameObject Client_Game;
	public static GameObject Client_Game_OpMap;
	public static Camera Client_Game_Camera;

	public static GameObject Client_FightGame;
	public static GameObject Client_FightGame_OpMap;

	public static GameObject Client_UI;
	public static UIManagerForPanel Client_UI_Manager;
	public static GameObject Client_FightMapShow;
	public static ClientGameManager Client_Game_Manager;

	public static GameObject Client_Movecamera;
	public static GameObject Client_MapEnableShow;
	public static GameObject Client_UI_Camera;
	public static GameObject Client_Game_CameraGo;

	public static GameObject Client_PlayerGame;
	public static GameObject Client_PlayerGame_OpMap;

	// 视角UI对象
	public static GameObject Client_UI_ViewUIParent;
	public static GameObject Client_ViewUI;
	public static GameObject Client_TopMenuUI;
	public static GameObject Client_ViewUI_Camera;
	public static GameObject Client_TopMeun_Camera;

	// 视角切换相机
	public static ViewCameraControl Client_ViewCameraControl;

	// 显示底部菜单错误标识
	public static bool Client_BuildButtomShow;    // 底部菜单是否处于打开状态

	//---------------SDK-----------------
	public static GameObject Client_Game_SDKShop;
	//----------------结束--------------

	public struct Side
	{
		public const int BottomLeft = 1000;
		public const int Left = 2000;
		public const int TopLeft = 3000;
		public const int Top = 4000;
		public const int TopRight = 5000;
		public const int Right = 6000;
		public const int BottomRight = 7000;
		public const int Bottom = 8000;
		public const int Center = 9000;
	}
	// Success codes of the build and soldier replies (VarDef *_OK).
	public enum ERROE_CODE
	{
		BUILD_CREATE = VarDef.CLIENTPROCODE_BUILD_CREATE_OK, BUILD_UPLEVEL = VarDef.CLIENTPROCODE_BUILD_UPLEVEL_OK,
		BUILD_MOVE = VarDef.CLIENTPROCODE_BUILD_MOVE_OK, BUILD_SELL = VarDef.CLIENTPROCODE_BUILD_SELL_OK,
		BUILD_GAINS = VarDef.CLIENTPROCODE_BUILD_GAINS_OK, SOLDIER_CRRATE = VarDef.CLIENTPROCODE_SOLDIER_CREATESOLDIER_OK,
		SOLDIER_CANCEL = VarDef.CLIENTPROCODE_SOLDIER_CANCELSOLDIER_OK, SOLDIERM_UPLEVEL = VarDef.CLIENTPROCODE_SOLDIER_SOLDIERLEVELUP_OK,
	}
	// GetBuildType(defId, true) of walls and traps (User.BuildType).
	public struct BuildZip
	{
		public const int BUILD_TYPE_WALL = User.BuildType.WALL;
		public const int BUILD_TYPE_TRAP = User.BuildType.TRAP;
	}
	// Guide table ids of the guide steps on shop items.
	public enum GUIDE_STATE { GUIDE_3 = 3, GUIDE_9 = 9, GUIDE_64 = 64, GUIDE_510 = 510 }

	public static void print(object message)
	{
		MonoBehaviour.print(message);
	}
	/// <summary>
	/// Finds the shop object by name once. When there is none, the UI prefab is instantiated at the
	/// origin and renamed, so later name lookups find this instance.
	/// </summary>
	public static GameObject GetGameSDKShopPay()
	{
		if (Client_Game_SDKShop == null)
		{
			Client_Game_SDKShop = Client.Find("Shop_yuanbao");
			if (Client_Game_SDKShop == null)
			{
				//打开SDKShop
				GameObject gShop = Resources.Load(Client.GetUIPath() + "Shop_yuanbao") as GameObject;
				Client_Game_SDKShop = GameObject.Instantiate(gShop, new Vector3(0, 0, 0), new Quaternion(0, 0, 0, 0)) as GameObject;
				Client_Game_SDKShop.name = "Shop_yuanbao";
			}
		}
		return Client_Game_SDKShop;
	}


    #region 内部方法

    // 查询
    public static GameObject Find(string goName)
    {
        return GameObject.Find(goName);
    }
    public static GameObject[] FindGameObjectsWithTag(string goName)
    {
        return GameObject.FindGameObjectsWithTag(goName);
    }
    // 获取Client
    public static GameObject ClientData = null;
    /// <summary>
    /// Root for the components fetched by GetIO, GetUser, GetDB and the other component getters.
    /// When no ClientData object is found, the prefab is instantiated and renamed so that later
    /// Find calls hit it.
    /// </summary>
    public static GameObject GetClient()
    {
        if (ClientData == null)
        {
            ClientData = Find("ClientData");
            if (ClientData == null)
            {
                GameObject gClient = Resources.Load("prefabs/game/ClientData") as GameObject;
                ClientData = GameObject.Instantiate(gClient, new Vector3(0, 0, 0), new Quaternion(0, 0, 0, 0)) as GameObject;
                ClientData.name = "ClientData";
            }
        }
        return ClientData;
    }


    /// <summary>
    /// Like every component getter here, this goes through GetClient, so the first call may
    /// instantiate the ClientData prefab.
    /// </summary>
    public static ClientIO GetIO()
    {
        if (Client_ClientIO == null)
        {
            Client_ClientIO = GetClient().GetComponent<ClientIO>();
        }
        return Client_ClientIO;
    }

    /// <summary>
    /// Prefers the AudioManager singleton and falls back to the component on ClientData. The result
    /// is cached, so a different manager set up later is used only after the cached one is
    /// destroyed.
    /// </summary>
    public static AudioManager GetAudioMgr()
    {
		if (Client_AudioMgr == null) {
			if(AudioManager.Instance == null)
			{
				Client_AudioMgr = GetClient ().GetComponent<AudioManager> ();
			}
			else{
				Client_AudioMgr = AudioManager.Instance;
			}
		}
        return Client_AudioMgr;
    }

    public static GameObject GetMoveCamera()
    {
        if (Client_Movecamera == null)
        {
			Client_Movecamera = Find("MoveCamera");
        }
        return Client_Movecamera;
    }

    public static Camera GetMainCamera()
    {
        if (Client_Game_Camera == null)
        {
			// Caches the Camera component of the object named MainCamera; GetMainCameraGo caches
			// the GameObject itself in a separate field.
			Client_Game_Camera = Find("MainCamera").GetComponent<Camera>();
        }
        return Client_Game_Camera;
    }

    public static GameObject GetMainCameraGo()
    {
        if (Client_Game_CameraGo == null)
        {
			Client_Game_CameraGo = Find("MainCamera");
        }
        return Client_Game_CameraGo;
    }

    public static GameObject GetUICameraGo()
    {
        if (Client_UI_Camera == null)
        {
			Client_UI_Camera = Find("Camera");
        }
        return Client_UI_Camera;
    }

    public static GameObject GetUI()
    {
        if (Client_UI == null)
        {
            Client_UI = Find("ui");
        }
        return Client_UI;
    }

    // 视角相关
    public static GameObject GetViewUIParent()
    {
        if (Client_UI_ViewUIParent == null)
        {
            Client_UI_ViewUIParent = Find("viewUIParent");
        }
        return Client_UI_ViewUIParent;
    }

    public static GameObject GetViewUI()
    {
        if (Client_ViewUI == null)
        {
            Client_ViewUI = Find("viewUI");
        }
        return Client_ViewUI;
    }

	// 获取菜单视角结点
	public static GameObject GetTopMenuUI()
	{
		if (Client_TopMenuUI == null)
		{
			Client_TopMenuUI = Find("TopMenuUI");
		}
		return Client_TopMenuUI;
	}

    public static GameObject GetViewUICamera()
    {
        if (Client_ViewUI_Camera == null)
        {
			Client_ViewUI_Camera = Find("ViewCamera");
        }
        return Client_ViewUI_Camera;
    }

    public static GameObject GetTopMeunCamera()
    {
        if (Client_TopMeun_Camera == null)
        {
			Client_TopMeun_Camera = Find("TopMeunCamera");
        }
        return Client_TopMeun_Camera;
    }

	// 视角相机
    public static ViewCameraControl GetViewCameraControl()
    {
        if (Client_ViewCameraControl == null)
        {
            // Goes through GetViewUICamera, so the controller is read from the object named
            // ViewCamera.
            Client_ViewCameraControl = GetViewUICamera().GetComponent<ViewCameraControl>();
        }
        return Client_ViewCameraControl;
    }

    public static GameObject GetGame()
    {
        if (Client_Game == null)
        {
			Client_Game = Find("game");
        }
        return Client_Game;
    }

    public static GameObject GetFightGame()
    {
        if (Client_FightGame == null)
        {
			Client_FightGame = Find("FightGame");
        }
        return Client_FightGame;
    }

    public static GameObject GetPlayerGame()
    {
        if (Client_PlayerGame == null)
        {
			Client_PlayerGame = Find("PlayerGame");
        }
        return Client_PlayerGame;
    }

    public static User GetUser()
    {
        if (Client_User == null)
        {
            Client_User = GetClient().GetComponent<User>();
        }
        return Client_User;
    }

    public static TimerManager GetTimerMgr()
    {
        if (Client_TimerMgr == null)
        {
            Client_TimerMgr = GetClient().GetComponent<TimerManager>();
        }
        return Client_TimerMgr;
    }

	public static GameSDK GetGameSDK()
	{
		if (Client_GameSDK == null)
		{
			Client_GameSDK = GetClient().GetComponent<GameSDK>();
		}
		return Client_GameSDK;
	}

    public static UIManagerForPanel GetUIMgr()
    {
        if (Client_UI_Manager == null)
        {
            // The panel manager and the game manager are both components on the object returned by
            // GetUI.
            Client_UI_Manager = GetUI().GetComponent<UIManagerForPanel>();
        }
        return Client_UI_Manager;
    }
    public static ClientGameManager GetGameMgr()
    {
        if (Client_Game_Manager == null)
        {
            Client_Game_Manager = GetUI().GetComponent<ClientGameManager>();
        }
        return Client_Game_Manager;
    }

    public static ClientDB GetDB()
    {
        if (Client_ClientDB == null)
        {
            Client_ClientDB = GetClient().GetComponent<ClientDB>();
        }
        return Client_ClientDB;
    }

    public static WebServer GetWebServer()
    {
        if (Client_WebServer == null)
        {
            Client_WebServer = GetClient().GetComponent<WebServer>();
        }
        return Client_WebServer;
    }

    public static GameObject GetOpMap()
    {
        if (Client_Game_OpMap == null)
        {
            Client_Game_OpMap = Find("OpMapArea");
        }
        return Client_Game_OpMap;
    }

    public static GameObject GetFightOpMap()
    {
        if (Client_FightGame_OpMap == null)
        {
            Client_FightGame_OpMap = Find("FightOpMapArea");
        }
        return Client_FightGame_OpMap;
    }

    public static GameObject GetPlayOpMap()
    {
        if (Client_PlayerGame_OpMap == null)
        {
            Client_PlayerGame_OpMap = Find("PlayerOpMapArea");
        }
        return Client_PlayerGame_OpMap;
    }

    public static GameObject GetMapEnableShow()
    {
        if (Client_MapEnableShow == null)
        {
            Client_MapEnableShow = Find("MapEnableShow");
        }
        return Client_MapEnableShow;
    }
    public static GameObject GetFightMapEnableShow()
    {
        if (Client_FightMapShow == null)
        {
            Client_FightMapShow = Find("FightMapEnableShow");
        }
        return Client_FightMapShow;
    }

    public static GameObject GetMap()
    {
        // Not cached; each call searches the scene again.
        return Find("gameMap");
    }

	public static void Exit()
	{
		print("OnQuteGame");
		Application.Quit();
	}

	// 打开面板
	public static void ShowPanel(string panelName){
		// The panel helpers pass the name to the UIManagerForPanel on the ui object.
		GetUIMgr().ShowPanel (panelName);
	}

	public static void ShowViewPanel(string panelName)
	{
		GetUIMgr().ShowViewPanel(panelName);
	}

	public static void ShowTopMenuPanel(string panelName)
	{
		GetUIMgr().ShowTopMenuPanel(panelName);
	}

	// 关闭面板
	public static void HidePanel(string panelName){
		GetUIMgr().HidePanel (panelName);
	}

    public static void HideViewPanel(string panelName)
    {
        GetUIMgr().HideViewPanel(panelName);
    }

    public static void HideTopMenuPanel(string panelName)
    {
        GetUIMgr().HideTopMenuPanel(panelName);
    }

	// 统一消息提示
	public static void ShowMsgTip(int iId)
	{
        // Ids above 90000000 are lowered by 20000000, e.g. 90000005 becomes 70000005. The id then
        // reaches the ui object's ShowMsgTip handler as a string.
        if (iId > 90000000)
        {
            iId -= 20000000;
        }
		GameObject UI = GetUI();
		UI.SendMessage("ShowMsgTip", iId.ToString());
	}

    //显示数字
    public static void ShowNumberTip(GameObject pGameObject,int iNumber)
    {
        if (pGameObject == null)
        {
            return;
        }
        // Reuses a child named MsgTip_NumberTip if one exists; otherwise it loads one from the UI
        // path, parents it, and resets its local position and scale. In both cases SetNumber
        // receives the number.
        Transform trNumTip = pGameObject.transform.FindChild("MsgTip_NumberTip");
        GameObject  numberTip = null;
        if (trNumTip == null)
        {
            string sPath = GetUIPath() + "MsgTip_NumberTip";
            // LoadPrefab keeps the world position when it parents the object, so the local
            // position is zeroed right after.
            numberTip = LoadPrefab(pGameObject.transform, sPath, Vector3.zero, pGameObject.transform.localRotation);
            numberTip.transform.localPosition = Vector3.zero;
            numberTip.name = "MsgTip_NumberTip";
            numberTip.transform.localScale = new Vector3(1, 1, 1);
        }
        else
        {
            
            numberTip = trNumTip.gameObject;

        }
        
        numberTip.SendMessage("SetNumber", iNumber);

    }
	public static void ShowMsgTip(int iId, string sParam)
	{
		// The tip text joins the id and the parameter with a semicolon, e.g. 12 and "abc" give
		// "12;abc".
		string TipString = iId.ToString () + ";" + sParam;
            GameObject UI = GetUI();
            UI.SendMessage("ShowMsgTip", TipString);
	}

	public static void ShowLoadUIUnLock()
	{
		// The loading helpers look up their objects by name on every call, with no caching.
		GameObject gUILoading = Find ("LoadUI");
		gUILoading.SendMessage ("UnLock");
	}

	public static void ShowRegisterUIUnLock()
	{
		GameObject gUILoading = Find ("LoadUI");
		gUILoading.SendMessage ("RegisterUnLock");
	}

	public static void SetLoginParam(string[] param)
	{
		GameObject UILoading = Find ("UILoading");
		UILoading.SendMessage("SetLoginParam",param);
	}

	public static void SetLoadedSceneDelegate(VarDef.Call_LoadedSceneDelegate fun)
	{
		GameObject UILoading = Find ("UILoading");
		UILoading.SendMessage("SetLoadedSceneDelegate", fun);
	}
	///<summary>
	///播放音乐
    ///@iId:音乐ID
	/// </summary>
	public static Boolean PlayMusic(int iId)
	{
		// Reads name, type and loop from the MUSIC table. Type 1 plays from sound/senceBk/ as the
		// single background track. Type 2 plays from sound/effect/ as an effect, subject to the
		// mute flag and the effect cap. A missing row or any other type returns false.
		UnityXmlNote node = GetDB().MUSIC.Get(iId);
		if(node == null)
		{
			print("PlayMusic err! iId is undefine! iId=" + iId);
			return false;
		}
		string name = node.GetString("name");
		int iType = node.GetInt("type");
		Boolean bLoop = node.GetBool("loop");
		switch(iType)
		{
		case 1:
			name = "sound/senceBk/" + name;
            GetAudioMgr().PlayBackground(name, bLoop);
			break;
		case 2:
			name = "sound/effect/" + name;
			GetAudioMgr().Play(name, bLoop);
			break;
		default:
			print("PlayMusic err! No this music type! type=" + iType);
			return false;
		}
		return true;
	}

	/// <summary>
	/// 播放动画
	/// </summary>
	public static GameObject PlayAniEffect(string sClipName, Vector3 vPos, GameObject gParent, Boolean needCallBack)
	{
		// The effect prefab is created under gParent, moved to vPos in the parent's local space,
		// and then sent the clip name to play.
		GameObject gEffect = LoadPrefab(gParent.transform, GetAniEffectPath(), vPos, new Quaternion(0,0,0,0));
		gEffect.transform.localPosition = vPos;
		gEffect.SendMessage ("Play", sClipName);
		return gEffect;
	}

	/// <summary>
	///  获取平面大小
	/// </summary>
	public static Vector2 GetPlaneSize(GameObject plane)
	{
		// The size is the mesh bounds on x and z times the local scale on the same axes, e.g. a 10
		// by 10 mesh scaled 2 by 3 gives (20, 30). The tk2d variant below uses x and y instead.
		float fX = plane.GetComponent<MeshFilter> ().mesh.bounds.size.x;
		float fXScale = plane.transform.localScale.x;

		float fY = plane.GetComponent<MeshFilter> ().mesh.bounds.size.z;
		float fYScale = plane.transform.localScale.z;
		return new Vector2(fX*fXScale,fY*fYScale);
	}

    public  static Vector2 GetTk2dSpriteSize(GameObject gTk2dSprite)
    {
        float fX = gTk2dSprite.GetComponent<MeshFilter>().mesh.bounds.size.x;
        float fXScale = gTk2dSprite.transform.localScale.x;

        float fY = gTk2dSprite.GetComponent<MeshFilter>().mesh.bounds.size.y;
        float fYScale = gTk2dSprite.transform.localScale.y;
        return new Vector2(fX * fXScale, fY * fYScale);
    }

    #endregion
    #region 外部接口

    /// <summary>
    /// 加载Prefab
    /// </summary>
    public static GameObject LoadPrefab(Transform parent, string path, Vector3 pos, Quaternion rotate)
    {
        GameObject gPrefab = Resources.Load(path) as GameObject;
        // The clone is placed at the world position pos, and assigning the parent keeps that world
        // position. Callers that need parent space set localPosition afterwards.
        GameObject go = GameObject.Instantiate(gPrefab, pos, rotate) as GameObject;
        if (parent != null)
        {
            go.transform.parent = parent;
        }
        return go;
    }

    public static GameObject LoadPrefab(GameObject parent, string path)
    {
        GameObject gPrefab = Resources.Load(path) as GameObject;
        // The clone starts at the prefab's local position. After parenting, local position and
        // scale are copied from the prefab so the clone sits under the parent as the prefab
        // defines.
        GameObject go = GameObject.Instantiate(gPrefab, gPrefab.transform.localPosition, gPrefab.transform.rotation) as GameObject;
        if (parent != null)
        {
            go.transform.parent = parent.transform;
            go.transform.localPosition = gPrefab.transform.localPosition;
            go.transform.localScale = gPrefab.transform.localScale;
        }
        return go;
    }


	/// <summary>
	///  设备是否支持高品质画质
	/// </summary>
	///  @eturn:true==支持  false==不支持
	public static Boolean IsHightQulityDevice()
	{
		// Returns false, so GetUIPath gives prefabs/Iphone_UI/ and GetReleaseIconPath gives
		// Iphone/, e.g. GetHeroIconPath yields Iphone/UI/HeroIcon/.
		return false;
	}

	/// <summary>
	/// 取得 Xml语言配置 通过ID
	/// @param:id ID
	/// return:字符读取
	/// </summary>
	public static string GetLanguageById(int id)
	{
		// Returns null for negative ids and for ids missing from CHARTID; otherwise the Cn column.
		// Concatenating a null result adds no text.
		string str = null;
		if (id < 0) 
		{
			return str;
		}
		UnityXmlNote tmpXmlNote = GetDB().CHARTID.Get(id);

		if(tmpXmlNote == null)
		{
			return str;
		}
		str = tmpXmlNote.GetString ("Cn");
		return str;
	}

	/// <summary>
	/// 获取头像Icon路径
	/// </summary>
	/// <returns>Icon路径.</returns>
	public static string GetReleaseIconPath()
	{
		if (IsHightQulityDevice ()) {
			return string.Empty;
		} else {
			return "Iphone/";
		}
	}

	/// <summary>
	/// 获取DB配置档路径
	/// </summary>
	/// <returns>The D ba path.</returns>
	public static string GetDBPath()
	{
		return "DBConfig/";
	}
	
	/// <summary>
	///  Build模型路径
	/// </summary>
	/// <returns>The build model path.</returns>
	public static string GetBuildModelPath()
	{
        return "buildModel";
	}

    /// <summary>
    /// Build破损的模型路径
    /// </summary>
    /// <returns>The build model path.</returns>
    public static string GetBuildDeadPath()
    {
        return "buildModel/feixu/model";
    }

	/// <summary>
	/// 获取英雄icon路径
	/// </summary>
	/// <returns>The hero icon path.</returns>
	public static string GetHeroIconPath()
	{
		return GetReleaseIconPath() + "UI/HeroIcon/";
	}
	/// <summary>
	/// 获得士兵Icon默认路径
	/// </summary>
	/// <returns>The soldier icon.</returns>
	public static string GetSoldierIcon()
	{
		return GetReleaseIconPath() + "UI/SoldierIcon/";
	}
	/// <summary>
	/// 获取技能图标路劲
	/// </summary>
	/// <returns>The skill icon path.</returns>
	public static string GetSkillIconPath()
	{
		return GetReleaseIconPath() + "UI/SkillIcon/";
	}
	
	/// <summary>
	/// 获得士兵模型路径
	/// </summary>
	/// <returns>The soldier path.</returns>
	public static string GetSoldierPath()
	{
		return "prefabs/soldier/";
	}
	
	/// <summary>
	/// 获得货币Icon路径
	/// </summary>
	/// <returns>The rmb icon path.</returns>
	public static string GetRmbIconPath()
	{
        return GetReleaseIconPath() + "UI/rmbIcon/";
	}
	
	/// <summary>
	/// 获得动画特效路径
	/// </summary>
	/// <returns>The ani effect path.</returns>
	public static string GetAniEffectPath()
	{
		return "prefabs/Effect/Anieffect";
	}
	
	/// <summary>
	/// 获得地图块路径
	/// </summary>
	/// <returns>The map block path.</returns>
	public static string GetMapBlockPath()
	{
		return "prefabs/game/MapBlock";
	}
	
	/// <summary>
	/// 获得资源提示路径
	/// </summary>
	/// <returns>The resource gain text path.</returns>
	public static string GetResourceGainTextPath()
	{
		return GetUIPath() + "ResourceGainText";
	}
	
	
	/// <summary>
	/// 获取UI路径
	/// </summary>
	/// <returns>The user interface path.</returns>
	public static string GetUIPath()
	{
		if (IsHightQulityDevice ()) {
			return "prefabs/UI/";
		} else {
			return "prefabs/Iphone_UI/";
		}
	}
	
	/// <summary>
	///  获取游戏内信息
	/// </summary>
	
	// 金粮
	public static int GetMoney()
	{
		int nMoney = 0;
		// The resource totals are stored as 64-bit fields and are cast to int here.
		nMoney = (int)GetUser().GetUserData().GetUserBaseData().userRes.i64Gold;
		return nMoney;
	}
	// 水晶
    public static int GetCoin()
    {
        int nCoin = 0;
        nCoin = (int)GetUser().GetUserData().GetUserBaseData().userRes.i64Elixir;
		return nCoin;
    }

    // 功勋
    public static int GetResource()
    {
        int nResource = 0;
        nResource = (int)GetUser().GetUserData().GetUserBaseData().userRes.i64Feats;
		return nResource;
    }
	/// 体力
	public static int GetTired()
	{
		int nTired = 0;
		nTired = (int)GetUser().GetUserData().GetUserBaseData().userRes.i64FightSign;
		return nTired;
	}
	
// 角色名
    public static string GetMyName()
    {
        return GetUser().GetUserData().GetUserBaseData().szNkName;
    }
	// 金币
	public static int GetSilver()
	{
		int nSilver = 0;
		nSilver = (int)GetUser().GetUserData().GetUserBaseData().nMoney;
		return nSilver;
	}
	
	/// <summary>
	/// 通过类型获取钱
	/// </summary>
	/// <param name="moneyType">Money type. 见ResCONFIG表: 1金粮,2水晶/三界石,3功勋.</param>
	public static int GetMoneyByType(int moneyType)
	{
		// Types 1 to 4 map to the getters above; any other type returns -1.
		switch(moneyType)
		{
		case 1:
			return GetMoney();
		case 2:
			return GetCoin ();
		case 3:
			return GetResource();
		case 4:
			return GetSilver();
		}
		return -1;
	}
	
	/// <summary>
	/// 获得玩家等级
	/// </summary>
	public static int GetLevel()
	{
		int nLevel = 0;
		nLevel = GetUser().GetUserData().GetUserBaseData().nLv;
		return nLevel;
	}
	
	/// <summary>
	/// 通过类型获取货币icon
	/// </summary>
	/// <param name="type">Type. 见ResCONFIG表: 1金粮,2水晶/三界石,3功勋.</param>
	public static string GetMoneyIcon(int type)
	{
		string strIconType = string.Empty;
		// Types 1 to 5 select an icon name; any other type returns an empty string.
		switch (type)
		{
		case 1:
			strIconType = "tongqian";
			break;
		case 2:
			strIconType = "shuijing";
			break;
		case 3:
			strIconType = "yuanbao";
			break;
        case 4:
            strIconType = "gongxun";
            break;
        case 5:
            strIconType = "exp";
            break;
		}
		return strIconType;
	}
	
	/// <summary>
	/// 获取建筑类型
	/// </summary>
	public static int GetBuildType(long i64DefId,bool bHaveLv)
	{
		int iType;
        if (bHaveLv)
        {
            // With level digits, the type is the id divided by 1000000, e.g. 12030005 gives 12.
            // Without them, the id is cast to int and divided by 10000, e.g. 120305 gives 12.
            iType = (int)(i64DefId / 1000000);
        }
        else
        {
            iType = (int)i64DefId / 10000;
        }
		return iType;
	}
	
	/// <summary>
	///  获取武将类型
	/// </summary>
    public static int GetSoldierType(long i64DefId, bool bHaveLv)
    {
        int iType;
        if (bHaveLv)
        {
			// With level digits, the type is the pair of digits above the last two, e.g. 20512
			// gives 5. Without them, it is the last two digits, e.g. 205 gives 5.
			iType = (int)((i64DefId / 100) % 100);
        }
        else
        {
			iType = (int)(i64DefId%100);
        }
        return iType;
    }
	/// <summary>
	///  类型转换成00小时00分 显示
	/// </summary>
	public static string GetTimeShowType(int iTime,bool bIsNeedSec)
	{
		string sRetunTimer = string.Empty;
		//< 天
		int iDaily = 0;
		//< 小时
		int iHour = 0;
		//分
		int iMin = 0;
		//秒
		int iSec = 0;
		
		// Splits the seconds into days, hours, minutes and seconds, e.g. 90061 gives 1, 1, 1 and
		// 1. Each nonzero leading part is followed by the table text at ids 500 to 503.
		iDaily = iTime/(3600*24);
		iHour = (iTime%(3600*24))/3600;
		iMin = (iTime%(3600*24)%3600)/60;
		iSec = (iTime%(3600*24)%3600)%60;
		if (iDaily > 0)
		{
			sRetunTimer = iDaily.ToString() + GetLanguageById(500);
		}
		sRetunTimer = sRetunTimer + iHour + GetLanguageById(501);
		// Hours are cleared when there are no days and zero hours, so 65 seconds renders as 1 plus
		// text 502, then 5 plus text 503. When days are present, zero hours and minutes are still
		// shown.
		if (iDaily <=0 && iHour ==0)
        {
            sRetunTimer = string.Empty;
        }
		sRetunTimer = sRetunTimer + iMin + GetLanguageById(502);
		// When days, hours and minutes are all zero the text is cleared, so the output begins
		// with seconds.
		if (iDaily <=0 && iHour <=0 && iMin == 0)
		{
            sRetunTimer = string.Empty;
		}
		// Without seconds, any duration under a minute, e.g. 59, yields an empty string.
		if (bIsNeedSec)
        {
            sRetunTimer = sRetunTimer + iSec + GetLanguageById(503);
            // When the seconds are shown and the whole duration is zero, the result is "0".
            if (iDaily <= 0 && iHour <= 0 && iMin <= 0 && iSec == 0)
            {
                sRetunTimer = "0";
            }
        }
		
		return sRetunTimer;
	}
	
	/// <summary>
	///  获取武将类型
	/// </summary>
	public static string GetHeroJob(int _jobId)
	{
		// Job id 1 uses text 66001; every other id, including 0, uses 66002.
		string sJob = string.Empty;
		if (_jobId == 1)
		{
			sJob = GetLanguageById(66001);
		}
		else 
		{
			sJob = GetLanguageById(66002);
		}
		return sJob;
	}
	
	
	/// <summary>
	///  取字符串 通过"," 换行宏
	/// </summary>
	public static string GetReplaceString(string  sTargetStr,string sParam)
	{
		// Null or empty target text returns an empty string before the parameters are split.
		if (sTargetStr == null || sTargetStr == string.Empty)
		{
			return string.Empty;
		}
		
		// Entry i of the comma list replaces every %(i+1). Walking from the last entry down
		// replaces %10 before %1, which would otherwise rewrite the first two characters of %10.
		// Empty entries are skipped, so their placeholders stay in the text.
		string[] sArrary = ClientTools.StringSplit (sParam, ",");
		StringBuilder sbReplaceString = new StringBuilder(sTargetStr);
		for (int i = sArrary.Length -1; i >=0; i--)
		{
			if (sArrary[i] == string.Empty || sArrary[i] == null)
				continue;
			int index = i + 1;
			sbReplaceString.Replace("%" + index.ToString(), sArrary[i]);
		}
		return sbReplaceString.ToString();
	}
	
	/// <summary>
	///  获取数值达万显示
	/// </summary>
	public static string GetNumType(long _num)
	{
		string sRetunNum = string.Empty;
		// Values of 10000 or more show the whole number of ten-thousands plus text 522, e.g.
		// 123456 gives 12. Smaller or negative values print as they are.
		long iFlag = _num/10000;
		if (iFlag > 0)
		{
			sRetunNum = iFlag + GetLanguageById(522);
		}
		else 
		{
			sRetunNum = _num.ToString();
		}
		return sRetunNum;
	}
	
	
	/// <summary>
	///  随机播放背景音乐
	/// </summary>
	public static void PlayBackgroundMusic()
	{
		// The generator is seeded from the clock. Next(0, 100) yields 0 to 99, so 71 to 99 picks
		// music 2 (29 of 100 values) and the rest pick music 1.
		System.Random rand = new System.Random((int)DateTime.Now.Ticks);
		int iPro = rand.Next(0, 100);
		if (iPro > 70)
		{
			PlayMusic(2);
		}
		else
		{
			PlayMusic(1);
		}
	}
	//++++++++++++++++++++SDK充值方法
	/// <summary>
	/// 游戏充值
	/// </summary>
	public static void GamePay()
	{
		// The in-game shop panel takes priority over SDK payment; when neither applies, nothing
		// happens.
		if (GetGameSDK().IsPayUI())
		{
			ShowPanel("Shop_yuanbao");
		}else if (GetGameSDK().IsSDKPay())
		{
			GetGameSDK().Pay("0");//充值额度：人民币充值数量额度
		}
	}

	/// <summary>
	/// 游戏显示工具条
	/// </summary>
	public static void GameShowToolbar(){
		// The toolbar calls reach the SDK only when it reports toolbar support.
		if(GetGameSDK().IsSDKToolbar())
		{
			GetGameSDK().ShowToolbar(string.Empty);
		}
	}
	/// <summary>
	/// 游戏隐藏工具条
	/// </summary>
	public static void GameHideToolbar(){
		if(GetGameSDK().IsSDKToolbar())
		{
			GetGameSDK().HideToolbar(string.Empty);
		}
	}

	/// <summary>
	/// 游戏退出统一接口
	/// </summary>
	public static void GameExit(){
		// Without an SDK exit, the user's exit flag is set and the ui object shows its quit tip,
		// instead of the app quitting here.
		if(GetGameSDK().IsSDKExit())
		{
			GetGameSDK().Exit(string.Empty);
		}else{
			GetUser().SetAndroidExitFlag(true);
			GetUI().SendMessage("OnQuitGameShowTip");

		}
	}
    #endregion
}
