/*
 * Cycles a building's animation textures on one GameObject. BaseBuild.SetAniPlay calls Init with
 * the frames and then Play, after which Update swaps the texture every 125 ms while playing.
 */
using UnityEngine;


public class BuildAnimation : MonoBehaviour
{
    void Awake()
    {
        m_fAniStartTm = Time.time;
    }
    public BuildAnimation Init(GameObject pAniGo, Texture[] pAniTexture, int iMaxCount)
    {
        m_pAniGo = pAniGo;
        m_pAniTexture = pAniTexture;
        m_iAniCount = iMaxCount;
        return this;
    }

    public void Play()
    {
        m_bAniIsPlay = true;
    }

    public void Stop()
    {
        m_bAniIsPlay = false;
    }
    void Update()
    {
        // 暂停播放
        if (m_bAniIsPlay == false)
        {
            // While stopped, the timer keeps resetting, so after Play the first swap comes a full
            // 125 ms later.
            m_fAniStartTm = Time.time;
            return;
        }

        // At most one frame advance per Update, about 8 per second at most.
        if ((Time.time - m_fAniStartTm) * 1000 > 125)
        {
            m_fAniStartTm = Time.time;
            PlayAnimation();
        }
    }

    public void PlayAnimation()
    {
        // With one frame or none there is nothing to cycle.
        if (m_iAniCount <= 1)
        {
            return;
        }
        // The index is incremented before use and shows texture index-1. Starting from 1, the
        // first pass skips frame 1; after the reset to 0, later passes show every frame. With 3
        // frames the order is 2, 3, 1, 2, 3, 1.
        m_iCurAniIndex++;

        m_pAniGo.renderer.material.mainTexture = m_pAniTexture[m_iCurAniIndex - 1];

        if (m_iCurAniIndex >= m_iAniCount)
        {
            m_iCurAniIndex = 0;
        }
    }

    private float m_fAniStartTm;
    private bool m_bAniIsPlay;

    private Texture[] m_pAniTexture;
    private GameObject m_pAniGo;
    
    private int m_iAniCount = 1;
    private int m_iCurAniIndex = 1;
}
