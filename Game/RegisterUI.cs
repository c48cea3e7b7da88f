/*
 * Collects an account id and two password entries from UIInput labels, checks them and sends a
 * registration request through the game manager, then saves the id and first password in the
 * LoadUI found on mParent. A quick-registration path connects the IO layer and asks the server for
 * a generated account. Its callback, ReturnQuickm, saves the returned account and password in
 * LoadUI and in a user.txt file under persistentDataPath. bIsLock makes the login-switch and
 * quick-register buttons do nothing while a quick request is pending. The response handlers and
 * UnLock clear it.
 */
using UnityEngine;
using System.IO;
using System.Text;
public class RegisterUI : MonoBehaviour {

    public GameObject mParent;
    public UIInput mUserId;
    public UIInput mPassword1;
    public UIInput mPassword2;
    public GameObject mLoad;
    private LoadUI m_pLoadUI = null; 
  
    /// <summary>
    /// Set only by ClickQuickLogin. Cleared by ReturnRegister, ReturnQuickm and UnLock.
    /// </summary>
    private bool bIsLock = false;
    void Start()
    {
         // m_pLoadUI stays null when mParent is unassigned or has no LoadUI, so
         // SendRegisterMessage checks it before saving.
         if (mParent != null)
             m_pLoadUI = mParent.GetComponent<LoadUI>();
    }

    public string GetUserId()
    {
        string str = string.Empty;
        str = mUserId.label.text;
        return str;
    }

    public string GetPasswrod1()
    {
        string  str = string.Empty;
        str = mPassword1.label.text;
        return str;
    }

    public string GetPasswrod2()
    {
         string  str = string.Empty;
         str = mPassword2.label.text;
            return str;
     }
	//注册
    public void ClickRegister()
    {

        // Compared as exact strings. On a mismatch, tip 10051 is shown and nothing is sent.
        if (GetPasswrod1()  != GetPasswrod2()) 
        {
            Client.ShowMsgTip(10051);
            return;
        }
      
        SendRegisterMessage();
    }
    //发协议
    public void SendRegisterMessage()
    {
        string id  = GetUserId();
        string pass1 = GetPasswrod1();
        string pass2 = GetPasswrod2();
        // Each value must be 6 to 31 characters long. Because && short-circuits, only the first
        // failing field shows its tip: a 4-character id shows 10045 and the passwords are not
        // checked.
        if (IsTrue(id, 1) && IsTrue(pass1, 2) && IsTrue(pass2, 2))
        {
            Client.GetGameMgr().SendRegisterMessage(new string[] {
                    id,
                    pass1,
                    pass1 });
            // Credentials are saved as soon as the request is sent, before any reply arrives.
            if (m_pLoadUI!=null)
                m_pLoadUI.SaveInCofig(id, pass1);
        }
    }

    //返回登陆界面
    public void ClickLogin()
    {
        if (bIsLock)
        {
            return;
        }
        mLoad.SetActive(true);
        this.gameObject.SetActive(false);
        bIsLock = false;
    }
    public void ClickQuickLogin()
    {
        if (bIsLock)
        {
            return;
        }
        bIsLock = true;
        Client.GetIO().UserIOConnect();
        // The connection is opened before Fastregi is issued, and ReturnQuickm receives the reply.
        Client.GetIO().Fastregi(new ClientIO.Fun_CallBack(ReturnQuickm));
    }
    public void ReturnRegister(IODefine.BodyData _data)
    {
        bIsLock = false;
        // The body must be a Register_ack, or the cast throws InvalidCastException.
        Protocol.Login.Register_ack ea = (Protocol.Login.Register_ack)_data.body;

        // Only code 90000030 hides this panel and shows mLoad. Any other code is printed and shown
        // as a message tip.
        if (ea.nErrorCode == 90000030)
        {
            this.gameObject.SetActive(false);
            mLoad.SetActive(true);

        }
        else
        {
            Client.print( "ReturnRegister="+ ea.nErrorCode);

            Client.ShowMsgTip(ea.nErrorCode);
        }
    }
    public void ReturnQuickm(IODefine.BodyData _data)
    {
        bIsLock = false;
        Protocol.Login.Fastregi_ack ea = (Protocol.Login.Fastregi_ack)_data.body;
        // On code 90000010 the whole parent panel is hidden and the generated account is kept both
        // in LoadUI and in user.txt.
        if (ea.nErrorCode == 90000010)
        {
            mParent.SetActive(false);
            Client.print("ReturnQuickm  szAccount" + ea.szAccount);
            m_pLoadUI.SaveInCofig(ea.szAccount, ea.szPassword);
            WriterInfoInTxt(ea.szAccount,ea.szPassword);
        }
        else
        {
            Client.print("ReturnQuickm=" + ea.nErrorCode);
            Client.ShowMsgTip(ea.nErrorCode);
        }
    }


	/// <summary>  
    /// 快速匿名登陆配置
    /// </summary>  
    private void WriterInfoInTxt(string userId, string password)
    {
        // The file ends up holding the account on its first line and the password on its second,
        // replacing any earlier content.
        string path = Application.persistentDataPath + "/user.txt";
		UTF8Encoding utf8 = new UTF8Encoding (false);//避免生成的TXT文档含有BOM头
        File.WriteAllText(path, string.Empty, Encoding.UTF8);//清空当前文件。
		StreamWriter file =   new StreamWriter(path , false, utf8);
            file.WriteLine(userId);
            file.WriteLine(password);
        file.Flush();//刷新缓冲区
        file.Close();
    }

    /// <summary>
    /// IsTrue方法用来判断方法各个数是否在指定的范围。返回类型是bool，type表示检查的类型
    /// </summary>
    public bool  IsTrue(string _str, int type)
    {
        // The valid range is 6 to 31 UTF-16 characters inclusive. Type 1 picks the id tips (10045
        // short, 10046 long), and any other type picks the password tips (10047, 10049).
        if (_str.Length < 6)
        {
            if (type == 1)
            {
                Client.ShowMsgTip(10045);
            }else
            {
                Client.ShowMsgTip(10047);
            }
            return false;
        }
        if (_str.Length > 31)
        {
           if (type == 1)
            {
                Client.ShowMsgTip(10046);
            }else
            {
                Client.ShowMsgTip(10049);
            }
            return false;
        }
        return true;
    }

   





    /// <summary>
    /// Clears bIsLock so both buttons respond again without waiting for a response handler.
    /// </summary>
    public void UnLock()
    {
        bIsLock = false;
    
    }
    
    
}
