/*
 * Cancel button on one queued soldier row. Update watches the left mouse button only while NGUI
 * reports this object as hovered. A press picks how many soldiers to cancel. The release sends
 * that count, along with the building and soldier ids that SetCutBtnData stored, to
 * SoldierManager.CancelSoldier.
 */
using static Protocol;
using System;

public class BulidList_cut_btn : UnityEngine.MonoBehaviour
{

    /// <summary>
    /// 剩余士兵数量
    /// </summary>
    private int iSoldierNum;

    /// <summary>
    /// 士兵defid
    /// </summary>
    private long I64DefId;

    /// <summary>
    /// 发送取消士兵数量
    /// </summary>
    private int iEndNum;

    private int iBulidId;

    /// <summary>
    /// 按钮按下的时间
    /// </summary>
    private int buttonTime;

    void Update()
    {
        if (gameObject.Equals(UICamera.hoveredObject))
        {
            if (UnityEngine.Input.GetMouseButtonDown(0))
            {
                MyOnMouseDown();
            }
            if (UnityEngine.Input.GetMouseButtonUp(0))
            {
                MyOnMouseUp();
            }
        }
        
    }
    public void SetCutBtnData(int bulidId, long defId, int soldierNum)
    {
        I64DefId = defId;
        iSoldierNum = soldierNum;
        iBulidId = bulidId;
    }

    void MyOnMouseUp()
    {
        
        Client.GetOpMap().GetComponent<SoldierManager>().CancelSoldier(iBulidId, I64DefId, iEndNum);
        // The count is cleared after sending, so a release with no press since the last one sends
        // 0.
        iEndNum = 0;
    }

    void MyOnMouseDown()
    {
        // Each press starts the count again from zero, so it ends as 1, or as iSoldierNum when
        // that is lower (0 when none remain).
        iEndNum = 0;
        
        iEndNum++;
        if (iEndNum > iSoldierNum)
        {
            iEndNum = iSoldierNum;
        }
        Client.print(iEndNum);
    }

   
}
