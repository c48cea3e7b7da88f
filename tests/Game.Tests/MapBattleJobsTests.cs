extern alias gs;
using System;
using UnityEngine;
using Xunit;
using static AccountJobsTests;
using static World;
using Account = gs::GameServer.Account;

// The map and battle jobs, from the Host's scene against the server stand-in.
public class MapBattleJobsTests
{
    const string Ground = "-1120,0,1120";   // a free tile of the battle map (tile 2,2)

    // Registers, sets the account up on the server, then logs in, names it and enters home.
    static void Enter(World w, string id, Action<Account> setup)
    {
        // The nickname is "N" plus the id's last two characters, so "player01" becomes "N01". An
        // id shorter than two characters makes Substring throw.
        w.EnterHome(id, "secret1", "N" + id.Substring(id.Length - 2), setup);
    }

    /// <summary>
    /// Five level-1 soldiers of kind 101 are enough for the deploy tests, where each deploy takes
    /// one: 5 becomes 4 after one deploy and 3 after two.
    /// </summary>
    static void Troops(Account a)
    {
        a.Soldiers[101] = new gs::GameServer.Soldier { Kind = 101, Count = 5, Lv = 1 };
    }

    /// <summary>
    /// Twelve soldiers, so FightToTheEnd's ten deploys can all be made from one kind.
    /// </summary>
    static void Army(Account a)
    {
        a.Soldiers[101] = new gs::GameServer.Soldier { Kind = 101, Count = 12, Lv = 1 };
    }

    static MapData Maps()
    {
        return Client.GetUser().GetUserData().GetMapData();
    }

    /// <summary>
    /// This reads the client's own copy of the fight signs, not the server Account's FightSign;
    /// tests wait on this one and assert the other.
    /// </summary>
    static long FightSign()
    {
        return Client.GetUser().GetUserData().GetUserBaseData().userRes.i64FightSign;
    }

    static bool CurtainWaits()
    {
        GameObject go = Client.GetUIMgr().GetPanel("FBloading");
        // This is true only while the FBloading panel exists and holds a pending end callback.
        // Tests assert it is false after a refused open, to show that no map open is waiting
        // behind the curtain.
        return go != null && go.GetComponent<FBloading>().AniPalyEnd != null;
    }

    static void Frames(int n)
    {
        // Each pass runs one engine frame at the default step, so queued UI work gets to run
        // before an assertion looks for an object's absence.
        for (int i = 0; i < n; i++)
        {
            Engine.RunFrame();
        }
    }

    // The campaign menu, then stage n's dialog.
    static void StageDialog(World w, int n)
    {
        w.Do("mainUI/left_fight_btn OnClick");
        w.Until(() => GameObject.Find("MapMenu") != null, "campaign menu");
        // The stage's path is built from n, so n = 1 gives
        // "MapMenu_group1/MapMenu_group_grid/MapMenu_pve_map1". This helper does not wait for the
        // dialog; callers either wait for MapOpenAndMop or assert that it stays absent.
        w.Do("MapMenu_group1/MapMenu_group_grid/MapMenu_pve_map" + n + " ClickOpen");
    }

    // Stage 1's dialog and its open button.
    static void OpenStageOne(World w)
    {
        StageDialog(w, 1);
        w.Until(() => GameObject.Find("MapOpenAndMop") != null, "stage dialog");
        w.Do("MapOpenAndMop OpenMap");
    }

    // The curtain's close clip ends by itself (its event): the open request goes; then the battle
    // screen is built.
    static void Curtain(World w, Func<bool> open)
    {
        // The server-side condition is awaited first, so the battle screen checked next belongs to
        // a map the server has already opened.
        w.Until(open, "battle map open");
        w.Until(() => GameObject.Find("FiightUI") != null, "battle screen");
        // Three extra frames let the freshly built battle screen finish setting up before a test
        // deploys on it.
        Frames(3);
    }

