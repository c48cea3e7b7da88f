// Stand-in for the game's server: the home base (buildings, soldiers and their training, the work
// queues). Costs, times and limits are read from the client's tables; nothing else is ruled.
using System;
using System.Collections.Generic;
using P = Protocol._MESSAGE_ID;

namespace GameServer
{
    public partial class Server
    {
        public const int MaxBuildLv = 60;
        public const int MaxQueuesPerType = 5;

        private Table BD { get { return Data.Get("BuildData"); } }
        private Table CH { get { return Data.Get("Charactersr"); } }

        internal static int BuildType(long defId)
        {
            return (int)(defId / 10000);
        }

        internal static long Key(long id, int lv)
        {
            return id * 100 + lv;
        }

        internal int MainLv(Account a)
        {
            foreach (Building b in a.Buildings.Values)
            {
                if (b.DefId == MainBuildDefId)
                {
                    return b.Lv;
                }
            }
            return 1;
        }

        private int Footprint(long defId, int lv)
        {
            return Math.Max(1, BD.Int(Key(defId, lv), "Length"));
        }

        /// <summary>True when the square footprint at (x, y) meets another building's.</summary>
        private bool Overlaps(Account a, long defId, int lv, int x, int y, int exceptId)
        {
            int len = Footprint(defId, lv);
            foreach (Building b in a.Buildings.Values)
            {
                if (b.Id == exceptId)
                {
                    continue;
                }
                int l2 = Footprint(b.DefId, b.Lv);
                if (x < b.X + l2 && b.X < x + len && y < b.Y + l2 && b.Y < y + len)
                {
                    return true;
                }
            }
            return false;
        }

        private int FreeQueue(Account a, int type)
        {
            long now = Now();
            for (int i = 0; i < a.Queues.Count; i++)
            {
                if (a.Queues[i].Type == type && a.Queues[i].EndTm <= now)
                {
                    return i;
                }
            }
            return -1;
        }

        private void StartQueue(Account a, int index, int seconds)
        {
            WorkQueue q = a.Queues[index];
            q.EndTm = Now() + seconds;
            PushQueue(a, index);
        }

        private void PushQueue(Account a, int index)
        {
            if (a.Session != null)
            {
                WorkQueue q = a.Queues[index];
                a.Session.Send(new Protocol.User.queue { nMsgID = P.USER_QUEUE, nIndex = index, nType = q.Type, nSecond = QueueSeconds(q) });
            }
        }

        /// <summary>Stock a resource building has made since its last collection (ResourcePer a minute, up to ResourceMax).</summary>
        internal int Produced(Building b, long now)
        {
            long key = Key(b.DefId, b.Lv);
            long per = BD.Long(key, "ResourcePer");
            long max = BD.Long(key, "ResourceMax");
            long n = Math.Max(0, now - b.LastGainsTm) / 60 * per;
            if (max > 0 && n > max)
            {
                n = max;
            }
            return (int)n;
        }

        private long Storage(Account a, string column)
        {
            long sum = 0;
            foreach (Building b in a.Buildings.Values)
            {
                sum += BD.Long(Key(b.DefId, b.Lv), column);
            }
            return sum;
        }

        #region buildings
        private void OnBuildCreate(Session s, Protocol.Build.Create r)
        {
            Account a = s.Account;
            long row = Key(r.nBuildDefID, 1);
            int code = 90002200;
            int seconds = 0;
            int queue = -1;
            Res res = TableRes(BD.Int(row, "BuildResource"));
            long cost = BD.Long(row, "BuildCost");
            if (r.nBuildDefID <= 0 || (BD.Loaded && !BD.Has(row)))
            {
                code = 90002100;
            }
            else if (CountLimitReached(a, row))
            {
                code = 90002103;
            }
            else if (Overlaps(a, r.nBuildDefID, 1, r.nGridX, r.nGridY, 0))
            {
                code = 90002102;
            }
            else if (!Has(a, res, cost))
            {
                code = ShortCode(res);
            }
            else
            {
                seconds = BD.Int(row, "BuildTimeM") * 60;
                if (seconds > 0 && (queue = FreeQueue(a, 1)) < 0)
                {
                    code = CodeNoQueue;
                }
            }
            Building b = null;
            if (code == 90002200)
            {
                b = new Building { Id = a.NextBuildId++, DefId = r.nBuildDefID, Lv = 1, X = r.nGridX, Y = r.nGridY, LastGainsTm = Now() };
                a.Buildings[b.Id] = b;
            }
            s.Send(new Protocol.Build.Create_Ack { nMsgID = P.BUILDPRO_CREATE_ACK, nErrorCode = code, nBuildDefID = r.nBuildDefID,
                nBuildID = b != null ? b.Id : 0, nGridX = r.nGridX, nGridY = r.nGridY });
            if (b != null)
            {
                Pay(a, res, cost);
                if (queue >= 0)
                {
                    StartQueue(a, queue, seconds);
                }
                CheckTasks(a);
            }
        }

