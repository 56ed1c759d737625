/*
 * Runs the garage screen. Each time it is enabled it reads the current car from PlayerData and
 * fills in the upgrade stats, damage bars, repair and cooldown costs and the buy or use panels.
 * Buttons lead to repairing for gold, cooling down for diamonds or a rewarded ad, cycling through
 * cars, buying with cards and putting a car in use. Every action that changes the car ends in
 * ResetCar or FillScreen, so the labels and the 3D model match the saved data. viewTime is shared
 * by Update, ChangeCar and SendAnalytics. It measures how long an unbought car was looked at, and
 * OnDisable reports it before the in-use car is restored and saved.
 */
using System.Linq;
using DG.Tweening;
using GM.Localization;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// Inspector bundle for one bottom-panel button: the button, its title label, the localization key
/// of that title and a lock overlay.
/// </summary>
[System.Serializable]
public class ScreenGarageDownPanelButton
{
    [SerializeField]
    private Button chooseButton;
    [SerializeField]
    private Text titleText;
    [SerializeField]
    private string titleKey;
    [SerializeField]
    private Image lockImage;

    public void Init(System.Action chooseButtonClickAction)
    {
        titleText.text = LocalizationService.Instance.GetTextByKey(titleKey);
        // Clearing the listeners first means that calling Init again replaces the handler instead
        // of stacking a second one. A null action still plays the tap sound.
        chooseButton.onClick.RemoveAllListeners();
        chooseButton.onClick.AddListener(() =>
            {
                if (chooseButtonClickAction != null)
                {
                    chooseButtonClickAction();
                }

                Singleton<AudioController>.Instance.PlayTap();
            }
        );
    }

    /// <summary>
    /// true shows the lock icon and makes the button unclickable; false hides the icon and enables
    /// it again.
    /// </summary>
    public void SetLock(bool value)
    {
        lockImage.gameObject.SetActive(value);
        chooseButton.interactable = !value;
    }
}

/// <summary>
/// Pairs a status image with a normal and an in-low sprite, plus a set of interaction buttons that
/// can be shown or hidden together.
/// </summary>
[System.Serializable]
public class ScreenGarageStatusCar
{
    [SerializeField]
    private Sprite normalSprite;
    [SerializeField]
    private Sprite inLowSprite;
    [SerializeField]
    private Image statusImage;
    [SerializeField]
    private GameObject[] interactionButtonsGOs;

    private bool isStatusInLow;

    /// <summary>
    /// Stores the flag and swaps the sprite in one step, so the image always matches isStatusInLow.
    /// </summary>
    public void SetStatus(bool isStatusInLow)
    {
        this.isStatusInLow = isStatusInLow;
        statusImage.sprite = isStatusInLow ? inLowSprite : normalSprite;
    }

    public void SetActiveButtons(bool value)
    {
        foreach (var button in interactionButtonsGOs)
        {
            button.SetActive(value);
        }
    }
}

public class ScreenGarage : MenuWithTopPanel
{
    [Header("Information Upgrade Stats")]
    [SerializeField]
    private Text _engineInformationStatText;
    [SerializeField]
    private Text _suspensionInformationStatText;
    [SerializeField]
    private Text _busesInformationStatText;
    [SerializeField]
    private Text _racksInformationStatText;

    [Space]
    [Header("Information Damage Stats")]
    [SerializeField]
    private Text _engineInformationDamageText;
    [SerializeField]
    private Text _suspensionInformationDamageText;
    [SerializeField]
    private Text _busesInformationDamageText;
    [SerializeField]
    private Text _racksInformationDamageText;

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
    [Header("Information Color Uprgade Part")]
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
    [Header("Information Color Damage Part")]
    [SerializeField]
    private Color _damageColor;
    [SerializeField]
    private Image _engineDamageStatImage;
    [SerializeField]
    private Image _suspensionDamageStatImage;
    [SerializeField]
    private Image _busesDamageStatImage;
    [SerializeField]
    private Image _racksDamageStatImage;

