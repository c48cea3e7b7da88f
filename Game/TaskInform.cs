/*
 * Shows one task's details and handles what happens when the player continues. SetTypeAndData must
 * run first: it stores the task id and the main-or-side flag, fills the title and reward labels
 * from the TASK table, and builds the description by substituting a "number,name" string into the
 * localized text. GetTaskType, GetTaskNum and GetTaskTypeName produce that string. OnShowTipPress
 * then advances TaskManager's queue of task operations and, once the queue is done, refreshes the
 * taskList for a main task or clears it for a side task.
 */
using UnityEngine;

public class TaskInform : MonoBehaviour
{
    public UILabel mTitle;
    public UILabel mName;
    public UILabel mTaskInfo;
    public UILabel mMoney;
    public UILabel mJade;
    public UILabel mPrestige;
    public UILabel mExp;
    //用来存放XML数据
    UnityXml TaskDBData;

    float fTime;

    long iTaskId;

    bool bType;

	void Start ()
    {
        TaskDBData = Client.GetDB().TASK;
	}

    UnityXmlNote GetDataInTaskDB(long defid)
    {
        UnityXmlNote note = TaskDBData.Get(defid);
        if (note == null)
            return null;
        return note;
    }

    //设置该界面的数据
    //type:true = 主线任务，  false = 支线任务
    //defid:为任务ID
    public void SetTypeAndData(bool type,long defid)
    {
        iTaskId = defid;
        // Loaded here as well, so this works when called before Start has run.
        TaskDBData = Client.GetDB().TASK;

        SetTitle(type);
        //获得数据
        bType = type;
        UnityXmlNote note = GetDataInTaskDB(defid);

        int iNameCodeId = note.GetInt("TID");//任务名
        int iContentCodeId = note.GetInt("InfoTID");//任务内容
        int iGoldNum = note.GetInt("AwardGoldNumber");//任务-金钱
        int iJadeNum = note.GetInt("AwardElixirNumber");//任务-灵石
        int iFeats = note.GetInt("AwardFeats");//任务-功勋
        int iExpNum = note.GetInt("AwardExp");//任务-经验

        // For example, type column 15 with column 16 = 5, soldier name X and column 17 = 2 gives
        // "5,X,2".
        int iType = GetTaskType(note);
        string strName = GetTaskTypeName(iType, note);

        
        //任务信息数值
        string iNum = GetTaskNum(iType, note);
        string strNameNum = iNum + "," + strName;
        // A count of "0" or a positive column 20 drops the number and keeps only the name part.
        // When no type column matched, both parts are empty and the result is a lone comma.
        if (iNum == "0")
        {
            strNameNum = strName;
        }

        if (note.GetValueByIndex(20) > 0)
        {
            strNameNum = strName;
        }

        //任务内容替换
        string content = Client.GetReplaceString(Client.GetLanguageById(iContentCodeId), strNameNum);

         //设置显示
        mName.text = Client.GetLanguageById(iNameCodeId);
        mTaskInfo.text = content;
        mMoney.text = iGoldNum.ToString();
        mJade.text = iJadeNum.ToString();
        mPrestige.text = iFeats.ToString();
        mExp.text = iExpNum.ToString();

        // Only as side tasks, these two ids show guide step 23 or 38 and pass that same step to
        // HideGuideWithoutId.
        if (defid == 100005 && !type)
        {
            Client.GetOpMap().GetComponent<Guide_UI>().SetGuideShow(23);
            Client.GetOpMap().GetComponent<Guide_UI>().HideGuideWithoutId(23);
        }
        if (defid == 100009 && !type)
        {
            Client.GetOpMap().GetComponent<Guide_UI>().SetGuideShow(38);
            Client.GetOpMap().GetComponent<Guide_UI>().HideGuideWithoutId(38);
        }
    }

    //设置主支线任务的抬头
    public void SetTitle(bool type)
    {
        // True selects language entry 857 for the title and false selects 858.
        if (type)
        {
            mTitle.text = Client.GetLanguageById(857);
        }
        else
        {
            mTitle.text = Client.GetLanguageById(858);
        }
    }