        /// <summary>BuildQuantity row of the main level, column BuildData.BuildID: how many may stand.</summary>
        private bool CountLimitReached(Account a, long row)
        {
            Table bq = Data.Get("BuildQuantity");
            if (!bq.Loaded || !BD.Loaded)
            {
                return false;
            }
            int nameId = BD.Int(row, "BuildID");
            int max = bq.ByIndex(MainLv(a), nameId);
            int have = 0;
            foreach (Building b in a.Buildings.Values)
            {
                if (BD.Int(Key(b.DefId, b.Lv), "BuildID") == nameId)
                {
                    have++;
                }
            }
            return have >= max;
        }

        private void OnBuildUpLevel(Session s, Protocol.Build.UpLevel r)
        {
            Account a = s.Account;
            Building b;
            int code = 90002210;
            int seconds = 0;
            int queue = -1;
            Res res = Res.Gold;
            long cost = 0;
            if (!a.Buildings.TryGetValue(r.nBuildID, out b))
            {
                code = 90002105;
            }
            else
            {
                long next = Key(b.DefId, b.Lv + 1);
                res = TableRes(BD.Int(next, "BuildResource"));
                cost = BD.Long(next, "BuildCost");
                // The client reads the row after the level it shows (up to MaxBuildLv): a level without it is refused.
                if (b.Lv >= MaxBuildLv || (BD.Loaded && (!BD.Has(next) || !BD.Has(Key(b.DefId, Math.Min(b.Lv + 2, MaxBuildLv))))))
                {
                    code = 90002211;
                }
                else if (b.DefId != MainBuildDefId && BD.Int(next, "TownHallLevel") > MainLv(a))
                {
                    code = 90002101;
                }
                else if (!Has(a, res, cost))
                {
                    code = ShortCode(res);
                }
                else
                {
                    seconds = BD.Int(next, "BuildTimeM") * 60;
                    if (seconds > 0 && (queue = FreeQueue(a, 1)) < 0)
                    {
                        code = CodeNoQueue;
                    }
                }
            }
            if (code == 90002210)
            {
                b.LastGainsTm = Now();
                b.Lv++;
            }
            s.Send(new Protocol.Build.UpLevel_Ack { nMsgID = P.BUILDPRO_UPLEVEL_ACK, nErrorCode = code, nBuildID = r.nBuildID, nLv = b != null ? b.Lv : 0 });
            if (code == 90002210)
            {
                Pay(a, res, cost);
                if (queue >= 0)
                {
                    StartQueue(a, queue, seconds);
                }
                CheckTasks(a);
            }
        }

        private void OnBuildMove(Session s, Protocol.Build.Move r)
        {
            Account a = s.Account;
            Building b;
            int code = 90002220;
            if (!a.Buildings.TryGetValue(r.nBuildID, out b))
            {
                code = 90002105;
            }
            else if (Overlaps(a, b.DefId, b.Lv, r.nGridX, r.nGridY, b.Id))
            {
                code = 90002102;
            }
            else
            {
                b.X = r.nGridX;
                b.Y = r.nGridY;
            }
            s.Send(new Protocol.Build.Move_Ack { nMsgID = P.BUILDPRO_MOVE_ACK, nErrorCode = code, nBuildID = r.nBuildID, nGridX = r.nGridX, nGridY = r.nGridY });
        }

        private void OnBuildSell(Session s, Protocol.Build.Sell r)
        {
            Account a = s.Account;
            Building b;
            int code = 90002230;
            if (!a.Buildings.TryGetValue(r.nBuildID, out b))
            {
                code = 90002105;
            }
            else if (b.DefId == MainBuildDefId || BD.Int(Key(b.DefId, b.Lv), "Locked") == 1)
            {
                code = 90002104;
            }
            else
            {
                a.Buildings.Remove(b.Id);
                a.Training.Remove(b.Id);
            }
            s.Send(new Protocol.Build.Sell_Ack { nMsgID = P.BUILDPRO_SELL_ACK, nErrorCode = code, nBuildID = r.nBuildID });
        }

