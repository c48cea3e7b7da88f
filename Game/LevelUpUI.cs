/*
 * Drives the building upgrade panel, with SetType as the entry point. It turns away buildings
 * already at the maximum level. It shows the name and icon from the current-level row and the time
 * and cost from the next-level row, then builds progress bars by type and passes the building id
 * to the confirm button. SetBulidType then picks what the upgrade unlocks: headquarters show
 * increases in buildable counts, barracks show the next soldier to unlock, and type 9 shows the
 * next level's combat info. Spawned objects sit in dictionaries or single fields so Init and the
 * Clear methods can destroy them before the next fill.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 升级Class
/// </summary>
public class LevelUpUI : MonoBehaviour {
	public UILabel mName;
	public UILabel mLv;
	public UILabel mTime;
	public GameObject mIcon;
	/*升级提示框*/
	public GameObject mInfo1;
	public GameObject mInfo2;	
	/*读取建筑表*/
	private UnityXml BuildDBData;	
	/*进度条*/
	public GameObject mButton;
	public UIGrid grid;
	/// <summary>
	/// Used only to make progress-bar names unique; it is never reset.
	/// </summary>
	private int count = 0; 
	private int iBulidId;
	/// <summary>
	/// Row id of the current level (defId * 100 + level); SetOpenIcon takes its last two digits as
	/// the current level.
	/// </summary>
	private long iDbDefId;
	/// <summary>
	/// Row id of the next level, read by SetOpenInfo.
	/// </summary>
	private long iNextDefId;
	
	/*解锁士兵*/	
	private GameObject mOpenSoldier;
	/*解锁建筑*/
	private GameObject mOpenInfo;
	private BulidManager buildMgr;
	
	/*开启建造图标*/	
	public GameObject mOpenParent;
	public GameObject mOpenInfParent;
	
	private BuildData GetBuildData() {
		return Client.GetUser().GetUserData().GetBulidData();
	}
	#region 读等级表
	public UnityXmlNote GetBulidDataInDB(long bulidId) {
		UnityXmlNote xml = BuildDBData.Get(bulidId);
		if(xml == null) {return null;}
		return xml;
	}
	#endregion
	
	void Awake()
    {
		// Cached once here; SetOpenIcon asks it for a level per building column.
		buildMgr = Client.GetOpMap().GetComponent<BulidManager>();
    }
	#region 设置升级界面
	private void Init() {
		// Reloaded on each SetType, which calls Init before any GetBulidDataInDB lookup.
		BuildDBData = Client.GetDB().BUILDDATADB;		
		mInfo1.SetActive(false);
		mInfo2.SetActive(false);
		// Clears unlock icons from the previous building; progress bars are cleared by
		// DeleteAllProgress and the combat info by SetOpenInfo.
		ClearOpenSoldier();
		ClearOpenIcon();
	}
	/// <summary>
	/// 设置升级界面
	/// </summary>
	/// <param name="id">建筑id</param>
	public void SetType(int id)
	{
		Init();
	
		iBulidId = id;
		long defId = GetBuildData().GetBuildData(id).i64DefID;
		int level = GetBuildData().GetBuildData(id).iLv;
		long nextId = defId * 100 + level;
		// At or above the maximum level a tip is shown and the panel hides before iDbDefId or
		// iNextDefId change.
		if(level >= VarDef.BUILD_MAX_LV)
		{
			Client.ShowMsgTip(90006204);
			Client.HidePanel("LevelUpUI");
			return ;
		}
		iDbDefId = nextId;
		
		// Example: defId 20201 at level 4 gives current row 2020104, next row 2020105 and type 2.
		int type = (int)(defId/10000);
		
		UnityXmlNote xml = GetBulidDataInDB(nextId);
		string name = xml.GetString("Name");
		string icon = xml.GetString("Icon");

		mName.text = name;
		if(icon != null)
		{
			string iconUrl = Client.GetBuildModelPath() + icon;
			Texture tex = (Texture)Resources.Load(iconUrl);
			mIcon.renderer.material.mainTexture = tex;
		}
		
		int nextLevel = level + 1;
		string lvstr = Client.GetLanguageById(701);
		string nowLvStr = Client.GetLanguageById(527);
		string lvInfo = lvstr + ":" + nextLevel + nowLvStr;
		mLv.text = (lvInfo.ToString());
		
		long nextBuildId = defId * 100 + nextLevel;
		iNextDefId = nextBuildId;
		GetNextLevelUp(nextBuildId);

		OnSetType(type);
		// The confirm button gets the building id, not a row id.
		transform.Find("LevelUp_btn_ensure").GetComponent<LevelUpEnsure>().SetFunId(id);
		// Must follow the iDbDefId and iNextDefId assignments above, which it reads.
		SetBulidType ();
	}
	public void GetNextLevelUp(long defId) {
		UnityXmlNote xml = GetBulidDataInDB(defId);
		// Time and cost come from the next-level row; BuildResource selects the currency icon
		// shown beside the price.
		int time = xml.GetInt("BuildTimeM");
		int price = xml.GetInt("BuildCost");
		int type = xml.GetInt("BuildResource");

		mTime.text = Client.GetTimeShowType(time,true);
		string moneyIcon = Client.GetMoneyIcon(type);
		mButton.transform.Find("LevelUp_btn_cost").GetComponent<UILabel>().text = price.ToString();
		mButton.transform.Find("LevelUp_btn_cost_icon").GetComponent<UISprite>().spriteName = moneyIcon;
	}
	/// <summary>
	/// Same mapping as BulidInfoUI.GetProgressType except that type 12 adds only 1.
	/// </summary>
	public ArrayList GetProgressType(int typeId) {
		ArrayList retType = new ArrayList();
		switch (typeId) {
		case 1:	//总部
			retType.Add(1);
			break;
		case 2:	//仓库
			retType.Add(1);
			retType.Add(2);
			break;
		case 3:	//盟军矿场
			retType.Add(1);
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
			break;
		default:
			break;
		}
		return retType;
	}
	public void OnSetType(int type) {
		ArrayList list = GetProgressType(type);
		for (int i = 0, max = list.Count; i < max; i++) {
			Client.print(list[i]);
			int pregressType = (int)list[i];
			AddPreinst(pregressType);
		}
		grid.repositionNow = true;
	}
	
	private Dictionary<int,GameObject> m_Progress_list = new Dictionary<int, GameObject>();
	private Dictionary<int,GameObject> m_open_list = new Dictionary<int, GameObject>();
	
	void AddPreinst(int type) {
		Vector3 pos = new Vector3(0,0,-10);
		Transform top = Client.Find("LevelUp_res_praent").transform;
		GameObject go = Client.LoadPrefab(top, Client.GetUIPath()+ "LevelUp_progress_parent", pos, top.rotation);
		go.name = "LevelUp_progress_parent" + count;
		count++;
		
		go.transform.localPosition =pos;
		go.transform.localScale = new Vector3(1,1,1);
		
		go.GetComponentInChildren<LevelUp_progress_parent>().SetProgressData(iBulidId,type);
		
		grid.repositionNow = true;
		// Indexer assignment replaces an entry of the same type instead of throwing.
		m_Progress_list[type] = go;
	}

	public void DeleteAllProgress() {
		foreach(int i in m_Progress_list.Keys) {
			GameObject go = m_Progress_list[i];
			if(go != null ) {Destroy(go);}
		}
		m_Progress_list.Clear ();		
	}
	#endregion
	/*建筑类型*/
	public void SetOpenIcon()
	{
		/*获取建筑当前等级*/
		mInfo1.SetActive(true);
		mInfo2.SetActive(false);
		Dictionary<int,int> needNum = new Dictionary<int,int>();
		mOpenParent.SetActive(true);
		mOpenInfParent.SetActive(true);
		// The last two digits of the row id are the current level, used as a BUILDQUANTITY row
		// key.
		int buildBelong = (int)(iDbDefId%100);
		
		int curlv = 0;
		int maxnum = Client.GetDB().BUILDQUANTITY_VERTICAL.Count +1;
		// Scans columns 1 to BUILDQUANTITY_VERTICAL.Count and keeps the lowest non-zero level the
		// manager reports; 0 means that column adds nothing.
		for(int i = 1;i < maxnum; i++) {
			int lv = buildMgr.GetCanBuildOfMainOnMinChangeLv(i,buildBelong);
			if(lv == 0) {continue;}
			if(curlv == 0 || curlv > lv) {
				curlv = lv;
			}
		}
		if(curlv != 0) {
			UnityXmlNote xml =  Client.GetDB().BUILDQUANTITY.Get(buildBelong);
			UnityXmlNote nextXml = Client.GetDB().BUILDQUANTITY.Get(curlv);
			// Compares each column's count at the current level with its count at curlv; 2 now and
			// 3 there records needNum[i] = 1. Columns where curlv's count is 0 or unchanged are
			// skipped.
			for(int i = 1; i < maxnum ; i ++) {
				int curNum = xml.GetValueByIndex(i);
				int nextNum = nextXml.GetValueByIndex(i);
				if(nextNum != 0 && nextNum != curNum) {
					needNum.Add(i,(nextNum - curNum));
				}
			}

			string info = Client.GetLanguageById(VarDef.LEVELUP_OPNE_BUILD);
			info =  Client.GetReplaceString(info,curlv.ToString());
			mInfo1.GetComponent<UILabel>().text = info;
		}
		// With curlv 0 the dictionary stays empty and no icons are added.
		AddAllOpenIcon(needNum);
	}
	public void AddAllOpenIcon(Dictionary<int,int> _list) {
		foreach(int index in _list.Keys) {
			int num = _list[index];
			AddOpenPreinst(index,num);
		}
	}
	public void AddOpenPreinst(int _index,int _num) {
		Vector3 pos = new Vector3(0,0,-10);
		Transform top = mOpenParent.transform;
		GameObject go = Client.LoadPrefab(top, Client.GetUIPath()+ "LevelUp_open_icon", pos, top.rotation);
		go.name = "LevelUp_open_icon" + _index;
		
		go.transform.localPosition = pos;
		go.transform.localScale = new Vector3(1,1,1);
		
		go.GetComponent<LevelUp_open_icon>().SetOpenIconData(_index,_num);
		
		mOpenParent.GetComponent<UIGrid>().repositionNow = true;
		m_open_list.Add(_index,go);
	}
	public void ClearOpenIcon() {
		foreach(int _id in m_open_list.Keys) {
			GameObject go = m_open_list[_id];
			if(go != null ) {Destroy(go);}
		}
		m_open_list.Clear ();
	}
	/*士兵类型*/
	public void SetOpenSoldier()
	{
		mInfo1.SetActive(false);
		mInfo2.SetActive(true);
		mOpenParent.SetActive(true);
		mOpenInfParent.SetActive(true);

		int curLv = GetBuildData().GetBuildData(iBulidId).iLv;
		int defId = 0;
		// Each key is an unlock level; element 0 of its list is a soldier def id.
		Dictionary<int,ArrayList> solider =  Client.GetDB().SOLIDERQUANTITY;
		int index = 0;
		// Picks the smallest key above the current level; keys 3, 6, 9 at level 4 pick 6.
		foreach(int key in solider.Keys) {
			if(key <= curLv) {continue;}
			if(index == 0 || index > key) {
				index = key;
			}
		}
		if(index != 0) {
			defId = (int)solider[index][0];
			string info = Client.GetLanguageById(VarDef.LEVELUP_OPEN_SOLIDER);
			info =  Client.GetReplaceString(info,index.ToString());
			mInfo2.GetComponent<UILabel>().text = info;
		}
		// defId stays 0 when no higher key exists, and AddOpenSoldierPreinst then creates nothing.
		AddOpenSoldierPreinst(defId);
	}
	public void AddOpenSoldierPreinst(int defId) {
		if(defId < 1) {return;}
		Vector3 pos = new Vector3(0,0,-10);
		Transform top = mOpenParent.transform;
		GameObject go = Client.LoadPrefab(top, Client.GetUIPath()+ "LevelUp_open_icon", pos, top.rotation);
		go.name = "LevelUp_open_icon" + defId;
		
		go.transform.localPosition = pos;
		go.transform.localScale = new Vector3(1,1,1);
		mOpenParent.GetComponent<UIGrid>().repositionNow = true;
		go.GetComponent<LevelUp_open_icon>().SetOpenSoldierData(defId);
		// Only one soldier icon is tracked; ClearOpenSoldier, run from Init, destroys it.
		mOpenSoldier = go;
	}
	public void ClearOpenSoldier() {
		Destroy(mOpenSoldier);
		mOpenSoldier = null;
	}
	/*解锁建造类型*/
	public void SetOpenInfo()
	{
		ClearOpenInfo();
		mOpenInfParent.SetActive(true);
		// Only next levels from 1 to 60 add anything.
		if(iNextDefId%100>VarDef.BUILD_MAX_LV || iNextDefId%100<1)
			return;
		AddOpenInfoPreinst(iNextDefId);
	}
	public void AddOpenInfoPreinst(long defId) {
		if(defId < 1) {return;}
		Vector3 pos = new Vector3(0,0,-3);
		Transform top = mOpenInfParent.transform;
		GameObject go = Client.LoadPrefab(top, Client.GetUIPath()+ "LevelUp_openBulid_info", pos, top.rotation);
		go.name = "LevelUp_openBulid_info" + defId;
		
		go.transform.localPosition = pos;
		go.transform.localScale = new Vector3(1,1,1);

		go.GetComponentInChildren<LevelUp_openBulid_info>().SetOpenBulidInfo(defId);
		mOpenInfo = go;
	}
	public void ClearOpenInfo() {
		Destroy(mOpenInfo);
		mOpenInfo = null;
	}
	public void SetBulidType()
	{
		// Same type extraction as BulidInfoUI; 1010104 / 1000000 gives 1.
		int type = (int)(iDbDefId / 1000000);
		if(type < 1){return;}
		switch (type) {
		case 1: //总部
			SetOpenIcon();
			break;
		case 4: //兵营
			SetOpenSoldier();
			break;
		case 9: //科技
			SetOpenInfo();
			break;
		default:
			// Other types hide both unlock containers; the three handled cases switch them on
			// themselves.
			mOpenParent.SetActive(false);
			mOpenInfParent.SetActive(false);
			break;
		}
	}
}
