// Stand-in for the game's server: the sync buffers (sBuffer blobs) built from an account's state,
// laid out as the client's readers take them apart, and the resource bookkeeping with its pushes.
using System;
using System.Collections.Generic;
using P = Protocol._MESSAGE_ID;

namespace GameServer
{
    /// <summary>USER_MONEYCHANGE types (User.ResType).</summary>
    public enum Res
    {
        Gold = 1,
        Elixir = 2,
        Prestige = 3,
        FightSign = 4,
        Sincerity = 5,
        Feats = 6,
        Cups = 998,
        Money = 999,
    }

    public partial class Server
    {
        #region resources
        /// <summary>Money type of the tables (BuildResource, TrainingResource ...): 1 gold, 2 elixir, 3 feats, 4 silver.</summary>
        internal static Res TableRes(int type)
        {
            switch (type)
            {
                case 2: return Res.Elixir;
                case 3: return Res.Feats;
                case 4: return Res.Money;
                default: return Res.Gold;
            }
        }

        internal static long Get(Account a, Res r)
        {
            switch (r)
            {
                case Res.Gold: return a.Gold;
                case Res.Elixir: return a.Elixir;
                case Res.Prestige: return a.Prestige;
                case Res.FightSign: return a.FightSign;
                case Res.Sincerity: return a.Sincerity;
                case Res.Feats: return a.Feats;
                case Res.Cups: return a.Cups;
                default: return a.Money;
            }
        }

        private static void Set(Account a, Res r, long v)
        {
            switch (r)
            {
                case Res.Gold: a.Gold = v; break;
                case Res.Elixir: a.Elixir = v; break;
                case Res.Prestige: a.Prestige = v; break;
                case Res.FightSign: a.FightSign = v; break;
                case Res.Sincerity: a.Sincerity = v; break;
                case Res.Feats: a.Feats = v; break;
                case Res.Cups: a.Cups = (int)v; break;
                default: a.Money = v; break;
            }
        }

        /// <summary>The code the client shows when a resource is short.</summary>
        internal static int ShortCode(Res r)
        {
            switch (r)
            {
                case Res.Gold: return CodeNoGold;
                case Res.Sincerity: return CodeNoSincerity;
                case Res.Feats: return CodeNoFeats;
                case Res.Money: return CodeNoRmb;
                case Res.FightSign: return 90005036;
                default: return CodeNoMoney;
            }
        }

        internal static bool Has(Account a, Res r, long amount)
        {
            return amount <= 0 || Get(a, r) >= amount;
        }

        /// <summary>Takes amount (the caller checked Has) and pushes the new total.</summary>
        internal void Pay(Account a, Res r, long amount)
        {
            if (amount <= 0)
            {
                return;
            }
            Set(a, r, Get(a, r) - amount);
            if (r == Res.Gold)
            {
                a.GoldSpent += amount;
            }
            else if (r == Res.Elixir)
            {
                a.ElixirSpent += amount;
            }
            PushMoney(a, r);
        }

        /// <summary>Adds amount (may be negative, never below 0) and pushes the new total.</summary>
        internal void Gain(Account a, Res r, long amount)
        {
            if (amount == 0)
            {
                return;
            }
            Set(a, r, Math.Max(0, Get(a, r) + amount));
            if (r == Res.Cups)
            {
                m_RankingVersion++;
            }
            PushMoney(a, r);
        }

        internal void PushMoney(Account a, Res r)
        {
            if (a.Session != null)
            {
                a.Session.Send(new Protocol.User.MoneyChange { nMsgID = P.USER_MONEYCHANGE, nType = (int)r, nCurMoney = Get(a, r) });
            }
        }

        /// <summary>Experience with level-ups by the UserLv table (exp to leave a level); pushes USER_LVEXP.</summary>
        internal void GainExp(Account a, int exp)
        {
            if (exp <= 0)
            {
                return;
            }
            a.Exp += exp;
            Table lv = Data.Get("UserLv");
            while (lv.Has(a.Lv) && lv.Has(a.Lv + 1) && lv.Int(a.Lv, "exp") > 0 && a.Exp >= lv.Int(a.Lv, "exp"))
            {
                a.Exp -= lv.Int(a.Lv, "exp");
                a.Lv++;
            }
            if (a.Session != null)
            {
                a.Session.Send(new Protocol.User.lvexp { nMsgID = P.USER_LVEXP, nLv = a.Lv, nExp = a.Exp });
            }
            CheckTasks(a);
        }

