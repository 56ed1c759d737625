/*
 * Editor-assigned set of achievement assets that can be looked up by enum name and have their
 * progress reset.
 */
using System;
using UnityEngine;

[CreateAssetMenu(fileName = "AchievementListData", menuName = "Data/Achievements/AchievementList", order = 1)]
public class AchievementList : ScriptableObject
{
    public AchievementInfo[] Achievements;

    public bool TryGetValue(string id, out AchievementInfo foundInfo)
    {
        // Enum.Parse throws when id is not an AchievementNames member name, so callers must pass a
        // valid name.
        AchievementNames foundName = (AchievementNames)Enum.Parse(typeof(AchievementNames), id);
        int foundIndex = Array.FindIndex(Achievements, (info) =>
        {
            return info.Id == foundName;
        });

        if (foundIndex != -1)
        {
            foundInfo = Achievements[foundIndex];
            return true;
        }

        // On a miss the out value is a new empty asset rather than null.
        foundInfo = CreateInstance<AchievementInfo>();
        return false;
    }

    public void ClearAchievements()
    {
        foreach (var ach in Achievements)
        {
            ach.CurrentValue = 0;
        }
    }
}
