/*
 * Builds the daily activity list under the MapDailyList_parent grid. SetAllMap first adds one row
 * per PVEECTIVITYMAP table entry, using zero purchases and the table's number as the count, then
 * overlays the user's saved activity data. AddActivity keeps one row per activity id in
 * mActivityListDic. An id seen before has its existing row refreshed instead of a new prefab being
 * loaded, so saved user data replaces the table defaults. Every add asks the grid to reposition.
 */
using UnityEngine;
using System.Collections.Generic;

public class MapDailyMenu : MonoBehaviour {

	public UIGrid mGrid;

	private Dictionary<int,GameObject> mActivityListDic = new Dictionary<int, GameObject>();

	public void AddAllMapEctivity()
	{
		// AddActivity uses mGrid, so this lookup has to happen before the first row is added;
		// SetAllMap calls this method first.
		mGrid = Client.Find("MapDailyList_parent").GetComponent<UIGrid>();
        Dictionary<long, UnityXmlNote> dictionary = Client.GetDB().PVEECTIVITYMAP.GetXmlMap();
        foreach (UnityXmlNote xmlNode in dictionary.Values)
        {
            
            int nDefId = xmlNode.GetInt("ID");
            
            int number = xmlNode.GetInt("number");
            MapData.PveEctivitySingleData _data = new MapData.PveEctivitySingleData();
			_data.iBuyCount = 0;
			_data.iCount = number;
			_data.iDefID = nDefId;

			AddActivity(_data);
        }
	}

	public void SetAllMap()
	{
		AddAllMapEctivity();
		MapData.PveEctivityData activityData = Client.GetUser().GetUserData().GetMapData().m_dPveEctivityData;
		Dictionary<int,MapData.PveEctivitySingleData> _dictionary = activityData.dPveEctivitySingleData;

		// With no saved entries the rows keep the table defaults.
		if(_dictionary.Count > 0)
		{
			foreach(int defId in _dictionary.Keys)
			{
				AddActivity(_dictionary[defId]);

			}
		}
	}
	
	public void AddActivity(MapData.PveEctivitySingleData _data)
	{
		int defId = _data.iDefID;
		if(mActivityListDic.ContainsKey(defId))
		{
			GameObject mapDalyList = mActivityListDic[defId];
			mapDalyList.GetComponentInChildren<MapDailyList>().SetActivityData(_data);
		}
		else
		{
			Vector3 pos = new Vector3(0,0,-3);		
			Transform root = Client.Find("MapDailyList_parent").transform;
			GameObject mapDalyList = Client.LoadPrefab(root,Client.GetUIPath()+"MapDailyList",pos,root.rotation);
			mapDalyList.name = "MapDailyList"+defId;
			mapDalyList.transform.localPosition = pos;
			mapDalyList.transform.localScale = new Vector3(1,1,1);
			mapDalyList.GetComponentInChildren<MapDailyList>().SetActivityData(_data);
			// Registering the row by id is what lets a later call for the same id update the row
			// instead of duplicating it.
			mActivityListDic.Add(defId,mapDalyList);
		}
		mGrid.repositionNow = true;
	}
}