        /// <summary>Grants an award row (Gold, Elixir, Feats, Money, Prestige, activity materials, Exp).</summary>
        internal void GrantAward(Account a, int awardId)
        {
            Table t = Data.Get("award");
            if (!t.Has(awardId))
            {
                return;
            }
            Gain(a, Res.Gold, t.Long(awardId, "Gold"));
            Gain(a, Res.Elixir, t.Long(awardId, "Elixir"));
            Gain(a, Res.Feats, t.Long(awardId, "Feats"));
            Gain(a, Res.Money, t.Long(awardId, "Money"));
            Gain(a, Res.Prestige, t.Long(awardId, "Prestige"));
            for (int i = 1; i <= 3; i++)
            {
                int mat = t.Int(awardId, "MaterialID" + i);
                int n = t.Int(awardId, "Material_Number" + i);
                if (IsMaterial(mat) && n > 0)
                {
                    a.Materials[mat - 8001] += n;
                    PushMaterial(a, mat);
                }
            }
            GainExp(a, t.Int(awardId, "Exp"));
        }
        #endregion

        #region USER_SYNDATA
        internal int QueueSeconds(WorkQueue q)
        {
            return (int)Math.Max(0, q.EndTm - Now());
        }

        /// <summary>USER_SYNDATA: the base fields, then the 11 blobs in the decoder's order.</summary>
        internal Protocol.User.synData SynData(Account a)
        {
            long now = Now();
            Protocol.User.synData m = new Protocol.User.synData();
            m.nMsgID = P.USER_SYNDATA;
            m.nUserID = a.UserId;
            m.nLv = a.Lv;
            m.nExp = a.Exp;
            m.szNkName = a.NickName;
            m.nMoney = a.Money;
            m.nTotalMoney = a.TotalMoney;
            m.nCup = a.Cups;
            m.nShield = (int)Math.Max(0, a.ShieldEndTm - now);

            m._UserFlag = Wire.Buf(new Writer().Rec(Wire.Rec("SynUserFlag",
                "iBuyFightSignCount", a.BuyFightSignCount, "iBuyDrugCount", a.BuyDrugCount, "iGuide", a.Guide,
                "iCountAwardID", a.CountAwardId, "iCountAwardTm", (int)Math.Max(0, now - a.CountAwardStartTm), "iDayAwardID", a.DayAwardId,
                "iMaterial1", a.Materials[0], "iMaterial2", a.Materials[1], "iMaterial3", a.Materials[2], "iMaterial4", a.Materials[3],
                "iMaterial5", a.Materials[4], "iMaterial6", a.Materials[5], "iMaterial7", a.Materials[6], "iMaterial8", a.Materials[7],
                "iMaterial9", a.Materials[8], "iMaterial10", a.Materials[9], "iMaterial11", a.Materials[10], "iMaterial12", a.Materials[11],
                "iMaterial13", a.Materials[12])).ToArray());

            m._UserRes = Wire.Buf(new Writer().Rec(Wire.Rec("SynUserRes",
                "i64Gold", a.Gold, "i64Elixir", a.Elixir, "i64Prestige", a.Prestige, "i64FightSign", a.FightSign,
                "i64SincerityValue", a.Sincerity, "i64Feats", a.Feats)).ToArray());

            Writer q = new Writer();
            foreach (WorkQueue wq in a.Queues)
            {
                q.Rec(Wire.Rec("SynUserQueue", "iType", wq.Type, "iTm", QueueSeconds(wq)));
            }
            m._UserQueue = Wire.Buf(q.ToArray());

            m._BuildData = Wire.Buf(BuildBlob(a));

            Writer sol = new Writer();
            foreach (Soldier so in a.Soldiers.Values)
            {
                sol.Rec(Wire.Rec("SynUserSoldier", "i64DefID", so.Kind, "iCount", so.Count, "iLv", so.Lv));
            }
            m._SoldierData = Wire.Buf(sol.ToArray());

            Writer tq = new Writer();
            long nowMs = NowMs();
            foreach (KeyValuePair<int, Barracks> kv in a.Training)
            {
                if (kv.Value.Items.Count == 0)
                {
                    continue;
                }
                tq.Int(kv.Key).Int(kv.Value.Items.Count);
                long doneMs = kv.Value.NextDoneMs;
                bool first = true;
                foreach (TrainItem it in kv.Value.Items)
                {
                    long unitMs = TrainSeconds(a, it.Kind) * 1000L;
                    long endMs = (first ? doneMs : doneMs + unitMs) + unitMs * (it.Count - 1);
                    doneMs = endMs;
                    first = false;
                    tq.Rec(Wire.Rec("SynSoldierQueue", "i64DefID", it.Kind, "iCount", it.Count, "iOverSecond", (int)Math.Max(0, (endMs - nowMs) / 1000)));
                }
            }
            m._SoldierCreateQueue = Wire.Buf(tq.ToArray());

            Writer task = new Writer();
            foreach (TaskState t in a.Tasks)
            {
                task.Rec(Wire.Rec("SynTask", "iDefID", t.Id, "iMapStar", t.MapStar, "iMapCount", t.MapCount, "iQuickenCount", t.QuickenCount));
            }
            m._TaskData = Wire.Buf(task.ToArray());

            Writer pve = new Writer();
            if (a.MopUp != null)
            {
                pve.Rec(Wire.Rec("SynPveMopUpData", "iMapid", a.MopUp.MapId, "iCount", a.MopUp.Count,
                    "iEndcount", MopUpDone(a.MopUp, now), "iTm", (int)Math.Max(0, a.MopUp.EndTm - now)));
            }
            else
            {
                pve.Rec(Wire.Rec("SynPveMopUpData"));
            }
            pve.Int(a.PveStars.Count);
            foreach (KeyValuePair<int, int> kv in a.PveStars)
            {
                pve.Rec(Wire.Rec("SynPveEndData", "iDefID", kv.Key, "iStar", kv.Value));
            }
            m._PveData = Wire.Buf(pve.ToArray());

            Writer ect = new Writer();
            ect.Int(a.Ectivity.Count);
            foreach (KeyValuePair<int, int[]> kv in a.Ectivity)
            {
                ect.Rec(Wire.Rec("SynPveEctivitySingleData", "iDefID", kv.Key, "iCount", kv.Value[0], "iBuyCount", kv.Value[1]));
            }
            m._PveEctivityData = Wire.Buf(ect.ToArray());

            m._HeroBaseData = Wire.Buf(HeroBaseBlob(a));
            m._HeroInfoData = Wire.Buf(HeroInfoBlob(a));
            return m;
        }

