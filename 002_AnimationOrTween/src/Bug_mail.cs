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
        if (sText.Length < 10 )
        {
            Client.ShowMsgTip( 10078, string.Empty+ 10);
            return;
        }
        if (sText.Length > 100 )
        {
            return;
        }
        
        
        Protocol.User.Bug bug= PackBuild.GetPackBuild().GetUserBug(sText);
        Client.GetIO().SendIoMsg(bug.nMsgID, bug);
        Client.GetIO().NoAckMsg();
        ClickClose();
        Client.ShowMsgTip(  10079);
     

    }

    public void ClickClose()
    {
        mTextLabel.text = string.Empty;
        Client.HidePanel("Bug");
    }

}
