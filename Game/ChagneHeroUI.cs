/*
 * Builds the scrollable list of heroes offered for replacement. SetHeroData takes a slot index
 * boxed as object, destroys the existing cards, maps the index to a quality, and adds one card for
 * each HERO row whose rank has that hundreds part. Cards are kept by hero id in mHeroLsit so
 * DeleteAllHero can destroy them. It then refreshes sincerity and the current/max hero count,
 * using the same cap rule as CallHeroUI.
 */
using UnityEngine;
using System.Collections.Generic;

public class ChagneHeroUI : MonoBehaviour
{
    public UILabel mSincerity;
    public UIGrid mGrid;
    /// <summary>
    /// Cards by hero id; filled by AddHeroData and emptied by DeleteAllHero.
    /// </summary>
    Dictionary<int, GameObject> mHeroLsit = new Dictionary<int, GameObject>();

    public UILabel mHeroNum;

    UnityXml GetHeroXml()
    {
        return Client.GetDB().HERO;
    }

    HeroData GetHeroData()
    {
        return Client.GetUser().GetUserData().GetHeroData();
    }

    public void SetHeroData(object _data)
    {
        // Old cards are destroyed first, so within one call the update branch of AddHeroData runs
        // only if HERO holds the same ID twice.
        DeleteAllHero();
        Client.Find("ChagneHeroUI_parent").GetComponent<UIDraggablePanel>().ResetPosition(); //清理位置

        // The argument must be a boxed int; any other type throws on this cast.
        int _index = (int)_data;
        UnityXml mHeroXml = GetHeroXml();
        if (mHeroXml == null)
            return;
        // Index 0, 1 or 2 gives quality 2, 3 or 4; any other index gives 0, which matches rows
        // with rank below 100.
        int _quality = GetQualituyByIndex(_index);
        foreach (UnityXmlNote _note in mHeroXml.GetXmlMap().Values)
        {
            if (_note == null)
                continue;

            int HeroId = _note.GetInt("ID");
            int _rank = _note.GetInt("Rank");
            // Example: rank 312 gives 3, so the hero is listed for slot index 1.
            int bkDef = _rank / 100;

            if (bkDef == _quality)
            {
                AddHeroData(HeroId);
            }
        }
        SetSincerity(Client.GetUser().GetUserData().GetUserBaseData().userRes.i64SincerityValue);
        //更新侠客人数
        int iCurHeroNum = GetHeroData().GetHandHeroNum();
        int iMaxHeroNum = GetHeroMaxNum();
        mHeroNum.text = "" + iCurHeroNum + "/" + iMaxHeroNum;
    }

    int GetQualituyByIndex(int _index)
    {
        int _quality = 0;
        switch (_index)
        {
            case 0:
                _quality = 2;
                break;
            case 1:
                _quality = 3;
                break;
            case 2:
                _quality = 4;
                break;
        }
        return _quality;
    }

    void AddHeroData(int defid)
    {

        if (mHeroLsit.ContainsKey(defid))
        {
            GameObject heroObj = mHeroLsit[defid];
            heroObj.GetComponentInChildren<CallHero_hero>().SetHeroChangeData(defid);
        }
        else
        {
            // Cards sit at z -3 under the grid, and the grid lays them out after repositionNow is
            // set.
            Vector3 vec3 = new Vector3(0, 0, -3);
            Transform pTransform = mGrid.transform;
            GameObject heroObj = Client.LoadPrefab(pTransform
                                                    , Client.GetUIPath() + "ChagneHeroUI_hero"
                                                    , vec3
                                                    , pTransform.rotation);
            heroObj.name = "ChagneHeroUI_hero" + defid;
            heroObj.transform.localPosition = vec3;
            heroObj.transform.localScale = new Vector3(1, 1, 1);
            heroObj.GetComponentInChildren<CallHero_hero>().SetHeroChangeData(defid);
            mHeroLsit.Add(defid, heroObj);
        }
        mGrid.repositionNow = true;
    }

    public void SetSincerity(long _Sincerity)
    {
        mSincerity.text = _Sincerity.ToString();
    }

    public void DeleteAllHero()
    {
        if (mHeroLsit.Count < 1)
            return;
        foreach (int _hero in mHeroLsit.Keys)
        {
            Destroy(mHeroLsit[_hero]);
        }
        mHeroLsit.Clear();
    }

    //关闭界面
    public void ClickClose()
    {
        Client.ShowPanel("CallHeroUI");
        Client.HidePanel("ChagneHeroUI");
        // mainUI is hidden so that only the recruitment panel shows.
        Client.HidePanel("mainUI");
    }

    //打开侠客属性界面
    public void ClickOpenHeroUI()
    {
        Client.HidePanel("mainUI");
        Client.HidePanel("ChagneHeroUI");
        Client.ShowPanel("HeroUI");
        Client.Find("HeroUI").GetComponent<HeroUI>().InitHeroUI();
    }

    //获取侠客最大人数
    private int GetHeroMaxNum()
    {
        int num = 0;
        int _lv = 0;
        int id = 60101;
        _lv = Client.GetUser().GetUserData().GetBulidData().GetBulidMaxLv(id, false);
        if (_lv < 1)
            return num;
        // Same cap as in CallHeroUI: 0 below level 1, else level/10 + 5, clamped to 10.
        num = _lv / 10 + 5;
        if (num > 10)
            num = 10;

        return num;
    }
}
