/*
 * Opens CallHeroUI in place of mainUI on click. It does so only when the player is level 10 or
 * higher and owns a building whose def id is 60101.
 */
using UnityEngine;
using System.Collections.Generic;
using static Protocol;
using static IODefine;

public class right_btn1 : MonoBehaviour
{

    /// <summary>
    /// Scans every building and keeps going after a match, so it returns true if any def id equals
    /// 60101; an empty map gives false.
    /// </summary>
    private bool IsHandHeroBulid()
    {
        bool _bIsHandHeroBulid = false;
        int _handHeroId = 60101;
        Dictionary<int, BuildData.BuildBaseData> _hashTable = Client.GetUser().GetUserData().GetBulidData().BuildDataMap;
        foreach (int _defId in _hashTable.Keys)
        {
            BuildData.BuildBaseData _buildData = _hashTable[_defId];

            if (_buildData.i64DefID == _handHeroId)
            {
                _bIsHandHeroBulid = true;
            }
        }
        
        return _bIsHandHeroBulid;
    }

    void OnClick()
    {

        // Below level 10 a message tip appears and nothing opens. Without the building the click
        // returns silently.
        if (Client.GetLevel() < 10)
        {
            Client.ShowMsgTip(10063);
            return;
        }

        if( !IsHandHeroBulid())
        {
            return;
        }

        Client.ShowPanel("CallHeroUI");
        Client.HidePanel("mainUI");
        Client.Find("CallHeroUI").GetComponent<CallHeroUI>().SetCallHeroData();
    }
}
