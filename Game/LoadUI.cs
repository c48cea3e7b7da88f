/*
 * Runs the login panel. On Awake it fills the user id, and a masked password, from PlayerPrefs
 * according to two remember flags, then shows the panel. The login button takes a lock that clears
 * after five seconds, requires both fields to be at least six characters, and sends the
 * credentials through the game manager before saving them. ReturnFun clears the lock when the
 * reply arrives. Remember-password can only be on while remember-user-id is on, and a password is
 * stored only while its flag is YES.
 */
using UnityEngine;
using System.Text;
public class LoadUI : MonoBehaviour {
	
    public UIInput mUserId;
    public UIInput mPassword;

    public UICheckbox mUserCheckIn;
    public UICheckbox mPasswordChaenkIn;


    public GameObject mLoadUI;
    public RegisterUI mRegisterUI;
    /// <summary>
    /// NONE (0) is also what GetInt returns for an unset key. It unchecks nothing in
    /// GetRememberCheckBox, yet ReadUserInfoInTxt loads nothing unless the value is YES.
    /// </summary>
    public struct RememberType
    {
        public const int  NONE = 0;//没有值
        public const int  YES  = 1;// 记住
        public const int  NO   = 2;//  不记住   
    }
    /// <summary>
    /// sPasswordHide is the masked form of the saved password and sPassword is the saved password
    /// itself. SendLoginMessage sends sPassword when the field still shows the mask.
    /// </summary>
    private string sPasswordHide = string.Empty;
    private string sPassword = string.Empty;
    /// <summary>
    /// True while a login is pending. Update clears it after five seconds, and ReturnFun or UnLock
    /// clear it sooner.
    /// </summary>
    private bool bIsLock = false;
    private float fTime = 0;
    void Update() {
        if (bIsLock)
        {
            if (Time.time - fTime > 5f) // 超过5秒解锁
            {
                bIsLock = false;
                fTime = Time.time;
            }
        }
    }
	void Start () {
       
	}
    private bool m_bSceneLoaded = false;
    void Awake()
    {
        Init();
        GetRememberCheckBox();
		Client.GetUIMgr().ShowPanel("LoadUI", this.gameObject, this.gameObject.transform.localPosition,true);
    }
    public void GetRememberCheckBox()
    {
    int iRemUserId = PlayerPrefs.GetInt(VarDef.PLAYERPREFS_REM_USERID);
    int iRemPassword = PlayerPrefs.GetInt(VarDef.PLAYERPREFS_REM_PASSWORD);
    if(iRemUserId == RememberType.NO)
    {
        mUserCheckIn.startsChecked = false;
    }
    if(iRemPassword == RememberType.NO)
    {
        mPasswordChaenkIn.startsChecked = false;
    }
    }

    public void OnRemUserIdActivate(bool mCheck)
    {
        int iRem;
        if(mCheck)
        {
           iRem = RememberType.YES;
        }else
        {
            iRem =RememberType.NO  ; 
            // Unticking remember-user-id also unticks remember-password, since a password is only
            // remembered together with the id.
            mPasswordChaenkIn.isChecked = false;
        }
     PlayerPrefs.SetInt(VarDef.PLAYERPREFS_REM_USERID, iRem);
    }

    public void  OnRemPasswordActivate(bool mCheck)
    {
         int iRem;
         if(mCheck)
         {
             // Ticking remember-password is refused while remember-user-id is off: the box is
             // unticked again and nothing is stored.
             if (! mUserCheckIn.isChecked )
             {
                 mPasswordChaenkIn.isChecked = false;
                 return ;   
             }
             iRem = RememberType.YES  ; 
         }
         else
         {
            iRem = RememberType.NO  ;  
         }
         PlayerPrefs.SetInt(VarDef.PLAYERPREFS_REM_PASSWORD,iRem);
    }
   
    public void Init()
    {
        ReadUserInfoInTxt();
    }

    public string  GetUserId()
    {
        string str = string.Empty ;
        str = mUserId.label.text; 
        return str;
    }

