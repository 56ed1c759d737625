/*
 * Runs the damaged-car menu screen. On every enable it reads the current car from PlayerData,
 * picks one of four states, shows only that state's objects and message, and fills the repair and
 * cooldown prices. Repairs are paid in gold, and cooldowns in diamonds or by watching a rewarded
 * ad; each completed purchase changes PlayerData and refreshes the whole screen.
 * ScreenCarDamageTypedPart holds, per state, the objects to show and the localization key of its
 * message.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using GM.Localization;
using System.Linq;

public class ScreenCarDamaged : MenuWithShortTopPanel
{
    [Header("ScreenCarDamaged")]
    [SerializeField] private Button nextButton = default;
    [Header("ScreenCarDamaged")]
    [SerializeField] private Button gargeButton = default;
    [SerializeField] private Text messageText = default;

    [Header("Indicators")]
    [SerializeField] private DisplayConditionCarInMenu playerCarDisplayCondition = default;
    [SerializeField] private CarIndicatorsPanel carIndicatorsPanel = default;

    [Header("Data")]
    [SerializeField] private ScreenCarDamageTypedPart[] typedParts = default;

    [Header("Repair")]
    [SerializeField] private Button repairSmallButton = default;
    [Header("Repair")]
    [SerializeField] private Button repairHardButton = default;
    [SerializeField] private Text repairSmallCostText = default;
    [SerializeField] private Text repairHardCostText = default;

    [Header("Cooldown")]
    [SerializeField] private Button cooldownForDiamondsButton = default;
    [SerializeField] private Button cooldownForAdsButton = default;
    [SerializeField] private Text costCooldownForDiamondsText = default;

    private int costRepair;
    private int costCooldown;

    /// <summary>
    /// Calls the base screen's Start before wiring the buttons. Listeners are added here once,
    /// while the view content is rebuilt on every enable.
    /// </summary>
    private void Start()
    {
        base.Start();
        SetButtonsActions();
    }

    private void SetButtonsActions()
    {
        nextButton.onClick.AddListener(OnNextButtonClick);
        gargeButton.onClick.AddListener(OnGarageButtonClick);
        repairSmallButton.onClick.AddListener(OnRepairButtonClick);
        repairHardButton.onClick.AddListener(OnRepairButtonClick);
        cooldownForDiamondsButton.onClick.AddListener(CooldownForDiamonds);
        cooldownForAdsButton.onClick.AddListener(CooldownForAds);
    }

    private void OnEnable()
    {
        RefreshScreen();
    }

    private void RefreshScreen()
    {
        ShowCarCondition();
        FillTypedPart();
        carIndicatorsPanel.UpdateIndicatorsPanel();
    }

    private void ShowCarCondition()
    {
        playerCarDisplayCondition.Init();
    }

    private void FillTypedPart()
    {
        ScreenCarDamagedState currentState = FindCurrentState();
        SetCurrentStateActive(currentState);

        FillRepair();
        FillCoolDown();
    }

    /// <summary>
    /// Checks in priority order: hard damage, then overheating, then any damage. With a minimum
    /// part condition of 30, a worst part at 40 damage is HardDamage even if the car is also too
    /// hot, and a worst part at 10 with normal temperature is SmallDamage.
    /// </summary>
    private ScreenCarDamagedState FindCurrentState()
    {
        ScreenCarDamagedState currentState;

        var currentCar = PlayerData.CarInformation.CurrentCar;
        bool isCarDamaged = PlayerData.CarInformation.FindMaxDamagePart(currentCar.CarType) > 0;
        bool isHardDamaged = PlayerData.CarInformation.FindMaxDamagePart(currentCar.CarType) > PlayerData.SettingDamage.MinimumСonditionPart;
        bool isTemperatureOutOfLimits = currentCar.isTemperatureOutOfLimits;

        if (isHardDamaged)
        {
            currentState = ScreenCarDamagedState.HardDamage;
        }
        else if (isTemperatureOutOfLimits)
        {
            currentState = ScreenCarDamagedState.TemperatureOutOfLimits;
        }
        else if (isCarDamaged)
        {
            currentState = ScreenCarDamagedState.SmallDamage;
        }
        else
        {
            currentState = ScreenCarDamagedState.AllRight;
        }
        return currentState;
    }

    private void SetCurrentStateActive(ScreenCarDamagedState currentState)
    {
        // First throws unless typedParts has an entry for the chosen state. All parts are hidden
        // before the chosen one is shown, so an object listed under several states ends up visible
        // whenever the chosen state lists it.
        ScreenCarDamageTypedPart carDamageTypedPart =
            typedParts.First(x => x.state == currentState);

        foreach (var typedPart in typedParts)
        {
            typedPart.SetActiveObjects(false);
        }
        carDamageTypedPart.SetActiveObjects(true);

        messageText.text = LocalizationService.Instance.
            GetTextByKey(carDamageTypedPart.GetMessageKey());
    }

    /// <summary>
    /// Cost is the car's overall damage times its per-unit repair price, clamped to
    /// 0..CostAllRepearCar and rounded to an integer. For example, 0.5 * 300 = 150 with a cap of
    /// 100 gives 100. Both repair buttons show and charge this same amount.
    /// </summary>
    private void FillRepair()
    {
        var currentCar = PlayerData.CarInformation.CurrentCar;
        costRepair = Convert.ToInt32(Mathf.Clamp( PlayerData.CarInformation.ConditionDamageCar(currentCar.CarType) *
                    currentCar.CostRepearCar, 0, currentCar.CostAllRepearCar));
        repairSmallCostText.text = costRepair.ToString();
        repairHardCostText.text = costRepair.ToString();
    }

    private void OnGarageButtonClick()
    {
        Singleton<SceneLoaderController>.Instance.GoToGarage();
        Hide();
    }

    private void OnNextButtonClick()
    {
        _controller.showScreen<ScreenBoosterShop>(false);

    }

    /// <summary>
    /// The lambda repairs the current car, saves and refreshes the screen; it is handed to the gold
    /// purchase dialog, which decides whether it runs.
    /// </summary>
    private void OnRepairButtonClick()
    {
        Singleton<AudioController>.Instance.PlayTap();
        PlayerData.Instance.BuyForGoldDialog(costRepair, () => {
            Singleton<AudioController>.Instance.PlayUpgdare();
            PlayerData.CarInformation.RepearCar(PlayerData.CarInformation.CurrentCar.CarType);
            PlayerData.Instance.Save();
            RefreshScreen();
        });
    }

    private void FillCoolDown()
    {
        costCooldown = Singleton<CoolDownTemperatureSystem>.Instance.costToCoolDownForDiamonds;
        costCooldownForDiamondsText.text = costCooldown.ToString();
    }

    private void CooldownForDiamonds()
    {
        Singleton<AudioController>.Instance.PlayTap();
        PlayerData.Instance.BuyForDiamondsDialog(costCooldown, () => {
            Singleton<AudioController>.Instance.PlayUpgdare();
            CompleteCooldownAds();
        });
    }

    /// <summary>
    /// Handlers are attached to the static ad events only for this showing. Both outcomes remove
    /// them, so a later ad does not cool the car again or stack duplicate handlers.
    /// </summary>
    private void CooldownForAds()
    {
        if (GMHZ_Show.IncentivizedAvailable)
        {
            GMHZ_Show.IncentivizedComplited += CompleteCooldownAds;
            GMHZ_Show.IncentivizedIncomplited += UnsubscribeFromCooldownAds;
            GMHZ_Show.Instance.ShowIncentivized();
        }
        else
        {
            GameManager.Instance.PausePanelInformation.Show(LocalizationService.Instance.GetTextByKey("Message.DontHaveAds"));
        }
    }

    /// <summary>
    /// Shared by the diamond and ad paths. Removing delegates that were never added leaves the
    /// events unchanged, so the unsubscribe does nothing on the diamond path.
    /// </summary>
    private void CompleteCooldownAds()
    {
        UnsubscribeFromCooldownAds();
        PlayerData.CarInformation.CooldownCar(PlayerData.CarInformation.CurrentCar.CarType);
        RefreshScreen();
    }

    private void UnsubscribeFromCooldownAds()
    {
        GMHZ_Show.IncentivizedComplited -= CompleteCooldownAds;
        GMHZ_Show.IncentivizedIncomplited -= UnsubscribeFromCooldownAds;
    }
}

/// <summary>
/// Inspector-serialized group tying one screen state to the objects shown for it and the
/// localization key of its message.
/// </summary>
[Serializable]
public class ScreenCarDamageTypedPart
{
    public ScreenCarDamagedState state;
    [SerializeField] private GameObject[] objectsForState;
    [SerializeField] private string messageKey;

    public void SetActiveObjects(bool value)
    {
        foreach (var currentObject in objectsForState)
        {
            currentObject.SetActive(value);
        }
    }
    public string GetMessageKey()
    {
        return messageKey;
    }
}
