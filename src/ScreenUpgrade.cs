/*
 * Shows the four upgrade categories of the current car (engine, suspension, buses, racks) with
 * each category's name, current display value and a fill bar, and opens the part dealer screen for
 * a chosen category. Start localizes the static labels and wires the four buttons; OnEnable
 * refreshes the values from PlayerData each time the screen is shown. Values come from two
 * lookups: the car's own upgrade record gives the installed part, and the shared upgrade settings
 * give that part's display value and the category maximum for the car's class.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using GM.Localization;
using System.Linq;

public class ScreenUpgrade : MenuWithTopPanel
{
    [Header("Information Upgrade Stats")]
    [SerializeField] private Text _engineInformationStatText;
    [SerializeField] private Text _suspensionInformationStatText;
    [SerializeField] private Text _busesInformationStatText;
    [SerializeField] private Text _racksInformationStatText;

    [Space]
    [Header("Upgrade Name")]
    [SerializeField] private Text _engineNameText;
    [SerializeField] private Text _suspensionNameText;
    [SerializeField] private Text _busesNameText;
    [SerializeField] private Text _racksNameText;
    [SerializeField] private string _keyEngineNameLocalization;
    [SerializeField] private string _keySuspensionNameLocalization;
    [SerializeField] private string _keyBusesNameLocalization;
    [SerializeField] private string _keyRacksNameLocalization;

    [Space]
    [Header("Information Color Uprgade Part")]
    [SerializeField] private Color _useUpdateColor;
    [SerializeField] private Image _engineStatImage;
    [SerializeField] private Image _suspensionStatImage;
    [SerializeField] private Image _busesStatImage;
    [SerializeField] private Image _racksStatImage;

    [Space]
    [Header("Down Panel")]
    [SerializeField] private Button _engineButton;
    [SerializeField] private Button _suspensionButton;
    [SerializeField] private Button _busesButton;
    [SerializeField] private Button _rackButton;
    [SerializeField] private Text _engineButtonNameText;
    [SerializeField] private Text _suspensionButtonNameText;
    [SerializeField] private Text _busesButtonNameText;
    [SerializeField] private Text _rackButtonNameText;
    [SerializeField] private string _keyEngineButtonNameLocalization;
    [SerializeField] private string _keySuspensionButtonNameLocalization;
    [SerializeField] private string _keyBusesButtonNameLocalization;
    [SerializeField] private string _keyRackButtonNameLocalization;

    /// <summary>
    /// On the first activation Unity calls OnEnable before Start, so the localized names set here
    /// replace the names ViewUpgradeValue wrote moments earlier; on later activations only OnEnable
    /// runs and its names stay.
    /// </summary>
    void Start()
    {
        base.Start();
        _engineNameText.text = MonoSingleton<LocalizationService>.Instance.GetTextByKey(_keyEngineNameLocalization);
        _suspensionNameText.text = MonoSingleton<LocalizationService>.Instance.GetTextByKey(_keySuspensionNameLocalization);
        _busesNameText.text = MonoSingleton<LocalizationService>.Instance.GetTextByKey(_keyBusesNameLocalization);
        _racksNameText.text = MonoSingleton<LocalizationService>.Instance.GetTextByKey(_keyRacksNameLocalization);

        _engineButtonNameText.text = MonoSingleton<LocalizationService>.Instance.GetTextByKey(_keyEngineButtonNameLocalization);
        _suspensionButtonNameText.text = MonoSingleton<LocalizationService>.Instance.GetTextByKey(_keySuspensionButtonNameLocalization);
        _busesButtonNameText.text = MonoSingleton<LocalizationService>.Instance.GetTextByKey(_keyBusesButtonNameLocalization);
        _rackButtonNameText.text = MonoSingleton<LocalizationService>.Instance.GetTextByKey(_keyRackButtonNameLocalization);

        // RemoveAllListeners drops listeners added from script before each button gets its single
        // handler; each lambda passes a fixed category to ShowSelectUpgrade.
        _engineButton.onClick.RemoveAllListeners();
        _engineButton.onClick.AddListener(() => { ShowSelectUpgrade(TypeUpgradeEnum.Engine); });

        _suspensionButton.onClick.RemoveAllListeners();
        _suspensionButton.onClick.AddListener(() => { ShowSelectUpgrade(TypeUpgradeEnum.Suspension); });

        _busesButton.onClick.RemoveAllListeners();
        _busesButton.onClick.AddListener(() => { ShowSelectUpgrade(TypeUpgradeEnum.Buses); });

        _rackButton.onClick.RemoveAllListeners();
        _rackButton.onClick.AddListener(() => { ShowSelectUpgrade(TypeUpgradeEnum.Racks); });
    }

    protected override void OnBackButtonClick()
    {
        _controller.showScreen<ScreenGarage>(false);
        Singleton<AudioController>.Instance.PlayTap();
    }

    /// <summary>
    /// Runs on every activation, so the values reflect the PlayerData state each time the screen is
    /// shown.
    /// </summary>
    void OnEnable()
    {
        ViewUpgradeValue();
    }

    private void ViewUpgradeValue()
    {
        _engineNameText.text = ViewNameUpgrade(TypeUpgradeEnum.Engine);
        _suspensionNameText.text = ViewNameUpgrade(TypeUpgradeEnum.Suspension);
        _busesNameText.text = ViewNameUpgrade(TypeUpgradeEnum.Buses);
        _racksNameText.text = ViewNameUpgrade(TypeUpgradeEnum.Racks);

        _engineInformationStatText.text = ViewCurrentUpgradeInformation(TypeUpgradeEnum.Engine).ToString();
        _suspensionInformationStatText.text = ViewCurrentUpgradeInformation(TypeUpgradeEnum.Suspension).ToString();
        _busesInformationStatText.text = ViewCurrentUpgradeInformation(TypeUpgradeEnum.Buses).ToString();
        _racksInformationStatText.text = ViewCurrentUpgradeInformation(TypeUpgradeEnum.Racks).ToString();

        ViewUpdateColorState(TypeUpgradeEnum.Engine, _engineStatImage);
        ViewUpdateColorState(TypeUpgradeEnum.Suspension, _suspensionStatImage);
        ViewUpdateColorState(TypeUpgradeEnum.Buses, _busesStatImage);
        ViewUpdateColorState(TypeUpgradeEnum.Racks, _racksStatImage);
    }

    /// <summary>
    /// Finds the category's entry in the upgrade settings and returns its name key translated;
    /// First throws InvalidOperationException if the category has no entry.
    /// </summary>
    private string ViewNameUpgrade(TypeUpgradeEnum typeUpgrade)
    {
        string nameUpgrade = PlayerData.SettingUpgrades.SettingUpgrades.First(upgrade => upgrade.TypeUpgrade == typeUpgrade).NameUpgrade;
        return MonoSingleton<LocalizationService>.Instance.GetTextByKey(nameUpgrade);
    }

    /// <summary>
    /// Two-step lookup: first the current car's upgrade record for this category and the part
    /// flagged IsCurrent, then in the settings the same category, the entry for the car's class and
    /// the part with that name, whose DisplayValueUpgrade is returned. Each First throws if nothing
    /// matches, for instance when no part is marked current.
    /// </summary>
    private float ViewCurrentUpgradeInformation(TypeUpgradeEnum typeUpgrade)
    {
        NameUpgradeEnum currentUpdatePart = PlayerData.CarInformation.CurrentCar.InformationCarUpgrades.First(upgrade => upgrade.TypeUpgrade == typeUpgrade).UpgradeParts.First(part => part.IsCurrent).NameUpgrade;
        float upgradeValue = PlayerData.SettingUpgrades.SettingUpgrades.First(upgrade => upgrade.TypeUpgrade == typeUpgrade).UpgradesCarTypeInformationList.First(classCar => classCar.ClassCar == PlayerData.CarInformation.CurrentCar.CarClass).UpgradeInformationsList.First(part => part.NameUpgrade == currentUpdatePart).DisplayValueUpgrade;
        return upgradeValue;
    }

    /// <summary>
    /// The bar shows the current value as a fraction of the class maximum for this category: a
    /// value of 30 with MaxValue 120 gives fillAmount 0.25. Unity clamps fillAmount to 0..1, so a
    /// value above the maximum shows a full bar.
    /// </summary>
    private void ViewUpdateColorState(TypeUpgradeEnum typeUpgrade, Image stateImage)
    {
        float maxValues = PlayerData.SettingUpgrades.SettingUpgrades.First(upgrade => upgrade.TypeUpgrade == typeUpgrade).UpgradesCarTypeInformationList.First(typeCar => typeCar.ClassCar == PlayerData.CarInformation.CurrentCar.CarClass).MaxValue;
        stateImage.color = _useUpdateColor;
        stateImage.fillAmount = ViewCurrentUpgradeInformation(typeUpgrade) / maxValues;
    }

    /// <summary>
    /// The category is stored on MenuController first, so it is already set when
    /// ScreenDealerPartCar is shown.
    /// </summary>
    private void ShowSelectUpgrade(TypeUpgradeEnum type)
    {
        Singleton<AudioController>.Instance.PlayTap();
        MenuController.Instance.TypeUpgrade = type;
        _controller.showScreen<ScreenDealerPartCar>(false);
    }
}
