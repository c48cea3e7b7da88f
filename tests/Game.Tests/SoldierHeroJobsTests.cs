/*
 * Drives the barracks, laboratory and hero-altar screens through World against the server,
 * comparing the client's soldier and hero data with the server's Account after each action.
 * EnterBase places four level-1 buildings, plus whatever a test's setup adds, on the account
 * before the first login, then waits until the client holds five buildings. Function selects a
 * building and presses one of its function buttons; every screen here is opened that way, and
 * OpenCallHero, OpenChange and OpenHeroUI build on it. Most successes are paired with a refusal
 * showing that neither side changed.
 */
extern alias gs;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static World;
using Account = gs::GameServer.Account;
using Building = gs::GameServer.Building;
using Equip = gs::GameServer.Equip;
using Hero = gs::GameServer.Hero;
using RecruitSlot = gs::GameServer.RecruitSlot;

// The soldier and hero jobs, from the Host's scene against the server stand-in.
public class SoldierHeroJobsTests
{
    /// <summary>
    /// These are building ids on the account. Barracks also keys the client's training queues and
    /// the server's Training map.
    /// </summary>
    const int Barracks = 2, Camp = 3, Lab = 4, Altar = 5;

    // A new account with a barracks, an army camp, a laboratory and a hero altar (level 1), set
    // on the server before the first login, then its home base.
    static void EnterBase(World w, Action<Account> setup)
    {
        // The first lambda fills the account before login, so the client first sees these
        // buildings in its sync. The last lambda is the condition to wait for: the four buildings
        // added here plus the one a new account holds.
        w.EnterHome("player01", "secret1", "Hero", a =>
        {
            Add(a, Barracks, 40101, 2, 2);
            Add(a, Camp, 80101, 2, 10);
            Add(a, Lab, 50101, 10, 2);
            Add(a, Altar, 60101, 10, 10);
            // setup runs after the four buildings are in place, so it can change or add to them.
            if (setup != null)
            {
                setup(a);
            }
        }, () => Data().GetBulidData().BuildDataMap.Count == 5);
    }

    static void Add(Account a, int id, long defId, int x, int y)
    {
        // Assigning by key replaces a building with the same id instead of adding a second one.
        a.Buildings[id] = new Building { Id = id, DefId = defId, Lv = 1, X = x, Y = y };
        // Keeps the account's next building id past every id placed here; after Altar (5) it is at
        // least 6.
        a.NextBuildId = Math.Max(a.NextBuildId, id + 1);
    }

    // A hero of definition 1001 (skill 11, four equipment slots at level 1) at the given level.
    static void AddHero(Account a, int lv)
    {
        // Hero id 1 is the key the tests use with HeroMap and Account.Heroes.
        Hero h = new Hero { Id = 1, DefId = 1001, Lv = lv, Quality = 201 };
        h.Skills[11] = 1;
        for (int slot = 1; slot <= 4; ++slot)
        {
            h.Equips[slot] = new Equip { Slot = slot };
        }
        a.Heroes[1] = h;
        // Set to 2 because id 1 is now taken.
        a.NextHeroId = 2;
    }

    // The recruit offers 1001, 1002, 1003 (prices 1000, 3000, 8000 feats).
    static void Offers(Account a)
    {
        // The list is cleared first so the three offers sit in slots 0, 1 and 2 in this order.
        a.Recruits.Clear();
        foreach (int def in new int[] { 1001, 1002, 1003 })
        {
            a.Recruits.Add(new RecruitSlot { DefId = def });
        }
    }

    static SoldierData Soldiers()
    {
        return Data().GetSoldierData();
    }

    // The building's function button: select it as a tap would, then press button i.
    static void Function(World w, int buildId, int i)
    {
        // The building is selected first, as a tap would, so that the function buttons on screen
        // are this building's.
        w.Do("OpMapArea OnSelectBuild " + buildId);
        w.Do("FunctionBtn" + i + "/FunctionBtn OnClick");
    }

    // A tap on a soldier button: press and release (a press held longer repeats, NGUI's long press).
    static void Press(World w, string path)
    {
        w.Do(path + " OnPress true");
        w.Do(path + " OnPress false");
    }

