/*
 * One entry in the regular or extra missions list. GetInformationLevel stores the owning
 * ScreenMissions, the mission id, location and car class, fills the visuals and calls
 * UnlockMission, which locks buttons whose position in the owner's list is past the
 * finished-mission count. OpenLevel, bound in Start, writes the selection into PlayerData and
 * opens the mission description screen, after a cargo check that applies to the Default company
 * type only.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

public class SelectLevelButton : MonoBehaviour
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
    [SerializeField] private string _keyStatusMissionAvailableLocalization;
    [SerializeField] private string _keyStatusMissionNoAvailableLocalization;
    [SerializeField] private string _keyStatusMissionPassedLocalization;
    [SerializeField] private string _keyBuyCarLocalization;

    [Header("Button")]
    [SerializeField] private Button _startButton;

    private ScreenMissions _screenMissions;
    private int _idMission;
    private LocationEnum _location;
    private float _reward;
    private CarClassEnum _carClassMission;

    [SerializeField]
    private ScreenMissionDescription _screenMissionDescription;

    void Start()
    {
        _startButton.onClick.RemoveAllListeners();
        _startButton.onClick.AddListener(OpenLevel);
        // The serialized reference is replaced here by the screen found through the GUI
        // controller.
        _screenMissionDescription = MenuController.Instance.GuiController.FindScreen<ScreenMissionDescription>().GetComponent<ScreenMissionDescription>();
    }

    private void OpenLevel()
    {
        // The cargo check uses the class already in PlayerData.CarClassMission, not this button's
        // class. FindIndex gives -1 when no Cargo or SoftCargo condition exists, and a cargo
        // mission with a car that cannot deliver returns without opening anything.
        if (PlayerData.Instance.companyType == CompanyType.Default)
        {
            ConditionsMission[] conditionsMissions = PlayerData.MissionsConfig.MissionClassCarList.First(typeMission => typeMission.CarClass == PlayerData.CarClassMission).MissionsList.First(mssions => mssions.Id == _idMission && mssions.NameLocation == _location).ConditionsMission;
            int indexCargoCondition = conditionsMissions.ToList().FindIndex(cond => cond.TypeConditionMission == ConditionMissionTypeEnum.Condition4_Cargo || cond.TypeConditionMission == ConditionMissionTypeEnum.Condition9_SoftCargo);
            if (indexCargoCondition != -1 && PlayerData.CarInformation.CheckIsCarCanDelivary(PlayerData.CarClassMission) == false)
            {
                return;
            }
        }

        _screenMissionDescription.missinConfig = PlayerData.MissionsConfig;
        PlayerData.MissionLevel = _idMission;
        PlayerData.LocationMission = _location;

        // For Extra the button's class is assigned before the description screen is shown; for
        // other company types it is written only after showScreen returns.
        if (PlayerData.Instance.companyType == CompanyType.Extra)
        {
            PlayerData.CarClassMission = _carClassMission;
        }
        Singleton<AudioController>.Instance.PlayTap();
        MenuController.Instance.GuiController.showScreen<ScreenMissionDescription>(false);
        PlayerData.CarClassMission = _carClassMission;
    }

    /// <summary>
    /// The box sprite is looked up only for card rewards, from the first box of the given type; the
    /// reward text and optional gold icon are always shown. UnlockMission runs last because it
    /// needs the _screenMissions set above.
    /// </summary>
    public void GetInformationLevel(ScreenMissions screenMissions, LocationEnum location, Sprite sprite, string locationName, string missionName, int id, float reward, bool isCardReward, Sprite spriteIconLocation, TypeBoxEnum typeBox, CarClassEnum carClassMission)
    {
        _screenMissions = screenMissions;
        _location = location;
        _missionName.text = missionName;
        _imageLevel.sprite = sprite;
        _idMission = id;
        _reward = reward;
        _carClassMission = carClassMission;
        _missionReward.text = _reward.ToString();
        _locationName.text = locationName;
        _iconLocation.sprite = spriteIconLocation;

        if (_cardRewardImage != null)
        {
            _cardRewardImage.gameObject.SetActive(isCardReward);
        }

        if (isCardReward && _cardRewardImage != null)
        {
            _cardRewardImage.sprite = PlayerData.BoxsConfig.BoxsList.First(b => b.TypeBox == typeBox).ImageBoxSprite;
        }

        _missionReward.gameObject.SetActive(true);
        if (_goldRewardImage != null)
        {
            _goldRewardImage.gameObject.SetActive(true);
        }

        UnlockMission();
    }

    public void Test(int number)
    {
        _missionName.text = number.ToString();
    }

    /// <summary>
    /// Precondition: GetInformationLevel has set _screenMissions. IndexOf returns -1 if this button
    /// is not in the owner's list, which counts as unlocked.
    /// </summary>
    public void UnlockMission()
    {
        int indexMission = _screenMissions.SelectLevelButtons.IndexOf(this);
        string statusText = string.Empty;
        int curentMission = 0;
        switch (PlayerData.Instance.companyType)
        {
            case CompanyType.Default:
            default:
                // Default and any unlisted type read the finished count for the current car class;
                // Extra uses the selected company's total finished count.
                curentMission = PlayerData.MissionsConfig.FinishedMissionsList.First(carType => carType.CarClass == PlayerData.CarClassMission).FinishedMission;
                break;
            case CompanyType.Extra:
                curentMission = PlayerData.Instance.selectedCompanyMissionsSettings.missionsConfig.GetAllFinishedMissionsCount();
                break;
        }
        // A button is open when its index is at most the finished count, or when isOpenLevel opens
        // every level. With a count of 3, buttons 0 to 2 read Passed and button 3 reads Available
        // through the override below. Buttons 4 onward are locked, with the NoAvailable text, the
        // lock image and a disabled button.
        bool isLock = !((indexMission <= curentMission) || (PlayerData.Instance.isOpenLevel));
        if (isLock)
        {
            statusText = GM.Localization.MonoSingleton<GM.Localization.LocalizationService>.Instance.GetTextByKey(_keyStatusMissionNoAvailableLocalization);
        }
        else
        {
            statusText = GM.Localization.MonoSingleton<GM.Localization.LocalizationService>.Instance.GetTextByKey(_keyStatusMissionPassedLocalization);
        }

        statusText = indexMission == curentMission ? GM.Localization.MonoSingleton<GM.Localization.LocalizationService>.Instance.GetTextByKey(_keyStatusMissionAvailableLocalization) : statusText;

        _statusMissionText.text = statusText;
        _lockMissionImage.gameObject.SetActive(isLock);
        _startButton.interactable = !isLock;
    }
}