    public string GetPassword()
    {
        string str = string.Empty;

      str =   mPassword.label.text;  
        return str;
    }

   








    //修改配置文件
    public void SaveInCofig(string userId , string password)
    {
        WriterInfoInTxt(userId, password);
    }

#region  登陆接口
    private void ReturnFun(IODefine.BodyData _data)
    {
        bIsLock = false;
        Protocol.Login._enter_ack ea = (Protocol.Login._enter_ack)_data.body;
        Client.print("Login OK! nMsgID=" + ea.nMsgID + "err=" + ea.nErrorCode);
        // Only error code 90000060 continues into LoadSuccess; any other code is shown as a
        // message tip.
        if (ea.nErrorCode == 90000060)
        {
            Client.GetGameMgr().LoadSuccess();
        }
        else
        {
            Client.ShowMsgTip(ea.nErrorCode);
        }
    }


    //登陆按钮
    public void ClickLoading()
    {
        if (bIsLock)
        {
            return ;
        }
        // The lock is taken before the length checks. A too-short id or password therefore leaves
        // the button locked until the five-second timeout or UnLock.
        fTime = Time.time;
        bIsLock = true;
        if (GetUserId().Length < 6)
        {
             
              return;
        }
        
        if (GetPassword().Length < 6)
        {
           return;
        }
        SendLoginMessage();
    }
 
    public void SendLoginMessage()
    {
        string sPassword1 = string.Empty;
        // When the field still equals the mask built in ReadUserInfoInTxt, the saved password is
        // sent instead of the asterisks.
        if (GetPassword() == sPasswordHide)
        {
            sPassword1 = sPassword;
        }
        else
        {
            sPassword1 = GetPassword();
        }
        Client.GetGameMgr().SendLoginMessage(new string[] {GetUserId() ,sPassword1 });
        // Saves the id together with the password that was actually sent.
        SaveInCofig(GetUserId(),sPassword1);
    }
#endregion

    #region 注册界面接口
    public void ClickRegister()
    {
        mLoadUI.SetActive(false);
        mRegisterUI.gameObject.SetActive(true);
    }
    #endregion


    #region 保存用户信息方法

    //游戏中将user 信息写入配置文件
    public void WriterInfoInTxt(string userId,string password)
    {
        PlayerPrefs.SetString(VarDef.PLAYERPREFS_USERID, userId);
        // The password is written only while remember-password is YES; otherwise any saved
        // password is deleted.
        if (PlayerPrefs.GetInt(VarDef.PLAYERPREFS_REM_PASSWORD) == RememberType.YES)
            PlayerPrefs.SetString(VarDef.PLAYERPREFS_PASSWORD, password);
        else
            PlayerPrefs.DeleteKey(VarDef.PLAYERPREFS_PASSWORD);
    }

    public void ReadUserInfoInTxt()
    {
        if (PlayerPrefs.GetInt(VarDef.PLAYERPREFS_REM_USERID) == RememberType.YES)
        {
            mUserId.label .text = PlayerPrefs.GetString(VarDef.PLAYERPREFS_USERID);
            if (PlayerPrefs.GetInt(VarDef.PLAYERPREFS_REM_PASSWORD) == RememberType.YES )
            {
                string pwd = PlayerPrefs.GetString(VarDef.PLAYERPREFS_PASSWORD);
                sPasswordHide = SetPasswordHide(pwd);
                sPassword = pwd;
                // The field shows SetPasswordHide of the mask, which is again asterisks of the
                // same length; an 8-character password shows ********.
                mPassword.label .text =  SetPasswordHide(sPasswordHide);  
            }
        }
    }
    public string  SetPasswordHide(string word)
    {
        string str = string.Empty;
        // Appends one asterisk per character, so an empty word gives an empty string.
        for (int i = word.Length; i > 0; i--)
            str += "*";
        return str;
    }
    #endregion


    #region 其他

    public void UnLock()
    {
        bIsLock = false;
    }
    #endregion


    #region 注册界面功能
    public void RegisterUnLock()
    {
        mRegisterUI.UnLock();
    
    }



    #endregion



}