    [Header("Car Name")]
    [SerializeField]
    private Text carNameText;
    
    [Space]
    [Header("Car Status Panel")]
    [SerializeField]
    private CarIndicatorsPanel indicatorsPanel;
    
    [Header("Repair")]
    [SerializeField]
    private Button repairButton;
    [SerializeField]
    private Text _costRepairText;
    
    [Header("Cooldown")]
    [SerializeField]
    private Button cooldownForDiamondsButton;
    [SerializeField]
    private Text _costCooldownForDiamondsText;
    [SerializeField]
    private Button cooldownForAdsButton;
    [SerializeField]
    private Text cooldownTimerText;

    [Space]
    [Header("DownPanel")]
    [SerializeField]
    private ScreenGarageDownPanelButton[] downPanelButtons;

    [Header("Select Car")]
    [SerializeField]
    private Button leftButton;
    [SerializeField]
    private Button rightButton;

    [Header("Buy Car")]
    [SerializeField]
    private GameObject buyPanelGO;
    [SerializeField]
    private GameObject cardsPanelGO;
    [SerializeField]
    private Image carCardsIconImage;
    [SerializeField]
    private Text cardsCountText;
    [SerializeField]
    private Button cardBuyButton;
    [SerializeField]
    private Text cardBuyButtonCostText;
    [SerializeField]
    private Image cardBuyButtonIconImage;
    [SerializeField]
    private Button diamondsBuyButton;
    [SerializeField]
    private Text diamondsBuyButtonCostText;
    
    [Header("Use Car")]
    [SerializeField]
    private GameObject usePanelGO;
    [SerializeField]
    private Button useButton;

    //скрытые переменные для интерфейса
    [HideInInspector]
    public CarInformation PlayerCarInformation;

    /// <summary>
    /// Both costs are computed in FillScreen and then charged by the purchase dialogs. The price
    /// shown is the price charged until the next FillScreen.
    /// </summary>
    private int _costRepair;
    private int _costCooldown;
    
    /// <summary>
    /// Starts as the indicator panel's flag and is then forced to the car's
    /// isTemperatureOutOfLimits flag on every frame by UpdateCooldownTimer.
    /// </summary>
    private bool isTemerature = false;
    /// <summary>
    /// Seconds since the screen was enabled or the car last changed. SendAnalytics only reports
    /// views longer than one second.
    /// </summary>
    private float viewTime;

    /// <summary>
    /// Upper bound on the search loop in ChangeCar, so a list with no reachable car cannot spin
    /// forever.
    /// </summary>
    private int maxIterationsCount = 100;

    /// <summary>
    /// Unity runs OnEnable, and so FillScreen, before Start on the first activation. The
    /// inspector-key names set here therefore replace the ones ViewUpgradesValue wrote, until the
    /// next FillScreen.
    /// </summary>
    private void Start()
    {
        base.Start();

        _engineNameText.text = LocalizationService.Instance.GetTextByKey(_keyEngineNameLocalization);
        _suspensionNameText.text = LocalizationService.Instance.GetTextByKey(_keySuspensionNameLocalization);
        _busesNameText.text = LocalizationService.Instance.GetTextByKey(_keyBusesNameLocalization);
        _racksNameText.text = LocalizationService.Instance.GetTextByKey(_keyRacksNameLocalization);
        
        // Every button is cleared before it gets its listener, so each one has exactly one handler
        // even if Start logic runs again.
        repairButton.onClick.RemoveAllListeners();
        repairButton.onClick.AddListener(RepairCar);

        cooldownForDiamondsButton.onClick.RemoveAllListeners();
        cooldownForDiamondsButton.onClick.AddListener(CooldownForDiamonds);
        cooldownForAdsButton.onClick.RemoveAllListeners();
        cooldownForAdsButton.onClick.AddListener(CooldownForAds);

        SetDownPanelButtons();
        
        leftButton.onClick.RemoveAllListeners();
        leftButton.onClick.AddListener(OnLeftButtonClick);
        rightButton.onClick.RemoveAllListeners();
        rightButton.onClick.AddListener(OnRightButtonClick);

        cardBuyButton.onClick.RemoveAllListeners();
        // The card button and the diamond button both go through BuyCar. The flag only changes
        // what happens when the card purchase fails.
        cardBuyButton.onClick.AddListener(() =>
            {
                BuyCar(false);
                Singleton<AudioController>.Instance.PlayTap();
            }
        );

        diamondsBuyButton.onClick.RemoveAllListeners();
        diamondsBuyButton.onClick.AddListener(() =>
            {
                BuyCar(true);
                Singleton<AudioController>.Instance.PlayTap();
            }
        );

        useButton.onClick.RemoveAllListeners();
        useButton.onClick.AddListener(() =>
            {
                UseCar();
                Singleton<AudioController>.Instance.PlayTap();
            }
        );
    }

