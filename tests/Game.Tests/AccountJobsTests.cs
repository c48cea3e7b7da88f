using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using Xunit;

// The account jobs, from the Host's scene against the server stand-in.
public class AccountJobsTests
{
    // The message tip with this id is on screen.
    public static bool TipShown(int id)
    {
        // A tip counts only if its id matches and its state flag is set, so a MsgTip object with
        // state false is not reported as shown.
        foreach (MsgTip tip in Object.FindObjectsOfType(typeof(MsgTip)))
        {
            if (tip.info.id == id && tip.info.state)
            {
                return true;
            }
        }
        return false;
    }

    [Fact]
    public void RegisterLogInNameAndEnterTheHomeBase()
    {
        using (World w = new World())
        {
            // EnterHome takes the account id, the password and the nickname to choose.
            w.EnterHome("player01", "secret1", "Hero");

            UserData data = Client.GetUser().GetUserData();
            // The building map is compared only once it holds the one building, since the sync
            // arrives after entering.
            w.Until(() => data.GetBulidData().BuildDataMap.Count == 1, "buildings synced");
            Assert.Equal("Hero", data.GetUserBaseData().szNkName);
            Assert.Equal("Hero", w.Account("player01").NickName);
            // Each building the server keeps for the account must appear in the client's map under
            // its Id with the same DefId.
            foreach (var b in w.Account("player01").Buildings.Values)
            {
                Assert.Equal(b.DefId, data.GetBulidData().BuildDataMap[b.Id].i64DefID);
            }
            Assert.Equal(3, data.GetHeroData().m_HeroAllData.dHeroBaseInfoData.dHeroBaseSaveData.dHeroUpdateQueueData.dHeroUpdateQueueDataMap.Count);
            Assert.Null(GameObject.Find("UILoading"));

            // the name stays with the account: the next login asks for none
            w.Restart();
            // The condition needs both the server's EnteredScreen flag and the nickname already on
            // the client.
            w.Login("player01", "secret1");
            w.Until(() => w.Account("player01").EnteredScreen && Client.GetUser().GetUserData().GetUserBaseData().szNkName == "Hero", "second login");
            Assert.False(Client.GetUIMgr().GetPanelState("MsgTip_CreateName"));
        }
    }

    [Fact]
    public void AWrongPasswordShowsItsTipAndLeavesTheLoginOpen_AShortIdSendsNothing()
    {
        using (World w = new World())
        {
            w.Register("player02", "secret2");
            w.Login("player02", "wrong22");
            w.Until(() => TipShown(70000070), "tip 70000070");
            Assert.False(w.Account("player02").EnteredScreen);

            // unlocked at once: the right password logs in
            w.Do("LoadUI/Login/Password OnInput " + new string('\b', 7) + "secret2");
            w.Do("LoadUI ClickLoading");
            w.Until(() => GameObject.Find("MsgTip_CreateName") != null, "logged in");
        }
        using (World w = new World())
        {
            // A three-character id; after half a second there is still no map area and no user IO.
            w.Login("abc", "secret2");
            w.Wait(0.5f);
            Assert.Null(GameObject.Find("OpMapArea"));   // no scene load, no connection
            Assert.Null(Client.GetIO().GetUserIO());
        }
    }

    [Fact]
    public void QuickRegisterThenTheRememberedAccountLogsIn()
    {
        using (World w = new World())
        {
            w.Do("LoadUI ClickRegister");
            w.Do("RegisterUI ClickQuickLogin");
            w.Do("RegisterUI ClickQuickLogin");   // before the answer: nothing more is sent
            w.Until(() => PlayerPrefs.GetString("userId") != "", "quick account remembered");
            string id = PlayerPrefs.GetString("userId");
            Assert.NotNull(w.Account(id));
            w.Wait(0.5f);
            // Two quick-register taps still leave exactly one account on the server.
            Assert.Single(w.Server.Accounts);
            string file = Path.Combine(Application.persistentDataPath, "user.txt");
            // user.txt in the persistent folder holds two lines, the id then the password; it is
            // deleted after the check.
            Assert.Equal(new[] { id, w.Account(id).Password }, File.ReadAllLines(file));
            File.Delete(file);

            w.Restart();
            // After the restart the login screen shows the remembered id from PlayerPrefs.
            Assert.Equal(id, Client.Find("LoadUI").GetComponent<LoadUI>().GetUserId());
            w.Do("LoadUI ClickLoading");
            // Either outcome counts as logged in, whether or not the quick account still has to
            // pick a name.
            w.Until(() => w.Account(id).EnteredScreen || GameObject.Find("MsgTip_CreateName") != null, "logged in with the quick account");
        }
    }