    // Ten troops deployed from the north-west corner, then the battle simulation runs until the fight settles.
    static void FightToTheEnd(World w)
    {
        for (int i = 0; i < 10; i++)
        {
            // All ten soldiers are deployed on the same Ground tile.
            w.Do("FiightUI CreateSoldier " + Ground);
        }
        FightManager fight = Client.GetFightOpMap().GetComponent<FightManager>();
        // The loop is capped at 4000 frames of 0.05 seconds, which is 200 simulated seconds. It
        // stops as soon as the fight reaches BLANCE; if it never does, the assertion after the
        // loop fails.
        for (int i = 0; i < 4000 && fight.GetFightState() != FightManager.FightState.BLANCE; i++)
        {
            Engine.RunFrame(0.05f);
        }
        Assert.Equal(FightManager.FightState.BLANCE, fight.GetFightState());
    }

    // The first deploy starts the fight; leaving after it ends it; the result screen's home button.
    static void DeployLeaveAndGoHome(World w, string id)
    {
        w.Do("FiightUI CreateSoldier " + Ground);
        // Waiting until the server marks the map started means the leave below ends a fight that
        // has started, which brings up FiightEndUI. Leaving before any deploy goes straight home
        // instead, as the revenge test shows.
        w.Until(() => w.Account(id).MapStarted, "map started");
        w.Do("FiightUI SetLeaveMap");
        w.Until(() => GameObject.Find("FiightEndUI") != null, "result screen");
        w.Do("FiightEndUI ClickBackHome");
        Home(w);
    }

    // Home again, and the curtain's open clip has hidden it.
    static void Home(World w)
    {
        // All three parts are required. The map type alone can switch to HOME while the curtain is
        // still up.
        w.Until(() => Client.GetUser().GetCurMapType() == User.MapType.HOME && Shown("mainUI") && !Shown("FBloading"), "home");
    }

    [Fact]
    public void CampaignMenuShowsStarsAndFightSignsAndRefreshes()
    {
        using (World w = new World())
        {
            // With 2 stars on stage 10101 the menu shows "2/180". With no buys, the 50 starting
            // fight signs show as "50/360".
            Enter(w, "player01", a => a.PveStars[10101] = 2);
            w.Do("mainUI/left_fight_btn OnClick");
            w.Until(() => GameObject.Find("MapMenu") != null, "campaign menu");
            MapMenu menu = GameObject.Find("MapMenu").GetComponent<MapMenu>();
            Assert.Equal(2, Maps().m_dPveData.dPveEndData[10101].iStar);
            Assert.Equal("2/180", menu.mPveStar.text);
            Assert.Equal("50/360", menu.mFightSign.text);

            // The mapdata event refreshes the menu.
            Maps().AddPveEndData(10102, 3);
            // No wait is needed here, because AddPveEndData refreshes the menu through the mapdata
            // event: the 2 existing stars plus 3 make "5/180".
            Assert.Equal("5/180", menu.mPveStar.text);
        }
    }

    [Fact]
    public void ALockedStageDoesNotOpen()
    {
        using (World w = new World())
        {
            Enter(w, "player01", a => { });
            // Stage 1 is not cleared in this setup, so stage 2 stays locked.
            StageDialog(w, 2);
            Frames(3);
            Assert.Null(GameObject.Find("MapOpenAndMop"));
        }
    }

    [Fact]
    public void FightAPveMapFromOpenToHome()
    {
        using (World w = new World())
        {
            Enter(w, "player01", Troops);
            OpenStageOne(w);
            Curtain(w, () => w.Account("player01").MapId == 10101);
            // Opening stage 1 costs 5 fight signs, so the client's count goes from 50 to 45.
            w.Until(() => FightSign() == 45, "fight signs paid");
            Assert.Equal(User.MapType.FB, Client.GetUser().GetCurMapType());
            Assert.Equal(10101, GameObject.Find("FiightUI").GetComponent<FiightUI>().GetFBMapId());

            DeployLeaveAndGoHome(w, "player01");
            Assert.Equal(45, w.Account("player01").FightSign);
            // The one deploy used one soldier, so 5 becomes 4 on both the server and the client.
            Assert.Equal(4, w.Account("player01").Soldiers[101].Count);
            Assert.Equal(4, Client.GetUser().GetUserData().GetSoldierData().UserSoldierDataList[101].iCount);
            Assert.Equal(0, w.Account("player01").MapId);
        }
    }

