/*
 * Sends the label's text as a bug report. The length is checked against configured bounds, then a
 * packet is built and sent, and the label is cleared and the panel hidden before a success tip
 * appears.
 */
using UnityEngine;

public class Bug_mail : MonoBehaviour
{
    public UILabel mTextLabel;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void SendBugMail()
    {
        string sText = mTextLabel.text;
        // Text that is too short shows a tip naming the minimum; text that is too long returns
        // silently without sending.
        if (sText.Length < VarDef.MAIL_BUG_MIN_NUM )
        {
            Client.ShowMsgTip( VarDef.MSG_BUG_MAIL_MIN_COUNT, string.Empty+ VarDef.MAIL_BUG_MIN_NUM);
            return;
        }
        if (sText.Length > VarDef.MAIL_BUG_MAX_NUM )
        {
            return;
        }
        
        
        Protocol.User.Bug bug= PackBuild.GetPackBuild().GetUserBug(sText);
        Client.GetIO().SendIoMsg(bug.nMsgID, bug);
        Client.GetIO().NoAckMsg();
        ClickClose();
        Client.ShowMsgTip(  VarDef.MSG_BUG_MAIN_SUCCESS);
     

    }

    public void ClickClose()
    {
        mTextLabel.text = string.Empty;
        Client.HidePanel("Bug");
    }

}