    // The second tap comes while the main scene loads for the first: it waits in its place.
    [Fact]
    public void RegisterTappedTwiceWhileTheSceneLoadsRegistersOnce()
    {
        using (World w = new World())
        {
            w.Do("LoadUI ClickRegister");
            w.Do("RegisterUI/UserId OnInput player05");
            w.Do("RegisterUI/Password1 OnInput secret5");
            w.Do("RegisterUI/Password2 OnInput secret5");
            w.Do("RegisterUI ClickRegister");
            w.Do("RegisterUI ClickRegister");
            // Registration is done once the account exists and the login fields are back on
            // screen.
            w.Until(() => w.Account("player05") != null && GameObject.Find("LoadUI/Login/UserId") != null, "registered");
            w.Wait(0.5f);
            Assert.False(TipShown(70000050));   // name taken: a second registration
        }
    }

    // Catches the socket thread, which reports the failed connect.
    class FailedIO : UnityIO
    {
        public Thread m_Thread;
        public override void DisConnected()
        {
            // DisConnected runs on the thread that reported the failed connect, so that thread is
            // recorded here.
            m_Thread = Thread.CurrentThread;
            base.DisConnected();
        }
    }

    [Fact]
    public void AFailedConnectEndsTheSocketThread()
    {
        // Port 0 lets the OS pick a free port; the listener is stopped at once, so nothing listens
        // there and the connect fails.
        TcpListener closed = new TcpListener(IPAddress.Loopback, 0);
        closed.Start();
        int port = ((IPEndPoint)closed.LocalEndpoint).Port;
        closed.Stop();
        FailedIO io = new FailedIO();
        io.Connect("127.0.0.1", port);
        SpinWait.SpinUntil(() => io.m_Thread != null, 5000);
        // Join returns true only if the socket thread has ended within five seconds.
        Assert.True(io.m_Thread.Join(5000));
    }

    [Fact]
    public void RememberLoginKeepsTheIdAndPasswordOnlyWhileTicked()
    {
        using (World w = new World())
        {
            w.Register("player03", "secret3");
            w.Login("player03", "secret3");
            w.Until(() => GameObject.Find("MsgTip_CreateName") != null, "logged in");
            w.Restart();
            LoadUI load = Client.Find("LoadUI").GetComponent<LoadUI>();
            Assert.Equal("player03", load.GetUserId());
            // The remembered password is shown as seven asterisks, one per character of "secret3".
            Assert.Equal("*******", load.GetPassword());

            w.Do("LoadUI/Login/RememberUserId OnClick");   // unticks both
            w.Restart();
            Assert.Equal("", Client.Find("LoadUI").GetComponent<LoadUI>().GetUserId());
        }
    }

    [Fact]
    public void HeartbeatAfterAMinuteIdle_LostConnectionBringsTheLoginBack_QuitEndsTheHost()
    {
        using (World w = new World())
        {
            w.EnterHome("player04", "secret4", "Four");
            // Thirty seconds idle sends no heartbeat; another 31 makes 61 seconds, past the
            // 60-second idle limit, so one is sent.
            Engine.RunFrame(30);
            w.Wait(0.3f);
            Assert.Equal(0, w.Server.Heartbeats);
            Engine.RunFrame(31);
            w.Until(() => w.Server.Heartbeats == 1, "heartbeat after 60 s idle");

            // Stopping the server drops the connection, which brings up tip 1006006.
            w.Server.Stop();
            w.Until(() => TipShown(1006006), "disconnect tip");
            w.Do("MsgTip_OneBtnNoClose(Clone) ClickSure");
            w.Until(() => GameObject.Find("LoadUI/Login/UserId") != null, "login screen again");

            w.Do("Escape");
            w.Until(() => TipShown(10076), "quit tip");
            w.Do("MsgTip_TwoBtn(Clone) ClickSure");
            // Confirming the quit tip reaches Application.Quit, which sets this flag for the
            // host's frame loop.
            Assert.True(Engine.QuitRequested);
        }
    }
}
