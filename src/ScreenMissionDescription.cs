/*
 * Shows the selected mission before a race: location name and images, mission name and
 * description, gold and box rewards and, when the mission has real conditions, their stars and the
 * bonus box. Everything is looked up again on each enable from PlayerData's current location, car
 * class and mission level. OnEnable also records whether the current car is damaged or overheated.
 * The start button reads those flags to choose between the car damaged screen and the booster
 * shop. The back button either restores the previous menu screen or leaves the game scene through
 * GameManager.
 */
using System;
using System.Linq;
using GM.Localization;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ScreenMissionDescription : MenuWithShortTopPanel
{
    /************************************ Main **********************************/

    #region Main Description

    [Header("Main")]
    [SerializeField] private Button _loadLevelButton;
    [SerializeField] private Text _levelButtonNameText;
    [SerializeField] private string _keyLevelButtonNameLocalization;
    [SerializeField] private Button _backButton;

    #endregion

    /************************ Mission Description *************************/

    #region Mission Description

    [Header("Mission Description")]
    [SerializeField] private Text _nameLocationText;
    [SerializeField] private Text _nameMissionText;
    [SerializeField] private Text _descriptionMissionText;
    [SerializeField] private Text _missionRewardText;
    [SerializeField] private Text _rewardText;
    [SerializeField] private Text _rewardBoxText;
    [SerializeField] private string _keyMissionRewardLocalization;
    [SerializeField] private GameObject _panelGoldReward;
    [SerializeField] private GameObject _panelBoxReward;

    #endregion

    /************************ Mission Condition ************************/

    #region Mission Condition

    [Header("Mission Condition")]
    [SerializeField] private GameObject _condtionPanel;
    [SerializeField]
    private ScreenMissionDescriptionCondition[] conditionsDescriptions;

    #endregion

    /************************* Mission Bonus *******************/

    #region Mission Bonus

    [Header("Bonus Reward")]
    [SerializeField] private GameObject _bonusPanel;
    [SerializeField] private Text _bonusRewardText;
    [SerializeField] private string _keyBonusRewardLocalization;
    [SerializeField] private Text _bonusNameText;
    [SerializeField] private Image _bonusImage;

    #endregion

    /****************************** Image *******************************/

    #region Image

    [Header("Images")]
    [SerializeField] private Image _iconLocationImage;
    [SerializeField] private Image _backLocationImage;

    /// <summary>
    /// Within this screen the value is only written to the log.
    /// </summary>
    [HideInInspector]
    public MissionsConfig missinConfig;

    /// <summary>
    /// Set by FillNextButton on each enable and read by LoadLevel to pick the next screen.
    /// </summary>
    private bool isCarDamaged;
    private bool isCarTemperatureOutOfLimits;

    [SerializeField]
    private string _keyCarDamageLocalization = "Message.CarWracked";

    #endregion

    /// <summary>
    /// The start button and the three static labels are set once here; mission content is filled in
    /// OnEnable instead.
    /// </summary>
    private void Start()
    {
        base.Start();

        _loadLevelButton.onClick.RemoveAllListeners();
        _loadLevelButton.onClick.AddListener(LoadLevel);

        _bonusRewardText.text = LocalizationService.Instance.GetTextByKey(_keyBonusRewardLocalization);
        _levelButtonNameText.text = LocalizationService.Instance.GetTextByKey(_keyLevelButtonNameLocalization);
        _missionRewardText.text = LocalizationService.Instance.GetTextByKey(_keyMissionRewardLocalization);
    }

    private void OnEnable()
    {
        _backButton.onClick.RemoveAllListeners();
        _backButton.onClick.AddListener(() =>
        {
            // In the scene named menu the previous screen is restored; from any other scene
            // GameManager handles going back to the menu.
            if (SceneManager.GetActiveScene().name == "menu")
            {
                _controller.RestoreScreen();
            }
            else
            {
                GameManager.Instance.Menu();
            }
        });

        GetInformationLevel();
        AudioController.Instance.PlayMusic();

        // Runs after the screen is filled so that the damage flags are current before the start
        // button can be pressed.
        FillNextButton();
    }

    /// <summary>
    /// Resolves the map for PlayerData.LocationMission, then its location information by location
    /// type, then the mission by car class, level and location. Each First call throws
    /// InvalidOperationException when nothing matches.
    /// </summary>
    public void GetInformationLevel()
    {
        Debug.Log(missinConfig + " = missionConfig");

        MapConfig informationLocation = PlayerData.MapsConfig.MapsList.First(info => info.Location == PlayerData.LocationMission);

        LocationInformation locationInfo = PlayerData.MapsConfig.LocationInformationsList.First(info => info.LocationType == informationLocation.LocationType);

        MissionInformation infoMission = PlayerData.Instance.GetCurrentMissionInformation(PlayerData.CarClassMission, PlayerData.MissionLevel, PlayerData.LocationMission);

        _nameLocationText.text = LocalizationService.Instance.GetTextByKey(locationInfo.NameLocation);
        _nameMissionText.text = LocalizationService.Instance.GetTextByKey(infoMission.Name);
        _descriptionMissionText.text = LocalizationService.Instance.GetTextByKey(infoMission.DescriptionMission);

        // The gold panel is hidden when the reward is exactly 0, and the box panel is hidden when
        // the box type is None.
        _panelGoldReward.gameObject.SetActive(!(infoMission.GoldReward == 0));
        _panelBoxReward.gameObject.SetActive(!(infoMission.BoxReward == TypeBoxEnum.None));

        if (infoMission.BoxReward != TypeBoxEnum.None)
            _rewardBoxText.text = LocalizationService.Instance.GetTextByKey(PlayerData.BoxsConfig.BoxsList.First(box => box.TypeBox == infoMission.BoxReward).NameBox);

        _rewardText.text = infoMission.GoldReward.ToString();

        // All returns true for an empty array, so a mission without conditions also hides both the
        // condition and bonus panels.
        if (infoMission.ConditionsMission.All(condition => condition.TypeConditionMission == ConditionMissionTypeEnum.Condition0_None))
        {
            _condtionPanel.gameObject.SetActive(false);
            _bonusPanel.gameObject.SetActive(false);
        }
        else
        {
            _condtionPanel.gameObject.SetActive(true);
            _bonusPanel.gameObject.SetActive(true);

            // Stars light only if the mission itself counts as completed, and how that is judged
            // depends on the company type.
            bool isTargetComplete = false;
            switch( PlayerData.Instance.companyType) 
            {
                case CompanyType.Default:
                default:
                    // For example, with 3 finished missions and MissionLevel 2 the mission counts
                    // as complete; with MissionLevel 3 it does not.
                    isTargetComplete = PlayerData.Instance.GetCurrentFinishedMissionsByCarClass(PlayerData.CarClassMission).FinishedMission > PlayerData.MissionLevel;
                    break;
                case CompanyType.Daily:
                    isTargetComplete = infoMission.IsPassed;
                    break;
                case CompanyType.Extra:
                    // Extra companies compare against the mission's position inside the company
                    // instead of the campaign level.
                    isTargetComplete = PlayerData.Instance.GetCurrentFinishedMissionsByCarClass(PlayerData.CarClassMission).FinishedMission > infoMission.idInExtraCompany;
                    break;
            }

            for ( int id = 0; id < infoMission.ConditionsMission.Length; id ++)
            {
                // Conditions beyond the number of description slots are not shown; an error is
                // logged for each of them.
                if( conditionsDescriptions.Length > id)
                {
                    var condition = infoMission.ConditionsMission[id];
                    conditionsDescriptions[id].SetText(GetConditionMissionName(condition.TypeConditionMission));
                    // A star needs both the condition's own done flag and the mission completion.
                    conditionsDescriptions[id].SetStarActive(condition.IsDoneCondition && isTargetComplete);
                }
                else
                {
                    Debug.LogErrorFormat("ScreenMissionDescription error in condition description. Try add condition with id = {0}, but max = {1}", id, conditionsDescriptions.Length - 1);
                }
            }

            Box bonusRewardInformation = PlayerData.BoxsConfig.BoxsList.First(box => box.TypeBox == infoMission.BonusBox);

            _bonusImage.sprite = bonusRewardInformation.ImageBoxSprite;
            _bonusNameText.text = LocalizationService.Instance.GetTextByKey(bonusRewardInformation.NameBox);
        }

        _iconLocationImage.sprite = locationInfo.IconLocationSprite;

        _backLocationImage.sprite = locationInfo.BackLocationSprite;
    }

    /// <summary>
    /// Timer and hard timer conditions get the current mission's time appended as minutes and
    /// seconds.
    /// </summary>
    private string GetConditionMissionName(ConditionMissionTypeEnum typeCondition)
    {
        ConditionMission conditionMission = PlayerData.ConditionMissionsConfig.ConditionMissionsList.First(conditions => conditions.ConditionMissionType == typeCondition);

        string conditionMissionName = conditionMission == null ? string.Empty : LocalizationService.Instance.GetTextByKey(conditionMission.NameConditionMission);
        if (typeCondition == ConditionMissionTypeEnum.Condition1_Timer || typeCondition == ConditionMissionTypeEnum.Condition5_HardTimer)
        {
            MissionInformation infoMission = PlayerData.Instance.GetCurrentMissionInformation(PlayerData.CarClassMission, PlayerData.MissionLevel, PlayerData.LocationMission);
            TimeSpan ts = TimeSpan.FromSeconds(infoMission.Time);
            // For example, a Time of 125 appends " 02:05".
            string timeString = string.Format(" {0:D2}:{1:D2}", ts.Minutes, ts.Seconds);
            conditionMissionName += timeString;
        }

        return conditionMissionName;
    }

    /// <summary>
    /// A damaged or overheated car goes to the car damaged screen; any other car goes to the
    /// booster shop.
    /// </summary>
    public void LoadLevel()
    {
        AudioController.Instance.PlayTap();

        if(isCarDamaged || isCarTemperatureOutOfLimits)
        { 
            _controller.showScreen<ScreenCarDamaged>(false);
        }
        else
        {
            _controller.showScreen<ScreenBoosterShop>(false);
        }
    }

    private void FillNextButton()
    {
        float maxDamage = PlayerData.CarInformation.FindMaxDamagePart(PlayerData.CarInformation.CurrentCar.CarType);
        // Any part with damage of 1 or more counts as damaged here.
        isCarDamaged = maxDamage >= 1;
        isCarTemperatureOutOfLimits = PlayerData.CarInformation.CurrentCar.isTemperatureOutOfLimits;
    }
}
