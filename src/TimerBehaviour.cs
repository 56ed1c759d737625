/*
 * Counts time once per UpdateTimer call, either down from the start value or up toward it. It
 * shows the value on a TimerGUI and fires TimerEnd when time runs out. Nothing happens until
 * isStartTimer is set, and after the end UpdateTimer stops counting.
 */
using System;
using UnityEngine;
using Action = System.Action;
using Math = System.Math;

[Serializable]
public class TimerBehaviour
{
    public Action<bool> TimerEnd;
    public Action timerUpdated;

    private float _timer;
    private float _timerForward;
    private bool _timerIsInit;
    private bool _timerEnd;
    private bool _isBackTimer;

    public bool isStartTimer;
    private TimerGUI m_timerGUI;

    public TimerBehaviour(float timer, TimerGUI timerGUI, bool isBackTimer = false)
    {
        _timer = timer;
        m_timerGUI = timerGUI;
        _isBackTimer = isBackTimer;
        _timerForward = 0.0f;
        isStartTimer = false;

        m_timerGUI.gameObject.SetActive(true);
    }

    public bool IsTimerEnd { get { return _timerEnd; } }

    public void TimeEnd(bool isEnd)
    {
        if (TimerEnd != null)
        {
            TimerEnd(isEnd);
        }

        _timerEnd = true;
    }

    public void UpdateTimer()
    {
        if (_timerEnd || !isStartTimer)
        {
            return;
        }


        if (_isBackTimer)
        {
            // The end fires on the call after _timer drops below zero, not on the step that
            // crosses it.
            if (_timer >= 0.0f)
            {
                _timer -= Time.deltaTime;
                m_timerGUI.SetTimerLabel(_timer);
            }
            else
            {
                TimeEnd(true);
            }
        }
        else
        {

            // Counting up ends once fewer than 0.05 seconds remain: with _timer at 60, the end
            // fires when _timerForward exceeds 59.95.
            if (_timer - _timerForward > 0.05f)
            {
                _timerForward += Time.deltaTime;
                m_timerGUI.SetTimerLabel(_timerForward);
            }
            else
            {
                TimeEnd(true);
            }
        }

        if (timerUpdated != null)
        {
            timerUpdated();
        }
    }
}
