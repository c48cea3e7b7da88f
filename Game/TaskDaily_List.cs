/*
 * Fills one daily task row from the TASK table row for a task defId: the name and description
 * through the language table, the reward numbers, and a "current/max" progress label. GetFinishAsk
 * picks the progress column, that column's value in the row is the max, and GetCurCount reads the
 * live current value for it. BackGetCurCount later redraws the progress with the stored max.
 */
using UnityEngine;

public class TaskDaily_List : MonoBehaviour
{

    public UILabel mName;
    public UILabel mInfo;
    public UILabel mMoney;//获得金钱数
    public UILabel mRes;//获得灵石数
    public UILabel mPrestige;//获得威望数
    public UILabel mExp;//获得经验
    public UILabel mCount;

    long I64DefId;
    int iIndex;
    int iMaxCount ;//最大数量

    UnityXmlNote GetDataInTaskDB(long defId)
    {
        UnityXmlNote note = Client.GetDB().TASK.Get(defId);
        if (note == null)
            return null;
        return note;
    }

    //设置任务信息内容
    public void SetDailyData(TaskData.TaskBaseData _taskData)
    {
        // Reset so the check below always recomputes the column for this task.
        iIndex = 0;
        //记录当前任务id
        I64DefId = _taskData.iDefID;

        //注入数据库数据
        UnityXmlNote _note = GetDataInTaskDB(I64DefId);
        int iNameCodeId = _note.GetInt("TID");
        int iContentCodeId = _note.GetInt("InfoTID");
        int iMoneyNum = _note.GetInt("AwardElixirNumber");
        int iPrestigeNum = _note.GetInt("AwardPrestigeNumber");
        int iExp = _note.GetInt("AwardExp");
        //获得任务数值索引
        if (iIndex == 0)
        { iIndex = GetFinishAsk(I64DefId); }

        iMaxCount = _note.GetValueByIndex(iIndex);
        int iCurCount = 0;

        //获得当前的完成度

        iCurCount = GetCurCount(iIndex,_taskData);

        mInfo.text = Client.GetLanguageById(iContentCodeId);
        mName.text = Client.GetLanguageById(iNameCodeId);
        mRes.text = iMoneyNum.ToString();
        mPrestige.text = iPrestigeNum.ToString();
        mExp.text = iExp.ToString();
        SetCountShow(iCurCount, iMaxCount);
    }

    //设置任务数值显示
    public void SetCountShow(int cur,int max)
    {
        string str = cur.ToString() + "/" + max.ToString();
        mCount.text = str;
    }

    /// <summary>
    /// Maps a progress column to its live value. Columns without a case, including 0 when no column
    /// matched, show 0.
    /// </summary>
    public int GetCurCount(int index, TaskData.TaskBaseData _taskData)
    {
        int iCurCount = 0;

        switch (index)
        {
            case 8: iCurCount = Client.GetMoney(); break;//金钱
            case 9: iCurCount = Client.GetCoin(); break;//当前灵石
            case 10: iCurCount = Client.GetResource(); break;//资源
            case 11: iCurCount = Client.GetLevel(); break;//创建的国力等级
            case 14: iCurCount = _taskData.iMapCount; break;//通过某地图 多少次
            case 16: iCurCount = Client.GetLevel(); break;//国家等级
            case 18: iCurCount = _taskData.iQuickenCount; break;//完成兵营排兵

        }

        return iCurCount;
    }

    //获得任务完成条件
    public int GetFinishAsk(long defId)
    {
        int iIndex = 0;
        UnityXmlNote _note = GetDataInTaskDB(defId);
        // Scans columns 8 to 17, skipping 12, 13, 15 and 17, and keeps the last positive one; e.g.
        // positive 9 and 14 give 14, and none gives 0.
        for (int i = 8; i < 18; i++)
        {
            int iNumber = _note.GetValueByIndex(i);
            if (iNumber > 0 && i != 12 && i != 13 && i != 15 && i != 17)
            {
                iIndex = i;
            }
        }

        return iIndex;
    }

    //更新当前任务完成度
    public void BackGetCurCount(int count)
    {
        // Reuses the max stored by the last SetDailyData call.
        SetCountShow(count, iMaxCount);
    }
}
