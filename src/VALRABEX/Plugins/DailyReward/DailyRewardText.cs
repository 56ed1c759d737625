/*
 * Writes one daily-reward value into a UI Text each time RunMethod runs. currentType chooses the
 * value, which is read from DailyRewardScript's instance or static members.
 */
using System;
using VALRABEX.Utils;
using UnityEngine.UI;

namespace VALRABEX.Plugins.DailyReward
{
    public class DailyRewardText : RunOnState
    {
        public enum InfoType
        {
            Money, TimeToReward, TimeToCountdown, Now , lastDailyReward , nextDailyReward , nextCountdownStart , rewardDaysCount
        }

        private Text _text;

        /// <summary>
        /// Shared by the two countdown cases to hold the most recently fetched TimeSpan.
        /// </summary>
        private TimeSpan time;

        public InfoType currentType;

        public void Awake()
        {
            base.Awake();
            // A Text assigned beforehand is kept; otherwise the Text on this same object is used,
            // so one must be attached there.
            if (_text == null)
            {
                _text = GetComponent<Text>();
            }
        }

        public override void RunMethod()
        {
            switch (currentType)
            {
                case InfoType.Money:
                    _text.text = string.Format("Money {0}", DailyRewardScript.instance.money);
                    break;
                case InfoType.TimeToReward:
                    time = DailyRewardScript.GetTimeToReward();
                    // {0:00} pads each part to two digits, so 1 h 5 min 9 s shows as 01:05:09;
                    // Hours is only the hour component, so whole days are not shown.
                    _text.text = string.Format("TimeToReward: {0:00}:{1:00}:{2:00}", time.Hours, time.Minutes, time.Seconds);
                    break;
                case InfoType.TimeToCountdown:
                    time = DailyRewardScript.GetTimeToCountdown();
                    _text.text = string.Format("TimeToCountdown: {0:00}:{1:00}:{2:00}", time.Hours, time.Minutes, time.Seconds);
                    break;
                case InfoType.Now:
                    _text.text = string.Format("Now: {0}", DailyRewardScript.instance.now);
                    break;
                case InfoType.lastDailyReward:
                    _text.text = string.Format("lastDailyReward: {0}", DailyRewardScript.lastDailyReward);
                    break;
                case InfoType.nextDailyReward:
                    _text.text = string.Format("nextDailyReward: {0}", DailyRewardScript.nextDailyReward);
                    break;
                case InfoType.nextCountdownStart:
                    _text.text = string.Format("nextCountdownStart: {0}", DailyRewardScript.nextCountdownStart);
                    break;
                case InfoType.rewardDaysCount:
                    _text.text = string.Format("rewardDaysCount: {0}", DailyRewardScript.rewardDaysCount);
                    break;
                // Any other value leaves the text as it was.
                default:
                    break;
            }
        }
    }
}
