/*
 * Checks the name typed into the referenced label. If it passes, the name goes to the client IO
 * object's CreateName. Each failed check shows its own message tip and returns.
 */
using UnityEngine;

public class CreateName : MonoBehaviour
{
	public GameObject lable;

	#region 关闭登录界面
	public void ClosePanel()
	{
		Client.HidePanel("MsgTip_CreateName");
	}
	#endregion

	#region 确定按钮
	public void SureClick()
	{
		string iName = lable.GetComponent<UILabel>().text;
        Client.print("inputName : " + iName);
		if (string.IsNullOrEmpty(iName))
		{
            Client.ShowMsgTip(VarDef.CREATNAME_EMPTY);
            return;
		}
        // The length bounds are inclusive. A name exactly CREATENAME_MIN or CREATENAME_MAX
        // characters long passes both checks.
        if (iName.Length < VarDef.CREATENAME_MIN)
        {
            Client.ShowMsgTip(VarDef.MSG_CREATENAME_MIN);
            return;
        }
        if (iName.Length > VarDef.CREATENAME_MAX)
        {
            Client.ShowMsgTip(VarDef.MSG_CREATENAME_MAX);
            return;
        }
        Client.GetIO().CreateName(iName);
	}
	#endregion

}