        /// <summary>
        /// i64 server time, then per building an i64 defId selector followed by SynBuildResData
        /// (defId % 100 == 2) or SynBuildData.
        /// </summary>
        internal byte[] BuildBlob(Account a)
        {
            long now = Now();
            Writer w = new Writer();
            w.Long(now);
            foreach (Building b in a.Buildings.Values)
            {
                w.Long(b.DefId);
                object data = Wire.Rec("SynBuildData", "i64DefID", b.DefId, "iID", b.Id, "iLv", b.Lv, "iX", b.X, "iY", b.Y);
                if (b.DefId % 100 == 2)
                {
                    w.Rec(Wire.Rec("SynBuildResData", "dBuildData", data, "i64LastGainsTm", b.LastGainsTm, "i64LastSumTm", now,
                        "iResNum", Produced(b, now)));
                }
                else
                {
                    w.Rec(data);
                }
            }
            return w.ToArray();
        }

        /// <summary>i32 reset seconds, then the recruit, practice, work and drug blocks, each with its byte length.</summary>
        internal byte[] HeroBaseBlob(Account a)
        {
            long now = Now();
            Writer w = new Writer();
            w.Rec(Wire.Rec("SynHeroTm", "iHeroUpdateTm", (int)Math.Max(0, a.HeroResetTm - now)));
            Writer q = new Writer();
            foreach (RecruitSlot r in a.Recruits)
            {
                q.Rec(Wire.Rec("SynHeroUpdateQueue", "iHeroID", r.DefId, "iEmploy", r.Employed));
            }
            w.Blob(q.ToArray());
            Writer p = new Writer();
            foreach (PracticeSlot ps in a.Practice)
            {
                bool on = ps.HeroId > 0 && ps.EndTm > now;
                p.Rec(Wire.Rec("SynHeroPractice", "iDefID", on ? ps.HeroId : 0, "iPracticeTm", on ? (int)(now - ps.StartTm) : 0,
                    "iPracticeType", on ? ps.Type : 0));
            }
            w.Blob(p.ToArray());
            Writer wk = new Writer();
            foreach (KeyValuePair<int, int> kv in a.HeroWork)
            {
                wk.Rec(Wire.Rec("SynHeroWork", "iHeroID", kv.Key, "iType", kv.Value));
            }
            w.Blob(wk.ToArray());
            Writer d = new Writer();
            foreach (KeyValuePair<int, int> kv in a.Drugs)
            {
                d.Rec(Wire.Rec("SynHeroDrug", "iDrugDefID", kv.Key, "iCount", kv.Value));
            }
            w.Blob(d.ToArray());
            return w.ToArray();
        }

