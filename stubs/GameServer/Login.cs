// Stand-in for the game's server: registration, login, version check, the character name and the
// pushes that follow a login.
using System;
using System.Collections.Generic;
using P = Protocol._MESSAGE_ID;

namespace GameServer
{
    public partial class Server
    {
        // Result codes the client compares with (VarDef.cs, the handlers' literals).
        internal const int CodeNoData = 90004001;          // CLIENTPROCODE_DEFINE_NODATA
        internal const int CodeNoConfig = 90004002;        // CLIENTPROCODE_DEFINE_NOCONFIG
        internal const int CodeNoMoney = 90001000;         // CLIENTPROCODE_USER_NOMONEY
        internal const int CodeNoQueue = 90001001;         // CLIENTPROCODE_USER_NOQUEUE
        internal const int CodeNoSincerity = 90001007;
        internal const int CodeNoFeats = 90001008;
        internal const int CodeNoGold = 90001009;
        internal const int CodeNoRmb = 90001010;

        /// <summary>Every request id the client's ProtocolManager encodes, with its struct and handler.</summary>
        private void InitHandlers()
        {
            // login and account
            On<Protocol.Login._version>(P.LOGINPRO_VERSION, OnVersion, false);
            On<Protocol.Login.Register>(P.LOGINPRO_REGISTER, OnRegister, false);
            On<Protocol.Login.Fastregi>(P.LOGINPRO_FASTREGI, OnFastRegi, false);
            On<Protocol.Login._enter>(P.LOGINPRO_ENTER, OnEnter, false);
            On<Protocol.Login._enter_PLATFORM2g>(P.LOGINPRO_ENTER_PLATFORM2g, (s, r) => OnPlatformEnter(s, "2g", r.szUIN), false);
            On<Protocol.Login._enter_PLATFORM3g>(P.LOGINPRO_ENTER_PLATFORM3g, (s, r) => OnPlatformEnter(s, "3g", r.szMid), false);
            On<Protocol.Login._enter_PLATFORM4g>(P.LOGINPRO_ENTER_PLATFORM4g, (s, r) => OnPlatformEnter(s, "4g", r.szToken), false);
            On<Protocol.Login.Heartbeat>(P.LOGINPRO_HEARTBEAT, (s, r) => { Heartbeats++; }, false);
            On<Protocol.User.createname>(P.USER_CREATENAME, OnCreateName);
            On<Protocol.User.EnterScreen>(P.USER_ENTER_SCREEN, OnEnterScreen);
            // buildings, soldiers, queues
            On<Protocol.Build.Create>(P.BUILDPRO_CREATE, OnBuildCreate);
            On<Protocol.Build.UpLevel>(P.BUILDPRO_UPLEVEL, OnBuildUpLevel);
            On<Protocol.Build.Move>(P.BUILDPRO_MOVE, OnBuildMove);
            On<Protocol.Build.Sell>(P.BUILDPRO_SELL, OnBuildSell);
            On<Protocol.Build.Gains>(P.BUILDPRO_GAINS, OnBuildGains);
            On<Protocol.Soldier.Create>(P.SOLDIER_CREATE, OnSoldierCreate);
            On<Protocol.Soldier.Cancel>(P.SOLDIER_CANCEL, OnSoldierCancel);
            On<Protocol.Soldier.UpLevel>(P.SOLDIER_UPLEVEL, OnSoldierUpLevel);
            On<Protocol.User.fastcreatesoldier>(P.USER_FASTCREATESOLDIER, OnFastCreateSoldier);
            On<Protocol.User.clearuserqueue>(P.USER_CLEARUSERQUEUE, OnClearQueue);
            On<Protocol.User.adduserqueue>(P.USER_ADDUSERQUEUE, OnAddQueue);
            // heroes
            On<Protocol.Hero.Hero_exchangehero>(P.HERO_EXCHANGEHERO, OnHeroExchange);
            On<Protocol.Hero.Hero_employhero>(P.HERO_EMPLOYHERO, OnHeroEmploy);
            On<Protocol.Hero.Hero_resethero>(P.HERO_RESETHERO, OnHeroReset);
            On<Protocol.Hero.Hero_setherowork>(P.HERO_SETHEROWORK, OnHeroWork);
            On<Protocol.Hero.Hero_firehero>(P.HERO_FIREHERO, OnHeroFire);
            On<Protocol.Hero.Hero_intensifyheroequip>(P.HERO_INTENSIFYHEROEQUIP, OnHeroEquip);
            On<Protocol.Hero.Hero_heropractice>(P.HERO_HEROPRACTICE, OnHeroPractice);
            On<Protocol.Hero.Hero_cancelheropractice>(P.HERO_CANCELHEROPRACTICE, OnHeroCancelPractice);
            On<Protocol.Hero.Hero_herousedrug>(P.HERO_HEROUSEDRUG, OnHeroUseDrug);
            On<Protocol.Hero.Hero_heroskilllevelup>(P.HERO_HEROSKILLLEVELUP, OnHeroSkillUp);
            On<Protocol.User.addheropractice>(P.USER_ADDHEROPRACTICE, OnAddHeroPractice);
            On<Protocol.User.buydrug>(P.USER_BUYDRUG, OnBuyDrug);
            // maps
            On<Protocol.GameMap.OpenMap>(P.MAP_OPEN, OnMapOpen);
            On<Protocol.GameMap.StartMap>(P.MAP_START, OnMapStart);
            On<Protocol.GameMap.EndMap>(P.MAP_END, OnMapEnd);
            On<Protocol.GameMap.Map_AppEndFight>(P.MAP_APPENDFIGHTDATA, OnMapAppend);
            On<Protocol.GameMap.LeaveMap>(P.MAP_LEAVE, OnMapLeave);
            On<Protocol.GameMap.MopUpMap>(P.MAP_MOPUPMAP, OnMopUp);
            On<Protocol.GameMap.MopUpMapCencel>(P.MAP_CANCELMOPUPMAP, OnMopUpCancel);
            On<Protocol.GameMap.AddEctivityCount>(P.MAP_ADDECTIVITYCOUNT, OnAddEctivityCount);
            On<Protocol.User.setmopupmapend>(P.USER_SETMOPUPMAPEND, OnMopUpFinish);
            On<Protocol.User.buyfightsign>(P.USER_BUYFIGHTSIGN, OnBuyFightSign);
            // mail, visits, friends, ranking
            On<Protocol.User.sendmail>(P.USER_SENDMAIL, OnSendMail);
            On<Protocol.User.visituser>(P.USER_VISITUSER, OnVisit);
            On<Protocol.User.friend_getsyndata>(P.FRIEND_GETSYNDATA, (s, r) => SendFriendSync(s));
            On<Protocol.User.friend_applyfriend>(P.FRIEND_APPLYFRIEND, OnFriendApply);
            On<Protocol.User.friend_agreeapplyfriend>(P.FRIEND_AGREEAPPLYFRIEND, OnFriendAgree);
            On<Protocol.User.friend_ignoreapplyfriend>(P.FRIEND_IGNOREAPPLYFRIEND, OnFriendIgnore);
            On<Protocol.User.friend_ignoreallapplyfriend>(P.FRIEND_IGNOREALLAPPLYFRIEND, OnFriendIgnoreAll);
            On<Protocol.User.friend_getrecommentlist>(P.FRIEND_GETRECOMMENTLIST, OnFriendRecommend);
            On<Protocol.User.friend_comparenotes>(P.FRIEND_COMPARENOTES, OnFriendCompareNotes);
            On<Protocol.User.friend_deletefriend>(P.FRIEND_DELETEFRIEND, OnFriendDelete);
            On<Protocol.User.friend_serchfriendbynkname>(P.FRIEND_SERCHFRIENDBYNKNAME, OnFriendSearch);
            On<Protocol.Arena.getranking>(P.ARENA_GETRANKING, OnRanking);
            // awards, shop, activity and the rest
            On<Protocol.User.getdayaward>(P.USER_GETDAYAWARD, OnDayAward);
            On<Protocol.User.getcountaward>(P.USER_GETCOUNTAWARD, OnCountAward);
            On<Protocol.User.Exchange>(P.CLIENTPRO_EXCHANGE, OnExchangeCode);
            On<Protocol.GameActivity.GetActivityData>(P.CLIENTPRO_GAMEACTIVITY_GETACTIVITYDATA, OnActivityGet);
            On<Protocol.GameActivity.ActivityExchange>(P.CLIENTPRO_GAMEACTIVITY_ACTIVITYEXCHANGE, OnActivityExchange);
            On<Protocol.User.buyrespack>(P.USER_BUYRESPACK, OnBuyResPack);
            On<Protocol.User.buyshield>(P.USER_BUYSHIELD, OnBuyShield);
            On<Protocol.User.saveguide>(P.USER_SAVEGUIDE, OnSaveGuide);
            On<Protocol.User.Bug>(P.CLIENTPRO_BUG, OnBug);
            On<Protocol.Buy.beginbuy>(P.CLIENTPRO_BEGINBUY, OnBeginBuy);
            On<Protocol.Buy.checkbuy>(P.CLIENTPRO_CHECKBUY, OnCheckBuy);
            On<Protocol.Buy.PLATFORM1g>(P.BUY_PLATFORM1g, OnPlatformPay);
        }

