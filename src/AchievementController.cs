/*
 * Registers this object as the listener that achievement progress reports earned achievements to.
 * It forwards counter increments to the achievements singleton and dumps the full progress table
 * to the log after each one. When achievements are earned, it shows them in a popup and logs their
 * names. Once the scene has settled, it asks the profile screen to build its achievement buttons,
 * but only in the menu scene. Two context-menu commands let a tester fake a car purchase or wipe
 * saved prefs.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Debug = UnityEngine.Debug;

public class AchievementController : MonoBehaviour, IAchievementEarnedListener
{
    #region UnityMethods
    /// <summary>
    /// Registration comes first so that increments made later in this scene report back here; the
    /// 0.5 s delay gives the menu GUI time to exist before its screen is looked up.
    /// </summary>
    void Start()
    {
        Singleton<AchievementsController>.Instance.SetAchievementListener(this);

        Invoker.InvokeDelayed(CreateAchievementsButtons, 0.5f);
    }

    private void CreateAchievementsButtons()
    {
        // Outside the menu scene there is no profile screen, so nothing is built.
        if (Singleton<SceneLoaderController>.Instance.IsMenu)
        {
            MenuController.Instance.GuiController.FindScreenWithCast<ScreenProfilePlayer>().CreateButtons();
        }
    }

    /// <summary>
    /// count defaults to 1; every call also rebuilds and logs the whole table, so its cost grows
    /// with the number of achievements.
    /// </summary>
    public void IncrementAchievement(StatisticValues statisticValues, int count = 1)
    {
        Singleton<AchievementsController>.Instance.Increment(statisticValues, count);

        // Mytrace for debug achiev
        UpdateAchievementTable();
    }

    private void UpdateAchievementTable()
    {
        // Mytrace
        List<AchievementData> dataList = Singleton<AchievementsController>.Instance.GetAchievementsTable();
        string debugString = string.Empty;
        foreach (var data in dataList)
        {
            // Percent is scaled by 100 and printed with one decimal, e.g. Percent 0.456 and Value
            // 3 give "Value=3(45.6%)".
            debugString += $"Achievement({data.Info.Id}): Value={data.Value}({(data.Percent * 100).ToString("0.0")}%)\n";
        }
        Debug.Log(debugString);
    }

    public void AchievementsEarned(List<AchievementNames> achEarned)
    {
        Singleton<SmallPopupsController>.Instance.ShowAchievement(achEarned);

        // Mytrace
        string debugString = string.Empty;
        foreach (AchievementNames a in achEarned)
            debugString += (a + ", ");
        // Removes the trailing ", " left by the loop, so earned names A and B log as "A, B"; an
        // empty list logs just a newline.
        debugString = debugString.Trim(new char[] { ' ', ',' });
        Debug.Log(debugString + "\n");
    }

    [ContextMenu("Buy Car")]
    public void TestBuyCar()
    {
        IncrementAchievement(StatisticValues.BuyCar, 1);
    }

    [ContextMenu("Clear")]
    public void ClearPrefs()
    {
        // Deletes every PlayerPrefs key, not only achievement progress, so all saved settings and
        // data stored there are lost.
        PlayerPrefs.DeleteAll();
    }
    #endregion
}
