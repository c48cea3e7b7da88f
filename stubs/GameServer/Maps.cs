// Stand-in for the game's server: battle maps (PvE stages, timed-event stages, PvP against another
// account's base, friendly battles), mop-ups, fight signs and the daily reset. Fight results are
// plain: stars from the share of buildings destroyed, loot as the client reports it, capped by what
// the target held.
using System;
using System.Collections.Generic;
using P = Protocol._MESSAGE_ID;

namespace GameServer
{
    public partial class Server
    {
        public const int PveFightSignCost = 5;      // MapOpenAndMop requires 5 fight signs to open a stage
        public const int PvpGoldCost = 200;         // VarDef.FIGHT_PVPCOST_MONEY
        public const int MopUpSecondsPerRun = 300;  // MapOpenAndMop.SetCountAndJade shows 300 s a run
        public const int MopUpMinLv = 5;            // MapOpenAndMop.BeginMop
        public const int FightSignPerPurchase = 100;
        public const int MaxFightSign = 360;        // VarDef.MAX_FIGHT_SIGN
        public const int PvpLootPercent = 20;
        public const int CupsPerStar = 10;

        private Table PveT { get { return Data.Get("PveMap"); } }

        private int MapType(int mapId)
        {
            return mapId / 10000;
        }

        #region open, start, end, leave
        private void OnMapOpen(Session s, Protocol.GameMap.OpenMap r)
        {
            Account a = s.Account;
            Reader rd = new Reader(r._FoeData.szBuffer);
            int mapId = rd.Has(4) ? rd.Int() : 0;
            long enemyId = rd.Has(8) ? rd.Long() : 0;
            int code = 90005001;
            byte[] foe = new byte[0];
            Account enemy = null;
            int type = MapType(mapId);
            if (type == 1)
            {
                if (PveT.Loaded && !PveT.Has(mapId))
                {
                    code = CodeNoConfig;
                }
                else if (!Has(a, Res.FightSign, PveFightSignCost))
                {
                    code = ShortCode(Res.FightSign);
                }
            }
            else if (type == 2)
            {
                int[] ect;
                if (!a.Ectivity.TryGetValue(mapId, out ect))
                {
                    code = CodeNoConfig;
                }
                else if (ect[0] <= 0)
                {
                    code = CodeNoData;
                }
            }
            else if (type == 3)
            {
                enemy = mapId == 30001 && enemyId == 0 ? PickOpponent(a) : ById(enemyId);
                if (enemy == null || enemy == a || (mapId == 30003 && !a.Friends.Contains(enemy.UserId)))
                {
                    code = 90005002;
                    enemy = null;
                }
                else if (mapId != 30003 && !Has(a, Res.Gold, PvpGoldCost))
                {
                    code = CodeNoGold;
                }
            }
            else
            {
                code = CodeNoConfig;
            }
            if (code == 90005001)
            {
                a.MapId = mapId;
                a.FoeId = enemy != null ? enemy.UserId : 0;
                a.MapStarted = false;
                if (enemy != null)
                {
                    foe = FoeBlob(enemy);
                }
            }
            s.Send(new Protocol.GameMap.OpenMap_ack { nMsgID = P.MAP_OPEN_ACK, nErrorCode = code, nMapID = mapId, _FoeData = Wire.Buf(foe) });
            if (code != 90005001)
            {
                return;
            }
            if (type == 1)
            {
                Pay(a, Res.FightSign, PveFightSignCost);
            }
            else if (type == 2)
            {
                a.Ectivity[mapId][0]--;
            }
            else if (mapId != 30003)
            {
                Pay(a, Res.Gold, PvpGoldCost);
                a.ShieldEndTm = 0;
            }
        }

        /// <summary>A random other account that has a name and no running shield.</summary>
        private Account PickOpponent(Account a)
        {
            long now = Now();
            List<Account> c = new List<Account>();
            foreach (Account o in Accounts.Values)
            {
                if (o != a && !string.IsNullOrEmpty(o.NickName) && o.ShieldEndTm <= now)
                {
                    c.Add(o);
                }
            }
            return c.Count > 0 ? c[m_Random.Next(c.Count)] : null;
        }

