/*
 * Drives the client's shop, resource-pack, shield and recharge screens through World, which sends
 * UI events by object path and waits on conditions. After each action it checks both the client's
 * data from Data() and the server's account from w.Account. Each test builds its own World in a
 * using block, enters the home base with EnterHome, and may first lower the account's money with
 * SetMoney. Paid cases are paired with refused ones to show that a refusal changes neither side.
 * TipShown and Log read back what the player would see and what the client printed.
 */
extern alias gs;
using System;
using System.IO;
using UnityEngine;
using Xunit;
using static World;

// The shop and payment jobs, from the Host's scene against the server stand-in.
public class ShopJobsTests
{
    /// <summary>
    /// GameObject.Find returns null for a path that matches nothing, so a missing object fails the
    /// caller with a NullReferenceException rather than an assertion.
    /// </summary>
    static UILabel LabelOf(string path)
    {
        return GameObject.Find(path).GetComponent<UILabel>();
    }

    /// <summary>
    /// A windowless tip (type 201) with the tip's text is on screen (a server code is shown as
    /// its tip, Client.ShowMsgTip).
    /// </summary>
    static bool TipShown(int iTipId)
    {
        // Codes above 90000000 are looked up 20000000 lower: 90001150 becomes tip row 70001150.
        // Smaller ids such as 10061 are used as they are.
        if (iTipId > 90000000)
        {
            iTipId -= 20000000;
        }
        // The tip row's "body" column is a language id; its resolved text is what a shown tip's
        // label must match.
        string text = Client.GetLanguageById(Client.GetDB().MSSAGETIPDEF.Get(iTipId).GetInt("body"));
        // Every live MsgTipNoWindowSub is checked, so with several tips on screen any one with
        // matching text counts.
        foreach (UnityEngine.Object o in UnityEngine.Object.FindObjectsOfType(typeof(MsgTipNoWindowSub)))
        {
            UILabel label = ((MsgTipNoWindowSub)o).m_pLable.GetComponent<UILabel>();
            if (label.text == text)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>Home base entered and the sync handled (the money push can be followed from here).</summary>
    static void EnterHome(World w)
    {
        w.EnterHome("player01", "secret1", "Hero");
        // Waiting for one building and for the money to match the account makes sure the login
        // sync is applied before a test reads the money or gold it starts from.
        w.Until(() => Data().GetBulidData().BuildDataMap.Count == 1 && Data().GetUserBaseData().nMoney == w.Account("player01").Money, "sync handled");
    }

    static void SetMoney(World w, long money)
    {
        // The account is shared with the server's request handling, so the write is made under the
        // server's lock.
        lock (w.Server.Lock)
        {
            w.Account("player01").Money = money;
        }
    }

    /// <summary>Standard output of the client during act (its log lines).</summary>
    internal static string Log(Action act)
    {
        TextWriter old = Console.Out;
        StringWriter sw = new StringWriter();
        // The writer is synchronized because the client may log from other threads while act runs.
        Console.SetOut(TextWriter.Synchronized(sw));
        try
        {
            act();
        }
        finally
        {
            // Restoring the old writer in finally keeps a throwing act from leaving later output
            // captured.
            Console.SetOut(old);
        }
        return sw.ToString();
    }

    [Fact]
    public void BrowseFillsTheCategoriesFromTheTables()
    {
        using (World w = new World())
        {
            EnterHome(w);
            w.Do("right_fight_btn OnClick");
            w.Do("Shop_Class_1 OnClick");
            // Resource buildings (categories 2 and 3 of the ids), level 1 rows of BuildData, with
            // BuildQuantity's limit for main level 1.
            Transform grid = GameObject.Find("Shop_time_uigrid").transform;
            // Category 1 lists four buildings; the first row's name and cost come from BuildData
            // row 2010201, and its count reads built/limit as 0/1.
            Assert.Equal(4, grid.childCount);
            UnityXml build = Client.GetDB().BUILDDATADB;
            Assert.Equal(Client.GetLanguageById(build.Get(2010201).GetInt("TID")), LabelOf("Shop_Bulid_btn_parent0/Shop_Bulid_btn/Bulid_name").text);
            Assert.Equal(build.Get(2010201).GetInt("BuildCost").ToString(), LabelOf("Shop_Bulid_btn_parent0/Shop_Bulid_btn/Bulid_cost_num").text);
            Assert.Equal("0/1", LabelOf("Shop_Bulid_btn_parent0/Shop_Bulid_btn/Bulid_bulid_num").text);

            // Back to the categories, then the resource packs from the rmb table.
            w.Do("Shop_return_btn OnClick");
            // Returning to the categories empties the grid, so the count of 2 that follows belongs
            // to category 0 alone.
            Assert.Equal(0, grid.childCount);
            w.Do("Shop_Class_0 OnClick");
            Assert.Equal(2, grid.childCount);
            UnityXml rmb = Client.GetDB().RMB;
            Assert.Equal(Client.GetLanguageById(rmb.Get(101).GetInt("TID")), LabelOf("Shop_Gold_btn4/Name").text);
            Assert.Equal("10", LabelOf("Shop_Gold_btn4/Cost").text);
            Assert.Equal(Client.GetLanguageById(rmb.Get(201).GetInt("TID")), LabelOf("Shop_Gold_btn5/Name").text);

            w.Do("Shop_close_btn OnClick");
            // Closing the shop hides its panel and shows the main screen again.
            Assert.False(Client.GetUIMgr().GetPanelState("Shop_ClassUI"));
            Assert.True(Client.GetUIMgr().GetPanelState("mainUI"));
        }
    }

    [Fact]
    public void ABuildingTheMainLevelDoesNotAllowCannotBePlaced()
    {
        using (World w = new World())
        {
            EnterHome(w);
            w.Do("right_fight_btn OnClick");
            w.Do("Shop_Class_2 OnClick");
            // Barracks, laboratory, hero altar, army camp: the laboratory needs main level 2.
            GameObject lab = GameObject.Find("Shop_Bulid_btn_parent1/Shop_Bulid_btn");
            // The laboratory's limit at main level 1 is zero, shown as 0/0. Its Condition label
            // fills the required level 2 into language text 20000001.
            Assert.Equal("0/0", lab.transform.Find("Bulid_bulid_num").GetComponent<UILabel>().text);
            GameObject condition = lab.transform.Find("Condition").gameObject;
            Assert.True(condition.activeSelf);
            Assert.Equal(Client.GetReplaceString(Client.GetLanguageById(20000001), "2"), condition.GetComponent<UILabel>().text);

            // The click is refused on the client: after the pause the shop is still open and the
            // account still holds only its starting building.
            w.Do("Shop_Bulid_btn_parent1/Shop_Bulid_btn OnClick");
            w.Wait(0.3f);
            Assert.True(Client.GetUIMgr().GetPanelState("Shop_ClassUI"));
            Assert.Single(w.Account("player01").Buildings);
        }
    }

    [Fact]
    public void ABoughtResourcePackTakesMoneyAndGivesGold()
    {
        using (World w = new World())
        {
            EnterHome(w);
            long money = Data().GetUserBaseData().nMoney;
            long gold = Data().GetUserBaseData().userRes.i64Gold;
            w.Do("right_fight_btn OnClick");
            w.Do("Shop_Class_0 OnClick");
            w.Do("Shop_Gold_btn0 OnClick");
            // The purchase first asks for confirmation in a two-button tip; nothing is paid until
            // ClickSure.
            w.Until(() => GameObject.Find("MsgTip_TwoBtn(Clone)") != null, "tip 10029");
            w.Do("MsgTip_TwoBtn(Clone) ClickSure");
            // Gold +5000 and money -10 must both reach the client; then the server account is
            // checked to match.
            w.Until(() => Data().GetUserBaseData().userRes.i64Gold == gold + 5000 && Data().GetUserBaseData().nMoney == money - 10, "pack paid and received");
            Assert.Equal(money - 10, w.Account("player01").Money);
            Assert.Equal(gold + 5000, w.Account("player01").Gold);
            Assert.True(TipShown(90001150));
            // Success is shown as a windowless tip, and the shop's pending pack id is back at -1.
            Assert.Equal(-1, GameObject.Find("Shop_Item_parent").GetComponent<shop_item_parent>().m_iBuyResId);
        }
    }

    [Fact]
    public void WithoutEnoughMoneyThePackIsRefused()
    {
        using (World w = new World())
        {
            EnterHome(w);
            // With 5 money the pack on button 1 is refused. Gold must stay unchanged on both sides
            // and money on the server.
            SetMoney(w, 5);
            long gold = Data().GetUserBaseData().userRes.i64Gold;
            w.Do("right_fight_btn OnClick");
            w.Do("Shop_Class_0 OnClick");
            w.Do("Shop_Gold_btn1 OnClick");
            w.Do("MsgTip_TwoBtn(Clone) ClickSure");
            w.Until(() => TipShown(VarDef.CLIENTPROCODE_USER_RES_NORMB), "not-enough tip");
            Assert.Equal(5, w.Account("player01").Money);
            Assert.Equal(gold, w.Account("player01").Gold);
            Assert.Equal(gold, Data().GetUserBaseData().userRes.i64Gold);
        }
    }

    [Fact]
    public void AShieldStartsTheRolesCountdown()
    {
        using (World w = new World())
        {
            EnterHome(w);
            long money = Data().GetUserBaseData().nMoney;
            w.Do("proList_btn OnClick");
            w.Do("Shop_Gold_btn0 OnClick");
            w.Until(() => GameObject.Find("MsgTip_TwoBtn(Clone)") != null, "tip 10058");
            w.Do("MsgTip_TwoBtn(Clone) ClickSure");
            w.Until(() => TipShown(10061), "tip 10061");
            UILabel time = LabelOf("proList_btn/time");
            // 86400 seconds is one day. The label is compared with the client's own formatting of
            // that span.
            Assert.Equal(Client.GetTimeShowType(86400, false), time.text);
            Assert.Equal("1" + Tid(500) + "0" + Tid(501) + "0" + Tid(502), time.text);    // a whole day
            Assert.True(w.Account("player01").ShieldEndTm > 0);
            w.Until(() => Data().GetUserBaseData().nMoney == money - 100, "shield paid");
            Assert.Equal(money - 100, w.Account("player01").Money);

            // RunFrame(3600f) moves the client an hour ahead in one frame, and the countdown drops
            // by the same 3600 seconds.
            Engine.RunFrame(3600f);
            Assert.Equal(Client.GetTimeShowType(86400 - 3600, false), time.text);
        }
    }

    [Fact]
    public void WithoutEnoughMoneyNoShield()
    {
        using (World w = new World())
        {
            EnterHome(w);
            // 50 money is under the 100 the shield costs in the test above, so no end time is set
            // and no success tip appears.
            SetMoney(w, 50);
            w.Do("proList_btn OnClick");
            w.Do("Shop_Gold_btn0 OnClick");
            w.Do("MsgTip_TwoBtn(Clone) ClickSure");
            w.Until(() => TipShown(VarDef.CLIENTPROCODE_USER_RES_NORMB), "not-enough tip");
            Assert.False(TipShown(10061));
            Assert.Equal(0, w.Account("player01").ShieldEndTm);
            Assert.Equal(50, w.Account("player01").Money);
        }
    }

    [Fact]
    public void AnUnpaidRechargeCreditsNothingAndSendsNoReceipt()
    {
        using (World w = new World())
        {
            EnterHome(w);
            long money = Data().GetUserBaseData().nMoney;
            w.Do("mainUI OnClickRecharge");
            Assert.True(Client.GetUIMgr().GetPanelState("Shop_yuanbao"));
            // The output is captured while the order is made. The 0.3 s wait after the purchase
            // appears gives the client time to print its result and send anything further.
            string log = Log(() =>
            {
                w.Do("Shop_yuanbao/Pay2 OnClick");
                w.Until(() => w.Account("player01").Purchases.Count == 1, "order");
                w.Wait(0.3f);
            });
            // The client logs the unpaid purchase as a failure. The server holds the order for
            // item 100, unpaid and without a receipt, and no money is credited.
            Assert.Contains("BuyProSuccess fail!", log);
            gs::GameServer.Purchase p = w.Account("player01").Purchases[0];
            Assert.Equal(100, p.Item);
            Assert.False(p.Paid);
            Assert.Null(p.Receipt);
            Assert.Equal(money, w.Account("player01").Money);
            Assert.Equal(money, Data().GetUserBaseData().nMoney);
        }
    }

    [Fact]
    public void AButtonWithoutAnAmountStartsNoPurchase()
    {
        using (World w = new World())
        {
            EnterHome(w);
            w.Do("mainUI OnClickRecharge");
            // Button index 5 is kept by Shop_Pay, but it has no amount, so no order reaches the
            // server.
            w.Do("Shop_yuanbao ButtonClick 5");
            w.Wait(0.3f);
            Assert.Empty(w.Account("player01").Purchases);
            Assert.Equal(5, GameObject.Find("Shop_yuanbao").GetComponent<Shop_Pay>().GetIndex());
        }
    }

    [Fact]
    public void APaidPurchaseIsCheckedAndCredited()
    {
        using (World w = new World())
        {
            EnterHome(w);
            long money = Data().GetUserBaseData().nMoney;
            w.Do("mainUI OnClickRecharge");
            // Setting AppStore.Paid makes the purchase succeed. It is reset in finally so later
            // tests run with it false.
            AppStore.Paid = true;
            try
            {
                string log = Log(() =>
                {
                    w.Do("Shop_yuanbao/Pay1 OnClick");
                    // Pay1 credits 50 money once the server has checked the purchase.
                    w.Until(() => Data().GetUserBaseData().nMoney == money + 50, "money credited");
                });
                gs::GameServer.Purchase p = w.Account("player01").Purchases[0];
                Assert.True(p.Paid);
                // The stored receipt must pass AppStore.Verify, and the client must have logged
                // the check's ack with the purchase id.
                Assert.True(AppStore.Verify(p.Receipt));
                Assert.Contains("User CheckBuyAck " + p.Id, log);
                Assert.Equal(money + 50, w.Account("player01").Money);
            }
            finally
            {
                AppStore.Paid = false;
            }
        }
    }

    [Fact]
    public void TheMMPaymentReportIsRecordedNotCredited()
    {
        using (World w = new World())
        {
            EnterHome(w);
            long money = Data().GetUserBaseData().nMoney;
            // The report is sent as strings, recorded by the server as the numbers 10 and 100, and
            // credits no money.
            Client.GetIO().MMAndroidPayToServer("10", "100");
            w.Until(() => w.Account("player01").PlatformPayments.Count == 1, "report recorded");
            Assert.Equal(new[] { 10, 100 }, w.Account("player01").PlatformPayments[0]);
            Assert.Equal(money, w.Account("player01").Money);

            // A non-numeric amount throws FormatException in the client, and after the wait the
            // server still holds only the first report.
            Assert.Throws<FormatException>(() => Client.GetIO().MMAndroidPayToServer("ten", "100"));
            w.Wait(0.3f);
            Assert.Single(w.Account("player01").PlatformPayments);
            Assert.Equal(money, Data().GetUserBaseData().nMoney);
        }
    }
}
