/*
 * One tab button for RadioParent. SetLight and SetGary set both the button's normal sprite and its
 * Background child sprite to sImgSrc with suffix "2" or "1". Clicking an unselected tab passes
 * iIndex to the RadioParent on the parent transform.
 */
using UnityEngine;

public class Radio : MonoBehaviour {
    private int iState;         //当前是否被选中
    public int iIndex;          //radio的ID第几个radio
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
        if (iState == 1)
        {
            return;
        }
        else
        {
            (transform.parent).GetComponent<RadioParent>().SetRadioShow(iIndex);
		}
	}
}
