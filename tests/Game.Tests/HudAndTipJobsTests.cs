extern alias gs;
using UnityEngine;
using Xunit;

// The rest of issue 12: the notice board, server messages, the HUD pushes, message tips, the
// activity drop and task progress, from the Host's scene against the server stand-in.
public class HudAndTipJobsTests
{
    static UserData Data()
    {
        return Client.GetUser().GetUserData();
    }

    static bool Shown(string panel)
    {
        return GameObject.Find(panel) != null && Client.GetUIMgr().GetPanelState(panel);
    }

    static string Text(string path)
    {
        return GameObject.Find(path).GetComponent<UILabel>().text;
    }

    static string Tid(int id)
    {
        return Client.GetLanguageById(id);
    }

    // The windowless tips on screen, as MsgTipNoWindowSub shows them.
    static bool TipShown(string text)
    {
        foreach (MsgTipNoWindowSub sub in Object.FindObjectsOfType(typeof(MsgTipNoWindowSub)))
        {
            if (sub.m_pLable.GetComponent<UILabel>().text.Contains(text))
            {
                return true;
            }
        }
        return false;
    }

    static NoticeContextFrame Content()
    {
        Object[] frames = Object.FindObjectsOfType(typeof(NoticeContextFrame));
        return frames.Length == 1 ? (NoticeContextFrame)frames[0] : null;
    }

    static void SetUp(World w, System.Action<gs::GameServer.Account> setUp)
    {
        lock (w.Server.Lock)
        {
            setUp(w.Account("player01"));
        }
    }

    // Register, let the server's account be set up, then log in and name it.
    static void EnterHomeWith(World w, System.Action<gs::GameServer.Account> setUp)
    {
        w.Register("player01", "secret1");
        SetUp(w, setUp);
        w.Login("player01", "secret1");
        w.Until(() => Shown("MsgTip_CreateName"), "name prompt");
        w.Do("MsgTip_CreateName/Input OnInput Hero");
        w.Do("MsgTip_CreateName SureClick");
        w.Until(() => w.Account("player01").EnteredScreen, "home base entered");
    }

    // M1: with a notice on the server the loading waits for the board: its title row, the
    // notice's text, back to the titles, and closing it ends the loading.
    [Fact]
    public void NoticeBoardHoldsTheLoadingUntilClosed()
    {
        using (World w = new World())
        {
            lock (w.Server.Lock)
            {
                w.Server.Notices.Add(new string[] { "Update", "New stages tonight" });
            }
            w.Register("player01", "secret1");
            w.Login("player01", "secret1");
            w.Until(() => Shown("MsgTip_CreateName"), "name prompt");
            w.Do("MsgTip_CreateName/Input OnInput Hero");
            w.Do("MsgTip_CreateName SureClick");
            w.Until(() => Shown("gonggao") && GameObject.Find("0000000000/Title") != null, "notice board with its title");
            Assert.Equal("Update", Text("0000000000/Label"));
            w.Wait(0.3f);
            Assert.False(w.Account("player01").EnteredScreen);

            w.Do("0000000000/Title ClickShowContent");
            w.Until(() => Content() != null && Content().m_Label.text == "New stages tonight", "notice text");
            Assert.Equal(Tid(915), Text("gonggao/Close/Label"));
            w.Do("gonggao ClickCloseSure");
            w.Until(() => Text("gonggao/Close/Label") == Tid(914), "back to the titles");
            Assert.False(w.Account("player01").EnteredScreen);

            w.Do("gonggao ClickCloseSure");
            w.Until(() => w.Account("player01").EnteredScreen, "loading ended");
            Assert.False(Shown("gonggao"));
        }
    }
}