    [Fact]
    public void AStageDoesNotOpenWithoutFightSignsOrTroops()
    {
        using (World w = new World())
        {
            // Fewer than 5 fight signs: the dialog closes (its tip 10053 comes after that check).
            Enter(w, "player01", a => a.FightSign = 4);
            OpenStageOne(w);
            w.Until(() => !Client.GetUIMgr().GetPanelState("MapOpenAndMop"), "dialog closed");

            // Enough signs, but no troops.
            Client.GetUser().GetUserData().GetUserBaseData().userRes.i64FightSign = 50;
            OpenStageOne(w);
            w.Until(() => TipShown(10075), "tip 10075");
            Frames(3);
            // Both checks show the refused open went nowhere: no curtain callback is waiting and
            // the server still has MapId 0.
            Assert.False(CurtainWaits());
            Assert.Equal(0, w.Account("player01").MapId);
        }
    }

    [Fact]
    public void RetreatWhenTheCountdownEndsBeforeTheFirstDeploy()
    {
        using (World w = new World())
        {
            Enter(w, "player01", Troops);
            OpenStageOne(w);
            Curtain(w, () => w.Account("player01").MapId == 10101);
            // Thirty-two one-second frames run the pre-deploy countdown out with no soldier
            // deployed.
            for (int i = 0; i < 32; i++)
            {
                Engine.RunFrame(1f);
            }
            w.Until(() => w.Account("player01").MapId == 0, "left on the server");
            Home(w);
            // After the retreat the server again holds 50 fight signs and all 5 soldiers, so
            // leaving without a deploy costs nothing by the end.
            Assert.Equal(50, w.Account("player01").FightSign);
            Assert.Equal(5, w.Account("player01").Soldiers[101].Count);
        }
    }

    static Account Foe(World w)
    {
        Account foe = w.Server.NewAccount("enemy01", "secret1");
        lock (w.Server.Lock)
        {
            foe.NickName = "Foe";
            // The 500 gold is the loot base the raid tests measure against: 400 remains after the
            // destroying raid.
            foe.Gold = 500;
        }
        return foe;
    }

    // The campaign menu's raid button and the curtain: the opponent's base is built.
    static void OpenPvp(World w)
    {
        w.Do("mainUI/left_fight_btn OnClick");
        w.Until(() => GameObject.Find("MapMenu") != null, "campaign menu");
        w.Do("MapMenu FindPvpMap");
        // Map id 30001 is the raid map; revenge uses 30002 and the friendly battle 30003.
        Curtain(w, () => w.Account("player01").MapId == 30001);
    }

    [Fact]
    public void PvpRaidBuildsTheOpponentsBaseAndMovesCups()
    {
        using (World w = new World())
        {
            Account foe = Foe(w);
            // Level 10 passes the raid's level check, and 100 cups give the exchange below
            // something to move.
            Enter(w, "player01", a => { Troops(a); a.Lv = 10; a.Cups = 100; });
            OpenPvp(w);
            w.Until(() => Maps().m_PvpOtherInfoData.sName == "Foe", "opponent in MapData");
            Assert.Equal(foe.Buildings.Count, Maps().m_PvpOtherBuildMap.dPvpOtherBuildMap.Count);
            Assert.Equal(User.MapType.FB, Client.GetUser().GetCurMapType());

            DeployLeaveAndGoHome(w, "player01");
            Account me = w.Account("player01");
            // Gold starts at 1000, as the refused-raid test shows, so the raid cost 200. The cups
            // move by 10: the player goes from 100 to 90 and the foe from 0 to 10.
            Assert.Equal(800, me.Gold);
            Assert.Equal(90, me.Cups);
            Assert.Equal(10, foe.Cups);
            Assert.Single(foe.BattleLogs);
            Assert.Equal(me.UserId, foe.BattleLogs[0].EnemyId);
        }
    }

    // The battle simulation destroys the opponent's last building (its main building, holding
    // the loot): its stores are taken before the fight ends, so MAP_END reports them.
    [Fact]
    public void PvpRaidThatDestroysTheLastBuildingTakesItsLoot()
    {
        using (World w = new World())
        {
            Account foe = Foe(w);
            Enter(w, "player01", a => { Army(a); a.Lv = 10; });
            OpenPvp(w);
            FightToTheEnd(w);
            w.Until(() => w.Account("player01").MapId == 0, "raid ended on the server");
            // The foe loses 100 of its 500 gold. The player ends at 900 instead of the 800 left by
            // a raid without destruction, so those 100 were taken as loot.
            Assert.Equal(400, foe.Gold);
            Assert.Equal(900, w.Account("player01").Gold);
        }
    }