    /// <summary>
    /// Going back shows the dealer screen, destroys the displayed car model and turns the garage
    /// camera off. It mirrors the camera being opened in FillScreen.
    /// </summary>
    protected override void OnBackButtonClick()
    {
        Singleton<AudioController>.Instance.PlayTap();
        _controller.showScreen<ScreenDealer>(false);
        
        //удаляем машину
        MenuController.Instance.DeleteCar();
        MenuController.Instance.OpenGarageCamera(false);
    }

    private void SetDownPanelButtons()
    {
        // Slot 0 opens upgrades and slot 1 opens tuning, so the array needs at least two entries.
        // Any further entries get locked by SetDownPanelLock but are never initialised here.
        downPanelButtons[0].Init(() => _controller.showScreen<ScreenUpgrade>(false));
        downPanelButtons[1].Init(() => _controller.showScreen<ScreenTuning>(false));
    }

    /// <summary>
    /// Refills everything each time the screen becomes visible and restarts the view timer for
    /// analytics.
    /// </summary>
    private void OnEnable()
    {
        FillScreen();
        viewTime = 0;
    }

    /// <summary>
    /// Rebuilds the whole screen from PlayerData.CarInformation.CurrentCar. ChangeCar, UseCar and
    /// OnEnable all depend on it after changing which car is current.
    /// </summary>
    private void FillScreen()
    {
        MenuController.Instance.OpenGarageCamera(true);
        PlayerCarInformation = PlayerData.CarInformation.CurrentCar;
        
        //заполняем параметры
        _costRepair = System.Convert.ToInt32(Mathf.Clamp(PlayerData.CarInformation.ConditionDamageCar(PlayerCarInformation.CarType) * PlayerCarInformation.CostRepearCar,0,PlayerData.CarInformation.CurrentCar.CostAllRepearCar));
        _costRepairText.text = _costRepair.ToString();
        _costCooldown = Singleton<CoolDownTemperatureSystem>.Instance.costToCoolDownForDiamonds;
        _costCooldownForDiamondsText.text = _costCooldown.ToString();

        UpdateStatusPanel();
        
        //отображем характеристики
        ViewUpgradesValue();
        
        //разрешаем открыть на выходе
        PlayerData.IsOpenGarageGui = false;

        // Visibility rules: an unbought car shows the buy panel, and the card panel and card
        // button only if it can be bought with cards. A bought car that is not in use shows the
        // use panel instead.
        bool isBought = PlayerCarInformation.IsBougth;
        bool isCanBuyForCards = PlayerCarInformation.IsCanBuyForCards;
        
        // Upgrade and tuning stay locked until the car is owned.
        SetDownPanelLock(!isBought);

        carNameText.text = LocalizationService.Instance.GetTextByKey(PlayerCarInformation.NameCar);
        
        buyPanelGO.SetActive(!isBought);
        cardsPanelGO.gameObject.SetActive(!isBought && isCanBuyForCards);
        cardBuyButton.gameObject.SetActive(!isBought && isCanBuyForCards);
        if (!isBought)
        {
            string cardName = PlayerCarInformation.NameCard;
            Sprite cardSprite = PlayerData.CardsConfig.GetSpriteCard(cardName);
            // FirstOrDefault gives null when the player holds none of this card, and the counter
            // then reads 0. For example 0/10 against a cost of 10, or 3/10 with three cards owned.
            var ownCard = PlayerData.Instance.PlayerCardsList.FirstOrDefault(card => card.NameCard == cardName);
            carCardsIconImage.sprite = cardSprite;

            cardsCountText.text = string.Format("{0}/{1}",
                ownCard == null ? 0 : ownCard.CountCard,
                PlayerCarInformation.CardCostCar);

            cardBuyButtonIconImage.sprite = cardSprite;
            cardBuyButtonCostText.text = PlayerCarInformation.CardCostCar.ToString();

            // In the unbought branch the diamond button is hidden and its price label emptied,
            // whatever the car's card settings are.
            diamondsBuyButton.gameObject.SetActive(false);
            diamondsBuyButtonCostText.text = string.Empty;
        }
        
        // The use panel appears only for an owned car that is not the one in use.
        usePanelGO.SetActive(isBought && !PlayerCarInformation.IsUseCar);
    }