        /// <summary>Collects what a resource building made: gold, or elixir for BuildData.BuildID 4, up to the storage left.</summary>
        private void OnBuildGains(Session s, Protocol.Build.Gains r)
        {
            Account a = s.Account;
            Building b;
            int code = 90002240;
            int amount = 0;
            int seconds = 0;
            Res res = Res.Gold;
            long now = Now();
            if (!a.Buildings.TryGetValue(r.nBuildID, out b))
            {
                code = 90002105;
            }
            else if (b.DefId % 100 != 2)
            {
                code = 90002241;
            }
            else
            {
                res = BD.Int(Key(b.DefId, b.Lv), "BuildID") == 4 ? Res.Elixir : Res.Gold;
                amount = Produced(b, now);
                long cap = Storage(a, res == Res.Gold ? "MaxStoredGold" : "MaxStoredElixir");
                if (cap > 0)
                {
                    amount = (int)Math.Min(amount, Math.Max(0, cap - Get(a, res)));
                }
                if (amount <= 0)
                {
                    code = 90002242;
                    amount = 0;
                }
                else
                {
                    seconds = (int)(now - b.LastGainsTm);
                    b.LastGainsTm = now;
                }
            }
            s.Send(new Protocol.Build.Gains_Ack { nMsgID = P.BUILDPRO_GAINS_ACK, nErrorCode = code, nBuildID = r.nBuildID, nResNum = amount, nSecond = seconds });
            if (code == 90002240)
            {
                Gain(a, res, amount);
            }
        }
        #endregion

        #region soldiers
        internal int SoldierLv(Account a, long kind)
        {
            Soldier so;
            return a.Soldiers.TryGetValue(kind, out so) && so.Lv > 0 ? so.Lv : 1;
        }

        internal int TrainSeconds(Account a, long kind)
        {
            return Math.Max(0, CH.Int(Key(kind, SoldierLv(a, kind)), "TrainingTime"));
        }

        private Soldier SoldierOf(Account a, long kind)
        {
            Soldier so;
            if (!a.Soldiers.TryGetValue(kind, out so))
            {
                so = new Soldier { Kind = kind, Lv = 1 };
                a.Soldiers[kind] = so;
            }
            return so;
        }

        private void OnSoldierCreate(Session s, Protocol.Soldier.Create r)
        {
            Account a = s.Account;
            Building b;
            int code = 90003103;
            long row = Key(r.nSoldierID, SoldierLv(a, r.nSoldierID));
            Res res = TableRes(CH.Int(row, "TrainingResource"));
            long cost = CH.Long(row, "TrainingCost") * Math.Max(0, r.nNum);
            if (!a.Buildings.TryGetValue(r.nBuildID, out b) || BuildType(b.DefId) != 4)
            {
                code = 90003001;
            }
            else if (r.nNum <= 0 || r.nSoldierID <= 0 || (CH.Loaded && !CH.Has(row)))
            {
                code = CodeNoConfig;
            }
            else if (CH.Int(row, "BarrackLevel") > b.Lv)
            {
                code = 90003101;
            }
            else if (!RoomInBarracks(a, b, r.nSoldierID, r.nNum))
            {
                code = 90003102;
            }
            else if (!Has(a, res, cost))
            {
                code = ShortCode(res);
            }
            s.Send(new Protocol.Soldier.Create_Ack { nMsgID = P.SOLDIER_CREATE_ACK, nErrorCode = code, nBuildID = r.nBuildID, nSoldierID = r.nSoldierID, nNum = r.nNum });
            if (code == 90003103)
            {
                Pay(a, res, cost);
                Barracks br;
                if (!a.Training.TryGetValue(b.Id, out br))
                {
                    br = new Barracks();
                    a.Training[b.Id] = br;
                }
                if (br.Items.Count == 0)
                {
                    br.NextDoneMs = NowMs() + TrainSeconds(a, r.nSoldierID) * 1000L;
                }
                TrainItem it = br.Items.Find(x => x.Kind == r.nSoldierID);
                if (it == null)
                {
                    br.Items.Add(new TrainItem { Kind = r.nSoldierID, Count = r.nNum });
                }
                else
                {
                    it.Count += r.nNum;
                }
            }
        }

        /// <summary>The barracks row's NumberBuildingunits, in Population units of the queued soldiers.</summary>
        private bool RoomInBarracks(Account a, Building b, long kind, int num)
        {
            int cap = BD.Int(Key(b.DefId, b.Lv), "NumberBuildingunits");
            if (cap <= 0)
            {
                return true;
            }
            int used = 0;
            Barracks br;
            if (a.Training.TryGetValue(b.Id, out br))
            {
                foreach (TrainItem it in br.Items)
                {
                    used += it.Count * CH.Int(Key(it.Kind, SoldierLv(a, it.Kind)), "Population");
                }
            }
            used += num * CH.Int(Key(kind, SoldierLv(a, kind)), "Population");
            return used <= cap;
        }

