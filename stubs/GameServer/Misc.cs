// Stand-in for the game's server: tasks (TASK_MODIFY), day and count awards, exchange codes, the
// material-exchange activity, resource packs, shields, guide saves, bug reports and purchases.
using System;
using System.Collections.Generic;
using P = Protocol._MESSAGE_ID;

namespace GameServer
{
    /// <summary>A material-exchange activity as CLIENTPRO_GAMEACTIVITY_SYNACTIVITYDATA carries it.</summary>
    public class Activity
    {
        public int Version;
        public string Background = string.Empty;
        public DateTime Begin;
        public DateTime End;
        public DateTime ExchangeBegin;
        public DateTime ExchangeEnd;
        public string HowToGet = string.Empty;
        /// <summary>Bars of 7 ints: material1, count1, material2, count2, material3, count3, reward award id.</summary>
        public List<int[]> Bars = new List<int[]>();
    }

    public partial class Server
    {
        public static readonly int[] ShieldPrice = { 100, 150, 250 };                 // Shop_Gold_btn.SetProtectData
        public static readonly int[] ShieldSeconds = { 86400, 2 * 86400, 7 * 86400 };

        #region tasks
        private Table TaskT { get { return Data.Get("Task"); } }

        internal TaskState NewTask(Account a, int id)
        {
            return new TaskState { Id = id, GoldSpentAtStart = a.GoldSpent, ElixirSpentAtStart = a.ElixirSpent, PrestigeAtStart = a.Prestige };
        }

        /// <summary>Every non-zero condition column of the Task row holds (none set: never done).</summary>
        private bool TaskDone(Account a, TaskState t)
        {
            Table tt = TaskT;
            if (!tt.Has(t.Id))
            {
                return false;
            }
            bool any = false;
            long v;
            if ((v = tt.Long(t.Id, "GoldNumber")) > 0)
            {
                any = true;
                if (a.GoldSpent - t.GoldSpentAtStart < v) return false;
            }
            if ((v = tt.Long(t.Id, "ElixirNumber")) > 0)
            {
                any = true;
                if (a.ElixirSpent - t.ElixirSpentAtStart < v) return false;
            }
            if ((v = tt.Long(t.Id, "PrestigeNumber")) > 0)
            {
                any = true;
                if (a.Prestige - t.PrestigeAtStart < v) return false;
            }
            if ((v = tt.Long(t.Id, "CompleteLv")) > 0)
            {
                any = true;
                if (a.Lv < v) return false;
            }
            if ((v = tt.Long(t.Id, "CheckID")) > 0)
            {
                any = true;
                int stars;
                if (!a.PveStars.TryGetValue((int)v, out stars) || stars < Math.Max(1, tt.Int(t.Id, "CheckLevel"))
                    || t.MapCount < tt.Int(t.Id, "CheckCount"))
                {
                    return false;
                }
            }
            if ((v = tt.Long(t.Id, "SoldierID")) > 0)
            {
                any = true;
                Soldier so;
                if (!a.Soldiers.TryGetValue(v, out so) || so.Count < tt.Int(t.Id, "Numbersoldiers") || so.Lv < tt.Int(t.Id, "SoldierLv"))
                {
                    return false;
                }
            }
            if ((v = tt.Long(t.Id, "BuildID")) > 0)
            {
                any = true;
                int lv = Math.Max(1, tt.Int(t.Id, "BuildLv"));
                int n = 0;
                foreach (Building b in a.Buildings.Values)
                {
                    if (b.DefId == v && b.Lv >= lv)
                    {
                        n++;
                    }
                }
                if (n < Math.Max(1, tt.Int(t.Id, "BuildNumber"))) return false;
            }
            if (tt.Long(t.Id, "QuickenID") > 0)
            {
                any = true;
                if (t.QuickenCount < tt.Int(t.Id, "QuickenCount")) return false;
            }
            return any;
        }

        private bool m_CheckingTasks;