    //点击继续任务,判断是否是从新启动，再判断是否可以领取任务
    public void OnShowTipPress()
    {

        Client.HidePanel("TaskInform");
        
        int iIndex = Client.GetOpMap().GetComponent<TaskManager>().iTaskIndex ;
        // Sets bIsTip on the current operation and hands the next index to DisposeTaskMsg. An
        // index already past the end skips this step.
        if(iIndex < Client.GetOpMap().GetComponent<TaskManager>().AllTaskOperate.Count){
            TaskManager.TaskOperate note = (TaskManager.TaskOperate)Client.GetOpMap().GetComponent<TaskManager>().AllTaskOperate[iIndex];
            note.bIsTip = true;
            iIndex++;
            Client.GetOpMap().GetComponent<TaskManager>().DisposeTaskMsg(iIndex);
        }

        // Reached when the advanced index hits the end of the queue, or when it was already there.
        if (iIndex >= Client.GetOpMap().GetComponent<TaskManager>().AllTaskOperate.Count)
        {
            //如果是主线任务，则更新任务数据并开启引导
            if (bType)
            {
                int iGid = Client.GetUser().g_iGuideId;
                // Only a guide id below 1 is shown here, and then the id is reset to 0.
                if(iGid < 1)
                {
                    Client.GetOpMap().GetComponent<Guide_UI>().SetGuideShow(iGid);
                    Client.GetUser().g_iGuideId = 0;
                }

                // TaskDataMap is keyed by int, so the stored long id is narrowed. A task missing
                // from the map skips the refresh, but the guide call below still runs.
                if(Client.GetUser().GetUserData().GetTaskData().TaskDataMap.ContainsKey((int)iTaskId)){
                    TaskData.TaskBaseData bData = Client.GetUser().GetUserData().GetTaskData().TaskDataMap[(int)iTaskId];
                    Client.Find("taskList").GetComponent<taskList>().SetAllTaskData(bData);
                }
                Client.Find("taskList").GetComponent<taskList>().OpenGuideByTaskId(false);
            }
            //如果是支线任务，则关闭
            else
            {
                Client.Find("taskList").GetComponent<taskList>().ClearTaskData();
            }

        }
    }

    //获得任务类型
    public int GetTaskType(UnityXmlNote _UnityXmlNote)
    {
        int index = 0;
        //获得任务类型
        for (int i = 8; i < 23; i++)
        {
            int iNumber = _UnityXmlNote.GetValueByIndex(i);
            if (iNumber > 0 && i != 13 && i != 14 && i != 16 && i != 17
                 && i != 19 && i!= 20 && i!= 22)//非任务类型的筛选
            {
                index = i;
            }
        }

        return index;
    }

    //获得任务类型显示
    public string GetTaskTypeName(int _type, UnityXmlNote _UnityXmlNote)
    {
        //规则不同，则使用的逻辑不同。有些是只读取数值即可的，有些是需要进行id转码的
        string strInfoData = string.Empty;
        //获得数度值，基本无需依次获取，随任务类型
        int iInfoDataValue = _UnityXmlNote.GetValueByIndex(_type);
        // Types 8 to 10 give a fixed localized label, and 11, 21 and unmatched types give nothing.
        // Types 12, 15 and 18 turn the column value into a map, soldier or building name and
        // append a companion column.
        switch (_type)
        {
            case 8:
                strInfoData = Client.GetLanguageById(528);
                break;
            case 9:
                strInfoData = Client.GetLanguageById(529);
                break;
            case 10:
                strInfoData = Client.GetLanguageById(530);
                break;
            case 11:
                strInfoData = string.Empty; break;
            case 12:
                strInfoData = GetMapNameById(iInfoDataValue);
                int iType12 = _UnityXmlNote.GetValueByIndex(13);
                // Column 13 is appended even when it is 0, unlike the nonzero checks for types 15
                // and 18.
                strInfoData = strInfoData + "," + iType12;
                break;
            case 15:
                strInfoData = GetSoliderNameById(iInfoDataValue);
                int iType = 0;
                iType = _UnityXmlNote.GetValueByIndex(17);
                if (iType != 0)
                {
                    strInfoData = strInfoData + "," + iType;
                }
                break;
            case 18:
                strInfoData = GetBulidNameById(iInfoDataValue);
                int iType1 = _UnityXmlNote.GetValueByIndex(20);
                if (iType1 != 0)
                {
                    strInfoData = strInfoData + "," + iType1;
                }
                break;
            case 21:
                break;
            default:
                break;
        }

        return strInfoData;
    }

