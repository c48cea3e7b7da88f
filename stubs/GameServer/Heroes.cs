// Stand-in for the game's server: heroes (recruit list, employ, exchange, refresh, work, fire,
// equipment, practice, drugs, skills). Prices and limits come from the hero tables.
using System;
using System.Collections.Generic;
using P = Protocol._MESSAGE_ID;

namespace GameServer
{
    public partial class Server
    {
        public const int HeroResetSeconds = 3600;
        public const int HeroResetPrice = 2000;     // feats, as CallHeroUI.ClickReset charges
        public const int MaxPracticeSlots = 4;
        public const long HeroBuildDefId = 60101;
        public const int HeroMaxLv = 60;

        private readonly Random m_Random = new Random();

        private Table HeroT { get { return Data.Get("Hero"); } }

        /// <summary>Three hero definitions from the Hero table, drawn at random, and the next refresh time.</summary>
        internal void RefreshRecruits(Account a)
        {
            List<long> ids = new List<long>(HeroT.Keys);
            a.Recruits.Clear();
            for (int i = 0; i < 3; i++)
            {
                int def = 0;
                if (ids.Count > 0)
                {
                    int k = m_Random.Next(ids.Count);
                    def = (int)ids[k];
                    if (ids.Count > 3 - i)
                    {
                        ids.RemoveAt(k);
                    }
                }
                a.Recruits.Add(new RecruitSlot { DefId = def });
            }
            a.HeroResetTm = Now() + HeroResetSeconds;
        }

        /// <summary>HERO_HEROUPDATERESET_ACK: seconds to the next refresh and exactly three definition ids.</summary>
        private void PushRecruits(Account a)
        {
            if (a.Session == null)
            {
                return;
            }
            Writer w = new Writer();
            for (int i = 0; i < 3; i++)
            {
                w.Int(i < a.Recruits.Count ? a.Recruits[i].DefId : 0);
            }
            a.Session.Send(new Protocol.Hero.Hero_heroupdatereset_ack { nMsgID = P.HERO_HEROUPDATERESET_ACK,
                nTm = (int)Math.Max(0, a.HeroResetTm - Now()), _HeroDefID = Wire.Buf(w.ToArray()) });
        }

        private void TickHeroes(Account a, long now)
        {
            if (a.HeroResetTm > 0 && now >= a.HeroResetTm)
            {
                RefreshRecruits(a);
                PushRecruits(a);
            }
            foreach (PracticeSlot p in a.Practice)
            {
                if (p.HeroId > 0 && now >= p.EndTm)
                {
                    p.HeroId = 0;
                    p.Type = 0;
                }
            }
        }

        private Hero NewHero(Account a, int defId)
        {
            Hero h = new Hero { Id = a.NextHeroId++, DefId = defId };
            h.Quality = HeroT.Int(defId, "Rank");
            h.Atk = HeroT.Int(defId, "ATK");
            h.Hp = HeroT.Int(defId, "HP");
            foreach (string col in new[] { "Skill1", "Skill2", "Skill3", "Skill4" })
            {
                int sk = HeroT.Int(defId, col);
                if (sk > 0)
                {
                    h.Skills[sk] = 1;
                }
            }
            for (int slot = 1; slot <= 4; slot++)
            {
                h.Equips[slot] = new Equip { Slot = slot };
            }
            a.Heroes[h.Id] = h;
            return h;
        }

        private int HeroBuildLv(Account a)
        {
            foreach (Building b in a.Buildings.Values)
            {
                if (b.DefId == HeroBuildDefId)
                {
                    return b.Lv;
                }
            }
            return 0;
        }

        private bool KnownHero(int defId)
        {
            return defId > 0 && (!HeroT.Loaded || HeroT.Has(defId));
        }

        private void OnHeroEmploy(Session s, Protocol.Hero.Hero_employhero r)
        {
            Account a = s.Account;
            int code = 90006121;
            RecruitSlot slot = r.nIndex >= 0 && r.nIndex < a.Recruits.Count ? a.Recruits[r.nIndex] : null;
            long cost = 0;
            Hero h = null;
            if (slot == null)
            {
                code = 90006001;
            }
            else if (slot.Employed != 0)
            {
                code = 90006122;
            }
            else if (!KnownHero(slot.DefId))
            {
                code = CodeNoConfig;
            }
            else
            {
                cost = Data.Get("HeroRank").Long(HeroT.Int(slot.DefId, "Rank"), "Price");
                if (!Has(a, Res.Feats, cost))
                {
                    code = CodeNoFeats;
                }
            }
            if (code == 90006121)
            {
                slot.Employed = 1;
                h = NewHero(a, slot.DefId);
            }
            s.Send(new Protocol.Hero.Hero_employhero_ack { nMsgID = P.HERO_EMPLOYHERO_ACK, nErrorCode = code, nIndex = r.nIndex,
                nHeroDefID = slot != null ? slot.DefId : 0, nHeroID = h != null ? h.Id : 0 });
            if (h != null)
            {
                Pay(a, Res.Feats, cost);
            }
        }

