/*
 * Fills the building info panel for one placed building. SetBulidInfoUIData reads the building's
 * def id and level from the user's build data and composes the table row id as defId * 100 +
 * level. It uses that row for the name, description, icon and title. It then rebuilds the progress
 * bars chosen by building type through OnSetType, fills the attached LevelUp_openBulid_info from
 * the same row, and lets SetBulidType switch on the fight panel or the soldier list. Spawned bars
 * and soldier icons are kept in two dictionaries so the next refresh can destroy them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BulidInfoUI : MonoBehaviour {
	public UILabel mName;
	public UILabel mTitle;
	public UILabel mInfo;
	public GameObject mIcon;

	/*进度条*/
	public UIGrid grid;

	/*战斗建筑信息*/
	public LevelUp_openBulid_info mFightBulidInfo;

	/*战斗条*/
	public GameObject mFight;

	/*当前兵的列表*/
	public UIGrid mHandSolider;

	private int iBulidId;
	/// <summary>
	/// Table row id of the current level (defId * 100 + level); GetProgressType and SetBulidType
	/// read it, so SetBulidInfoUIData must set it before calling them.
	/// </summary>
	private long iDbDefId;

	/// <summary>
	/// Progress bars keyed by progress type; AddPreinst uses Add, which works because OnSetType
	/// empties the dictionary before adding.
	/// </summary>
	private Dictionary<int,GameObject> m_Progress_list = new Dictionary<int, GameObject>();
	private Dictionary<long,GameObject> m_open_list = new Dictionary<long, GameObject>();

	/// <summary>
	/// Resting position of mInfo, captured by the first SetBulidInfoUIData call; Vector3.zero means
	/// not yet captured.
	/// </summary>
	private Vector3 m_vInfoCurPos = Vector3.zero; 

	private BuildData GetBuildData() {
		return Client.GetUser().GetUserData().GetBulidData();
	}
	#region 读等级表
	private UnityXmlNote GetBulidDataInDB(long bulidId) {
		UnityXmlNote xml = Client.GetDB().BUILDDATADB.Get(bulidId);
		if(xml == null) {return null;}
		return xml;
	}
	#endregion
	
	#region 设置升级界面
	/// <summary>
	/// 设置升级界面
	/// </summary>
	/// <param name="bulidId">建筑id</param>
	public void SetBulidInfoUIData(int bulidId) {
		// Captured only once, so the saved value is the original position and not the lowered one
		// GetExplainPos may have applied on an earlier refresh.
		if (m_vInfoCurPos == Vector3.zero) {
			m_vInfoCurPos = mInfo.transform.localPosition;
		}


		ClearSoliderList ();
		DeleteAllProgress ();
		iBulidId = bulidId;
		long defId = GetBuildData().GetBuildData(iBulidId).i64DefID;
		int level = GetBuildData().GetBuildData(iBulidId).iLv;
		
		// Row ids append two level digits to the def id: defId 80102 at level 3 gives 8010203, and
		// 80102 / 10000 gives type 8.
		long nextId = defId * 100 + level;
		iDbDefId = nextId;

		int type = (int)(defId/10000);
		UnityXmlNote xml = GetBulidDataInDB(nextId);
		int tid = xml.GetInt("TID");
		string icon = xml.GetString("Icon");
		int info  = xml.GetInt("InfoTID");

		string name = Client.GetLanguageById(tid);
		mName.text = name;
		mInfo.text = Client.GetLanguageById(info);
		if(icon != null) {
			string iconUrl = Client.GetBuildModelPath() + icon;
			Texture tex = (Texture)Resources.Load(iconUrl);
			mIcon.renderer.material.mainTexture = tex;
		}

		string lvstr = Client.GetLanguageById(527);
		string titleInfo = name+ "(" + level + lvstr+")";
		mTitle.text = titleInfo;

		OnSetType (type);

		// 设置额外功能
		mFightBulidInfo.SetOpenBulidInfo (iDbDefId);

		// Runs last because it reads iDbDefId and resets mInfo to the position captured above.
		SetBulidType ();
	}
	//爆炸找厂
	UnityEngine.Vector3 GetExplainPos() {
		// Keeps the saved x and z but moves the description to a fixed y of -365; SetBulidType
		// uses this for type 9.
		return new UnityEngine.Vector3(m_vInfoCurPos.x,-365f,m_vInfoCurPos.z);
	}
	/// <summary>
	/// 设置进度条类型
	/// </summary>
	/// <returns>The progress type.</returns>
	/// <param name="typeId">建筑类型</param>
	public ArrayList GetProgressType(int typeId) {
		ArrayList retType = new ArrayList();
		switch (typeId) {
		case 1:	//总部
			retType.Add(1);
			break;
		case 2:	//仓库
			retType.Add(1);// 经验
			retType.Add(2);// 物资
			break;
		case 3:	//盟军矿场
			retType.Add(1);
			// Group digits of the row id: 3010203 / 10000 = 301, 301 % 100 = 1, so type 3 is
			// added; any other group adds 4.
			int group1 = (int)(iDbDefId/10000) %100;
			if(group1 == 1) {retType.Add(3);}
			else {retType.Add(4);}
			break;
		case 4:	//兵营
			retType.Add(1);
			break;
		case 5:	//矿厂
			retType.Add(1);
			break;
		case 6:	//电厂
			retType.Add(1);
			break;
		case 10:  //卫星
			retType.Add(1);
			break;
		case 8:  //防空
			retType.Add(1);
			retType.Add(5);
			break;
		case 9: //科技
			retType.Add(1);
			retType.Add(6);
			break;
		case 11: //维修
			retType.Add(1);
			break;
		case 12: //天线
			retType.Add(1);
			retType.Add(7);
			break;
		default:
			break;
		}
		return retType;
	}
	public void OnSetType(int type) {
		// Clearing first keeps the dictionary Add in AddPreinst from meeting a type that is
		// already present.
		DeleteAllProgress ();
		ArrayList list = GetProgressType(type);
		for (int i = 0, max = list.Count; i < max; i++) {
			Client.print(list[i]);
			int pregressType = (int)list[i];
			AddPreinst(pregressType);
		}
	}
	void AddPreinst(int type) {
		Vector3 pos = new Vector3(0,0,-3);
		Transform top = Client.Find("BulidInfoUI_res_praent").transform;
		GameObject go = Client.LoadPrefab(top, Client.GetUIPath()+ "LevelUp_progress_parent", pos, top.rotation);
		go.name = "LevelUp_progress_parent" + type;
		
		go.transform.localPosition =pos;
		go.transform.localScale = new Vector3(1,1,1);
		
		go.GetComponentInChildren<LevelUp_progress_parent>().SetInfoProgress(iBulidId,type);
		
		grid.repositionNow = true;
		m_Progress_list.Add(type,go);
	}

	public void DeleteAllProgress() {
		if (m_Progress_list.Count < 1) {return;} 
		foreach(int i in m_Progress_list.Keys) {
			GameObject go = m_Progress_list[i];
			if(go != null ) {Destroy(go);}
		}
		m_Progress_list.Clear ();		
	}
	#endregion
	/// <summary>
	/// 设置类型
	/// </summary>
	public void SetBulidType() {
		// Every optional element returns to its default before the switch, because the panel is
		// reused for buildings of other types.
		mFight.SetActive (false);
		mInfo.transform.localPosition = m_vInfoCurPos;
		mHandSolider.gameObject.SetActive (false);
		// Equals defId / 10000 because the row id carries two extra level digits; e.g. 8010203 /
		// 1000000 gives 8.
		int type = (int)(iDbDefId / 1000000);
		if(type < 1){return;}

		switch (type) {
		case 1: //总部
			break;
		case 5: //矿厂
			break;
		case 8://防空  显示兵
			ShowSoliderInfo();
			break;
		case 9: //科技   战斗界面  爆炸找厂等
			mFight.SetActive (true);
			mInfo.transform.localPosition = GetExplainPos ();
			break;
		default:
			break;
		}
	}
	public void ShowSoliderInfo () {
		mHandSolider.gameObject.SetActive (true);
		ClearSoliderList();
		Dictionary<long,SoldierData.UserSoldier> iSoldier = Client.GetUser().GetUserData().GetSoldierData().UserSoldierDataList; 
		foreach(long _defId in iSoldier.Keys) {
			SoldierData.UserSoldier _uSolider = iSoldier[_defId];
			long _temp = _uSolider.lDefID;
			int _level = _uSolider.iLv;
			// Soldier ids use the same scheme as building rows, lDefID * 100 + iLv; soldiers with
			// a count of zero or less get no icon.
			long _tempID = _temp*100 + _level;
			int _num = _uSolider.iCount;
			if(_num > 0) {
				AddSoliderInfo(_tempID,_num);
			}
		}
	}
	public void AddSoliderInfo(long defId,int num) {
		Vector3 pos = new UnityEngine.Vector3 (0, 0, -3);
		Transform top = mHandSolider.transform; 
		GameObject go = Client.LoadPrefab (top, Client.GetUIPath () + "LevelUp_open_icon", pos, top.rotation); 
		go.name= "LevelUp_open_icon" + defId; 

		go.transform.localPosition = pos; 
		go.transform.localScale = new UnityEngine.Vector3 (1, 1, 1);
		go.GetComponentInChildren<LevelUp_open_icon>().SetOpenSoldierData((int)defId,num);
		mHandSolider.repositionNow = true;
		m_open_list.Add (defId, go);
	}

	public void ClearSoliderList() {
		if (m_open_list.Count < 1) {
			return;
		}
		foreach (long _id in m_open_list.Keys) {
			GameObject go = m_open_list [_id];
			Destroy (go);
		}
		m_open_list.Clear ();
	}
	public void ClickClose() {
		// Only progress bars are destroyed here; soldier icons stay until the next
		// SetBulidInfoUIData clears them.
		Client.HidePanel("BulidInfoUI");
		DeleteAllProgress ();
	}
}
