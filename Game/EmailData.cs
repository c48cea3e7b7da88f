/*
 * Holds the player's mail list and battle-report data parsed from server buffers, and tells
 * subscribers about new mail. InitEmilData reads the new-mail count and then the mail records into
 * mAllEmailData under keys 1, 2, 3 and so on; AddEmilData continues that numbering for mail that
 * arrives later. SetEMailData rebuilds mPKDateMap from a separate buffer, where each report holds
 * enemy details and a soldier map, and it can pass the raw buffer on to the map data listener.
 * Both parsers stop when fewer bytes remain than one marshalled record of the matching sync
 * struct.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using synData;
using UnityEngine;

public class EmailData
{
    public enum ListenerType
    {
        AddEmail = 0
    };
    /// <summary>
    /// Listener code under another name: BigType_email equals AddEmail, which is 0.
    /// </summary>
    public enum BigType { BigType_email = (int)ListenerType.AddEmail }

    /// <summary>
    /// Key of the newest mail; keys start at 1, so 0 means no mail is loaded.
    /// </summary>
    public int iIndex = 0;
    /// <summary>
    /// Fired only by AddEmilData, with the new mail's key as the payload.
    /// </summary>
    public Listener EmailDataListener = new Listener();
    public AllEmailData mAllEmailData = new AllEmailData();
    public PKDateMap mPKDateMap = new PKDateMap();

    public class EmailType
    {
        public const int MailType_Common = 1;
        public const int MailType_System = 2;
    }

    public class EmailInfo
    {
        public int iType;
        public long i64SenderId;
        public long i64SenderTime;
        public string sSenderName = string.Empty;
        public string sMailText = string.Empty;
    }

    public class EmailInfoMap
    {
        public Dictionary<int, EmailInfo> dEmailInfo = new Dictionary<int, EmailInfo>();
    }

    public class AllEmailData
    {
        public int iNew;
        public EmailInfoMap dEmailInfoMap = new EmailInfoMap();
    }

    public class PKInfoDate
    {
        public long i64EnermyID;
        public int iAttTm;
        public int iCup;
        public int iAttCup;
        public string szNickName = string.Empty;
        public int iStar;
        public int iDeadper;
        public int iGold;
        public int iElixir;
    }

    public class  PkSoliderData
    {
	    public Int64		i64DefID;
	    public int          iCount;
	    public int	        iLv;
    };

    public class PkSoliderDataMap
    {
        public Dictionary<long, PkSoliderData> dPkSoliderData = new Dictionary<long, PkSoliderData>();
    }

    public class PKOneDate
    {
        public PKInfoDate dPKInfoDate = new PKInfoDate();
        public PkSoliderDataMap dPkSoliderDataMap = new PkSoliderDataMap();
    }

    public class PKDateMap
    {
        public Dictionary<int, PKOneDate> dPKOneDate = new Dictionary<int, PKOneDate>();
    }

    /// <summary>
    /// Only common mail (type 1) returns true; system mail and unknown types return false.
    /// </summary>
    public bool CanSendMailToUser(int iType)
    {
        switch (iType)
        {
            case EmailType.MailType_Common:
                return true;
        }
        return false;
    }

    public void InitEmilData(byte[] b)
    {
        // The index is reset and the map is cleared, so a reload holds only the mails just read.
        iIndex = 0;
        mAllEmailData.dEmailInfoMap.dEmailInfo.Clear();
        MemClass emailMem = new MemClass(b);

        // The first int is stored as the new-mail count before any records are read.
        mAllEmailData.iNew = emailMem.getInt();

        while (true)
        {
            synData.SynUserEmail _SynUserEmail;

            _SynUserEmail.iType = 0;
            _SynUserEmail.i64SenderId = 0;
            _SynUserEmail.i64SenderTime = 0;
            _SynUserEmail.sSenderName = string.Empty;
            _SynUserEmail.sMailText = string.Empty;

            // The loop ends as soon as fewer bytes remain than the marshalled size of
            // SynUserEmail.
            if (!emailMem.isEnoughRead(Marshal.SizeOf(_SynUserEmail.GetType())))
            {
                break;
            }

            iIndex++;
            _SynUserEmail.iType = emailMem.getInt();
            _SynUserEmail.i64SenderId = emailMem.getInt64();
            // The send time is read as a 32-bit int and widened into the Int64 field.
            _SynUserEmail.i64SenderTime = emailMem.getInt();
            _SynUserEmail.sSenderName = emailMem.getString();
            _SynUserEmail.sMailText = emailMem.getString();
            SetEmilData(iIndex, _SynUserEmail);
        }
    }

    /// <summary>
    /// Reuses any entry already stored under index. For an unknown mail type the sender name then
    /// keeps its earlier value; on a new entry it stays empty.
    /// </summary>
    public void SetEmilData(int index, synData.SynUserEmail _SynUserEmail)
    {
        EmailInfo _DestEmailInfo;
        if (!mAllEmailData.dEmailInfoMap.dEmailInfo.TryGetValue(index, out _DestEmailInfo))
        {
            _DestEmailInfo = new EmailInfo();
            mAllEmailData.dEmailInfoMap.dEmailInfo.Add(index, _DestEmailInfo);
        }

        _DestEmailInfo.iType = _SynUserEmail.iType;
        _DestEmailInfo.i64SenderId = _SynUserEmail.i64SenderId;
        _DestEmailInfo.i64SenderTime = _SynUserEmail.i64SenderTime;
        _DestEmailInfo.sMailText = _SynUserEmail.sMailText;

        switch (_SynUserEmail.iType)
        {
            case EmailType.MailType_Common:
                _DestEmailInfo.sSenderName = _SynUserEmail.sSenderName;
                break;
            case EmailType.MailType_System:
                // System mail ignores the name that was sent and shows a localized string looked
                // up by id.
                _DestEmailInfo.sSenderName = Client.GetLanguageById(VarDef.MAIL_SYSTEM_SENDNAME_TID);
                break;
            default:
                break;
        }
    }

    public void AddEmilData(synData.SynUserEmail _SynUserEmail)
    {
        // Call this only after InitEmilData, so the new key follows the loaded ones. The listener
        // fires after the entry is stored.
        iIndex++;
        SetEmilData(iIndex, _SynUserEmail);
        EmailDataListener.CallAllFun(iIndex, (int)ListenerType.AddEmail);
    }

    /// <summary>
    /// Clears all battle reports first, then keys the new ones 1, 2, 3 and so on in buffer order.
    /// </summary>
    public void SetEMailData(byte[] b)
    {
        int iPKDataIndex = 0;
        mPKDateMap.dPKOneDate.Clear();
        MemClass emailMem = new MemClass(b);
        // A leading value of 1 makes this method forward the whole original buffer with
        // MapData.ListenerType.PK_DATA after parsing.
        int isPKData = emailMem.getInt();
        while (true)
        {
            SynMailData _synMailData;
            _synMailData = new SynMailData();
            _synMailData.i64EnermyID = 0;
            _synMailData.iAttTm = 0;
            _synMailData.iCup = 0;
            _synMailData.szNickName = string.Empty;
            _synMailData.iStar = 0;
            _synMailData.iDeadper = 0;
            _synMailData.iGold = 0;
            _synMailData.iElixir = 0;

            if (!emailMem.isEnoughRead(Marshal.SizeOf(_synMailData.GetType())))
            {
                break;
            }

            iPKDataIndex++;
            _synMailData.i64EnermyID = emailMem.getInt64();
            _synMailData.iAttTm = emailMem.getInt();
            _synMailData.iCup = emailMem.getInt();
            _synMailData.iAttCup = emailMem.getInt();
            _synMailData.szNickName = emailMem.getString();
            _synMailData.iStar = emailMem.getInt();
            _synMailData.iDeadper = emailMem.getInt();
            _synMailData.iGold = emailMem.getInt();
            _synMailData.iElixir = emailMem.getInt();

            SynMailSoldierData m_synMailSoldierData;
            m_synMailSoldierData.i64DefID = 0;
            m_synMailSoldierData.iCount = 0;
            m_synMailSoldierData.iLv = 0;

            // The buffer gives the soldier block's length in bytes, which is turned into a record
            // count: 48 bytes with a 16-byte struct gives 3.
            int iSoldierNum = emailMem.getInt() / Marshal.SizeOf(m_synMailSoldierData.GetType());
            PkSoliderDataMap _PkSoliderDataMap = new PkSoliderDataMap();

            // The loop also stops early if the buffer runs out before that count is reached.
            for (int i = 0; i < iSoldierNum && emailMem.isEnoughRead(Marshal.SizeOf(m_synMailSoldierData.GetType())); ++i)
            {
                m_synMailSoldierData = (SynMailSoldierData)emailMem.getObject(m_synMailSoldierData.GetType());
                _PkSoliderDataMap = SetPKSoldierData(_PkSoliderDataMap, m_synMailSoldierData.i64DefID, m_synMailSoldierData);
            }

            SetPkData(iPKDataIndex, _synMailData, _PkSoliderDataMap);
        }

        if (isPKData == 1)
        {
            Client.GetUser().GetUserData().GetMapData().mapDataListener.CallAllFun(b, (int)MapData.ListenerType.PK_DATA);
        }
    }

    /// <summary>
    /// Keyed by soldier def ID, so a repeated def ID overwrites the earlier count and level instead
    /// of adding to them. Returns the same map it was given.
    /// </summary>
    public PkSoliderDataMap SetPKSoldierData(PkSoliderDataMap _PkSoliderDataMap, long soldierId, synData.SynMailSoldierData _SynMailSoldierData)
    {
        PkSoliderData _PkSoliderData;
        if (!_PkSoliderDataMap.dPkSoliderData.TryGetValue(soldierId, out _PkSoliderData))
        {
            _PkSoliderData = new PkSoliderData();
            _PkSoliderDataMap.dPkSoliderData.Add(soldierId, _PkSoliderData);
        }

        _PkSoliderData.i64DefID = _SynMailSoldierData.i64DefID;
        _PkSoliderData.iCount = _SynMailSoldierData.iCount;
        _PkSoliderData.iLv = _SynMailSoldierData.iLv;

        return _PkSoliderDataMap;
    }

    /// <summary>
    /// Creates or reuses the report under index. The soldier map is replaced as a whole, not
    /// merged.
    /// </summary>
    public void SetPkData(int index,synData.SynMailData _SynMailData, PkSoliderDataMap _PkSoliderDataMap)
    {
        PKOneDate _Date;
        if (!mPKDateMap.dPKOneDate.TryGetValue(index, out _Date))
        {
            _Date = new PKOneDate();
            mPKDateMap.dPKOneDate.Add(index, _Date);
        }
        PKInfoDate _PKInfoDate = _Date.dPKInfoDate;
        _PKInfoDate.i64EnermyID = _SynMailData.i64EnermyID;
        _PKInfoDate.iAttTm = _SynMailData.iAttTm;
        _PKInfoDate.iCup = _SynMailData.iCup;
        _PKInfoDate.iAttCup = _SynMailData.iAttCup;
        _PKInfoDate.szNickName = _SynMailData.szNickName;
        _PKInfoDate.iStar = _SynMailData.iStar;
        _PKInfoDate.iDeadper = _SynMailData.iDeadper;
        _PKInfoDate.iGold = _SynMailData.iGold;
        _PKInfoDate.iElixir = _SynMailData.iElixir;

        _Date.dPkSoliderDataMap = _PkSoliderDataMap;
    }
}
