// Stand-in for the game's server: mail between players, visits, friends and friend requests (with
// the pushes to the other player), friendly battles and the arena ranking.
using System;
using System.Collections.Generic;
using P = Protocol._MESSAGE_ID;

namespace GameServer
{
    public partial class Server
    {
        public const int MailCost = 1;             // VarDef.MAIL_SEND_COST, gold
        public const int MaxMails = 20;            // VarDef.MAX_EMAIL_NUM
        public const int MaxFriends = 50;
        public const int RecommendCount = 10;
        public const int RankingSize = 50;

        #region mail
        /// <summary>Costs 1 gold; kept in the receiver's mailbox and pushed with MAIL_RECEIVEMAIL when connected.</summary>
        private void OnSendMail(Session s, Protocol.User.sendmail r)
        {
            Account a = s.Account;
            Account to = ById(r.nReceiveUserID);
            int code = 90001210;
            if (to == null || to == a || string.IsNullOrEmpty(r.nText))
            {
                code = CodeNoData;
            }
            else if (!Has(a, Res.Gold, MailCost))
            {
                code = CodeNoGold;
            }
            s.Send(new Protocol.User.sendmail_ack { nMsgID = P.USER_SENDMAIL_ACK, nErrorCode = code });
            if (code != 90001210)
            {
                return;
            }
            Pay(a, Res.Gold, MailCost);
            Mail m = new Mail { Type = 1, SenderId = a.UserId, Time = (int)Now(), SenderNick = a.NickName, Text = r.nText };
            to.Mails.Add(m);
            while (to.Mails.Count > MaxMails)
            {
                to.Mails.RemoveAt(0);
            }
            if (to.Session != null)
            {
                to.Session.Send(new Protocol.User.receivemail { nMsgID = P.MAIL_RECEIVEMAIL, nType = m.Type, nSendUserID = m.SenderId, nTm = (int)(Now() - m.Time),
                    szSendNkName = m.SenderNick, szText = m.Text });
            }
            else
            {
                to.NewMail = true;
            }
        }
        #endregion

        #region visit
        /// <summary>The visited player's name, cups and buildings (the USER_SYNDATA build buffer).</summary>
        private void OnVisit(Session s, Protocol.User.visituser r)
        {
            Account o = ById(r.nUserID);
            byte[] builds = o != null ? BuildBlob(o) : new Writer().Long(Now()).ToArray();
            s.Send(new Protocol.User.visituser_ack { nMsgID = P.USER_VISITUSER_ACK, nUserID = r.nUserID, szNickName = o != null ? o.NickName : string.Empty,
                nCup = o != null ? o.Cups : 0, _BuildData = Wire.Buf(builds) });
        }
        #endregion

        #region friends
        private List<Account> Users(IEnumerable<long> ids)
        {
            List<Account> l = new List<Account>();
            foreach (long id in ids)
            {
                Account o = ById(id);
                if (o != null)
                {
                    l.Add(o);
                }
            }
            return l;
        }

        /// <summary>FRIEND_SYNFRIENDDATS: i32 n, n friends {i64, str, i32}, i32 m, m requests.</summary>
        internal void SendFriendSync(Session s)
        {
            Account a = s.Account;
            Writer w = new Writer();
            List<Account> friends = Users(a.Friends);
            w.Int(friends.Count);
            foreach (Account f in friends)
            {
                UserRec(w, f);
            }
            List<Account> req = Users(a.FriendRequests);
            w.Int(req.Count);
            foreach (Account f in req)
            {
                UserRec(w, f);
            }
            s.Send(new Protocol.User.friend_synfrienddata { nMsgID = P.FRIEND_SYNFRIENDDATS, _Friend = Wire.Buf(w.ToArray()) });
        }

        private static byte[] UserBlob(Account a)
        {
            return UserRec(new Writer(), a).ToArray();
        }