        /// <summary>
        /// Finished tasks: TASK_MODIFY {3 done, 2 removed, 1 the next task of the chain}, then the
        /// task's awards.
        /// </summary>
        internal void CheckTasks(Account a)
        {
            if (m_CheckingTasks)
            {
                return;
            }
            m_CheckingTasks = true;
            try
            {
                for (bool again = true; again; )
                {
                    again = false;
                    foreach (TaskState t in new List<TaskState>(a.Tasks))
                    {
                        if (!TaskDone(a, t))
                        {
                            continue;
                        }
                        again = true;
                        a.Tasks.Remove(t);
                        Writer w = new Writer();
                        w.Int(3).Int(t.Id).Int(2).Int(t.Id);
                        int next = TaskT.Int(t.Id, "Nexttask");
                        if (next > 0 && TaskT.Has(next))
                        {
                            a.Tasks.Add(NewTask(a, next));
                            w.Int(1).Int(next);
                        }
                        if (a.Session != null)
                        {
                            a.Session.Send(P.TASK_MODIFY, new Protocol.Task.TaskModify { _Task = Wire.Buf(w.ToArray()) });
                        }
                        Gain(a, Res.Gold, TaskT.Long(t.Id, "AwardGoldNumber"));
                        Gain(a, Res.Elixir, TaskT.Long(t.Id, "AwardElixirNumber"));
                        Gain(a, Res.Feats, TaskT.Long(t.Id, "AwardFeats"));
                        Gain(a, Res.Prestige, TaskT.Long(t.Id, "AwardPrestigeNumber"));
                        GainExp(a, TaskT.Int(t.Id, "AwardExp"));
                    }
                }
            }
            finally
            {
                m_CheckingTasks = false;
            }
        }
        #endregion

        #region awards, exchange codes
        /// <summary>The login day's row of dayawad, once a day; its DayAwardId turns negative when claimed.</summary>
        private void OnDayAward(Session s, Protocol.User.getdayaward r)
        {
            Account a = s.Account;
            Table t = Data.Get("dayawad");
            int code = 90001200;
            if (a.DayAwardId <= 0)
            {
                code = 90001201;
            }
            else if (!t.Has(a.DayAwardId))
            {
                code = 90001202;
            }
            int award = code == 90001200 ? t.Int(a.DayAwardId, "Awardid") : 0;
            if (code == 90001200)
            {
                a.DayAwardId = -a.DayAwardId;
            }
            s.Send(new Protocol.User.getdayaward_ack { nMsgID = P.USER_GETDAYAWARD_ACK, nErrorCode = code });
            GrantAward(a, award);
        }

        /// <summary>The countaward row once its time has passed since the last claim; then its NextID.</summary>
        private void OnCountAward(Session s, Protocol.User.getcountaward r)
        {
            Account a = s.Account;
            Table t = Data.Get("countaward");
            int code = 90001190;
            int id = a.CountAwardId;
            if (id < 1 || !t.Has(id))
            {
                code = 90001191;
            }
            else if (Now() - a.CountAwardStartTm < t.Long(id, "time"))
            {
                code = 90001192;
            }
            if (code == 90001190)
            {
                a.CountAwardId = t.Int(id, "NextID");
                a.CountAwardStartTm = Now();
            }
            s.Send(new Protocol.User.getcountaward_ack { nMsgID = P.USER_GETCOUNTAWARD_ACK, nErrorCode = code });
            if (code == 90001190)
            {
                GrantAward(a, t.Int(id, "Awardid"));
            }
        }

        private void OnExchangeCode(Session s, Protocol.User.Exchange r)
        {
            Account a = s.Account;
            string c = (r.szExchangeCode ?? string.Empty).Trim();
            int award;
            int code = c.Length > 0 && ExchangeCodes.TryGetValue(c, out award) && !a.UsedCodes.Contains(c) ? 90000310 : 90000320;
            s.Send(new Protocol.User.Exchange_Ack { nMsgID = P.CLIENTPRO_EXCHANGE_ACK, nErrorCode = code });
            if (code == 90000310)
            {
                a.UsedCodes.Add(c);
                GrantAward(a, ExchangeCodes[c]);
            }
        }
        #endregion