    static int Queued(long kind)
    {
        Dictionary<long, SoldierData.CreatSoldierData> list;
        SoldierData.CreatSoldierData c;
        // Returns 0 when the barracks has no queue or its queue has no entry for kind, so an
        // emptied queue and an unused one read alike.
        return Soldiers().AllCreatSoldierList.TryGetValue(Barracks, out list) && list.TryGetValue(kind, out c) ? c.iNum : 0;
    }

    static int Trained(long kind)
    {
        SoldierData.UserSoldier s;
        // Returns 0 when the client has no entry for kind.
        return Soldiers().UserSoldierDataList.TryGetValue(kind, out s) ? s.iCount : 0;
    }

    [Fact]
    public void TrainSoldiersUntilTheServerFinishesThem()
    {
        using (World w = new World())
        {
            EnterBase(w, null);
            // Two presses queue two infantry (kind 101) at 25 elixir each, so the server's 1000
            // elixir drops to 950.
            TrainTwo(w);
            Assert.Equal(2, w.Account("player01").Training[Barracks].Items[0].Count);
            Assert.Equal(1000 - 2 * 25, w.Account("player01").Elixir);
            // This advances the server's clock by 20 instead of waiting in real time, which is
            // enough for the first infantry to finish.
            w.Server.Advance(20);
            w.Until(() => Trained(101) == 1, "first infantry trained (CREATEOVER)");
            Assert.Equal(1, w.Account("player01").Soldiers[101].Count);
        }
    }

    // Training that spends the last elixir leaves none in the stores' counts.
    [Fact]
    public void SpendingTheLastElixirEmptiesTheStores()
    {
        using (World w = new World())
        {
            // 50 elixir pays for exactly two infantry, so training both leaves 0.
            EnterBase(w, a => a.Elixir = 50);
            TrainTwo(w);
            w.Until(() => Data().GetUserBaseData().userRes.i64Elixir == 0, "elixir spent");
            // The store building's shown amount must reach 0 too, not only the player's total.
            Assert.Equal(0, Client.GetUser().GetUserResInBuild(User.StoreResName.ELIXIR, 1).m_iCurResCount);
        }
    }

    static void Sure(World w, string what)
    {
        // ClickSure can only go to a tip that exists, so this waits for it first; the what text
        // names the wait if it times out.
        w.Until(() => GameObject.Find("MsgTip_TwoBtn(Clone)") != null, what);
        w.Do("MsgTip_TwoBtn(Clone) ClickSure");
    }

    static bool TipShown()
    {
        // Any of the three tip kinds counts.
        return GameObject.Find("MsgTip_TwoBtn(Clone)") != null || GameObject.Find("MsgTip_OneBtn(Clone)") != null
            || GameObject.Find("MsgTip_NoWindow(Clone)") != null;
    }

    static Account Acc(World w)
    {
        return w.Account("player01");
    }

    static void TrainTwo(World w)
    {
        Function(w, Barracks, 2);
        // The barracks screen is built after the click, so the soldier button is waited for before
        // it is pressed.
        w.Until(() => GameObject.Find("SoldierList10101") != null, "barracks screen lists infantry");
        Press(w, "SoldierList10101");
        Press(w, "SoldierList10101");
        w.Until(() => Queued(101) == 2, "two infantry queued");
    }

    [Fact]
    public void NotEnoughElixirShowsTheTipAndTrainsNothing()
    {
        using (World w = new World())
        {
            // 10 elixir is under one infantry's 25, so the first press is refused.
            EnterBase(w, a => a.Elixir = 10);
            Function(w, Barracks, 2);
            w.Until(() => GameObject.Find("SoldierList10101") != null, "barracks screen");
            Press(w, "SoldierList10101");
            w.Until(() => GameObject.Find("MsgTip_TwoBtn(Clone)") != null, "elixir tip 10002");
            // A refusal changes nothing that could be waited for, so a fixed pause lets any stray
            // request arrive before the checks.
            w.Wait(0.3f);
            Assert.Equal(0, Queued(101));
            Assert.Empty(Acc(w).Training);
            Assert.Equal(10, Acc(w).Elixir);
        }
    }

