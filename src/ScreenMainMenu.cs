/*
 * Drives the main menu screen. Start wires the career, dealer, box shop and daily buttons to
 * screen switches and fills the button labels from localization keys. OnEnable first acts on
 * one-shot PlayerData flags that redirect to the garage or settings, then rebuilds the extra
 * company buttons from an ExtraCompaniesSettings asset that is loaded from Resources once and
 * cached. A company is playable only when its unlock condition holds (or it already has finished
 * missions) and it is not flagged locked. Otherwise its button opens a description screen that
 * shows the unlock condition.
 */
using GM.Localization;
using UnityEngine;
using UnityEngine.UI;

public class ScreenMainMenu : MenuWithTopPanel
{
    /*********************************** Main ************************************/

    #region Main buttons

    [Header("Button")]
    [SerializeField] private Button _boxesButton;

    [Space]
    [Header("Text")]
    [SerializeField] private Text _boxesText;
    /// <summary>
    /// Like the other _key fields, this key is resolved once in Start rather than on each enable,
    /// so the labels keep the text from the first activation.
    /// </summary>
    [SerializeField] private string _keyBoxesLocalization;

    [Header("Main")]
    [Header("Button")]
    [SerializeField] private Button _careerButton; //кнопка выбора миссий гонки
    [SerializeField] private Button _dealerButton; //кнопка диллерства
    [SerializeField] private Button _bonusesButton; //кнопка бонусов
    [SerializeField] private Button _dailyJobButton; //кнопка ежедневного конткурса
    [SerializeField] private Button _multiplayerButton; //кнопка мультиплеера

    [Space]
    [Header("Text")]
    [SerializeField] private Text _careerText;
    [SerializeField] private string _keyCareerLocalization;

    [Space]
    [SerializeField] private Text _dealerText;
    [SerializeField] private string _keyDealerLocalization;

    [Space]
    [SerializeField] private Text _bonusesText;
    [SerializeField] private string _keyBonusesLocalization;

    [Space]
    [SerializeField] private Text _dailyText;
    [SerializeField] private string _keyDailyLocalization;

    [Space]
    [SerializeField] private Text _multiplayerText;
    [SerializeField] private string _keyMultiplayerLocalization;

    /// <summary>
    /// Key of the popup text shown when the career button is pressed while the current car is too
    /// damaged to start missions.
    /// </summary>
    [SerializeField]
    private string _keyCarDamageLocalization;

    #endregion

    [Header("Extra companies")]
    [SerializeField] private Transform extraCompaniesButtonsContainer;
    [SerializeField] private ExtraCompanyButton extraCompanyButtonPrefab;

    /***************************************  Test ***************************************/

    [Header("Test")]
    [SerializeField] private GameObject testPanelGO;
    [SerializeField] private Button testShowAchievementsButton;

    /// <summary>
    /// Stays null until the first OnEnable, then holds the loaded asset so Resources is only hit
    /// once.
    /// </summary>
    private ExtraCompaniesSettings extraCompaniesSettings;

