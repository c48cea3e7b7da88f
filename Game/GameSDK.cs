using UnityEngine;

/// <summary>
/// The game's bridge to its platform (sign-in, payment, toolbar, exit), a component on
/// ClientData. There is no platform SDK here, so the game keeps its own flow: the account and
/// password from the login screen go to the game's server, recharge opens the game's own top-up
/// panel (Shop_yuanbao), there is no platform toolbar, and exit shows the game's own quit prompt.
/// A payment is the game's in-app purchase (ClientIO.BuyBegin, then IAP to the app-store
/// stand-in, which answers unpaid unless a test set it to paid).
/// </summary>
public class GameSDK : MonoBehaviour
{
    /// <summary>
    /// Platform id sent with login, register and version check ("平台ID 1：正式服" in Protocol.Login).
    /// </summary>
    public const int PLATFORM_ID = 1;

    // What the login screen handed over, kept until the version check has answered.
    private string[] m_szParam;
    private bool m_bRegister = false;

    /// <summary>
    /// Login (ClientGameManager.SendLoginMessage): szLoginParam is { account, password }.
    /// Connects (server list, then the game server), checks the version, then logs in; the reply
    /// goes to the login screen (LoadUI.ReturnFun).
    /// </summary>
    public void CallSendLoginMessage(params string[] szLoginParam)
    {
        m_szParam = szLoginParam;
        m_bRegister = false;
        SendVersion();
    }

    /// <summary>
    /// Registration (ClientGameManager.SendRegisterMessage): szRegisterParam is { account,
    /// password, password again }. Connects, checks the version, then registers; the reply goes to
    /// the register screen (RegisterUI.ReturnRegister).
    /// </summary>
    public void CallSendRegisterMessage(params string[] szRegisterParam)
    {
        m_szParam = szRegisterParam;
        m_bRegister = true;
        SendVersion();
    }

    /// <summary>
    /// Sends wait in ClientIO until the connection is up, so they go out in this order.
    /// </summary>
    private void SendVersion()
    {
        Client.GetIO().UserIOConnect();
        Client.GetIO().LoginVersion(PLATFORM_ID, VarDef.GAME_VERSION, new ClientIO.Fun_CallBack(VersionAck));
    }

    /// <summary>
    /// A client the server does not accept gets the version tip (10080), whose OK quits the game,
    /// and sends no login or registration.
    /// </summary>
    private void VersionAck(IODefine.BodyData _data)
    {
        Protocol.Login._version_ack p = (Protocol.Login._version_ack)_data.body;
        if (p.nErrorCode != VarDef.CLIENTPROCODE_VERSION_OK)
        {
            Client.print("VersionAck err=" + p.nErrorCode);
            Client.GetUI().SendMessage("VersionErr");
            return;
        }

        if (m_bRegister)
        {
            RegisterUI pRegisterUI = Client.GetUIMgr().GetPanel("LoadUI").GetComponent<LoadUI>().mRegisterUI;
            Client.GetIO().Register(PLATFORM_ID, m_szParam[0], m_szParam[1], m_szParam[2], new ClientIO.Fun_CallBack(pRegisterUI.ReturnRegister));
        }
        else
        {
            Client.GetIO().Login(PLATFORM_ID, m_szParam[0], m_szParam[1], new ClientIO.Fun_CallBack(LoginAck));
        }
    }

    /// <summary>
    /// LoadUI.ReturnFun is private, so the reply reaches it as a message.
    /// </summary>
    private void LoginAck(IODefine.BodyData _data)
    {
        Client.GetUIMgr().GetPanel("LoadUI").SendMessage("ReturnFun", _data);
    }

    /// <summary>
    /// True: recharge opens the game's own top-up panel (Client.GamePay).
    /// </summary>
    public bool IsPayUI()
    {
        return true;
    }

    public bool IsSDKPay()
    {
        return false;
    }

    /// <summary>
    /// Top-up of money (RMB, Shop_Pay amounts 10 to 500). The game's own top-up panel is the
    /// in-app purchase: the amount is the item of ClientIO.BuyBegin (region 充值), the server's
    /// order comes back to User.BuyBeginAck, which hands the product to the store (IAP), and the
    /// store's answer reaches User.BuyProSuccess. Unpaid, nothing is sent on; a paid purchase is
    /// credited by the server after its receipt check, not by the client.
    /// </summary>
    public void Pay(string money)
    {
        Client.GetIO().BuyBegin(System.Convert.ToInt32(money));
    }

    public bool IsSDKToolbar()
    {
        return false;
    }

    /// <summary>
    /// There is no platform toolbar to show or hide.
    /// </summary>
    public void ShowToolbar(string param)
    {
    }

    public void HideToolbar(string param)
    {
    }

    /// <summary>
    /// False: exit shows the game's own quit prompt (Client.GameExit).
    /// </summary>
    public bool IsSDKExit()
    {
        return false;
    }

    public void Exit(string param)
    {
        Client.Exit();
    }
}
