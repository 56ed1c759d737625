/*
 * Runs a dealer screen where the player browses parts of one upgrade type for the current car. On
 * enable it shows the card count, creates one ButtonUpgradePart for each part that appears both in
 * the upgrade settings for the car's class and in the car's own upgrade record, hands the buttons
 * to SliderMenu, and draws four stat bars. When SliderMenu reports a current content object, its
 * button becomes currentPart, the bars are redrawn with a preview of the gain, and the panel for
 * MenuController.Instance.TypeUpgrade is enlarged. On disable the buttons are destroyed and the
 * panel scales are reset, so each enable starts from a fresh set built from live PlayerData.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using GM.Localization;

public class ScreenDealerPartCar : MenuWithTopPanel
{
    [Header("Count Cards Panel")]
    [SerializeField]
    private Text _yourCardsText;
    [SerializeField]
    private AnimatedScore _countCards;
    [SerializeField] 
    private Image _cardsPartImage;
    [SerializeField] 
    private string _keyYourCardsLocalization;
    
    [Space]
    [Header("Info Parts Panel")]
    [SerializeField]
    private GameObject _engineInformationPanel;
    [SerializeField]
    private GameObject _suspensionInformationPanel;
    [SerializeField]
    private GameObject _busesInformationPanel;
    [SerializeField]
    private GameObject _rackInformationPanel;

    [Space] 
    [Header("Information Part Stats")]
    [SerializeField]
    private Text _engineInformationStatText;
    [SerializeField]
    private Text _suspensionInformationStatText;
    [SerializeField]
    private Text _busesInformationStatText;
    [SerializeField]
    private Text _racksInformationStatText;
    
    [Space] 
    [Header("Information Upgrade Stats")]
    [SerializeField]
    private Text _engineInformationUpgradeText;
    [SerializeField]
    private Text _suspensionInformationUpgradeText;
    [SerializeField]
    private Text _busesInformationUpgradeText;
    [SerializeField]
    private Text _racksInformationUpgradeText;
    
    [Space]
    [Header("Upgrade Name")]
    [SerializeField]
    private Text _engineNameText;
    [SerializeField]
    private Text _suspensionNameText;
    [SerializeField]
    private Text _busesNameText;
    [SerializeField]
    private Text _racksNameText;
    [SerializeField]
    private string _keyEngineNameLocalization;
    [SerializeField]
    private string _keySuspensionNameLocalization;
    [SerializeField]
    private string _keyBusesNameLocalization;
    [SerializeField]
    private string _keyRacksNameLocalization;

    [Space]
    [Header("Information Color Stats Part")]
    [SerializeField]
    private Color _useUpdateColor;
    [SerializeField]
    private Image _engineStatImage;
    [SerializeField]
    private Image _suspensionStatImage;
    [SerializeField]
    private Image _busesStatImage;
    [SerializeField]
    private Image _racksStatImage;

    [Space]
    [Header("Information Color Upgrade Part")]
    [SerializeField]
    private Color _upgradeColor;
    [SerializeField]
    private Image _engineUpgradeStatImage;
    [SerializeField]
    private Image _suspensionUpgradeStatImage;
    [SerializeField]
    private Image _busesUpgradeStatImage;
    [SerializeField]
    private Image _racksUpgradeStatImage;

    [SerializeField] 
    private ButtonUpgradePart _upgradePartButtonPrefab;
    [SerializeField] 
    private Transform _upgradePartButtonParent;

    /// <summary>
    /// Serialized, but filled only by CreatePart and emptied in OnDisable, so it holds exactly the
    /// buttons of the current activation.
    /// </summary>
    [SerializeField] 
    private List<ButtonUpgradePart> _upgradePartButtons = new List<ButtonUpgradePart>();

    /// <summary>
    /// The button last reported by SliderMenu; ViewUpdateColorState previews its values on every
    /// stat bar while it is non-null.
    /// </summary>
    private ButtonUpgradePart currentPart;
    
    /// <summary>
    /// Fetched in Start and, if still null, in CreatePart, because Unity runs OnEnable before Start
    /// on first activation.
    /// </summary>
    private SliderMenu _sliderMenu;

    private void Start()
    {
        base.Start();
        // On first activation these serialized-key texts replace the names that OnEnable's
        // ViewUpgradesValue already wrote; on later enables ViewUpgradesValue's names remain.
        _engineNameText.text = LocalizationService.Instance.GetTextByKey(_keyEngineNameLocalization);
        _suspensionNameText.text = LocalizationService.Instance.GetTextByKey(_keySuspensionNameLocalization);
        _busesNameText.text = LocalizationService.Instance.GetTextByKey(_keyBusesNameLocalization);
        _racksNameText.text = LocalizationService.Instance.GetTextByKey(_keyRacksNameLocalization);
        _yourCardsText.text = LocalizationService.Instance.GetTextByKey(_keyYourCardsLocalization);
        _sliderMenu = GetComponent<SliderMenu>();
    }

    protected override void OnBackButtonClick()
    {
        // Deleting and then recreating the menu car makes the displayed car match the stored data
        // again before returning to ScreenUpgrade.
        MenuController.Instance.DeleteCar();
        MenuController.Instance.CreateCar();
        _controller.showScreen<ScreenUpgrade>(false);
        Singleton<AudioController>.Instance.PlayTap();
    }

    public void UpdateCountCard()
    {
        var nameCard = MenuController.Instance.GetNameCardUpgrade();
        _cardsPartImage.sprite = PlayerData.CardsConfig.GetSpriteCard(nameCard);
        // A player who owns none of this card has no entry, so the animated counter starts from 0
        // instead of dereferencing null.
        var playerCard = PlayerData.Instance.PlayerCardsList.FirstOrDefault(card => card.NameCard == nameCard);
        _countCards.Init(playerCard == null ? 0 : playerCard.CountCard);
    }

    private void OnEnable()
    {
        UpdateCountCard();
        // CreatePart must run before the subscription below: it is where _sliderMenu is fetched on
        // the first enable, and it supplies the buttons that SliderMenu reports.
        CreatePart();
        ViewUpgradesValue();
        _sliderMenu.OnCurrentContentAction += OnCurrentContent;
    }

    private void OnDisable()
    {
        // DestroyImmediate removes the buttons at once, so the Clear below and the next CreatePart
        // never see the old instances.
        for(int i = 0; i < _upgradePartButtons.Count; i++)
            DestroyImmediate(_upgradePartButtons[i].gameObject);
        _upgradePartButtons.Clear();
        _sliderMenu.OnCurrentContentAction -= OnCurrentContent;
        ResetSizeInformationPartPanel();
    }

    private void OnCurrentContent(GameObject part)
    {
        // SliderMenu passes a GameObject; the handler assumes each one carries the
        // ButtonUpgradePart that CreatePart gave it.
        UpdateInformationCurrentPart(part.GetComponent<ButtonUpgradePart>());
    }

    private void UpdateInformationCurrentPart(ButtonUpgradePart currentPart)
    {
        this.currentPart = currentPart;
        ViewUpgradesValue();
        // Sizing follows the screen's upgrade type rather than the selected button, so the same
        // panel is enlarged on every selection.
        SetSizeInformationPartPanel();
    }
    /// <summary>
    /// Создать кнопки покупки улучшений
    /// </summary>
    private void CreatePart()
    {
        // Picks the settings entry for the screen's upgrade type, then the entry for the current
        // car's class; First throws if no class entry matches.
        var upgradeInformation = PlayerData.SettingUpgrades.SettingUpgrades.Find
            (upgrade => upgrade.TypeUpgrade == MenuController.Instance.TypeUpgrade)
            .UpgradesCarTypeInformationList.First(classCar =>
                classCar.ClassCar == PlayerData.CarInformation.CurrentCar.CarClass).UpgradeInformationsList;
        var settingCurrentCar =
            PlayerData.CarInformation.FindInformationUpgradeCar(PlayerData.CarInformation.CurrentCar.CarType, MenuController.Instance.TypeUpgrade);
        // Keeps only parts the car's own record lists as well, in the settings order, so the later
        // First on UpgradeParts always finds a match.
        var result = upgradeInformation.Where(information =>
        {
            return settingCurrentCar.UpgradeParts.FindIndex(part => part.NameUpgrade == information.NameUpgrade) != -1;
        }).ToList();
        foreach (var informationUpgrade in result)
        {
            var button = Instantiate(_upgradePartButtonPrefab);
            // SetParent keeps world scale by default, so the local scale is reset to one just
            // below to keep the prefab size inside the layout.
            button.GetComponent<Transform>().SetParent(_upgradePartButtonParent);
            _upgradePartButtons.Add(button);
            button.transform.localScale = Vector3.one;
            var informationCarUpgradePart = settingCurrentCar.UpgradeParts
                .First(part => part.NameUpgrade == informationUpgrade.NameUpgrade);
            
            button.GetValueUpgrade(informationUpgrade.NameUpgrade, informationUpgrade.NameDisplay, 
                informationUpgrade.Description, informationCarUpgradePart.IsBought, informationCarUpgradePart.IsCurrent, 
                informationUpgrade.Cost, informationUpgrade.ImageUpgrade);
            button.gameObject.SetActive(true);
        }
        // Scrolls back to the left end so the new list starts at its first button.
        _upgradePartButtonParent.GetComponentInParent<ScrollRect>().horizontalNormalizedPosition = 0;
        List<GameObject> currents = new List<GameObject>();
        foreach (var upgradePartButton in _upgradePartButtons)
        {
            currents.Add(upgradePartButton.gameObject);
        }
        // Covers the first enable, which happens before Start has assigned _sliderMenu.
        if (_sliderMenu == null)
        {
            _sliderMenu = gameObject.GetComponent<SliderMenu>();
        }
        _sliderMenu.Init(currents);
    }

    /// <summary>
    /// Обновить данные кнопок улучшения
    /// </summary>
    public void UpdateInformation()
    {
        // Rebuilds the same settings and car lookups for each button, so the refresh always
        // reflects the latest IsBought and IsCurrent flags in PlayerData.
        foreach (var updateButton in _upgradePartButtons)
        {
            var upgradeInformation = PlayerData.SettingUpgrades.SettingUpgrades.Find
                (upgrade => upgrade.TypeUpgrade == MenuController.Instance.TypeUpgrade)
                .UpgradesCarTypeInformationList.First(classCar =>
                    classCar.ClassCar == PlayerData.CarInformation.CurrentCar.CarClass).UpgradeInformationsList;
            var settingCurrentCar =
                PlayerData.CarInformation.FindInformationUpgradeCar(PlayerData.CarInformation.CurrentCar.CarType, MenuController.Instance.TypeUpgrade);
            var result = upgradeInformation.Where(information =>
            {
                return settingCurrentCar.UpgradeParts.FindIndex(part => part.NameUpgrade == information.NameUpgrade) != -1;
            }).ToList();
            // Matches by the button's NameUpgrade; First throws if that part no longer exists in
            // the filtered settings list.
            var informationUpgrade = result.First(upgrade => upgrade.NameUpgrade == updateButton.NameUpgrade);
            var informationCarUpgradePart = settingCurrentCar.UpgradeParts
                .First(part => part.NameUpgrade == updateButton.NameUpgrade);
            
            updateButton.GetValueUpgrade(informationUpgrade.NameUpgrade, informationUpgrade.NameDisplay,
                informationUpgrade.Description, informationCarUpgradePart.IsBought,
                informationCarUpgradePart.IsCurrent, informationUpgrade.Cost, informationUpgrade.ImageUpgrade);
        }
    }

    /// <summary>
    /// Вывести значения всех улучшений
    /// </summary>
    public void ViewUpgradesValue()
    {
        _engineNameText.text = ViewNameUpgrade(TypeUpgradeEnum.Engine);
        _suspensionNameText.text = ViewNameUpgrade(TypeUpgradeEnum.Suspension);
        _busesNameText.text = ViewNameUpgrade(TypeUpgradeEnum.Buses);
        _racksNameText.text = ViewNameUpgrade(TypeUpgradeEnum.Racks);
        
        _engineInformationStatText.text = (ViewCurrentUpgradeInformation(TypeUpgradeEnum.Engine)).ToString();
        _suspensionInformationStatText.text = (ViewCurrentUpgradeInformation(TypeUpgradeEnum.Suspension)).ToString();
        _busesInformationStatText.text = (ViewCurrentUpgradeInformation(TypeUpgradeEnum.Buses)).ToString();
        _racksInformationStatText.text = (ViewCurrentUpgradeInformation(TypeUpgradeEnum.Racks)).ToString();

        // The trailing ids 0 to 3 are passed in but not used by ViewUpdateColorState; the type
        // argument alone chooses which upgrade text is written.
        ViewUpdateColorState(TypeUpgradeEnum.Engine, _engineStatImage, _engineUpgradeStatImage, 0);
        ViewUpdateColorState(TypeUpgradeEnum.Suspension, _suspensionStatImage, _suspensionUpgradeStatImage, 1);
        ViewUpdateColorState(TypeUpgradeEnum.Buses, _busesStatImage, _busesUpgradeStatImage, 2);
        ViewUpdateColorState(TypeUpgradeEnum.Racks, _racksStatImage, _racksUpgradeStatImage, 3);
    }

    private void SetSizeInformationPartPanel()
    {
        // Resetting first ensures that only one panel is at 1.5 scale even after the upgrade type
        // changes.
        ResetSizeInformationPartPanel();
        switch (MenuController.Instance.TypeUpgrade)
        {
            case TypeUpgradeEnum.Engine:
                _engineInformationPanel.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
                break;
            case TypeUpgradeEnum.Suspension:
                _suspensionInformationPanel.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
                break;
            case TypeUpgradeEnum.Buses:
                _busesInformationPanel.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
                break;
            case TypeUpgradeEnum.Racks:
                _rackInformationPanel.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
                break;
            default:
                // Only the four listed types are valid here; any other enum value throws.
                throw new ArgumentOutOfRangeException();
        }
    }
    private void ResetSizeInformationPartPanel()
    {
        _engineInformationPanel.transform.localScale = new Vector3(1, 1, 1);
        _suspensionInformationPanel.transform.localScale = new Vector3(1, 1, 1);
        _busesInformationPanel.transform.localScale = new Vector3(1, 1, 1);
        _rackInformationPanel.transform.localScale = new Vector3(1, 1, 1);
    }

    /// <summary>
    /// Расчитать название улучшений
    /// </summary>
    private string ViewNameUpgrade(TypeUpgradeEnum typeUpgrade)
    {
        // The name shown is the localized NameUpgrade of the first settings entry of this type,
        // not of the part currently fitted.
        var keyName = PlayerData.SettingUpgrades.SettingUpgrades.First(upgrade => upgrade.TypeUpgrade == typeUpgrade)
            .NameUpgrade;
        return LocalizationService.Instance.GetTextByKey(keyName);
    }
    
    /// <summary>
    /// Принять расчет текущего значения улучшений
    /// </summary>
    private float ViewCurrentUpgradeInformation(TypeUpgradeEnum typeUpgrade)
    {
        // Takes the car's part flagged IsCurrent in the group of this type; First throws if none
        // is flagged and picks the first if several are.
        var nameUpgrade = PlayerData.CarInformation.CurrentCar.InformationCarUpgrades
            .First(upgrade => upgrade.TypeUpgrade == typeUpgrade).UpgradeParts.First(part => part.IsCurrent).NameUpgrade;
        // Reads the stat of that part from the settings for the car's class, so the same part may
        // show different values on cars of other classes.
        var value = PlayerData.SettingUpgrades.SettingUpgrades.First(upgrade => upgrade.TypeUpgrade == typeUpgrade)
            .UpgradesCarTypeInformationList.First(classCar =>
                classCar.ClassCar == PlayerData.CarInformation.CurrentCar.CarClass).UpgradeInformationsList
            .First(part => part.NameUpgrade == nameUpgrade).DisplayValueUpgrade;
        return value;
    }

    /// <summary>
    /// Расчитать показатель улучшения для покупки текущего, и обновить данные
    /// </summary>
    private void ViewUpdateColorState(TypeUpgradeEnum typeUpgrade, Image stateImage, Image buyValueImage, int id)
    {
        // MaxValue of the class entry is the full length of both bars; each fill is a value
        // divided by it.
        var maxValue = PlayerData.SettingUpgrades.SettingUpgrades.First(upgrade => upgrade.TypeUpgrade == typeUpgrade)
            .UpgradesCarTypeInformationList.First(typeCar =>
                typeCar.ClassCar == PlayerData.CarInformation.CurrentCar.CarClass).MaxValue;
        
        stateImage.color = _useUpdateColor;
        // Example: MaxValue 200 and a current part with value 120 give a fill of 0.6.
        stateImage.fillAmount = ViewCurrentUpgradeInformation(typeUpgrade) / maxValue;
        var buyValue = 0f;
        // After OnDisable destroys the buttons, Unity's overloaded equality makes a destroyed
        // currentPart compare equal to null, so no preview is drawn until a new selection arrives.
        if (currentPart != null)
        {
            buyValueImage.color = _upgradeColor;
            // The selected part is looked up under every upgrade type; for types it does not
            // belong to the lookup gives 0, so that bar shows no preview.
            buyValue = (ViewBuyUpgradeInformation(typeUpgrade, currentPart.NameUpgrade) / maxValue);
        }
        buyValueImage.fillAmount = buyValue;
        // Continuing the example, a selected part with value 150 gives buyValue 0.75 and
        // round((0.75 - 0.6) * 200) = 30, shown as +30; a weaker part with value 100 gives -20,
        // which is shown as +0.
        var value = Mathf.Round((buyValue - stateImage.fillAmount) * maxValue);
        switch (typeUpgrade)
        {
            case TypeUpgradeEnum.Engine:
                // Negative differences, which include every type without a preview, are shown as
                // +0 rather than with a minus sign.
                _engineInformationUpgradeText.text = "+" + (value >= 0 ? value.ToString() : "0");
                break;
            case TypeUpgradeEnum.Suspension:
                _suspensionInformationUpgradeText.text = "+" + (value >= 0 ? value.ToString() : "0");
                break;
            case TypeUpgradeEnum.Buses:
                _busesInformationUpgradeText.text = "+" + (value >= 0 ? value.ToString() : "0");
                break;
            case TypeUpgradeEnum.Racks:
                _racksInformationUpgradeText.text = "+" + (value >= 0 ? value.ToString() : "0");
                break;
        }
    }

    /// <summary>
    /// Вывести показатель улучшения покупаемой детали, если она есть для этого типа улучшения
    /// </summary>
    private float ViewBuyUpgradeInformation(TypeUpgradeEnum typeUpgrade, NameUpgradeEnum nameBuyUpgrade)
    {
        // FirstOrDefault is used because a part name usually belongs to only one upgrade type, and
        // a missing match is expected here rather than treated as an error.
        var upgradeInformation = PlayerData.SettingUpgrades.SettingUpgrades.First(upgrade => upgrade.TypeUpgrade == typeUpgrade)
            .UpgradesCarTypeInformationList.First(classCar =>
                classCar.ClassCar == PlayerData.CarInformation.CurrentCar.CarClass).UpgradeInformationsList
            .FirstOrDefault(part => part.NameUpgrade == nameBuyUpgrade);
        return upgradeInformation != null ? upgradeInformation.DisplayValueUpgrade : 0;
    }
}