        #region activity
        /// <summary>
        /// The activity offered from the start: materials 8001-8003 (dropped by won stages) for the
        /// reward 9001 (ExchangeActivityData's material and reward ids, the award table's activity
        /// row), running 30 days from the day the server starts.
        /// </summary>
        private void InitActivities()
        {
            DateTime today = DateTime.UtcNow.Date;
            Activity act = new Activity
            {
                Version = 1,
                Background = "Collect materials in campaign battles and exchange them for treasure chests.",
                Begin = today,
                End = today.AddDays(30),
                ExchangeBegin = today,
                ExchangeEnd = today.AddDays(30),
                HowToGet = "Every won campaign or event stage drops one material.",
            };
            act.Bars.Add(new[] { 8001, 5, 0, 0, 0, 0, 9001 });
            act.Bars.Add(new[] { 8001, 2, 8002, 2, 0, 0, 9001 });
            act.Bars.Add(new[] { 8001, 1, 8002, 1, 8003, 1, 9001 });
            Activities.Add(act);
        }

        /// <summary>Decimal-packed time as Prize_Activity.SplitTime splits it: year, month, day, hour.</summary>
        internal static long PackTime(DateTime t)
        {
            return t.Year * 1000000L + t.Month * 10000L + t.Day * 100L + t.Hour;
        }

        private List<Activity> RunningActivities()
        {
            DateTime now = DateTimeOffset.FromUnixTimeMilliseconds(NowMs()).UtcDateTime;
            return Activities.FindAll(x => x.Begin <= now && now < x.End);
        }

        private void OnActivityGet(Session s, Protocol.GameActivity.GetActivityData r)
        {
            List<Activity> acts = RunningActivities();
            int ver = acts.Count > 0 ? acts[0].Version : 0;
            if (acts.Count > 0 && r.nVer == ver)
            {
                s.Send(new Protocol.GameActivity.SynActivityData { nMsgID = P.CLIENTPRO_GAMEACTIVITY_SYNACTIVITYDATA, nErrorCode = 90009002, nVer = ver,
                    nActivityCount = acts.Count, _Activity = Wire.Buf(null) });
                return;
            }
            Writer w = new Writer();
            foreach (Activity x in acts)
            {
                w.Int(x.Version).Str(x.Background).Long(PackTime(x.Begin)).Long(PackTime(x.End)).Long(PackTime(x.ExchangeBegin))
                    .Long(PackTime(x.ExchangeEnd)).Str(x.HowToGet).Int(x.Bars.Count);
                foreach (int[] bar in x.Bars)
                {
                    for (int i = 0; i < 7; i++)
                    {
                        w.Int(bar[i]);
                    }
                }
            }
            s.Send(new Protocol.GameActivity.SynActivityData { nMsgID = P.CLIENTPRO_GAMEACTIVITY_SYNACTIVITYDATA, nErrorCode = 90009001, nVer = ver,
                nActivityCount = acts.Count, _Activity = Wire.Buf(w.ToArray()) });
        }

        private void PushMaterial(Account a, int material)
        {
            if (a.Session != null)
            {
                a.Session.Send(new Protocol.User.ActivityMaterialChange { nMsgID = P.USER_ACTIVITYMATERIALCHANGE, nType = material,
                    nMaterial = a.Materials[material - 8001] });
            }
        }

        private static bool IsMaterial(int id)
        {
            return id >= 8001 && id <= 8013;
        }

