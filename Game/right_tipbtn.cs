/*
 * Sends a soldier level-up request for the def id of the selected draggable building.
 */
using UnityEngine;
using static Protocol;
using static IODefine;

public class right_tipbtn : MonoBehaviour {

    void OnClick()
    {
        int _DefId = 0;

        // When several DragBuild objects report selected, the last one found wins. With none
        // selected, the request goes out with def id 0.
        DragBuild[] _Drag = (DragBuild[])GameObject.FindObjectsOfType(typeof(DragBuild));
        foreach (DragBuild _curDrag in _Drag)
        {
            if (_curDrag.GetSelect())
            {
                _DefId = (int)_curDrag.GetBulidDefId();
            }
        }

        Client.GetIO().SoldierUpLevel(_DefId,101);
    }
}
