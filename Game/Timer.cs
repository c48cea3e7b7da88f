using UnityEngine;

/// <summary>
/// One countdown of the TimerManager. It calls its handler with the remaining time every m_iStep
/// seconds until the time reaches 0, the last call being with 0. A step of 0 or less means one
/// call, with 0, when the time is up. The last interval is shorter when the time is not a whole
/// number of steps (10.5 s in steps of 1: 9.5, 8.5, ... 0.5, 0).
/// </summary>
public class Timer
{
    public delegate void EventHandler(float fTime);

    public EventHandler m_Handler;
    private float m_fRemain;
    private int m_iStep;
    // Seconds until the next call.
    private float m_fWait;
    // Set after the last call, or when the timer was replaced; it is never called again.
    public bool m_bEnd = false;

    public Timer(float fTime, EventHandler handler, int iStep)
    {
        m_Handler = handler;
        m_fRemain = fTime;
        m_iStep = iStep;
        m_fWait = GetNextWait();
    }

    private float GetNextWait()
    {
        if (m_iStep > 0)
        {
            return Mathf.Min(m_iStep, m_fRemain);
        }
        return m_fRemain;
    }

    /// <summary>
    /// Advances the timer by fDelta seconds and makes every call that falls due, so a long frame
    /// catches up. The state is updated before each call, so a handler that sets a new timer for
    /// itself ends this one.
    /// </summary>
    public void Tick(float fDelta)
    {
        m_fWait -= fDelta;
        while (!m_bEnd && m_fWait <= 0f)
        {
            m_fRemain -= GetNextWait();
            if (m_fRemain <= 0f)
            {
                m_fRemain = 0f;
                m_bEnd = true;
            }
            else
            {
                m_fWait += GetNextWait();
            }
            m_Handler(m_fRemain);
        }
    }
}