    [Fact]
    public void CancelOneSoldierInTraining()
    {
        using (World w = new World())
        {
            EnterBase(w, null);
            TrainTwo(w);
            // Cut needs a mouse down before the mouse up; the next test shows that an up alone
            // cancels nothing.
            w.Do("BulidSoldIer_BulidList101/Cut MyOnMouseDown");
            w.Do("BulidSoldIer_BulidList101/Cut MyOnMouseUp");
            w.Until(() => Queued(101) == 1, "one infantry left in the queue");
            Assert.Equal(1, Acc(w).Training[Barracks].Items[0].Count);
            // Cancelling one infantry refunds its 25 elixir: 1000 - 50 + 25.
            Assert.Equal(1000 - 25, Acc(w).Elixir);
        }
    }

    [Fact]
    public void ReleaseWithoutAPressCancelsNothing()
    {
        using (World w = new World())
        {
            EnterBase(w, null);
            TrainTwo(w);
            w.Do("BulidSoldIer_BulidList101/Cut MyOnMouseUp");
            w.Wait(0.3f);
            Assert.Equal(2, Queued(101));
            Assert.Equal(2, Acc(w).Training[Barracks].Items[0].Count);
        }
    }

    [Fact]
    public void FinishTrainingNowForMoney()
    {
        using (World w = new World())
        {
            EnterBase(w, null);
            TrainTwo(w);
            w.Do("BulidSoldier/FastBtn OnClick");
            // The finish-now button asks for confirmation; the two-button tip must be accepted
            // before the request goes out.
            Sure(w, "tip 10057");
            w.Until(() => Trained(101) == 2, "both infantry trained at once");
            w.Until(() => Queued(101) == 0, "queue cleared");
            Assert.Empty(Acc(w).Training[Barracks].Items);
            Assert.Equal(2, Acc(w).Soldiers[101].Count);
            // Only the drop below 500 money is checked, not the exact price.
            Assert.True(Acc(w).Money < 500);
        }
    }

    [Fact]
    public void WithoutMoneyTheQueueStays()
    {
        using (World w = new World())
        {
            // With no money, the finish is refused after confirmation and both infantry stay
            // queued.
            EnterBase(w, a => a.Money = 0);
            TrainTwo(w);
            w.Do("BulidSoldier/FastBtn OnClick");
            Sure(w, "tip 10057");
            w.Wait(0.5f);
            Assert.Equal(2, Queued(101));
            Assert.Equal(0, Trained(101));
            Assert.Equal(2, Acc(w).Training[Barracks].Items[0].Count);
        }
    }

    [Fact]
    public void UpgradeInfantryInTheLaboratory()
    {
        using (World w = new World())
        {
            EnterBase(w, null);
            Function(w, Lab, 2);
            // List entry 0 of the laboratory is infantry (101), as the level checks below confirm.
            w.Until(() => GameObject.Find("SoldierLevelUp/SoldierList_grid/SoldierList0") != null, "laboratory lists infantry");
            Press(w, "SoldierLevelUp/SoldierList_grid/SoldierList0");
            w.Until(() => GameObject.Find("SoldierInfoOfBulid/SoldierInfoOfBulid_btn") != null, "infantry details with the upgrade button");
            w.Do("SoldierInfoOfBulid/SoldierInfoOfBulid_btn OnClick");
            w.Until(() => Soldiers().GetSoldierLvById(101) == 2, "infantry level 2");
            Assert.Equal(2, Acc(w).Soldiers[101].Lv);
            // The upgrade costs 500 elixir on the server and starts a research queue of Type 2
            // whose end is still ahead of the server's clock.
            Assert.Equal(500, Acc(w).ElixirSpent);
            w.Until(() => Acc(w).Queues.Exists(q => q.Type == 2 && q.EndTm > w.Server.Now()), "research queue runs");
        }
    }

    [Fact]
    public void NotEnoughElixirSendsNoUpgrade()
    {
        using (World w = new World())
        {
            // 100 elixir is under the upgrade's 500, so the tip appears and the server records no
            // soldier 101 at all.
            EnterBase(w, a => a.Elixir = 100);
            Function(w, Lab, 2);
            w.Until(() => GameObject.Find("SoldierLevelUp/SoldierList_grid/SoldierList0") != null, "laboratory lists infantry");
            Press(w, "SoldierLevelUp/SoldierList_grid/SoldierList0");
            w.Until(() => GameObject.Find("SoldierInfoOfBulid/SoldierInfoOfBulid_btn") != null, "details");
            w.Do("SoldierInfoOfBulid/SoldierInfoOfBulid_btn OnClick");
            w.Until(() => GameObject.Find("MsgTip_TwoBtn(Clone)") != null, "elixir tip 10002");
            w.Wait(0.3f);
            Assert.Equal(1, Soldiers().GetSoldierLvById(101));
            Assert.False(Acc(w).Soldiers.ContainsKey(101));
            Assert.Equal(100, Acc(w).Elixir);
        }
    }

