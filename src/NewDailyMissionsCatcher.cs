/*
 * Catcher that reports a catch when either of its two mission flags is set.
 */
using System;
using GM.Localization;
using UnityEngine;
using UnityEngine.UI;

public class NewDailyMissionsCatcher : Catcher
{
    public override bool IsCatched
    {
        get { return _isGetNewMissions || isGetNot3NotCompletedMissions;  }
    }

    private bool _isGetNewMissions;
    private bool isGetNewMissions { set
        {
        }
    }

    private bool isGetNot3NotCompletedMissions = false;

    /// <summary>
    /// Time elapsed since the daily job time stored in player data, decoded from its DateTime
    /// binary form and measured against local now.
    /// </summary>
    private TimeSpan CheckTime()
    {
        DateTime oldTime = DateTime.FromBinary(PlayerData.Instance.TimeDailyJob);

        return DateTime.Now - oldTime;
    }
}