    private void Start()
    {
        base.Start();
        // Handlers are replaced rather than appended, so wiring the button again does not stack
        // duplicate listeners.
        _careerButton.onClick.RemoveAllListeners();
        _careerButton.onClick.AddListener(() =>
        {
            PlayerData.Instance.companyType = CompanyType.Default;
            // Mission class selection opens only if the worst-damaged part of the current car is
            // below 100 minus the configured minimum part condition. For example, with a minimum
            // of 30 the limit is 70: a worst part at 50 opens selection, while 70 or more shows
            // the damage popup. The company type is reset to Default in both cases.
            if (PlayerData.CarInformation.FindMaxDamagePart(PlayerData.CarInformation.CurrentCar.CarType) < 100f - PlayerData.SettingDamage.MinimumСonditionPart)
            {
                _controller.showScreen<ScreenChooseMissionClass>(false);
            }
            else
            {
                _controller.showScreen<ScreenPopupMenu>(LocalizationService.Instance.GetTextByKey(_keyCarDamageLocalization));
            }
            AudioController.Instance.PlayTap();
        });

        _dealerButton.onClick.RemoveAllListeners();
        _dealerButton.onClick.AddListener(() =>
        {
            _controller.showScreen<ScreenDealer>(false);
            AudioController.Instance.PlayTap();
        });

        _boxesButton.onClick.RemoveAllListeners();
        _boxesButton.onClick.AddListener(() =>
        {
            _controller.showScreen<ScreenShopBox>(true);
            AudioController.Instance.PlayTap();
        });

        _dailyJobButton.onClick.RemoveAllListeners();
        _dailyJobButton.onClick.AddListener(() =>
        {
            _controller.showScreen<ScreenDailyMissions>(false);
            AudioController.Instance.PlayTap();
        });

        _boxesText.text = LocalizationService.Instance.GetTextByKey(_keyBoxesLocalization);

        _careerText.text = LocalizationService.Instance.GetTextByKey(_keyCareerLocalization);
        _dealerText.text = LocalizationService.Instance.GetTextByKey(_keyDealerLocalization);
        _bonusesText.text = LocalizationService.Instance.GetTextByKey(_keyBonusesLocalization);
        _dailyText.text = LocalizationService.Instance.GetTextByKey(_keyDailyLocalization);
        _multiplayerText.text = LocalizationService.Instance.GetTextByKey(_keyMultiplayerLocalization);

        testPanelGO.SetActive(PlayerData.IsNeedDebugFunsctions);
        testShowAchievementsButton.onClick.AddListener(() =>
        {
            Debug.Log("before show achievements");
            GameServices.GameServiceManager.ShowAchievements();
        });
    }

    /// <summary>
    /// The garage flag takes precedence over the settings flag. Both flags are cleared afterwards
    /// so each redirect happens only once.
    /// </summary>
    private void OnEnable()
    {
        if (PlayerData.IsOpenGarageGui)
        {
            PlayerData.IsOpenGarageGui = false;
            // The requested car is made the used car before the garage screen is shown and its
            // model is created.
            PlayerData.CarInformation.SetUseCar(PlayerData.carTypeForOpenGarageGui);
            MenuController.Instance.GuiController.showScreen<ScreenGarage>(false);
            MenuController.Instance.CreateCar();
        }
        else if (PlayerData.IsOpenSettingsGui)
        {
            MenuController.Instance.GuiController.showScreen<ScreenSetting>(true);
        }
        PlayerData.IsOpenSettingsGui = false;
        PlayerData.IsOpenGarageGui = false;

        // The extra company buttons are rebuilt on every enable so availability follows the
        // current car and player level.
        InitExtraCompaniesPart();
    }

    private void InitExtraCompaniesPart()
    {
        // Old buttons are removed first; without this, each enable would add another full set.
        extraCompaniesButtonsContainer.ClearContainer();

        if (extraCompaniesSettings == null)
        {
            // Resources.Load returns null when no asset exists at this path, and the loop below
            // then throws.
            extraCompaniesSettings = Resources.Load<ExtraCompaniesSettings>($"ExtraCompanies/ExtraCompaniesSettings");
        }
        foreach (var extraCompanySettings in extraCompaniesSettings.allCompaniesSettings)
        {
            var companyButton = Instantiate(extraCompanyButtonPrefab, extraCompaniesButtonsContainer);
            // Availability and lock state are computed now and captured by the click closure, so a
            // click acts on the state when the buttons were built, not at click time.
            bool isAvailable = IsCompanyConditionComplete(extraCompanySettings);
            bool isLock = extraCompanySettings.isLocked;
            companyButton.SetData(() => {
                if (isAvailable && !isLock)
                {
                    ShowExtraCompanyMissions(extraCompanySettings.type);
                }
                else
                {
                    ShowExtraCompanyDescription(extraCompanySettings.type);
                }
            }
            , LocalizationService.Instance.GetTextByKey(extraCompanySettings.titleKey)
            , GetConditionString(extraCompanySettings)
            , extraCompanySettings.backSprite
            , isAvailable
            , isLock
            );
        }
    }