    [Fact]
    public void SoldierInfoShowsTheCharactersrRow()
    {
        using (World w = new World())
        {
            EnterBase(w, null);
            Function(w, Barracks, 2);
            w.Until(() => GameObject.Find("SoldierList10101") != null, "barracks screen");
            // ClickShowInfo opens the details without pressing the soldier, so nothing is queued.
            w.Do("SoldierList10101 ClickShowInfo");
            w.Until(() => GameObject.Find("SoldierInfoOfBulid") != null, "details");
            GameObject info = GameObject.Find("SoldierInfoOfBulid");
            UnityXmlNote row = Client.GetDB().CHARACTERSR.Get(10101);
            // Time, cool time and hit points come from CHARACTERSR row 10101, and both times use
            // the screen's own formatting.
            Assert.Equal(Client.GetTimeShowType(row.GetInt("TrainingTime"), true), info.transform.FindChild("Time").GetComponent<UILabel>().text);
            Assert.Equal(Client.GetTimeShowType(row.GetInt("UpgradeTimeH"), true), info.transform.FindChild("CoolTime").GetComponent<UILabel>().text);
            Assert.Equal(row.GetInt("Hitpoints").ToString(), info.transform.FindChild("Hp").GetComponent<UILabel>().text);
            // When opened from the barracks, the details hide the upgrade button.
            Assert.False(info.transform.FindChild("SoldierInfoOfBulid_btn").gameObject.activeSelf);
        }
    }

    static HeroData Heroes()
    {
        return Data().GetHeroData();
    }

    static Dictionary<int, HeroData.HeroInfoData> HeroMap()
    {
        return Heroes().m_HeroAllData.dHeroInfoDataMap.dHeroInfoData;
    }

    static HeroData.HeroBaseSaveData Base()
    {
        return Heroes().m_HeroAllData.dHeroBaseInfoData.dHeroBaseSaveData;
    }

    static void OpenCallHero(World w)
    {
        // Function button 3 of the hero altar opens the recruit screen.
        Function(w, Altar, 3);
        w.Until(() => GameObject.Find("CallHeroUI/CallHero_hero1") != null, "recruit screen");
    }

    [Fact]
    public void HireARecruit()
    {
        using (World w = new World())
        {
            EnterBase(w, Offers);
            OpenCallHero(w);
            w.Do("CallHeroUI/CallHero_hero1 ClickCall");
            w.Until(() => HeroMap().Count == 1, "hero hired");
            // The server chooses the new hero's id, so the id is read from the account before the
            // client's map is looked up.
            Assert.Equal(1001, HeroMap()[Acc(w).Heroes.Keys.First()].dSaveData.iDefID);
            // CallHero_hero1 is slot 0, and hiring marks that slot as employed.
            Assert.Equal(1, Base().dHeroUpdateQueueData.dHeroUpdateQueueDataMap[0].iEmploy);
            Assert.Equal(3000 - 1000, Acc(w).Feats);
            // 3000 feats less the 1000 price leaves 2000, and the client's resource total must
            // follow.
            w.Until(() => Client.GetResource() == 2000, "feats pushed");
        }
    }

    [Fact]
    public void NotEnoughFeatsShowsTheTipAndHiresNobody()
    {
        using (World w = new World())
        {
            EnterBase(w, Offers);
            OpenCallHero(w);
            // hero3 costs 8000, more than the 3000 feats the account starts with.
            w.Do("CallHeroUI/CallHero_hero3 ClickCall");
            w.Until(() => GameObject.Find("MsgTip_TwoBtn(Clone)") != null, "feats tip 10073");
            w.Wait(0.3f);
            Assert.Empty(HeroMap());
            Assert.Empty(Acc(w).Heroes);
            Assert.Equal(3000, Acc(w).Feats);
        }
    }

