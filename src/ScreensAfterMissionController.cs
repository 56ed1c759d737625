/*
 * Shows each pending after-mission screen in turn, then calls the supplied completion callback.
 */
using System;
using System.Linq;
using UnityEngine;

public class ScreensAfterMissionController : Singleton<ScreensAfterMissionController>
{ 
    [SerializeField]
    Catcher[] catchers;

    public void ShowAllScreensAfterMissions(Action onEndShow)
    {
        this.onEndShow = onEndShow;

        ShowNextScreen();
    }

    Action onEndShow;

    public bool IsSomethingCatched()
    {
        return catchers.FirstOrDefault(x => x.IsCatched);
    }
    /// <summary>
    /// Always picks the first catcher still reporting IsCatched and passes itself as the callback.
    /// A shown catcher must stop reporting it before calling back, or it is shown again.
    /// </summary>
    void ShowNextScreen()
    {
        Catcher catcher = null;
        foreach (Catcher c in catchers)
        {
            if (c.IsCatched)
            {
                catcher = c;
                break;
            }
        }

        if (catcher)
        {
            catcher.ShowScreen(ShowNextScreen);
        }
        else
        {
            EndShow();
        }
    }

    void EndShow()
    {
        if (onEndShow != null)
            onEndShow();
    }
}
