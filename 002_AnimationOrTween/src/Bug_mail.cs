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
        string tmp = mTextLabel.text;
        if (tmp.Length < 10 )
        {
            Client.ShowMsgTip( 10078, string.Empty+ 10);
            return;
        }
        if (tmp.Length > 100 )
        {
            return;
        }
        
        
        Protocol.User.Bug bug= PackBuild.GetPackBuild().GetUserBug(tmp);;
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