    private void SetDownPanelLock(bool value)
    {
        foreach (var button in downPanelButtons)
        {
            button.SetLock(value);
        }
    }

    /// <summary>
    /// Refreshes the indicator panel and then the cooldown timer, taking the initial temperature
    /// flag from the panel.
    /// </summary>
    private void UpdateStatusPanel()
    {
        //отображаем состояние машины
        indicatorsPanel.UpdateIndicatorsPanel();
        isTemerature = indicatorsPanel.IsTemerature;
        
        UpdateCooldownTimer();
    }

    private void UpdateCooldownTimer()
    {
        // The condition is an exclusive-or: whenever the cached flag differs from the car's flag,
        // it takes the car's value. After this block isTemerature always equals
        // isTemperatureOutOfLimits.
        if (isTemerature && !PlayerCarInformation.isTemperatureOutOfLimits ||
            !isTemerature && PlayerCarInformation.isTemperatureOutOfLimits)
        {
            isTemerature= PlayerCarInformation.isTemperatureOutOfLimits;
        }

        cooldownTimerText.gameObject.SetActive(isTemerature);
        
        if (isTemerature)
        {
            // The remaining time is the car's temperature times the full cooldown duration. For
            // example 0.5 × 600 gives 300, which is passed to GetTimeString for formatting.
            cooldownTimerText.text =
                StringParser.GetTimeString(
                    PlayerCarInformation.temperature * Singleton<CoolDownTemperatureSystem>.Instance.TimeToFullCoolDown, false);
        }
    }
    /// <summary>
    /// The damage ids 0 to 3 are hard-wired to Engine, Suspension, Buses and Racks, so
    /// PartInformationCarList must hold the parts in that order.
    /// </summary>
    private void ViewUpgradesValue()
    {
        _engineNameText.text = ViewNameUpgrade(TypeUpgradeEnum.Engine);
        _suspensionNameText.text = ViewNameUpgrade(TypeUpgradeEnum.Suspension);
        _busesNameText.text = ViewNameUpgrade(TypeUpgradeEnum.Buses);
        _racksNameText.text = ViewNameUpgrade(TypeUpgradeEnum.Racks);

        _engineInformationStatText.text = ViewCurrentUpgradeInformation(TypeUpgradeEnum.Engine).ToString();
        _suspensionInformationStatText.text = ViewCurrentUpgradeInformation(TypeUpgradeEnum.Suspension).ToString();
        _busesInformationStatText.text = ViewCurrentUpgradeInformation(TypeUpgradeEnum.Buses).ToString();
        _racksInformationStatText.text = ViewCurrentUpgradeInformation(TypeUpgradeEnum.Racks).ToString();

        // A damage label is shown only when the value is negative, meaning the part's condition is
        // below 100.
        _engineInformationDamageText.gameObject.SetActive(ViewCurrentDamageInformation(0) < 0);
        _engineInformationDamageText.text = ViewCurrentDamageInformation(0).ToString();

        _suspensionInformationDamageText.gameObject.SetActive(ViewCurrentDamageInformation(1) < 0);
        _suspensionInformationDamageText.text = ViewCurrentDamageInformation(1).ToString();

        _busesInformationDamageText.gameObject.SetActive(ViewCurrentDamageInformation(2) < 0);
        _busesInformationDamageText.text = ViewCurrentDamageInformation(2).ToString();

        _racksInformationDamageText.gameObject.SetActive(ViewCurrentDamageInformation(3) < 0);
        _racksInformationDamageText.text = ViewCurrentDamageInformation(3).ToString();

        ViewUpdateColorState(TypeUpgradeEnum.Engine, _engineStatImage, _engineDamageStatImage, 0);
        ViewUpdateColorState(TypeUpgradeEnum.Suspension, _suspensionStatImage, _suspensionDamageStatImage, 1);
        ViewUpdateColorState(TypeUpgradeEnum.Buses, _busesStatImage, _busesDamageStatImage, 2);
        ViewUpdateColorState(TypeUpgradeEnum.Racks, _racksStatImage, _racksDamageStatImage, 3);
    }

