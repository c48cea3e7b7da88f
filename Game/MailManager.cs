/*
 * Sends player mail and stores incoming mail on the client. WriteMail packs the receiver id and
 * text and sends them. Its reply clears the compose panel only on one error code and always shows
 * a tip. Pushed mail is copied field by field into a SynUserEmail and stored in EmailData.
 * ReceiveMailOk, registered as an EmailData listener, refreshes the mail list when the mail panel
 * is found.
 */
using UnityEngine;

public class MailManager : MonoBehaviour {

	// Use this for initialization
	void Start () 
    {
        GetMailData().EmailDataListener.AddListener(ReceiveMailOk,(int)EmailData.BigType.BigType_email);

        Client.GetIO().AddCallBack(Protocol._MESSAGE_ID.MAIL_RECEIVEMAIL, ReceiveMail);//邮件消息推送
        Client.GetIO().AddCallBack(Protocol._MESSAGE_ID.USER_SENDMAIL_ACK, BackWriteMail);//写邮件回包
    }

    // Update is called once per frame
    void Update()
    {

    }

    private EmailData GetMailData()
    {
        return Client.GetUser().GetUserData().GetEmailData();
    }

    /// <summary>
    /// 点击写邮件
    /// </summary>
    /// <param name="userId"></param>
    /// <param name="stext"></param>
    public void WriteMail(long userId, string stext)
    {
        Protocol.User.sendmail _mail = PackBuild.GetPackBuild().GetSendmailPack(userId, stext);
        Client.GetIO().SendIoMsg(_mail.nMsgID, _mail);
    }

    public void BackWriteMail(IODefine.BodyData _data)
    {
        Protocol.User.sendmail_ack _backdata = (Protocol.User.sendmail_ack)_data.body;

        // The compose form is cleared only on code 90001210, so a failed send keeps the text in
        // place.
        if(_backdata.nErrorCode == 90001210)
        {
            if(Client.Find("mail") != null)
            {
                Client.Find("mail").GetComponent<mail>().mMail_Write.GetComponent<Mail_write>().Clear();
            }
        }

        Client.ShowMsgTip(_backdata.nErrorCode);
    }

    /// <summary>
    /// 邮件推送
    /// </summary>
    /// <param name="_data"></param>
    public void ReceiveMail(IODefine.BodyData _data)
    {
        Protocol.User.receivemail _data2 = (Protocol.User.receivemail)_data.body;

        // Declared without new, so the compiler requires every field to be assigned before the
        // value is passed to AddEmilData.
        synData.SynUserEmail s_m;
        s_m.i64SenderId = _data2.nSendUserID;
        s_m.i64SenderTime = _data2.nTm;
        s_m.iType = _data2.nType;
        s_m.sMailText = _data2.szText;
        s_m.sSenderName = _data2.szSendNkName;

        Client.GetUser().GetUserData().GetEmailData().AddEmilData(s_m);
    }

    public void ReceiveMailOk(object _data)
    {
        if (Client.Find("mail") == null)
        {
            return;
        }

        Client.Find("mail").GetComponent<mail>().mMail_Mail.GetComponent<Mail_mail>().SetMailData();
    }
}