        private int DefenceHeroId(Account foe)
        {
            foreach (KeyValuePair<int, int> kv in foe.HeroWork)
            {
                if (kv.Value == 2 && foe.Heroes.ContainsKey(kv.Key))
                {
                    return kv.Key;
                }
            }
            return 0;
        }

        /// <summary>Lootable gold and elixir of each building: PvpLootPercent of the owner's stock over the buildings that store it.</summary>
        private Dictionary<int, long[]> Loot(Account foe)
        {
            long now = Now();
            Dictionary<int, long[]> loot = new Dictionary<int, long[]>();
            List<Building> gold = new List<Building>();
            List<Building> elixir = new List<Building>();
            Building main = null;
            foreach (Building b in foe.Buildings.Values)
            {
                loot[b.Id] = new long[2];
                long key = Key(b.DefId, b.Lv);
                if (BD.Long(key, "MaxStoredGold") > 0)
                {
                    gold.Add(b);
                }
                if (BD.Long(key, "MaxStoredElixir") > 0)
                {
                    elixir.Add(b);
                }
                if (b.DefId == MainBuildDefId)
                {
                    main = b;
                }
                if (b.DefId % 100 == 2)
                {
                    loot[b.Id][BD.Int(key, "BuildID") == 4 ? 1 : 0] += Produced(b, now) * PvpLootPercent / 100;
                }
            }
            if (main != null && gold.Count == 0)
            {
                gold.Add(main);
            }
            if (main != null && elixir.Count == 0)
            {
                elixir.Add(main);
            }
            for (int i = 0; i < gold.Count; i++)
            {
                loot[gold[i].Id][0] += foe.Gold * PvpLootPercent / 100 / gold.Count;
            }
            for (int i = 0; i < elixir.Count; i++)
            {
                loot[elixir[i].Id][1] += foe.Elixir * PvpLootPercent / 100 / elixir.Count;
            }
            return loot;
        }

        /// <summary>
        /// MAP_OPEN_ACK foe buffer: str nick, i32 lv, cups, win cups, lose cups, hero flag (+ hero,
        /// skill and equipment blocks), then the building block of SynPvpFightBuildData records.
        /// </summary>
        internal byte[] FoeBlob(Account foe)
        {
            Writer w = new Writer();
            w.Str(foe.NickName).Int(foe.Lv).Int(foe.Cups).Int(foe.WinCups).Int(foe.LoseCups);
            Hero h;
            if (foe.Heroes.TryGetValue(DefenceHeroId(foe), out h))
            {
                w.Int(1).Int(h.DefId).Int(h.Lv);
                Writer sk = new Writer();
                foreach (KeyValuePair<int, int> kv in h.Skills)
                {
                    sk.Rec(Wire.Rec("SynPvpFightHeroSkill", "iDefID", kv.Key, "iLv", kv.Value));
                }
                w.Blob(sk.ToArray());
                Writer eq = new Writer();
                foreach (Equip e in h.Equips.Values)
                {
                    eq.Rec(Wire.Rec("SynPvpFightHeroEquip", "iDefID", e.Slot, "iLv", e.Lv));
                }
                w.Blob(eq.ToArray());
            }
            else
            {
                w.Int(0);
            }
            Dictionary<int, long[]> loot = Loot(foe);
            Writer bw = new Writer();
            foreach (Building b in foe.Buildings.Values)
            {
                bw.Rec(Wire.Rec("SynPvpFightBuildData", "iBuildID", b.Id, "iBuildDefID", b.DefId, "iLv", b.Lv, "iX", b.X, "iY", b.Y,
                    "iGold", loot[b.Id][0], "iElixir", loot[b.Id][1]));
            }
            w.Blob(bw.ToArray());
            return w.ToArray();
        }

        private void OnMapStart(Session s, Protocol.GameMap.StartMap r)
        {
            Account a = s.Account;
            int code = 90005011;
            if (a.MapId == 0 || a.MapStarted)
            {
                code = CodeNoData;
            }
            else
            {
                a.MapStarted = true;
            }
            s.Send(new Protocol.GameMap.StartMap_ack { nMsgID = P.MAP_START_ACK, nErrorCode = code, nMapID = a.MapId });
        }

