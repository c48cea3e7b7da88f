/*
 * Composes a mail to a chosen recipient. SetWriteToIdAndName stores the recipient id and shows the
 * name. SendMail checks money, body and name, then passes the id and text to the MailManager on
 * the operation map. OpenFirendUI opens the friend panel with SetRadioShow(0) and hides the mail
 * panel.
 */
using UnityEngine;
public class Mail_write : MonoBehaviour {

    public UILabel mName;
    public UIInput mInfo;
    // 收件人 ID
    string sName = string.Empty;
    long iWriteID;
    private Vector3 mPos = new Vector3(0f, 0f, 0f);
    
    MailManager mailManager;
    /// <summary>
    /// Looked up on first use and cached in mailManager after that.
    /// </summary>
    MailManager mMailManager
    {
        get
        {
            if (mailManager == null)
            {
                mailManager = Client.GetOpMap().GetComponent<MailManager>();
            }
            return mailManager;
        }
    }

    public void  SetHide()
    {
        Vector3 tmpPos = new Vector3(10000, 0.0f, 0);
        transform.localPosition = tmpPos;
    }

    public void SetShow()
    {
        transform.localPosition = mPos;
    }



    public void SetWriteToIdAndName(long _writeId, string name)
    {
        iWriteID = _writeId;
        sName = name;
        mName.text = sName;
    }

    public void OpenFirendUI()
    {
        Client.ShowPanel("friend");
        Client.Find("friend").GetComponentInChildren<RadioParent>().SetRadioShow(0);
        Client.HidePanel("mail");
    }
    public void SendMail()
    {
        int Coin = Client.GetMoney();
        // When money is below the send cost, the UI is asked to offer buying the shortfall. For
        // example, a cost of 100 with 30 held requests 70.
        if (Coin < VarDef.MAIL_SEND_COST)
        {
            int iAutoBuyMoney = VarDef.MAIL_SEND_COST - Coin;
            Client.GetUI().SendMessage("ShowBuyMoneyTip", iAutoBuyMoney);
            return;
        }

        if (string.IsNullOrEmpty(mInfo.text))
        {
            Client.ShowMsgTip(VarDef.MAIL_WRITE_CONTENTEMPTY);
            return;
        }

        // The name label is checked rather than iWriteID, so the id sent is whatever
        // SetWriteToIdAndName last set.
        if (string.IsNullOrEmpty(mName.text))
        {
            Client.ShowMsgTip(VarDef.MAIL_WRITE_NAMEEMPTY);
            return;
        }

        // The fields are not cleared here; Clear does that separately.
        mMailManager.WriteMail(iWriteID, mInfo.text);


    }


   

    public void Clear()
    {
        mName.text = string.Empty;
        mInfo.text = string.Empty;
    }


}
