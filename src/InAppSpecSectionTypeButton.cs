/*
 * A section button that also shows a countdown to local midnight, refreshed every frame.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class InAppSpecSectionTypeButton : InAppSectionTypeButton
{
    [SerializeField]
    private Text timerText;

    private TimeSpan timerTimeSpan;

    private void Update()
    {
        // At 22:30:15 this gives 01:29:45.
        timerTimeSpan = DateTime.Today.AddDays(1) - DateTime.Now;
        timerText.text = timerTimeSpan.ToString(@"hh\:mm\:ss");
    }
}
