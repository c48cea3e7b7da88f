extern alias gs;
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using Xunit;
using Wire = gs::GameServer.Wire;
using P = Protocol._MESSAGE_ID;

// The friend, visit, mail and bug-report jobs, from the Host's scene against the server
// stand-in. The other player is a raw wire client (WirePlayer) logged in to the same server.
public class FriendMailJobsTests
{
    /// <summary>
    /// Looked up through Client on each call rather than kept, so the lambdas passed to w.Until
    /// read whatever friend data the client holds at that moment.
    /// </summary>
    private static FriendData Friends()
    {
        return Client.GetUser().GetUserData().GetFriendData();
    }

    private static EmailData Mails()
    {
        return Client.GetUser().GetUserData().GetEmailData();
    }

    private static long Id(World w, string account)
    {
        return w.Account(account).UserId;
    }

    /// <summary>Whether a shown label has the text of tip id (its "%1" filled with param).</summary>
    private static bool TipShown(int id, string param = "")
    {
        // Ids above 90000000 are looked up 20000000 lower, so 90007110 reads text 70007110, while
        // 10000001 is read as it is. Then "%1" is filled: TipShown(10078, "10") matches the 10078
        // text with "10" in it.
        string text = Client.GetLanguageById(id > 90000000 ? id - 20000000 : id).Replace("%1", param);
        // Every UILabel in the scene is checked for exact equality, so a tip label that is still
        // present from an earlier step also counts as shown.
        foreach (UnityEngine.Object o in UnityEngine.Object.FindObjectsOfType(typeof(UILabel)))
        {
            if (((UILabel)o).text == text)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>The Host's player logged in to a new account that already has these friends.</summary>
    private static void EnterWithFriends(World w, params WirePlayer[] friends)
    {
        // The setup lambda edits the new account before it logs in, and friendship is written on
        // both sides: each friend goes into player01's list and player01 into that friend's list.
        // The last argument is the condition EnterHome waits for, here a friend map holding
        // exactly as many entries as friends were passed (zero when none are).
        w.EnterHome("player01", "secret1", "Hero", a =>
        {
            foreach (WirePlayer f in friends)
            {
                a.Friends.Add(f.UserId);
                w.Server.FindAccount(f.UserId).Friends.Add(Id(w, "player01"));
            }
        }, () => Friends().mFriendMap.dFriendMap.Count == friends.Length);
    }

    /// <summary>The friend panel's find tab: a search for Bob, until bob's row is listed.</summary>
    private static void SearchBob(World w, WirePlayer bob)
    {
        // right_btn2 opens the friend panel and Radio2 picks its find tab. The search text is
        // typed into the input before FindFriendBtn is pressed.
        w.Do("right_btn2 OnClick");
        w.Do("friend/Tabs/Radio2 OnClick");
        w.Do("friend/Serch/Input OnInput Bob");
        w.Do("friend FindFriendBtn");
        // Result rows are named FriendList plus the player's user id, so the search counts as done
        // once bob's own row exists.
        w.Until(() => GameObject.Find("friend/Find/Grid/FriendList" + bob.UserId) != null, "search result row");
    }

    /// <summary>A new account in its home base gets bob's friend request and clicks its row.</summary>
    private static void ClickRequestFrom(World w, WirePlayer bob)
    {
        w.EnterHome("player01", "secret1", "Hero");
        // Bob's request goes to the Host's account while it is logged in. The client must get it
        // as a push, and the wait below holds until it shows up in the apply data.
        bob.Send(P.FRIEND_APPLYFRIEND, new gs::Protocol.User.friend_applyfriend { nApplyUserID = Id(w, "player01") });
        w.Until(() => Friends().GetApplyDataById(bob.UserId) != null, "request pushed");
        ClickRow(w, 1, bob.UserId);
    }

    /// <summary>Opens the friend panel on a tab (0 friends, 1 requests, 2 find) and clicks a player's row.</summary>
    private static void ClickRow(World w, int tab, long userId)
    {
        w.Do("right_btn2 OnClick");
        w.Do("friend/Tabs/Radio" + tab + " OnClick");
        // The tab picks the panel's child list: tab 1 for user 5 gives
        // "friend/Request/Grid/FriendList5". A tab outside 0 to 2 throws IndexOutOfRangeException.
        string row = "friend/" + new[] { "Friend", "Request", "Find" }[tab] + "/Grid/FriendList" + userId;
        w.Until(() => GameObject.Find(row) != null, "row " + row);
        // SetClick picks the row; the tests then call FriendFunBtn_parent's actions (AddFriend,
        // AgreetTo, Access, WriteTo and others) after it.
        w.Do(row + " SetClick");
    }

    [Fact]
    public void FriendsAndRequestsArriveAtLoginAndOnRequest()
    {
        using (World w = new World())
        using (WirePlayer bob = WirePlayer.Enter(w, "bob001", "secret2", "Bob"))
        using (WirePlayer carol = WirePlayer.Enter(w, "carol01", "secret3", "Carol"))
        using (WirePlayer dave = WirePlayer.Enter(w, "dave001", "secret4", "Dave"))
        {
            // player01 is only registered, not logged in, so carol's request is acked (90007110)
            // and kept by the server to be delivered at login.
            w.Register("player01", "secret1");
            carol.Send(P.FRIEND_APPLYFRIEND, new gs::Protocol.User.friend_applyfriend { nApplyUserID = Id(w, "player01") });
            Assert.Equal(90007110, carol.Wait<gs::Protocol.User.friend_applyfriend_ack>(P.FRIEND_APPLYFRIEND_ACK).nErrorCode);
            // Logging in with bob already a friend: both the friend and carol's stored request
            // must come with the login data.
            EnterWithFriends(w, bob);

            Assert.Equal("Bob", Friends().GetFriendDataById(bob.UserId).sName);
            Assert.Equal("Carol", Friends().GetApplyDataById(carol.UserId).sName);
            w.Do("right_btn2 OnClick");
            w.Until(() => GameObject.Find("friend/Friend/Grid/FriendList" + bob.UserId) != null, "friend row");
            w.Do("friend/Tabs/Radio1 OnClick");
            w.Until(() => GameObject.Find("friend/Request/Grid/FriendList" + carol.UserId) != null, "request row");

            // A request the server holds and has not pushed comes with FRIEND_GETSYNDATA.
            lock (w.Server.Lock)
            {
                // The request is added on the server only, with no push, so the client learns of
                // it only through the resync started below.
                w.Account("player01").FriendRequests.Add(dave.UserId);
            }
            // After the resync the client holds one friend (bob) and two requests (carol and
            // dave), so carol's request is neither doubled nor lost.
            Client.GetOpMap().GetComponent<FriendManager>().GetFriendDataAtOnce();
            w.Until(() => Friends().GetApplyDataById(dave.UserId) != null, "requests synced again");
            Assert.Single(Friends().mFriendMap.dFriendMap);
            Assert.Equal(2, Friends().mFriendRequestMap.dFriendRequestMap.Count);
        }
    }

    [Fact]
    public void RecommendedPlayersFillTheFindTab()
    {
        using (World w = new World())
        using (WirePlayer bob = WirePlayer.Enter(w, "bob001", "secret2", "Bob"))
        using (WirePlayer carol = WirePlayer.Enter(w, "carol01", "secret3", "Carol"))
        {
            // Without a search, the find tab lists recommended players: bob, who is not a friend,
            // is listed, and carol, already a friend, is not among them.
            EnterWithFriends(w, carol);
            w.Do("right_btn2 OnClick");
            w.Do("friend/Tabs/Radio2 OnClick");
            w.Until(() => GameObject.Find("friend/Find/Grid/FriendList" + bob.UserId) != null, "recommended row");
            Assert.Equal("Bob", Friends().GetReSetDataById(bob.UserId).sName);
            Assert.Null(Friends().GetReSetDataById(carol.UserId));
        }
    }

    [Fact]
    public void SearchByNameShowsThePlayer()
    {
        using (World w = new World())
        using (WirePlayer bob = WirePlayer.Enter(w, "bob001", "secret2", "Bob"))
        {
            w.EnterHome("player01", "secret1", "Hero");
            SearchBob(w, bob);
            // Each row has a Name child label holding the player's nickname.
            Assert.Equal("Bob", GameObject.Find("friend/Find/Grid/FriendList" + bob.UserId + "/Name").GetComponent<UILabel>().text);
        }
    }

    [Fact]
    public void EmptyOwnOrUnknownNameGivesItsTip()
    {
        using (World w = new World())
        {
            w.EnterHome("player01", "secret1", "Hero");
            w.Do("right_btn2 OnClick");
            w.Do("friend/Tabs/Radio2 OnClick");
            // The search with an empty input gives tip 10000001, a client-side text that is looked
            // up as it is.
            w.Do("friend FindFriendBtn");
            w.Until(() => TipShown(10000001), "empty name tip");
            w.Do("friend/Serch/Input OnInput Hero");
            w.Do("friend FindFriendBtn");
            // Searching for the account's own nickname, Hero, gives tip 90007183.
            w.Until(() => TipShown(90007183), "own name tip");
            // NGUI's UIInput treats '\b' as a backspace, so the four of them delete "Hero" and the
            // search text becomes "Nobody".
            w.Do("friend/Serch/Input OnInput \b\b\b\bNobody");
            w.Do("friend FindFriendBtn");
            w.Until(() => TipShown(90007182), "unknown name tip");
        }
    }

    [Fact]
    public void SendARequestTheOtherIsTold()
    {
        using (World w = new World())
        using (WirePlayer bob = WirePlayer.Enter(w, "bob001", "secret2", "Bob"))
        {
            w.EnterHome("player01", "secret1", "Hero");
            ClickRow(w, 2, bob.UserId);
            // AddFriend sends the request for the selected find row.
            w.Do("FriendFunBtn_parent AddFriend");

            gs::Protocol.User.friend_relation_applyfriend inform = bob.Wait<gs::Protocol.User.friend_relation_applyfriend>(P.FRIEND_APPLYFRIEND_INFORM);
            // The inform's _ApplyUser buffer begins with the requester's id, read here from its
            // first 8 bytes as an Int64.
            Assert.Equal(Id(w, "player01"), BitConverter.ToInt64(inform._ApplyUser.szBuffer, 0));
            Assert.Contains(Id(w, "player01"), w.Account("bob001").FriendRequests);
            // Tip 90007110 is shown, and bob's row leaves the find list once the request is sent.
            w.Until(() => TipShown(90007110) && GameObject.Find("friend/Find/Grid/FriendList" + bob.UserId) == null, "request sent, row gone");
        }
    }

    [Fact]
    public void AFriendIsNotAskedAgain()
    {
        using (World w = new World())
        using (WirePlayer bob = WirePlayer.Enter(w, "bob001", "secret2", "Bob"))
        {
            EnterWithFriends(w, bob);
            SearchBob(w, bob);
            w.Do("friend/Find/Grid/FriendList" + bob.UserId + " SetClick");
            w.Do("FriendFunBtn_parent AddFriend");
            // A request to someone who is already a friend gives tip 90007004 and is not stored on
            // the other account.
            w.Until(() => TipShown(90007004), "already a friend tip");
            Assert.Empty(w.Account("bob001").FriendRequests);
        }
    }

    [Fact]
    public void AcceptARequestBothAreFriends()
    {
        using (World w = new World())
        using (WirePlayer bob = WirePlayer.Enter(w, "bob001", "secret2", "Bob"))
        {
            ClickRequestFrom(w, bob);
            // AgreetTo accepts the selected request. The client moves bob from requests to
            // friends, bob is informed, and both server accounts list each other.
            w.Do("FriendFunBtn_parent AgreetTo");

            w.Until(() => Friends().GetFriendDataById(bob.UserId) != null, "friend added");
            Assert.Null(Friends().GetApplyDataById(bob.UserId));
            gs::Protocol.User.friend_relation_agreeapplyfriend inform = bob.Wait<gs::Protocol.User.friend_relation_agreeapplyfriend>(P.FRIEND_AGREEAPPLYFRIEND_INFORM);
            Assert.Equal(Id(w, "player01"), BitConverter.ToInt64(inform._ApplyUser.szBuffer, 0));
            Assert.Contains(bob.UserId, w.Account("player01").Friends);
            Assert.Contains(Id(w, "player01"), w.Account("bob001").Friends);
            w.Until(() => GameObject.Find("friend/Friend/Grid/FriendList" + bob.UserId) != null, "friend row");
        }
    }

    [Fact]
    public void IgnoreOneRequest()
    {
        using (World w = new World())
        using (WirePlayer bob = WirePlayer.Enter(w, "bob001", "secret2", "Bob"))
        {
            ClickRequestFrom(w, bob);
            // Slightly ignores the selected request: the server drops it and no friendship is
            // made.
            w.Do("FriendFunBtn_parent Slightly");

            w.Until(() => Friends().GetApplyDataById(bob.UserId) == null, "request ignored");
            Assert.Empty(w.Account("player01").FriendRequests);
            Assert.Null(Friends().GetFriendDataById(bob.UserId));
            w.Until(() => GameObject.Find("friend/Request/Grid/FriendList" + bob.UserId) == null, "row gone");
        }
    }

    [Fact]
    public void IgnoreAllRequests()
    {
        using (World w = new World())
        using (WirePlayer bob = WirePlayer.Enter(w, "bob001", "secret2", "Bob"))
        using (WirePlayer carol = WirePlayer.Enter(w, "carol01", "secret3", "Carol"))
        {
            w.EnterHome("player01", "secret1", "Hero");
            bob.Send(P.FRIEND_APPLYFRIEND, new gs::Protocol.User.friend_applyfriend { nApplyUserID = Id(w, "player01") });
            carol.Send(P.FRIEND_APPLYFRIEND, new gs::Protocol.User.friend_applyfriend { nApplyUserID = Id(w, "player01") });
            w.Until(() => Friends().mFriendRequestMap.dFriendRequestMap.Count == 2, "requests pushed");
            w.Do("right_btn2 OnClick");
            w.Do("friend/Tabs/Radio1 OnClick");
            // SlightlyAll on the request panel ignores every pending request at once, here bob's
            // and carol's.
            w.Do("friend/Request SlightlyAll");

            w.Until(() => Friends().mFriendRequestMap.dFriendRequestMap.Count == 0, "requests ignored");
            Assert.Empty(w.Account("player01").FriendRequests);
            w.Until(() => GameObject.Find("friend/Request/Grid/FriendList" + bob.UserId) == null, "rows gone");
        }
    }

    [Fact]
    public void RemoveAFriendTheOtherIsTold()
    {
        using (World w = new World())
        using (WirePlayer bob = WirePlayer.Enter(w, "bob001", "secret2", "Bob"))
        using (WirePlayer carol = WirePlayer.Enter(w, "carol01", "secret3", "Carol"))
        {
            EnterWithFriends(w, bob, carol);
            ClickRow(w, 0, bob.UserId);
            w.Do("FriendFunBtn_parent DelFriend");

            // Bob is told with nDeleteUserID set to player01. The friendship is then gone from
            // both server accounts and from the client.
            Assert.Equal(Id(w, "player01"), bob.Wait<gs::Protocol.User.friend_relation_deletefriend>(P.FRIEND_DELETEFRIEND_INFORM).nDeleteUserID);
            w.Until(() => Friends().GetFriendDataById(bob.UserId) == null, "friend removed");
            Assert.DoesNotContain(bob.UserId, w.Account("player01").Friends);
            Assert.DoesNotContain(Id(w, "player01"), w.Account("bob001").Friends);
            w.Until(() => GameObject.Find("friend/Friend/Grid/FriendList" + bob.UserId) == null, "row gone");

            // Removed by the other player: the inform takes the friend out.
            carol.Send(P.FRIEND_DELETEFRIEND, new gs::Protocol.User.friend_deletefriend { nFriendID = Id(w, "player01") });
            // Carol was the only friend left, so her own removal of player01 empties the client's
            // friend map.
            w.Until(() => Friends().mFriendMap.dFriendMap.Count == 0, "removed by the other");
        }
    }

    [Fact]
    public void VisitAFriendLeaveAndVisitAgain()
    {
        using (World w = new World())
        using (WirePlayer bob = WirePlayer.Enter(w, "bob001", "secret2", "Bob"))
        {
            EnterWithFriends(w, bob);
            // Two rounds check that a friend's base can be visited again after leaving it.
            for (int i = 0; i < 2; ++i)
            {
                ClickRow(w, 0, bob.UserId);
                w.Do("FriendFunBtn_parent Access");
                // FBloading is the loading curtain: the visit counts as shown only once
                // VisitPlayerUI is up and the curtain has gone.
                w.Until(() => Client.GetUIMgr().GetPanelState("VisitPlayerUI") && !Client.GetUIMgr().GetPanelState("FBloading"), "visited base shown, curtain open");
                Assert.Equal("Bob", GameObject.Find("VisitPlayerUI/Name").GetComponent<UILabel>().text);
                Assert.Equal(User.MapType.PLAYER, Client.GetUser().GetCurMapType());
                // The visited base must hold one YtFightBuild for each building in bob's server
                // account.
                Assert.Equal(w.Account("bob001").Buildings.Count, Client.GetPlayerGame().GetComponentsInChildren<YtFightBuild>().Length);

                w.Do("VisitPlayerUI Leave");
                // Leaving brings the curtain up and down again before the home map and mainUI are
                // back.
                w.Until(() => !Client.GetUIMgr().GetPanelState("FBloading"), "curtain closed and open again");
                Assert.Equal(User.MapType.HOME, Client.GetUser().GetCurMapType());
                Assert.True(Client.GetUIMgr().GetPanelState("mainUI"));
                Assert.False(Client.GetUIMgr().GetPanelState("VisitPlayerUI"));
            }
        }
    }

    [Fact]
    public void MailAndBattleLogAtLoginAndANewMail()
    {
        using (World w = new World())
        using (WirePlayer bob = WirePlayer.Enter(w, "bob001", "secret2", "Bob"))
        {
            w.Register("player01", "secret1");
            // The mail is sent while player01 is offline and acked with 90001210, so it must be
            // delivered at login.
            bob.Send(P.USER_SENDMAIL, new gs::Protocol.User.sendmail { nReceiveUserID = Id(w, "player01"), nText = "hello there" });
            Assert.Equal(90001210, bob.Wait<gs::Protocol.User.sendmail_ack>(P.USER_SENDMAIL_ACK).nErrorCode);
            lock (w.Server.Lock)
            {
                // A battle log dated an hour before the server's Now, with the stars, loss and
                // loot given here.
                w.Account("player01").BattleLogs.Add(new gs::GameServer.BattleLog { EnemyId = bob.UserId, Nick = "Bob", AttackTm = (int)w.Server.Now() - 3600, Stars = 2, DeadPercent = 50, Gold = 30, Elixir = 40 });
            }
            // Called with no friends, so this is only a login that waits for an empty friend map.
            EnterWithFriends(w);
            w.Until(() => Mails().mAllEmailData.dEmailInfoMap.dEmailInfo.Count == 1 && Mails().mPKDateMap.dPKOneDate.Count == 1, "mail and battle log synced");
            // With exactly one mail, the first value of the dictionary is that mail.
            EmailData.EmailInfo m = new List<EmailData.EmailInfo>(Mails().mAllEmailData.dEmailInfoMap.dEmailInfo.Values)[0];
            Assert.Equal("hello there", m.sMailText);
            Assert.Equal(bob.UserId, m.i64SenderId);
            // The range 0 to 60 shows the sender time is held as an age in seconds, not a
            // timestamp: the mail was just sent.
            Assert.InRange(m.i64SenderTime, 0, 60);
            EmailData.PKOneDate log = new List<EmailData.PKOneDate>(Mails().mPKDateMap.dPKOneDate.Values)[0];
            Assert.Equal("Bob", log.dPKInfoDate.szNickName);
            Assert.Equal(30, log.dPKInfoDate.iGold);
            // AttackTm was set 3600 s before Now, so as an age it reads 3600, plus up to 60 s for
            // the test's run.
            Assert.InRange(log.dPKInfoDate.iAttTm, 3600, 3660);

            // The mail panel opens on the battle log.
            w.Do("left_btn1 OnClick");
            // left_btn1 opens the mail panel on its battle log tab, where each log is one
            // Pkrizhi_list_parent row.
            w.Until(() => UnityEngine.Object.FindObjectsOfType(typeof(Pkrizhi_list_parent)).Length == 1, "battle log row");
            Assert.Equal("Bob", ((Pkrizhi_list_parent)UnityEngine.Object.FindObjectsOfType(typeof(Pkrizhi_list_parent))[0]).mName.text);

            // A mail while logged in is pushed and listed on the mail tab.
            w.Do("mail/GameObject/Mail_yeqian/Radio1 OnClick");
            bob.Send(P.USER_SENDMAIL, new gs::Protocol.User.sendmail { nReceiveUserID = Id(w, "player01"), nText = "second one" });
            w.Until(() => Mails().mAllEmailData.dEmailInfoMap.dEmailInfo.Count == 2, "new mail pushed");
            Assert.All(Mails().mAllEmailData.dEmailInfoMap.dEmailInfo.Values, e => Assert.InRange(e.i64SenderTime, 0, 60));
            // The mail tab's Grid holds one child row per mail, here 2.
            w.Until(() => GameObject.Find("mail/Mail_Mail/Grid").transform.childCount == 2, "mail rows");
            Assert.Equal(2, w.Account("player01").Mails.Count);
        }
    }

    // A raid while the defender is logged in: its battle log is pushed at the fight's end, and the
    // row shows the attacker; its Revenge opens the attacker's base.
    [Fact]
    public void BattleLogPushedDuringTheSessionShowsTheAttacker()
    {
        using (World w = new World())
        using (WirePlayer bob = WirePlayer.Enter(w, "bob001", "secret2", "Bob"))
        {
            EnterWithFriends(w);
            gs::GameServer.Writer open = new gs::GameServer.Writer();
            // Bob's OpenMap foe data is built with the server's own Writer: an Int, then
            // player01's id as a Long, wrapped by Wire.Buf.
            open.Int(30002).Long(Id(w, "player01"));
            bob.Send(P.MAP_OPEN, new gs::Protocol.GameMap.OpenMap { _FoeData = Wire.Buf(open.ToArray()) });
            Assert.Equal(90005001, bob.Wait<gs::Protocol.GameMap.OpenMap_ack>(P.MAP_OPEN_ACK).nErrorCode);
            bob.Send(P.MAP_START, new gs::Protocol.GameMap.StartMap { _Fightbegindata = Wire.Buf(new byte[0]) });
            // Start and end of the fight go with empty buffers; the fight's end is what pushes the
            // battle log to the defender.
            bob.Send(P.MAP_END, new gs::Protocol.GameMap.EndMap { _FightData = Wire.Buf(new byte[0]) });
            w.Until(() => Mails().mPKDateMap.dPKOneDate.Count == 1, "battle log pushed");

            w.Do("left_btn1 OnClick");
            w.Until(() => UnityEngine.Object.FindObjectsOfType(typeof(Pkrizhi_list_parent)).Length == 1, "battle log row");
            // The log row is found by its child name under the panel's clone.
            Assert.Equal("Bob", GameObject.Find("Pkrizhi_viewUI(Clone)/0000000001").GetComponent<Pkrizhi_list_parent>().mName.text);
            w.Do("Pkrizhi_viewUI(Clone)/0000000001 Revenge");
            // Revenge is checked on the server side: player01's account now has bob as its foe.
            w.Until(() => w.Account("player01").FoeId == bob.UserId, "revenge opened Bob's base");
        }
    }

    [Fact]
    public void SendAMailToAFriend()
    {
        using (World w = new World())
        using (WirePlayer bob = WirePlayer.Enter(w, "bob001", "secret2", "Bob"))
        {
            EnterWithFriends(w, bob);
            // Gold is read before the mail so its cost can be checked.
            long gold = w.Account("player01").Gold;
            ClickRow(w, 0, bob.UserId);
            w.Do("FriendFunBtn_parent WriteTo");
            w.Do("mail/Mail_Write/Info OnInput hi Bob");
            w.Do("mail/Mail_Write SendMail");

            gs::Protocol.User.receivemail got = bob.Wait<gs::Protocol.User.receivemail>(P.MAIL_RECEIVEMAIL);
            Assert.Equal("hi Bob", got.szText);
            Assert.Equal(Id(w, "player01"), got.nSendUserID);
            // Sending a mail costs the sender 1 gold on the server.
            Assert.Equal(gold - 1, w.Account("player01").Gold);
            // After sending, tip 90001210 is shown and the text input is emptied.
            w.Until(() => TipShown(90001210) && GameObject.Find("mail/Mail_Write/Info").GetComponent<UIInput>().text == "", "sent, form cleared");
        }
    }

    [Fact]
    public void EmptyTextOrNoReceiverIsNotSent()
    {
        using (World w = new World())
        using (WirePlayer bob = WirePlayer.Enter(w, "bob001", "secret2", "Bob"))
        {
            EnterWithFriends(w, bob);
            ClickRow(w, 0, bob.UserId);
            w.Do("FriendFunBtn_parent WriteTo");
            // Sending with no text gives tip 10000100.
            w.Do("mail/Mail_Write SendMail");
            w.Until(() => TipShown(10000100), "empty text tip");
            w.Do("mail/Mail_Write Clear");
            w.Do("mail/Mail_Write/Info OnInput hi Bob");
            w.Do("mail/Mail_Write SendMail");
            // After Clear the form has no receiver, so text alone gives tip 10000101. Neither
            // attempt reaches bob's account.
            w.Until(() => TipShown(10000101), "no receiver tip");
            Assert.Empty(w.Account("bob001").Mails);
        }
    }

    [Fact]
    public void BugReportIsKept()
    {
        using (World w = new World())
        {
            w.EnterHome("player01", "secret1", "Hero");
            // left_btn0 opens the Bug panel, whose input takes the report text.
            w.Do("left_btn0 OnClick");
            w.Do("Bug/Input OnInput the wall looks wrong");
            w.Do("Bug SendBugMail");
            w.Until(() => w.Account("player01").BugReports.Count == 1, "report kept");
            Assert.Equal("the wall looks wrong", w.Account("player01").BugReports[0]);
            // Tip 10079 is shown once the report is kept.
            Assert.True(TipShown(10079));
        }
    }

    [Fact]
    public void TooShortOrTooLongIsNotSent()
    {
        using (World w = new World())
        {
            w.EnterHome("player01", "secret1", "Hero");
            w.Do("left_btn0 OnClick");
            w.Do("Bug/Input OnInput short");
            w.Do("Bug SendBugMail");
            // Tip 10078 gets "10" in its "%1"; "short" has only five letters.
            w.Until(() => TipShown(10078, "10"), "too short tip");
            w.Do("Bug/Input OnInput " + new string('x', 100));
            w.Do("Bug SendBugMail");
            // The 100-letter report has no tip to wait for, so a fixed half-second wait gives the
            // server time before checking that nothing was kept.
            w.Wait(0.5f);
            Assert.Empty(w.Account("player01").BugReports);
        }
    }
}

/// <summary>
/// The second player: a raw client of the wire protocol (the server stand-in's own codec), logged
/// in to the same server as the Host's client. Only the other player's side of a job is driven
/// through it.
/// </summary>
public sealed class WirePlayer : IDisposable
{
    private readonly Socket m_Socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
    /// <summary>
    /// Received messages as (message id, payload after the id), in arrival order. The reader thread
    /// adds and Wait removes, both under lock on this list.
    /// </summary>
    private readonly List<KeyValuePair<int, byte[]>> m_In = new List<KeyValuePair<int, byte[]>>();
    /// <summary>
    /// Set by Enter once the login is through, from the server's account.
    /// </summary>
    public long UserId;

    public WirePlayer(int port)
    {
        m_Socket.Connect("127.0.0.1", port);
        // A background thread, so a reader still blocked in Receive does not keep the test process
        // alive.
        new Thread(Read) { IsBackground = true }.Start();
    }

    /// <summary>Registers, logs in and names a new account; returns once its login data came.</summary>
    public static WirePlayer Enter(World w, string id, string pwd, string nick)
    {
        WirePlayer p = new WirePlayer(w.Server.TcpPort);
        // The steps go in a fixed order, each waiting for its ack: register, enter, then create
        // the nickname.
        p.Send(P.LOGINPRO_REGISTER, new gs::Protocol.Login.Register { nPlatform = 1, szAccount = id, szPassword = pwd, szRePassword = pwd });
        p.Wait<gs::Protocol.Login.Register_ack>(P.LOGINPRO_REGISTER_ACK);
        p.Send(P.LOGINPRO_ENTER, new gs::Protocol.Login._enter { nPlatform = 1, account = id, password = pwd });
        p.Wait<gs::Protocol.Login._enter_ack>(P.LOGINPRO_ENTER_ACK);
        p.Send(P.USER_CREATENAME, new gs::Protocol.User.createname { szNkName = nick });
        // FRIEND_SYNFRIENDDATS is the message waited for as the sign that the account's login data
        // has come.
        p.Wait<gs::Protocol.User.friend_synfrienddata>(P.FRIEND_SYNFRIENDDATS);
        p.UserId = w.Account(id).UserId;
        return p;
    }

    public void Send(int msgId, object msg)
    {
        // Encode writes the message id and body, and Frame adds the header that Read on the other
        // end parses.
        m_Socket.Send(Wire.Frame(Wire.Encode(msgId, msg)));
    }

    /// <summary>The first message msgId received (and not yet taken), decoded; fails after 5 s.</summary>
    public T Wait<T>(int msgId)
    {
        // Polls every 5 ms until a 5 s deadline on the wall clock.
        DateTime end = DateTime.Now.AddSeconds(5);
        while (DateTime.Now < end)
        {
            lock (m_In)
            {
                // Takes the earliest match and leaves messages with other ids queued, so two Waits
                // on the same id get two messages in arrival order.
                for (int i = 0; i < m_In.Count; ++i)
                {
                    if (m_In[i].Key == msgId)
                    {
                        byte[] rest = m_In[i].Value;
                        m_In.RemoveAt(i);
                        return (T)Wire.Decode(typeof(T), msgId, rest);
                    }
                }
            }
            Thread.Sleep(5);
        }
        // An xunit exception, so the test fails with the message id that never came.
        throw new Xunit.Sdk.XunitException("the other player never got message " + msgId);
    }

    private void Read()
    {
        // Any exception, such as Receive failing after Dispose closes the socket, ends the reader
        // thread quietly.
        try
        {
            // Each frame is a header of Wire.HeadSize bytes followed by a body.
            byte[] head = new byte[Wire.HeadSize];
            while (Fill(head))
            {
                // Header bytes 4 and 5 give the body's length as a 16-bit little-endian number:
                // 0x10 and 0x01 give 272, and the most is 65535.
                byte[] body = new byte[head[4] | (head[5] << 8)];
                if (!Fill(body))
                {
                    break;
                }
                // The body's first 4 bytes are the message id and the rest is the payload. A body
                // under 4 bytes makes a negative array size, which throws and ends the reader.
                byte[] rest = new byte[body.Length - 4];
                Array.Copy(body, 4, rest, 0, rest.Length);
                lock (m_In)
                {
                    m_In.Add(new KeyValuePair<int, byte[]>(BitConverter.ToInt32(body, 0), rest));
                }
            }
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Receive may return fewer bytes than asked, so this loops until the buffer is full. It
    /// returns false when the socket returns 0 or less, which stops Read.
    /// </summary>
    private bool Fill(byte[] b)
    {
        int n = 0;
        while (n < b.Length)
        {
            int r = m_Socket.Receive(b, n, b.Length - n, SocketFlags.None);
            if (r <= 0)
            {
                return false;
            }
            n += r;
        }
        return true;
    }

    public void Dispose()
    {
        // Closing the socket makes the reader thread's blocked Receive fail, which ends that
        // thread.
        m_Socket.Close();
    }
}
