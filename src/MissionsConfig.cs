/*
 * A ScriptableObject asset that holds every mission grouped by car class, along with a separate
 * per-class tally of finished missions, and offers queries over both lists. Missions can be
 * counted, checked for completion and looked up by their external id. An editor context-menu
 * action assigns diamond rewards by each mission's position within its class list. The lookup
 * writes the owning class onto the mission it returns, so that hidden field is filled only after a
 * lookup.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "MissionsConfig", menuName = "Data/MissionsConfig")]
public class MissionsConfig : ScriptableObject
{
    /// <summary>
    /// Per-class finished counts kept apart from the per-mission flags; GetAllFinishedMissionsCount
    /// sums these counts and never reads MissionClassCarList.
    /// </summary>
    public List<ProgressMissions>FinishedMissionsList;
    public List<MissionClassCar> MissionClassCarList;
    /// <summary>
    /// Stops at the first mission without isPassedMinmumOneTime: the inner break ends the class
    /// loop, and the outer check then ends the scan. If there are no classes, or the lists are
    /// empty, it returns true.
    /// </summary>
    public bool CheckIsAllMissionsPassedMinimumOneTime()
    {
        var value = true;
        foreach (var classCar in MissionClassCarList)
        {
            foreach (var mission in classCar.MissionsList)
            {
                if (mission.isPassedMinmumOneTime == false)
                {
                    value = false;
                    break;
                }
            }

            if (value == false)
            {
                break;
            }
        }

        return value;
    }

    public int GetAllMissionsCount()
    {
        var value = 0;
        
        foreach (var classCar in MissionClassCarList)
        {
            value += classCar.MissionsList.Count;
        }

        return value;
    }

    public int GetAllFinishedMissionsCount()
    {
        int value = 0;
        foreach (var missionList in FinishedMissionsList)
        {
            value += missionList.FinishedMission;
        }

        return value;
    }

    /// <summary>
    /// Scans classes and missions in list order and returns the first match, so a repeated id finds
    /// only its earliest mission. Returns null when nothing matches. Before returning, it stamps
    /// the enclosing class onto the mission's missionCarClass field.
    /// </summary>
    public MissionInformation GetMissionByExtraId(int id)
    {
        foreach (var classCar in MissionClassCarList)
        {
            foreach (var mission in classCar.MissionsList)
            {
                if (mission.idInExtraCompany == id)
                {
                    mission.missionCarClass = classCar.CarClass;
                    return mission;
                }
            }
        }

        return null;
    }

    /// <summary>
    /// Indexes 0–15 get 1 diamond, 16–35 get 2, and 36 or higher get 3. For example, index 19 (the
    /// twentieth mission) gets 2. Running it overwrites any values entered by hand.
    /// </summary>
    [ContextMenu("SetDiamondsValue")]
    void SetDiamondValues()
    {
        foreach (var missionClassCar in MissionClassCarList)
        {
            for (int i = 0; i < missionClassCar.MissionsList.Count; i++)
            {
                int diamondValue = 1;
                if (i < 16)
                {
                    diamondValue = 1;
                }
                else if (i < 36)
                {
                    diamondValue = 2;
                }
                else
                {
                    diamondValue = 3;
                }

                missionClassCar.MissionsList[i].diamondsInMission = diamondValue;
            }
        }
    }
}

[System.Serializable]
public class ProgressMissions
{
    public CarClassEnum CarClass;
    public int FinishedMission;
}

[System.Serializable]
public class MissionClassCar
{
    public string ClassMissionName;
    public CarClassEnum CarClass;
    public List<MissionInformation> MissionsList;
    public List<InsertedMissionInfo>insertedMissionsIds;

    /// <summary>
    /// MissionInformation does not override Equals, so this is a reference comparison with the last
    /// element. An empty list throws ArgumentOutOfRangeException.
    /// </summary>
    public bool IsLastMission(MissionInformation info)
    {
        return MissionsList[MissionsList.Count - 1].Equals(info);
    }
}


[System.Serializable]
public class MissionInformation
{
    public int Id;
    public string Name;
    public LocationEnum NameLocation;
    public string DescriptionMission;
    public List<TextMissionInformation> DialogsMissionList;
    public int GoldReward;
    [Tooltip("должен быть везде None")]
    public TypeBoxEnum BoxReward;
    public TypeBoxEnum BonusBox;
    [HideInInspector]
    public CarClassEnum missionCarClass;
    /// <summary>
    /// Three slots by default; serialized data may replace the array with one of a different
    /// length.
    /// </summary>
    public ConditionsMission[] ConditionsMission = new ConditionsMission[3];
    public int Time;
    [HideInInspector]
    public bool PassedDailyMissionsByAllStars;
    public bool IsPassed;
    public bool isPassedMinmumOneTime;
    /// <summary>
    /// The default of 1 matches the lowest tier set by SetDiamondValues.
    /// </summary>
    public int diamondsInMission = 1;
    public bool isAllConditionsDone;
    public WeatherConditionsTypeEnum weatherType;
    public bool isNight;
    public int idInExtraCompany;

    /// <summary>
    /// Returns true only when every condition reports IsDoneCondition, stopping at the first one
    /// that is not done. An empty array returns true.
    /// </summary>
    public bool CheckAllConditionsInMissionDone()
    {
        var value = true;

        foreach (var t in ConditionsMission)
        {
            if (!t.IsDoneCondition)
            {
                value = false;
                break;
            }
        }

        return value;
    }
}

[System.Serializable]
public class InsertedMissionInfo
{
    public int id;
    public bool isInserted;
}

[System.Serializable]
public class LocationInformation
{
    public string NameLocation; //название места
    public LocationTypeEnum LocationType;
    public Sprite LocationSprite;
    public Sprite IconLocationSprite;
    public Sprite BackLocationSprite;
    public Sprite DailyLocationSprite;
}

[System.Serializable]
public class TextMissionInformation
{
    public QuestGiverTypeEnum QuestGiverType;
    public string Description;

    public TextMissionInformation(QuestGiverTypeEnum questGiverType, string description)
    {
        QuestGiverType = questGiverType;
        Description = description;
    }
}
