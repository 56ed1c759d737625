/*
 * Popup that sells the Pack1 starter pack through Purchaser. Show combines the localized title and
 * description from the in-app config with the store's localized price and ISO currency code. Buy
 * starts the store purchase and hides the popup.
 */
using System;
using System.Linq;
using GM.Localization;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Purchasing;
using UnityEngine.UI;

public class StarterPackPopup : ExtraPopup
{
    [SerializeField]
    private Button cancelButton;
    [SerializeField]
    private Button buyButton;

    [SerializeField]
    private Text titleText;
    [SerializeField]
    private Text descriptionText;

    [SerializeField]
    private Text costText;

    public void Start()
    {
        cancelButton.onClick.AddListener(CancelButtonClick);
        buyButton.onClick.AddListener(BuyButtonClick);
    }

    /// <summary>
    /// The ContextMenu attribute lets Show be run from the component's Inspector menu.
    /// </summary>
    [ContextMenu("Show")]
    public override void Show()
    {
        var inAppProduct = PlayerData.inAppConfig.GetDataByType(InAppConcretType.Pack1);
        Product productInfo = Purchaser.Instance.GetInfoAboutProduct(inAppProduct.productId);

        var titile = string.IsNullOrEmpty(inAppProduct.titleKey) ? string.Empty : MonoSingleton<LocalizationService>.Instance.GetTextByKey(inAppProduct.titleKey);
        var description = string.IsNullOrEmpty(inAppProduct.descriptionKey) ? string.Empty : MonoSingleton<LocalizationService>.Instance.GetTextByKey(inAppProduct.descriptionKey);
        var cost = productInfo.metadata.localizedPrice.ToString() + " " + productInfo.metadata.isoCurrencyCode;

        // Title trimming works as in the oil popup: text from the first '(' onward is dropped
        // unless the '(' starts the string, and commas become spaces. In the description, only the
        // commas are replaced.
        int bracket_index = titile.IndexOf("(");
        if (bracket_index >= 1)
        {
            titile = titile.Substring(0, bracket_index);
        }

        titile = titile.Replace(",", " ");
        description = description.Replace(",", " ");

        titleText.text = titile;
        descriptionText.text = description;
        costText.text = cost;

        base.Show();
    }

    private void CancelButtonClick()
    {
        Hide();
    }

    private void BuyButtonClick()
    {
        // Handlers are added before BuyProduct, so a result raised during that call is still
        // caught. Either outcome removes both handlers, and the popup is already hidden right
        // after the call.
        Purchaser.Instance.onPurchaseComplete += UnsubscribeFromInAppWithHIde;
        Purchaser.Instance.onPurchaseFailed += UnsubscribeFromInApp;

        Purchaser.Instance.BuyProduct(PlayerData.inAppConfig.data.First(inApp => inApp.type == InAppConcretType.Pack1));
        Hide();
    }

    private void UnsubscribeFromInAppWithHIde()
    {
        UnsubscribeFromInApp();
        Hide();
    }

    private void UnsubscribeFromInApp()
    {
        Purchaser.Instance.onPurchaseComplete -= UnsubscribeFromInAppWithHIde;
        Purchaser.Instance.onPurchaseFailed -= UnsubscribeFromInApp;
    }
}
