/*
 * Controller of the PVE map menu. Init runs once, guarded by bIsInit: it loads the PVEMAP table
 * and creates one group prefab per distinct group. It then binds each group's prefab slots, named
 * MapMenu_pve_map1, 2 and so on, to that group's maps in table order, and records them in
 * mMapListDic. SetMapData, which Awake calls with null to use the user's stored data, updates
 * stars of finished maps, unlocks the map after each and shows the sweep panel if one is set. It
 * also refreshes the cup, PVP cost, fight sign and total star labels.
 */
using UnityEngine;
using System.Collections.Generic;

public class MapMenu : MonoBehaviour 
{
    public UILabel mCup;

	public UILabel mPvpCost;

	public UILabel mPveStar;

	public UILabel mFightSign;

	public GameObject mMapMenu_pve;

	private UIGrid mGrid;
	private UIGrid mGroupGrid;

	/// <summary>
	/// Filled by Init and scanned by AddMapDataByGrop, so it has to be set before any group is
	/// bound.
	/// </summary>
	private Dictionary<long,UnityXmlNote> MapDB;

	/// <summary>
	/// Group id to its loaded group prefab.
	/// </summary>
	private Dictionary<int,GameObject> mGruopListDic = new Dictionary<int,GameObject>();

	/// <summary>
	/// Map id to its bound slot; an entry means that map is already bound and is skipped on later
	/// scans.
	/// </summary>
	private Dictionary<int,GameObject> mMapListDic = new Dictionary<int,GameObject>();

	private bool bIsInit;

	private int m_iCurAllPveStar;
	/// <summary>
	/// Fixed denominator shown after the earned total in the star label.
	/// </summary>
	private int m_iAllPveStar = 180;

	void Start () 
	{
		// The listener's value reaches SetFightSign as an object that is unboxed to long there.
		Client.GetUser().GetUserData().UserDataListener.AddListener(SetFightSign,18);
	}

	void Awake () 
	{
		// Awake runs before Start, so the menu is filled from the user's stored data before the
		// fight sign listener is registered.
		SetMapData(null);
	}


    private UnityXmlNote GetDataInActivityDB(int defId)
    {
        UnityXmlNote _structXmlNote = Client.GetDB().PVEMAP.Get(defId);
        if (_structXmlNote == null)
        {
            return null;
        }
		
        return _structXmlNote;
    }

	public void Init()
	{
		// Reset before the guard so each SetMapData call recounts stars from zero instead of
		// adding to the previous total.
		m_iCurAllPveStar = 0;
		if(bIsInit == true)
		{
			return;
		}
		mGrid = Client.Find("MapMenu_pve_grid").GetComponent<UIGrid>();
        MapDB = Client.GetDB().PVEMAP.GetXmlMap();
        // Each table row triggers a scan of the whole table for its group; the first row of a
        // group binds all of that group's maps, and later rows of the same group find them bound
        // and add nothing.
        foreach (UnityXmlNote xmlNode in MapDB.Values)
        {
            int nGroup = xmlNode.GetInt("group");
			AddGroup(nGroup);
            int nMapId = xmlNode.GetInt("ID");
			AddMapDataByGrop(nGroup,nMapId);
        }
        bIsInit = true;
	}

	public void AddGroup(int _group)
	{
		// A group already created is left as is; only a new group id loads a prefab.
		if(mGruopListDic.ContainsKey(_group))
		{

		}
		else
		{
			Vector3 pos = new Vector3(0,0,-1);		
			Transform root = Client.Find("MapMenu_pve_grid").transform;
			GameObject map_group = Client.LoadPrefab(root,Client.GetUIPath()+"MapMenu_group",pos,root.rotation);
			map_group.name = "MapMenu_group"+_group;
			map_group.transform.localPosition = pos;
			map_group.transform.localScale = new Vector3(1,1,1);
			mGruopListDic.Add(_group,map_group);
			mGrid.repositionNow = true;
		}
	}

	public void AddMapData(int _group,int _mapid)
	{
		if(!mGruopListDic.ContainsKey(_group))
		{
			AddGroup(_group);
		}

		if(mMapListDic.ContainsKey(_mapid))
		{
			return;
		}



	}



	public void AddMap()
	{
	}

