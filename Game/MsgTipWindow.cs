/*
 * A dialog tip with a title and body taken from the MSSAGETIPDEF table. InitShowData looks up the
 * row for the tip id, turns its title and body ids into language text and fills the %n
 * placeholders from info.param. ShowPanel refills the text and moves the window to info.pos;
 * HidePanel parks it at outPos. Each button fetches the manager's callback for the tip id and
 * button type, runs it, then hides the window.
 */
using UnityEngine;


public class MsgTipWindow : MsgTip
{

    protected UnityXml DBMsgTipDef = null;

	public GameObject lableTitle;

	public GameObject lableBody;

    public MsgTipWindow()
    {
    }

    public virtual void Awake()
    {
        // The table is read in Awake, so InitShowData works only once Awake has run.
        DBMsgTipDef = Client.GetDB().MSSAGETIPDEF;
    }

    public override void Init(object obj)
    {
        base.Init(obj);
        InitShowData(info.id);
    }

    public virtual void InitShowData(int id)
    {
        UnityXmlNote notes = DBMsgTipDef.Get(id);
        string sTitle = Client.GetLanguageById(notes.GetInt("title"));
        string sBody = Client.GetLanguageById(notes.GetInt("body")); 
       
        // Without a parameter string, the placeholders stay as written.
        if (info.param != null && info.param != string.Empty)
        {
            sTitle = GetReplaceString(sTitle, info.param);
            sBody = GetReplaceString(sBody, info.param);
        }
        lableTitle.GetComponent<UILabel>().text = sTitle;
        lableBody.GetComponent<UILabel>().text = sBody;

    }

    public override void ShowPanel(int id, string sParam)
    {
        base.ShowPanel(id, sParam);
        InitShowData(id);
        gameObject.transform.localPosition = info.pos;
    }

    public override void HidePanel()
    {
        gameObject.transform.localPosition = outPos;
        base.HidePanel();
    }

    public void TryCallTheBack(MsgTipManager.Fun_MsgCallBack fun)
    {
        // An exception from the callback is printed and swallowed, so the window still hides after
        // a failing callback.
        try
        {
            fun();
        }
        catch (System.Exception e)
        { 
            Client.print("MsgTipWindow TryCallTheBack err! " + e.ToString());
        }
    }

    //确定 或者 继续
    public void ClickSure()
    {
        TryCallTheBack(info.msgTipMgr.GetMsgCallBack(info.id, Constant.MsgTipWindowCallBackType.Sure));
        HidePanel();
    }

    //右上角 关闭 
    public void ClickClose()
    {
        TryCallTheBack(info.msgTipMgr.GetMsgCallBack(info.id, Constant.MsgTipWindowCallBackType.Close));
        HidePanel();
    }

    // 取消 或者 退出
    public void ClickCancel()
    {
        TryCallTheBack(info.msgTipMgr.GetMsgCallBack(info.id, Constant.MsgTipWindowCallBackType.Cancel));
        HidePanel();
    }


}
