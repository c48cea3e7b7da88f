/*
 * Keeps one persistent audio object whose child GameObjects carry the AudioSources for a single
 * background track and for short effects. Awake keeps the first instance as Instance and destroys
 * later duplicates. PlayBackground and the string Play load clips from Resources and create their
 * sources through the Transform overload of Play. CloseVolume and OpenVolume set the volume on
 * every child source and toggle the flag that blocks new effects, and CheckAudioCount caps effects
 * by counting child sources.
 */
using UnityEngine;  

public class AudioManager : MonoBehaviour
{
    /// <summary>
    /// Background source, created once by PlayBackground as a child that is not auto-deleted, then
    /// reused by swapping its clip.
    /// </summary>
    public AudioSource m_AudioMgr;
    AudioClip m_pPlayClip;
    /// <summary>
    /// Only the string Play overload checks this flag; PlayBackground ignores it.
    /// </summary>
    private bool m_bMusicCanPlay = true; // 音效是否可以播放
    private static AudioManager m_pInstance = null;
	public static AudioManager Instance{ get{ return m_pInstance; } }
      
    private void Awake()
    {
        if (m_pInstance != null && m_pInstance != this) 
        {
            GameObject.Destroy(this.gameObject);
        }
        else
        {
            m_pInstance = this;
        }
		GameObject.DontDestroyOnLoad(gameObject);
    }
	
	void OnDestroy(){
		// Destroy is deferred to the end of the frame, so StopBackground below can still stop the
		// background source whose object was just queued for removal.
		AudioSource[] soures = this.gameObject.GetComponentsInChildren<AudioSource> ();
		foreach (AudioSource soure in soures)
		{
			GameObject.Destroy(soure.gameObject);
		}
		StopBackground ();
		m_AudioMgr = null;
		// Instance is cleared only when the copy it points to is destroyed, not by a duplicate
		// that removes itself in Awake.
		if (m_pInstance == this)
		{
			m_pInstance = null;
		}
	}
	

    // 播放背景音乐
    public AudioSource PlayBackground(string sFilePath, bool bLoop)
    {
        AudioClip clip = Resources.Load(sFilePath) as AudioClip;
        if( m_AudioMgr == null)
        {
            m_AudioMgr = Play(clip, base.gameObject.transform, 1.0f, 1.0f, bLoop, false);
        }
        else
        {
            m_AudioMgr.clip = clip;
        }

        // Play returns null when the clip failed to load, and then this method also returns null.
        if (m_AudioMgr != null)
        {
            m_AudioMgr.Play();
        }
        return m_AudioMgr;
    }

    public void StopBackground()
    {
        if (m_AudioMgr != null)
        {
            m_AudioMgr.Stop();
        }
    }

    // 暂停/关掉音乐（UI接口）
    public void CloseVolume()
    {
        m_bMusicCanPlay = false;
        // Only child sources are reached, so sources made by the Vector3 overload of Play keep
        // their volume.
        AudioSource[] soures= this.gameObject.GetComponentsInChildren<AudioSource>();
        foreach(AudioSource soure in soures)
        {
            soure.volume = 0.0f;
        }
    }

    // 恢复音乐播放（UI接口）
    public void OpenVolume()
    {
        m_bMusicCanPlay = true;
        AudioSource[] soures = this.gameObject.GetComponentsInChildren<AudioSource>();
        foreach (AudioSource soure in soures)
        {
            soure.volume = 1.0f;
        }
    }

    // 播放音效
    public AudioManager Play(string sFilePath, bool bLoop)
    {
        if( !m_bMusicCanPlay)
        {
            return this;
        }
        if (!CheckAudioCount())
        {
            return this;
        }

        AudioClip clip = Resources.Load(sFilePath) as AudioClip;
        AudioSource audiosource = Play(clip, base.gameObject.transform, 1.0f, 1.0f, bLoop, true);

        if (audiosource != null)
        {
            audiosource.Play();
        }
        return this;
    }

    // 检测音乐播放数量
    bool CheckAudioCount()
    {
        AudioSource[] soures = this.gameObject.GetComponentsInChildren<AudioSource>();
        int audiomax = 10;
        // The count includes the background source, e.g. one background plus ten effects gives 11
        // - 1 = 10, which reaches the cap, so the new effect is refused.
        if (soures.Length - 1 >= audiomax)//因为有一个是背景音乐
        {
            return false;
        }
        return true;

    }
    public AudioSource Play(AudioClip clip, Transform emitter, float volume, float pitch, bool loop, bool bAutoDel)
    {
        if (clip == null) return null;

        GameObject go = new GameObject("Audio:" + clip.name);
        go.transform.position = emitter.position;
        go.transform.parent = emitter;

        AudioSource source = go.AddComponent<AudioSource>();
        source.clip = clip;
        source.volume = volume;
        source.pitch = pitch;
        source.loop = loop;
        // Looping sources and sources with bAutoDel false are kept; all others are destroyed after
        // clip.length seconds.
        if (bAutoDel && !loop)
        {
            GameObject.Destroy(go, clip.length);
        }
        return source;
    }

    /// <summary>
    /// Unlike the Transform overload, this object gets no parent, so CheckAudioCount, CloseVolume,
    /// OpenVolume and OnDestroy never see it.
    /// </summary>
    public AudioSource Play(AudioClip clip, Vector3 point, float volume, float pitch, bool loop, bool bAutoDel)
    {
        if (clip == null) return null;

        GameObject go = new GameObject("Audio:" + clip.name);
        go.transform.position = point;

        AudioSource source = go.AddComponent<AudioSource>();
        source.clip = clip;
        source.volume = volume;
        source.pitch = pitch;
        source.loop = loop;
        if (bAutoDel && !loop)
        {
            Destroy(go, clip.length);
        }
        return source;
    }

}
