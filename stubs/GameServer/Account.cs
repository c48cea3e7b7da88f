// Stand-in for the game's server: the in-memory state it keeps per account.
using System.Collections.Generic;

namespace GameServer
{
    public class Building
    {
        public int Id;
        public long DefId;          // definition id without level (e.g. 10101)
        public int Lv;
        public int X;
        public int Y;
        public long LastGainsTm;    // unix seconds of the last collection (resource buildings)
    }

    public class Soldier
    {
        public long Kind;           // soldier kind (Charactersr key / 100)
        public int Count;
        public int Lv;
    }

    /// <summary>Units waiting in one barracks, trained one after another.</summary>
    public class TrainItem
    {
        public long Kind;
        public int Count;
    }

    public class Barracks
    {
        public List<TrainItem> Items = new List<TrainItem>();
        public long NextDoneMs;     // when the first unit of Items[0] is done (unix ms)
    }

    /// <summary>A work queue slot: type 1 building, type 2 soldier research.</summary>
    public class WorkQueue
    {
        public int Type;
        public long EndTm;          // unix seconds; the slot is free when it has passed
    }

    public class TaskState
    {
        public int Id;
        public int MapStar;
        public int MapCount;
        public int QuickenCount;
        public long GoldSpentAtStart;
        public long ElixirSpentAtStart;
        public long PrestigeAtStart;
    }

    public class Equip
    {
        public int Slot;
        public int Lv = 1;
        public int Star;
    }

    public class Hero
    {
        public int Id;
        public int DefId;
        public int Lv = 1;
        public int Exp;
        public int Quality;
        public int Atk;
        public int Hp;
        public SortedDictionary<int, int> Skills = new SortedDictionary<int, int>();   // skill id -> level
        public SortedDictionary<int, Equip> Equips = new SortedDictionary<int, Equip>(); // slot 1..4
    }

    public class RecruitSlot
    {
        public int DefId;
        public int Employed;
    }

    /// <summary>A practice slot; HeroId 0 = empty.</summary>
    public class PracticeSlot
    {
        public int HeroId;
        public int Type;
        public long StartTm;
        public long EndTm;
    }

    public class Mail
    {
        public int Type;            // 1 player, 2 system
        public long SenderId;
        public int Time;            // unix seconds; the client is sent the seconds since
        public string SenderNick;
        public string Text;
    }

    public class BattleLog
    {
        public long EnemyId;
        public int AttackTm;        // unix seconds; the client is sent the seconds since
        public int Cups;
        public int AttackCups;
        public string Nick;
        public int Stars;
        public int DeadPercent;
        public int Gold;
        public int Elixir;
        public List<Soldier> Soldiers = new List<Soldier>();
    }

    public class MopUp
    {
        public int MapId;
        public int Count;
        public long StartTm;
        public long EndTm;
    }

    public class Purchase
    {
        public long Id;
        public int Item;
        public bool Paid;
        public string Receipt;
    }

    public class Account
    {
        public long UserId;
        public string Name;             // login account
        public string Password;
        public string NickName = string.Empty;
        public int Lv = 1;
        public int Exp;
        public long Money;              // recharge currency (nMoney, MONEYCHANGE 999)
        public long TotalMoney;
        public int Cups;
        public long ShieldEndTm;
        public long CreatedTm;

        public long Gold;
        public long Elixir;
        public long Prestige;
        public long FightSign;
        public long Sincerity;
        public long Feats;
        public long GoldSpent;
        public long ElixirSpent;

        // UserFlag
        public int BuyFightSignCount;
        public int BuyDrugCount;
        public int Guide;
        public int CountAwardId;
        public long CountAwardStartTm;
        public int DayAwardId;
        public int LoginDays;
        public long LastLoginDay;       // days since epoch of the last login
        public int[] Materials = new int[13];   // activity materials 8001..8013

        public List<WorkQueue> Queues = new List<WorkQueue>();
        public SortedDictionary<int, Building> Buildings = new SortedDictionary<int, Building>();
        public int NextBuildId = 1;
        public SortedDictionary<long, Soldier> Soldiers = new SortedDictionary<long, Soldier>();
        public SortedDictionary<int, Barracks> Training = new SortedDictionary<int, Barracks>();
        public List<TaskState> Tasks = new List<TaskState>();

        public MopUp MopUp;
        public SortedDictionary<int, int> PveStars = new SortedDictionary<int, int>();
        public SortedDictionary<int, int[]> Ectivity = new SortedDictionary<int, int[]>();  // map -> {count, buyCount}

        public long HeroResetTm;        // unix seconds when the recruit list may refresh
        public List<RecruitSlot> Recruits = new List<RecruitSlot>();
        public List<PracticeSlot> Practice = new List<PracticeSlot>();
        public SortedDictionary<int, int> HeroWork = new SortedDictionary<int, int>();  // hero id -> work type
        public SortedDictionary<int, int> Drugs = new SortedDictionary<int, int>();     // drug id -> count
        public SortedDictionary<int, Hero> Heroes = new SortedDictionary<int, Hero>();
        public int NextHeroId = 1;

        public List<Mail> Mails = new List<Mail>();
        public bool NewMail;
        public List<BattleLog> BattleLogs = new List<BattleLog>();
        public int WinCups;
        public int LoseCups;

        public List<long> Friends = new List<long>();
        public List<long> FriendRequests = new List<long>();    // users who asked this account

        public int MapId;               // map opened and not yet ended, 0 = home
        public long FoeId;
        public bool MapStarted;

        public HashSet<string> UsedCodes = new HashSet<string>();
        public List<Purchase> Purchases = new List<Purchase>();
        public List<int[]> PlatformPayments = new List<int[]>();    // BUY_PLATFORM1g {money, gameMoney}, not credited
        public List<string> BugReports = new List<string>();
        public bool EnteredScreen;

        internal Session Session;       // the connection logged in to this account, if any

        public bool Online { get { return Session != null; } }
    }
}
