/*
 * Popup that offers oil either for diamonds (the FullOilTank product) or for a rewarded ad (the
 * OilForAds1 product). Show fills the titles and the diamond price from the in-app config and
 * localizes the title keys. The diamond button goes through the diamond purchase dialog, and the
 * ad button goes through the ad service. Both success paths grant oil through BuyNotForReal and
 * then hide the popup.
 */
using System;
using System.Linq;
using GM.Localization;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class EmptyOilTankPopup : ExtraPopup
{
    [SerializeField]
    private Button cancelButton;
    [SerializeField]
    private Button buyForDiamondsButton;
    [SerializeField]
    private Button buyForAdsButton;

    [SerializeField]
    private Text titleForDiamondsText;
    [SerializeField]
    private Text titleForAdsText;

    [SerializeField]
    private Text costDiamondsText;

    /// <summary>
    /// The product granted when an ad completes; it is set again on each ad request.
    /// </summary>
    InAppConcretType forAdsInAppProductType;

    public void Start()
    {
        cancelButton.onClick.AddListener(CancelButtonClick);
        buyForDiamondsButton.onClick.AddListener(BuyForDiamondsButtonClick);
        buyForAdsButton.onClick.AddListener(BuyForAdsButtonClick);
    }

    public override void Show()
    {
        var inAppProduct = PlayerData.inAppConfig.GetDataByType(InAppConcretType.FullOilTank);
        string inAppTitle = string.IsNullOrEmpty(inAppProduct.titleKey) ? string.Empty : MonoSingleton<LocalizationService>.Instance.GetTextByKey(inAppProduct.titleKey);
        string inAppCost = inAppProduct.diamondsCost.ToString();

        // Text from the first '(' onward is dropped, unless the '(' is the first character; commas
        // then become spaces. For example, "Oil,Tank (5)" becomes "Oil Tank ". A missing title key
        // leaves an empty title.
        int bracket_index = inAppTitle.IndexOf("(");
        if (bracket_index >= 1)
        {
            inAppTitle = inAppTitle.Substring(0, bracket_index);
        }
        inAppTitle = inAppTitle.Replace(",", " ");

        titleForDiamondsText.text = inAppTitle;
        costDiamondsText.text = inAppCost;

        var inAppProductAds = PlayerData.inAppConfig.GetDataByType(InAppConcretType.OilForAds1);
        string inAppAdsTitle = string.IsNullOrEmpty(inAppProductAds.titleKey) ? string.Empty : MonoSingleton<LocalizationService>.Instance.GetTextByKey(inAppProductAds.titleKey);

        int bracket_index2 = inAppAdsTitle.IndexOf("(");
        if (bracket_index2 >= 1)
        {
            inAppAdsTitle = inAppAdsTitle.Substring(0, bracket_index2);
        }
        inAppAdsTitle = inAppAdsTitle.Replace(",", " ");

        titleForAdsText.text = inAppAdsTitle;

        // The base Show runs last, so the texts are set before the popup becomes visible.
        base.Show();
    }

    private void CancelButtonClick()
    {
        Hide();
    }

    private void BuyForDiamondsButtonClick()
    {
        var InfoProduct = PlayerData.inAppConfig.data.FirstOrDefault(data => data.type == InAppConcretType.FullOilTank);
        // The grant and the Hide are passed as the dialog's callback, so they run only if
        // BuyForDiamondsDialog invokes it.
        PlayerData.Instance.BuyForDiamondsDialog(InfoProduct.diamondsCost, () =>
        {
            BuyNotForReal(true, InfoProduct.type);
            Hide();
        });
    }

    private void BuyForAdsButtonClick()
    {
        forAdsInAppProductType = InAppConcretType.OilForAds1;

        // Both ad outcomes remove both handlers, so a subscription lasts for one ad result. A
        // completed ad grants oil and hides the popup; an incomplete ad only unsubscribes.
        GMHZ_Show.IncentivizedComplited += CompleteAds;
        GMHZ_Show.IncentivizedIncomplited += UnsubscribeToAds;

        GMHZ_Show.Instance.ShowIncentivized();
    }

    private void CompleteAds()
    {
        BuyNotForReal(true, forAdsInAppProductType);
        UnsubscribeToAds();

        Hide();
    }

    private void UnsubscribeToAds()
    {
        GMHZ_Show.IncentivizedComplited -= CompleteAds;
        GMHZ_Show.IncentivizedIncomplited -= UnsubscribeToAds;
    }

    /// <summary>
    /// Only Oil-section products grant anything. amoundSecond is requested one unit at a time, and
    /// each unit is added only while Oil is below MaxOil. amound is then added in one call without
    /// that check. If each ChangeOil(1) raises Oil by one, then Oil 3, MaxOil 5 and amoundSecond 4
    /// add two units.
    /// </summary>
    private void BuyNotForReal(bool isPaid, InAppConcretType productType)
    {
        if (isPaid)
        {
            var neededInApp = PlayerData.inAppConfig.data.FirstOrDefault(data => data.type == productType);
            if (neededInApp.SectionType == InAppSectionType.Oil)
            {
                if (neededInApp.amoundSecond > 0)
                {
                    var amount = neededInApp.amoundSecond;
                    while (amount > 0)
                    {
                        amount--;
                        if (PlayerData.Instance.Oil < PlayerData.Instance.MaxOil)
                            PlayerData.Instance.ChangeOil(1, true);
                    }
                }
                if (neededInApp.amound > 0)
                    PlayerData.Instance.ChangeOil(neededInApp.amound, true);
            }
        }
    }

}
