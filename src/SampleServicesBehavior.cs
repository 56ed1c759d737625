/*
 * Demo UI glue. Buttons open the manager's achievement and leaderboard screens, report a rising
 * score and clear PlayerPrefs. On Start the component registers with AchievementsController to
 * receive lists of earned achievements, which it prints to a text field.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using GameServices;

public class SampleServicesBehavior : MonoBehaviour, IAchievementEarnedListener
{
    [SerializeField]
    private Text AchievementTable;

    [SerializeField]
    private Text AchievementEarnedOutput;

    private float currentAchievementProgress = 1.0f;
    private int currentScores = 100;
   
    void Start()
    {
        AchievementsController.Instance.SetAchievementListener(this);
    }

    public void ShowAchievements()
    {
        GameServiceManager.ShowAchievements();
    }

    public void ShowLeaderboards()
    {
        GameServiceManager.ShowLeaderboard();
    }

    public void ReportScore()
    {
        // Pre-increment by two before sending, so the first press reports 102 and the next 104.
        GameServiceManager.Instance.ReportScore(LeaderboardNames.Main, currentScores += 2, (result) =>
        {
            Debug.Log("Report progress is " + (result ? "success" : "failed!"));
        });
    }

    private void UpdateAchievementTable()
    {
        List<AchievementData> achievementsTable = AchievementsController.Instance.GetAchievementsTable();
        string output = string.Empty;

        foreach (var achievement in achievementsTable)
        {
            // Percent is shown times 100 with one decimal, e.g. 0.25 prints as 25.0%.
            output += "Achievement(" + achievement.Info.Id.ToString() + "): Value=" + achievement.Value +
                "(" + (achievement.Percent * 100).ToString("0.0") + "%)\n";
        }

        AchievementTable.text = output;
    }
    

    public void AchievementsEarned(List<AchievementNames> achEarned)
    {
        string output = string.Empty;

        foreach (var achievementName in achEarned)
        {
            output += achievementName.ToString() + ", ";
        }

        // Strips the trailing separator, e.g. "A, B, " becomes "A, B"; an empty list yields an
        // empty string.
        output = output.Trim(new char[] { ' ', ',' });
        AchievementEarnedOutput.text = output + "\n";
    }

    public void ClearPrefs()
    {
        // Also removes the IsFirstAuth key, so the next Google Play sign-in goes through the
        // sign-out retry again.
        PlayerPrefs.DeleteAll();
    }
}