        private void OnMapAppend(Session s, Protocol.GameMap.Map_AppEndFight r)
        {
            int code = s.Account.MapId != 0 && s.Account.MapStarted ? 90005021 : 90005022;
            s.Send(new Protocol.GameMap.Map_AppEndFight_ack { nMsgID = P.MAP_APPENDFIGHTDATA_ACK, nErrorCode = code });
        }

        private void OnMapLeave(Session s, Protocol.GameMap.LeaveMap r)
        {
            Account a = s.Account;
            if (a.MapId != 0 && !a.MapStarted)
            {
                // Left before the first deploy: the stage's fight signs or the event attempt come back.
                if (MapType(a.MapId) == 1)
                {
                    Gain(a, Res.FightSign, PveFightSignCost);
                }
                else if (MapType(a.MapId) == 2 && a.Ectivity.ContainsKey(a.MapId))
                {
                    a.Ectivity[a.MapId][0]++;
                }
            }
            a.MapId = 0;
            a.FoeId = 0;
            a.MapStarted = false;
            s.Send(new Protocol.GameMap.LeaveMap_ack { nMsgID = P.MAP_LEAVE_ACK });
        }

        private class FightBuild
        {
            public int Id;
            public long DefId;
            public int Dead;
            public int Gold;
            public int Elixir;
        }

        /// <summary>
        /// MAP_END body: i32 n, n x (i32 fighter id, i64 defId, i32 dead, i32 gold, i32 elixir),
        /// i32 m, m x (i64 soldier kind, i32 count used). Answered with MAP_BALANCE.
        /// </summary>
        private void OnMapEnd(Session s, Protocol.GameMap.EndMap r)
        {
            Account a = s.Account;
            int mapId = a.MapId;
            if (mapId == 0)
            {
                s.Send(new Protocol.GameMap.CloseMap_ack { nMsgID = P.MAP_CLOSE });
                return;
            }
            List<FightBuild> builds = new List<FightBuild>();
            List<Soldier> used = new List<Soldier>();
            Reader rd = new Reader(r._FightData.szBuffer);
            if (rd.Has(4))
            {
                int n = rd.Int();
                for (int i = 0; i < n && rd.Has(24); i++)
                {
                    builds.Add(new FightBuild { Id = rd.Int(), DefId = rd.Long(), Dead = rd.Int(), Gold = rd.Int(), Elixir = rd.Int() });
                }
                int m = rd.Has(4) ? rd.Int() : 0;
                for (int i = 0; i < m && rd.Has(12); i++)
                {
                    long kind = rd.Long();
                    int count = rd.Int();
                    used.Add(new Soldier { Kind = kind, Count = count, Lv = SoldierLv(a, kind) });
                }
            }
            int dead = 0;
            bool mainDead = false;
            long gold = 0;
            long elixir = 0;
            int type = MapType(mapId);
            Account foe = type == 3 ? ById(a.FoeId) : null;
            Table layout = type != 3 ? Data.Get("Map/" + PveT.Str(mapId, "Map")) : null;
            foreach (FightBuild b in builds)
            {
                if (b.Dead != 0)
                {
                    dead++;
                    if (b.DefId == MainBuildDefId)
                    {
                        mainDead = true;
                    }
                }
                long g = Math.Max(0, b.Gold);
                long e = Math.Max(0, b.Elixir);
                if (layout != null && layout.Loaded)
                {
                    g = Math.Min(g, layout.Long(b.Id, "Gold"));
                    e = Math.Min(e, layout.Long(b.Id, "Elixir"));
                }
                gold += g;
                elixir += e;
            }
            int stars = builds.Count == 0 ? 0 : (dead * 2 >= builds.Count ? 1 : 0) + (mainDead ? 1 : 0) + (dead == builds.Count ? 1 : 0);
            int win = stars > 0 ? 1 : 0;
            foreach (Soldier u in used)
            {
                Soldier have;
                if (a.Soldiers.TryGetValue(u.Kind, out have))
                {
                    have.Count = Math.Max(0, have.Count - Math.Max(0, u.Count));
                }
            }
            Writer prize = new Writer();
            Writer data = new Writer();
            int award = 0;
            if (type == 3)
            {
                if (mapId == 30003 || foe == null)
                {
                    gold = 0;
                    elixir = 0;
                }
                else
                {
                    gold = Math.Min(gold, foe.Gold);
                    elixir = Math.Min(elixir, foe.Elixir);
                }
            }
            else
            {
                award = win == 1 ? PveT.Int(mapId, "Fixedbonus") : 0;
                prize.Int(award > 0 ? 1 : 0);
                if (award > 0)
                {
                    prize.Int(award);
                }
            }
            a.MapId = 0;
            a.FoeId = 0;
            a.MapStarted = false;
            s.Send(new Protocol.GameMap.MapBalance { nMsgID = P.MAP_BALANCE, nMapID = mapId, nWin = win, nStar = stars, nGold = (int)gold, nElixir = (int)elixir,
                _Prize = Wire.Buf(prize.ToArray()), _data = Wire.Buf(data.ToArray()) });
            Gain(a, Res.Gold, gold);
            Gain(a, Res.Elixir, elixir);
            if (type != 3 && win == 1)
            {
                int best;
                a.PveStars.TryGetValue(mapId, out best);
                a.PveStars[mapId] = Math.Max(best, stars);
                foreach (TaskState t in a.Tasks)
                {
                    if (Data.Get("Task").Int(t.Id, "CheckID") == mapId)
                    {
                        t.MapStar = Math.Max(t.MapStar, stars);
                        t.MapCount++;
                    }
                }
                GrantAward(a, award);
                DropMaterial(a);
            }
            if (type == 3 && foe != null && mapId != 30003)
            {
                PvpResult(a, foe, win, stars, builds, dead, gold, elixir, used);
            }
            CheckTasks(a);
        }

