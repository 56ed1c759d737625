/*
 * Serializable data for daily rewards: RewardForDay keeps a reward's name, type, count and box
 * type, and DailyRewardInformation adds a description and sprite for display.
 */
using System;

namespace VALRABEX.Plugins.DailyReward
{
    [Serializable]
    public class RewardForDay
    {
        public string NameReward;
        public TypeDailyRewardEnum TypeDailyRewardDailyReward;

        public int CountReward;

        public TypeBoxEnum boxType;
    }

    [Serializable]
    public class DailyRewardInformation
    {
        public string NameReward;
        public string DescriptionReward;
        public TypeDailyRewardEnum TypeDailyRewardDailyReward;
        public UnityEngine.Sprite RewardSprite;
        public TypeBoxEnum boxType;
    }
}
