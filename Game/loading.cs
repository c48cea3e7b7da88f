/*
 * Drives a UISlider progress bar that advances on a timer, either while the "main" scene loads
 * asynchronously (StartLoadSecne) or during a normal loading phase (SetStart, ended by SetEnd).
 * When the async load finishes or SetEnd is called, the bar jumps to at least 0.9. In scene mode
 * the loaded-scene delegate is then invoked once with mLoginParam, so SetLoginParam and
 * SetLoadedSceneDelegate must be called before loading ends. After the bar reaches 1, the
 * announcement is shown once if the user notice data reports IsDown. In normal mode an empty
 * notice leads straight to OnProgressEnd, which destroys the loading panels, sets up the guide and
 * notifies the server.
 */
using System;
using UnityEngine;
using System.Collections;

/// <summary>
/// loading.cs
/// loading
/// </summary>
public class loading : MonoBehaviour
{
    public UISlider myUISlider;

    /// <summary>
    /// Milliseconds, compared against elapsed Time.time times 1000. With the defaults the bar needs
    /// about 20 steps of 0.05, each at least 20 ms apart, so roughly one step per frame at 60 fps.
    /// </summary>
    public float mSetpTimeGap = 20.0f;
    public float mStepAddValue = 0.05f;
    // 进度条的值
    private float mStepValue = 0;
    // 是否正在loading
    private bool m_bLoading = false;
    // 是否结束
    private bool m_bIsEnd = false;

    private AsyncOperation async;
    // last update time
    private float m_fStartTm;

    public struct LoadingType
    {
        public const int NORMAL = 0;
        public const int SECNE = 1;
    }

    private int m_iLoadingType;
    public string[] mLoginParam;
    public VarDef.Call_LoadedSceneDelegate loadedSceneDelegate = null;
    /// <summary>
    /// Neither flag is reset by Init, so the delegate and the announcement each run at most once
    /// per component instance.
    /// </summary>
    private bool delegateOnce = false;
    private bool NoticeIsShow = false;
    void Start()
    {
        // Keeps the UI roots alive across the LoadLevelAsync("main") scene change.
        UnityEngine.Object.DontDestroyOnLoad(Client.GetUI());
        UnityEngine.Object.DontDestroyOnLoad(Client.GetViewUI());
        UnityEngine.Object.DontDestroyOnLoad(Client.GetTopMenuUI());
    }
    /// <summary>  
    /// 开始进入新场景
    /// </summary>  
    public void StartLoadSecne()
    {
        m_iLoadingType = LoadingType.SECNE;
        Init();



        StartCoroutine(loadScene());
    }
    void Init()
    {
        mStepValue = 0f;
        m_bLoading = true;
        m_bIsEnd = false;
        // 开始时间
        m_fStartTm = Time.time;
    }
    // Update is called once per frame
    void Update()
    {
        if (!m_bLoading)
        {
            return;
        }

        // Once the bar is full, progress stops. The only remaining work is triggering
        // ShowAnnouncement, once, after the load has ended.
        if (mStepValue >= 1)
        {
            if (m_bIsEnd)
            {
                if (Client.GetUser().GetUserData().GetUserNoticeData().IsDown())
                {
                    if (!NoticeIsShow)
                        ShowAnnouncement();
                }
            }
            return;
        }


        // Example: 0.03 s elapsed gives 30 > 20, so the bar gains 0.05 and the timer restarts.
        if ((Time.time - m_fStartTm) * 1000 > mSetpTimeGap)
        {
            m_fStartTm = Time.time;
            mStepValue += mStepAddValue;
        }

        if (m_iLoadingType == LoadingType.SECNE)
        {
            // async is assigned in loadScene, and its progress reaches 1 only when the scene load
            // completes.
            if (async.progress >= 1)
            {
                m_bIsEnd = true;
                if (loadedSceneDelegate!=null && !delegateOnce)
                {
                    delegateOnce = true;
                    Client.GetGameMgr().SetSceneLoaded(true);
                    loadedSceneDelegate(mLoginParam);
                    // Cleared after being handed to the delegate.
                    mLoginParam = null;
                }
            }
        }

        if (m_bIsEnd)
        {
            // Example: at 0.35 when loading ends, the bar jumps to 0.9, and a couple more 0.05
            // steps bring it to 1.
            if (mStepValue < 0.9f)
            {
                mStepValue = 0.9f;
            }
        }

        myUISlider.sliderValue = mStepValue;
    }


    IEnumerator loadScene()
    {
        // The mainUI panel is shown before the async load starts.
        Client.ShowPanel("mainUI");

        async = Application.LoadLevelAsync("main");
        yield return async;
    }

    public void SetStart()
    {
        m_iLoadingType = LoadingType.NORMAL;
        Init();
    }
    public void SetProgress(float val)
    {
    }

    public  void SetEnd()
    {
        m_bIsEnd = true;
    }

    public void OnProgressEnd()
    {
        m_bLoading = false;
        // Teardown happens only in NORMAL mode after SetEnd. In SECNE mode this just stops Update.
        if (m_bIsEnd)
        {
            if (m_iLoadingType == LoadingType.NORMAL)
            {
                Client.GetUIMgr().DestroyPanel("LoadUIPlane");
                Client.GetUIMgr().DestroyPanel("UILoading");
                Client.GetUIMgr().DestroyPanel("LoadUI");
                Client.GetUser().SetCanGuide();
                Client.GetOpMap().GetComponent<Guide_UI>().SetGuideShow(Client.GetUser().GetUserData().GetUserFlag().iGuide);
                Client.GetIO().EnterScreenToServer();
                Resources.UnloadUnusedAssets();
            }
        }
    }

    public void SetLoginParam(object param)
    {
        // Throws InvalidCastException if a non-null param is not a string array.
        mLoginParam = (string[])param;
    }

    public void SetLoadedSceneDelegate(object fun)
    {
        loadedSceneDelegate = (VarDef.Call_LoadedSceneDelegate)fun;
    }
    public void ShowAnnouncement()
    {
        // Stops Update in both modes. In SECNE mode nothing else happens except marking the notice
        // as shown.
        m_bLoading = false;
        if (m_iLoadingType == LoadingType.NORMAL)
        {
            Client.print("OnProgressEnd");
            UserNotice notice = Client.GetUser().GetUserData().GetUserNoticeData();
            if (notice.IsEmpty())
            {
                OnProgressEnd();
            }
            else
            {
                // With a non-empty notice, the gonggao panel is shown and OnProgressEnd is not
                // called here.
                Client.ShowPanel("gonggao");
            }
        }
        NoticeIsShow = true;
    }
}