        /// <summary>Cups move between attacker and defender; the defender loses the loot and gets a battle report.</summary>
        private void PvpResult(Account a, Account foe, int win, int stars, List<FightBuild> builds, int dead, long gold, long elixir, List<Soldier> used)
        {
            int attacker;
            int defender;
            if (win == 1)
            {
                attacker = stars * CupsPerStar;
                defender = -Math.Min(attacker, foe.Cups);
                a.WinCups += attacker;
                foe.LoseCups += -defender;
            }
            else
            {
                attacker = -Math.Min(CupsPerStar, a.Cups);
                defender = CupsPerStar;
                a.LoseCups += -attacker;
                foe.WinCups += defender;
            }
            Gain(a, Res.Cups, attacker);
            Gain(foe, Res.Cups, defender);
            Gain(foe, Res.Gold, -gold);
            Gain(foe, Res.Elixir, -elixir);
            BattleLog log = new BattleLog
            {
                EnemyId = a.UserId,
                AttackTm = (int)Now(),
                Cups = foe.Cups,
                AttackCups = defender,
                Nick = a.NickName,
                Stars = stars,
                DeadPercent = builds.Count == 0 ? 0 : dead * 100 / builds.Count,
                Gold = (int)gold,
                Elixir = (int)elixir,
            };
            log.Soldiers.AddRange(used);
            foe.BattleLogs.Add(log);
            if (foe.Session != null)
            {
                foe.Session.Send(new Protocol.Arena.Arena_synbattlelog_ack { nMsgID = P.ARENA_SYNBATTLELOG, _BattleLogData = Wire.Buf(BattleLogBlob(foe)) });
            }
        }
        #endregion

        #region mop-up
        private int MopUpDone(MopUp m, long now)
        {
            return (int)Math.Min(m.Count, Math.Max(0, now - m.StartTm) / MopUpSecondsPerRun);
        }

