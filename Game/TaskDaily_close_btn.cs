/*
 * Hides the TaskDaily panel when this object receives OnClick.
 */
using UnityEngine;

public class TaskDaily_close_btn : MonoBehaviour
{
    //点击关闭信息框
    void OnClick()
    {
        Client.HidePanel("TaskDaily");
    }
}
