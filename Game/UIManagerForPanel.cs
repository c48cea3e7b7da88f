using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The panel manager, a component on "ui". A panel is named by its prefab name (VarDef UI_*).
/// There are three layers: the normal one ("ui" itself), the view one ("viewUI") and the top menu
/// ("TopMenuUI"). A panel that stands under its layer with that name is used; otherwise it is
/// made from Resources.Load(Client.GetUIPath() + name), put under the layer and named exactly like
/// the panel, so Client.Find(name) finds it.
/// Shown, a panel stands at its own position; hidden, it is moved far off (as MsgTip and
/// MapEnableShow hide themselves) and stays active. Callers need that: Client.SetLoginParam finds
/// "UILoading" with GameObject.Find (active objects only) after ClientGameManager.Start has hidden
/// it, and the hidden loading panel still runs its scene-load coroutine and Update. A panel is
/// sent OnPanelShow when shown and OnPanelHide when hidden (mainUI, mail, gonggao, ranking...).
/// </summary>
public class UIManagerForPanel : MonoBehaviour
{
    /// <summary>
    /// Where a hidden panel stands (MsgTip.outPos).
    /// </summary>
    private Vector3 m_vOutPos = new Vector3(10000, 10000, 10000);

    private class PanelInfo
    {
        public GameObject m_gPanel;
        public GameObject m_gLayer;
        // Local position when shown.
        public Vector3 m_vPos;
        // Shown.
        public bool m_bState;
    }

    private Dictionary<string, PanelInfo> m_dPanel = new Dictionary<string, PanelInfo>();

    public void ShowPanel(string panelName)
    {
        SetPanelState(gameObject, panelName, true);
    }

    /// <summary>
    /// The bool is the panel's state, as in MsgTip.MsgTipInfo (pos, state): every caller passes
    /// the one that matches the call (ShowPanel true, HidePanel false), so the call decides. It
    /// does not hide the other panels: the shop's callers hide them first themselves
    /// (HideAllPanel), and MapMenu.ClickClose only hides MapMenu, leaving mainUI as it was.
    /// </summary>
    public void ShowPanel(string panelName, bool bState)
    {
        SetPanelState(gameObject, panelName, true);
    }

    /// <summary>
    /// Registers an object of the scene as a panel (LoadUI registers itself in Awake): pos is
    /// where it stands when shown, bState whether it is shown now. An object not under "ui" is put
    /// under it, so it lives as long as the other panels ("ui" survives the change to the main
    /// scene, where the login reply and LoadSuccess still reach LoadUI).
    /// </summary>
    public void ShowPanel(string panelName, GameObject go, Vector3 pos, bool bState)
    {
        if (!IsUnder(go.transform, transform))
        {
            go.transform.parent = transform;
        }
        PanelInfo info = new PanelInfo();
        info.m_gPanel = go;
        info.m_gLayer = gameObject;
        info.m_vPos = pos;
        m_dPanel[panelName] = info;
        SetState(info, bState);
    }

    public void HidePanel(string panelName)
    {
        SetPanelState(gameObject, panelName, false);
    }

    public void HidePanel(string panelName, bool bState)
    {
        SetPanelState(gameObject, panelName, false);
    }

    public void ShowViewPanel(string panelName)
    {
        SetPanelState(Client.GetViewUI(), panelName, true);
    }

    public void HideViewPanel(string panelName)
    {
        SetPanelState(Client.GetViewUI(), panelName, false);
    }

    public void ShowTopMenuPanel(string panelName)
    {
        SetPanelState(Client.GetTopMenuUI(), panelName, true);
    }

    public void HideTopMenuPanel(string panelName)
    {
        SetPanelState(Client.GetTopMenuUI(), panelName, false);
    }

    /// <summary>
    /// The panel, shown or hidden; null when it was never made or has been destroyed.
    /// </summary>
    public GameObject GetPanel(string panelName)
    {
        PanelInfo info = FindPanel(gameObject, panelName);
        if (info == null)
        {
            return null;
        }
        return info.m_gPanel;
    }

    /// <summary>
    /// Whether the panel is shown.
    /// </summary>
    public bool GetPanelState(string panelName)
    {
        PanelInfo info = FindPanel(gameObject, panelName);
        return info != null && info.m_bState;
    }

    public void DestroyPanel(string panelName)
    {
        PanelInfo info = FindPanel(gameObject, panelName);
        if (info == null)
        {
            return;
        }
        m_dPanel.Remove(panelName);
        Destroy(info.m_gPanel);
    }

    /// <summary>
    /// Hides every shown panel of the normal layer (mainUI too; the shop's close button shows it
    /// again).
    /// </summary>
    public void HideAllPanel()
    {
        foreach (PanelInfo info in new List<PanelInfo>(m_dPanel.Values))
        {
            if (info.m_gLayer == gameObject && info.m_bState && info.m_gPanel != null)
            {
                SetState(info, false);
            }
        }
    }

    /// <summary>
    /// The known panel of that name, or the child of that name standing under the layer (known
    /// from then on), or null.
    /// </summary>
    private PanelInfo FindPanel(GameObject gLayer, string panelName)
    {
        PanelInfo info;
        if (m_dPanel.TryGetValue(panelName, out info))
        {
            if (info.m_gPanel != null)
            {
                return info;
            }
            m_dPanel.Remove(panelName);
        }
        Transform t = gLayer.transform.Find(panelName);
        if (t == null)
        {
            return null;
        }
        info = new PanelInfo();
        info.m_gPanel = t.gameObject;
        info.m_gLayer = gLayer;
        info.m_vPos = t.localPosition;
        info.m_bState = t.gameObject.activeSelf;
        m_dPanel[panelName] = info;
        return info;
    }

    /// <summary>
    /// Shows or hides the panel; a panel to show that does not exist yet is made first. Hiding a
    /// panel that does not exist does nothing.
    /// </summary>
    private void SetPanelState(GameObject gLayer, string panelName, bool bState)
    {
        PanelInfo info = FindPanel(gLayer, panelName);
        if (info == null)
        {
            if (!bState)
            {
                return;
            }
            GameObject go = Client.LoadPrefab(gLayer, Client.GetUIPath() + panelName);
            go.name = panelName;
            info = new PanelInfo();
            info.m_gPanel = go;
            info.m_gLayer = gLayer;
            info.m_vPos = go.transform.localPosition;
            m_dPanel[panelName] = info;
        }
        SetState(info, bState);
    }

    private void SetState(PanelInfo info, bool bState)
    {
        info.m_bState = bState;
        if (bState)
        {
            info.m_gPanel.SetActive(true);
            info.m_gPanel.transform.localPosition = info.m_vPos;
            info.m_gPanel.SendMessage("OnPanelShow", null, SendMessageOptions.DontRequireReceiver);
        }
        else
        {
            info.m_gPanel.transform.localPosition = m_vOutPos;
            info.m_gPanel.SendMessage("OnPanelHide", null, SendMessageOptions.DontRequireReceiver);
        }
    }

    private bool IsUnder(Transform t, Transform root)
    {
        for (; t != null; t = t.parent)
        {
            if (t == root)
            {
                return true;
            }
        }
        return false;
    }
}
