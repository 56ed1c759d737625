/*
 * Extra-time booster button that also toggles its timer display: after the base behaviour, Show
 * activates the TimerGUI object and Close deactivates it.
 */
using UnityEngine;

public class BoosterExtraTimeUI : BoosterUI
{
    [SerializeField]
    private TimerGUI timerGUI;

    public BoosterExtraTimeUI()
    {
    }

    public TimerGUI TimerGUI
    {
        get
        {
            return timerGUI;
        }
    }

    public override void Show()
    {
        base.Show();

        SetTimerActivePanel(true);
    }

    public override void Close()
    {
        base.Close();

        SetTimerActivePanel(false);
    }

    private void SetTimerActivePanel(bool value)
    {
        timerGUI.gameObject.SetActive(value);
    }
}