        private void OnSoldierCancel(Session s, Protocol.Soldier.Cancel r)
        {
            Account a = s.Account;
            Barracks br;
            TrainItem it = null;
            int code = 90003111;
            if (!a.Training.TryGetValue(r.nBuildID, out br) || (it = br.Items.Find(x => x.Kind == r.nSoldierID)) == null
                || r.nNum <= 0 || it.Count < r.nNum)
            {
                code = CodeNoQueue;
            }
            s.Send(new Protocol.Soldier.Cancel_Ack { nMsgID = P.SOLDIER_CANCEL_ACK, nErrorCode = code, nBuildID = r.nBuildID, nSoldierID = r.nSoldierID, nNum = r.nNum });
            if (code == 90003111)
            {
                bool first = br.Items[0] == it;
                it.Count -= r.nNum;
                if (it.Count == 0)
                {
                    br.Items.Remove(it);
                    if (first && br.Items.Count > 0)
                    {
                        br.NextDoneMs = NowMs() + TrainSeconds(a, br.Items[0].Kind) * 1000L;
                    }
                }
                long row = Key(r.nSoldierID, SoldierLv(a, r.nSoldierID));
                Gain(a, TableRes(CH.Int(row, "TrainingResource")), CH.Long(row, "TrainingCost") * r.nNum);
            }
        }

        /// <summary>One unit at a time per barracks; SOLDIER_CREATEOVER_ACK for each finished unit.</summary>
        private void TickTraining(Account a, long nowMs)
        {
            bool any = false;
            foreach (KeyValuePair<int, Barracks> kv in a.Training)
            {
                Barracks br = kv.Value;
                while (br.Items.Count > 0 && br.NextDoneMs <= nowMs)
                {
                    TrainItem it = br.Items[0];
                    it.Count--;
                    SoldierOf(a, it.Kind).Count++;
                    any = true;
                    if (a.Session != null)
                    {
                        a.Session.Send(new Protocol.Soldier.CreateOver_Ack { nMsgID = P.SOLDIER_CREATEOVER_ACK, nBuildID = kv.Key, nSoidierId = it.Kind, nNum = 1 });
                    }
                    if (it.Count <= 0)
                    {
                        br.Items.RemoveAt(0);
                    }
                    if (br.Items.Count > 0)
                    {
                        br.NextDoneMs += TrainSeconds(a, br.Items[0].Kind) * 1000L;
                    }
                }
            }
            if (any)
            {
                CheckTasks(a);
            }
        }

        private int TrainingLeftSeconds(Account a, Barracks br)
        {
            long ms = Math.Max(0, br.NextDoneMs - NowMs());
            for (int i = 0; i < br.Items.Count; i++)
            {
                ms += TrainSeconds(a, br.Items[i].Kind) * 1000L * (i == 0 ? br.Items[i].Count - 1 : br.Items[i].Count);
            }
            return (int)(ms / 1000);
        }

        /// <summary>Finishes a barracks' queue for 1 money per 5 seconds left (+1), as the client prices it.</summary>
        private void OnFastCreateSoldier(Session s, Protocol.User.fastcreatesoldier r)
        {
            Account a = s.Account;
            Barracks br;
            int code = 90001160;
            long cost = 0;
            if (!a.Training.TryGetValue(r.nBuildID, out br) || br.Items.Count == 0)
            {
                code = 90001161;
            }
            else
            {
                cost = TrainingLeftSeconds(a, br) / 5 + 1;
                if (!Has(a, Res.Money, cost))
                {
                    code = CodeNoRmb;
                }
            }
            if (code == 90001160)
            {
                Pay(a, Res.Money, cost);
                foreach (TrainItem it in br.Items)
                {
                    SoldierOf(a, it.Kind).Count += it.Count;
                    foreach (TaskState t in a.Tasks)
                    {
                        if (Data.Get("Task").Long(t.Id, "QuickenID") == it.Kind)
                        {
                            t.QuickenCount += it.Count;
                        }
                    }
                    s.Send(new Protocol.Soldier.CreateOver_Ack { nMsgID = P.SOLDIER_CREATEOVER_ACK, nBuildID = r.nBuildID, nSoidierId = it.Kind, nNum = it.Count });
                }
                br.Items.Clear();
            }
            s.Send(new Protocol.User.fastcreatesoldier_ack { nMsgID = P.USER_FASTCREATESOLDIER_ACK, nErrorCode = code, nBuildID = r.nBuildID });
            if (code == 90001160)
            {
                CheckTasks(a);
            }
        }