        private void OnFriendApply(Session s, Protocol.User.friend_applyfriend r)
        {
            Account a = s.Account;
            Account o = ById(r.nApplyUserID);
            int code = 90007110;
            if (o == null || o == a)
            {
                code = 90007001;
            }
            else if (a.Friends.Contains(o.UserId))
            {
                code = 90007004;
            }
            else if (o.FriendRequests.Contains(a.UserId))
            {
                code = 90007009;
            }
            else if (a.Friends.Count >= MaxFriends)
            {
                code = 90007002;
            }
            else if (o.Friends.Count >= MaxFriends)
            {
                code = 90007003;
            }
            s.Send(new Protocol.User.friend_applyfriend_ack { nMsgID = P.FRIEND_APPLYFRIEND_ACK, nErrorCode = code, nApplyUserID = r.nApplyUserID });
            if (code == 90007110)
            {
                o.FriendRequests.Add(a.UserId);
                if (o.Session != null)
                {
                    o.Session.Send(new Protocol.User.friend_relation_applyfriend { nMsgID = P.FRIEND_APPLYFRIEND_INFORM, _ApplyUser = Wire.Buf(UserBlob(a)) });
                }
            }
        }

        private void OnFriendAgree(Session s, Protocol.User.friend_agreeapplyfriend r)
        {
            Account a = s.Account;
            Account o = ById(r.nApplyUserID);
            int code = 90007120;
            if (!a.FriendRequests.Contains(r.nApplyUserID))
            {
                code = 90007010;
            }
            else if (o == null)
            {
                code = 90007001;
            }
            else if (a.Friends.Count >= MaxFriends)
            {
                code = 90007002;
            }
            else if (o.Friends.Count >= MaxFriends)
            {
                code = 90007003;
            }
            s.Send(new Protocol.User.friend_agreeapplyfriend_ack { nMsgID = P.FRIEND_AGREEAPPLYFRIEND_ACK, nErrorCode = code, nApplyUserID = r.nApplyUserID });
            if (code != 90007120)
            {
                return;
            }
            a.FriendRequests.Remove(o.UserId);
            o.FriendRequests.Remove(a.UserId);
            if (!a.Friends.Contains(o.UserId))
            {
                a.Friends.Add(o.UserId);
            }
            if (!o.Friends.Contains(a.UserId))
            {
                o.Friends.Add(a.UserId);
            }
            if (o.Session != null)
            {
                o.Session.Send(new Protocol.User.friend_relation_agreeapplyfriend { nMsgID = P.FRIEND_AGREEAPPLYFRIEND_INFORM, _ApplyUser = Wire.Buf(UserBlob(a)) });
            }
        }

        private void OnFriendIgnore(Session s, Protocol.User.friend_ignoreapplyfriend r)
        {
            Account a = s.Account;
            int code = a.FriendRequests.Remove(r.nApplyUserID) ? 90007130 : 90007010;
            s.Send(new Protocol.User.friend_ignoreapplyfriend_ack { nMsgID = P.FRIEND_IGNOREAPPLYFRIEND_ACK, nErrorCode = code, nApplyUserID = r.nApplyUserID });
        }

        private void OnFriendIgnoreAll(Session s, Protocol.User.friend_ignoreallapplyfriend r)
        {
            s.Account.FriendRequests.Clear();
            s.Send(new Protocol.User.friend_ignoreallapplyfriend_ack { nMsgID = P.FRIEND_IGNOREALLAPPLYFRIEND_ACK, nErrorCode = 90007140 });
        }

        private void OnFriendDelete(Session s, Protocol.User.friend_deletefriend r)
        {
            Account a = s.Account;
            Account o = ById(r.nFriendID);
            int code = a.Friends.Remove(r.nFriendID) ? 90007150 : 90007012;
            s.Send(new Protocol.User.friend_deletefriend_ack { nMsgID = P.FRIEND_DELETEFRIEND_ACK, nErrorCode = code, nFriendID = r.nFriendID });
            if (code == 90007150 && o != null)
            {
                o.Friends.Remove(a.UserId);
                if (o.Session != null)
                {
                    o.Session.Send(new Protocol.User.friend_relation_deletefriend { nMsgID = P.FRIEND_DELETEFRIEND_INFORM, nDeleteUserID = a.UserId });
                }
            }
        }