    //获得任务数值
    public string GetTaskNum(int _type, UnityXmlNote _UnityXmlNote)
    {
        string strInfoData = string.Empty;
        int iInfoDataValue = 0;
        // Types 8 to 10 show their own column, and 12, 15, 18 and 21 show columns 14, 16, 19 and
        // 22. Any other type gives an empty string, which the caller's "0" check does not catch.
        switch (_type)
        {
            case 8:
                iInfoDataValue = _UnityXmlNote.GetValueByIndex(_type);
                strInfoData = iInfoDataValue.ToString();
                break;
            case 9:
                iInfoDataValue = _UnityXmlNote.GetValueByIndex(_type);
                strInfoData = iInfoDataValue.ToString();
                break;
            case 10:
                iInfoDataValue = _UnityXmlNote.GetValueByIndex(_type);
                strInfoData = iInfoDataValue.ToString();
                break;
            case 20:
                iInfoDataValue = _UnityXmlNote.GetValueByIndex(_type);
                strInfoData = iInfoDataValue.ToString();
                break;
            case 12:
                iInfoDataValue = _UnityXmlNote.GetValueByIndex(14); 
                strInfoData = iInfoDataValue.ToString();
                break;
            case 15:
                iInfoDataValue = _UnityXmlNote.GetValueByIndex(16);
                strInfoData = iInfoDataValue.ToString();
                break;
            case 18:
                iInfoDataValue = _UnityXmlNote.GetValueByIndex(19);
                strInfoData = iInfoDataValue.ToString();
                break;
            case 21:
                iInfoDataValue = _UnityXmlNote.GetValueByIndex(22);
                strInfoData = iInfoDataValue.ToString();
                break;
            default:
                break;
        }
        return strInfoData;
    }

    //获得地图名
    public string GetMapNameById(int mapId)
    {
        string mapName = string.Empty;
        UnityXmlNote xml = Client.GetDB().PVEMAP.Get(mapId);
        // A missing map row yields an empty name.
        if (xml == null)
        {
            return mapName;
        }
        int iNameDesignationIDValue = xml.GetInt("DesignationID");
        mapName = Client.GetLanguageById(iNameDesignationIDValue);
        return mapName;
    }

    //通过士兵ID转换成名字
    public string GetSoliderNameById(int soldierId)
    {
        // The id gets 01 appended to form the row key, e.g. soldier 102 looks up row 10201; a
        // missing row gives an empty name.
        int iSoldierId = soldierId * 100 + 1;
        string sSoldierName = string.Empty;
        UnityXmlNote xml = Client.GetDB().CHARACTERSR.Get(iSoldierId);
        if (xml == null)
        {
            return sSoldierName;
        }
        int iNameTIDValue = xml.GetInt("TID");
        sSoldierName = Client.GetLanguageById(iNameTIDValue);
        return sSoldierName;
    }

    //获得建筑物名
    public string GetBulidNameById(int bulidId)
    {
        // The same key rule applies to buildings: id 1002 looks up row 100201.
        int iBulidId = bulidId * 100 + 1;
        string sBulidName = string.Empty;
        UnityXmlNote xml = Client.GetDB().BUILDDATADB.Get(iBulidId);
        if (xml == null)
        {
            return sBulidName;
        }
        int iNameTIDValue = xml.GetInt("TID");
        sBulidName = Client.GetLanguageById(iNameTIDValue);
        return sBulidName;
    }


}
