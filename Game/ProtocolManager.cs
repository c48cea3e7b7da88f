/*
 * Converts typed game messages to and from byte arrays, keyed by integer message ID. The
 * constructor fills two lookup tables: one maps outgoing IDs to encoder functions and the other
 * maps incoming IDs to decoder functions. GetEncode and GetDecode look up an ID, run the matching
 * function, and turn a missing entry or any exception into a false result. Encoders cast the boxed
 * message to the type they expect and append its fields to a MemClass in a fixed order. Decoders
 * wrap the received bytes in a MemClass, read the fields back in the same fixed order, and return
 * the rebuilt message boxed as object. One shared instance is created on first use through
 * GetProtocolManager.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// The only state is the two tables. The constructor is the only code that writes them; after that
/// GetEncode and GetDecode only read them.
/// </summary>
public class ProtocolManager
{
    /// <summary>
    /// Holds the shared instance. It stays null until GetProtocolManager is first called.
    /// </summary>
    private static ProtocolManager p = null;
    /// <summary>
    /// Builds the shared instance on the first call and returns that same object on later calls.
    /// The constructor is public, so code that calls new directly gets a separate instance with its
    /// own freshly filled tables.
    /// </summary>
    public static ProtocolManager GetProtocolManager()
    {
        if (p == null)
        {
            p = new ProtocolManager();
        }

        return p;
    }

    /// <summary>
    /// Outgoing table, from message ID to the function that turns a message with that ID into
    /// bytes.
    /// </summary>
    private Dictionary<int, Fun_Encode> _Encode = new Dictionary<int, Fun_Encode>();
    /// <summary>
    /// Incoming table, from message ID to the function that rebuilds a message from the bytes
    /// received for that ID. The two tables are independent: an ID can be in one, in both, or in
    /// neither.
    /// </summary>
    private Dictionary<int, Fun_Decode> _Decode = new Dictionary<int, Fun_Decode>();

    /// <summary>
    /// Registers every handler. Entries are written through the dictionary indexer, so registering
    /// an ID a second time keeps the later function instead of throwing. An ID that never appears
    /// here makes GetEncode or GetDecode return false.
    /// </summary>
    public ProtocolManager()
    {
        // Login requests come first: registration, quick registration, plain entry, three entry
        // variants that each send different credential strings, the heartbeat, and the version
        // check.
        _Encode[Protocol._MESSAGE_ID.LOGINPRO_REGISTER] = Login_Register_Encode;
        _Encode[Protocol._MESSAGE_ID.LOGINPRO_FASTREGI] = Login_Fastregi_Encode;
        _Encode[Protocol._MESSAGE_ID.LOGINPRO_ENTER] = Login_Enter_Encode;
        _Encode[Protocol._MESSAGE_ID.LOGINPRO_ENTER_PLATFORM2g] = Login_Enter_PLATFORM2g_Encode;
        _Encode[Protocol._MESSAGE_ID.LOGINPRO_ENTER_PLATFORM3g] = Login_Enter_PLATFORM3g_Encode;
        _Encode[Protocol._MESSAGE_ID.LOGINPRO_ENTER_PLATFORM4g] = Login_Enter_PLATFORM4g_Encode;
        _Encode[Protocol._MESSAGE_ID.LOGINPRO_HEARTBEAT] = Login_Heartbeat;
        _Encode[Protocol._MESSAGE_ID.LOGINPRO_VERSION] = Login_Version_Encode;
        _Encode[Protocol._MESSAGE_ID.CLIENTPRO_BEGINBUY] = BuyBegin_Encode;
        _Encode[Protocol._MESSAGE_ID.CLIENTPRO_CHECKBUY] = CheckBuy_Encode;
        _Encode[Protocol._MESSAGE_ID.CLIENTPRO_EXCHANGE] = Exchange_Encode;
        _Encode[Protocol._MESSAGE_ID.CLIENTPRO_BUG] = Bug_Encode;
        _Encode[Protocol._MESSAGE_ID.BUY_PLATFORM1g] = PLATFORM1g_Encode;
        _Encode[Protocol._MESSAGE_ID.BUILDPRO_CREATE] = Build_Create_Encode;
        _Encode[Protocol._MESSAGE_ID.BUILDPRO_MOVE] = Build_Move_Encode;
        _Encode[Protocol._MESSAGE_ID.BUILDPRO_SELL] = Build_Sell_Encode;
        _Encode[Protocol._MESSAGE_ID.BUILDPRO_UPLEVEL] = Build_UpLevel_Encode;
        _Encode[Protocol._MESSAGE_ID.BUILDPRO_GAINS] = Build_Gains_Encode;
        _Encode[Protocol._MESSAGE_ID.USER_CREATENAME] = User_CreateName_Encode;
        _Encode[Protocol._MESSAGE_ID.SOLDIER_CREATE] = Soldier_Create_Encode;
        _Encode[Protocol._MESSAGE_ID.SOLDIER_CANCEL] = Soldier_Cancel_Encode;
        _Encode[Protocol._MESSAGE_ID.SOLDIER_UPLEVEL] = Soldier_UpLevel_Encode;
        _Encode[Protocol._MESSAGE_ID.MAP_OPEN] = GameMap_OpenMap_Encode;
        _Encode[Protocol._MESSAGE_ID.MAP_START] = GameMap_StartMap_Encode;
        _Encode[Protocol._MESSAGE_ID.MAP_APPENDFIGHTDATA] = GameMap_Map_AppEndFight_Encode;
        _Encode[Protocol._MESSAGE_ID.MAP_END] = GameMap_EndMap_Encode;
        _Encode[Protocol._MESSAGE_ID.MAP_LEAVE] = GameMap_LeaveMap_Encode;
        _Encode[Protocol._MESSAGE_ID.MAP_MOPUPMAP] = GameMap_MopUpMap_Encode;
        _Encode[Protocol._MESSAGE_ID.MAP_CANCELMOPUPMAP] = GameMap_MopUpMapCancel_Encode;
        _Encode[Protocol._MESSAGE_ID.MAP_ADDECTIVITYCOUNT] = GameMap_AddEctivityCount_Encode;
        _Encode[Protocol._MESSAGE_ID.HERO_EXCHANGEHERO] = Hero_exchangehero_Encode;
        _Encode[Protocol._MESSAGE_ID.HERO_EMPLOYHERO] = Hero_employhero_Encode;
        _Encode[Protocol._MESSAGE_ID.HERO_RESETHERO] = Hero_resethero_Encode;
        _Encode[Protocol._MESSAGE_ID.HERO_SETHEROWORK] = Hero_setherowork_Encode;
        _Encode[Protocol._MESSAGE_ID.HERO_FIREHERO] = Hero_firehero_Encode;
        _Encode[Protocol._MESSAGE_ID.HERO_INTENSIFYHEROEQUIP] = Hero_intensifyheroequip_Encode;
        _Encode[Protocol._MESSAGE_ID.HERO_HEROPRACTICE] = Hero_heropractice_Encode;
        _Encode[Protocol._MESSAGE_ID.HERO_CANCELHEROPRACTICE] = Hero_cancelheropractice_Encode;
        _Encode[Protocol._MESSAGE_ID.HERO_HEROUSEDRUG] = Hero_herousedrug_Encode;
        _Encode[Protocol._MESSAGE_ID.HERO_HEROSKILLLEVELUP] = Hero_heroskilllevelup_Encode;
        _Encode[Protocol._MESSAGE_ID.USER_CLEARUSERQUEUE] = User_clearuserqueue_Encode;
        _Encode[Protocol._MESSAGE_ID.USER_ADDUSERQUEUE] = User_adduserqueue_Encode;
        _Encode[Protocol._MESSAGE_ID.USER_ADDHEROPRACTICE] = User_addheropractice_Encode;
        _Encode[Protocol._MESSAGE_ID.USER_BUYDRUG] = User_buydrug_Encode;
        _Encode[Protocol._MESSAGE_ID.USER_BUYFIGHTSIGN] = User_buyfightsign_Encode;
        _Encode[Protocol._MESSAGE_ID.USER_SETMOPUPMAPEND] = User_setmopupmapend_Encode;
        _Encode[Protocol._MESSAGE_ID.USER_BUYRESPACK] = User_buyrespack_Encode;
        _Encode[Protocol._MESSAGE_ID.USER_FASTCREATESOLDIER] = User_fastcreatesoldier_Encode;
        _Encode[Protocol._MESSAGE_ID.USER_SAVEGUIDE] = User_saveguide_Encode;
        _Encode[Protocol._MESSAGE_ID.USER_BUYSHIELD] = User_buyshield_Encode;
        _Encode[Protocol._MESSAGE_ID.USER_GETCOUNTAWARD] = User_getcountaward_Encode;
        _Encode[Protocol._MESSAGE_ID.USER_GETDAYAWARD] = User_getdayaward_Encode;
        _Encode[Protocol._MESSAGE_ID.USER_SENDMAIL] = User_sendmail_Encode;

        // This entry is a decoder placed among the encoders. Its place in the list has no effect,
        // because it is written into the incoming table.
        _Decode[Protocol._MESSAGE_ID.USER_ACTIVITYMATERIALCHANGE] = ActivityMaterialChange;

        _Encode[Protocol._MESSAGE_ID.USER_ENTER_SCREEN] = User_Enter_Screen_Encode;
        _Encode[Protocol._MESSAGE_ID.FRIEND_GETSYNDATA] = User_friend_getsyndata_Encode;
        _Encode[Protocol._MESSAGE_ID.FRIEND_APPLYFRIEND] = User_friend_applyfriend_Encode;
        _Encode[Protocol._MESSAGE_ID.FRIEND_AGREEAPPLYFRIEND] = User_friend_agreeapplyfriend_Encode;
        _Encode[Protocol._MESSAGE_ID.FRIEND_IGNOREAPPLYFRIEND] = User_friend_ignoreapplyfriend_Encode;
        _Encode[Protocol._MESSAGE_ID.FRIEND_IGNOREALLAPPLYFRIEND] = User_friend_ignoreallapplyfriend_Encode;
        _Encode[Protocol._MESSAGE_ID.FRIEND_GETRECOMMENTLIST] = User_friend_friend_getrecommentlist_Encode;
        _Encode[Protocol._MESSAGE_ID.FRIEND_COMPARENOTES] = User_friend_comparenotes_Encode;
        _Encode[Protocol._MESSAGE_ID.FRIEND_DELETEFRIEND] = User_friend_deletefriend_Encode;
        _Encode[Protocol._MESSAGE_ID.FRIEND_SERCHFRIENDBYNKNAME] = User_SerchFriendByName_Encode;
        _Encode[Protocol._MESSAGE_ID.ARENA_GETRANKING] = Arena_Getranking_Encode;
        _Encode[Protocol._MESSAGE_ID.USER_VISITUSER] = User_Visite_Encode;

        // These two encoders and the four decoders that follow are the only entries whose
        // functions are named without an Encode or Decode suffix.
        _Encode[Protocol._MESSAGE_ID.CLIENTPRO_GAMEACTIVITY_GETACTIVITYDATA] = GetActivityExchange;
        _Encode[Protocol._MESSAGE_ID.CLIENTPRO_GAMEACTIVITY_ACTIVITYEXCHANGE] = GameActivityChange;

        _Decode[Protocol._MESSAGE_ID.CLIENTPRO_GAMEACTIVITY_ACTIVITYMATERIALAWARD] = GameActivityMaterialAward;
        _Decode[Protocol._MESSAGE_ID.CLIENTPRO_GAMEACTIVITY_ACTIVITYEXCHANGE_ACK] = GameActivityChangeAck;
        _Decode[Protocol._MESSAGE_ID.CLIENTPRO_GAMEACTIVITY_SYNACTIVITYDATA] = SynActivityExchange;
        // From here to the end of the constructor every entry is a decoder. The list includes
        // acknowledgements for the requests above and IDs with no outgoing counterpart, such as
        // USER_MONEYCHANGE, USER_SYNDATA, USER_QUEUE, USER_CLEW, USER_LVEXP and TASK_MODIFY.
        _Decode[Protocol._MESSAGE_ID.CLIENTPRO_NOTICE] = User_Notice_Decode;
        _Decode[Protocol._MESSAGE_ID.CLIENTPRO_EXCHANGE_ACK] = Exchange_Ack_Decode;
        _Decode[Protocol._MESSAGE_ID.USER_VISITUSER_ACK] = User_Visite_Ack_Decode;
        _Decode[Protocol._MESSAGE_ID.LOGINPRO_REGISTER_ACK] = Login_Register_ack_Decode;
        _Decode[Protocol._MESSAGE_ID.LOGINPRO_FASTREGI_ACK] = Login_Fastregi_ack_Decode;
        _Decode[Protocol._MESSAGE_ID.LOGINPRO_ENTER_ACK] = Login_Enter_Ack_Decode;
        _Decode[Protocol._MESSAGE_ID.LOGINPRO_CONNINFO] = Login_Conninfo_Decode;
        _Decode[Protocol._MESSAGE_ID.LOGINPRO_VERSION_ACK] = Login_Version_Ack_Decode;
        _Decode[Protocol._MESSAGE_ID.CLIENTPRO_BEGINBUY_ACK] = BuyBegin_Ack_Decode;
        _Decode[Protocol._MESSAGE_ID.CLIENTPRO_CHECKBUY_ACK] = CheckBuy_Ack_Decode;
        _Decode[Protocol._MESSAGE_ID.BUILDPRO_CREATE_ACK] = Build_Create_Ack_Decode;
        _Decode[Protocol._MESSAGE_ID.BUILDPRO_MOVE_ACK] = Build_Move_Ack_Decode;
        _Decode[Protocol._MESSAGE_ID.BUILDPRO_SELL_ACK] = Build_Sell_Ack_Decode;
        _Decode[Protocol._MESSAGE_ID.BUILDPRO_UPLEVEL_ACK] = Build_UpLevel_Ack_Decode;
        _Decode[Protocol._MESSAGE_ID.BUILDPRO_GAINS_ACK] = Build_Gains_Ack_Decode;
        _Decode[Protocol._MESSAGE_ID.USER_MONEYCHANGE] = User_MoneyChagne_Decode;
        _Decode[Protocol._MESSAGE_ID.USER_SYNDATA] = User_SynData_Decode;
        _Decode[Protocol._MESSAGE_ID.USER_CREATENAME_ACK] = User_CreateName_Ack_Decode;
        _Decode[Protocol._MESSAGE_ID.USER_QUEUE] = User_Queue_Decode;
        _Decode[Protocol._MESSAGE_ID.USER_CLEW] = User_Clew_Decode;
        _Decode[Protocol._MESSAGE_ID.USER_LVEXP] = User_LvExp_Decode;

        // The soldier and map functions registered here have Encode in their names but the decoder
        // signature: each takes an ID and bytes and returns a rebuilt object.
        _Decode[Protocol._MESSAGE_ID.SOLDIER_CREATE_ACK] = Soldier_Create_Ack_Encode;
        _Decode[Protocol._MESSAGE_ID.SOLDIER_CANCEL_ACK] = Soldier_Cancel_Ack_Encode;
        _Decode[Protocol._MESSAGE_ID.SOLDIER_UPLEVEL_ACK] = Soldier_UpLevel_Ack_Encode;
        _Decode[Protocol._MESSAGE_ID.SOLDIER_CREATEOVER_ACK] = Soldier_CreateOver_Ack_Encode;
        _Decode[Protocol._MESSAGE_ID.TASK_MODIFY] = Task_Modify_Decode;
        _Decode[Protocol._MESSAGE_ID.MAP_OPEN_ACK] = GameMap_OpenMap_Ack_Encode;
        _Decode[Protocol._MESSAGE_ID.MAP_START_ACK] = GameMap_StartMap_Ack_Encode;
        _Decode[Protocol._MESSAGE_ID.MAP_APPENDFIGHTDATA_ACK] = GameMap_Map_AppEndFight_Ack_Encode;
        _Decode[Protocol._MESSAGE_ID.MAP_BALANCE] = GameMap_MapBalance_Ack_Encode;
        _Decode[Protocol._MESSAGE_ID.MAP_MOPUPMAP_ACK] = GameMap_MopUpMap_Ack_Encode;
        _Decode[Protocol._MESSAGE_ID.MAP_CANCELMOPUPMAP_ACK] = GameMap_MopUpMapCancel_Ack_Encode;
        _Decode[Protocol._MESSAGE_ID.MAP_MOPUPMAPOVER] = GameMap_MopUpOver_Ack_Encode;
        _Decode[Protocol._MESSAGE_ID.MAP_LEAVE_ACK] = GameMap_MapLeave_Ack_Encode;
        _Decode[Protocol._MESSAGE_ID.MAP_CLOSE] = GameMap_MapClose_Ack_Encode;
        _Decode[Protocol._MESSAGE_ID.MAP_PVEECTIVITY_RESET] = GameMap_PveEctivityRest_Ack_Encode;
        _Decode[Protocol._MESSAGE_ID.MAP_ADDECTIVITYCOUNT_ACK] = GameMap_AddEctivityCount_Ack_Encode;
        _Decode[Protocol._MESSAGE_ID.HERO_EXCHANGEHERO_ACK] = Hero_exchangehero_ack_Decode;
        _Decode[Protocol._MESSAGE_ID.HERO_EMPLOYHERO_ACK] = Hero_employhero_ack_Decode;
        _Decode[Protocol._MESSAGE_ID.HERO_RESETHERO_ACK] = Hero_resethero_ack_Decode;
        _Decode[Protocol._MESSAGE_ID.HERO_SETHEROWORK_ACK] = Hero_setherowork_ack_Decode;
        _Decode[Protocol._MESSAGE_ID.HERO_FIREHERO_ACK] = Hero_firehero_ack_Decode;
        _Decode[Protocol._MESSAGE_ID.HERO_INTENSIFYHEROEQUIP_ACK] = Hero_intensifyheroequip_ack_Decode;
        _Decode[Protocol._MESSAGE_ID.HERO_HEROPRACTICE_ACK] = Hero_heropractice_ack_Decode;
        _Decode[Protocol._MESSAGE_ID.HERO_CANCELHEROPRACTICE_ACK] = Hero_cancelheropractice_ack_Decode;
        _Decode[Protocol._MESSAGE_ID.HERO_HEROUSEDRUG_ACK] = Hero_herousedrug_ack_Decode;
        _Decode[Protocol._MESSAGE_ID.HERO_HEROSKILLLEVELUP_ACK] = Hero_heroskilllevelup_ack_Decode;
        _Decode[Protocol._MESSAGE_ID.HERO_HEROUPDATERESET_ACK] = Hero_heroupdatereset_ack_Decode;

        _Decode[Protocol._MESSAGE_ID.USER_CLEARUSERQUEUE_ACK] = User_clearuserqueue_ack_Decode;
        _Decode[Protocol._MESSAGE_ID.USER_ADDUSERQUEUE_ACK] = User_adduserqueue_ack_Decode;
        _Decode[Protocol._MESSAGE_ID.USER_ADDHEROPRACTICE_ACK] = User_addheropractice_ack_Decode;
        _Decode[Protocol._MESSAGE_ID.USER_BUYDRUG_ACK] = User_buydrug_ack_Decode;
        _Decode[Protocol._MESSAGE_ID.USER_BUYFIGHTSIGN_ACK] = User_buyfightsign_ack_Decode;
        _Decode[Protocol._MESSAGE_ID.USER_SETMOPUPMAPEND_ACK] = User_setmopupmapend_ack_Decode;
        _Decode[Protocol._MESSAGE_ID.USER_BUYRESPACK_ACK] = User_buyrespack_ack_Decode;
        _Decode[Protocol._MESSAGE_ID.USER_FASTCREATESOLDIER_ACK] = User_fastcreatesoldier_ack_Decode;
        _Decode[Protocol._MESSAGE_ID.USER_BUYSHIELD_ACK] = User_buyshield_ack_Decode;
        _Decode[Protocol._MESSAGE_ID.USER_GETCOUNTAWARD_ACK] = User_getcountaward_ack_Decode;
        _Decode[Protocol._MESSAGE_ID.USER_GETDAYAWARD_ACK] = User_getdayaward_ack_Decode;
        _Decode[Protocol._MESSAGE_ID.USER_SENDMAIL_ACK] = User_sendmail_ack_Decode;
        _Decode[Protocol._MESSAGE_ID.MAIL_RECEIVEMAIL] = User_receivemail_ack_Decode;
        _Decode[Protocol._MESSAGE_ID.MAIL_SYNMAILDATA] = User_synEmail_ack_Decode;

        _Decode[Protocol._MESSAGE_ID.ARENA_SYNBATTLELOG] = Arena_synbattlelog_ack_Decode;

        _Decode[Protocol._MESSAGE_ID.FRIEND_SYNFRIENDDATS] = User_friend_synfrienddata_Decode;
        _Decode[Protocol._MESSAGE_ID.FRIEND_GETRECOMMENTLIST_ACK] = User_friend_getrecommentlist_ack_Decode;
        _Decode[Protocol._MESSAGE_ID.FRIEND_APPLYFRIEND_ACK] = User_applyfriend_ack_Decode;
        _Decode[Protocol._MESSAGE_ID.FRIEND_AGREEAPPLYFRIEND_ACK] = User_agreeapplyfriend_ack_Decode;
        _Decode[Protocol._MESSAGE_ID.FRIEND_IGNOREAPPLYFRIEND_ACK] = User_ignoreapplyfriend_ack_Decode;
        _Decode[Protocol._MESSAGE_ID.FRIEND_IGNOREALLAPPLYFRIEND_ACK] = User_ignoreallapplyfriend_ack_Decode;
        _Decode[Protocol._MESSAGE_ID.FRIEND_COMPARENOTES_ACK] = User_comparenotes_ack_ack_Decode;
        _Decode[Protocol._MESSAGE_ID.FRIEND_DELETEFRIEND_ACK] = User_deletefriend_ack_Decode;
        _Decode[Protocol._MESSAGE_ID.FRIEND_APPLYFRIEND_INFORM] = User_relation_applyfriend_Decode;
        _Decode[Protocol._MESSAGE_ID.FRIEND_AGREEAPPLYFRIEND_INFORM] = User_relation_agreeapplyfriend_Decode;
        _Decode[Protocol._MESSAGE_ID.FRIEND_DELETEFRIEND_INFORM] = User_relation_deletefriend_Decode;
        _Decode[Protocol._MESSAGE_ID.FRIEND_SERCHFRIENDBYNKNAME_ACK] = User_SerchFriendByNkName_Ack_Decode;
        _Decode[Protocol._MESSAGE_ID.ARENA_GETRANKING_ACK] = Arena_Getranking_Ack_Decode;
    }
    /// <summary>
    /// Decoder signature. The message ID arrives as its own argument, and every decoder starts
    /// reading b at the first field after the ID. A b that still begins with the ID would therefore
    /// shift every field.
    /// </summary>
    private delegate object Fun_Decode(int nMsgID,byte[] b);
    /// <summary>
    /// Encoder signature. It takes the boxed message and returns its complete bytes; every encoder
    /// here writes nMsgID first and the body fields after it.
    /// </summary>
    private delegate byte[] Fun_Encode(object o);

    /// <summary>
    /// Writes the ID, platform, account, password and repeated password, in that order. The
    /// receiver reads fields by position, so reordering these appends, or changing a field's
    /// declared type, changes the bytes on the wire.
    /// </summary>
    private byte[] Login_Register_Encode(object o)
    {
        MemClass b = new MemClass();
        Protocol.Login.Register p = (Protocol.Login.Register)o;
        b.append(p.nMsgID);
        b.append(p.nPlatform);
        b.append(p.szAccount);
        b.append(p.szPassword);
        b.append(p.szRePassword);
        return b.getBytes();
    }

    /// <summary>
    /// The quick-registration request has no fields beyond its ID. Its reply decoder reads back an
    /// error code plus an account string and a password string.
    /// </summary>
    private byte[] Login_Fastregi_Encode(object o)
    {
        MemClass b = new MemClass();
        Protocol.Login.Fastregi p = (Protocol.Login.Fastregi)o;
        b.append(p.nMsgID);
        return b.getBytes();
    }

    /// <summary>
    /// The heartbeat has the same layout as quick registration: the encoded ID and nothing else. No
    /// reply decoder is registered under a matching name.
    /// </summary>
    private byte[] Login_Heartbeat(object o)
    {
        MemClass b = new MemClass();
        Protocol.Login.Heartbeat p = (Protocol.Login.Heartbeat)o;
        b.append(p.nMsgID);
        return b.getBytes();
    }

    /// <summary>
    /// Plain entry writes the ID, platform, account and password. Unlike registration it has no
    /// repeated password, and its reply decodes to a single error code.
    /// </summary>
    private byte[] Login_Enter_Encode(object o)
    {
        MemClass b = new MemClass();
        Protocol.Login._enter p = (Protocol.Login._enter)o;
        b.append(p.nMsgID);
        b.append(p.nPlatform);
        b.append(p.account);
        b.append(p.password);
        return b.getBytes();
    }

    /// <summary>
    /// This entry variant has no platform field. Its body is two strings after the ID: szUIN, then
    /// szSessionID.
    /// </summary>
    private byte[] Login_Enter_PLATFORM2g_Encode(object o)
    {
        MemClass b = new MemClass();
        Protocol.Login._enter_PLATFORM2g p = (Protocol.Login._enter_PLATFORM2g)o;
        b.append(p.nMsgID);
        b.append(p.szUIN);
        b.append(p.szSessionID);
        return b.getBytes();
    }

    /// <summary>
    /// Same two-string shape as the previous variant, carrying szMid and then szToken.
    /// </summary>
    private byte[] Login_Enter_PLATFORM3g_Encode(object o)
    {
        MemClass b = new MemClass();
        Protocol.Login._enter_PLATFORM3g p = (Protocol.Login._enter_PLATFORM3g)o;
        b.append(p.nMsgID);
        b.append(p.szMid);
        b.append(p.szToken);
        return b.getBytes();
    }

    /// <summary>
    /// Same shape again: szToken followed by szSecret.
    /// </summary>
    private byte[] Login_Enter_PLATFORM4g_Encode(object o)
    {
        MemClass b = new MemClass();
        Protocol.Login._enter_PLATFORM4g p = (Protocol.Login._enter_PLATFORM4g)o;
        b.append(p.nMsgID);
        b.append(p.szToken);
        b.append(p.szSecret);
        return b.getBytes();
    }

    /// <summary>
    /// Sends the ID, platform and version string. The decoder registered for LOGINPRO_VERSION_ACK
    /// reads back only an error code.
    /// </summary>
    private byte[] Login_Version_Encode(object o)
    {
        MemClass b = new MemClass();
        Protocol.Login._version p = (Protocol.Login._version)o;
        b.append(p.nMsgID);
        b.append(p.nPlatform);
        b.append(p.szVersion);
        return b.getBytes();
    }

    /// <summary>
    /// Sends the item number after the ID. The decoder for CLIENTPRO_BEGINBUY_ACK reads a 64-bit
    /// nID and then the item number.
    /// </summary>
    private byte[] BuyBegin_Encode(object o)
    {
        MemClass b = new MemClass();
        Protocol.Buy.beginbuy p = (Protocol.Buy.beginbuy)o;
        b.append(p.nMsgID);
        b.append(p.nItem);
        return b.getBytes();
    }

    /// <summary>
    /// Sends nID, the item number and the szKey string, in that order. The decoder for
    /// CLIENTPRO_CHECKBUY_ACK reads only a 64-bit nID.
    /// </summary>
    private byte[] CheckBuy_Encode(object o)
    {
        MemClass b = new MemClass();
        Protocol.Buy.checkbuy p = (Protocol.Buy.checkbuy)o;
        b.append(p.nMsgID);
        b.append(p.nID);
        b.append(p.nItem);
        b.append(p.szKey);
        return b.getBytes();
    }
  
    /// <summary>
    /// Sends the exchange code string after the ID. The matching decoder reads a single error code.
    /// </summary>
    private byte[] Exchange_Encode(object o)
    {
        MemClass b = new MemClass();
        Protocol.User.Exchange p = (Protocol.User.Exchange)o;
        b.append(p.nMsgID);
        b.append(p.szExchangeCode);
        return b.getBytes();
    }

    /// <summary>
    /// Sends a free text string after the ID. No decoder is registered under a CLIENTPRO_BUG_ACK
    /// name.
    /// </summary>
    private byte[] Bug_Encode(object o)
    {
        MemClass b = new MemClass();
        Protocol.User.Bug p = (Protocol.User.Bug)o;
        b.append(p.nMsgID);
        b.append(p.szText);
        return b.getBytes();
    }

    /// <summary>
    /// Writes nMoney and then nGameMoney after the ID. No matching reply ID appears in the incoming
    /// table.
    /// </summary>
    private byte[] PLATFORM1g_Encode(object o)
    {
        MemClass b = new MemClass();
        Protocol.Buy.PLATFORM1g p = (Protocol.Buy.PLATFORM1g)o;
        b.append(p.nMsgID);
        b.append(p.nMoney);
        b.append(p.nGameMoney);
        return b.getBytes();
    }

    /// <summary>
    /// Sends a building definition ID and the target grid cell, X before Y. The reply decoder reads
    /// the same values back together with an error code and a new nBuildID.
    /// </summary>
    private byte[] Build_Create_Encode(object o)
    {
        MemClass b = new MemClass();
        Protocol.Build.Create p = (Protocol.Build.Create)o;
        b.append(p.nMsgID);
        b.append(p.nBuildDefID);
        b.append(p.nGridX);
        b.append(p.nGridY);
        return b.getBytes();
    }

    /// <summary>
    /// Sends the nBuildID of an existing building and its new cell. Build_Create_Encode sends a
    /// definition ID instead.
    /// </summary>
    private byte[] Build_Move_Encode(object o)
    {
        MemClass b = new MemClass();
        Protocol.Build.Move p = (Protocol.Build.Move)o;
        b.append(p.nMsgID);
        b.append(p.nBuildID);
        b.append(p.nGridX);
        b.append(p.nGridY);
        return b.getBytes();
    }

    /// <summary>
    /// Selling, levelling and collecting gains share one layout: the ID followed by nBuildID. Only
    /// the reply decoders differ.
    /// </summary>
    private byte[] Build_Sell_Encode(object o)
    {
        MemClass b = new MemClass();
        Protocol.Build.Sell p = (Protocol.Build.Sell)o;
        b.append(p.nMsgID);
        b.append(p.nBuildID);
        return b.getBytes();
    }

    /// <summary>
    /// Same layout as the sell request. Its reply decoder also reads nLv.
    /// </summary>
    private byte[] Build_UpLevel_Encode(object o) 
    {
        MemClass b = new MemClass();
        Protocol.Build.UpLevel p = (Protocol.Build.UpLevel)o;
        b.append(p.nMsgID);
        b.append(p.nBuildID);
        return b.getBytes();
    }

    /// <summary>
    /// Same layout again. Its reply decoder also reads nResNum and nSecond.
    /// </summary>
    private byte[] Build_Gains_Encode(object o)
    {
        MemClass b = new MemClass();
        Protocol.Build.Gains p = (Protocol.Build.Gains)o;
        b.append(p.nMsgID);
        b.append(p.nBuildID);
        return b.getBytes();
    }

    /// <summary>
    /// Sends the nickname string after the ID. The reply decoder reads a single error code.
    /// </summary>
    private byte[] User_CreateName_Encode(object o)
    {
        MemClass b = new MemClass();
        Protocol.User.createname p = (Protocol.User.createname)o;
        b.append(p.nMsgID);
        b.append(p.szNkName);
        return b.getBytes();
    }

    /// <summary>
    /// Sends a queue nIndex. The reply decoder reads an error code and that index back.
    /// </summary>
    private byte[] User_clearuserqueue_Encode(object o)
    {
        MemClass b = new MemClass();
        Protocol.User.clearuserqueue p = (Protocol.User.clearuserqueue)o;
        b.append(p.nMsgID);
        b.append(p.nIndex);
        return b.getBytes();
    }

    /// <summary>
    /// Sends nType. The reply decoder reads an error code, an index and the type, in that order.
    /// </summary>
    private byte[] User_adduserqueue_Encode(object o)
    {
        MemClass b = new MemClass();
        Protocol.User.adduserqueue p = (Protocol.User.adduserqueue)o;
        b.append(p.nMsgID);
        b.append(p.nType);
        return b.getBytes();
    }
    /// <summary>
    /// Sends the ID only, with no parameters.
    /// </summary>
    private byte[] User_addheropractice_Encode(object o)
    {
        MemClass b = new MemClass();
        Protocol.User.addheropractice p = (Protocol.User.addheropractice)o;
        b.append(p.nMsgID);
        return b.getBytes();
    }
    /// <summary>
    /// Sends a definition ID and then a count. The reply decoder reads both back, in the same
    /// order, after an error code.
    /// </summary>
    private byte[] User_buydrug_Encode(object o)
    {
        MemClass b = new MemClass();
        Protocol.User.buydrug p = (Protocol.User.buydrug)o;
        b.append(p.nMsgID);
        b.append(p.nDefId);
        b.append(p.nCount);
        return b.getBytes();
    }
    /// <summary>
    /// Sends a count after the ID. The reply decoder reads an error code and a count.
    /// </summary>
    private byte[] User_buyfightsign_Encode(object o)
    {
        MemClass b = new MemClass();
        Protocol.User.buyfightsign p = (Protocol.User.buyfightsign)o;
        b.append(p.nMsgID);
        b.append(p.nCount);
        return b.getBytes();
    }
    /// <summary>
    /// Sends the ID only.
    /// </summary>
    private byte[] User_setmopupmapend_Encode(object o)
    {
        MemClass b = new MemClass();
        Protocol.User.setmopupmapend p = (Protocol.User.setmopupmapend)o;
        b.append(p.nMsgID);
        return b.getBytes();
    }

    /// <summary>
    /// Sends nResType and then nPackType, the order in which the reply decoder reads them back
    /// after the error code.
    /// </summary>
    private byte[] User_buyrespack_Encode(object o)
    {
        MemClass b = new MemClass();
        Protocol.User.buyrespack p = (Protocol.User.buyrespack)o;
        b.append(p.nMsgID);
        b.append(p.nResType);
        b.append(p.nPackType);
        return b.getBytes();
    }

    /// <summary>
    /// Sends nBuildID. The reply decoder reads an error code and that building ID.
    /// </summary>
    private byte[] User_fastcreatesoldier_Encode(object o)
    {
        MemClass b = new MemClass();
        Protocol.User.fastcreatesoldier p = (Protocol.User.fastcreatesoldier)o;
        b.append(p.nMsgID);
        b.append(p.nBuildID);
        return b.getBytes();
    }
    /// <summary>
    /// Sends nType. The reply decoder reads nShield rather than repeating the type.
    /// </summary>
    private byte[] User_buyshield_Encode(object o)
    {
        MemClass b = new MemClass();
        Protocol.User.buyshield p = (Protocol.User.buyshield)o;
        b.append(p.nMsgID);
        b.append(p.nType);
        return b.getBytes();
    }

    /// <summary>
    /// Sends the nGuide value after the ID. No decoder is registered for a USER_SAVEGUIDE_ACK name.
    /// </summary>
    private byte[] User_saveguide_Encode(object o)
    {
        MemClass b = new MemClass();
        Protocol.User.saveguide p = (Protocol.User.saveguide)o;
        b.append(p.nMsgID);
        b.append(p.nGuide);
        return b.getBytes();
    }

    /// <summary>
    /// Sends the ID only. The day-award request below has the same layout, and each reply decodes
    /// to an error code alone.
    /// </summary>
    private byte[] User_getcountaward_Encode(object o)
    {
        MemClass b = new MemClass();
        Protocol.User.getcountaward p = (Protocol.User.getcountaward)o;
        b.append(p.nMsgID);
        return b.getBytes();
    }

    private byte[] User_getdayaward_Encode(object o)
    {
        MemClass b = new MemClass();
        Protocol.User.getdayaward p = (Protocol.User.getdayaward)o;
        b.append(p.nMsgID);
        return b.getBytes();
    }

    /// <summary>
    /// Sends the receiver's user ID and then nText. Each value goes through whichever append
    /// overload matches its declared type, so that type decides how it is encoded.
    /// </summary>
    private byte[] User_sendmail_Encode(object o)
    {
        MemClass b = new MemClass();
        Protocol.User.sendmail p = (Protocol.User.sendmail)o;
        b.append(p.nMsgID);
        b.append(p.nReceiveUserID);
        b.append(p.nText);
        return b.getBytes();
    }

    // begin message body(friend_getsyndata)
    private byte[] User_friend_getsyndata_Encode(object o)
    {
        // Sends the ID only. No decoder is registered under a FRIEND_GETSYNDATA_ACK name.
        MemClass b = new MemClass();
        Protocol.User.friend_getsyndata p = (Protocol.User.friend_getsyndata)o;
        b.append(p.nMsgID);
        return b.getBytes();
    }

    // begin message body(friend_applyfriend)
    private byte[] User_friend_applyfriend_Encode(object o)
    {
        // The apply, agree and ignore requests share one layout: the ID then nApplyUserID. All
        // three reply decoders read the user ID back with getInt64.
        MemClass b = new MemClass();
        Protocol.User.friend_applyfriend p = (Protocol.User.friend_applyfriend)o;
        b.append(p.nMsgID);
        b.append(p.nApplyUserID);
        return b.getBytes();
    }

    // begin message body(friend_agreeapplyfriend)
    private byte[] User_friend_agreeapplyfriend_Encode(object o)
    {
        // Same layout as the apply request.
        MemClass b = new MemClass();
        Protocol.User.friend_agreeapplyfriend p = (Protocol.User.friend_agreeapplyfriend)o;
        b.append(p.nMsgID);
        b.append(p.nApplyUserID);
        return b.getBytes();
    }

    // begin message body(friend_ignoreapplyfriend)
    private byte[] User_friend_ignoreapplyfriend_Encode(object o)
    {
        // Same layout as the apply request.
        MemClass b = new MemClass();
        Protocol.User.friend_ignoreapplyfriend p = (Protocol.User.friend_ignoreapplyfriend)o;
        b.append(p.nMsgID);
        b.append(p.nApplyUserID);
        return b.getBytes();
    }

    // begin message body(friend_ignoreallapplyfriend)
    private byte[] User_friend_ignoreallapplyfriend_Encode(object o)
    {
        // Sends the ID only, with no user ID field.
        MemClass b = new MemClass();
        Protocol.User.friend_ignoreallapplyfriend p = (Protocol.User.friend_ignoreallapplyfriend)o;
        b.append(p.nMsgID);
        return b.getBytes();
    }

    // begin message body(friend_getrecommentlist)
    private byte[] User_friend_friend_getrecommentlist_Encode(object o)
    {
        // Sends the ID only. The reply decoder reads an error code and then a length-prefixed
        // recommendation block.
        MemClass b = new MemClass();
        Protocol.User.friend_getrecommentlist p = (Protocol.User.friend_getrecommentlist)o;
        b.append(p.nMsgID);
        return b.getBytes();
    }

    // begin message body(friend_comparenotes)
    private byte[] User_friend_comparenotes_Encode(object o)
    {
        // The compare-notes and delete requests share one layout: the ID then nFriendID. Both
        // replies read the friend ID back with getInt64.
        MemClass b = new MemClass();
        Protocol.User.friend_comparenotes p = (Protocol.User.friend_comparenotes)o;
        b.append(p.nMsgID);
        b.append(p.nFriendID);
        return b.getBytes();
    }

    // begin message body(friend_deletefriend)
    private byte[] User_friend_deletefriend_Encode(object o)
    {
        // Same layout as the compare-notes request.
        MemClass b = new MemClass();
        Protocol.User.friend_deletefriend p = (Protocol.User.friend_deletefriend)o;
        b.append(p.nMsgID);
        b.append(p.nFriendID);
        return b.getBytes();
    }
    /// <summary>
    /// Sends the ID only.
    /// </summary>
    private byte[] User_Enter_Screen_Encode(object o)
    {
        MemClass b = new MemClass();
        Protocol.User.EnterScreen p = (Protocol.User.EnterScreen)o;
        b.append(p.nMsgID);
        return b.getBytes();
    }

    /// <summary>
    /// Writes _FoeData.nLength and then its buffer. The decoders here read such blocks as a length
    /// followed by that many bytes, so the caller must keep nLength equal to the buffer size.
    /// Nothing in this method checks that.
    /// </summary>
    private byte[] GameMap_OpenMap_Encode(object o)
    {
        MemClass b = new MemClass();
        Protocol.GameMap.OpenMap p = (Protocol.GameMap.OpenMap)o;
        b.append(p.nMsgID);
        b.append(p._FoeData.nLength);
        b.append(p._FoeData.szBuffer);
        return b.getBytes();
    }

    /// <summary>
    /// Same length-then-buffer layout, using _Fightbegindata. The reply decoder reads an error code
    /// and a map ID.
    /// </summary>
    private byte[] GameMap_StartMap_Encode(object o)
    {
        MemClass b = new MemClass();
        Protocol.GameMap.StartMap p = (Protocol.GameMap.StartMap)o;
        b.append(p.nMsgID);
        b.append(p._Fightbegindata.nLength);
        b.append(p._Fightbegindata.szBuffer);
        return b.getBytes();
    }

    /// <summary>
    /// Same layout, using _FightCreatdata. The reply decoder reads an error code only.
    /// </summary>
    private byte[] GameMap_Map_AppEndFight_Encode(object o)
    {
        MemClass b = new MemClass();
        Protocol.GameMap.Map_AppEndFight p = (Protocol.GameMap.Map_AppEndFight)o;
        b.append(p.nMsgID);
        b.append(p._FightCreatdata.nLength);
        b.append(p._FightCreatdata.szBuffer);
        return b.getBytes();
    }

    /// <summary>
    /// Same layout, using _FightData. No decoder is registered under a MAP_END_ACK name.
    /// </summary>
    private byte[] GameMap_EndMap_Encode(object o)
    {
        MemClass b = new MemClass();
        Protocol.GameMap.EndMap p = (Protocol.GameMap.EndMap)o;
        b.append(p.nMsgID);
        b.append(p._FightData.nLength);
        b.append(p._FightData.szBuffer);
        return b.getBytes();
    }

    /// <summary>
    /// Sends the ID only. The MAP_LEAVE_ACK decoder reads no body at all.
    /// </summary>
    private byte[] GameMap_LeaveMap_Encode(object o)
    {
        MemClass b = new MemClass();
        Protocol.GameMap.LeaveMap p = (Protocol.GameMap.LeaveMap)o;
        b.append(p.nMsgID);
        return b.getBytes();
    }

    /// <summary>
    /// Sends a map ID and then a count.
    /// </summary>
    private byte[] GameMap_MopUpMap_Encode(object o)
    {
        MemClass b = new MemClass();
        Protocol.GameMap.MopUpMap p = (Protocol.GameMap.MopUpMap)o;
        b.append(p.nMsgID);
        b.append(p.nMapID);
        b.append(p.nCount);
        return b.getBytes();
    }

    /// <summary>
    /// Sends a map ID only. The reply decoder reads an error code alone.
    /// </summary>
    private byte[] GameMap_MopUpMapCancel_Encode(object o)
    {
        MemClass b = new MemClass();
        Protocol.GameMap.MopUpMapCencel p = (Protocol.GameMap.MopUpMapCencel)o;
        b.append(p.nMsgID);
        b.append(p.nMapID);
        return b.getBytes();
    }

    /// <summary>
    /// Sends a map ID and a count. The reply decoder reads an error code, the map ID, the count and
    /// also nBuyCount.
    /// </summary>
    private byte[] GameMap_AddEctivityCount_Encode(object o)
    {
        MemClass b = new MemClass();
        Protocol.GameMap.AddEctivityCount p = (Protocol.GameMap.AddEctivityCount)o;
        b.append(p.nMsgID);
        b.append(p.nMapID);
        b.append(p.nCount);
        return b.getBytes();
    }

    /// <summary>
    /// Sends nDefId. The reply decoder reads an error code, that definition ID and a hero ID.
    /// </summary>
    private byte[] Hero_exchangehero_Encode(object o)
    {
        MemClass b = new MemClass();
        Protocol.Hero.Hero_exchangehero p = (Protocol.Hero.Hero_exchangehero)o;
        b.append(p.nMsgID);
        b.append(p.nDefId);
        return b.getBytes();
    }

    /// <summary>
    /// Sends an nIndex. The reply decoder reads an error code, the index, a hero definition ID and
    /// a hero ID.
    /// </summary>
    private byte[] Hero_employhero_Encode(object o)
    {
        MemClass b = new MemClass();
        Protocol.Hero.Hero_employhero p = (Protocol.Hero.Hero_employhero)o;
        b.append(p.nMsgID);
        b.append(p.nIndex);
        return b.getBytes();
    }
    /// <summary>
    /// Sends nHeroId. The reply decoder reads an error code and that hero ID.
    /// </summary>
    private byte[] Hero_setherowork_Encode(object o)
    {
        MemClass b = new MemClass();
        Protocol.Hero.Hero_setherowork p = (Protocol.Hero.Hero_setherowork)o;
        b.append(p.nMsgID);
        b.append(p.nHeroId);
        return b.getBytes();
    }

    /// <summary>
    /// Sends the ID only.
    /// </summary>
    private byte[] Hero_resethero_Encode(object o)
    {
        MemClass b = new MemClass();
        Protocol.Hero.Hero_resethero p = (Protocol.Hero.Hero_resethero)o;
        b.append(p.nMsgID);
        return b.getBytes();
    }

    /// <summary>
    /// Sends nHeroId. The reply decoder reads an error code and that hero ID.
    /// </summary>
    private byte[] Hero_firehero_Encode(object o)
    {
        MemClass b = new MemClass();
        Protocol.Hero.Hero_firehero p = (Protocol.Hero.Hero_firehero)o;
        b.append(p.nMsgID);
        b.append(p.nHeroId);
        return b.getBytes();
    }

    /// <summary>
    /// Sends the hero ID and then the equipment ID, the order in which the reply decoder reads them
    /// after the error code.
    /// </summary>
    private byte[] Hero_intensifyheroequip_Encode(object o)
    {
        MemClass b = new MemClass();
        Protocol.Hero.Hero_intensifyheroequip p = (Protocol.Hero.Hero_intensifyheroequip)o;
        b.append(p.nMsgID);
        b.append(p.nHeroId);
        b.append(p.nEquipID);
        return b.getBytes();
    }

    /// <summary>
    /// Sends nID and then nType. The reply decoder reads both back and also reads nTm.
    /// </summary>
    private byte[] Hero_heropractice_Encode(object o)
    {
        MemClass b = new MemClass();
        Protocol.Hero.Hero_heropractice p = (Protocol.Hero.Hero_heropractice)o;
        b.append(p.nMsgID);
        b.append(p.nID);
        b.append(p.nType);
        return b.getBytes();
    }

    /// <summary>
    /// Sends nID only.
    /// </summary>
    private byte[] Hero_cancelheropractice_Encode(object o)
    {
        MemClass b = new MemClass();
        Protocol.Hero.Hero_cancelheropractice p = (Protocol.Hero.Hero_cancelheropractice)o;
        b.append(p.nMsgID);
        b.append(p.nID);
        return b.getBytes();
    }

    /// <summary>
    /// Sends nID and then nDrugID.
    /// </summary>
    private byte[] Hero_herousedrug_Encode(object o)
    {
        MemClass b = new MemClass();
        Protocol.Hero.Hero_herousedrug p = (Protocol.Hero.Hero_herousedrug)o;
        b.append(p.nMsgID);
        b.append(p.nID);
        b.append(p.nDrugID);
        return b.getBytes();
    }

    /// <summary>
    /// Sends nID and then nSkillID.
    /// </summary>
    private byte[] Hero_heroskilllevelup_Encode(object o)
    {
        MemClass b = new MemClass();
        Protocol.Hero.Hero_heroskilllevelup p = (Protocol.Hero.Hero_heroskilllevelup)o;
        b.append(p.nMsgID);
        b.append(p.nID);
        b.append(p.nSkillID);
        return b.getBytes();
    }

    // begin message body(getranking)
    private byte[] Arena_Getranking_Encode(object o)
    {
        // Sends nVer after the ID. The reply decoder reads an error code, nVer and a
        // length-prefixed ranking block.
        MemClass b = new MemClass();
        Protocol.Arena.getranking p = (Protocol.Arena.getranking)o;
        b.append(p.nMsgID);
        b.append(p.nVer);
        return b.getBytes();
    }

    // begin message body(friend_serchfriendbynkname)
    private byte[] User_SerchFriendByName_Encode(object o)
    {
        // Sends the nickname string after the ID. The reply decoder reads an error code and a
        // length-prefixed user-info block.
        MemClass b = new MemClass();
        Protocol.User.friend_serchfriendbynkname p = (Protocol.User.friend_serchfriendbynkname)o;
        b.append(p.nMsgID);
        b.append(p.szNkName);
        return b.getBytes();
    }

    /// <summary>
    /// Sends nUserID. The reply decoder reads the user ID back as a 64-bit value, then the
    /// nickname, nCup and a building block.
    /// </summary>
    private byte[] User_Visite_Encode(object o)
    {
        MemClass b = new MemClass();
        Protocol.User.visituser p = (Protocol.User.visituser)o;
        b.append(p.nMsgID);
        b.append(p.nUserID);
        return b.getBytes();
    }

    /// <summary>
    /// Sends nVer after the ID. It is registered under CLIENTPRO_GAMEACTIVITY_GETACTIVITYDATA.
    /// </summary>
    private byte[] GetActivityExchange(object o)
    {
        MemClass b = new MemClass();
        Protocol.GameActivity.GetActivityData ae = (Protocol.GameActivity.GetActivityData)o;
        b.append(ae.nMsgID);
        b.append(ae.nVer);
        return b.getBytes();
    }

    /// <summary>
    /// Sends the activity ID and then the exchange index. The ACK decoder reads an error code, an
    /// award and an award count.
    /// </summary>
    private byte[] GameActivityChange(object o)
    {
        MemClass b = new MemClass();
        Protocol.GameActivity.ActivityExchange ae = (Protocol.GameActivity.ActivityExchange)o;
        b.append(ae.nMsgID);
        b.append(ae.nActivityID);
        b.append(ae.nExchangeIndex);
        return b.getBytes();
    }

    /// <summary>
    /// Reads one length-prefixed block. For example, a length of 8 makes the next 8 bytes
    /// _Award.szBuffer. The buffer stays as raw bytes for the caller to interpret.
    /// </summary>
    private object GameActivityMaterialAward(int nMsgID, byte[] b)
    {
        MemClass m = new MemClass(b);
        Protocol.GameActivity.ActivityMaterialAward sMsg = new Protocol.GameActivity.ActivityMaterialAward();
        sMsg.nMsgID = nMsgID;

        sMsg._Award.nLength = m.getInt();
        sMsg._Award.szBuffer = m.getBinary(sMsg._Award.nLength);

        return sMsg;
    }

    /// <summary>
    /// Reads the error code, award and award number, in that order. sMsg is declared without new,
    /// so the language requires every field to be assigned before it is returned. Adding a field to
    /// this type means adding a read here, or the code does not compile. The same applies to every
    /// decoder below that declares its local without new.
    /// </summary>
    private object GameActivityChangeAck(int nMsgID, byte[] b)
    {
        MemClass m = new MemClass(b);
        Protocol.GameActivity.ActivityExchange_Ack sMsg;
        sMsg.nMsgID = nMsgID;
        sMsg.nErrorCode = m.getInt();

        sMsg.nAward = m.getInt();
        sMsg.nAwardNumber = m.getInt();
        return sMsg;
    }

    /// <summary>
    /// Reads nType and then nMaterial. It is registered under USER_ACTIVITYMATERIALCHANGE.
    /// </summary>
    private object ActivityMaterialChange(int nMsgID, byte[] b)
    {
        MemClass m = new MemClass(b);
        Protocol.User.ActivityMaterialChange sMsg;
        sMsg.nMsgID = nMsgID;
        sMsg.nType = m.getInt();
        sMsg.nMaterial = m.getInt();
        return sMsg;
    }

    /// <summary>
    /// Reads three ints (error code, nVer and the activity count) and then the activity block. The
    /// block's size comes only from _Activity.nLength; nActivityCount plays no part in the read.
    /// </summary>
    private object SynActivityExchange(int nMsgID, byte[] b)
    {
        MemClass m = new MemClass(b);
        Protocol.GameActivity.SynActivityData sMsg = new Protocol.GameActivity.SynActivityData();
        sMsg.nMsgID = nMsgID;
        sMsg.nErrorCode = m.getInt();
        sMsg.nVer = m.getInt();
        sMsg.nActivityCount = m.getInt();
        sMsg._Activity.nLength = m.getInt();
        sMsg._Activity.szBuffer = m.getBinary(sMsg._Activity.nLength);
        return sMsg;
    }

    /// <summary>
    /// Only an error code follows the ID.
    /// </summary>
    private object Exchange_Ack_Decode(int nMsgID, byte[] b)
    {
        MemClass m = new MemClass(b);
        Protocol.User.Exchange_Ack sMsg;
        sMsg.nMsgID = nMsgID;
        sMsg.nErrorCode = m.getInt();
        return sMsg;
    }
    /// <summary>
    /// The whole notice body is one length-prefixed block.
    /// </summary>
    private object User_Notice_Decode(int nMsgId, byte[] b)
    {
        MemClass m = new MemClass(b);
        Protocol.User.Notice sMsg = new Protocol.User.Notice();
        sMsg.nMsgID = nMsgId;
        sMsg.sData.nLength = m.getInt();
        sMsg.sData.szBuffer = m.getBinary(sMsg.sData.nLength);
        return sMsg;
    }

    /// <summary>
    /// Reads a 64-bit user ID, the nickname string, nCup, then the building block. Reads are
    /// strictly sequential, so a wrong width on an early field shifts every field after it.
    /// </summary>
    private object User_Visite_Ack_Decode(int nMsgID, byte[] b)
    {
        MemClass m = new MemClass(b);
        Protocol.User.visituser_ack sMsg = new Protocol.User.visituser_ack();
        sMsg.nMsgID = nMsgID;
        sMsg.nUserID = m.getInt64();
        sMsg.szNickName = m.getString();
        sMsg.nCup = m.getInt();
        sMsg._BuildData.nLength = m.getInt();
        sMsg._BuildData.szBuffer = m.getBinary(sMsg._BuildData.nLength);
        return sMsg;
    }

    /// <summary>
    /// Reads an error code only.
    /// </summary>
    private object Login_Register_ack_Decode(int nMsgID, byte[] b)
    {
        MemClass m = new MemClass(b);
        Protocol.Login.Register_ack sMsg;
        sMsg.nMsgID = nMsgID;
        sMsg.nErrorCode = m.getInt();
        return sMsg;
    }

    /// <summary>
    /// Reads an error code followed by two strings: the account, then the password.
    /// </summary>
    private object Login_Fastregi_ack_Decode(int nMsgID, byte[] b)
    {
        MemClass m = new MemClass(b);
        Protocol.Login.Fastregi_ack sMsg;
        sMsg.nMsgID = nMsgID;
        sMsg.nErrorCode = m.getInt();
        sMsg.szAccount = m.getString();
        sMsg.szPassword = m.getString();

        return sMsg;
    }

    /// <summary>
    /// Reads an error code only.
    /// </summary>
    private object Login_Enter_Ack_Decode(int nMsgID, byte[] b)
    {
        MemClass m = new MemClass(b);
        Protocol.Login._enter_ack sMsg;
        sMsg.nMsgID = nMsgID;
        sMsg.nErrorCode = m.getInt();
        return sMsg;
    }

    /// <summary>
    /// Reads the session ID, a 64-bit user ID and the server ID, in this order and with these
    /// widths.
    /// </summary>
    private object Login_Conninfo_Decode(int nMsgID, byte[] b)
    {
        MemClass m = new MemClass(b);
        Protocol.Login._conninfo sMsg;
        sMsg.nMsgID = nMsgID;
        sMsg.nSessionID = m.getInt();
        sMsg.nUserID = m.getInt64();
        sMsg.nServerID = m.getInt();
        return sMsg;
    }

    /// <summary>
    /// Reads an error code only.
    /// </summary>
    private object Login_Version_Ack_Decode(int nMsgID, byte[] b)
    {
        MemClass m = new MemClass(b);
        Protocol.Login._version_ack sMsg;
        sMsg.nMsgID = nMsgID;
        sMsg.nErrorCode = m.getInt();
        return sMsg;
    }

    /// <summary>
    /// Reads a 64-bit nID and then the item number.
    /// </summary>
    private object BuyBegin_Ack_Decode(int nMsgId, byte[] b)
    {
        MemClass m = new MemClass(b);
        Protocol.Buy.beginbuy_ack sMsg;
        sMsg.nMsgID = nMsgId;
        sMsg.nID = m.getInt64();
        sMsg.nItem = m.getInt();
        return sMsg;
    }

    /// <summary>
    /// Only the 64-bit nID follows the ID.
    /// </summary>
    private object CheckBuy_Ack_Decode(int mMsgId, byte[] b)
    {
        MemClass m = new MemClass(b);
        Protocol.Buy.checkbuy_ack sMsg;
        sMsg.nMsgID = mMsgId;
        sMsg.nID = m.getInt64();
        return sMsg;
    }

    /// <summary>
    /// Reads the error code, nBuildDefID as a 64-bit value, then nBuildID and the two grid
    /// coordinates as ints. These widths set the byte position of every later field, so they must
    /// match the sender exactly.
    /// </summary>
    private object Build_Create_Ack_Decode(int msgId,byte[] b)
    {
        MemClass m = new MemClass(b);
        Protocol.Build.Create_Ack create_ack;
        create_ack.nMsgID = msgId;
        create_ack.nErrorCode = m.getInt();
        create_ack.nBuildDefID = m.getInt64();
        create_ack.nBuildID = m.getInt();
        create_ack.nGridX = m.getInt();
        create_ack.nGridY = m.getInt();
        return create_ack;
    }

    /// <summary>
    /// Reads the error code, the building ID, and then X and Y of the new cell.
    /// </summary>
    private object Build_Move_Ack_Decode(int msgId, byte[] b)
    {
        MemClass m = new MemClass(b);
        Protocol.Build.Move_Ack create_ack;
        create_ack.nMsgID = msgId;
        create_ack.nErrorCode = m.getInt();
        create_ack.nBuildID = m.getInt();
        create_ack.nGridX = m.getInt();
        create_ack.nGridY = m.getInt();
        return create_ack;
    }

    /// <summary>
    /// Reads the error code and the building ID.
    /// </summary>
    private object Build_Sell_Ack_Decode(int msgId, byte[] b)
    {
        MemClass m = new MemClass(b);
        Protocol.Build.Sell_Ack create_ack;
        create_ack.nMsgID = msgId;
        create_ack.nErrorCode = m.getInt();
        create_ack.nBuildID = m.getInt();
        return create_ack;
    }

    /// <summary>
    /// Reads the error code, the building ID and the new level.
    /// </summary>
    private object Build_UpLevel_Ack_Decode(int msgId, byte[] b)
    {
        MemClass m = new MemClass(b);
        Protocol.Build.UpLevel_Ack create_ack;
        create_ack.nMsgID = msgId;
        create_ack.nErrorCode = m.getInt();
        create_ack.nBuildID = m.getInt();
        create_ack.nLv = m.getInt();
        return create_ack;
    }

    /// <summary>
    /// Reads the error code, the building ID, nResNum and nSecond.
    /// </summary>
    private object Build_Gains_Ack_Decode(int msgId, byte[] b)
    {
        MemClass m = new MemClass(b);
        Protocol.Build.Gains_Ack create_ack;
        create_ack.nMsgID = msgId;
        create_ack.nErrorCode = m.getInt();
        create_ack.nBuildID = m.getInt();
        create_ack.nResNum = m.getInt();
        create_ack.nSecond = m.getInt();
        return create_ack;
    }

    /// <summary>
    /// Reads nType and then the current money as a 64-bit value.
    /// </summary>
    private object User_MoneyChagne_Decode(int msgId, byte[] b)
    {
        MemClass m = new MemClass(b);
        Protocol.User.MoneyChange MoneyChange_Ack;
        MoneyChange_Ack.nMsgID = msgId;
        MoneyChange_Ack.nType = m.getInt();
        MoneyChange_Ack.nCurMoney = m.getInt64();
        return MoneyChange_Ack;
    }
  

    /// <summary>
    /// Reads the queue slot index, the type and the seconds, in that order.
    /// </summary>
    private object User_Queue_Decode(int msgId, byte[] b)
    {
        MemClass m = new MemClass(b);
        Protocol.User.queue user_queue;
        user_queue.nMsgID = msgId;
        user_queue.nIndex = m.getInt();
        user_queue.nType = m.getInt();
        user_queue.nSecond = m.getInt();
        return user_queue;
    }
    /// <summary>
    /// Reads an error code followed by a parameter string.
    /// </summary>
    private object User_Clew_Decode(int msgId, byte[] b)
    {
        MemClass m = new MemClass(b);
        Protocol.User.clew user_clew;
        user_clew.nMsgID = msgId;
        user_clew.nErrCode = m.getInt();
        user_clew.szParam = m.getString();
        return user_clew;
    }
    /// <summary>
    /// Reads the level and then the experience.
    /// </summary>
    private object User_LvExp_Decode(int msgId, byte[] b)
    {
        MemClass m = new MemClass(b);
        Protocol.User.lvexp user_lvexp;
        user_lvexp.nMsgID = msgId;
        user_lvexp.nLv = m.getInt();
        user_lvexp.nExp = m.getInt();
        return user_lvexp;
    }

    /// <summary>
    /// The largest decoder: a fixed header followed by eleven length-prefixed blocks. The header is
    /// a 64-bit user ID, level, experience, nickname, two 64-bit money values, nCup and nShield.
    /// The blocks follow in a fixed order: flags, resources, queue, buildings, soldiers, soldier
    /// queue, tasks, two PVE blocks and two hero blocks.
    /// </summary>
    private object User_SynData_Decode(int msgId, byte[] b)
    {
        MemClass m = new MemClass(b);

        Protocol.User.synData sMsg = new Protocol.User.synData();
        sMsg.nMsgID = msgId;
        sMsg.nUserID = m.getInt64();
        sMsg.nLv = m.getInt();
        sMsg.nExp = m.getInt();
        sMsg.szNkName = m.getString();
        sMsg.nMoney = m.getInt64();
        sMsg.nTotalMoney = m.getInt64();
        sMsg.nCup = m.getInt();
        sMsg.nShield = m.getInt();

        // Each length read sets where the next read starts. For example, a flag length of 16 takes
        // the next 16 bytes as _UserFlag, and the resource length is read right after them.
        // Swapping any two block reads mislabels every block after them.
        sMsg._UserFlag.nLength = m.getInt();
        sMsg._UserFlag.szBuffer = m.getBinary(sMsg._UserFlag.nLength);
        sMsg._UserRes.nLength = m.getInt();
        sMsg._UserRes.szBuffer = m.getBinary(sMsg._UserRes.nLength);
        sMsg._UserQueue.nLength = m.getInt();
        sMsg._UserQueue.szBuffer = m.getBinary(sMsg._UserQueue.nLength);
        sMsg._BuildData.nLength = m.getInt();
        sMsg._BuildData.szBuffer = m.getBinary(sMsg._BuildData.nLength);
        sMsg._SoldierData.nLength = m.getInt();
        sMsg._SoldierData.szBuffer = m.getBinary(sMsg._SoldierData.nLength);
        sMsg._SoldierCreateQueue.nLength = m.getInt();
        sMsg._SoldierCreateQueue.szBuffer = m.getBinary(sMsg._SoldierCreateQueue.nLength);
        sMsg._TaskData.nLength = m.getInt();
        sMsg._TaskData.szBuffer = m.getBinary(sMsg._TaskData.nLength);
        sMsg._PveData.nLength = m.getInt();
        sMsg._PveData.szBuffer = m.getBinary(sMsg._PveData.nLength);
        sMsg._PveEctivityData.nLength = m.getInt();
        sMsg._PveEctivityData.szBuffer = m.getBinary(sMsg._PveEctivityData.nLength);
        sMsg._HeroBaseData.nLength = 0;
        sMsg._HeroBaseData.szBuffer = null;
        sMsg._HeroInfoData.nLength = 0;
        sMsg._HeroInfoData.szBuffer = null;
        sMsg._HeroBaseData.nLength = m.getInt();
        sMsg._HeroBaseData.szBuffer = m.getBinary(sMsg._HeroBaseData.nLength);
        sMsg._HeroInfoData.nLength = m.getInt();
        sMsg._HeroInfoData.szBuffer = m.getBinary(sMsg._HeroInfoData.nLength);
        return sMsg;
    }

    /// <summary>
    /// Reads an error code only.
    /// </summary>
    private object User_CreateName_Ack_Decode(int msgId, byte[] b)
    {
        MemClass m = new MemClass(b);
        Protocol.User.createname_ack sMsg;
        sMsg.nMsgID = msgId;
        sMsg.nErrorCode = m.getInt();
        return sMsg;
    }

    /// <summary>
    /// Reads one length-prefixed task block and nothing else.
    /// </summary>
    private object Task_Modify_Decode(int msgId, byte[] b)
    {
        MemClass m = new MemClass(b);
        Protocol.Task.TaskModify sMsg = new Protocol.Task.TaskModify();
        sMsg._Task.nLength = m.getInt();
        sMsg._Task.szBuffer = m.getBinary(sMsg._Task.nLength);
        return sMsg;
    }

    /// <summary>
    /// Looks up the encoder for nMsgID and runs it on o. It returns false with b set to null when
    /// the ID is not registered, or when the encoder throws, for example because o is not the type
    /// the encoder casts to. In the failing case the exception text is written to the console. The
    /// encoders write the message's own nMsgID field, not this argument, so the two should agree.
    /// </summary>
    public bool GetEncode(int nMsgID, object o, out byte[] b)
    {
        try
        {
            Fun_Encode f;
            if (_Encode.TryGetValue(nMsgID, out f))
            {
                b = f(o);
                return true;
            }

            b = null;
            return false;
        }
        catch (Exception e)
        {
            b = null;
            Console.WriteLine(e.ToString());
            return false;
        }
    }

    /// <summary>
    /// Incoming counterpart of GetEncode. It finds the decoder, passes it the ID and the body
    /// bytes, and returns the rebuilt message boxed. An unknown ID, or any exception thrown while
    /// reading the body, gives false and a null o, and the exception text goes to the console.
    /// </summary>
    public bool GetDecode(int nMsgID, byte[] b, out object o)
    {
        try
        {
            Fun_Decode f;
            if (_Decode.TryGetValue(nMsgID, out f))
            {
                o = f(nMsgID, b);
                return true;
            }

            o = null;
            return false;
        }
        catch (Exception e)
        {
            o = null;
            Console.WriteLine(e.ToString());
            return false;
        }
    }


    /// <summary>
    /// Sends the building ID, the soldier ID and a count. The reply decoder reads the soldier ID
    /// back as a 64-bit value.
    /// </summary>
    private byte[] Soldier_Create_Encode(object o)
    {
        MemClass b = new MemClass();
        Protocol.Soldier.Create p = (Protocol.Soldier.Create)o;
        b.append(p.nMsgID);
        b.append(p.nBuildID);
        b.append(p.nSoldierID);
        b.append(p.nNum);
        return b.getBytes();
    }

    /// <summary>
    /// Same layout as the create request. The reply has the same shape as the create reply.
    /// </summary>
    private byte[] Soldier_Cancel_Encode(object o)
    {
        MemClass b = new MemClass();
        Protocol.Soldier.Cancel p = (Protocol.Soldier.Cancel)o;
        b.append(p.nMsgID);
        b.append(p.nBuildID);
        b.append(p.nSoldierID);
        b.append(p.nNum);
        return b.getBytes();
    }

    /// <summary>
    /// Sends the building ID and the soldier ID, with no count.
    /// </summary>
    private byte[] Soldier_UpLevel_Encode(object o)
    {
        MemClass b = new MemClass();
        Protocol.Soldier.UpLevel p = (Protocol.Soldier.UpLevel)o;
        b.append(p.nMsgID);
        b.append(p.nBuildID);
        b.append(p.nSoidierId);
        return b.getBytes();
    }

    /// <summary>
    /// Reads the error code, the building ID, a 64-bit soldier ID and the count.
    /// </summary>
    private object Soldier_Create_Ack_Encode(int msgId, byte[] b)
    {
        MemClass m = new MemClass(b);
        Protocol.Soldier.Create_Ack p;
        p.nMsgID = msgId;
        p.nErrorCode = m.getInt();
        p.nBuildID = m.getInt();
        p.nSoldierID = m.getInt64();
        p.nNum = m.getInt();
        return p;
    }

    /// <summary>
    /// Same fields and order as the create reply.
    /// </summary>
    private object Soldier_Cancel_Ack_Encode(int msgId, byte[] b)
    {
        MemClass m = new MemClass(b);
        Protocol.Soldier.Cancel_Ack p;
        p.nMsgID = msgId;
        p.nErrorCode = m.getInt();
        p.nBuildID = m.getInt();
        p.nSoldierID = m.getInt64();
        p.nNum = m.getInt();
        return p;
    }

    /// <summary>
    /// Reads the error code, the building ID, a 64-bit soldier ID and the new level.
    /// </summary>
    private object Soldier_UpLevel_Ack_Encode(int msgId, byte[] b)
    {
        MemClass m = new MemClass(b);
        Protocol.Soldier.UpLevel_Ack p;
        p.nMsgID = msgId;
        p.nErrorCode = m.getInt();
        p.nBuildID = m.getInt();
        p.nSoidierId = m.getInt64();
        p.nLv = m.getInt();
        return p;
    }

    /// <summary>
    /// Has no error code: reads the building ID, a 64-bit soldier ID and the count only.
    /// </summary>
    private object Soldier_CreateOver_Ack_Encode(int msgId, byte[] b)
    {
        MemClass m = new MemClass(b);
        Protocol.Soldier.CreateOver_Ack p;
        p.nMsgID = msgId;
        p.nBuildID = m.getInt();
        p.nSoidierId = m.getInt64();
        p.nNum = m.getInt();
        return p;
    }



    /// <summary>
    /// Reads the error code and the map ID, then the _FoeData block as a length followed by that
    /// many bytes.
    /// </summary>
    private object GameMap_OpenMap_Ack_Encode(int msgId, byte[] b)
    {
        MemClass m = new MemClass(b);
        Protocol.GameMap.OpenMap_ack p = new Protocol.GameMap.OpenMap_ack();
        p.nMsgID = msgId;
        p.nErrorCode = m.getInt();
        p.nMapID = m.getInt();
        p._FoeData.nLength = m.getInt();
        p._FoeData.szBuffer = m.getBinary(p._FoeData.nLength);
        return p;
    }

    /// <summary>
    /// Reads the error code and the map ID.
    /// </summary>
    private object GameMap_StartMap_Ack_Encode(int msgId, byte[] b)
    {
        MemClass m = new MemClass(b);
        Protocol.GameMap.StartMap_ack p;
        p.nMsgID = msgId;
        p.nErrorCode = m.getInt();
        p.nMapID = m.getInt();
        return p;
    }

    /// <summary>
    /// Reads an error code only.
    /// </summary>
    private object GameMap_Map_AppEndFight_Ack_Encode(int msgId, byte[] b)
    {
        MemClass m = new MemClass(b);
        Protocol.GameMap.Map_AppEndFight_ack p;
        p.nMsgID = msgId;
        p.nErrorCode = m.getInt();
        return p;
    }

    /// <summary>
    /// Reads five ints (map ID, win, star, gold and elixir) and then two length-prefixed blocks,
    /// _Prize before _data.
    /// </summary>
    private object GameMap_MapBalance_Ack_Encode(int msgId, byte[] b)
    {
        MemClass m = new MemClass(b);
        Protocol.GameMap.MapBalance p = new Protocol.GameMap.MapBalance();
        p.nMsgID = msgId;
        p.nMapID = m.getInt();
        p.nWin = m.getInt();
        p.nStar = m.getInt();
        p.nGold = m.getInt();
        p.nElixir = m.getInt();
        p._Prize.nLength = m.getInt();
        p._Prize.szBuffer = m.getBinary(p._Prize.nLength);
        p._data.nLength = m.getInt();
        p._data.szBuffer = m.getBinary(p._data.nLength);
        return p;
    }

    /// <summary>
    /// Reads an error code only.
    /// </summary>
    private object GameMap_MopUpMap_Ack_Encode(int msgId, byte[] b)
    {
        MemClass m = new MemClass(b);
        Protocol.GameMap.MopUpMap_ack p;
        p.nMsgID = msgId;
        p.nErrorCode = m.getInt();
        return p;
    }

    /// <summary>
    /// Reads an error code only.
    /// </summary>
    private object GameMap_MopUpMapCancel_Ack_Encode(int msgId, byte[] b)
    {
        MemClass m = new MemClass(b);
        Protocol.GameMap.MopUpMapCencel_ack p;
        p.nMsgID = msgId;
        p.nErrorCode = m.getInt();
        return p;
    }

    /// <summary>
    /// Builds the result from the ID alone and never reads b, so any body bytes are ignored. p is
    /// declared without new and only nMsgID is assigned, so nMsgID is the type's only instance
    /// field.
    /// </summary>
    private object GameMap_MapLeave_Ack_Encode(int msgId, byte[] b)
    {
        Protocol.GameMap.LeaveMap_ack p;
        p.nMsgID = msgId;
        return p;
    }

    /// <summary>
    /// Same as the leave reply: the result comes from the ID alone, and b is not read.
    /// </summary>
    private object GameMap_MapClose_Ack_Encode(int msgId, byte[] b)
    {
        Protocol.GameMap.CloseMap_ack p;
        p.nMsgID = msgId;
        return p;
    }

    /// <summary>
    /// Reads the map ID and the count, then the _Prize block.
    /// </summary>
    private object GameMap_MopUpOver_Ack_Encode(int msgId, byte[] b)
    {
        MemClass m = new MemClass(b);
        Protocol.GameMap.MopUpOver_ack p = new Protocol.GameMap.MopUpOver_ack();
        p.nMsgID = msgId;
        p.nMapID = m.getInt();
        p.nCount = m.getInt();
        p._Prize.nLength = m.getInt();
        p._Prize.szBuffer = m.getBinary(p._Prize.nLength);
        return p;
    }

    /// <summary>
    /// Reads a single nType value.
    /// </summary>
    private object GameMap_PveEctivityRest_Ack_Encode(int msgId, byte[] b)
    {
        MemClass m = new MemClass(b);
        Protocol.GameMap.MapPveEctivityRest_ack p;
        p.nMsgID = msgId;
        p.nType = m.getInt();
        return p;
    }

    /// <summary>
    /// Reads the error code, the map ID, nCount and nBuyCount.
    /// </summary>
    private object GameMap_AddEctivityCount_Ack_Encode(int msgId, byte[] b)
    {
        MemClass m = new MemClass(b);
        Protocol.GameMap.AddEctivityCount_ack p;
        p.nMsgID = msgId;
        p.nErrorCode = m.getInt();
        p.nMapID = m.getInt();
        p.nCount = m.getInt();
        p.nBuyCount = m.getInt();
        return p;
    }

    /// <summary>
    /// Reads the error code, the definition ID and a hero ID.
    /// </summary>
    private object Hero_exchangehero_ack_Decode(int msgId, byte[] b)
    {
        MemClass m = new MemClass(b);
        Protocol.Hero.Hero_exchangehero_ack p;
        p.nMsgID = msgId;
        p.nErrorCode = m.getInt();
        p.nDefId = m.getInt();
        p.nHeroID = m.getInt();
        return p;
    }

    /// <summary>
    /// Reads the error code, the index, a hero definition ID and a hero ID.
    /// </summary>
    private object Hero_employhero_ack_Decode(int msgId, byte[] b)
    {
        MemClass m = new MemClass(b);
        Protocol.Hero.Hero_employhero_ack p;
        p.nMsgID = msgId;
        p.nErrorCode = m.getInt();
        p.nIndex = m.getInt();
        p.nHeroDefID = m.getInt();
        p.nHeroID = m.getInt();
        return p;
    }
    /// <summary>
    /// Reads the error code and the hero ID.
    /// </summary>
    private object Hero_setherowork_ack_Decode(int msgId, byte[] b)
    {
        MemClass m = new MemClass(b);
        Protocol.Hero.Hero_setherowork_ack p;
        p.nMsgID = msgId;
        p.nErrorCode = m.getInt();
        p.nHeroId = m.getInt();
        return p;
    }
    /// <summary>
    /// Reads an error code only.
    /// </summary>
    private object Hero_resethero_ack_Decode( int msgId, byte[] b)
    {
        MemClass m = new MemClass(b);
        Protocol.Hero.Hero_resethero_ack p;
        p.nMsgID = msgId;
        p.nErrorCode = m.getInt();
        return p;
    }

    /// <summary>
    /// Reads the error code and the hero ID.
    /// </summary>
    private object Hero_firehero_ack_Decode(int msgId, byte[] b)
    {
        MemClass m = new MemClass(b);
        Protocol.Hero.Hero_firehero_ack p;
        p.nMsgID = msgId;
        p.nErrorCode = m.getInt();
        p.nHeroId = m.getInt();
        return p;
    }
    /// <summary>
    /// Reads the error code, the hero ID and the equipment ID.
    /// </summary>
    private object Hero_intensifyheroequip_ack_Decode(int msgId, byte[] b)
    {
        MemClass m = new MemClass(b);
        Protocol.Hero.Hero_intensifyheroequip_ack p;
        p.nMsgID = msgId;
        p.nErrorCode = m.getInt();
        p.nHeroId = m.getInt();
        p.nEquipID = m.getInt();
        return p;
    }
    /// <summary>
    /// Reads the error code, nID, nType and nTm.
    /// </summary>
    private object Hero_heropractice_ack_Decode(int msgId, byte[] b)
    { 
        MemClass m = new MemClass(b);
        Protocol.Hero.Hero_heropractice_ack p;
        p.nMsgID = msgId;
        p.nErrorCode = m.getInt();
        p.nID = m.getInt();
        p.nType = m.getInt();
        p.nTm = m.getInt();
        return p;
    }

    /// <summary>
    /// Reads the error code and nID.
    /// </summary>
    private object Hero_cancelheropractice_ack_Decode(int msgId, byte[] b)
    {
        MemClass m = new MemClass(b);
        Protocol.Hero.Hero_cancelheropractice_ack p;
        p.nMsgID = msgId;
        p.nErrorCode = m.getInt();
        p.nID = m.getInt();
        return p;
    }

    /// <summary>
    /// Reads the error code, nID and nDrugID.
    /// </summary>
    private object Hero_herousedrug_ack_Decode(int msgId, byte[] b)
    {
        MemClass m = new MemClass(b);
        Protocol.Hero.Hero_herousedrug_ack p;
        p.nMsgID = msgId;
        p.nErrorCode = m.getInt();
        p.nID = m.getInt();
        p.nDrugID = m.getInt();
        return p;
    }
    /// <summary>
    /// Reads the error code, nID and nSkillID.
    /// </summary>
    private object Hero_heroskilllevelup_ack_Decode(int msgId, byte[] b)
    {
        MemClass m = new MemClass(b);
        Protocol.Hero.Hero_heroskilllevelup_ack p;
        p.nMsgID = msgId;
        p.nErrorCode = m.getInt();
        p.nID = m.getInt();
        p.nSkillID = m.getInt();
        return p;
    }

    /// <summary>
    /// Has no error code: reads nTm, then the _HeroDefID block as a length followed by that many
    /// bytes.
    /// </summary>
    private object Hero_heroupdatereset_ack_Decode(int msgId, byte[] b)
    {
        MemClass m = new MemClass(b);
        Protocol.Hero.Hero_heroupdatereset_ack p= new Protocol.Hero.Hero_heroupdatereset_ack();
        p.nMsgID = msgId;
        p.nTm = m.getInt();
        p._HeroDefID.nLength = m.getInt();
        p._HeroDefID.szBuffer = m.getBinary(p._HeroDefID.nLength);
        return p;
    }


    /// <summary>
    /// Reads the error code and the queue index.
    /// </summary>
    private object User_clearuserqueue_ack_Decode(int msgId, byte[] b)
    {
        MemClass m = new MemClass(b);
        Protocol.User.clearuserqueue_ack p;
        p.nMsgID = msgId;
        p.nErrorCode = m.getInt();
        p.nIndex = m.getInt();
        return p;
    }

    /// <summary>
    /// Reads the error code, the index and the type.
    /// </summary>
    private object User_adduserqueue_ack_Decode(int msgId, byte[] b)
    {
        MemClass m = new MemClass(b);
        Protocol.User.adduserqueue_ack p;
        p.nMsgID = msgId;
        p.nErrorCode = m.getInt();
        p.nIndex = m.getInt();
        p.nType = m.getInt();
        return p;
    }
    /// <summary>
    /// Reads an error code only.
    /// </summary>
    private object User_addheropractice_ack_Decode(int msgId, byte[] b)
    {
        MemClass m = new MemClass(b);
        Protocol.User.addheropractice_ack p;
        p.nMsgID = msgId;
        p.nErrorCode = m.getInt();
        return p;
    }
    /// <summary>
    /// Reads the error code, the definition ID and the count.
    /// </summary>
    private object User_buydrug_ack_Decode(int msgId, byte[] b)
    {

        MemClass m = new MemClass(b);
        Protocol.User.buydrug_ack p;
        p.nMsgID = msgId;
        p.nErrorCode = m.getInt();
        p.nDefId = m.getInt();
        p.nCount = m.getInt();
        return p;
    }

    /// <summary>
    /// Reads the error code and the count.
    /// </summary>
    private object User_buyfightsign_ack_Decode(int msgId, byte[] b)
    {

        MemClass m = new MemClass(b);
        Protocol.User.buyfightsign_ack p;
        p.nMsgID = msgId;
        p.nErrorCode = m.getInt();
        p.nCount = m.getInt();
        return p;
    }

    /// <summary>
    /// Reads an error code only.
    /// </summary>
    private object User_setmopupmapend_ack_Decode(int msgId, byte[] b)
    {

        MemClass m = new MemClass(b);
        Protocol.User.setmopupmapend_ack p;
        p.nMsgID = msgId;
        p.nErrorCode = m.getInt();
        return p;
    }

    /// <summary>
    /// Reads the error code, the resource type and the pack type.
    /// </summary>
    private object User_buyrespack_ack_Decode(int msgId, byte[] b)
    {

        MemClass m = new MemClass(b);
        Protocol.User.buyrespack_ack p;
        p.nMsgID = msgId;
        p.nErrorCode = m.getInt();
        p.nResType = m.getInt();
        p.nPackType = m.getInt();
        return p;
    }

    /// <summary>
    /// Reads the error code and the building ID.
    /// </summary>
    private object User_fastcreatesoldier_ack_Decode(int msgId, byte[] b)
    {

        MemClass m = new MemClass(b);
        Protocol.User.fastcreatesoldier_ack p;
        p.nMsgID = msgId;
        p.nErrorCode = m.getInt();
        p.nBuildID = m.getInt();
        return p;
    }
    /// <summary>
    /// Reads the error code and nShield.
    /// </summary>
    private object User_buyshield_ack_Decode(int msgId, byte[] b)
    {

        MemClass m = new MemClass(b);
        Protocol.User.buyshield_ack p;
        p.nMsgID = msgId;
        p.nErrorCode = m.getInt();
        p.nShield = m.getInt();
        return p;
    }
    /// <summary>
    /// Reads an error code only.
    /// </summary>
    private object User_getcountaward_ack_Decode(int msgId, byte[] b)
    {

        MemClass m = new MemClass(b);
        Protocol.User.getcountaward_ack p;
        p.nMsgID = msgId;
        p.nErrorCode = m.getInt();
        return p;
    }

    /// <summary>
    /// Reads an error code only.
    /// </summary>
    private object User_getdayaward_ack_Decode(int msgId, byte[] b)
    {

        MemClass m = new MemClass(b);
        Protocol.User.getdayaward_ack p;
        p.nMsgID = msgId;
        p.nErrorCode = m.getInt();
        return p;
    }

    /// <summary>
    /// Reads an error code only.
    /// </summary>
    private object User_sendmail_ack_Decode(int msgId, byte[] b)
    {

        MemClass m = new MemClass(b);
        Protocol.User.sendmail_ack p;
        p.nMsgID = msgId;
        p.nErrorCode = m.getInt();
        return p;
    }

    /// <summary>
    /// Reads nType, a 64-bit sender ID and nTm, then two strings: the sender's nickname and then
    /// the text. The strings come last, so their lengths do not move the fixed-width fields.
    /// </summary>
    private object User_receivemail_ack_Decode(int msgId, byte[] b)
    {

        MemClass m = new MemClass(b);
        Protocol.User.receivemail p;
        p.nMsgID = msgId;
        p.nType = m.getInt();
        p.nSendUserID = m.getInt64();
        p.nTm = m.getInt();
        p.szSendNkName = m.getString();
        p.szText = m.getString();
        return p;
    }

    /// <summary>
    /// Reads one length-prefixed mail block.
    /// </summary>
    private object User_synEmail_ack_Decode(int msgId, byte[] b)
    {

        MemClass m = new MemClass(b);
        Protocol.User.synEmail_ack p = new Protocol.User.synEmail_ack();
        p.nMsgID = msgId;
        p._Email.nLength = m.getInt();
        p._Email.szBuffer = m.getBinary(p._Email.nLength);
        return p;
    }

    /// <summary>
    /// Reads one length-prefixed battle log block.
    /// </summary>
    private object Arena_synbattlelog_ack_Decode(int msgId, byte[] b)
    {

        MemClass m = new MemClass(b);
        Protocol.Arena.Arena_synbattlelog_ack p = new Protocol.Arena.Arena_synbattlelog_ack();
        p.nMsgID = msgId;
        p._BattleLogData.nLength = m.getInt();
        p._BattleLogData.szBuffer = m.getBinary(p._BattleLogData.nLength);

        return p;
    }

    // begin message body(friend_synfrienddata)
    private object User_friend_synfrienddata_Decode(int msgId, byte[] b)
    {

        // Reads one length-prefixed friend block.
        MemClass m = new MemClass(b);
        Protocol.User.friend_synfrienddata p = new Protocol.User.friend_synfrienddata();
        p.nMsgID = msgId;
        p._Friend.nLength = m.getInt();
        p._Friend.szBuffer = m.getBinary(p._Friend.nLength);
        return p;
    }

    // begin message body(friend_getrecommentlist_ack)
    private object User_friend_getrecommentlist_ack_Decode(int msgId, byte[] b)
    {

        // Reads the error code and then the recommendation block.
        MemClass m = new MemClass(b);
        Protocol.User.friend_getrecommentlist_ack p = new Protocol.User.friend_getrecommentlist_ack();
        p.nMsgID = msgId;
        p.nErrorCode = m.getInt();
        p._Recomment.nLength = m.getInt();
        p._Recomment.szBuffer = m.getBinary(p._Recomment.nLength);
        return p;
    }

    // begin message body(friend_applyfriend_ack)
    private object User_applyfriend_ack_Decode(int msgId, byte[] b)
    {

        // Reads the error code and nApplyUserID as a 64-bit value.
        MemClass m = new MemClass(b);
        Protocol.User.friend_applyfriend_ack p;
        p.nMsgID = msgId;
        p.nErrorCode = m.getInt();
        p.nApplyUserID = m.getInt64();
        return p;
    }

    // begin message body(friend_agreeapplyfriend_ack)
    private object User_agreeapplyfriend_ack_Decode(int msgId, byte[] b)
    {
        // Same fields and order as the apply reply.
        MemClass m = new MemClass(b);
        Protocol.User.friend_agreeapplyfriend_ack p;
        p.nMsgID = msgId;
        p.nErrorCode = m.getInt();
        p.nApplyUserID = m.getInt64();
        return p;
    }

    // begin message body(friend_ignoreapplyfriend_ack)
    private object User_ignoreapplyfriend_ack_Decode(int msgId, byte[] b)
    {

        // Same fields and order as the apply reply.
        MemClass m = new MemClass(b);
        Protocol.User.friend_ignoreapplyfriend_ack p;
        p.nMsgID = msgId;
        p.nErrorCode = m.getInt();
        p.nApplyUserID = m.getInt64();
        return p;
    }

    // begin message body(friend_ignoreallapplyfriend_ack)
    private object User_ignoreallapplyfriend_ack_Decode(int msgId, byte[] b)
    {

        // Reads an error code only.
        MemClass m = new MemClass(b);
        Protocol.User.friend_ignoreallapplyfriend_ack p;
        p.nMsgID = msgId;
        p.nErrorCode = m.getInt();
        return p;
    }

    // begin message body(friend_comparenotes_ack)
    private object User_comparenotes_ack_ack_Decode(int msgId, byte[] b)
    {

        // Reads the error code and nFriendID as a 64-bit value.
        MemClass m = new MemClass(b);
        Protocol.User.friend_comparenotes_ack p;
        p.nMsgID = msgId;
        p.nErrorCode = m.getInt();
        p.nFriendID = m.getInt64();
        return p;
    }

    // begin message body(friend_deletefriend_ack)
    private object User_deletefriend_ack_Decode(int msgId, byte[] b)
    {

        // Same fields and order as the compare-notes reply.
        MemClass m = new MemClass(b);
        Protocol.User.friend_deletefriend_ack p;
        p.nMsgID = msgId;
        p.nErrorCode = m.getInt();
        p.nFriendID = m.getInt64();
        return p;
    }

    // begin message body(friend_relation_applyfriend)
    private object User_relation_applyfriend_Decode(int msgId, byte[] b)
    {

        // Reads the _ApplyUser block as a length followed by that many bytes.
        MemClass m = new MemClass(b);
        Protocol.User.friend_relation_applyfriend p = new Protocol.User.friend_relation_applyfriend();
        p.nMsgID = msgId;
        p._ApplyUser.nLength = m.getInt();
        p._ApplyUser.szBuffer = m.getBinary(p._ApplyUser.nLength);
        return p;
    }

    // begin message body(friend_relation_agreeapplyfriend)
    private object User_relation_agreeapplyfriend_Decode(int msgId, byte[] b)
    {

        // Same layout as the apply notice: one _ApplyUser block.
        MemClass m = new MemClass(b);
        Protocol.User.friend_relation_agreeapplyfriend p = new Protocol.User.friend_relation_agreeapplyfriend();
        p.nMsgID = msgId;
        p._ApplyUser.nLength = m.getInt();
        p._ApplyUser.szBuffer = m.getBinary(p._ApplyUser.nLength);
        return p;
    }

    // begin message body(friend_relation_deletefriend)
    private object User_relation_deletefriend_Decode(int msgId, byte[] b)
    {

        // Reads only the 64-bit nDeleteUserID.
        MemClass m = new MemClass(b);
        Protocol.User.friend_relation_deletefriend p;
        p.nMsgID = msgId;
        p.nDeleteUserID = m.getInt64();
        return p;
    }

    /// <summary>
    /// Reads the error code, nVer, then the ranking block.
    /// </summary>
    private object Arena_Getranking_Ack_Decode(int nMsgID, byte[] b)
    {
        MemClass m = new MemClass(b);
        Protocol.Arena.getranking_ack p = new Protocol.Arena.getranking_ack();
        p.nMsgID = nMsgID;
        p.nErrorCode = m.getInt();
        p.nVer = m.getInt();
        p._Ranking.nLength = m.getInt();
        p._Ranking.szBuffer = m.getBinary(p._Ranking.nLength);
        return p;
    }

    /// <summary>
    /// Reads the error code, then the _UserInfo block as a length followed by that many bytes.
    /// </summary>
    private object User_SerchFriendByNkName_Ack_Decode(int nMsgID, byte[] b)
    {
        MemClass m = new MemClass(b);
        Protocol.User.friend_serchfriendbynkname_ack p = new Protocol.User.friend_serchfriendbynkname_ack();
        p.nMsgID = nMsgID;
        p.nErrorCode = m.getInt();
        p._UserInfo.nLength = m.getInt();
        p._UserInfo.szBuffer = m.getBinary(p._UserInfo.nLength);
        return p;
    }
}
