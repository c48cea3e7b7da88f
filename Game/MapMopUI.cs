/*
 * Shows the progress panel for one PVE map mop-up and its finished state. SetMopData fills the
 * name, count and time labels from a PveMopUpData record. It keeps the map id for the cancel
 * request and picks the running or finished layout. The cancel and finish buttons forward to the
 * GameMapManager on the op map. The reward button swaps this panel for the reward panel.
 */
using System;

using UnityEngine;

public class MapMopUI : MonoBehaviour
{
    public UILabel mName;

    public UILabel mTime;

    public UILabel mMopNum;

    public UISprite mIcon;

    public GameObject mWordMoping;

    public GameObject mWordMoped;

    public GameObject mIconObject;

    public GameObject mFinish;

    public GameObject mCancel;

    public GameObject mShowReward;

    /// <summary>
    /// Map id of the last record given to SetMopData. CancleMop sends it, so it stays 0 until that
    /// call.
    /// </summary>
    int iMapId;

    /// <summary>
    /// Returns the PVEMAP row for the id, or null when no row exists.
    /// </summary>
    UnityXmlNote GetDataInMapDB(int defId)
    {
        UnityXmlNote note = Client.GetDB().PVEMAP.Get((long)defId);
        if (note == null)
        {
            return null;
        }

        return note;
    }

    #region 封装面板属性

    /// <summary>
    /// The two layouts are exact opposites. Running shows the in-progress word, icon, finish and
    /// cancel objects. Finished shows only the done word and the reward button.
    /// </summary>
    public void SetMopType(bool isMoping)
    {
        if (isMoping)
        {
            mWordMoping.SetActive(true);
            mIconObject.SetActive(true);
            mFinish.SetActive(true);
            mCancel.SetActive(true);
            mWordMoped.SetActive(false);
            mShowReward.SetActive(false);
        }
        else
        {
            mWordMoping.SetActive(false);
            mIconObject.SetActive(false);
            mFinish.SetActive(false);
            mCancel.SetActive(false);
            mWordMoped.SetActive(true);
            mShowReward.SetActive(true);
        }
    }

    #endregion

    public void SetMopData(MapData.PveMopUpData _data)
    {
        int iTime = _data.iTm;
        int iCount = _data.iCount;
        int iEndCount = _data.iEndcount;
        iMapId = _data.iMapid;

        UnityXmlNote ms = GetDataInMapDB(iMapId);
        int defId = ms.GetInt(name);

        mName.text = defId.ToString();

        // Shown as done/total, so 2 runs done of 5 gives "2/5".
        mMopNum.text = iCount.ToString() + "/" + iEndCount.ToString();

        // SetCutTime is handed to the timer manager and also called at once, so the label shows
        // iTime immediately.
        Client.GetTimerMgr().SetTimer((float)iTime, new Timer.EventHandler(SetCutTime), 1);
        SetCutTime(iTime);
        // An end count below 1 means there are no runs, so the finished layout is shown straight
        // away.
        if (iEndCount < 1)
        {
            EndMopData();
        }
        else
        {
            SetMopType(true);
        }
    }

    public void EndMopData()
    {
        SetMopType(false);
    }

    public void SetCutTime(float _time)
    {
        mTime.text = _time.ToString();
    }

    #region 扫荡完成或者取消按钮

    public void CancleMop()
    {
        Client.GetOpMap().GetComponent<GameMapManager>().CancelMopUpMap(iMapId);
    }

    public void FinishMop()
    {
        Client.GetOpMap().GetComponent<GameMapManager>().SetMopupMapEnd();
    }

    public void ShowReward()
    {
        Client.HidePanel("MapMopUI");
        Client.ShowPanel("MapMopReward");
    }

    #endregion

    #region 按钮点击

    public void ClickClose()
    {
        Client.HidePanel("MapMopUI");
    }

    public void ClickCancle()
    {
        CancleMop();
    }

    public void ClickFinish()
    {
        FinishMop();
    }

    #endregion
}
