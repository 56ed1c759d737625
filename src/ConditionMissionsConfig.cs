/*
 * Designer asset listing mission conditions with their gold and card rewards, plus a small record
 * tracking whether one condition type is done.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "ConditionMissionsConfig", menuName = "Data/ConditionMissionsConfig")]
public class ConditionMissionsConfig : ScriptableObject
{
    public List<ConditionMission> ConditionMissionsList;
}

[Serializable]
public class ConditionMission
{
    public string NameConditionMission;
    public ConditionMissionTypeEnum ConditionMissionType;
    public int GoldReward;
    public int CardReward;
}

[Serializable]
public class ConditionsMission
{
    public ConditionMissionTypeEnum TypeConditionMission;
    /// <summary>
    /// Starts true, so a condition counts as met until something clears it.
    /// </summary>
    public bool IsDoneCondition = true;
}
