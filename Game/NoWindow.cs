/*
 * A tip that shows stacked text lines instead of a dialog. Each Init or ShowPanel call makes a new
 * MsgTipNoWindowSub from a prefab under m_pLable and fills it with the body text for the tip id.
 * It also pushes the older lines up one place. Lines are keyed by a running id in m_pNoWindowList
 * until they destroy themselves and remove their own entry.
 */
using System.Collections.Generic;

using UnityEngine;

public class NoWindow : MsgTip
{
    public GameObject m_pLable;

    public string m_sLableName;

    /// <summary>
    /// Running id for lines. It is incremented before each new line, so the first line gets 1.
    /// </summary>
    int m_iMyTipsId;

    private Dictionary<int, MsgTipNoWindowSub> m_pNoWindowList;

    protected UnityXml DBMsgTipDef;

    /// <summary>
    /// A line is destroyed when it is pushed to this index.
    /// </summary>
    public int m_iMaxLableNum = 5;

    public NoWindow()
    {
    }

    void Awake()
    {
        m_sLableName = "MsgTip_NoWindow_Sub";

        m_pNoWindowList = new Dictionary<int, MsgTipNoWindowSub>();

        DBMsgTipDef = Client.GetDB().MSSAGETIPDEF;
    }

    public override void Init(object obj)
    {
        base.Init(obj);
        InitShowData(info.id);
    }

    public override void ShowPanel(int iId, string sParam)
    {
        base.ShowPanel(iId, sParam);
        InitShowData(info.id);
    }

    public void OnAddSub(int iTipsId, MsgTipNoWindowSub pGo)
    {
        // A repeated id replaces the stored line rather than throwing.
        if (m_pNoWindowList.ContainsKey(iTipsId))
        {
            m_pNoWindowList[iTipsId] = pGo;
        }
        else
        {   
            m_pNoWindowList.Add(iTipsId, pGo);
        }
    } 

    public void OnDestroySub(int iTipsId)
    {
        if (m_pNoWindowList.ContainsKey(iTipsId))
        {
            m_pNoWindowList.Remove(iTipsId);
        }
    }

    /// <summary>
    /// Unity defers Destroy until after the current update. A line destroyed inside UpDatePos
    /// therefore calls OnDestroySub only after this loop, so the dictionary is not changed while it
    /// is being iterated.
    /// </summary>
    public void OnAddSubChangePos()
    {
        foreach (var itor in m_pNoWindowList.Values)
        {
            itor.UpDatePos();
        }
    }


    public void InitShowData(int iId)
    {
        GameObject newGo = GetNewlable();

        m_iMyTipsId++;

        UnityXmlNote notes = DBMsgTipDef.Get(iId);
        string sBody = Client.GetLanguageById(notes.GetInt("body"));

        if (info.param != null && info.param != string.Empty)
        {
            sBody = GetReplaceString(sBody, info.param);
        }
        // 刷新 Go 的位置
        OnAddSubChangePos();
        // 设置数据
        MsgTipNoWindowSub pScript = newGo.GetComponent<MsgTipNoWindowSub>();
        // The older lines were shifted before the new one is registered. The new line stays at
        // index 0 and only the older lines move.
        OnAddSub(m_iMyTipsId, pScript);
        pScript.Init(this, sBody, m_iMyTipsId);


    }
    private GameObject GetNewlable()
    {
        // The prefab path is the UI path plus m_sLableName, which Awake sets. The copy takes
        // m_pLable's position, rotation and scale and becomes its child.
        GameObject target = Resources.Load(Client.GetUIPath() + m_sLableName) as GameObject;
        GameObject newGo = (GameObject)Instantiate(target, m_pLable.transform.position, m_pLable.transform.rotation);
        newGo.transform.parent = m_pLable.transform;
        newGo.transform.localScale = m_pLable.transform.localScale;
        return newGo;
    }


}