    [Fact]
    public void RefreshTheRecruitList()
    {
        using (World w = new World())
        {
            // Slot 0 starts employed, so the new list shows up when that slot reads free again.
            EnterBase(w, a => { a.Feats = 5000; Offers(a); a.Recruits[0].Employed = 1; });
            OpenCallHero(w);
            w.Do("CallHeroUI ClickReset");
            // The refresh costs 2000 feats: 5000 down to 3000.
            w.Until(() => Acc(w).Feats == 3000, "refresh paid");
            w.Until(() => Base().dHeroUpdateQueueData.dHeroUpdateQueueDataMap[0].iEmploy == 0, "new list arrived");
            for (int i = 0; i < 3; ++i)
            {
                // Each client slot must hold the def id the server now offers in the same slot.
                Assert.Equal(Acc(w).Recruits[i].DefId, Base().dHeroUpdateQueueData.dHeroUpdateQueueDataMap[i].iDefID);
            }
            Assert.True(Heroes().m_HeroAllData.iHeroResetTime > 3500);
        }
    }

    [Fact]
    public void NotEnoughFeatsKeepsTheList()
    {
        using (World w = new World())
        {
            // 100 feats is under the refresh's 2000, and slot 0 staying employed shows the old
            // list was kept.
            EnterBase(w, a => { a.Feats = 100; Offers(a); a.Recruits[0].Employed = 1; });
            OpenCallHero(w);
            w.Do("CallHeroUI ClickReset");
            w.Until(() => GameObject.Find("MsgTip_TwoBtn(Clone)") != null, "feats tip 10073");
            w.Wait(0.3f);
            Assert.Equal(100, Acc(w).Feats);
            Assert.Equal(1, Base().dHeroUpdateQueueData.dHeroUpdateQueueDataMap[0].iEmploy);
        }
    }

    static void OpenChange(World w)
    {
        OpenCallHero(w);
        // ClickChange opens the swap screen, and SetHeroData 0 fills it with a list that includes
        // hero 1001.
        w.Do("CallHeroUI ClickChange");
        w.Until(() => GameObject.Find("ChagneHeroUI") != null, "swap screen");
        w.Do("ChagneHeroUI SetHeroData 0");
        w.Until(() => GameObject.Find("ChagneHeroUI_hero1001") != null, "rank-2 heroes listed");
    }

    [Fact]
    public void SwapSincerityForAHero()
    {
        using (World w = new World())
        {
            EnterBase(w, null);
            OpenChange(w);
            w.Do("ChagneHeroUI_hero1001 ClickChange");
            w.Until(() => HeroMap().Count == 1, "hero added");
            Assert.Equal(1001, Acc(w).Heroes.Values.First().DefId);
            // The swap takes 500 sincerity, 1000 down to 500, and the new total is then pushed to
            // the client.
            Assert.Equal(1000 - 500, Acc(w).Sincerity);
            w.Until(() => Data().GetUserBaseData().userRes.i64SincerityValue == 500, "sincerity pushed");
        }
    }

    [Fact]
    public void WithoutSincerityNoHero()
    {
        using (World w = new World())
        {
            EnterBase(w, a => a.Sincerity = 0);
            OpenChange(w);
            w.Do("ChagneHeroUI_hero1001 ClickChange");
            w.Wait(0.5f);
            Assert.Empty(HeroMap());
            Assert.Empty(Acc(w).Heroes);
        }
    }

    // The base set up with its hero, then the hero screen from the hero altar's button, showing hero 1.
    static void OpenHeroUI(World w, Action<Account> setup)
    {
        EnterBase(w, setup);
        // The setup must add exactly one hero, since this waits for a hero count of 1.
        w.Until(() => HeroMap().Count == 1, "hero synced");
        // Function button 2 of the altar opens the hero screen on hero 1.
        Function(w, Altar, 2);
        w.Until(() => GameObject.Find("HeroUI/HeroUI_attributeUI") != null, "hero screen");
    }