        /// <summary>90009010 exchanged (materials taken, award granted), 90009011 no such bar, 90009012 out of time, 90009014 short of materials.</summary>
        private void OnActivityExchange(Session s, Protocol.GameActivity.ActivityExchange r)
        {
            Account a = s.Account;
            Activity act = RunningActivities().Find(x => x.Version == r.nActivityID);
            DateTime now = DateTimeOffset.FromUnixTimeMilliseconds(NowMs()).UtcDateTime;
            int code = 90009010;
            int[] bar = null;
            if (act == null || r.nExchangeIndex < 0 || r.nExchangeIndex >= act.Bars.Count)
            {
                code = 90009011;
            }
            else if (now < act.ExchangeBegin || now >= act.ExchangeEnd)
            {
                code = 90009012;
            }
            else
            {
                bar = act.Bars[r.nExchangeIndex];
                for (int i = 0; i < 6; i += 2)
                {
                    if (bar[i + 1] > 0 && (!IsMaterial(bar[i]) || a.Materials[bar[i] - 8001] < bar[i + 1]))
                    {
                        code = 90009014;
                    }
                }
            }
            s.Send(new Protocol.GameActivity.ActivityExchange_Ack { nMsgID = P.CLIENTPRO_GAMEACTIVITY_ACTIVITYEXCHANGE_ACK, nErrorCode = code,
                nAward = code == 90009010 ? bar[6] : 0, nAwardNumber = code == 90009010 ? 1 : 0 });
            if (code != 90009010)
            {
                return;
            }
            for (int i = 0; i < 6; i += 2)
            {
                if (bar[i + 1] > 0)
                {
                    a.Materials[bar[i] - 8001] -= bar[i + 1];
                    PushMaterial(a, bar[i]);
                }
            }
            GrantAward(a, bar[6]);
        }

        /// <summary>
        /// A won stage during a running activity drops one unit of its materials in turn
        /// (CLIENTPRO_GAMEACTIVITY_ACTIVITYMATERIALAWARD and USER_ACTIVITYMATERIALCHANGE).
        /// </summary>
        private void DropMaterial(Account a)
        {
            List<int> mats = new List<int>();
            foreach (Activity x in RunningActivities())
            {
                foreach (int[] bar in x.Bars)
                {
                    for (int i = 0; i < 6; i += 2)
                    {
                        if (IsMaterial(bar[i]) && !mats.Contains(bar[i]))
                        {
                            mats.Add(bar[i]);
                        }
                    }
                }
            }
            if (mats.Count == 0)
            {
                return;
            }
            int total = 0;
            foreach (int m in mats)
            {
                total += a.Materials[m - 8001];
            }
            int mat = mats[total % mats.Count];
            a.Materials[mat - 8001]++;
            if (a.Session != null)
            {
                Writer w = new Writer().Int(1).Int(mat).Int(1);
                a.Session.Send(new Protocol.GameActivity.ActivityMaterialAward { nMsgID = P.CLIENTPRO_GAMEACTIVITY_ACTIVITYMATERIALAWARD, _Award = Wire.Buf(w.ToArray()) });
            }
            PushMaterial(a, mat);
        }
        #endregion

        #region shop
        /// <summary>The rmb row resType*100+packType: Price in money for its Gold, Elixir and Feats.</summary>
        private void OnBuyResPack(Session s, Protocol.User.buyrespack r)
        {
            Account a = s.Account;
            Table t = Data.Get("rmb");
            long id = (long)r.nResType * 100 + r.nPackType;
            int code = 90001150;
            long cost = t.Long(id, "Price");
            if (!t.Has(id))
            {
                code = 90001151;
            }
            else if (!Has(a, Res.Money, cost))
            {
                code = CodeNoRmb;
            }
            s.Send(new Protocol.User.buyrespack_ack { nMsgID = P.USER_BUYRESPACK_ACK, nErrorCode = code, nResType = r.nResType, nPackType = r.nPackType });
            if (code == 90001150)
            {
                Pay(a, Res.Money, cost);
                Gain(a, Res.Gold, t.Long(id, "Gold"));
                Gain(a, Res.Elixir, t.Long(id, "Elixir"));
                Gain(a, Res.Feats, t.Long(id, "Feats"));
            }
        }

