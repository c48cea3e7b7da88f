/*
 * Keeps one list row per task under the TaskDaily_List_parent grid, keyed by task defId.
 * AddTaskList updates the row for a known defId or instantiates the TaskDaily_List prefab for a
 * new one. AddAllTaskList does this for every entry of the user's TaskDataMap, and CutTaskList
 * destroys a row and forgets it.
 */
using UnityEngine;
using System.Collections.Generic;

public class TaskDaily : MonoBehaviour
{
    public UIGrid mGrid;
    //全部的任务
    Dictionary<long, GameObject> mAllTaskListDic = new Dictionary<long, GameObject>();

	// Use this for initialization
	void Start () {
        mGrid = Client.Find("TaskDaily_List_parent").GetComponent<UIGrid>();
	}

    //增加和更新任务列表
    public void AddAllTaskList()
    {
        Dictionary<int, TaskData.TaskBaseData> dicList = Client.GetUser().GetUserData().GetTaskData().TaskDataMap;
        foreach (int iId in dicList.Keys)
        {
            AddTaskList(dicList[iId]);
        }
    }

    //增加和更新任务列表
    public void AddTaskList(TaskData.TaskBaseData _taskdata)
    {
        // The grid is looked up again here so it is set even if this runs before Start.
        mGrid = Client.Find("TaskDaily_List_parent").GetComponent<UIGrid>();

        long iTaskDefId = _taskdata.iDefID;
        //append template item to bag
        if (mAllTaskListDic.ContainsKey(iTaskDefId))
        {
            GameObject bag = mAllTaskListDic[iTaskDefId];

            bag.GetComponentInChildren<TaskDaily_List>().SetDailyData(_taskdata);
        }
        else
        {
            // New rows sit at local z -3 at unit scale, and the defId is appended to the prefab's
            // name.
            Vector3 pos = new Vector3(0,0,-3);
            Transform trans = Client.Find("TaskDaily_List_parent").transform;
            GameObject go = Client.LoadPrefab(trans, Client.GetUIPath() + "TaskDaily_List", pos, trans.rotation);
            go.name = "TaskDaily_List" + iTaskDefId;
            go.transform.localPosition = pos;
            go.transform.localScale = new Vector3(1f,1f,1f);

            go.GetComponentInChildren<TaskDaily_List>().SetDailyData(_taskdata);
            //记录
            mAllTaskListDic.Add(iTaskDefId,go);
        }

        // The grid lays out its children again after any add or update.
        mGrid.repositionNow = true;
    }

    public void CutTaskList(long defId)
    {
        // Unknown defIds are ignored.
        if(mAllTaskListDic.ContainsKey(defId))
        {
            GameObject go = mAllTaskListDic[defId];
            Destroy(go);
            mAllTaskListDic.Remove(defId);
        }
    }
}