    [Fact]
    public void ViewAHeroAndARecruit()
    {
        using (World w = new World())
        {
            OpenHeroUI(w, a => { AddHero(a, 3); Offers(a); });
            UnityXmlNote hero = Client.GetDB().HERO.Get(1001);
            // The name is the language text of the HERO row's HeroID column; the level, cap level
            // and skill level come from AddHero.
            Assert.Equal(Client.GetLanguageById(hero.GetInt("HeroID")), Text("HeroUI/HeroUI_attributeUI/Name"));
            Assert.Equal("3", Text("HeroUI/HeroUI_attributeUI/Level"));
            Assert.Equal("1", Text("HeroUI/HeroUI_equipmentUI/CapLv"));
            Assert.Equal("1", Text("HeroUI/HeroUI_skillUI/Lv1"));
            w.Do("HeroUI ClickClose");
            OpenCallHero(w);
            // hero2 is slot 1 of Offers, so its info shows definition 1002.
            w.Do("CallHeroUI/CallHero_hero2 ClickHeroInfo");
            w.Until(() => GameObject.Find("HeroInfoUI") != null, "hero info");
            UnityXmlNote h2 = Client.GetDB().HERO.Get(1002);
            Assert.Equal(Client.GetLanguageById(h2.GetInt("HeroID")), Text("HeroInfoUI/Name"));
            Assert.Equal(h2.GetInt("HP").ToString(), Text("HeroInfoUI/Hp"));
        }
    }

    [Fact]
    public void FireAHero()
    {
        using (World w = new World())
        {
            OpenHeroUI(w, a => AddHero(a, 1));
            w.Do("HeroUI/HeroUI_attributeUI ClickFire");
            Sure(w, "tip 10056");
            w.Until(() => HeroMap().Count == 0, "hero gone");
            Assert.Empty(Acc(w).Heroes);
        }
    }

    [Fact]
    public void CancelTheTipKeepsTheHero()
    {
        using (World w = new World())
        {
            OpenHeroUI(w, a => AddHero(a, 1));
            w.Do("HeroUI/HeroUI_attributeUI ClickFire");
            w.Until(() => GameObject.Find("MsgTip_TwoBtn(Clone)") != null, "tip 10056");
            // ClickClose dismisses the tip without sending the fire request.
            w.Do("MsgTip_TwoBtn(Clone) ClickClose");
            w.Wait(0.3f);
            Assert.Single(HeroMap());
            Assert.Single(Acc(w).Heroes);
        }
    }

    [Fact]
    public void SetAHeroToWork()
    {
        using (World w = new World())
        {
            OpenHeroUI(w, a => AddHero(a, 1));
            w.Do("HeroUI/HeroUI_attributeUI ClickSetWork");
            // Work posts are keyed by hero id on both the client and the server.
            w.Until(() => Base().dHeroWorkData.dHeroWorkDataMap.ContainsKey(1), "work post set");
            Assert.True(Acc(w).HeroWork.ContainsKey(1));
        }
    }

    [Fact]
    public void StrengthenTheCap()
    {
        using (World w = new World())
        {
            OpenHeroUI(w, a => AddHero(a, 3));
            w.Do("HeroUI/HeroUI_equipmentUI ClickCap");
            w.Until(() => GameObject.Find("IntensifyUI/intensifyUIFunUI") != null, "strengthen screen");
            // Gold is read right before strengthening so the cost can be checked exactly.
            long gold = Acc(w).Gold;
            w.Do("IntensifyUI/intensifyUIFunUI ClickIntensify");
            w.Until(() => HeroMap()[1].dHeroEquipmentDataMap.dHeroEquipmentData[1].iLv == 2, "cap level 2");
            Assert.Equal(2, Acc(w).Heroes[1].Equips[1].Lv);
            // The cost is the Expense column of HEROEQUIP row 101.
            Assert.Equal(gold - Client.GetDB().HEROEQUIP.Get(101).GetInt("Expense"), Acc(w).Gold);
            Assert.Equal("2", Text("HeroUI/HeroUI_equipmentUI/CapLv"));
        }
    }

    [Fact]
    public void EquipmentMayNotPassTheHeroLevel()
    {
        using (World w = new World())
        {
            OpenHeroUI(w, a => AddHero(a, 1));
            w.Do("HeroUI/HeroUI_equipmentUI ClickCap");
            w.Until(() => GameObject.Find("IntensifyUI/intensifyUIFunUI") != null, "strengthen screen");
            // The hero and its cap are both at level 1, so the server refuses and the cap stays at
            // 1 on both sides.
            w.Do("IntensifyUI/intensifyUIFunUI ClickIntensify");
            w.Until(TipShown, "tip 10074");
            w.Wait(0.3f);
            Assert.Equal(1, Acc(w).Heroes[1].Equips[1].Lv);
            Assert.Equal(1, HeroMap()[1].dHeroEquipmentDataMap.dHeroEquipmentData[1].iLv);
        }
    }

