/*
 * One row in the received-mail list. SetMailData copies the mail's fields into the row's own
 * EmailInfo and fills its labels. Write then opens the friend action menu for the sender next to
 * the row.
 */
using UnityEngine;
using static Protocol;

public class mail_Mail_List : MonoBehaviour {

    public UILabel mName;
    public UILabel mClan;
    public UILabel mContent;
    public UILabel mTime;

    int iClanId = 0;
    
    EmailData.EmailInfo mEmailInfo = new EmailData.EmailInfo();

    /// <summary>
    /// Fields are assigned one by one into a separate instance, so later reassignments on the
    /// passed object do not reach the row.
    /// </summary>
    public void SetMailData(EmailData.EmailInfo _EmailInfo)
    {
        mEmailInfo.iType = _EmailInfo.iType;
        mEmailInfo.i64SenderId = _EmailInfo.i64SenderId;
        mEmailInfo.i64SenderTime = _EmailInfo.i64SenderTime;
        mEmailInfo.sSenderName = _EmailInfo.sSenderName;
        mEmailInfo.sMailText = _EmailInfo.sMailText;

        mName.text = _EmailInfo.sSenderName;
        mContent.text = _EmailInfo.sMailText;
        // The send time is narrowed to int before formatting.
        mTime.text = Client.GetTimeShowType((int)mEmailInfo.i64SenderTime,true);  
    }

    /// <summary>
    /// Does nothing when the email data says this mail type cannot be sent to. Otherwise it shows
    /// the menu for the sender, passing 3 as the last argument.
    /// </summary>
    public void Write()
    {
        if( !Client.GetUser().GetUserData().GetEmailData().CanSendMailToUser( mEmailInfo.iType))
        {
            return;
        }

        Client.ShowTopMenuPanel("FriendFunBtn_parent");

        FriendFunBtn_parent _FunParent = Client.Find("FriendFunBtn_parent").GetComponent<FriendFunBtn_parent>();
        Vector3 _curPos = this.transform.localPosition;
        Vector3 _offsetPos = GetOffsetPos();

        _FunParent.OnFunData( mEmailInfo.i64SenderId, mEmailInfo.sSenderName, iClanId, 3);
        // The menu is placed at the row's position minus GetOffsetPos, at z -80.
        _FunParent.SetSelfPos(_curPos.x - _offsetPos.x, _curPos.y - _offsetPos.y,-80f);
    }

    /// <summary>
    /// Returns the parent's local position minus the grandparent's. For example, parent (10,200)
    /// and grandparent (0,50) give (10,150), so a row at (0,-30) puts the menu at (-10,-180).
    /// </summary>
    public Vector3 GetOffsetPos()
    {
        Vector3 _Pos1 = this.transform.parent.localPosition;
        Vector3 _Pos2 = this.transform.parent.parent.localPosition;
        _Pos1 = _Pos1 - _Pos2;
        return _Pos1;
    }
}
