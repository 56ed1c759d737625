/*
 * Shows a popup offering to disable ads, labelled with the store's localized price, and passes
 * each of its three buttons on to callbacks supplied by the caller. SetDialogAndShow stores the
 * callbacks and opens the popup. The skip and show buttons run their callback and close the popup
 * at once. The buy button starts a store purchase and listens on Purchaser's completion and
 * failure events, closing the popup only when the purchase completes.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

public class InAppDisableAdsDialog : MonoBehaviour
{
    [SerializeField]
    private GameObject popupGO;
    [SerializeField]
    private Text buyCostText;
    [SerializeField]
    private System.Action dontshowButtonAction;
    [SerializeField]
    private System.Action showButtonAction;
    [SerializeField]
    private System.Action buyButtonAction;

    [SerializeField]
    private Button dontshowButton;
    [SerializeField]
    private Button showButton;
    [SerializeField]
    private Button buyButton;

    public void Awake()
    {
        dontshowButton.onClick.AddListener(DontShowButtonClick);
        showButton.onClick.AddListener(ShowButtonClick);
        buyButton.onClick.AddListener(BuyButtonClick);
    }

    public void SetDialogAndShow(Action dontshowButtonAction, Action showButtonAction, Action buyButtonAction)
    {
        this.dontshowButtonAction = dontshowButtonAction;
        this.showButtonAction = showButtonAction;
        this.buyButtonAction = buyButtonAction;

        Show();

        InAppProductData inApp = PlayerData.inAppConfig.GetDataByType(InAppConcretType.DisableAds);

        Product product = Purchaser.Instance.GetInfoAboutProduct(inApp.productId);

        // The price text is the localized amount followed by the ISO currency code, for example
        // "0.99 USD".
        buyCostText.text = product.metadata.localizedPrice.ToString() + " " + product.metadata.isoCurrencyCode;
    }

    private void DontShowButtonClick()
    {
        dontshowButtonAction?.Invoke();
        Hide();
    }

    private void ShowButtonClick()
    {
        showButtonAction?.Invoke();
        Hide();
    }

    private void BuyButtonClick()
    {
        buyButtonAction?.Invoke();
        // Handlers are attached before BuyProduct, so a result raised during that call is caught;
        // completion hides the popup, while failure only detaches the handlers and leaves the
        // popup open.
        Purchaser.Instance.onPurchaseComplete += UnsubscribeFromInAppWithHIde;
        Purchaser.Instance.onPurchaseFailed += UnsubscribeFromInApp;
        Purchaser.Instance.BuyProduct(PlayerData.inAppConfig.data.First(inApp => inApp.type == InAppConcretType.DisableAds));
    }
    private void UnsubscribeFromInAppWithHIde()
    {
        UnsubscribeFromInApp();
        Hide();
    }
    private void UnsubscribeFromInApp()
    {
        // Both handlers are detached whichever event fired, so a later purchase elsewhere does not
        // close this popup.
        Purchaser.Instance.onPurchaseComplete -= UnsubscribeFromInAppWithHIde;
        Purchaser.Instance.onPurchaseFailed -= UnsubscribeFromInApp;
    }

    public void Hide()
    {
        popupGO.SetActive(false);
    }

    public void Show()
    {
        popupGO.SetActive(true);
    }

}