    /// <summary>
    /// First throws InvalidOperationException if the upgrade settings have no entry for this type.
    /// </summary>
    private string ViewNameUpgrade(TypeUpgradeEnum typeUpgrade)
    {
        string keyName = PlayerData.SettingUpgrades.SettingUpgrades.First(upgrade => upgrade.TypeUpgrade == typeUpgrade).NameUpgrade;
        return LocalizationService.Instance.GetTextByKey(keyName);
    }
    
    /// <summary>
    /// Two lookups. First the name of the part marked IsCurrent in the car's own upgrade list, then
    /// that name's DisplayValueUpgrade in the settings for the car's class. Any missing step makes
    /// First throw.
    /// </summary>
    private float ViewCurrentUpgradeInformation(TypeUpgradeEnum typeUpgrade)
    {
        var nameUpgrade = PlayerData.CarInformation.CurrentCar.InformationCarUpgrades.
            First(upgrade => upgrade.TypeUpgrade == typeUpgrade).UpgradeParts
            .First(part => part.IsCurrent).NameUpgrade;
        
        float value = PlayerData.SettingUpgrades.SettingUpgrades.
            First(upgrade => upgrade.TypeUpgrade == typeUpgrade).UpgradesCarTypeInformationList
            .First(classCar => classCar.ClassCar == PlayerData.CarInformation.CurrentCar.CarClass)
            .UpgradeInformationsList.First(part => part.NameUpgrade == nameUpgrade).DisplayValueUpgrade;

        return value;
    }

    /// <summary>
    /// Converts condition into a signed penalty by subtracting 100 and rounding. A condition of 100
    /// gives 0, and 73.6 gives -26.4, which rounds to -26.
    /// </summary>
    private float ViewCurrentDamageInformation(int id)
    {
        float damagePercent = PlayerCarInformation.InformationCarDamages.PartInformationCarList[id].ConditonalPart;
        return Mathf.Round(damagePercent - 100);
    }

    /// <summary>
    /// Draws two stacked bars per upgrade: the upgrade bar shrunk by damage, and a damage-coloured
    /// bar at full upgrade length that shows through behind it.
    /// </summary>
    private void ViewUpdateColorState(TypeUpgradeEnum typeUpgrade, Image stateImage, Image damageImage, int id)
    {
        //определяем максимальное значение для заполнения
        float maxValue = PlayerData.SettingUpgrades.SettingUpgrades.
            First(upgrade => upgrade.TypeUpgrade == typeUpgrade).UpgradesCarTypeInformationList.
            First(typeCar => typeCar.ClassCar == PlayerData.CarInformation.CurrentCar.CarClass).MaxValue;
        
        //определяем повреждения
        float damagePercent = ViewCurrentDamageInformation(id);
        
        //заполняем состояния
        stateImage.color = _useUpdateColor;
        // Fill is value/max scaled by the remaining condition. With value 30, max 60 and damage
        // -20, the result is 0.5 × 0.8 = 0.4. Unity clamps fillAmount to 0..1.
        stateImage.fillAmount = (ViewCurrentUpgradeInformation(typeUpgrade) / maxValue) * (1 + damagePercent / 100);

        damageImage.color = _damageColor;
        // With no damage the damage bar is emptied. With damage it fills to the undamaged 0.5 from
        // the example, so the 0.1 gap shows in the damage colour.
        damageImage.fillAmount = damagePercent < 0 ? (ViewCurrentUpgradeInformation(typeUpgrade) / maxValue) : 0;
    }

