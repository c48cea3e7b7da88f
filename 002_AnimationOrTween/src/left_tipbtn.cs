using UnityEngine;
using Protocol;
using Protocol.Base;
using Protocol.Role;
using IODefine;
using Protocol.Battle;

public class left_tipbtn : MonoBehaviour {

	    void OnClick()
    {

        Client.ShowPanel("TaskDaily");
        // The task list is filled only after the panel is shown, so the component exists.
        Client.Find("TaskDaily").GetComponent<TaskDaily>().AddAllTaskList();
    }
}