        /// <summary>Shield 1..3 at the shop's prices (100/150/250 money) for 1, 2 or 7 days, added to a running one.</summary>
        private void OnBuyShield(Session s, Protocol.User.buyshield r)
        {
            Account a = s.Account;
            int code = 90001180;
            long now = Now();
            if (r.nType < 1 || r.nType > ShieldPrice.Length)
            {
                code = 90001181;
            }
            else if (!Has(a, Res.Money, ShieldPrice[r.nType - 1]))
            {
                code = CodeNoRmb;
            }
            if (code == 90001180)
            {
                a.ShieldEndTm = Math.Max(now, a.ShieldEndTm) + ShieldSeconds[r.nType - 1];
            }
            s.Send(new Protocol.User.buyshield_ack { nMsgID = P.USER_BUYSHIELD_ACK, nErrorCode = code, nShield = (int)Math.Max(0, a.ShieldEndTm - now) });
            if (code == 90001180)
            {
                Pay(a, Res.Money, ShieldPrice[r.nType - 1]);
            }
        }
        #endregion

        #region guide, bug report
        private void OnSaveGuide(Session s, Protocol.User.saveguide r)
        {
            s.Account.Guide = r.nGuide;
        }

        private void OnBug(Session s, Protocol.User.Bug r)
        {
            string line = s.Account.Name + ": " + r.szText;
            s.Account.BugReports.Add(r.szText);
            BugReports.Add(line);
            Log("bug report " + line);
        }
        #endregion

        #region purchases
        /// <summary>A purchase order: its id comes back in CLIENTPRO_CHECKBUY with the store's receipt.</summary>
        private void OnBeginBuy(Session s, Protocol.Buy.beginbuy r)
        {
            Purchase p = new Purchase { Id = m_NextPurchaseId++, Item = r.nItem };
            s.Account.Purchases.Add(p);
            s.Send(new Protocol.Buy.beginbuy_ack { nMsgID = P.CLIENTPRO_BEGINBUY_ACK, nID = p.Id, nItem = p.Item });
        }

        /// <summary>
        /// Credited only for an open order of this account whose receipt the app-store stand-in
        /// issued; the product number (item % 10000) is credited as money. Otherwise refused:
        /// CHECKBUY_ACK with id 0 and a USER_CLEW.
        /// </summary>
        private void OnCheckBuy(Session s, Protocol.Buy.checkbuy r)
        {
            Account a = s.Account;
            Purchase p = a.Purchases.Find(x => x.Id == r.nID && x.Item == r.nItem && !x.Paid);
            bool ok = p != null && !string.IsNullOrEmpty(r.szKey) && VerifyReceipt(r.szKey);
            if (ok)
            {
                p.Paid = true;
                p.Receipt = r.szKey;
            }
            s.Send(new Protocol.Buy.checkbuy_ack { nMsgID = P.CLIENTPRO_CHECKBUY_ACK, nID = ok ? r.nID : 0 });
            if (ok)
            {
                a.TotalMoney += p.Item % 10000;
                Gain(a, Res.Money, p.Item % 10000);
            }
            else
            {
                Log("purchase " + r.nID + " of item " + r.nItem + " refused");
                s.Clew(CodeNoData, string.Empty);
            }
        }

        /// <summary>The app-store stand-in accepts only the receipts it issued in this process.</summary>
        private static bool VerifyReceipt(string receipt)
        {
            return AppStore.Verify(receipt);
        }

        /// <summary>BUY_PLATFORM1g: the platform's report of a payment, recorded and not credited (no ack).</summary>
        private void OnPlatformPay(Session s, Protocol.Buy.PLATFORM1g r)
        {
            s.Account.PlatformPayments.Add(new[] { r.nMoney, r.nGameMoney });
            Log("platform payment report recorded, not credited: money " + r.nMoney + ", game money " + r.nGameMoney);
        }
        #endregion
    }
}