        /// <summary>Each run costs PveFightSignCost fight signs and the stage's resource in elixir, and takes MopUpSecondsPerRun.</summary>
        private void OnMopUp(Session s, Protocol.GameMap.MopUpMap r)
        {
            Account a = s.Account;
            int code = 90005031;
            long signs = (long)PveFightSignCost * Math.Max(0, r.nCount);
            long elixir = PveT.Long(r.nMapID, "resource") * Math.Max(0, r.nCount);
            if (r.nCount <= 0 || MapType(r.nMapID) != 1)
            {
                code = CodeNoConfig;
            }
            else if (a.Lv < MopUpMinLv)
            {
                code = 90005033;
            }
            else if (a.MopUp != null)
            {
                code = 90005032;
            }
            else if (!a.PveStars.ContainsKey(r.nMapID))
            {
                code = 90005034;
            }
            else if (!Has(a, Res.FightSign, signs))
            {
                code = 90005036;
            }
            else if (!Has(a, Res.Elixir, elixir))
            {
                code = 90005035;
            }
            if (code == 90005031)
            {
                long now = Now();
                a.MopUp = new MopUp { MapId = r.nMapID, Count = r.nCount, StartTm = now, EndTm = now + (long)r.nCount * MopUpSecondsPerRun };
            }
            s.Send(new Protocol.GameMap.MopUpMap_ack { nMsgID = P.MAP_MOPUPMAP_ACK, nErrorCode = code });
            if (code == 90005031)
            {
                Pay(a, Res.FightSign, signs);
                Pay(a, Res.Elixir, elixir);
            }
        }

        private void TickMopUp(Account a, long now)
        {
            if (a.MopUp != null && now >= a.MopUp.EndTm)
            {
                FinishMopUp(a);
            }
        }

        /// <summary>MAP_MOPUPMAPOVER with the stage's award once per run; the awards are granted.</summary>
        private void FinishMopUp(Account a)
        {
            MopUp m = a.MopUp;
            a.MopUp = null;
            int award = PveT.Int(m.MapId, "Fixedbonus");
            Writer prize = new Writer();
            prize.Int(award > 0 ? m.Count : 0);
            for (int i = 0; award > 0 && i < m.Count; i++)
            {
                prize.Int(award);
            }
            if (a.Session != null)
            {
                a.Session.Send(new Protocol.GameMap.MopUpOver_ack { nMsgID = P.MAP_MOPUPMAPOVER, nMapID = m.MapId, nCount = m.Count, _Prize = Wire.Buf(prize.ToArray()) });
            }
            for (int i = 0; award > 0 && i < m.Count; i++)
            {
                GrantAward(a, award);
            }
        }

        /// <summary>Finishes the running mop-up now for 1 money per minute left (+1).</summary>
        private void OnMopUpFinish(Session s, Protocol.User.setmopupmapend r)
        {
            Account a = s.Account;
            int code = 90001170;
            long cost = 0;
            if (a.MopUp == null)
            {
                code = 90001171;
            }
            else
            {
                cost = Math.Max(0, a.MopUp.EndTm - Now()) / 60 + 1;
                if (!Has(a, Res.Money, cost))
                {
                    code = CodeNoRmb;
                }
            }
            s.Send(new Protocol.User.setmopupmapend_ack { nMsgID = P.USER_SETMOPUPMAPEND_ACK, nErrorCode = code });
            if (code == 90001170)
            {
                Pay(a, Res.Money, cost);
                FinishMopUp(a);
            }
            else
            {
                s.Clew(code, string.Empty);
            }
        }

        /// <summary>Stops the mop-up; the runs not done give their fight signs and elixir back.</summary>
        private void OnMopUpCancel(Session s, Protocol.GameMap.MopUpMapCencel r)
        {
            Account a = s.Account;
            int code = 90005041;
            if (a.MopUp == null || a.MopUp.MapId != r.nMapID)
            {
                code = 90001171;
            }
            s.Send(new Protocol.GameMap.MopUpMapCencel_ack { nMsgID = P.MAP_CANCELMOPUPMAP_ACK, nErrorCode = code });
            if (code == 90005041)
            {
                int left = a.MopUp.Count - MopUpDone(a.MopUp, Now());
                int mapId = a.MopUp.MapId;
                a.MopUp = null;
                Gain(a, Res.FightSign, (long)PveFightSignCost * left);
                Gain(a, Res.Elixir, PveT.Long(mapId, "resource") * left);
            }
        }
        #endregion

