using System.Runtime.InteropServices;

// Records of the server's sync buffers (the sBuffer blobs). Records without strings are read whole
// with MemClass.getObject (Marshal.PtrToStructure of Marshal.SizeOf bytes), so they are packed and
// their size is the sum of their fields. Records with strings are read field by field (int32 length
// + UTF-8 bytes per string); for them Marshal.SizeOf is only the end-of-data guard of the readers
// (a string field counts as one pointer).
namespace synData
{
    // Protocol.User.synData._UserFlag, read whole (UserData.InitUserFlag): 76 bytes.
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct SynUserFlag
    {
        public int iBuyFightSignCount;
        public int iBuyDrugCount;
        public int iGuide;
        public int iCountAwardID;
        public int iCountAwardTm;
        public int iDayAwardID;
        public int iMaterial1;
        public int iMaterial2;
        public int iMaterial3;
        public int iMaterial4;
        public int iMaterial5;
        public int iMaterial6;
        public int iMaterial7;
        public int iMaterial8;
        public int iMaterial9;
        public int iMaterial10;
        public int iMaterial11;
        public int iMaterial12;
        public int iMaterial13;
    }

    // Protocol.User.synData._UserRes, read whole (UserData.InitUserResData): 48 bytes.
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct SynUserRes
    {
        public long i64Gold;
        public long i64Elixir;
        public long i64Prestige;
        public long i64FightSign;
        public long i64SincerityValue;
        public long i64Feats;
    }

    // Protocol.User.synData._UserQueue, n records of 8 bytes (UserData.InitUserQueueData).
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct SynUserQueue
    {
        public int iType;
        public int iTm;
    }

    // Protocol.User.synData._BuildData: the 8-byte definition ID read before each record; its size
    // is the end-of-data guard of BuildData.Update and BuildDataEx.InitBulidData.
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct SynBuildDefId
    {
        public long i64BuildDefId;
    }

    // Protocol.User.synData._BuildData (and the visit buffer of USER_VISITUSER_ACK): a building
    // whose defId % 100 != 2, read whole after its definition ID: 24 bytes. The defId comes first,
    // as the readers reset it, which keeps every long of SynBuildResData 8-byte aligned.
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct SynBuildData
    {
        public long i64DefID;
        public int iID;
        public int iLv;
        public int iX;
        public int iY;
    }

    // Protocol.User.synData._BuildData: a resource building (defId % 100 == 2), read whole after its
    // definition ID: 44 bytes.
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct SynBuildResData
    {
        public SynBuildData dBuildData;
        public long i64LastGainsTm;
        public long i64LastSumTm;
        public int iResNum;
    }

    // Protocol.User.synData._SoldierData, n records of 16 bytes (SoldierData.InitUserSoldierData).
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct SynUserSoldier
    {
        public long i64DefID;
        public int iCount;
        public int iLv;
    }

    // Protocol.User.synData._SoldierCreateQueue, 16-byte records after each building id and count
    // (SoldierData.InitSoldierCreateQueueData).
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct SynSoldierQueue
    {
        public long i64DefID;
        public int iCount;
        public int iOverSecond;
    }

    // Protocol.User.synData._TaskData, records of 16 bytes (TaskData.InitTaskData).
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct SynTask
    {
        public int iDefID;
        public int iMapStar;
        public int iMapCount;
        public int iQuickenCount;
    }

    // Protocol.User.synData._PveData: the leading mop-up record, 16 bytes (MapData.InitPveData).
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct SynPveMopUpData
    {
        public int iMapid;
        public int iCount;
        public int iEndcount;
        public int iTm;
    }

    // Protocol.User.synData._PveData: the stage results after the count, 8 bytes each.
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct SynPveEndData
    {
        public int iDefID;
        public int iStar;
    }

    // Protocol.User.synData._PveEctivityData: records after the count, 12 bytes each
    // (MapData.InitPveEctivityData).
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct SynPveEctivitySingleData
    {
        public int iDefID;
        public int iCount;
        public int iBuyCount;
    }

    // Protocol.User.synData._HeroBaseData: the leading refresh time, 4 bytes
    // (HeroData.InitHeroBaseSaveData).
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct SynHeroTm
    {
        public int iHeroUpdateTm;
    }