        private void OnHeroExchange(Session s, Protocol.Hero.Hero_exchangehero r)
        {
            Account a = s.Account;
            int code = 90006111;
            long cost = 0;
            Hero h = null;
            if (!KnownHero(r.nDefId))
            {
                code = CodeNoConfig;
            }
            else
            {
                cost = Data.Get("HeroRank").Long(HeroT.Int(r.nDefId, "Rank"), "Expense");
                if (!Has(a, Res.Sincerity, cost))
                {
                    code = CodeNoSincerity;
                }
            }
            if (code == 90006111)
            {
                h = NewHero(a, r.nDefId);
            }
            s.Send(new Protocol.Hero.Hero_exchangehero_ack { nMsgID = P.HERO_EXCHANGEHERO_ACK, nErrorCode = code, nDefId = r.nDefId, nHeroID = h != null ? h.Id : 0 });
            if (h != null)
            {
                Pay(a, Res.Sincerity, cost);
            }
        }

        /// <summary>HERO_RESETHERO_ACK with its code, then on success the 80721 push with the new list.</summary>
        private void OnHeroReset(Session s, Protocol.Hero.Hero_resethero r)
        {
            Account a = s.Account;
            int code = Has(a, Res.Feats, HeroResetPrice) ? 90006131 : CodeNoFeats;
            s.Send(new Protocol.Hero.Hero_resethero_ack { nMsgID = P.HERO_RESETHERO_ACK, nErrorCode = code });
            if (code == 90006131)
            {
                Pay(a, Res.Feats, HeroResetPrice);
                RefreshRecruits(a);
                PushRecruits(a);
            }
        }

        /// <summary>The hero takes the post of its Occupation (1 attack, 2 defence); whoever held it is relieved.</summary>
        private void OnHeroWork(Session s, Protocol.Hero.Hero_setherowork r)
        {
            Account a = s.Account;
            Hero h;
            int code = 90006141;
            int type = 0;
            int cur;
            if (!a.Heroes.TryGetValue(r.nHeroId, out h))
            {
                code = 90006001;
            }
            else
            {
                type = Math.Max(1, HeroT.Int(h.DefId, "Occupation"));
                if (a.HeroWork.TryGetValue(h.Id, out cur) && cur == type)
                {
                    code = 90006142;
                }
            }
            if (code == 90006141)
            {
                foreach (int id in new List<int>(a.HeroWork.Keys))
                {
                    if (a.HeroWork[id] == type)
                    {
                        a.HeroWork[id] = 0;
                    }
                }
                a.HeroWork[h.Id] = type;
            }
            s.Send(new Protocol.Hero.Hero_setherowork_ack { nMsgID = P.HERO_SETHEROWORK_ACK, nErrorCode = code, nHeroId = r.nHeroId });
        }

        private void OnHeroFire(Session s, Protocol.Hero.Hero_firehero r)
        {
            Account a = s.Account;
            int code = 90006151;
            if (!a.Heroes.Remove(r.nHeroId))
            {
                code = 90006001;
            }
            else
            {
                a.HeroWork.Remove(r.nHeroId);
                foreach (PracticeSlot p in a.Practice)
                {
                    if (p.HeroId == r.nHeroId)
                    {
                        p.HeroId = 0;
                        p.Type = 0;
                    }
                }
            }
            s.Send(new Protocol.Hero.Hero_firehero_ack { nMsgID = P.HERO_FIREHERO_ACK, nErrorCode = code, nHeroId = r.nHeroId });
        }

