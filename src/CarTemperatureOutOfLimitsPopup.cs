/*
 * Popup for an overheated engine. Show pauses the game with timeScale 0 and offers three choices.
 * Cancel fails the current task with the temperature cause. Paying diamonds or watching a rewarded
 * ad both end in CompleteCooldownAds, which cools the car, hides the popup and restores time. The
 * ad path subscribes to static events and removes both handlers on either outcome.
 */
using GM.Localization;
using UnityEngine;
using UnityEngine.UI;

public class CarTemperatureOutOfLimitsPopup : ExtraPopup
{
    [SerializeField]
    private Button cancelButton;
    [SerializeField]
    private Button buyForDiamondsButton;
    [SerializeField]
    private Button buyForAdsButton;
    [SerializeField]
    private Text costDiamondsText;

    private int costCooldown;

    /// <summary>
    /// Listeners are added without clearing, so they depend on Start running once per component.
    /// </summary>
    public void Start()
    {
        cancelButton.onClick.AddListener(CancelButtonClick);
        buyForDiamondsButton.onClick.AddListener(CooldownForDiamonds);
        buyForAdsButton.onClick.AddListener(CooldownForAds);
    }

    public override void Show()
    {
        InAppProductData data = PlayerData.inAppConfig.GetDataByType(InAppConcretType.FullOilTank);
        costDiamondsText.text = data.diamondsCost.ToString();
        base.Show();
        // FillCoolDown overwrites the FullOilTank price written above, so the shown price matches
        // costCooldown, the amount charged.
        FillCoolDown();

        Time.timeScale = 0f;
    }

    private void FillCoolDown()
    {
        costCooldown = CoolDownTemperatureSystem.Instance.costToCoolDownForDiamonds;
        costDiamondsText.text = costCooldown.ToString();
    }

    private void CancelButtonClick()
    {
        GameManager.Instance.SetCauseDeath(CauseOfDeathEnum.TemperatureOutOfLimit);
        MapMissions.Instance.CurrentMission.CurrentTask.FinishTask(false);
        Hide();
    }

    private void CooldownForDiamonds()
    {
        Singleton<AudioController>.Instance.PlayTap();
        PlayerData.Instance.BuyForDiamondsDialog(costCooldown, () =>
        {
            Singleton<AudioController>.Instance.PlayUpgdare();
            CompleteCooldownAds();
        });
    }

    private void CooldownForAds()
    {
        // Debug builds request an ad even when none is reported available.
        if (GMHZ_Show.IncentivizedAvailable || Debug.isDebugBuild)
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

    private void CompleteCooldownAds()
    {
        // Removing both handlers first keeps a later ad from cooling again through this popup. On
        // the diamond path the removal has nothing to remove.
        UnsubscribeFromCooldownAds();
        GameManager.Instance.CarController.CurrentCarView.GetComponent<CarTemperatureSystem>().CooldDown();
        Hide();
        Time.timeScale = 1;
    }

    private void UnsubscribeFromCooldownAds()
    {
        GMHZ_Show.IncentivizedComplited -= CompleteCooldownAds;
        GMHZ_Show.IncentivizedIncomplited -= UnsubscribeFromCooldownAds;
    }

}