    // Protocol.User.synData._HeroBaseData: the update-queue block, 8 bytes each.
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct SynHeroUpdateQueue
    {
        public int iHeroID;
        public int iEmploy;
    }

    // Protocol.User.synData._HeroBaseData: the practice block, 12 bytes each.
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct SynHeroPractice
    {
        public int iDefID;
        public int iPracticeTm;
        public int iPracticeType;
    }

    // Protocol.User.synData._HeroBaseData: the work block, 8 bytes each.
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct SynHeroWork
    {
        public int iType;
        public int iHeroID;
    }

    // Protocol.User.synData._HeroBaseData: the drug block, 8 bytes each.
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct SynHeroDrug
    {
        public int iDrugDefID;
        public int iCount;
    }

    // Protocol.User.synData._HeroInfoData: one hero, 28 bytes, followed by its skill and equipment
    // blocks (HeroData.InitHeroInfoSaveData).
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct SynHeroInfo
    {
        public int iID;
        public int iDefID;
        public int iLv;
        public int iExp;
        public int iQuality;
        public int iATK;
        public int iHP;
    }

    // Protocol.User.synData._HeroInfoData: the skill block of a hero, 8 bytes each.
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct SynHeroSkill
    {
        public int iDefID;
        public int iLv;
    }

    // Protocol.User.synData._HeroInfoData: the equipment block of a hero, 20 bytes each.
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct SynHeroEquipment
    {
        public int iDefID;
        public int iLv;
        public int iStar;
        public int iATK;
        public int iHP;
    }

    // MAP_OPEN_ACK foe buffer of a PvP map: the opponent's profile, read field by field
    // (MapData.SetOtherMapData).
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct SynPvpFightUserData
    {
        public string szNkName;
        public int iLv;
        public int iCup;
        public int iWinCup;
        public int iFailCup;
    }

    // MAP_OPEN_ACK foe buffer: the opponent's hero, read field by field.
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct SynPvpFightHeroData
    {
        public int iDefID;
        public int iLv;
    }

    // MAP_OPEN_ACK foe buffer: the hero's skill block, 8 bytes each.
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct SynPvpFightHeroSkill
    {
        public int iDefID;
        public int iLv;
    }

    // MAP_OPEN_ACK foe buffer: the hero's equipment block, 8 bytes each.
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct SynPvpFightHeroEquip
    {
        public int iDefID;
        public int iLv;
    }

    // MAP_OPEN_ACK foe buffer: the building block, 28 bytes each.
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct SynPvpFightBuildData
    {
        public int iBuildID;
        public int iBuildDefID;
        public int iLv;
        public int iX;
        public int iY;
        public int iGold;
        public int iElixir;
    }

    // MAIL_SYNMAILDATA buffer (EmailData.InitEmilData) and MAIL_RECEIVEMAIL: one mail, read field
    // by field; the time is an int32 on the wire.
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct SynUserEmail
    {
        public int iType;
        public long i64SenderId;
        public long i64SenderTime;
        public string sSenderName;
        public string sMailText;
    }

    // ARENA_SYNBATTLELOG buffer (EmailData.SetEMailData, Pkrizhi.SetRiZhiData): one battle report,
    // read field by field, followed by its soldier block.
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct SynMailData
    {
        public long i64EnermyID;
        public int iAttTm;
        public int iCup;
        public int iAttCup;
        public string szNickName;
        public int iStar;
        public int iDeadper;
        public int iGold;
        public int iElixir;
    }

    // ARENA_SYNBATTLELOG buffer: the soldier block of a battle report, 16 bytes each.
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct SynMailSoldierData
    {
        public long i64DefID;
        public int iCount;
        public int iLv;
    }

    // FRIEND_GETRECOMMENTLIST_ACK buffer (FriendData.InitReSetFriendData) and
    // FRIEND_SERCHFRIENDBYNKNAME_ACK buffer (FriendManager): one user, read field by field.
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct SynReSetFriendData
    {
        public long i64UserId;
        public string sName;
        public int iCup;
    }
}