    #region Repair

    /// <summary>
    /// The gold dialog runs the callback only on a successful purchase. The callback repairs the
    /// current car type, then ResetCar refreshes the view and saves.
    /// </summary>
    private void RepairCar()
    {
        Singleton<AudioController>.Instance.PlayTap();
        
        PlayerData.Instance.BuyForGoldDialog(_costRepair, () => {
            Singleton<AudioController>.Instance.PlayUpgdare();
                PlayerData.CarInformation.RepearCar(PlayerCarInformation.CarType);
            ResetCar();
        });
    }

    #endregion

    #region Cooldown

    /// <summary>
    /// Same flow as RepairCar, but it charges _costCooldown in diamonds and cools the car down
    /// instead.
    /// </summary>
    private void CooldownForDiamonds()
    {
        Singleton<AudioController>.Instance.PlayTap();
        
        PlayerData.Instance.BuyForDiamondsDialog(_costCooldown, () => {
            Singleton<AudioController>.Instance.PlayUpgdare();
                PlayerData.CarInformation.CooldownCar(PlayerCarInformation.CarType);
            ResetCar();
        });
    }

    private void CooldownForAds()
    {
        // Both handlers are attached just before the ad is shown and removed by either outcome.
        // This keeps a later ad elsewhere from triggering this cooldown.
        if (GMHZ_Show.IncentivizedAvailable)
        {
            GMHZ_Show.IncentivizedComplited += CompleteCooldownAds;
            GMHZ_Show.IncentivizedIncomplited += UnsubscribeFromCooldownAds;
            GMHZ_Show.Instance.ShowIncentivized();
        }
        else
        {
            // With no ad available the player only gets a localized message, and nothing is
            // subscribed.
            GameManager.Instance.PausePanelInformation.Show(LocalizationService.Instance
                .GetTextByKey("Message.DontHaveAds"));
        }
    }

    private void CompleteCooldownAds()
    {
        // Unsubscribes first, so the reward is granted at most once per ad.
        UnsubscribeFromCooldownAds();
        PlayerData.CarInformation.CooldownCar(PlayerCarInformation.CarType);
        ResetCar();
    }

    private void UnsubscribeFromCooldownAds()
    {
        GMHZ_Show.IncentivizedComplited -= CompleteCooldownAds;
        GMHZ_Show.IncentivizedIncomplited -= UnsubscribeFromCooldownAds;
    }

    #endregion

    /// <summary>
    /// Refreshes stats and status, replaces the 3D model so it reflects repair or cooldown, and
    /// saves. Costs and panels are not recomputed here.
    /// </summary>
    private void ResetCar()
    {
        ViewUpgradesValue();
        UpdateStatusPanel();
        MenuController.Instance.DeleteCar();
        MenuController.Instance.CreateCar();
        PlayerData.Instance.Save();
    }

    private void OnLeftButtonClick()
    {
        ChangeCar(-1);
    }

    private void OnRightButtonClick()
    {
        ChangeCar(1);
    }

