/*
 * Hooks for the main screen: Start warms up three panels, and panel show and hide toggle the game
 * toolbar. The recharge action opens payment, and the notice action opens the notice panel.
 */
using UnityEngine;
using static Protocol;
using static Protocol.Login;
using static IODefine;

public class mainUI:MonoBehaviour 
{
    void Start()
    {
        PreLoadUI();
    }

    public void OnClickRecharge()
    {
        Client.GamePay();
    }

    /// <summary>
    /// Each panel is shown and at once hidden, so it exists before its first real use.
    /// </summary>
    private void PreLoadUI()
    {
        Client.ShowPanel("FBloading");
        Client.HidePanel("FBloading");
        Client.ShowPanel("MapMenu");
        Client.HidePanel("MapMenu");
        Client.ShowPanel("mail");
        Client.HidePanel("mail");
    }

    public void OnPanelShow()
    {
        Client.GameShowToolbar();
    }

    public void OnPanelHide()
    {
        Client.GameHideToolbar();
    }

    public void ShowNotice() {
        // Shows the notice panel only when notice data is present.
        if (!Client.GetUser().GetUserData().GetUserNoticeData().IsEmpty())
            Client.ShowPanel("gonggao");
    }
}
