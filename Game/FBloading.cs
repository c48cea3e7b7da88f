/*
 * Plays the loading panel's open and close clips. OnShowAnimation plays the close clip.
 * OnHideAnimation plays the open clip, but if another clip is still playing it sets a flag and
 * Update retries each frame until playback stops. OpenAinPlayEnd hides the panel, and
 * CloseAniPlayEnd runs a one-shot callback.
 */
using UnityEngine;
using System;

public class FBloading : MonoBehaviour {
    public delegate void  Fun_OnAniPlayEndCall();
    public Fun_OnAniPlayEndCall AniPalyEnd = null;
    public GameObject m_pLeft;
    public GameObject m_pRight;
    /// <summary>
    /// Set when a hide was requested while a clip was still playing, so Update can call
    /// OnHideAnimation again once playback stops.
    /// </summary>
    private bool m_bShowHide = false;
    
 
    public void OnShowAnimation()
    {
        m_bShowHide = false;
        
        animation.Play("FBLoadingClose");
    }

    public void OnHideAnimation()
    {
        if (!Client.GetUIMgr().GetPanelState("FBloading"))
        {
            return;
        }
        if (animation.isPlaying)
        {
            m_bShowHide = true;
            return;
        }
        m_bShowHide = false;

        animation.Play("FBLoadingOpen");
    }


    void Update()
    {
        if (m_bShowHide)
        {
            if (!animation.isPlaying)
            {
                OnHideAnimation();
            }
        }
    }

    public void OpenAinPlayEnd()
    {
        Client.GetUIMgr().HidePanel("FBloading",false);
    }

    public void CloseAniPlayEnd()
    {
        try
        {
            if (AniPalyEnd != null)
            {
                AniPalyEnd();
                // Cleared after the call, so the callback runs at most once per assignment; if it
                // throws, this line is skipped and the callback stays assigned.
                AniPalyEnd = null;
            }
            
        }
        catch (Exception exp)
        {
            Client.print(exp.ToString());
        }
    }


}