        /// <summary>Next equipment level (slot*100+lv in HeroEquip), its Expense paid in gold.</summary>
        private void OnHeroEquip(Session s, Protocol.Hero.Hero_intensifyheroequip r)
        {
            Account a = s.Account;
            Hero h;
            Equip e = null;
            int code = 90006161;
            long cost = 0;
            Table t = Data.Get("HeroEquip");
            if (!a.Heroes.TryGetValue(r.nHeroId, out h) || !h.Equips.TryGetValue(r.nEquipID, out e))
            {
                code = 90006001;
            }
            // The client reads the row after the level it shows (below HeroMaxLv): a level without it is refused.
            else if (e.Lv >= HeroMaxLv || (t.Loaded && (!t.Has(Key(e.Slot, e.Lv + 1)) || (e.Lv + 1 < HeroMaxLv && !t.Has(Key(e.Slot, e.Lv + 2))))))
            {
                code = 90006162;
            }
            else
            {
                cost = t.Long(Key(e.Slot, e.Lv), "Expense");    // the current row, as intensifyUIFunUI shows it
                if (!Has(a, Res.Gold, cost))
                {
                    code = CodeNoGold;
                }
            }
            if (code == 90006161)
            {
                e.Lv++;
            }
            s.Send(new Protocol.Hero.Hero_intensifyheroequip_ack { nMsgID = P.HERO_INTENSIFYHEROEQUIP_ACK, nErrorCode = code, nHeroId = r.nHeroId, nEquipID = r.nEquipID });
            if (code == 90006161)
            {
                Pay(a, Res.Gold, cost);
            }
        }

        /// <summary>Practice lengths of HeroData.HeroPracticeTime, by type 11-13 (gold) and 21-23 (money).</summary>
        internal static int PracticeSeconds(int type)
        {
            switch (type)
            {
                case 11: return 4 * 3600;
                case 12: return 6 * 3600;
                case 13: return 8 * 3600;
                case 21: return 4 * 3600;
                case 22: return 8 * 3600;
                case 23: return 24 * 3600;
                default: return 0;
            }
        }

        /// <summary>The HeroDrill row of the hero building's level prices practice (Gold or RMB) and a new slot (Cost).</summary>
        private void OnHeroPractice(Session s, Protocol.Hero.Hero_heropractice r)
        {
            Account a = s.Account;
            Hero h;
            int code = 90006171;
            long now = Now();
            PracticeSlot slot = a.Practice.Find(p => p.HeroId == 0);
            Res res = r.nType / 10 == 2 ? Res.Money : Res.Gold;
            long cost = Data.Get("HeroDrill").Long(Math.Max(1, HeroBuildLv(a)), res == Res.Money ? "RMB" : "Gold");
            if (!a.Heroes.TryGetValue(r.nID, out h))
            {
                code = 90006001;
            }
            else if (PracticeSeconds(r.nType) == 0)
            {
                code = 90006172;
            }
            else if (a.Practice.Exists(p => p.HeroId == r.nID))
            {
                code = 90006173;
            }
            else if (slot == null)
            {
                code = 90006174;
            }
            else if (!Has(a, res, cost))
            {
                code = ShortCode(res);
            }
            if (code == 90006171)
            {
                slot.HeroId = r.nID;
                slot.Type = r.nType;
                slot.StartTm = now;
                slot.EndTm = now + PracticeSeconds(r.nType);
            }
            s.Send(new Protocol.Hero.Hero_heropractice_ack { nMsgID = P.HERO_HEROPRACTICE_ACK, nErrorCode = code, nID = r.nID, nType = r.nType,
                nTm = code == 90006171 ? PracticeSeconds(r.nType) : 0 });
            if (code == 90006171)
            {
                Pay(a, res, cost);
            }
        }

        private void OnHeroCancelPractice(Session s, Protocol.Hero.Hero_cancelheropractice r)
        {
            Account a = s.Account;
            PracticeSlot slot = a.Practice.Find(p => p.HeroId == r.nID && r.nID > 0);
            int code = 90006181;
            if (slot == null)
            {
                code = 90006182;
            }
            else
            {
                slot.HeroId = 0;
                slot.Type = 0;
            }
            s.Send(new Protocol.Hero.Hero_cancelheropractice_ack { nMsgID = P.HERO_CANCELHEROPRACTICE_ACK, nErrorCode = code, nID = r.nID });
        }

        private void OnAddHeroPractice(Session s, Protocol.User.addheropractice r)
        {
            Account a = s.Account;
            int code = 90001120;
            long cost = Data.Get("HeroDrill").Long(Math.Max(1, HeroBuildLv(a)), "Cost");
            if (a.Practice.Count >= MaxPracticeSlots)
            {
                code = 90001121;
            }
            else if (!Has(a, Res.Money, cost))
            {
                code = CodeNoRmb;
            }
            if (code == 90001120)
            {
                a.Practice.Add(new PracticeSlot());
            }
            s.Send(new Protocol.User.addheropractice_ack { nMsgID = P.USER_ADDHEROPRACTICE_ACK, nErrorCode = code });
            if (code == 90001120)
            {
                Pay(a, Res.Money, cost);
            }
        }