    // A cap at the highest level a player can reach shows the next row's values, and
    // the server refuses strengthening it beyond (70006162).
    [Fact]
    public void TheTopLevelIsShownAndNotPassed()
    {
        using (World w = new World())
        {
            OpenHeroUI(w, a => { AddHero(a, 5); a.Heroes[1].Equips[1].Lv = 3; });
            w.Do("HeroUI/HeroUI_equipmentUI ClickCap");
            w.Until(() => GameObject.Find("IntensifyUI/intensifyUIFunUI") != null, "strengthen screen");
            // With the cap at level 3, the screen shows the next row's hit points, 200.
            Assert.Equal("200", GameObject.Find("IntensifyUI/intensifyUIFunUI").GetComponent<intensifyUIFunUI>().mAfterHp.text);
            w.Do("IntensifyUI/intensifyUIFunUI ClickIntensify");
            // The refusal is shown as a tip whose text is language id 70006162, checked through
            // World.TipShown.
            w.Until(() => World.TipShown(Tid(70006162)), "tip: top level");
            Assert.Equal(3, Acc(w).Heroes[1].Equips[1].Lv);
        }
    }

    static int PracticeHero()
    {
        // Returns the hero id of the first practice slot that holds a hero, or 0 when no slot is
        // in use.
        foreach (HeroData.HeroPracticeData p in Base().dHeroPracticeData.dHeroPracticeDataMap.Values)
        {
            if (p.iHeroID > 0)
            {
                return p.iHeroID;
            }
        }
        return 0;
    }

    [Fact]
    public void PracticeAndCancelIt()
    {
        using (World w = new World())
        {
            OpenHeroUI(w, a => AddHero(a, 1));
            w.Do("HeroUI/HeroUI_exerciseUI ClickPractice");
            w.Until(() => PracticeHero() == 1, "hero in practice");
            // Practice slot 0 on the server holds the hero.
            Assert.Equal(1, Acc(w).Practice[0].HeroId);
            w.Do("HeroUI/HeroUI_exerciseUI ClickStopPractice");
            Sure(w, "tip 10071");
            w.Until(() => PracticeHero() == 0, "practice cancelled");
            Assert.Equal(0, Acc(w).Practice[0].HeroId);
        }
    }

    [Fact]
    public void NotEnoughGoldStartsNoPractice()
    {
        using (World w = new World())
        {
            // With 0 gold, practice is refused and no slot gets the hero.
            OpenHeroUI(w, a => { AddHero(a, 1); a.Gold = 0; });
            w.Do("HeroUI/HeroUI_exerciseUI ClickPractice");
            w.Wait(0.5f);
            Assert.Equal(0, PracticeHero());
            Assert.Equal(0, Acc(w).Practice[0].HeroId);
        }
    }

    [Fact]
    public void BuyAPracticeSlot()
    {
        using (World w = new World())
        {
            OpenHeroUI(w, a => AddHero(a, 1));
            int slots = Base().dHeroPracticeData.dHeroPracticeDataMap.Count;
            w.Do("HeroUI/HeroUI_exerciseUI ClickAddSite");
            Sure(w, "tip 10072");
            // A bought slot adds one entry to both the client's and the server's practice lists.
            w.Until(() => Base().dHeroPracticeData.dHeroPracticeDataMap.Count == slots + 1, "slot added");
            Assert.Equal(slots + 1, Acc(w).Practice.Count);
        }
    }

    [Fact]
    public void WithoutMoneyNoSlot()
    {
        using (World w = new World())
        {
            OpenHeroUI(w, a => { AddHero(a, 1); a.Money = 0; });
            int slots = Base().dHeroPracticeData.dHeroPracticeDataMap.Count;
            w.Do("HeroUI/HeroUI_exerciseUI ClickAddSite");
            Sure(w, "tip 10072");
            w.Wait(0.5f);
            Assert.Equal(slots, Base().dHeroPracticeData.dHeroPracticeDataMap.Count);
            Assert.Equal(slots, Acc(w).Practice.Count);
        }
    }