        private void OnSoldierUpLevel(Session s, Protocol.Soldier.UpLevel r)
        {
            Account a = s.Account;
            Building b;
            int code = 90003122;
            int lv = SoldierLv(a, r.nSoidierId);
            long row = Key(r.nSoidierId, lv);
            long next = Key(r.nSoidierId, lv + 1);
            Res res = TableRes(CH.Int(row, "UpgradeResource"));
            long cost = CH.Long(row, "UpgradeCost");
            int seconds = CH.Int(row, "UpgradeTimeH");
            int queue = -1;
            if (!a.Buildings.TryGetValue(r.nBuildID, out b) || BuildType(b.DefId) != 5)
            {
                code = 90003002;
            }
            else if (r.nSoidierId <= 0 || (CH.Loaded && !CH.Has(next)))
            {
                code = 90003123;
            }
            else if (CH.Int(row, "LaboratoryLevel") > b.Lv)
            {
                code = 90003121;
            }
            else if (!Has(a, res, cost))
            {
                code = ShortCode(res);
            }
            else if (seconds > 0 && (queue = FreeQueue(a, 2)) < 0)
            {
                code = CodeNoQueue;
            }
            if (code == 90003122)
            {
                SoldierOf(a, r.nSoidierId).Lv = lv + 1;
            }
            s.Send(new Protocol.Soldier.UpLevel_Ack { nMsgID = P.SOLDIER_UPLEVEL_ACK, nErrorCode = code, nBuildID = r.nBuildID, nSoidierId = r.nSoidierId,
                nLv = code == 90003122 ? lv + 1 : lv });
            if (code == 90003122)
            {
                Pay(a, res, cost);
                if (queue >= 0)
                {
                    StartQueue(a, queue, seconds);
                }
                CheckTasks(a);
            }
        }
        #endregion

        #region work queues
        /// <summary>Ends a running queue for 1 money per 300 seconds left (+1), as the client prices it.</summary>
        private void OnClearQueue(Session s, Protocol.User.clearuserqueue r)
        {
            Account a = s.Account;
            int code = 90001100;
            long cost = 0;
            if (r.nIndex < 0 || r.nIndex >= a.Queues.Count || QueueSeconds(a.Queues[r.nIndex]) <= 0)
            {
                code = CodeNoQueue;
            }
            else
            {
                cost = QueueSeconds(a.Queues[r.nIndex]) / 300 + 1;
                if (!Has(a, Res.Money, cost))
                {
                    code = CodeNoRmb;
                }
            }
            if (code == 90001100)
            {
                a.Queues[r.nIndex].EndTm = Now();
            }
            s.Send(new Protocol.User.clearuserqueue_ack { nMsgID = P.USER_CLEARUSERQUEUE_ACK, nErrorCode = code, nIndex = r.nIndex });
            if (code == 90001100)
            {
                Pay(a, Res.Money, cost);
                PushQueue(a, r.nIndex);
            }
            else
            {
                // The client resets the slot whatever the code; the push puts back its real time.
                if (r.nIndex >= 0 && r.nIndex < a.Queues.Count)
                {
                    PushQueue(a, r.nIndex);
                }
                s.Clew(code, string.Empty);
            }
        }

        /// <summary>A new queue of type 1 or 2, up to 5 of a type, costing (count - 2) * 200 + 200 money as the client shows.</summary>
        private void OnAddQueue(Session s, Protocol.User.adduserqueue r)
        {
            Account a = s.Account;
            int code = 90001110;
            int count = a.Queues.FindAll(q => q.Type == r.nType).Count;
            long cost = (count - 2) * 200 + 200;
            int index = -1;
            if (r.nType != 1 && r.nType != 2)
            {
                code = CodeNoConfig;
            }
            else if (count >= MaxQueuesPerType)
            {
                code = 90001111;
            }
            else if (!Has(a, Res.Money, cost))
            {
                code = CodeNoRmb;
            }
            else
            {
                a.Queues.Add(new WorkQueue { Type = r.nType });
                index = a.Queues.Count - 1;
            }
            // The client's handler takes any ack as a new queue at nIndex: a refusal is a clew only.
            if (code == 90001110)
            {
                s.Send(new Protocol.User.adduserqueue_ack { nMsgID = P.USER_ADDUSERQUEUE_ACK, nErrorCode = code, nIndex = index, nType = r.nType });
                Pay(a, Res.Money, cost);
            }
            else
            {
                s.Clew(code, string.Empty);
            }
        }
        #endregion
    }
}
