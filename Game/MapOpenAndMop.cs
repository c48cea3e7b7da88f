/*
 * Drives the panel that opens a PVE map or mops it up several times. SetMopId must run first. It
 * loads the map's jade cost and required level, caps the run count at the fight signs divided by
 * five, and enables mopping only for maps already in the finished-map data. The plus, minus and
 * typed input keep the count between 1 and that cap and refresh the jade and time labels. BeginMop
 * sends the count to GameMapManager, and BackMopBegin then builds the mop record and hands it to
 * MapMopUI.
 */
using UnityEngine;

public class MapOpenAndMop : MonoBehaviour
{
    public UILabel mCost;

    public UISprite mCostIcon;

    public UILabel mTime;

    public UILabel mJade;

    public UISprite mJadeIcon;

    public UIInput mInput;

    public UIImageButton mMop;

    /// <summary>
    /// Upper bound for the count. SetMopId sets it equal to iMaxCOunt, and nothing else changes it.
    /// </summary>
    int iShowMaxCount;

    int iMaxCOunt;

    int iCostJade;

    int iDefId;

    /// <summary>
    /// Count sent by the last BeginMop. BackMopBegin uses it as the record's end count.
    /// </summary>
    int iMopCount;

    /// <summary>
    /// Made true only by SetMapIsOpen. BeginMop returns without doing anything while it is false.
    /// </summary>
    public bool bIsCanMop;

    int iLevel;

    UnityXmlNote GetDataInMapDB(int defId)
    {
        UnityXmlNote note = Client.GetDB().PVEMAP.Get((long)defId);
        if (note == null)
        {
            return null;
        }

        return note;
    }

    public void SetMopId(int defId)
    {
        mMop.isEnabled = false;
        iDefId = defId;
        UnityXmlNote notes = GetDataInMapDB(iDefId);
        // One run per five fight signs, rounded down. For example, 23 signs give 4 runs and 4
        // signs give 0.
        iMaxCOunt = (int)Client.GetUser().GetUserData().GetUserBaseData().userRes.i64FightSign / 5;
        iCostJade = notes.GetInt("resource");
        iLevel = notes.GetInt("Level");

        // With a cap of 0, SetCountAndJade returns early, so the input keeps whatever text it had
        // before.
        SetCountAndJade(iMaxCOunt);
        iShowMaxCount = iMaxCOunt;
        bIsCanMop = false;
        SetMapIsOpen(defId);
        mCost.text = "0";
    }

    /// <summary>
    /// Only ever sets the flag to true. SetMopId resets it to false just before, so a map missing
    /// from dPveEndData leaves the mop button disabled.
    /// </summary>
    public void SetMapIsOpen(int _mapId)
    {
        MapData.PveData data = Client.GetUser().GetUserData().GetMapData().m_dPveData;
        if (data.dPveEndData.ContainsKey(_mapId))
        {
            bIsCanMop = true;
            mMop.isEnabled = true;
        }
    }

    public void SetCountAndJade(int count)
    {
        // Counts of 0 or less leave every label as it was.
        if (count <= 0)
        {
            return;
        }
        mInput.label.text = count.ToString();
        int iCost = count * iCostJade;
        // For example, count 3 with a resource cost of 10 shows jade 30 and formats a time value
        // of 900.
        int iTime = count * 300;
        mTime.text = Client.GetTimeShowType(iTime, true);
        mJade.text = iCost.ToString();
    }

    public void SetInputMax()
    {
        SetCountAndJade(iMaxCOunt);
    }

    public void ClickClose()
    {
        Client.HidePanel("MapOpenAndMop");
    }

    public void AddCountShow()
    {
        string sError = mInput.label.text;
        int iCount = 0;
        // Unparsable text gives 0. That is below any positive cap, so pressing plus turns it into
        // 1.
        int.TryParse(sError, out iCount);
        if (iCount >= iShowMaxCount)
        {
            iCount = iShowMaxCount;
        }
        else
        {
            iCount++;
        }

        SetCountAndJade(iCount);
    }

    public void CutCountShow()
    {
        string sError = mInput.label.text;
        int iCount = 0;
        int.TryParse(sError, out iCount);
        // The count never goes below 1; pressing minus at 1 keeps it at 1.
        if (iCount <= 1)
        {
            iCount = 1;
        }
        else
        {
            iCount--;
        }

        SetCountAndJade(iCount);
    }

    #region 开始或者扫荡按钮

    public void OpenMap()
    {
        // A cap of 0 came from fewer than five fight signs in SetMopId, so the panel just closes.
        if (iShowMaxCount == 0)
        {
            ClickClose();
            return;
        }

        int iFightSign = (int)Client.GetUser().GetUserData().GetUserBaseData().userRes.i64FightSign;
        if (iFightSign < 5)
        {
            Client.ShowMsgTip(10053);
            return;
        }
        if (iLevel > Client.GetLevel())
        {
            Client.ShowMsgTip(10052);
            return;
        }

        // Used home space below 1 blocks opening and shows its own tip.
        int iHome = Client.GetUser().GetUserData().GetSoldierData().GetUsedHomeSpace();
        if (iHome < 1)
        {
            Client.ShowMsgTip(10075);
            return;
        }
        Client.GetOpMap().GetComponent<GameMapManager>().OpenMap(iDefId,0);
    }

    public void BeginMop()
    {
        // The level gate is checked before bIsCanMop, so a low-level player sees the tip even on a
        // map that cannot be mopped.
        if (Client.GetLevel() < 5)
        {
            Client.ShowMsgTip(10062);
            return;
        }
        if (!bIsCanMop)
        {
            return;
        }
        if (iShowMaxCount == 0)
        {
            ClickClose();
            return;
        }

        int iStater = 0;
        string iNum = mInput.label.text;
        // The count comes straight from the input text. The plus, minus and submit handlers clamp
        // that text to the range 1 to the cap.
        int.TryParse(iNum, out iStater);
        iMopCount = iStater;
        Client.GetOpMap().GetComponent<GameMapManager>().MopUpMap(iDefId, iStater);
    }

    #endregion

    public void OnSubmit(string str)
    {
        string iNum = str;
        int iStater = 0;
        int.TryParse(iNum, out iStater);

        // Typed values are clamped. With a cap of 4, "7" becomes 4, "0" or non-numeric text
        // becomes 1, and "3" stays 3.
        if (iStater>0 && iStater <= iShowMaxCount)
        {
            SetCountAndJade(iStater);
        }
        else if (iStater <= 0)
        {
            SetCountAndJade(1);
        }
        else if (iStater > iShowMaxCount)
        {
            SetCountAndJade(iMaxCOunt);
        }
    }

    public void BackMopBegin()
    {
        // Builds a fresh record: 0 runs done, time 0, ending after iMopCount runs. It replaces the
        // stored dMopUpData before MapMopUI receives it.
        MapData.PveMopUpData _data = new MapData.PveMopUpData();
        _data.iMapid = iDefId;
        _data.iCount = 0;
        _data.iEndcount = iMopCount;
        _data.iTm = 0;
        Client.GetUser().GetUserData().GetMapData().m_dPveData.dMopUpData = _data;
        Client.HidePanel("MapOpenAndMop");
        Client.ShowPanel("MapMopUI");
        Client.Find("MapMopUI").GetComponent<MapMopUI>().SetMopData(_data);
    }
}
