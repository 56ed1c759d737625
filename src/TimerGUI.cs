/*
 * Shows a time in seconds as two-digit minutes and seconds. For example, 125.7 becomes 02:05, and
 * any whole hours are dropped by TimeSpan.Minutes.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class TimerGUI : MonoBehaviour
{
    [SerializeField]
    private Text _timerLabel;

    public void SetTimerLabel(float time)
    {
        var timeSpan = TimeSpan.FromSeconds(time);
        _timerLabel.text = String.Format("{0:D2}:{1:D2}", timeSpan.Minutes, timeSpan.Seconds);
    }
}