        #region fight signs, daily reset
        /// <summary>Price of the next purchase as GameMapManager shows it (count already bought this day).</summary>
        internal static int FightSignPrice(int bought)
        {
            int n = bought + 1;
            if (n <= 2)
            {
                return 50 * n;
            }
            if (n <= 10)
            {
                return 200 * (n - 2);
            }
            return 2000;
        }

        private void OnBuyFightSign(Session s, Protocol.User.buyfightsign r)
        {
            Account a = s.Account;
            int code = 90001140;
            long cost = 0;
            for (int i = 0; i < r.nCount; i++)
            {
                cost += FightSignPrice(a.BuyFightSignCount + i);
            }
            if (r.nCount <= 0)
            {
                code = CodeNoConfig;
            }
            else if (a.FightSign + (long)FightSignPerPurchase * r.nCount > MaxFightSign)
            {
                code = 90001142;
            }
            else if (!Has(a, Res.Money, cost))
            {
                code = CodeNoRmb;
            }
            s.Send(new Protocol.User.buyfightsign_ack { nMsgID = P.USER_BUYFIGHTSIGN_ACK, nErrorCode = code, nCount = r.nCount });
            if (code == 90001140)
            {
                a.BuyFightSignCount += r.nCount;
                Pay(a, Res.Money, cost);
                Gain(a, Res.FightSign, (long)FightSignPerPurchase * r.nCount);
            }
            else
            {
                s.Clew(code, string.Empty);
            }
        }

        /// <summary>
        /// Extra attempts at an event stage: each costs the row's expense in money, and at most the
        /// row's purchase are bought between two daily resets.
        /// </summary>
        private void OnAddEctivityCount(Session s, Protocol.GameMap.AddEctivityCount r)
        {
            Account a = s.Account;
            int code = 90005051;
            Table ect = Data.Get("PveEctivityMap");
            long cost = (long)ect.Int(r.nMapID, "expense") * r.nCount;
            int[] row;
            if (r.nCount <= 0 || !a.Ectivity.TryGetValue(r.nMapID, out row))
            {
                code = CodeNoConfig;
                row = new int[2];
            }
            else if (row[1] + r.nCount > ect.Int(r.nMapID, "purchase"))
            {
                code = 90005052;
            }
            else if (!Has(a, Res.Money, cost))
            {
                code = CodeNoRmb;
            }
            if (code == 90005051)
            {
                row[0] += r.nCount;
                row[1] += r.nCount;
            }
            s.Send(new Protocol.GameMap.AddEctivityCount_ack { nMsgID = P.MAP_ADDECTIVITYCOUNT_ACK, nErrorCode = code, nMapID = r.nMapID, nCount = row[0], nBuyCount = row[1] });
            if (code == 90005051)
            {
                Pay(a, Res.Money, cost);
            }
        }

        /// <summary>
        /// A new day: daily purchase counts and event-stage attempts start again
        /// (MAP_PVEECTIVITY_RESET flag 1), finished daily tasks come back (TASK_MODIFY add).
        /// </summary>
        private void NewDay(Account a)
        {
            a.BuyFightSignCount = 0;
            a.BuyDrugCount = 0;
            Table ect = Data.Get("PveEctivityMap");
            foreach (int id in new List<int>(a.Ectivity.Keys))
            {
                a.Ectivity[id] = new[] { ect.Int(id, "number"), 0 };
            }
            if (a.Session != null)
            {
                a.Session.Send(new Protocol.GameMap.MapPveEctivityRest_ack { nMsgID = P.MAP_PVEECTIVITY_RESET, nType = 1 });
            }
            // Daily tasks (roots that are not main tasks 1xxxxx) are offered again.
            Table tasks = Data.Get("Task");
            Writer w = new Writer();
            foreach (long id in tasks.Keys)
            {
                if (id / 100000 != 1 && tasks.Long(id, "Previoustask") == 0 && !a.Tasks.Exists(t => t.Id == id))
                {
                    a.Tasks.Add(NewTask(a, (int)id));
                    w.Int(1).Int((int)id);
                }
            }
            if (w.Length > 0 && a.Session != null)
            {
                a.Session.Send(P.TASK_MODIFY, new Protocol.Task.TaskModify { _Task = Wire.Buf(w.ToArray()) });
            }
        }
        #endregion
    }
}
