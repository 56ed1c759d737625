/*
 * Daily reward: one reward can be claimed per calendar day. Claiming on the day after the last
 * claim moves on to the next day of RewardsList (after the last one it starts again from day 1);
 * missing a day starts again from day 1. The last claim's time and day are kept in PlayerPrefs.
 * At start the reward screen opens by itself when showAtStart is set and a reward is waiting.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace VALRABEX.Plugins.DailyReward
{
    public class DailyRewardScript : MonoBehaviour
    {
        private const string LastDailyRewardKey = "DailyRewardScript.lastDailyReward";
        private const string LastRewardDayKey = "DailyRewardScript.lastRewardDay";

        public static DailyRewardScript instance;

        public List<RewardForDay> RewardsList;
        public List<DailyRewardInformation> TypesRewardInformationsList;

        public bool showAtStart = true;

        [SerializeField]
        private ScreenDailyReward _screenDailyReward;

        public int money
        {
            get { return PlayerData.Instance.Gold; }
        }

        public DateTime now
        {
            get { return DateTime.Now; }
        }

        /// <summary>
        /// Time of the last claim (DateTime.MinValue before the first one).
        /// </summary>
        public static DateTime lastDailyReward
        {
            get { return DateTimeSaver.GetDateTime(LastDailyRewardKey, DateTime.MinValue); }
        }

        /// <summary>
        /// When the next reward can be claimed: the day after the last claim.
        /// </summary>
        public static DateTime nextDailyReward
        {
            get { return lastDailyReward == DateTime.MinValue ? DateTime.MinValue : lastDailyReward.Date.AddDays(1); }
        }

        /// <summary>
        /// From this time on the days count again from day 1: the second day after the last claim.
        /// </summary>
        public static DateTime nextCountdownStart
        {
            get { return lastDailyReward == DateTime.MinValue ? DateTime.MinValue : lastDailyReward.Date.AddDays(2); }
        }

        public static bool isDailyRewardClaimed
        {
            get { return lastDailyReward.Date == DateTime.Now.Date; }
        }

        /// <summary>
        /// The day (from 1) of the reward claimed today, or of the one that can be claimed.
        /// </summary>
        public static int rewardDaysCount
        {
            get
            {
                var lastDay = PlayerPrefs.GetInt(LastRewardDayKey, 0);
                if (isDailyRewardClaimed)
                {
                    return lastDay;
                }
                if (lastDailyReward.Date == DateTime.Now.Date.AddDays(-1))
                {
                    return lastDay % instance.RewardsList.Count + 1;
                }
                return 1;
            }
        }

        public static TimeSpan GetTimeToReward()
        {
            return isDailyRewardClaimed ? nextDailyReward - DateTime.Now : TimeSpan.Zero;
        }

        public static TimeSpan GetTimeToCountdown()
        {
            var time = nextCountdownStart - DateTime.Now;
            return time > TimeSpan.Zero ? time : TimeSpan.Zero;
        }

        private void Awake()
        {
            instance = this;
        }

        private void Start()
        {
            if (showAtStart && _screenDailyReward != null && CheckDailyReward())
            {
                _screenDailyReward.Show();
            }
        }

        /// <summary>
        /// True while today's reward is not claimed yet.
        /// </summary>
        public bool CheckDailyReward()
        {
            return !isDailyRewardClaimed;
        }

        /// <summary>
        /// The reward of the current day.
        /// </summary>
        public RewardForDay GetRewardDay()
        {
            return RewardsList[rewardDaysCount - 1];
        }

        /// <summary>
        /// Marks today's reward as claimed; giving it is up to the caller.
        /// </summary>
        public void ApplyReward()
        {
            if (!CheckDailyReward())
            {
                return;
            }

            PlayerPrefs.SetInt(LastRewardDayKey, rewardDaysCount);
            DateTimeSaver.SetDateTime(LastDailyRewardKey, DateTime.Now);
        }
    }
}
