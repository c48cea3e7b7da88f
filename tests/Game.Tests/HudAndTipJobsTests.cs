extern alias gs;
using UnityEngine;
using Xunit;
using static World;

// The notice board, server messages, the HUD pushes, message tips, the
// activity drop and task progress, from the Host's scene against the server stand-in.
public class HudAndTipJobsTests
{
    static NoticeContextFrame Content()
    {
        Object[] frames = Object.FindObjectsOfType(typeof(NoticeContextFrame));
        return frames.Length == 1 ? (NoticeContextFrame)frames[0] : null;
    }

    // With a notice on the server the loading waits for the board: its title row, the
    // notice's text, back to the titles, and closing it ends the loading.
    [Fact]
    public void NoticeBoardHoldsTheLoadingUntilClosed()
    {
        using (World w = new World())
        {
            Assert.True(gs::GameServer.Program.Options(w.Server, new[] { "--notice", "Update|New stages tonight" }, 0));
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
    // The fight-sign tip (type 103) opens the two-button window with its price; OK runs the
    // callback it was given (buy one lot), the close button runs none and the window is reused.
    [Fact]
    public void MessageTipWindowRunsItsButtonCallback()
    {
        using (World w = new World())
        {
            w.EnterHome("player01", "secret1", "Hero");
            w.Do("mainUI/left_fight_btn OnClick");
            w.Until(() => Shown("MapMenu"), "stage menu");
            w.Do("MapMenu ClickAddFightSign");
            GameObject tip = GameObject.Find("MsgTip_TwoBtn(Clone)");
            Assert.NotNull(tip);
            Assert.Equal(Tid(10085).Replace("%1", "50"), Text("MsgTip_TwoBtn(Clone)/Body"));
            w.Do("MsgTip_TwoBtn(Clone) ClickSure");
            w.Until(() => Data().GetUserFlag().iBuyFightSignCount == 1, "lot bought");
            Assert.Equal(150, w.Account("player01").FightSign);
            Assert.Equal(450, w.Account("player01").Money);

            w.Do("MapMenu ClickAddFightSign");
            Assert.Same(tip, GameObject.Find("MsgTip_TwoBtn(Clone)"));
            Assert.Equal(Tid(10085).Replace("%1", "100"), Text("MsgTip_TwoBtn(Clone)/Body"));
            w.Do("MsgTip_TwoBtn(Clone) ClickClose");
            w.Wait(0.3f);
            Assert.Equal(1, Data().GetUserFlag().iBuyFightSignCount);
            Assert.Equal(150, w.Account("player01").FightSign);
        }
    }

    // The server refuses a lot over the limit with a clew; its tip shows and nothing changes.
    [Fact]
    public void ServerClewShowsItsTip()
    {
        using (World w = new World())
        {
            w.EnterHome("player01", "secret1", "Hero", a => a.FightSign = 300);
            w.Do("mainUI/left_fight_btn OnClick");
            w.Do("MapMenu ClickAddFightSign");
            w.Do("MsgTip_TwoBtn(Clone) ClickSure");
            w.Until(() => TipShown(Tid(70001142)), "clew tip");
            Assert.Equal(0, Data().GetUserFlag().iBuyFightSignCount);
            Assert.Equal(300, w.Account("player01").FightSign);
            Assert.Equal(500, w.Account("player01").Money);
        }
    }

    // An award's pushes (gold, elixir, feats, money, level and experience), a lot of fight
    // signs and a build's queue reach UserData and the HUD's labels; the level-up shows its tip.
    [Fact]
    public void HudFollowsThePushes()
    {
        using (World w = new World())
        {
            lock (w.Server.Lock)
            {
                w.Server.ExchangeCodes["GIFT3007"] = 3007;
            }
            w.EnterHome("player01", "secret1", "Hero", a => a.Exp = 90);
            UserData.UserBaseData b = Data().GetUserBaseData();
            w.Do("mainUI/role/Prize_Login_btn OnClick");
            w.Do("qiandao/GameObject/qiandao_Radio_parent/Radio1 OnClick");
            w.Do("qiandao/Ma_reward_ui/Ma_Input OnInput GIFT3007");
            w.Do("qiandao ExchangeClick");
            gs::GameServer.Account acc = w.Account("player01");
            w.Until(() => b.nLv == 2 && b.userRes.i64Feats == acc.Feats && b.nMoney == 510, "award pushed");
            Assert.Equal(2, acc.Lv);
            Assert.Equal(acc.Exp, b.nExp);
            Assert.Equal(acc.Gold, b.userRes.i64Gold);
            Assert.Equal(acc.Elixir, b.userRes.i64Elixir);
            Assert.Equal("2", Text("mainUI/role/level"));
            Assert.Equal(acc.Exp.ToString(), Text("mainUI/role/mExpWord"));
            Assert.Equal("510", Text("mainUI/role/gold"));
            Assert.Equal(acc.Feats, Client.GetOpMap().GetComponent<GameMapManager>().GetFeats());
            Assert.Equal(Tid(10024).Replace("%1", "2"), Text("MsgTip_OneBtn(Clone)/Body"));
            w.Do("MsgTip_OneBtn(Clone) ClickSure");

            w.Do("mainUI/left_fight_btn OnClick");
            w.Do("MapMenu ClickAddFightSign");
            w.Do("MsgTip_TwoBtn(Clone) ClickSure");
            w.Until(() => b.userRes.i64FightSign == 150, "fight signs pushed");
            Assert.Equal("150/360", Text("MapMenu/mFightSign"));
            Assert.Equal("460", Text("mainUI/role/gold"));

            Client.GetIO().BuildCreate(20202, 10, 10);
            w.Until(() => ((synData.SynUserQueue)b.aAllQueue[0]).iTm > 0, "queue pushed");
        }
    }

    // A won stage during the activity drops a material (the server's DropMaterial, run here as
    // its stage end would): the drop push shows tip 10081 with the amount and the material's name,
    // and the material push counts it.
    [Fact]
    public void ActivityDropShowsItsTip()
    {
        using (World w = new World())
        {
            w.EnterHome("player01", "secret1", "Hero");
            lock (w.Server.Lock)
            {
                typeof(gs::GameServer.Server).GetMethod("DropMaterial", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                    .Invoke(w.Server, new object[] { w.Account("player01") });
            }
            w.Until(() => TipShown(Tid(10081).Replace("%1", "1").Replace("%2", Tid(8001))), "drop tip");
            w.Until(() => Data().GetUserFlag().iMaterial1 == 1, "material pushed");
            Assert.Equal(1, w.Account("player01").Materials[0]);
        }
    }

    // The HUD task line counts the player level task (100004, level 3) and moves on with the
    // level push.
    [Fact]
    public void TaskProgressFollowsTheLevel()
    {
        using (World w = new World())
        {
            lock (w.Server.Lock)
            {
                w.Server.ExchangeCodes["GIFT3007"] = 3007;
            }
            w.EnterHome("player01", "secret1", "Hero", a =>
            {
                a.Tasks.RemoveAll(t => t.Id == 100001);
                a.Tasks.Add(new gs::GameServer.TaskState { Id = 100004 });
                a.Exp = 90;
            });
            w.Until(() => Text("mainUI/taskList/Info/Count") == "1/3", "task count shown");
            w.Do("mainUI/role/Prize_Login_btn OnClick");
            w.Do("qiandao/GameObject/qiandao_Radio_parent/Radio1 OnClick");
            w.Do("qiandao/Ma_reward_ui/Ma_Input OnInput GIFT3007");
            w.Do("qiandao ExchangeClick");
            w.Until(() => Data().GetUserBaseData().nLv == 2, "level pushed");
            Assert.Equal("2/3", Text("mainUI/taskList/Info/Count"));
        }
    }

    // A friend request arriving puts the request count's badge on the friend button.
    [Fact]
    public void AFriendRequestShowsTheCountBadge()
    {
        using (World w = new World())
        using (WirePlayer bob = WirePlayer.Enter(w, "bob001", "secret2", "Bob"))
        {
            w.EnterHome("player01", "secret1", "Hero");
            bob.Send(Protocol._MESSAGE_ID.FRIEND_APPLYFRIEND, new gs::Protocol.User.friend_applyfriend { nApplyUserID = w.Account("player01").UserId });

            w.Until(() => GameObject.Find("right_btn2/MsgTip_NumberTip") != null, "badge shown");
            Assert.Equal("1", Text("right_btn2/MsgTip_NumberTip/Label"));
            Assert.Single(Data().GetFriendData().mFriendRequestMap.dFriendRequestMap);
            Assert.Contains(bob.UserId, w.Account("player01").FriendRequests);
        }
    }
}
