/*
 * Controls the mail panel's three tabs: PK records, received mail and writing. SetShowState hides
 * all three, shows one, and fills the PK or mail data as that tab opens. A pending write request
 * set by SetWriteShow overrides the requested tab once. OnPanelShow resets the tab selector to PK.
 */
using UnityEngine;
using static Protocol;
using static IODefine;

public class mail : MonoBehaviour
{
    public GameObject mMail_PK;
    public GameObject mMail_Mail;
    public GameObject mMail_Write;

    public RadioParent mRadioParent;

    /// <summary>
    /// When 1, the next SetShowState opens the write tab; the flag is cleared after use.
    /// </summary>
    int IisWriteShow = 0; //是否要直接显示发送邮件的按钮

    /// <summary>
    /// Keeps the scale uniform every frame by copying x into y and z.
    /// </summary>
    void Update()
    {
        float _scaleX = this.transform.localScale.x;
        Vector3 _scaleVec3 = new Vector3( _scaleX, _scaleX, _scaleX);
        this.transform.localScale = _scaleVec3;

     }

	//index 0PK，1邮件
	public void SetShowState(int _index)
	{
        // A pending write request replaces the index with 2, clears the flag and moves the radio
        // selector to match.
        if (IisWriteShow == 1)
        {
            _index = 2;
            IisWriteShow = 0;
            mRadioParent.SetRadioShow(2);  //把单选按钮设置到相应的位置
        }

		// Hiding all three first leaves only one tab visible; an index outside 0 to 2 leaves all
		// of them hidden.
		mMail_PK.GetComponent<Mail_pk>().SetHide();
		mMail_Mail.GetComponent<Mail_mail>().SetHide();
		mMail_Write.GetComponent<Mail_write>().SetHide();

		switch( _index)
		{
		case 0:
			mMail_PK.GetComponent<Mail_pk>().SetShow();
            mMail_PK.GetComponent<Mail_pk>().SetPKDate();
			break;
		case 1:
			mMail_Mail.GetComponent<Mail_mail>().SetShow();
            mMail_Mail.GetComponent<Mail_mail>().SetMailData();
			break;
        case 2:
			mMail_Write.GetComponent<Mail_write>().SetShow();
            break;
		default:
			break;
		}
	}



    public void SetWriteShow()
    {
        IisWriteShow = 1;
    }



    public void SetWriteToIdAndName(long writeId, string name) //写给谁（id和name）
    {
        mMail_Write.GetComponent<Mail_write>().SetWriteToIdAndName(writeId, name);
    }



    public void ClickClose()
    {
        Client.HidePanel("mail");
    }

	/// <summary>
	/// Selects the PK radio option and passes the show notice on to the PK tab only, as OnPanelHide
	/// does for hiding.
	/// </summary>
	public void OnPanelShow()
	{
        transform.gameObject.transform.FindChild("GameObject").FindChild("Mail_yeqian").GetComponent<RadioParent>().SetRadioShow(0);  //初始设置为Pk的单选项
		mMail_PK.GetComponent<Mail_pk>().OnPanelShow();
	}

	public void OnPanelHide()
	{
        mMail_PK.GetComponent<Mail_pk>().OnPanelHide();
	}
}
