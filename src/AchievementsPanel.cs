/*
 * Builds and maintains the list of AchievementButton rows from the table in
 * AchievementsController, using PlayerData.AchievmentsGetting to tell which rewards were already
 * claimed. CreateButtons instantiates the rows. UpdateInformation later refreshes each row and
 * reorders them so earned unclaimed rows come first and claimed ones last.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class AchievementsPanel : MonoBehaviour
{
    /// <summary>
    /// When set, only earned achievements whose reward is not yet claimed get a row.
    /// </summary>
    [SerializeField] private bool isOnlyForGetReward;
    [SerializeField] private AchievementButton achievementButtonPrefabs;
    [SerializeField] private Transform ContentAchievment;
    [SerializeField] private List<AchievementButton> achievementButtonList = new List<AchievementButton>();
    public List<AchievementButton> AchievementButtonList => achievementButtonList;
    /// <summary>
    /// Each call appends new rows to the list without clearing it. extraGetRewardAction is passed
    /// to every row and runs after that row's claim.
    /// </summary>
    public void CreateButtons(Action extraGetRewardAction)
    {
        var achivmentTable = Singleton<AchievementsController>.Instance.GetAchievementsTable();
        foreach (var ach in achivmentTable)
        {
            var isGet = PlayerData.AchievmentsGetting.Contains(ach.Info.Id);
            if (!isOnlyForGetReward || isOnlyForGetReward && ach.Earned && !isGet)
            { 
                var achButton = Instantiate(achievementButtonPrefabs, ContentAchievment);
                achButton.Init(this, ach.Info.Id, ach.Info.iconSprite, ach.Info.TitleKey,
                    ach.Info.DescriptionKey, ach.Info.Limit, ach.Value, ach.Earned, isGet, ach.Info.CountReward,
                    ach.Info.CountSecondReward, ach.Info.TypeBox, extraGetRewardAction);
                achievementButtonList.Add(achButton);
            }
        }
    }

    /// <summary>
    /// Only stores the new value on the row with this id and does not redraw it. The id must have a
    /// row; otherwise FindIndex gives -1 and the indexing throws.
    /// </summary>
    public void UpdateAchievemnt(AchievementNames id)
    {
        var index = achievementButtonList.FindIndex(achiv => achiv.Id == id);
        achievementButtonList[index].CurrentValue = Singleton<AchievementsController>.Instance.GetAchievementsTable()
            .First(achiv => achiv.Info.Id == id).Value;
    }

    public void UpdateInformation()
    {
        var achivmentTable = Singleton<AchievementsController>.Instance.GetAchievementsTable();
        foreach (var achivBtn in achievementButtonList)
        {
            var ach = achivmentTable.First(achiv => achiv.Info.Id == achivBtn.Id);
            var isGet = PlayerData.AchievmentsGetting.Contains(achivBtn.Id);
            achivBtn.UpdateInformation(ach.Value, ach.Earned, isGet);
            // Sibling order follows iteration order: claimed rows are pushed to the end and earned
            // unclaimed rows to the front, while the others keep their place.
            if (isGet)
            {
                achivBtn.transform.SetSiblingIndex(achievementButtonList.Count - 1);
            }else if (ach.Earned)
            {
                achivBtn.transform.SetSiblingIndex(0);
            }
        }
    }
}
