/*
 * One tab button of the queue panel. Its sprite switches between sImgSrc plus "2" when selected
 * and sImgSrc plus "1" when not. Clicking an unselected tab asks the QueueParent_Radio_parent on
 * its parent to select iIndex.
 */
using UnityEngine;

public class QueueParentUI_Radio : MonoBehaviour {
    private int iState;         //当前是否被选中
    public int iIndex;          //radio的ID第几个radio 必须从1开始
    public string sImgSrc;      //资源公用名
    public UIImageButton mObject;       //acitive确定当前是哪个按钮被选中

	//被选中改变图片
    public void SetLight()
    {
        iState = 1;
        string sImgName = sImgSrc + "2";
        mObject.normalSprite = sImgName;
        (mObject.transform.FindChild("Background")).GetComponent<UISprite>().spriteName = sImgName;
        
    }
	//未被选中改变图片
    public void SetGary()
    {
        iState = 0;
        string sImgName = sImgSrc + "1";
        mObject.normalSprite = sImgName;
        (mObject.transform.FindChild("Background")).GetComponent<UISprite>().spriteName = sImgName;
    }

    void OnClick()
    {
        // Clicking the already selected tab does nothing, so its content is not reloaded.
        if (iState == 1)
        {
            return;
        }
        else
        {
            (transform.parent).GetComponent<QueueParent_Radio_parent>().SetRadioShow(iIndex);
		}
	}
}
