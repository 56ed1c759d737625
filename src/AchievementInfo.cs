/*
 * Editor-created asset describing one achievement: its enum id, the statistic it tracks, a limit,
 * localisation keys, per-platform service ids, an icon and reward settings. It implements
 * IAchievement, so services read the Google Play id through the interface.
 */
using GameServices;
using System;
using UnityEngine;

[Serializable]
[CreateAssetMenu(fileName = "AchievementInfo", menuName = "Data/Achievements/AchievementInfo", order = 2)]
public class AchievementInfo : ScriptableObject, IAchievement
{
    [SerializeField]
    public AchievementNames Id;

    [SerializeField]
    public StatisticValues StatValue;

    [SerializeField]
    public int Limit;

    [SerializeField]
    public string TitleKey;

    [SerializeField]
    public string DescriptionKey;

    [SerializeField]
    public string GooglePlayServiceId;

    [SerializeField]
    public string GameCenterServiceId;

    /// <summary>
    /// Mutable progress kept on the asset itself; AchievementList.ClearAchievements sets it back to
    /// zero.
    /// </summary>
    [SerializeField]
    public int CurrentValue = 0;

    [SerializeField]
    public Sprite iconSprite;

    [SerializeField]
    public int CountReward;

    [SerializeField]
    public int CountSecondReward;

    [SerializeField]
    public TypeBoxEnum TypeBox;

    public bool isCanUse = true;

    /// <summary>
    /// Explicit implementation, visible only through an IAchievement reference.
    /// </summary>
    string IAchievement.GooglePlayServiceId
    {
        get
        {
            return GooglePlayServiceId;
        }
    }

    public string GameCenterId
    {
        get
        {
            return GameCenterServiceId;
        }
    }
}