        #region version, register, login
        private void OnVersion(Session s, Protocol.Login._version r)
        {
            int code = r.szVersion == GameVersion ? 90000240 : 90000250;
            s.Send(new Protocol.Login._version_ack { nMsgID = P.LOGINPRO_VERSION_ACK, nErrorCode = code });
        }

        /// <summary>90000030 registered, 90000050 name taken, 90000040 refused (empty or mismatched).</summary>
        private void OnRegister(Session s, Protocol.Login.Register r)
        {
            int code;
            if (string.IsNullOrEmpty(r.szAccount) || string.IsNullOrEmpty(r.szPassword) || r.szPassword != r.szRePassword)
            {
                code = 90000040;
            }
            else if (Accounts.ContainsKey(r.szAccount))
            {
                code = 90000050;
            }
            else
            {
                NewAccount(r.szAccount, r.szPassword);
                code = 90000030;
            }
            s.Send(new Protocol.Login.Register_ack { nMsgID = P.LOGINPRO_REGISTER_ACK, nErrorCode = code });
        }

        /// <summary>A new account with a generated name and password, sent back to the client.</summary>
        private void OnFastRegi(Session s, Protocol.Login.Fastregi r)
        {
            string name;
            do
            {
                name = "guest" + m_NextUserId;
            }
            while (Accounts.ContainsKey(name));
            byte[] rnd = new byte[6];
            System.Security.Cryptography.RandomNumberGenerator.Fill(rnd);
            string password = Convert.ToHexString(rnd).ToLowerInvariant();
            NewAccount(name, password);
            s.Send(new Protocol.Login.Fastregi_ack { nMsgID = P.LOGINPRO_FASTREGI_ACK, nErrorCode = 90000010, szAccount = name, szPassword = password });
        }

