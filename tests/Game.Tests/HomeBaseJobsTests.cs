extern alias gs;
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// B, C, O: the home base jobs (buildings, work queues, the selected building), from the Host's
// scene against the server stand-in.
public class HomeBaseJobsTests
{
    static BuildData Builds()
    {
        return Client.GetUser().GetUserData().GetBulidData();
    }

    static BulidManager Manager()
    {
        return Client.GetOpMap().GetComponent<BulidManager>();
    }

    static UserData.UserBaseData Base()
    {
        return Client.GetUser().GetUserData().GetUserBaseData();
    }

    // A new account in its home base, its main building (id 1) on the map.
    static void Enter(World w)
    {
        w.EnterHome("player01", "secret1", "Hero");
        w.Until(() => Manager().BulidObjList.ContainsKey(1), "main building on the map");
    }

    // The shop's building button (BulidManager.CreateBuild with the table row), then the confirm
    // button over the placed building; returns the new building's id.
    static int Build(World w, long row)
    {
        HashSet<int> before = new HashSet<int>(Builds().BuildDataMap.Keys);
        w.Do("OpMapArea CreateBuild " + row);
        w.Do("CreateBuild_Btn(Clone) PressOk");
        int id = 0;
        w.Until(() =>
        {
            foreach (int k in Builds().BuildDataMap.Keys)
            {
                if (!before.Contains(k))
                {
                    id = k;
                }
            }
            return id != 0 && Manager().BulidObjList.ContainsKey(id);
        }, "building " + row + " added");
        return id;
    }

    // The server's account, changed under its lock.
    static void Server(World w, Action<gs::GameServer.Account> change)
    {
        lock (w.Server.Lock)
        {
            change(w.Account("player01"));
        }
    }

    // A tip (client id, 9xxxxxxx shown as 7xxxxxxx) is or was last shown by one of the tip windows.
    static bool TipShown(int id)
    {
        foreach (MsgTip tip in UnityEngine.Object.FindObjectsOfType(typeof(MsgTip)))
        {
            if (tip.info.id == id)
            {
                return true;
            }
        }
        return false;
    }

    [Fact]
    public void BuildABuilding()
    {
        using (World w = new World())
        {
            Enter(w);
            int id = Build(w, 2020201);

            BuildData.BuildBaseData b = Builds().BuildDataMap[id];
            gs::GameServer.Building s = w.Account("player01").Buildings[id];
            Assert.Equal(20202, b.i64DefID);
            Assert.Equal(1, b.iLv);
            Assert.Equal(20202, s.DefId);
            Assert.Equal(s.X, b.iX);
            Assert.Equal(s.Y, b.iY);
            w.Until(() => Client.GetMoney() == w.Account("player01").Gold, "gold paid (and the first task's reward)");
            Assert.Equal(1000 - 150 + 100, w.Account("player01").Gold);
            Assert.Empty(Manager().BulidCreateList);
        }
    }

    [Fact]
    public void ABuildTheServerRefusesIsTakenOffTheMap()
    {
        using (World w = new World())
        {
            Enter(w);
            w.Do("OpMapArea CreateBuild 2020201");
            Server(w, a => a.Gold = 0);
            w.Do("CreateBuild_Btn(Clone) PressOk");

            w.Until(() => Manager().BulidCreateList.Count == 0 && Manager().gCurCreateBuil == null, "placement dropped");
            Assert.True(TipShown(70001009), "tip: not enough gold");
            Assert.Single(Builds().BuildDataMap);
            Assert.Single(w.Account("player01").Buildings);
        }
    }
}
