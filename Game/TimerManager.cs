using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The countdowns of the game (queues, hero reset, shield, timed award, fight and mop-up times),
/// a component on ClientData run by the engine's frame loop. SetTimer(fTime, handler, iStep) calls
/// handler(remaining seconds) every iStep seconds until 0, the last call being with 0; the
/// two-argument form calls handler(0) once when the time is up (MapEnableShow hides itself after
/// 3 s). A handler has one countdown: setting a timer for a handler that already has one replaces
/// it. The callers rely on that: they set the timer again for the same label or data on every
/// refresh (BulidSoldier.SetAllTime, role.SetProlistBtn, FiightUI.Init, HeroData.SetHeroTim), and
/// UserData.BeginCutDownQueue starts its next 10000 s countdown from inside its own tick.
/// </summary>
public class TimerManager : MonoBehaviour
{
    private List<Timer> m_aTimer = new List<Timer>();

    public void SetTimer(float fTime, Timer.EventHandler handler)
    {
        SetTimer(fTime, handler, 0);
    }

    public void SetTimer(float fTime, Timer.EventHandler handler, int iStep)
    {
        for (int i = m_aTimer.Count - 1; i >= 0; i--)
        {
            if (m_aTimer[i].m_Handler == handler)
            {
                m_aTimer[i].m_bEnd = true;
                m_aTimer.RemoveAt(i);
            }
        }
        m_aTimer.Add(new Timer(fTime, handler, iStep));
    }

    void Update()
    {
        // Handlers may set timers while they run, so the timers of this frame are taken first.
        Timer[] aTimer = m_aTimer.ToArray();
        foreach (Timer t in aTimer)
        {
            t.Tick(Time.deltaTime);
        }
        m_aTimer.RemoveAll(t => t.m_bEnd);
    }
}