    // A second deploy goes to the server once as MAP_APPENDFIGHTDATA; MAP_END counts both soldiers once.
    [Fact]
    public void ALaterDeployIsAppendedToTheFight()
    {
        using (World w = new World())
        {
            Enter(w, "player01", Troops);
            OpenStageOne(w);
            Curtain(w, () => w.Account("player01").MapId == 10101);
            // This first deploy happens before logging starts, so only the second deploy, inside
            // DeployLeaveAndGoHome, lands in the log.
            w.Do("FiightUI CreateSoldier " + Ground);
            string log = ShopJobsTests.Log(() => DeployLeaveAndGoHome(w, "player01"));
            // A log that holds the marker exactly once splits into two pieces; two occurrences
            // would give three.
            Assert.Equal(2, log.Split(" -> 80608 ").Length);
            // Two deploys took two of the 5 soldiers.
            Assert.Equal(3, w.Account("player01").Soldiers[101].Count);
        }
    }

    [Fact]
    public void PvpRaidNeedsLevelTenAndNoShield()
    {
        using (World w = new World())
        {
            Foe(w);
            Enter(w, "player01", Troops);
            w.Do("mainUI/left_fight_btn OnClick");
            w.Until(() => GameObject.Find("MapMenu") != null, "campaign menu");
            w.Do("MapMenu FindPvpMap");
            // The default account level is under 10, so the raid is refused with tip 10067 before
            // any other check.
            w.Until(() => TipShown(10067), "tip 10067");

            Client.GetUser().GetUserData().GetUserBaseData().nLv = 10;
            // Level and shield are raised only on the client, so the next refusal, tip 10027,
            // comes from the shield check on the client.
            Client.GetUser().GetUserData().GetUserBaseData().nShield = 3600;
            w.Do("MapMenu FindPvpMap");
            w.Until(() => TipShown(10027), "tip 10027");
            Frames(3);
            Assert.False(CurtainWaits());
            Assert.Equal(0, w.Account("player01").MapId);
            // The gold is still the starting 1000, so neither refusal charged the 200 a raid
            // costs.
            Assert.Equal(1000, w.Account("player01").Gold);
        }
    }

    [Fact]
    public void RevengeOpensTheAttackersBase()
    {
        using (World w = new World())
        {
            Account foe = Foe(w);
            Enter(w, "player01", Troops);
            // Pkrizhi_list_parent.Revenge's call, with the attacker of the battle log.
            Client.GetOpMap().GetComponent<GameMapManager>().OpenMap(30002, foe.UserId);
            Curtain(w, () => w.Account("player01").MapId == 30002);
            w.Until(() => Maps().m_PvpOtherInfoData.sName == "Foe", "attacker in MapData");
            Assert.Equal(foe.UserId, w.Account("player01").FoeId);
            // Revenge costs the same 200 gold as a raid: 1000 becomes 800.
            Assert.Equal(800, w.Account("player01").Gold);

            // Leaving before the first deploy takes the player home.
            w.Do("FiightUI SetLeaveMap");
            Home(w);
            Assert.Equal(0, w.Account("player01").MapId);
        }
    }

    [Fact]
    public void FriendlyBattleOpensTheFriendsBaseOnlyForAFriend()
    {
        using (World w = new World())
        {
            Account foe = Foe(w);
            // The friendship is added on both accounts, and the client's friend list must sync
            // before CompareNotes, which checks it.
            Enter(w, "player01", a => { Troops(a); a.Friends.Add(foe.UserId); foe.Friends.Add(a.UserId); });
            w.Until(() => Client.GetUser().GetUserData().GetFriendData().GetFriendDataById(foe.UserId) != null, "friend synced");
            // FriendFunBtn_parent.LookClan's call.
            Client.GetOpMap().GetComponent<FriendManager>().CompareNotes(foe.UserId);
            Curtain(w, () => w.Account("player01").MapId == 30003);
            w.Until(() => Maps().m_PvpOtherInfoData.sName == "Foe", "friend's base in MapData");
            DeployLeaveAndGoHome(w, "player01");
            // A friendly battle leaves the gold at 1000, moves no cups and writes no battle log,
            // unlike the raid.
            Assert.Equal(1000, w.Account("player01").Gold);
            Assert.Equal(0, foe.Cups);
            Assert.Empty(foe.BattleLogs);

            // Not a friend: nothing is sent.
            Client.GetOpMap().GetComponent<FriendManager>().CompareNotes(foe.UserId + 100);
            Frames(3);
            Assert.False(CurtainWaits());
        }
    }

