extern alias gs;
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The home base jobs (buildings, work queues, the selected building), from the Host's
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

    [Fact]
    public void MoveABuilding()
    {
        using (World w = new World())
        {
            Enter(w);
            w.Do("model(Clone) SendMoveMsg 30 31");

            w.Until(() => Builds().BuildDataMap[1].iX == 30 && Builds().BuildDataMap[1].iY == 31, "main building moved");
            Assert.Equal(30, w.Account("player01").Buildings[1].X);
            Assert.Equal(31, w.Account("player01").Buildings[1].Y);
        }
    }

    [Fact]
    public void AMoveOntoAnotherBuildingIsRefused()
    {
        using (World w = new World())
        {
            Enter(w);
            int id = Build(w, 2020201);
            BuildData.BuildBaseData b = Builds().BuildDataMap[id];
            w.Do("model(Clone) SendMoveMsg " + b.iX + " " + b.iY);

            w.Until(() => TipShown(70002102), "tip: the place is taken");
            Assert.Equal(20, Builds().BuildDataMap[1].iX);
            Assert.Equal(20, w.Account("player01").Buildings[1].X);
        }
    }

    [Fact]
    public void UpgradeTheMainBuilding()
    {
        using (World w = new World())
        {
            Enter(w);
            w.Do("OpMapArea OnSelectBuild 1");
            Assert.DoesNotContain("Exception", ShopJobsTests.Log(() => w.Do("FunctionBtn1/FunctionBtn OnClick")));
            w.Do("LevelUpUI/LevelUp_btn_ensure OnClick");

            w.Until(() => Builds().BuildDataMap[1].iLv == 2, "level 2");
            Assert.Equal(2, w.Account("player01").Buildings[1].Lv);
            w.Until(() => Client.GetMoney() == w.Account("player01").Gold, "gold paid");
            Assert.Equal(2000, Builds().GetBulidMoneyMax());
            Assert.NotNull(Manager().BulidObjList[1].GetComponentInChildren<AinEffect>());    // the level-up effect
        }
    }

    [Fact]
    public void AnUpgradeTheServerRefusesLeavesTheLevel()
    {
        using (World w = new World())
        {
            Enter(w);
            w.Do("OpMapArea OnSelectBuild 1");
            w.Do("FunctionBtn1/FunctionBtn OnClick");
            Server(w, a => a.Gold = 10);
            w.Do("OpMapArea SendUpLevelMsg 1");

            w.Until(() => TipShown(70001009), "tip: not enough gold");
            Assert.Equal(1, Builds().BuildDataMap[1].iLv);
            Assert.Equal(1, w.Account("player01").Buildings[1].Lv);

            // The panel's close button; opened again, its bars do not stack.
            Transform bars = GameObject.Find("LevelUpUI/LevelUp_res_praent").transform;
            int n = bars.childCount;
            w.Do("LevelUpUI/Close OnClick");
            Assert.False(World.Shown("LevelUpUI"));
            w.Do("FunctionBtn1/FunctionBtn OnClick");
            Assert.Equal(n, bars.childCount);
        }
    }

    // A tower's upgrade panel, opened after a gold mine's (which hides the unlock area), shows the
    // tower its next level brings.
    [Fact]
    public void ATowersUpgradePanelShowsItsNextLevel()
    {
        using (World w = new World())
        {
            w.EnterHome("player01", "secret1", "Hero", a =>
            {
                a.Buildings[2] = new gs::GameServer.Building { Id = 2, DefId = 90101, Lv = 1, X = 30, Y = 30 };
                a.Buildings[3] = new gs::GameServer.Building { Id = 3, DefId = 20102, Lv = 1, X = 40, Y = 30 };
                a.NextBuildId = 4;
            }, () => Manager().BulidObjList.ContainsKey(3));
            w.Do("OpMapArea OnSelectBuild 3");
            w.Do("FunctionBtn1/FunctionBtn OnClick");
            w.Do("LevelUpUI/Close OnClick");
            w.Do("OpMapArea OnSelectBuild 2");
            Assert.DoesNotContain("Exception", ShopJobsTests.Log(() => w.Do("FunctionBtn1/FunctionBtn OnClick")));
            Assert.NotNull(GameObject.Find("LevelUpUI/OpenInfParent/LevelUp_openBulid_info9010102"));
        }
    }

    // The main building at the highest level a player can reach shows its buttons
    // (the upgrade's cost from the next row), and the server refuses the upgrade beyond (70002211).
    [Fact]
    public void TheTopLevelShowsItsButtonsAndIsNotUpgraded()
    {
        using (World w = new World())
        {
            w.EnterHome("player01", "secret1", "Hero", a => { a.Buildings[1].Lv = 3; a.Gold = 4000; },
                () => Manager().BulidObjList.ContainsKey(1));
            Assert.DoesNotContain("Exception", ShopJobsTests.Log(() => w.Do("OpMapArea OnSelectBuild 1")));
            FunctionBtn up = GameObject.Find("FunctionBtn1/FunctionBtn").GetComponent<FunctionBtn>();
            Assert.Equal(World.Tid(701), up.mFunName.text);
            Assert.Equal("8000", up.mCostNum.text);
            w.Do("FunctionBtn1/FunctionBtn OnClick");
            w.Do("LevelUpUI/LevelUp_btn_ensure OnClick");

            w.Until(() => TipShown(70002211), "tip: top level");
            Assert.Equal(3, w.Account("player01").Buildings[1].Lv);
        }
    }

    [Fact]
    public void SellABuilding()
    {
        using (World w = new World())
        {
            Enter(w);
            int id = Build(w, 2020201);
            w.Do("OpMapArea SendSellBuildMsg " + id);

            w.Until(() => !Builds().BuildDataMap.ContainsKey(id) && !Manager().BulidObjList.ContainsKey(id), "building gone");
            Assert.False(w.Account("player01").Buildings.ContainsKey(id));
        }
    }

    [Fact]
    public void TheMainBuildingCannotBeSold()
    {
        using (World w = new World())
        {
            Enter(w);
            w.Do("OpMapArea SendSellBuildMsg 1");

            w.Until(() => TipShown(70002104), "tip: cannot be sold");
            Assert.True(Builds().BuildDataMap.ContainsKey(1));
            Assert.True(w.Account("player01").Buildings.ContainsKey(1));
        }
    }

    [Fact]
    public void CollectGold()
    {
        using (World w = new World())
        {
            Enter(w);
            Build(w, 2020201);              // pays gold, so the gold store has room
            int mine = Build(w, 2010201);
            w.Server.Advance(120);
            long gold = w.Account("player01").Gold;
            w.Do("OpMapArea BuildGains " + mine);

            // The collected amount floats up until its clip's end event removes it.
            w.Until(() => GameObject.Find("ResourceGainText(Clone)") != null, "amount shown");
            w.Until(() => GameObject.Find("ResourceGainText(Clone)") == null, "amount gone");
            w.Until(() => w.Account("player01").Gold > gold, "gold collected");
            w.Until(() => Client.GetMoney() == w.Account("player01").Gold, "gold pushed");
            Assert.Equal(1000, w.Account("player01").Gold);     // 400 made, as much as the store takes
        }
    }

    [Fact]
    public void NothingIsCollectedIntoAFullStore()
    {
        using (World w = new World())
        {
            Enter(w);
            int mine = Build(w, 2010201);   // pays elixir; the gold store stays full
            w.Server.Advance(120);
            w.Do("OpMapArea BuildGains " + mine);
            w.Wait(0.3f);

            Assert.True(TipShown(10008), "tip: gold store full");
            Assert.Equal(1000, w.Account("player01").Gold);
        }
    }

    // A build starts a 60 s build queue; the queue panel's row and the tip's OK end it for money.
    [Fact]
    public void SpeedUpABuildQueue()
    {
        using (World w = new World())
        {
            Enter(w);
            Build(w, 2020201);
            w.Until(() => ((synData.SynUserQueue)Base().aAllQueue[0]).iTm > 0, "queue running");
            w.Do("role OpenQueueUi");
            w.Do("Queue0 ClickClear");
            w.Do("MsgTip_TwoBtn(Clone) ClickSure");

            w.Until(() => ((synData.SynUserQueue)Base().aAllQueue[0]).iTm == 0, "queue ended");
            Assert.Equal(499, w.Account("player01").Money);
            Assert.True(w.Account("player01").Queues[0].EndTm <= w.Server.Now());
        }
    }

    [Fact]
    public void ASpeedUpWithoutMoneyLeavesTheQueueRunning()
    {
        using (World w = new World())
        {
            Enter(w);
            Build(w, 2020201);
            w.Until(() => ((synData.SynUserQueue)Base().aAllQueue[0]).iTm > 0, "queue running");
            Server(w, a => a.Money = 0);
            w.Do("role OpenQueueUi");
            w.Do("Queue0 ClickClear");
            w.Do("MsgTip_TwoBtn(Clone) ClickSure");

            w.Until(() => ((synData.SynUserQueue)Base().aAllQueue[0]).iTm == 0, "slot reset by the reply");
            w.Until(() => ((synData.SynUserQueue)Base().aAllQueue[0]).iTm > 0, "queue time back");
            Assert.True(w.Account("player01").Queues[0].EndTm > w.Server.Now());
        }
    }

    [Fact]
    public void BuyABuildQueue()
    {
        using (World w = new World())
        {
            Enter(w);
            int n = Base().aAllQueue.Count;
            w.Do("role OpenQueueUi");
            w.Do("QueueParentUI/Queue_add ClickAddQueue");
            w.Do("MsgTip_TwoBtn(Clone) ClickSure");

            w.Until(() => Base().aAllQueue.Count == n + 1, "queue added");
            Assert.Equal(1, ((synData.SynUserQueue)Base().aAllQueue[n]).iType);
            Assert.Equal(n + 1, w.Account("player01").Queues.Count);
            Assert.Equal(300, w.Account("player01").Money);
            w.Do("QueueParentUI/Close OnClick");
            Assert.False(World.Shown("QueueParentUI"));
        }
    }

    [Fact]
    public void AQueueWithoutMoneyIsNotAdded()
    {
        using (World w = new World())
        {
            Enter(w);
            int n = Base().aAllQueue.Count;
            Server(w, a => a.Money = 0);
            w.Do("role OpenQueueUi");
            w.Do("QueueParentUI/Queue_add ClickAddQueue");
            w.Do("MsgTip_TwoBtn(Clone) ClickSure");

            w.Until(() => TipShown(70001010), "tip: not enough money");
            Assert.Equal(n, Base().aAllQueue.Count);
            Assert.Equal(n, w.Account("player01").Queues.Count);
        }
    }

    // Selecting a producer shows its action buttons (info, upgrade, collect); after
    // 120 s of game time the producers' icons are refreshed without a throw.
    [Fact]
    public void SelectABuildingAndShowItsProduction()
    {
        using (World w = new World())
        {
            Enter(w);
            int id = Build(w, 2020201);
            w.Do("OpMapArea OnSelectBuild " + id);

            Assert.Equal(3, Manager().GetBuildOperateByType(Manager().GetBuildType(20202)).Count);
            Assert.Equal(new Vector3(0, 0, 0), GameObject.Find("FunctionBtn2/FunctionBtn").transform.localPosition);
            Engine.RunFrame(121f);
            Engine.RunFrame();
            Assert.True(Builds().GetGainsNum(id) > 0);
            Assert.True(Manager().BulidObjList[id].GetComponentInChildren<BuildTopInfo>().m_pCanGain.gameObject.activeSelf);
        }
    }

    // A producer synced with a minute of stock (200 a minute): a minute later it holds 400, its
    // stock counted once.
    [Fact]
    public void AProducersStockIsCountedOnce()
    {
        using (World w = new World())
        {
            w.EnterHome("player01", "secret1", "Hero", a =>
            {
                a.Buildings[2] = new gs::GameServer.Building { Id = 2, DefId = 20202, Lv = 1, X = 30, Y = 30, LastGainsTm = w.Server.Now() - 60 };
                a.NextBuildId = 3;
            }, () => Builds().BuildDataMap.Count == 2);
            Engine.RunFrame(61f);
            Assert.Equal(400, Builds().GetGainsNum(2));
        }
    }

    // The selected building's info button opens BulidInfoUI with its level and, for a gold
    // store, a bar of the gold held against the store's capacity from the building table.
    [Fact]
    public void ViewABuildingsInfo()
    {
        using (World w = new World())
        {
            Enter(w);
            int id = Build(w, 3010201);
            w.Do("OpMapArea OnSelectBuild " + id);
            w.Do("FunctionBtn0/FunctionBtn OnClick");

            BuildData.BuildBaseData b = Builds().BuildDataMap[id];
            int max = Client.GetDB().BUILDDATADB.Get(b.i64DefID * 100 + b.iLv).GetInt("MaxStoredGold");
            BulidInfoUI ui = GameObject.Find("BulidInfoUI").GetComponent<BulidInfoUI>();
            Assert.Contains("(" + b.iLv, ui.mTitle.text);
            Assert.Equal(Client.GetMoney() + "/" + max, GameObject.Find("LevelUp_progress_parent3/Num").GetComponent<UILabel>().text);
            Assert.Equal(1500, max);
        }
    }

    // The home map's cranes and clouds (SceneEffectMove, each an Anieffect), and the frames of
    // a gold mine (its row's AnimationFrames) turning over.
    [Fact]
    public void SceneEffectsAndABuildingsFramesRun()
    {
        using (World w = new World())
        {
            Enter(w);
            Assert.Equal(8, GameObject.Find("game/SceneEffect").GetComponentsInChildren<AinEffect>().Length);
            int id = Build(w, 2010201);
            Engine.RunFrame(0.2f);
            Assert.StartsWith("jinkuang_ani", Manager().BulidObjList[id].GetComponent<BaseBuild>().m_gAnimation.renderer.material.mainTexture.name);
        }
    }

    // A drag on the ground moves the main camera against it (100 pixels at the start zoom are
    // 100 * 2 * 945 / 640 world units); past the map's edge MoveCamera.CameraPosReSet holds it.
    [Fact]
    public void PanTheMap()
    {
        using (World w = new World())
        {
            Enter(w);
            Transform cam = Client.GetMainCamera().transform;
            Vector3 start = cam.position;
            w.Do("gameMap OnPress true");
            w.Do("gameMap OnDrag 100,0");
            Assert.Equal(295.3f, (cam.position - start).magnitude, 1);
            Assert.True(cam.position.x < start.x);

            w.Do("gameMap OnDrag 1000,0");
            Vector3 edge = cam.position;
            w.Do("gameMap OnDrag 100,0");
            w.Do("gameMap OnPress false");
            Assert.Equal(0f, (cam.position - edge).magnitude, 1);
        }
    }

    // The zoom slider's drag sets the main camera's orthographic size between MoveCamera's
    // minSize and maxSize.
    [Fact]
    public void ZoomWithTheSlider()
    {
        using (World w = new World())
        {
            Enter(w);
            MoveCamera move = Client.GetMainCamera().GetComponent<MoveCamera>();
            w.Do("Slider OnDrag 200,0");
            Assert.Equal(move.maxSize, Client.GetMainCamera().orthographicSize);
            w.Do("Slider OnDrag -190,0");
            Assert.Equal(move.minSize + 0.05f * (move.maxSize - move.minSize), Client.GetMainCamera().orthographicSize, 2);
        }
    }
}
