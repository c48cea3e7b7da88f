extern alias gs;
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using Account = gs::GameServer.Account;
using Building = gs::GameServer.Building;

// D and E: the soldier and hero jobs, from the Host's scene against the server stand-in.
public class SoldierHeroJobsTests
{
    const int Barracks = 2, Camp = 3, Lab = 4, Altar = 5;

    // A new account with a barracks, an army camp, a laboratory and a hero altar (level 1), set
    // on the server before the first login, then its home base.
    static void EnterBase(World w, Action<Account> setup)
    {
        w.Register("player01", "secret1");
        lock (w.Server.Lock)
        {
            Account a = w.Account("player01");
            Add(a, Barracks, 40101, 2, 2);
            Add(a, Camp, 80101, 2, 10);
            Add(a, Lab, 50101, 10, 2);
            Add(a, Altar, 60101, 10, 10);
            if (setup != null)
            {
                setup(a);
            }
        }
        w.Login("player01", "secret1");
        w.Until(() => GameObject.Find("MsgTip_CreateName") != null && Client.GetUIMgr().GetPanelState("MsgTip_CreateName"), "name prompt");
        w.Do("MsgTip_CreateName/Input OnInput Hero");
        w.Do("MsgTip_CreateName SureClick");
        w.Until(() => w.Account("player01").EnteredScreen && Data().GetBulidData().BuildDataMap.Count == 5, "home base entered");
    }

    static void Add(Account a, int id, long defId, int x, int y)
    {
        a.Buildings[id] = new Building { Id = id, DefId = defId, Lv = 1, X = x, Y = y };
        a.NextBuildId = Math.Max(a.NextBuildId, id + 1);
    }

    static UserData Data()
    {
        return Client.GetUser().GetUserData();
    }

    static SoldierData Soldiers()
    {
        return Data().GetSoldierData();
    }

    // The building's function button: select it as a tap would, then press button i.
    static void Function(World w, int buildId, int i)
    {
        w.Do("OpMapArea OnSelectBuild " + buildId);
        w.Do("FunctionBtn" + i + " OnClick");
    }

    static int Queued(long kind)
    {
        Dictionary<long, SoldierData.CreatSoldierData> list;
        SoldierData.CreatSoldierData c;
        return Soldiers().AllCreatSoldierList.TryGetValue(Barracks, out list) && list.TryGetValue(kind, out c) ? c.iNum : 0;
    }

    static int Trained(long kind)
    {
        SoldierData.UserSoldier s;
        return Soldiers().UserSoldierDataList.TryGetValue(kind, out s) ? s.iCount : 0;
    }

    [Fact]
    public void D1_TrainSoldiersUntilTheServerFinishesThem()
    {
        using (World w = new World())
        {
            EnterBase(w, null);
            Function(w, Barracks, 2);
            w.Until(() => GameObject.Find("SoldierList10101") != null, "barracks screen lists infantry");
            w.Do("SoldierList10101 OnPress true");
            w.Do("SoldierList10101 OnPress true");
            w.Until(() => Queued(101) == 2, "two infantry queued");
            Assert.Equal(2, w.Account("player01").Training[Barracks].Items[0].Count);
            Assert.Equal(1000 - 2 * 25, w.Account("player01").Elixir);
            w.Server.Advance(20);
            w.Until(() => Trained(101) == 1, "first infantry trained (CREATEOVER)");
            Assert.Equal(1, w.Account("player01").Soldiers[101].Count);
        }
    }
}