    /// <summary>
    /// Formats the company's localized condition template with one value: the level number, the
    /// localized car class name or the localized name of the required car.
    /// </summary>
    private string GetConditionString(ExtraCompanySettings extraCompanySettings)
    {
        string conditionValueString = string.Empty;
        switch (extraCompanySettings.unlockType)
        {
            // PlayerLevel and any unlisted type, None included, fall back to printing unlockValue.
            case UnlockExtraCompanyType.PlayerLevel:
            default:
                conditionValueString = extraCompanySettings.unlockValue.ToString();
                break;
            case UnlockExtraCompanyType.CarClass:
                conditionValueString = PlayerData.CarInformation.carMessages.GetLocalizedCarClassText(extraCompanySettings.unlockCarClass);
                break;
            case UnlockExtraCompanyType.CarType:
                conditionValueString = LocalizationService.Instance.GetTextByKey(PlayerData.CarInformation.GetCarOfType(extraCompanySettings.unlockCarType).NameCar);
                break;
        }
        return string.Format(LocalizationService.Instance.GetTextByKey(extraCompanySettings.conditionKey), conditionValueString );
    }

    /// <summary>
    /// Opens the company's mission list only if the current car passes the company's car class
    /// check; otherwise the click does nothing. The company type and the selected extra company are
    /// stored first, because the missions screen picks its mission list by company type when it is
    /// enabled.
    /// </summary>
    private void ShowExtraCompanyMissions(ExtraCompanyType type)
    {
        Debug.LogFormat("Click on {0} extra company button", type);
        var settings = extraCompaniesSettings.GetSettingsByType(type);

        bool carsCompareCompany = PlayerData.CarInformation.CheckIsCarCompareCompany(settings.unlockCarClass);
        if (!carsCompareCompany)
        {
            return;
        }

        PlayerData.Instance.companyType = CompanyType.Extra;
        PlayerData.selectedExtraCompanyType = type;
        // The scroll is reset before the screen is shown so the list opens at its start.
        _controller.FindScreen<ScreenMissions>().GetComponent<ScreenMissions>().SetZeroScroll();
        _controller.showScreen<ScreenMissions>(false);
    }

    private void ShowExtraCompanyDescription(ExtraCompanyType type)
    {
        var extraCompanySettings = extraCompaniesSettings.GetSettingsByType(type);
        // The info screen is shown first and then filled. Its close callback returns to this main
        // menu.
        _controller.showScreen<ScreenCompanyInfo>(false);
        _controller.FindScreenWithCast<ScreenCompanyInfo>().SetScreen(extraCompanySettings.mainInfoSprite
            , LocalizationService.Instance.GetTextByKey(extraCompanySettings.titleKey)
            , LocalizationService.Instance.GetTextByKey(extraCompanySettings.descriptionKey)
            , true
            , GetConditionString(extraCompanySettings)
            , () => { _controller.showScreen<ScreenMainMenu>(false); }
            , false
            , null);
    }
    /// <summary>
    /// A company is available when its unlock condition holds for the player or current car, or
    /// when any of its missions is already finished, so started progress stays reachable after the
    /// car changes. With None, only finished missions can make it available.
    /// </summary>
    private bool IsCompanyConditionComplete(ExtraCompanySettings extraCompanySettings)
    {
        bool conditionComplete = false;
        switch(extraCompanySettings.unlockType)
        {
            case UnlockExtraCompanyType.None:
            default:
                conditionComplete = false;
                break;
            case UnlockExtraCompanyType.PlayerLevel:
                conditionComplete = Singleton<PlayerLevelController>.Instance.CurPlayerLevel >= extraCompanySettings.unlockValue;
                break;
            case UnlockExtraCompanyType.CarClass:
                // Car class and car type unlocks are checked against the currently used car only.
                conditionComplete = PlayerData.CarInformation.CurrentCar.CarClass == extraCompanySettings.unlockCarClass;
                break;
            case UnlockExtraCompanyType.CarType:
                conditionComplete = PlayerData.CarInformation.CurrentCar.CarType == extraCompanySettings.unlockCarType;
                break;
        }
        return conditionComplete || isCompanyAlreadyStarted(extraCompanySettings);
    }

    /// <summary>
    /// Returns true only when PlayerData has mission settings for this company type and they report
    /// at least one finished mission. A missing config counts as not started.
    /// </summary>
    private bool isCompanyAlreadyStarted(ExtraCompanySettings extraCompanySettings)
    {
        var missionsConfig = PlayerData.extraCompaniesMissionsSettings.GetSettingsByType(extraCompanySettings.type);
        if (missionsConfig != null && missionsConfig.missionsConfig.GetAllFinishedMissionsCount() > 0)
        {
            return true;
        }

        return false;
    }
}
