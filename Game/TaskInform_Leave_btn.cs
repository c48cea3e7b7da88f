/*
 * On click, hides TaskInform and, if TaskManager's current index is inside AllTaskOperate, sets
 * bIsTip on that operation and passes the next index to DisposeTaskMsg. This is the same first
 * step as TaskInform.OnShowTipPress, without the main or side task follow-up.
 */
using UnityEngine;

public class TaskInform_Leave_btn : MonoBehaviour
{
    // 点击取消按钮
    void OnClick()
    {
        Client.HidePanel("TaskInform");

        int iIndex = Client.GetOpMap().GetComponent<TaskManager>().iTaskIndex;
        if (iIndex < Client.GetOpMap().GetComponent<TaskManager>().AllTaskOperate.Count)
        {
            TaskManager.TaskOperate note = (TaskManager.TaskOperate)Client.GetOpMap().GetComponent<TaskManager>().AllTaskOperate[iIndex];
            note.bIsTip = true;
            iIndex++;
            Client.GetOpMap().GetComponent<TaskManager>().DisposeTaskMsg(iIndex);
        }
    }
}
