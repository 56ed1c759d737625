/*
 * Plain serializable container for the player's saved state: currencies and oil, steering and
 * graphics settings, mission progress for the base game and extra companies, per-car information,
 * damage, upgrades and tuning, cards, audio levels and mute flags, daily mission data, the DLC
 * flag, loss and win counters, achievements and boosters. It holds no logic, so the code that
 * saves and loads it reads and writes these fields directly.
 */
using UnityEngine;


[System.Serializable]
public class SavePlayerData
{
    public int Gold;
    public int Diamonds;
    public int Oil;
    public int ExtraOil;
    public SteeringTypeEnum SteeringType;
    public SettingsGraphicsEnum SettingsGraphic;
    public ProgressMissions[] FinishedMission;
    public SaveCompanyData[] extraCompanyData;
    public SaveDefaultInformaitonCar[] CarInformations;
    public InformationCarDamage[] InformationCarDamages;
    public SaveUpgradeInformationCar[] InformationCarUpgrades;
    public CardPlayer[] PlayerCards;
    public int[] IdNotAccessibleCards;
    public float MusicValue;
    public float SoundValue;
    public bool MusicMute;
    public bool SoundMute;
    public long TimeDaily;
    public MissionInformation[] RandomDailyMission;
    public SaveTuningInformationCar[] InformationCarTunings;
    public bool IsDlcDownloaded;
    public SaveMissionsInfo[] dailyMissionsInfo;
    public ConditionMissionTypeEnum[] completedConditionsOneTime;

    public int maxLoseInLineMissionsCount;
    public int curLoseInLineMissions;
    
    public int CountLoseMission;

    public int ExtraCountBonusGivePlayerSave;
    public int ExtraCountMissionCompleteOneAttemptSave;
    public bool ExtraIsGetRateUsSave;
    public bool ExtraIsLikePlayerSave;
    public bool ExtraDisplayFirstUpgradeSave;
    public int ExtraCountMissionWin;
    public int ExtraCountMissionFailedSave;
    public int ExtraCountСonsistentlyMissionFailedSave;
    public AchievementNames[] GetAchievements;
    public BoosterPlayer[] PlayerBoosters;
    public bool isGetFreeGoldBox;
}


/// <summary>
/// Groups mission records by car class, one SaveMissionInfo per mission of that class.
/// </summary>
[System.Serializable]
public class SaveMissionsInfo
{
    public CarClassEnum carClass;
    public SaveMissionInfo[] missionsInfo;
}

[System.Serializable]
public class SaveMissionInfo
{
    public bool isPassedMinimumOneTime;
    public bool isAllConditionsDone;
}

/// <summary>
/// Mission progress stored separately for each extra company, keyed by its type.
/// </summary>
[System.Serializable]
public class SaveCompanyData
{
    public ExtraCompanyType type;
    public ProgressMissions[] progress;
}