        /// <summary>90000060 in, 90000070 unknown account or wrong password, 90000090 already logged in.</summary>
        private void OnEnter(Session s, Protocol.Login._enter r)
        {
            Account a;
            int code;
            if (!Accounts.TryGetValue(r.account ?? string.Empty, out a) || a.Password != r.password)
            {
                code = 90000070;
            }
            else if (a.Session != null || s.Account != null)
            {
                code = 90000090;
            }
            else
            {
                code = 90000060;
            }
            s.Send(new Protocol.Login._enter_ack { nMsgID = P.LOGINPRO_ENTER_ACK, nErrorCode = code });
            if (code == 90000060)
            {
                AfterLogin(s, a);
            }
        }

        /// <summary>
        /// Platform logins carry a platform's token, which only that platform can vouch for; there is
        /// no platform here, so they are refused like a wrong password.
        /// </summary>
        private void OnPlatformEnter(Session s, string platform, string user)
        {
            Log("platform " + platform + " login of '" + user + "' refused: no platform to verify it");
            s.Send(new Protocol.Login._enter_ack { nMsgID = P.LOGINPRO_ENTER_ACK, nErrorCode = 90000070 });
        }

        /// <summary>
        /// After ENTER_ACK: CONNINFO, then CREATENAME_ACK 90001002 without a name (the rest comes
        /// once the name is made), else SYNDATA, NOTICE, the mail, battle-log and friend syncs.
        /// </summary>
        private void AfterLogin(Session s, Account a)
        {
            s.Account = a;
            a.Session = s;
            a.MapId = 0;
            a.MapStarted = false;
            a.EnteredScreen = false;
            long today = Now() / 86400;
            if (a.LastLoginDay != today)
            {
                a.LoginDays = a.LastLoginDay == today - 1 ? a.LoginDays + 1 : 1;
                int days = Math.Max(1, Data.Get("dayawad").Keys.Count);
                a.DayAwardId = (a.LoginDays - 1) % days + 1;
                a.LastLoginDay = today;
            }
            s.Send(new Protocol.Login._conninfo { nMsgID = P.LOGINPRO_CONNINFO, nSessionID = s.Id, nUserID = a.UserId, nServerID = 1 });
            if (string.IsNullOrEmpty(a.NickName))
            {
                // The client asks for the name and moves on to loading on 90001005
                // (User.CreateNameAck), so the rest follows the name (OnCreateName).
                s.Send(new Protocol.User.createname_ack { nMsgID = P.USER_CREATENAME_ACK, nErrorCode = 90001002 });
                return;
            }
            SendEnterData(s, a);
        }

        /// <summary>SYNDATA, NOTICE, then the mail, battle-log and friend syncs.</summary>
        private void SendEnterData(Session s, Account a)
        {
            s.Send(SynData(a));
            s.Send(NoticeMsg());
            s.Send(new Protocol.User.synEmail_ack { nMsgID = P.MAIL_SYNMAILDATA, _Email = Wire.Buf(MailBlob(a)) });
            a.NewMail = false;
            s.Send(new Protocol.Arena.Arena_synbattlelog_ack { nMsgID = P.ARENA_SYNBATTLELOG, _BattleLogData = Wire.Buf(BattleLogBlob(a)) });
            SendFriendSync(s);
        }

