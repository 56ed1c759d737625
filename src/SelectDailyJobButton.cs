/*
 * One entry in the daily missions list. GetInformationLevel stores the mission's id, location and
 * car class and fills the texts and images, then UnlockMission sets the status text and whether
 * the start button works. Pressing start runs OpenLevel, which maps the mission's car class and
 * checks that the player's car fits the class and, for cargo missions, can deliver. Only then does
 * it write the mission selection into PlayerData with the Daily company type and open the mission
 * description screen.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using DG.Tweening;

public class SelectDailyJobButton : MonoBehaviour
{
    [Header("Image")]
    [SerializeField] private Image _imageLevel;
    [SerializeField] private Image _lockMissionImage;
    [SerializeField] private Image _goldRewardImage;
    [SerializeField] private Image _cardRewardImage;
    [SerializeField] private Image _iconLocation;

    [Header("Text")]
    [SerializeField] private Text _locationName;
    [SerializeField] private Text _missionName;
    [SerializeField] private Text _missionReward;
    [SerializeField] private Text _statusMissionText;
    [SerializeField] private Text _messageCarTypeText;
    [SerializeField] private Text _carTypeText;
    [SerializeField] private string _keyStatusMissionAvailableLocalization;
    [SerializeField] private string _keyStatusMissionNoAvailableLocalization;
    [SerializeField] private string _keyStatusMissionPassedLocalization;
    [SerializeField] private string _keyMessageCarTypeLocalization;

    [Header("Button")]
    [SerializeField] private Button _startButton;

    private ScreenDailyMissions _screenDailyMissions;
    private int _idMission;
    private LocationEnum _location;
    private float _reward;
    private bool _isPassed;
    private bool _passedMissionByAllStars;
    private CarClassEnum _carClass;

    ScreenMissionDescription _screenMissionDescription;

    [Header("For Debug")]
    [SerializeField]
    GameObject debugIdPanelGO;
    [SerializeField]
    Text debugIdText;

    /// <summary>
    /// The description screen is looked up once here and reused by OpenLevel; the debug id panel is
    /// visible only when PlayerData enables debug functions.
    /// </summary>
    void Start()
    {
        _startButton.onClick.RemoveAllListeners();
        _startButton.onClick.AddListener(OpenLevel);

        _messageCarTypeText.text = GM.Localization.MonoSingleton<GM.Localization.LocalizationService>.Instance.GetTextByKey(_keyMessageCarTypeLocalization);

        _screenMissionDescription = MenuController.Instance.GuiController.FindScreen<ScreenMissionDescription>().GetComponent<ScreenMissionDescription>();
        debugIdPanelGO.SetActive(PlayerData.IsNeedDebugFunsctions);
    }

    private void OpenLevel()
    {
        // Special missions are played with the Truck class; any enum value not listed leaves
        // PlayerData.CarClassMission as it was.
        switch (_carClass)
        {
            case CarClassEnum.Suv:
                PlayerData.CarClassMission = CarClassEnum.Suv;
                break;
            case CarClassEnum.MonsterTruck:
                PlayerData.CarClassMission = CarClassEnum.MonsterTruck;
                break;
            case CarClassEnum.Truck:
                PlayerData.CarClassMission = CarClassEnum.Truck;
                break;
            case CarClassEnum.Special:
                PlayerData.CarClassMission = CarClassEnum.Truck;
                break;
            case CarClassEnum.Any:
                PlayerData.CarClassMission = CarClassEnum.Any;
                break;
        }

        // Both checks return silently, leaving the mission selection untouched and no screen
        // opened.
        if (PlayerData.CarInformation.CheckIsCarCompareCompany(PlayerData.CarClassMission) == false)
        {
            return;
        }

        // The mission is looked up in the daily config by the mapped class, then by id and
        // location together; FindIndex yields -1 when no Cargo or SoftCargo condition exists, so
        // only cargo missions require CheckIsCarCanDelivary.
        ConditionsMission[] conditionsMissions = PlayerData.DailyMissionsConfig.MissionClassCarList.First(typeMission => typeMission.CarClass == PlayerData.CarClassMission).MissionsList.First(mssions => mssions.Id == _idMission && mssions.NameLocation == _location).ConditionsMission;
        int indexCargoCondition = conditionsMissions.ToList().FindIndex(cond => cond.TypeConditionMission == ConditionMissionTypeEnum.Condition4_Cargo || cond.TypeConditionMission == ConditionMissionTypeEnum.Condition9_SoftCargo);
        if (indexCargoCondition != -1 && PlayerData.CarInformation.CheckIsCarCanDelivary(PlayerData.CarClassMission) == false)
        {
            return;
        }

        // The selection is written to PlayerData before the description screen is shown, so the
        // screen opens with this mission's config, id, location and Daily type already set.
        _screenMissionDescription.missinConfig = PlayerData.DailyMissionsConfig;
        PlayerData.MissionLevel = _idMission;
        PlayerData.LocationMission = _location;
        PlayerData.Instance.companyType = CompanyType.Daily;
        Singleton<AudioController>.Instance.PlayTap();
        MenuController.Instance.GuiController.showScreen<ScreenMissionDescription>(false);
    }

    /// <summary>
    /// Must run before the button is used, since OpenLevel relies on the id, location and class
    /// stored here. The card reward image is optional and is only updated when assigned.
    /// </summary>
    public void GetInformationLevel(LocationEnum location, Sprite sprite, string locationName, string missionName, int id, float reward, bool isCardReward, Sprite spriteIconLocation, string carType, bool isPassed, Sprite spriteBox, bool isPassedMissionByAllStars, CarClassEnum carClass, int idOfTitleKey)
    {
        _location = location;
        _missionName.text = missionName;
        _imageLevel.sprite = sprite;
        _idMission = id;
        _reward = reward;
        _missionReward.text = _reward.ToString();
        _locationName.text = locationName;
        _iconLocation.sprite = spriteIconLocation;
        _carTypeText.text = carType;
        _isPassed = isPassed;
        _passedMissionByAllStars = isPassedMissionByAllStars;
        _carClass = carClass;

        if (_cardRewardImage != null)
        {
            _cardRewardImage.sprite = spriteBox;
            _cardRewardImage.gameObject.SetActive(isCardReward);
        }
        UnlockMission();

        // debug
        debugIdText.text = idOfTitleKey.ToString();
    }

    public void Test(int number)
    {
        _missionName.text = number.ToString();
    }

    /// <summary>
    /// Status reads Passed or Available; there is no locked state here. The button is disabled only
    /// when the mission is both passed and passed with all stars, so a passed mission without all
    /// stars stays playable.
    /// </summary>
    public void UnlockMission()
    {
        string statusText = string.Empty;
        if (_isPassed)
        {
            statusText = GM.Localization.MonoSingleton<GM.Localization.LocalizationService>.Instance.GetTextByKey(_keyStatusMissionPassedLocalization);
        }
        else
        {
            statusText = GM.Localization.MonoSingleton<GM.Localization.LocalizationService>.Instance.GetTextByKey(_keyStatusMissionAvailableLocalization);
        }
        _statusMissionText.text = statusText;
        _startButton.interactable = !((_isPassed) && (_passedMissionByAllStars));
    }
}