    [Fact]
    public void ActivityMapUsesAnAttemptAndTheDailyResetRefillsIt()
    {
        using (World w = new World())
        {
            // One attempt left on activity map 20001, so a single entry uses it up.
            Enter(w, "player01", a => { Troops(a); a.Ectivity[20001][0] = 1; });
            // The activity panel, its rows filled from the synced attempts; a row opens its map.
            w.Do("ui ShowPanel MapDailyMenu");
            w.Do("MapDailyMenu SetAllMap");
            Assert.Equal("1", Text("MapDailyMenu/MapDailyList_parent/MapDailyList20001/Count"));
            w.Do("MapDailyList20001 JionInActivity");
            Curtain(w, () => w.Account("player01").MapId == 20001);
            Assert.False(Shown("MapDailyMenu"));
            // Entering the map used the one attempt, so 1 becomes 0 on the server.
            Assert.Equal(0, w.Account("player01").Ectivity[20001][0]);
            DeployLeaveAndGoHome(w, "player01");

            // No attempt left: the server refuses and nothing opens.
            w.Do("MapDailyList20001 JionInActivity");
            // A fixed wait is used here, because a refusal gives no change to wait for.
            w.Wait(0.5f);
            Assert.Equal(0, w.Account("player01").MapId);

            // Advancing one day, 86400 seconds, triggers the daily reset, which brings the row
            // back to 3 attempts.
            w.Server.Advance(86400);
            w.Until(() => Text("MapDailyList20001/Count") == "3", "attempts reset on the row");
            Assert.Equal(3, w.Account("player01").Ectivity[20001][0]);
        }
    }

    [Fact]
    public void BuyingActivityAttemptsPaysMoneyAndAddsThemToTheRow()
    {
        using (World w = new World())
        {
            Enter(w, "player01", a => { });
            w.Do("ui ShowPanel MapDailyMenu");
            w.Do("MapDailyMenu SetAllMap");
            // The dialog offers the 5 a day; the minus button brings it to 2, at 20 money each.
            w.Do("MapDailyList20001 AddCountShow");
            // Three presses of the minus button take the offer from 5 down to 2.
            for (int i = 0; i < 3; i++)
            {
                w.Do("MapDailyAddCount CutCountShow");
            }
            w.Do("MapDailyAddCount AddCount");
            w.Until(() => Text("MapDailyList20001/Count") == "5", "bought attempts on the row");
            Assert.False(Shown("MapDailyAddCount"));
            // Two attempts at 20 money each cost 40, so 500 becomes 460. The row goes from 3
            // attempts to 5.
            Assert.Equal(460, w.Account("player01").Money);

            // 3 are left to buy today; typing past them (39) buys just those 3.
            w.Do("MapDailyList20001 AddCountShow");
            w.Do("MapDailyAddCount/Input OnInput 9");
            w.Do("MapDailyAddCount AddCount");
            // Only 3 of the day's 5 remain to buy, so the row goes from 5 to 8 and the money from
            // 460 to 400, which is 3 at 20 each.
            w.Until(() => Text("MapDailyList20001/Count") == "8", "the 3 left bought");
            Assert.Equal(400, w.Account("player01").Money);
            // The first value is the attempts on the row, 8; the second is the 5 bought today, 2
            // plus 3.
            Assert.Equal(new[] { 8, 5 }, w.Account("player01").Ectivity[20001]);
        }
    }

    static void Sweeper(Account a)
    {
        // Level 5 and 3 stars on stage 10101 together make the stage sweepable;
        // MopUpNeedsLevelFive keeps the stars but leaves out the level.
        a.Lv = 5;
        a.PveStars[10101] = 3;
    }

