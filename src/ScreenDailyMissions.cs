/*
 * Runs the daily missions screen. Each time it is enabled, it reloads the saved mission set if
 * less than 24 hours have passed since that set was generated; otherwise it builds a fresh set
 * from the per-car-class config. It then creates one button per mission. Generating a fresh set
 * also resets mission progress in the config, sets a persisted reward flag, schedules a repeating
 * local notification and stores the set with a timestamp in PlayerData. The gold box button is
 * enabled only when every mission counts as passed, the box has not been opened while the screen
 * is shown, and the flag is present; Update redraws the countdown every frame.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GM.Localization;
using UnityEngine;
using UnityEngine.UI;

public class ScreenDailyMissions : MenuWithTopPanel
{
    [Header("Main")]
    [SerializeField]
    private SelectDailyJobButton _levelButtonPrefab;

    [SerializeField]
    private Transform _levelButtonParent;

    [SerializeField]
    private ScrollRect scrollRect;

    [Header("Left Menu")]
    [SerializeField]
    private GameObject _dailyJobTimer;

    [SerializeField]
    private GameObject _completeTask;

    [SerializeField]
    private Text _timeHourCount;

    [SerializeField]
    private Text _hourText;

    [SerializeField]
    private Text _timeMinutesCount;

    [SerializeField]
    private Text _minutesText;

    [SerializeField]
    private Text _messageCompleteText;

    [Header("LootBox")]
    [SerializeField]
    private Button _openBoxeButton;

    [SerializeField]
    private Text _openBoxeText;

    [Header("Key")]
    [SerializeField]
    private string _keyHourLocalization;

    [SerializeField]
    private string _keyMinutesLocalization;

    [SerializeField]
    private string _keyMessageCompleteLocalization;

    [SerializeField]
    private string _keyOpenBoxeLocalization;

    [Header("Notifications")]
    [SerializeField]
    private string _keyDailyQuestsNewMessage;

    /// <summary>
    /// CheckPassedMissionByAllStars overwrites this for each mission in turn, so after the button
    /// loop it holds the result for the last mission built. OnEnable seeds it with true, which is
    /// what remains when the list is empty.
    /// </summary>
    private bool _passedMissionsByAllStars;

    private bool _isActiveOpenBoxButton;

    /// <summary>
    /// Stays true after the box is opened until IsPassedMissionAllStars finds the missions
    /// incomplete, which keeps the button disabled in between.
    /// </summary>
    private bool _isOpenBox;

    private int _countPassedMission;

    private ScreenOpenBox _screenOpenBox;

    private const int TimeCheck = 24;

    private string _keyCarType = string.Empty;

    private bool isCanGetDailyReward;

    private List<MissionInformation> _randomMissionList = new List<MissionInformation>();

    private readonly List<SelectDailyJobButton> _selectLevelButtons = new List<SelectDailyJobButton>();

    private readonly List<MissionInformation> _newMissionsList = new List<MissionInformation>();

    /// <summary>
    /// Twenty-four hours. The saved set is reused while the time elapsed since generation is below
    /// this, and Timer counts down from it.
    /// </summary>
    private readonly TimeSpan _endTime = new TimeSpan(0, TimeCheck, 0, 0);

    #region Properties

    public List<SelectDailyJobButton> SelectLevelButtons { get { return _selectLevelButtons; } }

    #endregion

    #region Unity Messages

    void Start()
    {
        base.Start();

        _hourText.text = MonoSingleton<LocalizationService>.Instance.GetTextByKey(_keyHourLocalization);
        _minutesText.text = MonoSingleton<LocalizationService>.Instance.GetTextByKey(_keyMinutesLocalization);
        _openBoxeText.text = MonoSingleton<LocalizationService>.Instance.GetTextByKey(_keyOpenBoxeLocalization);
        _messageCompleteText.text = MonoSingleton<LocalizationService>.Instance.GetTextByKey(_keyMessageCompleteLocalization);
        _openBoxeButton.onClick.RemoveAllListeners();
        // The click opens a gold box and then deletes the persisted flag. The button therefore
        // stays disabled for the rest of this mission cycle, even across restarts, until a new set
        // is generated.
        _openBoxeButton.onClick.AddListener(() =>
        {
            OpenGoldBox();
            AudioController.Instance.PlayOpenBox();
            SetCanGetDailyReward(false);
        });
        // Cached here so that OpenGoldBox can hand the box type to the open-box screen.
        _screenOpenBox = _controller.FindScreen<ScreenOpenBox>().GetComponent<ScreenOpenBox>();
    }

    /// <summary>
    /// The presence of this PlayerPrefs key, not its value, means the box reward can still be
    /// claimed. The key is set when a new mission set is generated and deleted when the box is
    /// opened.
    /// </summary>
    private string dailyMissionRewardKey = "ScreenDailyMissions.dailyMissionRewardKey";
    private void SetCanGetDailyReward(bool value)
    {
        isCanGetDailyReward = value;
        if (value)
        {
            PlayerPrefs.SetInt(dailyMissionRewardKey, 1);
        }
        else
        {
            PlayerPrefs.DeleteKey(dailyMissionRewardKey);
        }
    }
    private bool IsCanGetDailyReward()
    {
        return PlayerPrefs.HasKey(dailyMissionRewardKey);
    }

    /// <summary>
    /// Order matters: building the buttons fills _randomMissionList and updates
    /// _passedMissionsByAllStars, and the box button check then reads both.
    /// </summary>
    void OnEnable()
    {
        _passedMissionsByAllStars = true;
        CreateButtonLevel();
        IsPassedMissionAllStars();
    }

    /// <summary>
    /// DestroyImmediate removes the buttons at once, so the next OnEnable starts from an empty
    /// parent and list instead of adding a second set.
    /// </summary>
    void OnDisable()
    {
        for (int i = 0; i < _selectLevelButtons.Count; i++)
        {
            DestroyImmediate(_selectLevelButtons[i].gameObject);
        }

        _selectLevelButtons.Clear();
    }

    void Update()
    {
        Timer();
    }

    #endregion

    #region Private Methods

    private void OpenGoldBox()
    {
        // Marking the box as opened first makes the check below disable the button whatever the
        // flag says; the click handler deletes the flag only afterwards.
        _isOpenBox = true;
        _screenOpenBox.OpenBox(TypeBoxEnum.BoxGold);
        IsPassedMissionAllStars();
    }

    private void IsPassedMissionAllStars()
    {
        // With an empty list the comparison is 0 == 0, so the button state then depends only on
        // the other conditions.
        if (_passedMissionsByAllStars && CheckPassedMission() == _randomMissionList.Count)
        {
            _isActiveOpenBoxButton = true;
        }
        else
        {
            _isActiveOpenBoxButton = false;
            _isOpenBox = false;
        }

        if (!_isOpenBox && _isActiveOpenBoxButton && IsCanGetDailyReward())
        {
            _openBoxeButton.interactable = true;
        }
        else
        {
            _openBoxeButton.interactable = false;
        }
    }

    /// <summary>
    /// Resets progress on this class's config missions, stamps each one with the class and appends
    /// it to the candidate pool. First throws when the config has no entry for the class.
    /// </summary>
    private void AddDailyMission(CarClassEnum carType)
    {
        ClearDailyMission(carType);
        List<MissionInformation> classMissionList =
            PlayerData.DailyMissionsConfig.MissionClassCarList.First(missions => missions.CarClass == carType).MissionsList;

        if (!PlayerData.Instance.isOpenLevel)
        {
            foreach (var mission in classMissionList)
            {
                mission.missionCarClass = carType;
                _newMissionsList.Add(mission);
            }
        }
        else
        {
            foreach (var mission in classMissionList)
            {
                mission.missionCarClass = carType;
                _newMissionsList.Add(mission);
            }
        }
    }

    private void ClearRandomDailyMission()
    {
        _randomMissionList.Clear();
    }

    /// <summary>
    /// The pool is filled with SUV, monster truck, truck and then any-class missions. It is rebuilt
    /// from scratch so that entries from the previous generation do not pile up.
    /// </summary>
    private void CreateRandomDailyMission()
    {
        ClearRandomDailyMission();
        _newMissionsList.Clear();
        AddDailyMission(CarClassEnum.Suv);
        AddDailyMission(CarClassEnum.MonsterTruck);
        AddDailyMission(CarClassEnum.Truck);
        AddDailyMission(CarClassEnum.Any);
        CreateRandomMissions();
    }

    #region Level

    private void CreateButtonLevel()
    {
        // Example: a set generated 20 hours ago is copied back into the list with its progress
        // kept. After 25 hours a new set is made and the reward flag is set again.
        if (CheckTime() < _endTime)
        {
            _randomMissionList = PlayerData.RandomDailyMissions.ToList();
        }
        else
        {
            CreateRandomDailyMission();
            SetCanGetDailyReward(true);
        }

        // One-based position of the mission, passed to each button.
        var index = 1;
        foreach (var randomMission in _randomMissionList)
        {
            var currentLevel = Instantiate(_levelButtonPrefab);
            currentLevel.GetComponent<Transform>().SetParent(_levelButtonParent);
            _selectLevelButtons.Add(currentLevel);
            currentLevel.transform.localScale = Vector3.one;

            // Two lookups: first the map entry for the mission's location, then the location info
            // for that map's type, which supplies the sprites and localized name. Either First
            // throws if nothing matches.
            var informationLocation =
            PlayerData.MapsConfig.MapsList.First(info => info.Location == randomMission.NameLocation);
            var locationInformation =
                PlayerData.MapsConfig.LocationInformationsList.First(info => info.LocationType == informationLocation.LocationType);

            var image = locationInformation.DailyLocationSprite;

            var isBonusBox = randomMission.BonusBox != TypeBoxEnum.None;
            var isPassed = randomMission.IsPassed;
            var reward = randomMission.GoldReward;
            var locationName = MonoSingleton<LocalizationService>.Instance.GetTextByKey(locationInformation.NameLocation);
            var iconShowed = locationInformation.IconLocationSprite;

            _keyCarType = PlayerData.CarInformation.carMessages.GetLocalizedCarClassText(randomMission.missionCarClass);
            // Must run before GetInformationLevel so that the button receives this mission's
            // all-conditions result.
            CheckPassedMissionByAllStars(randomMission);
            Sprite sprite = null;
            {
                // When no box config matches the mission's BonusBox, First throws, the exception
                // is swallowed and the button gets a null sprite.
                try
                {
                    sprite = PlayerData.BoxsConfig.BoxsList.First(info => info.TypeBox == randomMission.BonusBox).ImageBoxSprite;
                }
                catch (Exception)
                {
                }
            }

            currentLevel.GetInformationLevel(informationLocation.Location, image, locationName,
                MonoSingleton<LocalizationService>.Instance.GetTextByKey(randomMission.Name), randomMission.Id, reward, isBonusBox,
                iconShowed, _keyCarType, isPassed, sprite, _passedMissionsByAllStars, randomMission.missionCarClass, index);
            index++;
        }
    }

    private void CreateRandomMissions()
    {
        // With fewer than three candidates the method returns before saving, so no timestamp is
        // stored and the next enable tries to generate again.
        if (_newMissionsList.Count < 3)
        {
            Debug.LogError($"Ошибка. Необходимо заполнить DailyMissionsConfig");
            return;
        }

        if (!PlayerData.Instance.isOpenLevel)
        {
            // Keeps drawing until three distinct missions are chosen; the inner loop redraws
            // whenever the pick is already in the list, compared by reference.
            while (_randomMissionList.Count != 3)
            {
                var mission = _newMissionsList[UnityEngine.Random.Range(0, _newMissionsList.Count)];

                while (_randomMissionList.Contains(mission))
                {
                    mission = _newMissionsList[UnityEngine.Random.Range(0, _newMissionsList.Count)];
                }

                _randomMissionList.Add(mission);
            }
        }
        else
        {
            // CreateRandomDailyMission has just cleared the list, so this copies the whole pool in
            // order.
            if (_randomMissionList.Count == 0)
            {
                for (int i = 0; i < _newMissionsList.Count; i++)
                {
                    _randomMissionList.Add(_newMissionsList[i]);
                }
            }
        }

        // The stored id is not used to cancel a single notification; the key's presence triggers
        // ClearNotifications before the new repeating one is scheduled.
        if (PlayerPrefs.HasKey("push1"))
        {
            LocalNotification.ClearNotifications();
        }

        // Interval in milliseconds: 60 × 1000 = 60000 in debug mode, otherwise SECONDS_IN_DAY ×
        // 1000.
        var countDayTime = (PlayerData.IsNeedDebugFunsctions ? 60 : Constants.SECONDS_IN_DAY) * 1000; // 60 sec for testing, 24 h for user

        var notificationId = LocalNotification.SendRepeatingNotification(1, countDayTime, countDayTime, Application.productName, MonoSingleton<LocalizationService>.Instance.GetTextByKey(_keyDailyQuestsNewMessage),
            new Color32(0, 0, 255, 255), true, true, true, "app_icon", null, "default", new LocalNotification.Action[0]);
        PlayerPrefs.SetInt("push1", notificationId);
        PlayerPrefs.Save();

        // Saved together with the current time so that CheckTime measures elapsed time from this
        // generation.
        PlayerData.RandomDailyMissions = _randomMissionList.ToArray();
        PlayerData.Instance.TimeDailyJob = DateTime.Now.ToBinary();
        PlayerData.Instance.Save();
    }

    #endregion

    #region Timer

    /// <summary>
    /// Elapsed time since the stored timestamp. It is negative if the device clock is now earlier
    /// than the stored time, which keeps the saved set in use.
    /// </summary>
    private TimeSpan CheckTime()
    {
        var oldTime = DateTime.FromBinary(PlayerData.Instance.TimeDailyJob);
        return DateTime.Now - oldTime;
    }

    #endregion

    #region Mission

    /// <summary>
    /// A mission counts as passed with all stars only when every one of its conditions is done; a
    /// mission with no conditions counts as true. The result is also written onto the mission for
    /// CheckPassedMission to read.
    /// </summary>
    private void CheckPassedMissionByAllStars(MissionInformation mission)
    {
        _passedMissionsByAllStars = true;

        foreach (var randomCondition in mission.ConditionsMission)
        {
            if (!randomCondition.IsDoneCondition)
            {
                _passedMissionsByAllStars = false;
            }
        }

        mission.PassedDailyMissionsByAllStars = _passedMissionsByAllStars;
    }

    /// <summary>
    /// Mutates the shared config objects, so the reset applies to the same instances that are
    /// placed in the pool and saved.
    /// </summary>
    private void ClearDailyMission(CarClassEnum type)
    {
        List<MissionInformation> classMissionList =
            PlayerData.DailyMissionsConfig.MissionClassCarList.First(mission => mission.CarClass == type).MissionsList;

        foreach (var missionInformation in classMissionList)
        {
            missionInformation.IsPassed = false;
            foreach (var conditionsMission in missionInformation.ConditionsMission)
            {
                conditionsMission.IsDoneCondition = false;
            }
        }
    }

    #endregion

    /// <summary>
    /// Counts the missions that are both passed and marked all-stars; IsPassedMissionAllStars
    /// compares this count with the list size.
    /// </summary>
    private int CheckPassedMission()
    {
        _countPassedMission = 0;
        foreach (var mission in _randomMissionList)
        {
            if (mission.IsPassed && mission.PassedDailyMissionsByAllStars)
            {
                _countPassedMission++;
            }
        }

        return _countPassedMission;
    }

    private void Timer()
    {
        // Example: 20 h 30 min elapsed leaves 3 h 30 min, shown as "3" and "30". Once more than 24
        // hours have elapsed the result is negative and the timer stays hidden until the next
        // enable regenerates the set.
        var time = _endTime - CheckTime();

        if (time < TimeSpan.Zero)
        {
            _dailyJobTimer.gameObject.SetActive(false);
        }
        else
        {
            _dailyJobTimer.gameObject.SetActive(true);
            _timeHourCount.text = time.Hours.ToString();
            _timeMinutesCount.text = time.Minutes.ToString();
        }
    }

    #endregion
}