        /// <summary>Named players who are neither this player, a friend nor already asked, closest in cups first.</summary>
        private void OnFriendRecommend(Session s, Protocol.User.friend_getrecommentlist r)
        {
            Account a = s.Account;
            List<Account> c = new List<Account>();
            foreach (Account o in Accounts.Values)
            {
                if (o != a && !string.IsNullOrEmpty(o.NickName) && !a.Friends.Contains(o.UserId) && !o.FriendRequests.Contains(a.UserId))
                {
                    c.Add(o);
                }
            }
            c.Sort((x, y) => Math.Abs(x.Cups - a.Cups).CompareTo(Math.Abs(y.Cups - a.Cups)));
            if (c.Count > RecommendCount)
            {
                c.RemoveRange(RecommendCount, c.Count - RecommendCount);
            }
            s.Send(new Protocol.User.friend_getrecommentlist_ack { nMsgID = P.FRIEND_GETRECOMMENTLIST_ACK, nErrorCode = c.Count > 0 ? 90007170 : 90007171,
                _Recomment = Wire.Buf(UserListBlob(c, Wire.SizeOf("SynReSetFriendData"))) });
        }

        private void OnFriendSearch(Session s, Protocol.User.friend_serchfriendbynkname r)
        {
            Account a = s.Account;
            string nick = (r.szNkName ?? string.Empty).Trim();
            Account o = nick.Length > 0 ? FindByNick(nick) : null;
            int code = 90007180;
            if (nick.Length == 0)
            {
                code = 90007181;
            }
            else if (o == a)
            {
                code = 90007183;
            }
            else if (o == null)
            {
                code = 90007182;
            }
            List<Account> found = new List<Account>();
            if (code == 90007180)
            {
                found.Add(o);
            }
            s.Send(new Protocol.User.friend_serchfriendbynkname_ack { nMsgID = P.FRIEND_SERCHFRIENDBYNKNAME_ACK, nErrorCode = code,
                _UserInfo = Wire.Buf(UserListBlob(found, Wire.SizeOf("SynReSetFriendData"))) });
        }

        /// <summary>A friendly battle: the ack, then MAP_OPEN_ACK of map 30003 with the friend's base.</summary>
        private void OnFriendCompareNotes(Session s, Protocol.User.friend_comparenotes r)
        {
            Account a = s.Account;
            Account o = ById(r.nFriendID);
            int code = o != null && a.Friends.Contains(o.UserId) ? 90007160 : 90007012;
            s.Send(new Protocol.User.friend_comparenotes_ack { nMsgID = P.FRIEND_COMPARENOTES_ACK, nErrorCode = code, nFriendID = r.nFriendID });
            if (code != 90007160)
            {
                return;
            }
            a.MapId = 30003;
            a.FoeId = o.UserId;
            a.MapStarted = false;
            s.Send(new Protocol.GameMap.OpenMap_ack { nMsgID = P.MAP_OPEN_ACK, nErrorCode = 90005001, nMapID = 30003, _FoeData = Wire.Buf(FoeBlob(o)) });
        }
        #endregion

        #region ranking
        /// <summary>Named players by cups; 90008002 (keep the cached list) when the client already has this version.</summary>
        private void OnRanking(Session s, Protocol.Arena.getranking r)
        {
            if (r.nVer == m_RankingVersion)
            {
                s.Send(new Protocol.Arena.getranking_ack { nMsgID = P.ARENA_GETRANKING_ACK, nErrorCode = 90008002, nVer = m_RankingVersion, _Ranking = Wire.Buf(null) });
                return;
            }
            List<Account> l = new List<Account>();
            foreach (Account o in Accounts.Values)
            {
                if (!string.IsNullOrEmpty(o.NickName))
                {
                    l.Add(o);
                }
            }
            l.Sort((x, y) => y.Cups != x.Cups ? y.Cups.CompareTo(x.Cups) : x.UserId.CompareTo(y.UserId));
            if (l.Count > RankingSize)
            {
                l.RemoveRange(RankingSize, l.Count - RankingSize);
            }
            s.Send(new Protocol.Arena.getranking_ack { nMsgID = P.ARENA_GETRANKING_ACK, nErrorCode = 90008001, nVer = m_RankingVersion,
                _Ranking = Wire.Buf(UserListBlob(l, RankRecordSize)) });
        }
        #endregion
    }
}