    [Fact]
    public void BuyADrugAndUseIt()
    {
        using (World w = new World())
        {
            OpenHeroUI(w, a => AddHero(a, 1));
            w.Do("HeroUI/HeroUI_exerciseUI ClickBuyDrug");
            // ClickBuyDrug opens the purchase and ClickEnsureBuyDrug confirms it; drug 1 then has
            // a count of 1 on both sides.
            w.Do("HeroUI/HeroUI_exerciseUI ClickEnsureBuyDrug");
            w.Until(() => Base().dHeroDrugData.dHeroDrugDataMap.ContainsKey(1) && Base().dHeroDrugData.dHeroDrugDataMap[1].iCount == 1, "drug bought");
            Assert.Equal(1, Acc(w).Drugs[1]);
            w.Do("HeroUI/HeroUI_exerciseUI ClickUseDrug");
            w.Until(() => Base().dHeroDrugData.dHeroDrugDataMap[1].iCount == 0, "drug used");
            // Both a removed key and a count of 0 pass for the used-up drug.
            Assert.Equal(0, Acc(w).Drugs.ContainsKey(1) ? Acc(w).Drugs[1] : 0);
            Hero h = Acc(w).Heroes[1];
            // The experience may or may not reach a new level, so either the level or the
            // experience must have grown, and the client must match the server exactly.
            Assert.True(h.Lv > 1 || h.Exp > 0);
            Assert.Equal(h.Lv, HeroMap()[1].dSaveData.iLv);
            Assert.Equal(h.Exp, HeroMap()[1].dSaveData.iExp);
        }
    }

    [Fact]
    public void WithoutADrugNothingChanges()
    {
        using (World w = new World())
        {
            OpenHeroUI(w, a => AddHero(a, 1));
            w.Do("HeroUI/HeroUI_exerciseUI ClickUseDrug");
            // With no drug held nothing changes: the hero stays at level 1 with 0 experience.
            w.Wait(0.5f);
            Assert.Equal(0, Acc(w).Heroes[1].Exp);
            Assert.Equal(0, HeroMap()[1].dSaveData.iExp);
            Assert.Equal(1, HeroMap()[1].dSaveData.iLv);
        }
    }

    // Drug 2 (500 experience) takes the level-1 hero to level 3: the screen shows it, and the
    // cap (level 1) may now be strengthened.
    [Fact]
    public void ADrugLevelUpAllowsStrengthening()
    {
        using (World w = new World())
        {
            OpenHeroUI(w, a => { AddHero(a, 1); a.Drugs[2] = 1; });
            // SetDrugShow 1 selects the drug at index 1, which this account holds as drug 2.
            w.Do("HeroUI/HeroUI_exerciseUI SetDrugShow 1");
            w.Do("HeroUI/HeroUI_exerciseUI ClickUseDrug");
            w.Until(() => HeroMap()[1].dSaveData.iLv == 3, "level 3");
            Assert.Equal(3, Acc(w).Heroes[1].Lv);
            Assert.Equal("3", Text("HeroUI/HeroUI_exerciseUI/Level"));
            w.Do("HeroUI/HeroUI_equipmentUI ClickCap");
            w.Until(() => GameObject.Find("IntensifyUI/intensifyUIFunUI") != null, "strengthen screen");
            w.Do("IntensifyUI/intensifyUIFunUI ClickIntensify");
            // At level 3, the strengthening that is refused at level 1 succeeds.
            w.Until(() => HeroMap()[1].dHeroEquipmentDataMap.dHeroEquipmentData[1].iLv == 2, "cap level 2");
            Assert.Equal(2, Acc(w).Heroes[1].Equips[1].Lv);
        }
    }

    [Fact]
    public void LevelUpASkill()
    {
        using (World w = new World())
        {
            OpenHeroUI(w, a => AddHero(a, 3));
            // ClickSkill1 targets skill 11 from AddHero, and the tip must be accepted before the
            // level rises to 2.
            w.Do("HeroUI/HeroUI_skillUI ClickSkill1");
            Sure(w, "tip 10050");
            w.Until(() => HeroMap()[1].dHeroSkillDataMap.dHeroSkillData[11].iLv == 2, "skill level 2");
            Assert.Equal(2, Acc(w).Heroes[1].Skills[11]);
            Assert.Equal("2", Text("HeroUI/HeroUI_skillUI/Lv1"));
        }
    }
}