	//初始化的通过组加载地图
	public void AddMapDataByGrop(int _group,int mapDefid)
	{
		// index counts the group's unbound maps in table order, so the first goes into slot
		// MapMenu_pve_map1, the second into MapMenu_pve_map2, and so on.
		int index = 1;
		if(!mGruopListDic.ContainsKey(_group))
		{
			AddGroup(_group);
		}
		GameObject go = mGruopListDic[_group];
		foreach (UnityXmlNote xmlNode in MapDB.Values)
		{
			int nGroup = xmlNode.GetInt("group");
			int nMapId = xmlNode.GetInt("ID");
			if(mMapListDic.ContainsKey(nMapId))
			{
				continue;
			}
			if(nGroup == _group)//只添加一个组的数据
			{
				string _strname = "MapMenu_pve_map"+index;
				Transform grid = go.transform.FindChild("MapMenu_group_grid").transform;
				Transform temp = grid.FindChild(_strname).transform;
				GameObject mMapMenu_pve_map = temp.gameObject;
				mMapMenu_pve_map.GetComponent<MapMenu_pve_map>().InitData(nMapId);
				mMapListDic.Add(nMapId,mMapMenu_pve_map);
				index ++;
			}

		}
	}

	
	public void SetMapData(MapData.PveData _data)
	{
		Init();
		// If x and z scale differ, z is set equal to x while y is kept.
		if(mMapMenu_pve.transform.localScale.x != mMapMenu_pve.transform.localScale.z)
		{
			Vector3 pos = new Vector3(mMapMenu_pve.transform.localScale.x,mMapMenu_pve.transform.localScale.y,mMapMenu_pve.transform.localScale.x);
			mMapMenu_pve.transform.localScale = pos;
		}
		mPvpCost.text = ""+VarDef.FIGHT_PVPCOST_MONEY;
		mCup.text = ""+Client.GetUser().GetUserData().GetUserBaseData().nCup; 
		MapData.PveData userMapData;
		MapData.PveMopUpData userPveMopUpData;
		Dictionary<int,MapData.PveEndData> dPveEndData;
		// A null argument means the user's stored PVE data; OpenNextMap and the slots' InitData
		// still read the stored data in either case.
		if(_data == null)
		{
			userMapData = Client.GetUser().GetUserData().GetMapData().m_dPveData;
			userPveMopUpData = userMapData.dMopUpData;
			dPveEndData = userMapData.dPveEndData;
		}
		else
		{
			userMapData = _data;
			userPveMopUpData = _data.dMopUpData;
			dPveEndData = _data.dPveEndData;
		}
		foreach(MapData.PveEndData _data2 in dPveEndData.Values)
		{
			int nMapId = _data2.iDefID;
			int nMapStar = _data2.iStar;
			// Stars are summed for every finished map, bound in mMapListDic or not.
			m_iCurAllPveStar += nMapStar;
			if(mMapListDic.ContainsKey(nMapId))
			{
				GameObject go = mMapListDic[nMapId];
				go.GetComponent<MapMenu_pve_map>().SetStart(nMapStar);
				// InitData re-reads the slot's open state and stars from the user's stored data,
				// so those decide what the slot finally shows.
				go.GetComponent<MapMenu_pve_map>().InitData(nMapId);
				OpenNextMap(nMapId);
			}
		}
		SetMopUIShow(userPveMopUpData);

		long value = Client.GetUser().GetUserData().GetUserBaseData().userRes.i64FightSign;
		SetFightSign(value);

		SetPveAllStar();
	}

	public void OpenNextMap(int _mapId)
	{
        UnityXmlNote _note = Client.GetDB().PVEMAP.Get(_mapId);
        if (_note == null)
            return;

        // The Postposition column gives the id of the map that follows this one.
        int nNextId = _note.GetInt("Postposition");
		
		MapData.PveData userMapData = Client.GetUser().GetUserData().GetMapData().m_dPveData;

		if(userMapData == null)
		{
			return;
		}
		Dictionary<int,MapData.PveEndData> dPveEndData = userMapData.dPveEndData;
		// A successor that is already finished keeps its stars; only an unfinished one is switched
		// open, which also clears its stars.
		if(dPveEndData.ContainsKey(nNextId))
		{
			return;
		}
		if(mMapListDic.ContainsKey(nNextId))
		{
			GameObject go = mMapListDic[nNextId];
			go.GetComponent<MapMenu_pve_map>().SetSelfMapOpen();
		}
	}

	public void SetMopUIShow(MapData.PveMopUpData _mopData)
	{
		// A map id below 1 leaves the sweep panel hidden.
		int state = _mopData.iMapid;
		if(state < 1)
		{
			return;
		}
		Client.ShowPanel("MapMopUI");
		Client.Find("MapMopUI").GetComponent<MapMopUI>().SetMopData(_mopData);
	}

	public void SetSelectMapId(int mapId)
	{
	}





	public void FindPvpMap()
	{
		// Below level 10 a tip is shown and nothing else happens.
		if(Client.GetLevel() < 10)
		{
			Client.ShowMsgTip(10067);
			return;
		}
		long FightMapId = VarDef.PVP_MAP_ID;
		int shield = Client.GetUser().GetUserData().GetUserBaseData().nShield;
		// With no shield the player has to hold at least the PVP cost. A shortfall opens the
		// buy-money tip with the missing amount, e.g. cost 500 with 320 held passes 180. A
		// positive shield shows the protection tip instead.
		if(shield <= 0)
		{
			if(Client.GetMoney() < VarDef.FIGHT_PVPCOST_MONEY)
			{
				int money = VarDef.FIGHT_PVPCOST_MONEY - Client.GetMoney();
				Client.GetUI().SendMessage("ShowBuyMoneyTip",money);
				return;
			}
			Client.GetOpMap().GetComponent<GameMapManager>().OpenMap((int)FightMapId, 0);
		}
		else
		{
			Client.GetUI().SendMessage("ShowPvpTipRrotected");
		}
	}

	public void SetFightSign(object _data)
	{
		// The argument has to be a boxed long; any other boxed type throws on unboxing.
		long value = (long)_data;
		mFightSign.text = ""+value+"/"+VarDef.MAX_FIGHT_SIGN;
	}

	public void SetPveAllStar()
	{
		mPveStar.text = m_iCurAllPveStar.ToString()+"/"+m_iAllPveStar.ToString();
	}

	public void ShowMapScene()
	{
	}
	public void ClickClose()
	{
		Client.HidePanel("MapMenu");
	}


	public void ClickAddFightSign()
	{
		Client.GetOpMap().GetComponent<GameMapManager>().ShowBuyFightSign();
	}	

	public void GetCostMoneyOfBuyFight()
	{

	}
}
