extern alias gs;
using System;
using System.IO;
using UnityEngine;
using Server = gs::GameServer.Server;

/// <summary>
/// One test's world: the server stand-in on free loopback ports, and the client's scene built by
/// the Host's own code, pointed at it. Input goes in as the Host's input lines.
/// </summary>
public sealed class World : IDisposable
{
    public readonly Server Server = new Server();
    private readonly string m_sPrefs = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json");

    public World()
    {
        Engine.Reset();
        Engine.PlayerPrefsPath = m_sPrefs;
        UICamera.hoveredObject = null;
        Server.Start(0, 0);
        Host.Scene.Build("http://127.0.0.1:" + Server.HttpPort + "/serverlist.aspx");
    }

    /// <summary>Hands in one input line and runs the frame that delivers it.</summary>
    public void Do(string line)
    {
        Host.Input.Deliver(line);
        Engine.RunFrame();
    }

    /// <summary>Runs frames until cond holds; fails the test if it does not within 60 s of real time
    /// (a limit a loaded machine meets).</summary>
    public void Until(Func<bool> cond, string what)
    {
        if (!Host.Scene.RunUntil(cond, 60f))
        {
            throw new Xunit.Sdk.XunitException("never happened: " + what);
        }
    }

    /// <summary>Runs frames for about the given seconds of real time (replies that must not come).</summary>
    public void Wait(float fSeconds)
    {
        Host.Scene.RunUntil(() => false, fSeconds);
    }

    public gs::GameServer.Account Account(string name)
    {
        lock (Server.Lock)
        {
            gs::GameServer.Account a;
            return Server.Accounts.TryGetValue(name, out a) ? a : null;
        }
    }

    public void Register(string id, string pwd)
    {
        Do("LoadUI ClickRegister");
        Do("RegisterUI/UserId OnInput " + id);
        Do("RegisterUI/Password1 OnInput " + pwd);
        Do("RegisterUI/Password2 OnInput " + pwd);
        Do("RegisterUI ClickRegister");
        Until(() => Account(id) != null && GameObject.Find("LoadUI/Login/UserId") != null, "account registered, login shown");
    }

    public void Login(string id, string pwd)
    {
        Do("LoadUI/Login/UserId OnInput " + id);
        Do("LoadUI/Login/Password OnInput " + pwd);
        Do("LoadUI ClickLoading");
    }

    /// <summary>Quits the client and starts it again (same server and PlayerPrefs), as a new run of the Host.</summary>
    public void Restart()
    {
        Engine.Reset();
        Host.Scene.Build("http://127.0.0.1:" + Server.HttpPort + "/serverlist.aspx");
        Engine.RunFrame();
    }

    /// <summary>A new account from the start to its home base: register, set the server's account up
    /// (setUp, under its lock), log in, name, loading ends (and ready holds).</summary>
    public void EnterHome(string id, string pwd, string nick, Action<gs::GameServer.Account> setUp = null, Func<bool> ready = null)
    {
        Register(id, pwd);
        if (setUp != null)
        {
            lock (Server.Lock)
            {
                setUp(Account(id));
            }
        }
        Login(id, pwd);
        Until(() => Shown("MsgTip_CreateName"), "name prompt");
        Do("MsgTip_CreateName/Input OnInput " + nick);
        Do("MsgTip_CreateName SureClick");
        Until(() => Account(id).EnteredScreen && (ready == null || ready()), "home base entered");
    }

    public static UserData Data()
    {
        return Client.GetUser().GetUserData();
    }

    public static bool Shown(string panel)
    {
        return GameObject.Find(panel) != null && Client.GetUIMgr().GetPanelState(panel);
    }

    public static string Text(string path)
    {
        return GameObject.Find(path).GetComponent<UILabel>().text;
    }

    public static string Tid(int id)
    {
        return Client.GetLanguageById(id);
    }

    // The windowless tips on screen, as MsgTipNoWindowSub shows them.
    public static bool TipShown(string text)
    {
        foreach (MsgTipNoWindowSub sub in UnityEngine.Object.FindObjectsOfType(typeof(MsgTipNoWindowSub)))
        {
            if (sub.m_pLable.GetComponent<UILabel>().text.Contains(text))
            {
                return true;
            }
        }
        return false;
    }

    public void Dispose()
    {
        Engine.Reset();
        Server.Stop();
        File.Delete(m_sPrefs);
    }
}
