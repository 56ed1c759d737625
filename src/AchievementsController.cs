/*
 * Keeps a count per statistic, loaded from PlayerPrefs at startup and saved on every change, and
 * measures it against each usable achievement in an asset list. Start rebuilds the earned set from
 * the stored counts and reports progress to the game service. Increment updates one count, reports
 * again and notifies listeners of newly reached limits. The table and reward queries read the same
 * counts and earned set.
 */
using System.Collections.Generic;
using GameServices;

public class AchievementsController : Singleton<AchievementsController>, IAchievementsController
{
    /// <summary>
    /// Start fills in every enum value, which the indexers in Start and GetAchievementsTable depend
    /// on.
    /// </summary>
    private Dictionary<StatisticValues, int> statValues = new Dictionary<StatisticValues, int>();

    /// <summary>
    /// Kept only in memory and rebuilt by Start, so any achievement whose count is at or above its
    /// limit counts as earned.
    /// </summary>
    private List<AchievementNames> earnedAchievements = new List<AchievementNames>();
    private AchievementList achievementsList;

    private IAchievementEarnedListener earnListener;

    public System.Action<List<AchievementNames>> OnAddNewAchivements;

    private void Awake()
    {
        achievementsList = UnityEngine.Resources.Load<AchievementList>("AchievementListData");
    }

    private void Start()
    {
        statValues.Clear();
        earnedAchievements.Clear();

        foreach (StatisticValues value in System.Enum.GetValues(typeof(StatisticValues)))
        {
            // A statistic that was never saved reads as 0, so on a first launch every count starts
            // at zero.
            statValues[value] = UnityEngine.PlayerPrefs.GetInt(value.ToString());
        }

        foreach (AchievementInfo info in achievementsList.Achievements)
        {
            if(!info.isCanUse)
                continue;

            int value = statValues[info.StatValue];
            info.CurrentValue = value;
            // The progress fraction is clamped to 1: with a limit of 10, a value of 4 reports 0.4
            // and a value of 15 reports 1.
            GameServiceManager.Instance.ReportProgress(info.Id.ToString(), UnityEngine.Mathf.Min((float)value / info.Limit, 1));

            // Achievements already past their limit at startup join the earned set silently, and
            // no listener is told.
            if (info.Limit <= value && !earnedAchievements.Contains(info.Id))
                earnedAchievements.Add(info.Id);
        }

        UnityEngine.Debug.Log("Achievements controller started!");
        DontDestroyOnLoad(gameObject);
    }

    public void SetAchievementListener(IAchievementEarnedListener listener)
    {
        earnListener = listener;
    }

    public void Increment(StatisticValues statType, int increment = 1)
    {
        int value = 0;
        // Before Start has filled the dictionary, the count begins from the increment alone.
        if (statValues.TryGetValue(statType, out value))
        {
            value += increment;
        }
        else
            value = increment;

        statValues[statType] = value;
        UnityEngine.PlayerPrefs.SetInt(statType.ToString(), value);

        foreach (var info in achievementsList.Achievements)
        {
            if (!info.isCanUse || info.StatValue != statType)
                continue;

            info.CurrentValue = value;
            GameServiceManager.Instance.ReportProgress(info.Id.ToString(), UnityEngine.Mathf.Min((float)value / info.Limit, 1));
        }

        var newAchievements = new List<AchievementNames>();
        foreach (var info in achievementsList.Achievements)
        {
            if(!info.isCanUse)
                continue;

            // Only achievements on the changed statistic are checked, and the earned-set check
            // keeps each one from being reported twice.
            if (info.StatValue == statType &&
                info.Limit <= value && !earnedAchievements.Contains(info.Id))
            {
                earnedAchievements.Add(info.Id);
                newAchievements.Add(info.Id);
            }
        }
        // Both notifications go out only when something was newly earned and an earn listener has
        // been set.
        if (newAchievements.Count > 0 && earnListener != null)
        {
            earnListener.AchievementsEarned(newAchievements);
            if(OnAddNewAchivements != null)
                OnAddNewAchivements(newAchievements);
        }
    }

    public bool TryGetAchievement(string achievementId, out IAchievement foundAchievement)
    {
        AchievementInfo achievement;
        // Achievements marked unusable are treated as absent.
        if (achievementsList.TryGetValue(achievementId, out achievement) && achievement.isCanUse)
        {
            foundAchievement = achievement;
            return true;
        }
        else
        {
            foundAchievement = null;
            return false;
        }
    }

    public List<AchievementData> GetAchievementsTable()
    {
        var list = new List<AchievementData>();
        foreach(var info in achievementsList.Achievements)
        {
            if(!info.isCanUse)
                continue;

            var data = new AchievementData();
            data.Info = info;
            data.Value = statValues[info.StatValue];
            data.Earned = earnedAchievements.Contains(info.Id);
            data.Percent = UnityEngine.Mathf.Min((float)data.Value / info.Limit, 1);
            list.Add(data);
        }
        return list;
    }

    public void ClearAchievements()
    {
        achievementsList.ClearAchievements();
    }

    public bool IsHaveRewardForGet()
    {
        foreach (var info in achievementsList.Achievements)
        {
            // An achievement has a pending reward when it is earned but its id is not yet in
            // PlayerData.AchievmentsGetting.
            if (earnedAchievements.Contains(info.Id) && !PlayerData.AchievmentsGetting.Contains(info.Id))
                return true;
        }

        return false;
    }

    public int RewardForGetCount()
    {
        int qt = 0;
        foreach (var info in achievementsList.Achievements)
        {
            // Same test as IsHaveRewardForGet, but counting every match.
            if (earnedAchievements.Contains(info.Id) && !PlayerData.AchievmentsGetting.Contains(info.Id))
                qt++;
        }

        return qt;
    }
}