    /// <summary>
    /// Steps through CarInformationList in the direction of value, wrapping at both ends. For
    /// example with 5 cars, index 4 + 1 becomes 0 and index 0 - 1 becomes 4. Indexes where
    /// GetCarByIndex returns null are skipped. After maxIterationsCount tries the method returns
    /// and nothing changes.
    /// </summary>
    private void ChangeCar(int value)
    {
        // Analytics are sent before switching, so the event describes the car being left together
        // with its view time.
        SendAnalytics();
        
        CarInformation carInformation = null;

        var currentCarType = PlayerCarInformation.CarType;
        var currentIndex = PlayerData.CarInformation.GetIndexCurrentCar(currentCarType);

        var index = currentIndex;

        int iterationsCount = 0;

        while (carInformation == null)
        {
            index += value;

            if (index > PlayerData.CarInformation.CarInformationList.Count - 1)
            {
                index = 0;
            }
            else if (index < 0)
            {
                index = PlayerData.CarInformation.CarInformationList.Count - 1;
            }
        
            carInformation = PlayerData.CarInformation.GetCarByIndex(index);

            if (++iterationsCount >= maxIterationsCount)
            {
                return;
            }
        }

        // Making the found car current is what makes FillScreen show it. The model is rebuilt
        // first, and the timer restarts for the new car.
        PlayerData.CarInformation.SetUseCar(carInformation.CarType);

        MenuController.Instance.DeleteCar();
        MenuController.Instance.CreateCar();

        FillScreen();

        viewTime = 0;
    }

    /// <summary>
    /// Marks the shown car as in use and refills, which hides the use panel.
    /// </summary>
    private void UseCar()
    {
        PlayerData.CarInformation.SetUseCar(PlayerCarInformation.CarType);
        FillScreen();
    }

    /// <summary>
    /// Both buttons try the card purchase. On success the car is bought, its card is marked not
    /// accessible, the car is put in use and the game saves. On failure only the card button shows
    /// the no-cards popup; the diamond button does nothing more.
    /// </summary>
    private void BuyCar(bool isForDiamonds)
    {
        var cardName = PlayerCarInformation.NameCard;
        bool result = false;
        result = PlayerData.Instance.BuyForCard(cardName, PlayerCarInformation.CardCostCar);
        
        if (result)
        {
            PlayerData.CarInformation.BuyCar(PlayerCarInformation.CarType);
            PlayerData.CardsConfig.SetNotAccessibleCard(cardName);
            UseCar();

            Singleton<AudioController>.Instance.PlayBuy();
            
            PlayerData.Instance.Save();
        }
        else if(!isForDiamonds)
        {
            Singleton<AudioController>.Instance.PlayTap();
            MenuController.Instance.GuiController.showScreen<ScreenPopupMenu>(LocalizationService.Instance.GetTextByKey("Message.PopupNoCards"));
        }
    }
    /// <summary>
    /// Reports the last viewed car, then puts the last bought car back in use, so browsing an
    /// unbought car never leaves it selected. The game saves afterwards.
    /// </summary>
    private void OnDisable()
    {
        SendAnalytics();

        //возвращаем юзала на последнюю приобретенную машину
        PlayerData.CarInformation.ReturnToLastBoughtedCarInUse();
        PlayerData.Instance.Save();
    }
    /// <summary>
    /// Advances the view timer and updates the cooldown flag and text every frame while the screen
    /// is active.
    /// </summary>
    private void Update()
    {
        viewTime += Time.deltaTime;
        UpdateCooldownTimer();
    }

    /// <summary>
    /// Reports only an unbought current car that was viewed for more than one second. The event
    /// carries its type, localized name and view time in seconds.
    /// </summary>
    private void SendAnalytics()
    {
        var currentCarInformation = PlayerData.CarInformation.CurrentCar;

        if (!currentCarInformation.IsBougth)
        {
            var currentCarType = currentCarInformation.CarType;

            if (viewTime > 1)
            {
                string nameEvent = "Просмотр некупленной машины в гараже";
                var keyValues = new Dictionary<string, object>
                {
                    { "Тип машины", currentCarType },
                    { "Название", LocalizationService.Instance.GetTextByKey(PlayerData.CarInformation.GetCarOfType(currentCarType).NameCar) },
                    { "Время просмотра в секундах", viewTime }
                };

                Analytics.CustomEvent(nameEvent, keyValues);
            }
        }
    }
}
