extern alias gs;
using System;
using UnityEngine;
using Xunit;
using Account = gs::GameServer.Account;

// F: the map and battle jobs, from the Host's scene against the server stand-in.
public class MapBattleJobsTests
{
    // Registers, sets the account up on the server, then logs in, names it and enters home.
    static void Enter(World w, string id, Action<Account> setup)
    {
        w.Register(id, "secret1");
        lock (w.Server.Lock)
        {
            setup(w.Account(id));
        }
        w.Login(id, "secret1");
        w.Until(() => GameObject.Find("MsgTip_CreateName") != null && Client.GetUIMgr().GetPanelState("MsgTip_CreateName"), "name prompt");
        w.Do("MsgTip_CreateName/Input OnInput N" + id.Substring(id.Length - 2));
        w.Do("MsgTip_CreateName SureClick");
        w.Until(() => w.Account(id).EnteredScreen, "home base entered");
    }

    static void Troops(Account a)
    {
        a.Soldiers[201] = new gs::GameServer.Soldier { Kind = 201, Count = 5, Lv = 1 };
    }

    [Fact]
    public void FightAPveMap()
    {
        using (World w = new World())
        {
            Enter(w, "player01", Troops);
            UserData data = Client.GetUser().GetUserData();
            w.Do("mainUI/left_fight_btn OnClick");
            w.Until(() => GameObject.Find("MapMenu") != null, "menu");
            w.Do("MapMenu_group1/MapMenu_group_grid/MapMenu_pve_map1 ClickOpen");
            w.Until(() => GameObject.Find("MapOpenAndMop") != null, "open/mop");
            w.Do("MapOpenAndMop OpenMap");
            w.Do("FBloading CloseAniPlayEnd");
            w.Until(() => w.Account("player01").MapId == 10101, "map open");
            w.Until(() => GameObject.Find("FiightUI") != null, "fight ui");
            for (int i = 0; i < 5; i++) Engine.RunFrame();
            FiightUI fui = GameObject.Find("FiightUI").GetComponent<FiightUI>();
            Console.WriteLine("DBG sel=" + fui.GetSelectSoldier() + " enable=" + fui.m_pMapEnableShow.IsEnableByPoint(new Vector3(-1120, 0, 1120)));
            w.Do("FiightUI CreateSoldier -1120,0,1120");
            w.Until(() => w.Account("player01").MapStarted, "map started");
            for (int i = 0; i < 4; i++) w.Do("FiightUI CreateSoldier -1120,0,1120");
            for (int i = 0; i < 1200 && GameObject.Find("FiightEndUI") == null; i++) Engine.RunFrame(0.1f);
            Console.WriteLine("DBG after sim end=" + (GameObject.Find("FiightEndUI") != null));
            w.Do("FiightUI SetLeaveMap");
            w.Until(() => GameObject.Find("FiightEndUI") != null, "end ui");
            w.Do("FiightEndUI ClickBackHome");
            w.Do("FBloading CloseAniPlayEnd");
            w.Until(() => GameObject.Find("mainUI") != null, "home");
        }
    }
}