        private Protocol.User.Notice NoticeMsg()
        {
            Writer w = new Writer();
            w.Int(Notices.Count);
            foreach (string[] n in Notices)
            {
                w.Str(n[0]).Str(n[1]);
            }
            return new Protocol.User.Notice { nMsgID = P.CLIENTPRO_NOTICE, sData = Wire.Buf(w.ToArray()) };
        }

        /// <summary>
        /// 90001005 named; 90001003 taken (or already named); 90001004 longer than 7 characters;
        /// 90001006 empty or containing control characters.
        /// </summary>
        private void OnCreateName(Session s, Protocol.User.createname r)
        {
            Account a = s.Account;
            string name = (r.szNkName ?? string.Empty).Trim();
            int code;
            if (name.Length == 0 || name.IndexOfAny(new[] { '\r', '\n', '\t', '\0' }) >= 0)
            {
                code = 90001006;
            }
            else if (name.Length > 7)
            {
                code = 90001004;
            }
            else if (!string.IsNullOrEmpty(a.NickName) || FindByNick(name) != null)
            {
                code = 90001003;
            }
            else
            {
                a.NickName = name;
                m_RankingVersion++;
                code = 90001005;
            }
            s.Send(new Protocol.User.createname_ack { nMsgID = P.USER_CREATENAME_ACK, nErrorCode = code });
            if (code == 90001005)
            {
                SendEnterData(s, a);
            }
        }

        private void OnEnterScreen(Session s, Protocol.User.EnterScreen r)
        {
            s.Account.EnteredScreen = true;
        }

        internal Account FindByNick(string nick)
        {
            foreach (Account a in Accounts.Values)
            {
                if (a.NickName == nick)
                {
                    return a;
                }
            }
            return null;
        }

        internal Account ById(long id)
        {
            foreach (Account a in Accounts.Values)
            {
                if (a.UserId == id)
                {
                    return a;
                }
            }
            return null;
        }
        #endregion

        #region new account
        // What a new account starts with.
        public const int StartGold = 1000;
        public const int StartElixir = 1000;
        public const int StartFightSign = 50;
        public const int StartSincerity = 1000;
        public const int StartFeats = 3000;
        public const int StartMoney = 500;
        public const int StartGuide = 1;            // the first guide step (0 = no guide)
        public const long MainBuildDefId = 10101;
        public const int MainBuildX = 20;
        public const int MainBuildY = 20;
        public const int StartQueuesPerType = 2;
        public const int StartPracticeSlots = 1;

        /// <summary>Creates an account (as register and quick register do) and returns it.</summary>
        public Account NewAccount(string name, string password)
        {
            lock (Lock)
            {
                long now = Now();
                Account a = new Account();
                a.UserId = m_NextUserId++;
                a.Name = name;
                a.Password = password;
                a.CreatedTm = now;
                a.Gold = StartGold;
                a.Elixir = StartElixir;
                a.FightSign = StartFightSign;
                a.Sincerity = StartSincerity;
                a.Feats = StartFeats;
                a.Money = StartMoney;
                a.Guide = StartGuide;
                for (int type = 1; type <= 2; type++)
                {
                    for (int i = 0; i < StartQueuesPerType; i++)
                    {
                        a.Queues.Add(new WorkQueue { Type = type });
                    }
                }
                Building main = new Building { Id = a.NextBuildId++, DefId = MainBuildDefId, Lv = 1, X = MainBuildX, Y = MainBuildY, LastGainsTm = now };
                a.Buildings[main.Id] = main;
                Table tasks = Data.Get("Task");
                foreach (long id in tasks.Keys)
                {
                    if (tasks.Long(id, "Previoustask") == 0)
                    {
                        a.Tasks.Add(NewTask(a, (int)id));
                    }
                }
                Table ect = Data.Get("PveEctivityMap");
                foreach (long id in ect.Keys)
                {
                    a.Ectivity[(int)id] = new[] { ect.Int(id, "number"), 0 };
                }
                Table count = Data.Get("countaward");
                a.CountAwardId = count.Keys.Count > 0 ? (int)count.Keys[0] : 0;
                a.CountAwardStartTm = now;
                for (int i = 0; i < StartPracticeSlots; i++)
                {
                    a.Practice.Add(new PracticeSlot());
                }
                RefreshRecruits(a);
                Accounts[name] = a;
                Log("account '" + name + "' created, user id " + a.UserId);
                return a;
            }
        }
        #endregion
    }
}