        /// <summary>Per hero: SynHeroInfo, then its skill and equipment blocks with their byte lengths.</summary>
        internal byte[] HeroInfoBlob(Account a)
        {
            Writer w = new Writer();
            foreach (Hero h in a.Heroes.Values)
            {
                w.Rec(Wire.Rec("SynHeroInfo", "iID", h.Id, "iDefID", h.DefId, "iLv", h.Lv, "iExp", h.Exp, "iQuality", h.Quality,
                    "iATK", h.Atk, "iHP", h.Hp));
                Writer sk = new Writer();
                foreach (KeyValuePair<int, int> kv in h.Skills)
                {
                    sk.Rec(Wire.Rec("SynHeroSkill", "iDefID", kv.Key, "iLv", kv.Value));
                }
                w.Blob(sk.ToArray());
                Writer eq = new Writer();
                Table et = Data.Get("HeroEquip");
                foreach (Equip e in h.Equips.Values)
                {
                    int key = e.Slot * 100 + e.Lv;
                    eq.Rec(Wire.Rec("SynHeroEquipment", "iDefID", e.Slot, "iLv", e.Lv, "iStar", e.Star,
                        "iATK", et.Int(key, "EquipATK"), "iHP", et.Int(key, "EquipHP")));
                }
                w.Blob(eq.ToArray());
            }
            return w.ToArray();
        }
        #endregion

        #region mail, battle log, friends, ranking
        /// <summary>i32 new flag, then {i32 type, i64 sender, i32 seconds since sent, str nick, str text} records.</summary>
        internal byte[] MailBlob(Account a)
        {
            Writer w = new Writer();
            w.Int(a.NewMail ? 1 : 0);
            int last = w.Length;
            foreach (Mail m in a.Mails)
            {
                last = w.Length;
                w.Int(m.Type).Long(m.SenderId).Int((int)(Now() - m.Time)).Str(m.SenderNick).Str(m.Text);
            }
            if (a.Mails.Count > 0)
            {
                w.PadLast(last, Wire.SizeOf("SynUserEmail"));
            }
            return w.ToArray();
        }

        /// <summary>i32 isPkData, then battle reports with their soldier blocks (byte length + 16-byte records); a time since of at least 1 s, as the client leaves a row below that blank.</summary>
        internal byte[] BattleLogBlob(Account a)
        {
            Writer w = new Writer();
            w.Int(a.BattleLogs.Count > 0 ? 1 : 0);
            int last = w.Length;
            foreach (BattleLog b in a.BattleLogs)
            {
                last = w.Length;
                w.Long(b.EnemyId).Int((int)Math.Max(1, Now() - b.AttackTm)).Int(b.Cups).Int(b.AttackCups).Str(b.Nick).Int(b.Stars).Int(b.DeadPercent)
                    .Int(b.Gold).Int(b.Elixir);
                Writer s = new Writer();
                foreach (Soldier so in b.Soldiers)
                {
                    s.Rec(Wire.Rec("SynMailSoldierData", "i64DefID", so.Kind, "iCount", so.Count, "iLv", so.Lv));
                }
                w.Blob(s.ToArray());
            }
            if (a.BattleLogs.Count > 0)
            {
                w.PadLast(last, Wire.SizeOf("SynMailData"));
            }
            return w.ToArray();
        }

        /// <summary>{i64 id, str nick, i32 cups}.</summary>
        internal static Writer UserRec(Writer w, Account a)
        {
            return w.Long(a.UserId).Str(a.NickName).Int(a.Cups);
        }

        /// <summary>Users read "while at least guardSize bytes remain" (the marshalled size of the reader's struct).</summary>
        internal byte[] UserListBlob(IEnumerable<Account> users, int guardSize)
        {
            Writer w = new Writer();
            int last = -1;
            foreach (Account u in users)
            {
                last = w.Length;
                UserRec(w, u);
            }
            if (last >= 0)
            {
                w.PadLast(last, guardSize);
            }
            return w.ToArray();
        }

        /// <summary>Marshal size of RankData.UserRankData {long, string, int} with Pack = 1.</summary>
        internal static int RankRecordSize
        {
            get { return System.Runtime.InteropServices.Marshal.SizeOf(typeof(RankRecord)); }
        }

        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1)]
        private struct RankRecord
        {
            public long m_i64UserId;
            public string m_sUserName;
            public int m_iCupNum;
        }
        #endregion
    }
}