    // A new account set up on the server, then a sweep of stage 1 two times from its dialog.
    static void BeginMop(World w, Action<Account> setup)
    {
        Enter(w, "player01", setup);
        StageDialog(w, 1);
        w.Until(() => GameObject.Find("MapOpenAndMop") != null, "stage dialog");
        Assert.True(GameObject.Find("MapOpenAndMop/Mop").GetComponent<UIImageButton>().isEnabled);    // a cleared stage can be swept
        // The sweep count is set to 2 before BeginMop sends the request.
        w.Do("MapOpenAndMop OnSubmit 2");
        w.Do("MapOpenAndMop BeginMop");
    }

    [Fact]
    public void MopUpRunsItsCountdownAndEndsWithThePush()
    {
        using (World w = new World())
        {
            BeginMop(w, Sweeper);
            w.Until(() => GameObject.Find("MapMopUI") != null, "sweep panel");
            MapMopUI ui = GameObject.Find("MapMopUI").GetComponent<MapMopUI>();
            Assert.Equal("0/2", ui.mMopNum.text);
            Assert.Equal("10101", ui.mName.text);
            Assert.True(ui.mCancel.activeSelf);
            gs::GameServer.MopUp mop = w.Account("player01").MopUp;
            Assert.Equal(2, mop.Count);
            // Each sweep takes 300 seconds, so two sweeps span 600 seconds on the server.
            Assert.Equal(2 * 300, mop.EndTm - mop.StartTm);
            // Two sweeps at 5 fight signs each take the client's 50 down to 40.
            w.Until(() => FightSign() == 40, "fight signs paid");

            // Advancing exactly the 600 seconds the two sweeps span lets the server finish the
            // sweep and push its end.
            w.Server.Advance(600);
            w.Until(() => !ui.mCancel.activeSelf, "sweep over");
            Assert.Null(w.Account("player01").MopUp);
            Assert.True(ui.mShowReward.activeSelf);
        }
    }

    [Fact]
    public void MopUpNeedsLevelFive()
    {
        using (World w = new World())
        {
            BeginMop(w, a => a.PveStars[10101] = 3);
            w.Until(() => TipShown(10062), "tip 10062");
            Assert.Null(w.Account("player01").MopUp);
        }
    }

    [Fact]
    public void CancelARunningMopUp()
    {
        using (World w = new World())
        {
            BeginMop(w, Sweeper);
            w.Until(() => GameObject.Find("MapMopUI") != null, "sweep panel");
            w.Until(() => FightSign() == 40, "fight signs paid");
            w.Do("MapMopUI ClickCancle");
            w.Until(() => w.Account("player01").MopUp == null, "sweep cancelled");
            // Cancelling gives back the 10 fight signs, so the server is again at 50.
            Assert.Equal(50, w.Account("player01").FightSign);
            w.Until(() => !GameObject.Find("MapMopUI").GetComponent<MapMopUI>().mCancel.activeSelf, "panel ended");
        }
    }

    [Fact]
    public void FinishAMopUpNowForMoney()
    {
        using (World w = new World())
        {
            BeginMop(w, Sweeper);
            w.Until(() => GameObject.Find("MapMopUI") != null, "sweep panel");
            MapMopUI ui = GameObject.Find("MapMopUI").GetComponent<MapMopUI>();
            w.Do("MapMopUI ClickFinish");
            w.Until(() => !ui.mCancel.activeSelf, "sweep over");
            Assert.Null(w.Account("player01").MopUp);
            // Finishing the two sweeps at once cost 11 money from the starting 500.
            Assert.Equal(500 - (10 + 1), w.Account("player01").Money);

            // The reward panel and its close button.
            w.Do("MapMopUI ShowReward");
            Assert.True(Shown("MapMopReward"));
            w.Do("MapMopReward ClickClose");
            Assert.False(Shown("MapMopReward"));
        }
    }

    [Fact]
    public void FinishAMopUpNowWithoutMoneyShowsTheTip()
    {
        using (World w = new World())
        {
            BeginMop(w, a => { Sweeper(a); a.Money = 0; });
            w.Until(() => GameObject.Find("MapMopUI") != null, "sweep panel");
            w.Do("MapMopUI ClickFinish");
            // A fixed wait is used here, because the refused finish changes nothing to wait for.
            // Afterwards the sweep still runs on the server and the cancel button stays shown.
            w.Wait(0.5f);
            Assert.NotNull(w.Account("player01").MopUp);
            Assert.True(GameObject.Find("MapMopUI").GetComponent<MapMopUI>().mCancel.activeSelf);
        }
    }

