/*
 * Keeps all of the player's progress in one persistent object: currencies, oil, cards, per-car
 * state, mission progress, settings and achievement and offer counters. Awake keeps the first
 * instance alive across scenes, copies the Resources configs into static fields and calls Load,
 * which either restores the JSON save file or builds and saves a default state. Mutators such as
 * ChangeGold, ChangeOil and ChangeCountCard change a value, pass the old and new value to any
 * subscribed Action<int,int> listener and, unless autoSave is false, call Save. Save rebuilds a
 * SavePlayerData snapshot and writes the whole file again. Mission methods choose a MissionsConfig
 * from companyType and move its FinishedMission counters forward.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Assets.Scripts.Cars;
using Assets.Scripts.MenuGui;
using Assets.Scripts.MenuGui.MainGuiMenu;
using GM.Localization;
using VALRABEX.Plugins.DailyReward;
using UnityEngine;

/// <summary>
/// Only the first instance to run Awake becomes Instance. Any later copy destroys its own
/// GameObject before it touches the static state.
/// </summary>
public class PlayerData : MonoBehaviour
{
    /// <summary>
    /// Inspector switch that IsNeedDebugFunsctions reads in non-development builds.
    /// </summary>
    [SerializeField] private bool isNeedDebugFunctions;

    public bool isNeedAds = true;

    public static bool IsNeedDebugFunsctions
    {
        // True in any development build whatever the flag says. Otherwise it is true only when
        // Instance exists and its flag is set. LoadDefault uses it to give 10000 gold and 10000
        // diamonds in place of 0.
        get { return Debug.isDebugBuild || Instance && Instance.isNeedDebugFunctions; }
    }

    public bool isOpenLevel = false;

    /// <summary>
    /// Set once in Awake. Static members that read through it, such as CarClassMission, need Awake
    /// to have run first.
    /// </summary>
    public static PlayerData Instance;
    /// <summary>
    /// These statics mirror the inspector-assigned containers below, so static callers can reach
    /// them. Awake copies them across.
    /// </summary>
    public static InAppConfig inAppConfig;
    public InAppConfig inAppConfigContainer;
    public static BoosterConfig BoosterConfig;
    public BoosterConfig BoosterConfigContainer;


    public static CarAllInformation CarInformation;
    public static TrailersConfig TrailersInformation;
    public static SettingDamageSystem SettingDamage;
    public static SettingUpgradesSystem SettingUpgrades;
    public static SettingTuningSystem SettingTuning;

    public static MissionsConfig MissionsConfig;
    public static MapsConfig MapsConfig;
    public static ConditionMissionsConfig ConditionMissionsConfig;
    public static MissionsConfig DailyMissionsConfig;


    public static MissionsConfig CurrentMissionConfig;

    public static CardsSetting CardsConfig;
    public static BoxsSetting BoxsConfig;
    public static QuestGiver QuestGivers;

    /// <summary>
    /// Cards the player owns, one CardPlayer per name. ChangeCountCard and SetCountCard add entries
    /// lazily with a count of 0, and DeserializeFrom replaces the whole list.
    /// </summary>
    public List<CardPlayer> PlayerCardsList;
    private CarClassEnum _CarClassMission = CarClassEnum.Suv;

    /// <summary>
    /// Static access to a per-instance field that is not written to the save file. Reading or
    /// writing it before Awake dereferences a null Instance.
    /// </summary>
    public static CarClassEnum CarClassMission
    {
        get { return Instance._CarClassMission; }
        set { Instance._CarClassMission = value; }
    }

    /// <summary>
    /// Current mission selection. FinishMission moves MissionLevel and LocationMission to the next
    /// mission in the class list.
    /// </summary>
    public static LocationEnum LocationMission = LocationEnum.Desert;

    public static int MissionLevel = 0;
    public static SteeringTypeEnum SteeringType = SteeringTypeEnum.Arrows;
    private static SettingsGraphicsEnum _settingsGraphics;

    /// <summary>
    /// The setter applies the graphics level at once. Low maps to quality index 0 and High to the
    /// last index. Every other value maps to the middle index, e.g. 6 quality levels give index 3.
    /// </summary>
    public static SettingsGraphicsEnum SettingsGraphics
    {
        get { return _settingsGraphics; }
        set
        {
            _settingsGraphics = value;
            switch (_settingsGraphics)
            {
                case SettingsGraphicsEnum.Low:
                    QualitySettings.SetQualityLevel(0);
                    break;
                // The default case sits before High, but C# switch matching does not depend on
                // case order, so High still reaches its own branch.
                default:
                    QualitySettings.SetQualityLevel(QualitySettings.names.Length / 2);
                    break;
                case SettingsGraphicsEnum.High:
                    QualitySettings.SetQualityLevel(QualitySettings.names.Length - 1);
                    break;
            }
        }
    }

    public static float SoundValue;
    public static float MusicValue;
    public static bool SoundMute;
    public static bool MusicMute;
    public static bool CrosPropmoShowed;

    /// <summary>
    /// Saved as the GetAchievements array. DeserializeFrom always leaves this list non-null.
    /// </summary>
    public static List<AchievementNames> AchievmentsGetting = new List<AchievementNames>();

    /// <summary>
    /// Built in Awake from Application.persistentDataPath and DataFileName. If the file name
    /// changes, Load no longer finds an existing file and falls back to LoadDefault.
    /// </summary>
    private string _dataFilePath;

    private const string DataFileName = "playerInformation_v1_4.json";

    /// <summary>
    /// Each listener receives the previous value and the new value, in that order.
    /// </summary>
    private Action<int, int> onChangeGoldAction;
    private Action<int, int> onChangeDiamondAction;

    private Action<int, int> onChangeOilAction;
    private Action<int, int> onChangeCardAction;

    public int Gold
    {
        get { return _gold; }
    }

    public int Diamond
    {
        get { return _diamond; }
    }

    public static bool IsOpenGarageGui;
    public static bool IsOpenSettingsGui;
    public static CarTypeEnum carTypeForOpenGarageGui;

    public bool IsDownloadedDlc = false;

    /// <summary>
    /// A DateTime in ToBinary form. SerializeTo reads it back with DateTime.FromBinary for its log
    /// line.
    /// </summary>
    public long TimeDailyJob;
    /// <summary>
    /// Saved and restored as a whole array. A completed daily mission is marked passed here by
    /// matching Name.
    /// </summary>
    public static MissionInformation[] RandomDailyMissions;

    public string sceneToLoad;
    public string dlcToLoad;

    [SerializeField] private int _gold;
    [SerializeField] private int _diamond;

    /// <summary>
    /// Chooses which MissionsConfig the mission lookups and FinishMission work against. Unknown
    /// values are treated as Default.
    /// </summary>
    public CompanyType companyType = CompanyType.Default;
    public static ExtraCompaniesMissionsSettings extraCompaniesMissionsSettings;

    public static ExtraCompanyType selectedExtraCompanyType;

    public ExtraCompanyMissionsSettings selectedCompanyMissionsSettings
    {
        // Looks up the settings again on every access, so changing selectedExtraCompanyType takes
        // effect at once.
        get { return extraCompaniesMissionsSettings.GetSettingsByType(selectedExtraCompanyType); }
    }

    [SerializeField] private int _oil;
    [SerializeField] private int _defaultMaxOilVavlue = 10;
    [SerializeField] private int _extraOil;
    public int Oil
    {
        get { return _oil; }
    }

    /// <summary>
    /// Capacity is the base value plus bought extra, e.g. 10 + 3 gives 13. ChangeOil does not clamp
    /// _oil to this value.
    /// </summary>
    public int MaxOil
    {
        get { return _defaultMaxOilVavlue + _extraOil; }
    }

    /// <summary>
    /// Lose streak tracking. The record is kept in maxLoseInLineMissionsCount, and both values are
    /// saved.
    /// </summary>
    private int maxLoseInLineMissionsCount;
    private int curLoseInLineMissions;
    public static int CountLose;

    /// <summary>
    /// Condition types that have already paid out GetStarForCondition. Each type counts once across
    /// all missions.
    /// </summary>
    private List<ConditionMissionTypeEnum> completedConditionsOneTime = new List<ConditionMissionTypeEnum>();

    public MissionsConfig GetCurrentMissionsConfig()
    {
        switch (companyType)
        {
            case CompanyType.Default:
            default:
                return MissionsConfig;
            case CompanyType.Daily:
                return DailyMissionsConfig;
            case CompanyType.Extra:
                return PlayerData.Instance.selectedCompanyMissionsSettings.missionsConfig;
        }
    }

    public MissionClassCar GetCurrentMissionClassCarByClass(CarClassEnum carClass)
    {
        // First throws InvalidOperationException when the active config has no entry for the
        // class.
        return GetCurrentMissionsConfig().MissionClassCarList.First(x => x.CarClass == carClass);
    }

    public ProgressMissions GetCurrentFinishedMissionsByCarClass(CarClassEnum carClass)
    {
        return GetCurrentMissionsConfig().FinishedMissionsList.First(x => x.CarClass == carClass);
    }

    public MissionInformation GetCurrentMissionInformation(CarClassEnum carClass, int id, LocationEnum location)
    {
        // Returns null when no mission in the class list has both this location and this id.
        return GetCurrentMissionClassCarByClass(carClass).MissionsList
            .FirstOrDefault(mission => mission.NameLocation == location && mission.Id == id);
    }

    public MissionInformation GetCurrentMissionInformation(CarClassEnum carClass, int id, LocationEnum location,
        out int idInList)
    {
        var requaredMission = GetCurrentMissionClassCarByClass(carClass).MissionsList
            .FirstOrDefault(mission => mission.NameLocation == location && mission.Id == id);
        // When nothing matches, requaredMission is null and IndexOf returns -1, provided the list
        // holds no null entries.
        idInList = GetCurrentMissionClassCarByClass(carClass).MissionsList.IndexOf(requaredMission);
        return requaredMission;
    }

    private void Awake()
    {
        // The path is set before the duplicate check, so a duplicate also gets it before it is
        // destroyed.
        _dataFilePath = Path.Combine(Application.persistentDataPath, DataFileName);

        // A duplicate returns here before any static field is reassigned, so the surviving
        // instance keeps its loaded state.
        if (Instance != null)
        {
            if (Instance != this)
                Destroy(gameObject);
            return;
        }

        DontDestroyOnLoad(gameObject);
        Instance = this;
        inAppConfig = inAppConfigContainer;
        BoosterConfig = BoosterConfigContainer;
        // Resources.Load returns null for a missing asset. Load, ClearData and SerializeTo
        // dereference these configs, so each asset must exist under exactly these names.
        CarInformation = Resources.Load<CarAllInformation>("CarInformation");
        TrailersInformation = Resources.Load<TrailersConfig>("TrailersConfig");
        SettingDamage = Resources.Load<SettingDamageSystem>("SettingDamageSystem");
        SettingUpgrades = Resources.Load<SettingUpgradesSystem>("SettingUpgradesSystem");
        SettingTuning = Resources.Load<SettingTuningSystem>("SettingTuningSystem");

        MissionsConfig = Resources.Load<MissionsConfig>("MissionsConfig");
        MapsConfig = Resources.Load<MapsConfig>("MapsConfig");
        ConditionMissionsConfig = Resources.Load<ConditionMissionsConfig>("ConditionMissionsConfig");
        DailyMissionsConfig = Resources.Load<MissionsConfig>("DailyMissionsConfig");
        CardsConfig = Resources.Load<CardsSetting>("SettingCards");
        BoxsConfig = Resources.Load<BoxsSetting>("SettingBoxs");
        QuestGivers = Resources.Load<QuestGiver>("QuestGiver");
        extraCompaniesMissionsSettings =
            Resources.Load<ExtraCompaniesMissionsSettings>("ExtraCompanies/ExtraCompaniesMissionsSettings");

        // When the key is absent, it is stored and the daily reward is not shown at start. When
        // the key is present, it is shown. With no DailyRewardScript instance, neither branch runs
        // and the key is not written.
        if (DailyRewardScript.instance != null && !PlayerPrefs.HasKey("NotFirstTime"))
        {
            PlayerPrefs.SetString("NotFirstTime", "NotFirstTime");
            DailyRewardScript.instance.showAtStart = false;
        }
        else if (DailyRewardScript.instance != null)
        {
            DailyRewardScript.instance.showAtStart = true;
        }

        // Load runs after every config is assigned, because it reads BoosterConfig,
        // extraCompaniesMissionsSettings and CarInformation.
        Load();
        // Keeps the device screen from dimming or sleeping while the game runs.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }

    private void LoadDefault()
    {
        // ClearData wipes PlayerPrefs, resets the shared config assets and deletes the save file
        // before the default values are written.
        ClearData();

        _gold = IsNeedDebugFunsctions ? 10000 : 0;
        _diamond = IsNeedDebugFunsctions ? 10000 : 0;

        _oil = _defaultMaxOilVavlue;

        // The audio setters keep their default autoSave of true, so each one writes the file. The
        // final Save still writes the complete default state.
        SetStereringType(SteeringTypeEnum.Arrows);
        SetSoundValue(1);
        SetMusicValue(1);
        SetSoundMute(false);
        SetMusicMute(false);

        LoadDefaultDamageInformation();
        Debug.Log("LOAD DEFAULT");
        PlayerCardsList = new List<CardPlayer>();
        // Stores the moment one day before now.
        TimeDailyJob = DateTime.Now.AddDays(-1).ToBinary();
        IsDownloadedDlc = false;

        completedConditionsOneTime.Clear();

        maxLoseInLineMissionsCount = 0;
        curLoseInLineMissions = 0;
        CountLose = 0;

        // Resets the counters that drive CheckExtraBonuses.
        SetDefaultExtraSetting();

        PlayerData.AchievmentsGetting = new List<AchievementNames>();

        Save();
    }

    private void SetDefaultExtraSetting()
    {
        ExtraCountBonusGivePlayer = 0;
        ExtraCountMissionCompleteOneAttempt = 0;
        ExtraIsGetRateUs = false;
        ExtraIsLikePlayer = false;
        ExtraDisplayFirstUpgrade = false;
        ExtraCountMissionFailed = 0;
        ExtraCountMissionWin = 0;
        ExtraCountСonsistentlyMissionFailed = 0;
    }

    /// <summary>
    /// Gives each configured car a new InformationCarDamage built from its CarType.
    /// </summary>
    private void LoadDefaultDamageInformation()
    {
        Debug.Log("LOAD DEFAULT DAMAGE");
        CarInformation.Clear();

        foreach (var carInformation in CarInformation.CarInformationList)
        {
            carInformation.InformationCarDamages = new InformationCarDamage(carInformation.CarType);
        }
    }

    private void LoadDefaultUgradeInformation()
    {
    }

    /// <summary>
    /// Also available from the inspector context menu. The Resources config assets are shared
    /// objects, so any progress written into them has to be reset here along with the file and
    /// PlayerPrefs.
    /// </summary>
    [ContextMenu("Clear")]
    public void ClearData()
    {
        PlayerPrefs.DeleteAll();
        CardsConfig.Clear();
        CarInformation.Clear();
        BoxsConfig.isGetFreeGoldBox = false;

        foreach (var missionsInfo in MissionsConfig.FinishedMissionsList)
        {
            missionsInfo.FinishedMission = 0;
        }

        ClearExtraCompanies();

        // Only the first car class entry whose MissionsList is non-null is reset. First throws
        // when no entry has a list.
        foreach (var mission in DailyMissionsConfig.MissionClassCarList.First(car => car.MissionsList != null)
            .MissionsList)
        {
            mission.IsPassed = false;
            mission.isPassedMinmumOneTime = false;
            mission.isAllConditionsDone = false;
        }

        // File.Delete does not throw when the file is absent, so clearing works before any save
        // exists.
        File.Delete(_dataFilePath);
        Singleton<AchievementsController>.Instance.ClearAchievements();
    }

    public bool IsConditionInComletedYet(ConditionMissionTypeEnum type)
    {
        // FirstOrDefault yields the enum's default value when the type is absent. The result is
        // correct only if that default value is None.
        return completedConditionsOneTime.FirstOrDefault(x => x == type) != ConditionMissionTypeEnum.None;
    }

    private void AddConditionToCompletedList(ConditionMissionTypeEnum type)
    {
        // Duplicates are not checked here. The caller tests IsConditionInComletedYet first.
        completedConditionsOneTime.Add(type);
    }

    /// <summary>
    /// The achievement increases only when the streak sets a new record. With a record of 2, losses
    /// 1 and 2 add nothing, and loss 3 raises the record to 3 and adds 1.
    /// </summary>
    public void AddLoseInLineMissions()
    {
        curLoseInLineMissions++;
        if (curLoseInLineMissions > maxLoseInLineMissionsCount)
        {
            maxLoseInLineMissionsCount = curLoseInLineMissions;
            Singleton<AchievementsController>.Instance.Increment(StatisticValues.LoseMissionInLine, 1);
        }
    }

    public void ClearLiseInLineMissions()
    {
        // Only the current streak resets. The record stays.
        curLoseInLineMissions = 0;
    }

    [ContextMenu("Save")]
    public void Save()
    {
        Debug.Log("Save");
        var data = SerializeTo();
        var json = JsonUtility.ToJson(data, true);
        File.WriteAllText(_dataFilePath, json);
    }

    private void Load()
    {
        // Every booster type starts at a count of 0 and every extra company starts with zero
        // progress, so anything the save lacks keeps these baseline values.
        CreateBoosterInformation();
        ClearExtraCompanies();
        if (File.Exists(_dataFilePath))
        {
            string json = File.ReadAllText(_dataFilePath);
            var savedData = JsonUtility.FromJson<SavePlayerData>(json);
            DeserializeFrom(savedData);
        }
        else
        {
            LoadDefault();
        }

        // Runs after either branch, so the current car never starts with leftover pre-tuning.
        CarInformation.CurrentCar.ClearPreTuning();
    }

    private void CreateBoosterInformation()
    {
        BoosterConfig.BoosterPlayerList = new List<BoosterPlayer>();
        // Adds exactly one entry per TypeBoosterEnum value. DeserializeFrom then matches saved
        // counts onto these entries by type.
        foreach (TypeBoosterEnum typeEnum in Enum.GetValues(typeof(TypeBoosterEnum)))
        {
            var newboosterPlayer = new BoosterPlayer(typeEnum, 0);
            BoosterConfig.BoosterPlayerList.Add(newboosterPlayer);
        }
    }

    private void ClearExtraCompanies()
    {
        for (int i = 0; i < extraCompaniesMissionsSettings.AllCompaniesMissionsSettings.Length; i++)
        {
            foreach (var missionsInfo in extraCompaniesMissionsSettings.AllCompaniesMissionsSettings[i].missionsConfig
                .FinishedMissionsList)
            {
                missionsInfo.FinishedMission = 0;
            }
        }
    }

    /// <summary>
    /// ToArray copies the lists into arrays, but the arrays hold the same element objects as the
    /// live lists.
    /// </summary>
    private SavePlayerData SerializeTo()
    {
        var data = new SavePlayerData
        {
            Gold = _gold,
            Diamonds = _diamond,
            Oil = _oil,
            ExtraOil = _extraOil,
            SteeringType = SteeringType,
            FinishedMission = MissionsConfig.FinishedMissionsList.ToArray(),
            PlayerCards = PlayerCardsList.ToArray(),
            IdNotAccessibleCards = CardsConfig.GetIdNotAccessibleCards(),
            MusicValue = MusicValue,
            SoundValue = SoundValue,
            MusicMute = MusicMute,
            SoundMute = SoundMute,
            SettingsGraphic = SettingsGraphics,
            TimeDaily = TimeDailyJob,
            RandomDailyMission = RandomDailyMissions,
            IsDlcDownloaded = IsDownloadedDlc,
            maxLoseInLineMissionsCount = maxLoseInLineMissionsCount,
            curLoseInLineMissions = curLoseInLineMissions,
            ExtraCountBonusGivePlayerSave = ExtraCountBonusGivePlayer,
            ExtraCountMissionCompleteOneAttemptSave = ExtraCountMissionCompleteOneAttempt,
            ExtraIsGetRateUsSave = ExtraIsGetRateUs,
            ExtraIsLikePlayerSave = ExtraIsLikePlayer,
            ExtraDisplayFirstUpgradeSave = ExtraDisplayFirstUpgrade,
            ExtraCountMissionFailedSave = ExtraCountMissionFailed,
            ExtraCountMissionWin = ExtraCountMissionWin,
            ExtraCountСonsistentlyMissionFailedSave = ExtraCountСonsistentlyMissionFailed,
            CountLoseMission = PlayerData.CountLose,
            PlayerBoosters = PlayerData.BoosterConfig.BoosterPlayerList.ToArray(),
            isGetFreeGoldBox = PlayerData.BoxsConfig.isGetFreeGoldBox
        };

        Debug.Log("Save TimeDailyJob = " + DateTime.FromBinary(TimeDailyJob));

        // One entry per extra company, holding its type and its FinishedMissionsList.
        // DeserializeFrom matches entries back by type, not by position.
        data.extraCompanyData = new SaveCompanyData[extraCompaniesMissionsSettings.AllCompaniesMissionsSettings.Length];
        for (int i = 0; i < extraCompaniesMissionsSettings.AllCompaniesMissionsSettings.Length; i++)
        {
            data.extraCompanyData[i] = new SaveCompanyData
            {
                type = extraCompaniesMissionsSettings.AllCompaniesMissionsSettings[i].type,
                progress = extraCompaniesMissionsSettings.AllCompaniesMissionsSettings[i].missionsConfig
                    .FinishedMissionsList.ToArray(),
            };
        }

        // Cars are saved as type plus ownership and temperature flags, and DeserializeFrom matches
        // them back by CarType.
        var carInformations = new List<SaveDefaultInformaitonCar>();
        foreach (var carInformation in CarInformation.CarInformationList)
        {
            var saveCarInformation =
                new SaveDefaultInformaitonCar(carInformation.CarType, carInformation.IsUseCar, carInformation.IsBougth);
            saveCarInformation.isTemperatureOutOfLimits = carInformation.isTemperatureOutOfLimits;
            saveCarInformation.temperature = carInformation.temperature;
            carInformations.Add(saveCarInformation);
        }

        data.CarInformations = carInformations.ToArray();

        var infoCarDamages = new List<InformationCarDamage>();
        foreach (var carInformation in CarInformation.CarInformationList)
            infoCarDamages.Add(carInformation.InformationCarDamages);
        data.InformationCarDamages = infoCarDamages.ToArray();

        var upgradeCars = new List<SaveUpgradeInformationCar>();
        foreach (var carInformation in CarInformation.CarInformationList)
            upgradeCars.Add(new SaveUpgradeInformationCar(carInformation.CarType,
                carInformation.InformationCarUpgrades.ToArray()));
        data.InformationCarUpgrades = upgradeCars.ToArray();

        var TuningCars = new List<SaveTuningInformationCar>();
        foreach (var carInformation in CarInformation.CarInformationList)
            TuningCars.Add(new SaveTuningInformationCar(carInformation.CarType,
                carInformation.InformationCarTunings.ToArray()));
        data.InformationCarTunings = TuningCars.ToArray();

        // Daily mission flags are saved by position only, grouped by car class. DeserializeFrom
        // applies them by index, so reordering a MissionsList in the config moves saved flags onto
        // other missions.
        var saveMissionsInfo = new List<SaveMissionsInfo>();
        foreach (var missionConfig in DailyMissionsConfig.MissionClassCarList)
        {
            var listMissions = new List<SaveMissionInfo>();
            foreach (var missionInformation in missionConfig.MissionsList)
            {
                listMissions.Add(new SaveMissionInfo
                {
                    isPassedMinimumOneTime = missionInformation.isPassedMinmumOneTime,
                    isAllConditionsDone = missionInformation.isAllConditionsDone
                });
            }

            saveMissionsInfo.Add(new SaveMissionsInfo { carClass = missionConfig.CarClass, missionsInfo = listMissions.ToArray() });
        }

        data.dailyMissionsInfo = saveMissionsInfo.ToArray();
        data.completedConditionsOneTime = completedConditionsOneTime.ToArray();
        data.maxLoseInLineMissionsCount = maxLoseInLineMissionsCount;
        data.curLoseInLineMissions = curLoseInLineMissions;
        // Writes an empty array in place of null so the JSON always has the field.
        if (AchievmentsGetting != null)
        {
            data.GetAchievements = AchievmentsGetting.ToArray();
        }
        else
        {
            data.GetAchievements = new AchievementNames[0];
        }

        return data;
    }

    /// <summary>
    /// The audio setters are called with autoSave false so loading does not write the file back.
    /// SetStereringType throws for a saved steering value outside its three cases.
    /// </summary>
    private void DeserializeFrom(SavePlayerData data)
    {
        _gold = data.Gold;
        _diamond = data.Diamonds;
        _oil = data.Oil;
        _extraOil = data.ExtraOil;


        SetStereringType(data.SteeringType);
        SetSoundValue(data.SoundValue, false);
        SetMusicValue(data.MusicValue, false);
        SetSoundMute(data.SoundMute, false);
        SetMusicMute(data.MusicMute, false);
        CardsConfig.SetNotAccessibleCard(data.IdNotAccessibleCards);

        PlayerCardsList = data.PlayerCards.ToList();
        // The property setter also applies the Unity quality level right away.
        SettingsGraphics = data.SettingsGraphic;
        TimeDailyJob = data.TimeDaily;
        RandomDailyMissions = data.RandomDailyMission;
        IsDownloadedDlc = data.IsDlcDownloaded;
        // Replaces the asset's list with the saved entries, so the car classes
        // GetCurrentFinishedMissionsByCarClass can find come from the save.
        MissionsConfig.FinishedMissionsList = data.FinishedMission.ToList();
        ExtraCountBonusGivePlayer = data.ExtraCountBonusGivePlayerSave;
        ExtraCountMissionCompleteOneAttempt = data.ExtraCountMissionCompleteOneAttemptSave;
        ExtraIsGetRateUs = data.ExtraIsGetRateUsSave;
        ExtraIsLikePlayer = data.ExtraIsLikePlayerSave;
        ExtraDisplayFirstUpgrade = data.ExtraDisplayFirstUpgradeSave;
        ExtraCountMissionFailed = data.ExtraCountMissionFailedSave;
        ExtraCountMissionWin = data.ExtraCountMissionWin;
        ExtraCountСonsistentlyMissionFailed = data.ExtraCountСonsistentlyMissionFailedSave;
        PlayerData.CountLose = data.CountLoseMission;
        BoxsConfig.isGetFreeGoldBox = data.isGetFreeGoldBox;

        if (data.extraCompanyData != null)
        {
            foreach (var companyData in data.extraCompanyData)
            {
                // GetSettingsByType looks up each saved company by its type, so the order of the
                // settings array does not affect the restore.
                extraCompaniesMissionsSettings.GetSettingsByType(companyData.type).missionsConfig.FinishedMissionsList =
                    companyData.progress.ToList();
            }
        }


        // Every saved CarType must exist in CarInformationList. Find returns null otherwise, and
        // the next lines dereference that result.
        var carInformationFound = CarInformation.CarInformationList;
        foreach (var saveDataCar in data.CarInformations)
        {
            var currentCarInformation = carInformationFound.Find(car => car.CarType == saveDataCar.CarType);
            currentCarInformation.temperature = saveDataCar.temperature;
            currentCarInformation.isTemperatureOutOfLimits = saveDataCar.isTemperatureOutOfLimits;
            if (currentCarInformation.isTemperatureOutOfLimits)
            {
                // If any car was saved over its temperature limit, the cooldown system is switched
                // on.
                Singleton<CoolDownTemperatureSystem>.Instance.SetActiveSystem(true);
            }

            currentCarInformation.SetInformation(saveDataCar.IsUseCar, saveDataCar.IsBougth);
        }

        // Walks the configured cars, not the saved ones, so a car with no saved damage gets a new
        // InformationCarDamage.
        foreach (var carInformation in CarInformation.CarInformationList)
        {
            var infoDamage = data.InformationCarDamages.FirstOrDefault(car => car.CarType == carInformation.CarType);
            carInformation.InformationCarDamages = infoDamage ?? new InformationCarDamage(carInformation.CarType);
        }

        foreach (var saveDataCar in data.InformationCarUpgrades)
        {
            var currentCarInformation = carInformationFound.Find(car => car.CarType == saveDataCar.CarType);
            currentCarInformation.InformationCarUpgrades = saveDataCar.CarUpgrades.ToList();
        }

        // Older saves may not have tuning data, and this branch leaves configured tunings
        // unchanged when it is null.
        if (data.InformationCarTunings != null)
        {
            foreach (var saveDataCar in data.InformationCarTunings)
            {
                var currentCarInformation = carInformationFound.Find(car => car.CarType == saveDataCar.CarType);
                currentCarInformation.InformationCarTunings = saveDataCar.CarTunings.ToList();
            }
        }

        if (data.dailyMissionsInfo != null)
        {
            foreach (var missions in data.dailyMissionsInfo)
            {
                var requiredMissionConfig = DailyMissionsConfig.MissionClassCarList.First(x => x.CarClass == missions.carClass);
                if (missions == null || missions.missionsInfo == null) continue;
                // Saved flags land on missions with the same index. A saved array must not be
                // longer than the class's MissionsList.
                for(int i=0;i<missions.missionsInfo.Length;i++)    
                {
                    requiredMissionConfig.MissionsList[i].isPassedMinmumOneTime = missions.missionsInfo[i].isPassedMinimumOneTime;
                    requiredMissionConfig.MissionsList[i].isAllConditionsDone = missions.missionsInfo[i].isAllConditionsDone;
                }
            }
        }

        if (data.completedConditionsOneTime != null)
        {
            completedConditionsOneTime = data.completedConditionsOneTime.ToList();
        }

        maxLoseInLineMissionsCount = data.maxLoseInLineMissionsCount;
        curLoseInLineMissions = data.curLoseInLineMissions;
        // An empty array is treated the same as a missing one: both give a new empty list.
        if (data.GetAchievements != null && data.GetAchievements.Length > 0)
        {
            PlayerData.AchievmentsGetting = data.GetAchievements.ToList();
        }
        else
        {
            PlayerData.AchievmentsGetting = new List<AchievementNames>();
        }

        if (data.PlayerBoosters != null)
        {
            // Merges counts by booster type onto the baseline from CreateBoosterInformation. A
            // saved type the baseline lacks is appended.
            foreach (var booster in data.PlayerBoosters)
            {
                var boosterIndex = BoosterConfig.BoosterPlayerList.FindIndex(boosterPlayer => boosterPlayer.TypeBooster == booster.TypeBooster);
                if (boosterIndex != -1)
                {
                    BoosterConfig.BoosterPlayerList[boosterIndex].CountBoosters = booster.CountBoosters;
                }
                else
                {
                    BoosterConfig.BoosterPlayerList.Add(new BoosterPlayer(booster.TypeBooster, booster.CountBoosters));
                }
            }
        }
    }

    #region Events

    /// <summary>
    /// Delegates combine with +=. Removing a handler that was never added leaves the chain
    /// unchanged.
    /// </summary>
    public void AddChangeGoldActoin(Action<int, int> onChangeGold)
    {
        onChangeGoldAction += onChangeGold;
    }

    public void RemoveChangeGoldActoin(Action<int, int> onChangeGold)
    {
        onChangeGoldAction -= onChangeGold;
    }

    public void AddChangeCardActoin(Action<int, int> onChangeCard)
    {
        onChangeCardAction += onChangeCard;
    }

    public void RemoveChangeCardActoin(Action<int, int> onChangeCard)
    {
        onChangeCardAction -= onChangeCard;
    }

    public void AddChangeOilActoin(Action<int, int> onChangeOil)
    {
        onChangeOilAction += onChangeOil;
    }

    public void RemoveChangeOilActoin(Action<int, int> onChangeOil)
    {
        onChangeOilAction -= onChangeOil;
    }
    #endregion

    /// <summary>
    /// A missing card counts as 0. With 5 owned and a cost of 3, ChangeCountCard subtracts 3 and
    /// saves, leaving 2. A cost of 0 always succeeds.
    /// </summary>
    public bool BuyForCard(string nameCard, int cost)
    {
        var currentCard = PlayerCardsList.FirstOrDefault(card => card.NameCard == nameCard);
        var countCard = currentCard == null ? 0 : currentCard.CountCard;
        if (countCard >= cost)
        {
            ChangeCountCard(nameCard, -cost, true);
            return true;
        }
        return false;
    }

    public void BuyForGoldDialog(int cost, Action buyAction)
    {
        SetBuyDialog(EarnType.Gold, cost, buyAction, BuyForGold);
    }

    public void BuyForDiamondsDialog(int cost, Action buyAction)
    {
        SetBuyDialog(EarnType.Diamonds, cost, buyAction, BuyForDiamond);
    }

    /// <summary>
    /// The buy callback runs only when the player confirms. buyAction runs only if buy(cost)
    /// returns true. On failure, buy shows its own not-enough message.
    /// </summary>
    private void SetBuyDialog(EarnType earnType, int cost, Action buyAction, Func<int, bool> buy)
    {
        GUIController guiControllerByScene;
        // The menu and in-game scenes each own a GUIController, so the popup goes to whichever one
        // the current scene has.
        if (Singleton<SceneLoaderController>.Instance.IsMenu)
            guiControllerByScene = MenuController.Instance.GuiController;
        else
            guiControllerByScene = GameManager.Instance.GuiController;

        var messageKeyId = "ask.buy";
        guiControllerByScene.showScreen<ScreenPopupMenu>(MonoSingleton<LocalizationService>.Instance.GetTextByKey(messageKeyId));

        guiControllerByScene.FindScreenWithCast<ScreenPopupMenu>()
            .SetPopupUpWithBuy(earnType, cost, false, "button.cancel", false, "button.Buy",
                () =>
                {
                    if (buy(cost))
                        if (buyAction != null)
                            buyAction();
                });
    }

    /// <summary>
    /// Succeeds only when the balance covers the cost. The deduction goes through ChangeGold, so
    /// listeners fire and the file is saved.
    /// </summary>
    private bool BuyForGold(int cost)
    {
        if (_gold >= cost)
        {
            ChangeGold(-cost, true);
            return true;
        }
        else
        {
            var message = MonoSingleton<LocalizationService>.Instance.GetTextByKey("Message.NoMoney");
            ShowMessageByScene(message);
            return false;
        }
    }

    public bool SpendOil(int count)
    {
        // With 2 oil and a count of 3, 2 - 3 = -1 fails and raises the EmptyOil popup. Because
        // spending goes through ChangeOil, the fuel sound also plays.
        if (_oil - count >= 0)
        {
            ChangeOil(-count, true);
            return true;
        }
        else
        {
            if (ExtraPopupAction != null)
                ExtraPopupAction(ExtraPopupType.EmptyOil);

            return false;
        }
    }

    /// <summary>
    /// Creates a missing entry at 0. First throws if the name is not in CardsConfig. The steps run
    /// in order: apply the change, mark the card not accessible if its car is complete, notify
    /// listeners, flag a newly affordable car, then save.
    /// </summary>
    public void ChangeCountCard(string nameCard, int cardCount, bool autoSave = true)
    {
        var currentCard = PlayerCardsList.FirstOrDefault(card => card.NameCard == nameCard);
        if (currentCard == null)
        {
            var idCard = CardsConfig.CardsList.First(card => card.NameCard == nameCard).IdCard;

            currentCard = new CardPlayer(nameCard, idCard, 0);
            PlayerCardsList.Add(currentCard);
        }

        var startValue = currentCard.CountCard;
        currentCard.CountCard += cardCount;
        CheckCardForCarComplete(currentCard);
        if (onChangeCardAction != null)
        {
            onChangeCardAction(startValue, startValue + cardCount);
        }

        CheckCarCard(currentCard);
        if (autoSave)
            Save();
    }

    /// <summary>
    /// Only car cards matter here. Cards with no rarity or CommonPart rarity, and cards not tied to
    /// a car, are skipped. With CardCostCar 30, a count of 30 or more marks the card not
    /// accessible.
    /// </summary>
    private void CheckCardForCarComplete(CardPlayer playerCard)
    {
        var currentCard = CardsConfig.CardsList.FirstOrDefault(card => card.NameCard == playerCard.NameCard);

        if (currentCard == null || currentCard.CardRarity == CardRarityEnum.None
                                || currentCard.CardRarity == CardRarityEnum.CommonPart)
        {
            return;
        }

        var requiredCar = CarInformation.GetCarByCardName(playerCard.NameCard);
        if (requiredCar == null)
        {
            return;
        }

        if (playerCard.CountCard >= requiredCar.CardCostCar)
        {
            CardsConfig.SetNotAccessibleCard(playerCard.NameCard);
        }
    }

    /// <summary>
    /// Sets an absolute count without the car checks that ChangeCountCard runs. Listeners receive
    /// the old count and the new count.
    /// </summary>
    public void SetCountCard(string nameCard, int cardCount, bool autoSave = true)
    {
        var currentCard = PlayerCardsList.FirstOrDefault(card => card.NameCard == nameCard);
        if (currentCard == null)
        {
            var idCard = CardsConfig.CardsList.First(card => card.NameCard == nameCard).IdCard;
            PlayerCardsList.Add(new CardPlayer(nameCard, idCard, 0));
            currentCard = PlayerCardsList.First(card => card.NameCard == nameCard);
        }

        var startValue = currentCard.CountCard;
        PlayerCardsList.First(card => card.NameCard == nameCard).CountCard = cardCount;
        if (onChangeCardAction != null)
        {
            onChangeCardAction(startValue, cardCount);
        }

        if (autoSave)
            Save();
    }

    /// <summary>
    /// Listeners fire and the file is saved before the achievement step. Only a positive delta
    /// counts toward EarnGold, so spending adds nothing. The balance has no lower bound here.
    /// </summary>
    public void ChangeGold(int gold, bool autoSave = true)
    {
        int startValue = _gold;
        _gold = _gold + gold;
        if (onChangeGoldAction != null)
        {
            onChangeGoldAction(startValue, _gold);
        }

        if (autoSave)
            Save();

        var earnedGold = _gold - startValue;
        if (earnedGold > 0)
        {
            Singleton<AchievementsController>.Instance.Increment(StatisticValues.EarnGold, earnedGold);
        }
    }

    /// <summary>
    /// No clamping to MaxOil or to zero. The refuel sound plays for every change, including
    /// spending.
    /// </summary>
    public void ChangeOil(int oil, bool autoSave = true)
    {
        int startValue = _oil;
        _oil = _oil + oil;
        if (onChangeOilAction != null)
        {
            onChangeOilAction(startValue, _oil);
        }

        if (autoSave)
            Save();

        Singleton<AudioController>.Instance.PlayFillFuel();
    }

    /// <summary>
    /// Tries MaxOil single steps and adds 1 oil only while below capacity. From 7 oil with a
    /// maximum of 10, this gives three increments, and each one notifies listeners, saves and plays
    /// the sound.
    /// </summary>
    public void SetFullOilTank()
    {
        var countSteps = MaxOil;
        while (countSteps > 0)
        {
            countSteps--;

            if (Oil < MaxOil)
            {
                ChangeOil(1, true);
            }
        }
    }

    /// <summary>
    /// Changes capacity, not the amount. Listeners receive the current oil value as both the old
    /// and the new value.
    /// </summary>
    public void ChangeExtraOil(int extraOil, bool autoSave = true)
    {
        int startValue = _oil;
        _extraOil = _extraOil + extraOil;
        if (onChangeOilAction != null)
        {
            onChangeOilAction(startValue, _oil);
        }

        if (autoSave)
            Save();
    }

    /// <summary>
    /// Overwrites the balance without the EarnGold achievement that ChangeGold adds.
    /// </summary>
    public void SetGold(int gold, bool autoSave = true)
    {
        int startValue = _gold;
        _gold = gold;
        if (onChangeGoldAction != null)
        {
            onChangeGoldAction(startValue, gold);
        }

        if (autoSave)
            Save();
    }

    /// <summary>
    /// Daily always counts as last. Default asks the class entry. Extra compares the company's
    /// total mission count with the mission's idInExtraCompany. Lookups use the static
    /// CarClassMission and LocationMission.
    /// </summary>
    public bool IsLastMission(int currentMissionId, CarClassEnum carClass)
    {
        var location = PlayerData.LocationMission;
        
        switch (companyType)
        {
            case CompanyType.Daily:
                return true;
            case CompanyType.Default:
            default:
                var missionClassCar = GetCurrentMissionClassCarByClass(CarClassMission);
                var mission = GetCurrentMissionInformation(CarClassMission, currentMissionId, location);
                return missionClassCar.IsLastMission(mission);
            case CompanyType.Extra:
                var missionsConfig = GetCurrentMissionsConfig();
                var missionInformation = GetCurrentMissionInformation(CarClassMission, currentMissionId, location);
                return missionsConfig.GetAllMissionsCount() <= missionInformation.idInExtraCompany;
        }
    }

    /// <summary>
    /// FinishedMission holds how many missions in the class are done, in order. Finishing index 2
    /// while it is 2 triggers the first-completion checks and sets it to 3. Replaying index 0
    /// leaves it unchanged. The progress entry uses carClass, while the mission lookups use
    /// CarClassMission.
    /// </summary>
    public bool FinishMission(int currentMissionId, CarClassEnum carClass, bool autoSave = true)
    {
        Singleton<AchievementsController>.Instance.Increment(StatisticValues.WinRace, 1);
        var location = PlayerData.LocationMission;
        var missionsProgress = GetCurrentFinishedMissionsByCarClass(carClass);
        var startValue = missionsProgress.FinishedMission;
        var missionsConfig = PlayerData.Instance.GetCurrentMissionsConfig();
        var missionClassCar = GetCurrentMissionClassCarByClass(CarClassMission);
        var currentMission = GetCurrentMissionInformation(CarClassMission, currentMissionId, location);

        int countMissions = 0;
        int currentMissionIdFnished = 0;

        switch (companyType)
        {
            default:
            case CompanyType.Default:
            case CompanyType.Daily:
                countMissions = missionClassCar.MissionsList.Count;
                currentMissionIdFnished = missionClassCar.MissionsList.IndexOf(currentMission);
                break;
            case CompanyType.Extra:
                countMissions = missionsConfig.GetAllMissionsCount();
                // Extra companies number missions by idInExtraCompany, and the 1 subtracted here
                // turns it into a zero-based index.
                currentMissionIdFnished = currentMission.idInExtraCompany-1;
                break;
        }

        CheckAchivementsInCompleteMission(currentMission);

        var finishedMissionId = currentMissionIdFnished + 1;

        if (startValue <= currentMissionIdFnished)
        {
            CheckAchievementsInFirstCompleteMission(missionsProgress, currentMissionIdFnished);
            missionsProgress.FinishedMission = finishedMissionId;
        }

        // When a next index exists, the static selection moves to that mission in the class list
        // and the method returns true. Otherwise it saves and returns false.
        if (finishedMissionId < countMissions)
        {
            PlayerData.MissionLevel = missionClassCar.MissionsList[finishedMissionId].Id;
            PlayerData.LocationMission = missionClassCar.MissionsList[finishedMissionId].NameLocation;
            if (autoSave)
                Save();
            return true;
        }

        if (autoSave)
            Save();
        return false;
    }

    private void CheckAchivementsInCompleteMission(MissionInformation currentMission)
    {
        switch (companyType)
        {
            case CompanyType.Daily:
                // First throws if no random daily mission has this Name. DailyMissionComplete is
                // counted only on the mission's first pass.
                RandomDailyMissions.First(mission => mission.Name == currentMission.Name).IsPassed = true;
                if (!currentMission.isPassedMinmumOneTime)
                    Singleton<AchievementsController>.Instance.Increment(StatisticValues.DailyMissionComplete, 1);
                currentMission.isPassedMinmumOneTime = true;
                break;
            case CompanyType.Default:
            default:
                #region STAR

                // Get3Start is awarded once per mission, the first time all of its conditions are
                // done.
                if (currentMission != null && currentMission.ConditionsMission.Length > 0)
                {
                    if (currentMission.CheckAllConditionsInMissionDone() && !currentMission.isAllConditionsDone)
                    {
                        currentMission.isAllConditionsDone = true;
                        Singleton<AchievementsController>.Instance.Increment(StatisticValues.Get3Start, 1);
                    }
                }


                // GetStarForCondition counts once per condition type across every mission.
                // CompleteMissionWithoutDamage counts on every finish where the damage condition
                // is done.
                foreach (var condition in currentMission.ConditionsMission)
                {
                    if (condition.IsDoneCondition && !IsConditionInComletedYet(condition.TypeConditionMission))
                    {
                        AddConditionToCompletedList(condition.TypeConditionMission);
                        Singleton<AchievementsController>.Instance.Increment(StatisticValues.GetStarForCondition, 1);
                    }

                    if (condition.IsDoneCondition &&
                        condition.TypeConditionMission == ConditionMissionTypeEnum.Condition2_DamageCar)
                    {
                        Singleton<AchievementsController>.Instance.Increment(StatisticValues.CompleteMissionWithoutDamage,
                            1);
                    }
                }

                #endregion

                // On a mission's first pass, it also counts as DailyMissionComplete when any of
                // its dialogs come from giver3.
                if (!currentMission.isPassedMinmumOneTime)
                {
                    if (currentMission.DialogsMissionList.FirstOrDefault(x => x.QuestGiverType == QuestGiverTypeEnum.giver3) != null)
                    {
                        Singleton<AchievementsController>.Instance.Increment(StatisticValues.DailyMissionComplete, 1);
                    }
                }

                currentMission.isPassedMinmumOneTime = true;

                break;

            case CompanyType.Extra:
                break;
        }
    }

    /// <summary>
    /// Called only on a first completion. Each class has its own counter, and SUV index 0 also
    /// completes the tutorial.
    /// </summary>
    private void CheckAchievementsInFirstCompleteMission(ProgressMissions missionsProgress, int currentIndex)
    {
        switch (companyType)
        {
            case CompanyType.Default:
            default:
                if (missionsProgress.CarClass == CarClassEnum.Suv)
                {
                    Singleton<AchievementsController>.Instance.Increment(StatisticValues.MissionSUVComplete, 1);
                    if (currentIndex == 0)
                    {
                        Singleton<AchievementsController>.Instance.Increment(StatisticValues.CompleteTutorial, 1);
                    }
                }
                else if (missionsProgress.CarClass == CarClassEnum.MonsterTruck)
                    Singleton<AchievementsController>.Instance.Increment(StatisticValues.MissionMTComplete, 1);
                else if (missionsProgress.CarClass == CarClassEnum.Truck)
                    Singleton<AchievementsController>.Instance.Increment(StatisticValues.MissionTruckComplete, 1);

                break;

            case CompanyType.Daily:
                break;

            case CompanyType.Extra:
                break;
        }
    }

    /// <summary>
    /// Maps the choice onto the two RCC_Settings flags so that at most one of them is true. Values
    /// outside the three cases throw.
    /// </summary>
    public void SetStereringType(SteeringTypeEnum steeringType)
    {
        SteeringType = steeringType;
        switch (steeringType)
        {
            case SteeringTypeEnum.Arrows:
                RCC_Settings.Instance.useAccelerometerForSteering = false;
                RCC_Settings.Instance.useSteeringWheelForSteering = false;
                break;
            case SteeringTypeEnum.Accelerometer:
                RCC_Settings.Instance.useAccelerometerForSteering = true;
                RCC_Settings.Instance.useSteeringWheelForSteering = false;
                break;
            case SteeringTypeEnum.SteeringWheel:
                RCC_Settings.Instance.useSteeringWheelForSteering = true;
                RCC_Settings.Instance.useAccelerometerForSteering = false;
                break;
            default:
                throw new ArgumentOutOfRangeException("steeringType", steeringType, null);
        }
    }

    /// <summary>
    /// These setters only store the static values and optionally save. Applying them to audio is
    /// left to other code.
    /// </summary>
    public void SetSoundValue(float soundValue, bool autoSave = true)
    {
        SoundValue = soundValue;
        if (autoSave)
            Save();
    }

    public void SetMusicValue(float musicValue, bool autoSave = true)
    {
        MusicValue = musicValue;
        if (autoSave)
            Save();
    }

    public void SetMusicMute(bool musicMute, bool autoSave = true)
    {
        MusicMute = musicMute;
        if (autoSave)
            Save();
    }

    public void SetSoundMute(bool soundMute, bool autoSave = true)
    {
        SoundMute = soundMute;
        if (autoSave) Save();
    }

    /// <summary>
    /// Gives 30 of every card plus gold and oil. Each call saves, so this writes the file once per
    /// card.
    /// </summary>
    public void Test()
    {
        foreach (var card in CardsConfig.CardsList)
        {
            SetCountCard(card.NameCard, 30);
        }

        ChangeGold(10000);
        ChangeOil(10);
    }

    #region Diamond

    public void AddChangeDiamondActoin(Action<int, int> onChangeDiamond)
    {
        onChangeDiamondAction += onChangeDiamond;
    }

    public void RemoveChangeDiamondActoin(Action<int, int> onChangeDiamond)
    {
        onChangeDiamondAction -= onChangeDiamond;
    }

    /// <summary>
    /// Same pattern as BuyForGold. On failure it shows the no-diamonds message instead.
    /// </summary>
    public bool BuyForDiamond(int cost)
    {
        if (_diamond >= cost)
        {
            ChangeDiamond(-cost, true);
            return true;
        }
        else
        {
            var message = MonoSingleton<LocalizationService>.Instance.GetTextByKey("Message.PopupNoDiamonds");
            ShowMessageByScene(message);
            return false;
        }
    }

    private void ShowMessageByScene(string message)
    {
        // In the menu, the message shows as a popup screen. Elsewhere it shows on the game's pause
        // information panel.
        if (Singleton<SceneLoaderController>.Instance.IsMenu)
        {
            MenuController.Instance.GuiController.showScreen<ScreenPopupMenu>(message);
        }
        else
        {
            GameManager.Instance.PausePanelInformation.Show(message);
        }
    }

    /// <summary>
    /// Unlike ChangeGold, no achievement is counted for diamonds.
    /// </summary>
    public void ChangeDiamond(int diamond, bool autoSave = true)
    {
        int startValue = _diamond;
        _diamond = _diamond + diamond;
        if (onChangeDiamondAction != null)
        {
            onChangeDiamondAction(startValue, _diamond);
        }

        if (autoSave)
            Save();
    }

    public void SetDiamond(int diamond, bool autoSave = true)
    {
        int startValue = _diamond;
        _diamond = diamond;
        if (onChangeDiamondAction != null)
        {
            onChangeDiamondAction(startValue, diamond);
        }

        if (autoSave)
            Save();
    }
    #endregion

    #region ExtraLogicMonetization

    /// <summary>
    /// Set by CheckCarCard and cleared by CheckNewCarAvailable. NewAvailableCar holds the last car
    /// whose card count reached its cost.
    /// </summary>
    private bool _isHaveAvailableCar;
    public static CarInformation NewAvailableCar;

    private void CheckCarCard(CardPlayer playerCard)
    {
        var carInformation = CarInformation.GetCarByCardName(playerCard.NameCard);
        if (carInformation == null) return;
        // With CardCostCar 30, a count of 30 on a car not yet bought sets the flag.
        if (carInformation.CardCostCar > playerCard.CountCard || carInformation.IsBougth) return;

        _isHaveAvailableCar = true;
        NewAvailableCar = carInformation;
    }

    public void CheckNewCarAvailable()
    {
        // The flag is cleared before the checks, so each detection raises the NewCar popup at most
        // once. Nothing is shown if the car was bought in the meantime.
        if (!_isHaveAvailableCar) return;
        _isHaveAvailableCar = false;
        if (NewAvailableCar.IsBougth) return;
        if (ExtraPopupAction != null)
            ExtraPopupAction(ExtraPopupType.NewCar);
    }

    private bool _isHaveAvailableUpgrade;
    private UpgradesInformation _newAvailableUpgrade;

    #endregion


    /// <summary>
    /// Offer counters saved through the Extra*Save fields of SavePlayerData. CheckExtraBonuses
    /// changes them but does not save.
    /// </summary>
    public static int ExtraCountBonusGivePlayer;
    public static int ExtraCountMissionCompleteOneAttempt;
    public static bool ExtraIsGetRateUs;
    public static bool ExtraIsLikePlayer;
    public static bool ExtraDisplayFirstUpgrade;
    public static int ExtraCountMissionFailed;
    public static int ExtraCountMissionWin;
    public static int ExtraCountСonsistentlyMissionFailed;

    /// <summary>
    /// Handlers receive which offer popup to show. Every popup path here checks for null before
    /// raising it.
    /// </summary>
    public Action<ExtraPopupType> ExtraPopupAction;

    public bool isDLC;


    /// <summary>
    /// On a win, every seventh win raises LikeUs at once until ExtraIsLikePlayer is set. Otherwise,
    /// with no current failure run and more than 5 wins since the last mark, a Bonus follows 0.5
    /// later. From the start, the first failure shows StarterPack. The second gives two in a row,
    /// so UpgradeYourCar shows. The third brings the total to 3, so StarterPack shows again and the
    /// total resets.
    /// </summary>
    public void CheckExtraBonuses(bool isSuccessMission)
    {
        if (isSuccessMission)
        {
            ExtraCountMissionWin++;
            if (!ExtraIsLikePlayer && ExtraCountMissionWin % 7 == 0)
            {
                CheckExtraBonuses(ExtraPopupType.LikeUs);
                PlayerData.ExtraCountСonsistentlyMissionFailed = 0;
                return;
            }

            if (PlayerData.ExtraCountСonsistentlyMissionFailed == 0 &&
                ExtraCountMissionWin - ExtraCountMissionCompleteOneAttempt > 5)
            {
                // Records the win count at which the bonus was offered. The next bonus needs more
                // than 5 further wins, e.g. a mark of 6 allows the next bonus at 12.
                ExtraCountMissionCompleteOneAttempt = ExtraCountMissionWin;
                if (ExtraPopupAction != null)
                    Invoker.InvokeDelayed(InvokedShowBonus, 0.5f);
            }

            PlayerData.ExtraCountСonsistentlyMissionFailed = 0;
        }
        else
        {
            ExtraCountMissionFailed++;
            PlayerData.ExtraCountСonsistentlyMissionFailed++;
            if (!PlayerData.ExtraDisplayFirstUpgrade)
            {
                if (ExtraPopupAction != null)
                    Invoker.InvokeDelayed(InvokedShowStartPack, 0.5f);
                PlayerData.ExtraDisplayFirstUpgrade = true;
                return;
            }

            if (ExtraCountСonsistentlyMissionFailed >= 2)
            {
                if (ExtraPopupAction != null)
                    Invoker.InvokeDelayed(InvokedShowUpgradeYourCar, 0.5f);
                PlayerData.ExtraCountСonsistentlyMissionFailed = 0;
                return;
            }

            if (ExtraCountMissionFailed >= 3)
            {
                if (ExtraPopupAction != null)
                    Invoker.InvokeDelayed(InvokedShowStartPack, 0.5f);
                PlayerData.ExtraCountMissionFailed = 0;
            }
        }
    }

    /// <summary>
    /// Runs after the 0.5 delay and raises the popup type named in the method.
    /// </summary>
    private void InvokedShowStartPack()
    {
        ExtraPopupAction(ExtraPopupType.StarterPack);
    }

    private void InvokedShowUpgradeYourCar()
    {
        ExtraPopupAction(ExtraPopupType.UpgradeYourCar);
    }

    private void InvokedShowBonus()
    {
        ExtraPopupAction(ExtraPopupType.Bonus);
    }

    /// <summary>
    /// Raises the given popup at once when a handler is subscribed, with no counters or delay.
    /// </summary>
    public void CheckExtraBonuses(ExtraPopupType typeExtraPopup)
    {
        if (ExtraPopupAction != null)
            ExtraPopupAction(typeExtraPopup);
    }
}