        /// <summary>HeroDrug Price per pill in money; the reply's count is the pills now held (the client stores it as the count).</summary>
        private void OnBuyDrug(Session s, Protocol.User.buydrug r)
        {
            Account a = s.Account;
            Table t = Data.Get("HeroDrug");
            int code = 90001130;
            long cost = t.Long(r.nDefId, "Price") * Math.Max(0, r.nCount);
            if (r.nCount <= 0 || r.nDefId <= 0 || (t.Loaded && !t.Has(r.nDefId)))
            {
                code = CodeNoConfig;
            }
            else if (t.Int(r.nDefId, "OpenLv") > a.Lv)
            {
                code = 90001132;
            }
            else if (!Has(a, Res.Money, cost))
            {
                code = CodeNoRmb;
            }
            int held;
            a.Drugs.TryGetValue(r.nDefId, out held);
            if (code == 90001130)
            {
                held += r.nCount;
                a.Drugs[r.nDefId] = held;
                a.BuyDrugCount += r.nCount;
            }
            s.Send(new Protocol.User.buydrug_ack { nMsgID = P.USER_BUYDRUG_ACK, nErrorCode = code, nDefId = r.nDefId, nCount = held });
            if (code == 90001130)
            {
                Pay(a, Res.Money, cost);
            }
        }

        /// <summary>A pill of Attribute 1 adds Increase experience; levels by HeroExp.LevelupExp.</summary>
        private void OnHeroUseDrug(Session s, Protocol.Hero.Hero_herousedrug r)
        {
            Account a = s.Account;
            Hero h;
            int held;
            int code = 90006191;
            if (!a.Heroes.TryGetValue(r.nID, out h))
            {
                code = 90006001;
            }
            else if (!a.Drugs.TryGetValue(r.nDrugID, out held) || held < 1)
            {
                code = 90006192;
            }
            else
            {
                a.Drugs[r.nDrugID] = held - 1;
                Table t = Data.Get("HeroDrug");
                if (t.Int(r.nDrugID, "Attribute") == 1)
                {
                    h.Exp += t.Int(r.nDrugID, "Increase");
                    Table ex = Data.Get("HeroExp");
                    while (h.Lv < HeroMaxLv && ex.Int(h.Lv, "LevelupExp") > 0 && h.Exp > ex.Int(h.Lv, "LevelupExp"))
                    {
                        h.Exp -= ex.Int(h.Lv, "LevelupExp");
                        h.Lv++;
                    }
                }
            }
            s.Send(new Protocol.Hero.Hero_herousedrug_ack { nMsgID = P.HERO_HEROUSEDRUG_ACK, nErrorCode = code, nID = r.nID, nDrugID = r.nDrugID });
        }

        /// <summary>Next skill level (skill*100+lv in HeroSkill): needs the hero building at UpgradeLevel, costs ConsumeGold gold.</summary>
        private void OnHeroSkillUp(Session s, Protocol.Hero.Hero_heroskilllevelup r)
        {
            Account a = s.Account;
            Hero h;
            int lv = 0;
            int code = 90006201;
            Table t = Data.Get("HeroSkill");
            long next = 0;
            long cost = 0;
            if (!a.Heroes.TryGetValue(r.nID, out h) || !h.Skills.TryGetValue(r.nSkillID, out lv))
            {
                code = 90006001;
            }
            else if (lv >= HeroMaxLv || (t.Loaded && !t.Has(next = Key(r.nSkillID, lv + 1))))
            {
                code = 90006204;
            }
            else if (HeroBuildLv(a) == 0)
            {
                code = 90006202;
            }
            else if (t.Int(Key(r.nSkillID, lv + 1), "UpgradeLevel") > HeroBuildLv(a))
            {
                code = 90006203;
            }
            else
            {
                cost = t.Long(Key(r.nSkillID, lv), "ConsumeGold");
                if (!Has(a, Res.Gold, cost))
                {
                    code = CodeNoGold;
                }
            }
            if (code == 90006201)
            {
                h.Skills[r.nSkillID] = lv + 1;
            }
            s.Send(new Protocol.Hero.Hero_heroskilllevelup_ack { nMsgID = P.HERO_HEROSKILLLEVELUP_ACK, nErrorCode = code, nID = r.nID, nSkillID = r.nSkillID });
            if (code == 90006201)
            {
                Pay(a, Res.Gold, cost);
            }
        }
    }
}