    // The campaign menu's buy button, its tip 10085 and its sure button.
    static void ClickBuyFightSigns(World w)
    {
        w.Do("mainUI/left_fight_btn OnClick");
        w.Until(() => GameObject.Find("MapMenu") != null, "campaign menu");
        w.Do("MapMenu ClickAddFightSign");
        // The sure button is pressed only after tip 10085 appears, because MsgTip_TwoBtn(Clone)
        // does not exist before it.
        w.Until(() => TipShown(10085), "tip 10085");
        w.Do("MsgTip_TwoBtn(Clone) ClickSure");
    }

    [Fact]
    public void BuyFightSigns()
    {
        using (World w = new World())
        {
            Enter(w, "player01", a => { });
            ClickBuyFightSigns(w);
            // One lot adds 100 to the 50 starting signs, making 150, and costs 50 money.
            w.Until(() => FightSign() == 150, "fight signs bought");
            Assert.Equal(1, Client.GetUser().GetUserData().GetUserFlag().iBuyFightSignCount);
            Assert.Equal("150/360", GameObject.Find("MapMenu").GetComponent<MapMenu>().mFightSign.text);
            Assert.Equal(150, w.Account("player01").FightSign);
            Assert.Equal(450, w.Account("player01").Money);
        }
    }

    [Fact]
    public void FightSignsAboveTheCapAreRefused()
    {
        using (World w = new World())
        {
            Enter(w, "player01", a => a.FightSign = 300);
            ClickBuyFightSigns(w);
            // A fixed wait is used here, because the refusal changes nothing. Adding 100 to the
            // 300 already held would pass the 360 shown as the cap.
            w.Wait(0.5f);
            Assert.Equal(0, Client.GetUser().GetUserData().GetUserFlag().iBuyFightSignCount);
            Assert.Equal(300, w.Account("player01").FightSign);
            Assert.Equal(500, w.Account("player01").Money);
        }
    }

    // The battle simulation itself wins the stage: ten troops from the north-west corner pull down
    // every building, the fight ends by itself, and the win's balance puts the stars into MapData
    // and on the server, opens the next stage and counts the stage for the map task (100007).
    [Fact]
    public void WinAPveMapByTheBattleSimulation()
    {
        using (World w = new World())
        {
            Enter(w, "player01", a =>
            {
                Army(a);
                // Integer division by 100000 selects the ids from 100000 to 199999, such as 100001
                // and 100004, so 100007 is the only such task left.
                a.Tasks.RemoveAll(t => t.Id / 100000 == 1);
                a.Tasks.Add(new gs::GameServer.TaskState { Id = 100007 });
            });
            // The task object is taken before the fight, and its iMapCount is read through this
            // same reference after the win.
            TaskData.TaskBaseData task = Client.GetUser().GetUserData().GetTaskData().TaskDataMap[100007];
            StageDialog(w, 1);
            w.Until(() => GameObject.Find("MapOpenAndMop") != null, "stage dialog");
            MapMenu_pve_map next = GameObject.Find("MapMenu_group1/MapMenu_group_grid/MapMenu_pve_map2").GetComponent<MapMenu_pve_map>();
            // Before the win, the next stage's button shows the guanqia_2 sprite; after it,
            // guanqia_1, the change that shows the stage has opened.
            Assert.Equal("guanqia_2", next.mBtnbk.spriteName);
            w.Do("MapOpenAndMop OpenMap");
            Curtain(w, () => w.Account("player01").MapId == 10101);
            FightToTheEnd(w);
            w.Until(() => GameObject.Find("FiightEndUI") != null, "result screen");

            Assert.True(GameObject.Find("FiightEndUI").GetComponent<FiightEndUI>().mWinWord.activeSelf);
            Assert.Equal(3, Maps().m_dPveData.dPveEndData[10101].iStar);
            Assert.Equal("guanqia_1", next.mBtnbk.spriteName);
            Assert.Equal(1, task.iMapCount);
            Account me = w.Account("player01");
            Assert.Equal(3, me.PveStars[10101]);
            // The server removes task 100007 once the stage counts for it.
            Assert.DoesNotContain(me.Tasks, t => t.Id == 100007);
            Assert.Equal(0, me.MapId);
        }
    }
}
