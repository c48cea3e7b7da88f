/*
 * Opens the TaskDaily panel, then has it fill its list with all tasks.
 */
using UnityEngine;
using static Protocol;
using static IODefine;

public class left_tipbtn : MonoBehaviour {

	    void OnClick()
    {

        Client.ShowPanel("TaskDaily");
        Client.Find("TaskDaily").GetComponent<TaskDaily>().AddAllTaskList();
    }
}
