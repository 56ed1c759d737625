/*
 * Drives a reusable popup with a message, a close button and an optional second button that works
 * as a diamond purchase, a plain confirm or a priced buy. Show(text) first resets the popup
 * through ClearPopup, which hides the second button, so a SetPopup method has to be called after
 * Show(text) or its setup is partly undone. Each SetPopup method sets the button labels through
 * LocalizationService and stores the callback that OnBuyButtonClick runs after hiding the popup.
 * SetPopupUpWithBuy builds on SetPopupWithDialog, then shows a price with an icon taken from
 * earnSettings by EarnType.
 */
using GM.Localization;
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class ScreenPopupMenu : ScreenGUI
{
    [SerializeField] private Text _descriptionInfoText;
    [SerializeField] private Button _closeButton;
    [SerializeField] private Text _closeButtonNameText;
    /// <summary>
    /// Localization key for the default close label, used by ClearPopup and whenever a caller asks
    /// for the default close text.
    /// </summary>
    [SerializeField] private string _keyCloseButtonNameText = "button.Ok";

    [Header("With Diamonds")]
    [SerializeField] private Button buyForDiamondsButton;
    [SerializeField] private Text buyForDiamondsText;
    [SerializeField] private Text buyForDiamondsCostText;
    [SerializeField] private Image diamondImage;

    [Header("For Buy")]
    [SerializeField] private PopupEarnSettings[] earnSettings;

    [SerializeField] private string keyBuyButtonText = "button.Buy";
    
    /// <summary>
    /// Callback run by OnBuyButtonClick; the SetPopup methods set it, and it stays until one of
    /// them replaces it.
    /// </summary>
    private Action OnBuyButtonClickAction;

    private void Start()
    {
        // Clearing first leaves the close button with only this hide-and-tap handler.
        _closeButton.onClick.RemoveAllListeners();
        _closeButton.onClick.AddListener(() =>
        {
            Hide();
            Singleton<AudioController>.Instance.PlayTap();
        });
        
        // The buy button is optional in the Inspector, so its listener is wired only when one is
        // assigned.
        if (buyForDiamondsButton)
        {
            buyForDiamondsButton.onClick.AddListener(OnBuyButtonClick);
        }
    }

    /// <summary>
    /// Restores the default close label and hides the buy button, so a plain Show(text) gives a
    /// message with only the close button.
    /// </summary>
    private void ClearPopup()
    {
        _closeButtonNameText.text = LocalizationService.Instance.GetTextByKey(_keyCloseButtonNameText);

        if (buyForDiamondsButton)
        {
            buyForDiamondsButton.gameObject.SetActive(false);
        }
    }
    
    public override void Show(string text)
    {
        ClearPopup();
        
        Show();
        _descriptionInfoText.text = text;
    }

    /// <summary>
    /// With diamondsCost 0 the cost text and diamond icon are hidden; with 50 both show and the
    /// text reads 50. When the buy button is not wanted, the stored callback is left as it was.
    /// </summary>
    public void SetPopupWithDiamonds(bool isNeedDefaultCloseText, string closeTextKey, bool isNeedBuyForDiamondsButton, bool isNeedDefaultBuyText, string buyForDiamondsTextKey, int diamondsCost, Action OnBuyButtonClickAction)
    {
        string closeTextLocal = closeTextKey;
        if (isNeedDefaultCloseText)
        {
            closeTextLocal = _keyCloseButtonNameText;
        }
        _closeButtonNameText.text = LocalizationService.Instance.GetTextByKey(closeTextLocal);

        buyForDiamondsButton.gameObject.SetActive(isNeedBuyForDiamondsButton);
        if (isNeedBuyForDiamondsButton)
        {
            string buyButtonTextLocal = buyForDiamondsTextKey;
            if (isNeedDefaultBuyText)
            {
                buyButtonTextLocal = keyBuyButtonText;
            }
            buyForDiamondsText.text = LocalizationService.Instance.GetTextByKey(buyButtonTextLocal);

            buyForDiamondsCostText.text = $"{diamondsCost}";
            buyForDiamondsCostText.gameObject.SetActive(diamondsCost > 0);
            
            if (diamondImage)
            {
                diamondImage.gameObject.SetActive(diamondsCost > 0);
            }

            this.OnBuyButtonClickAction = OnBuyButtonClickAction;
        }
    }

    public void SetPopupWithDialog(bool isNeedDefaultCloseText, string closeTextKey, bool isNeedDefaultOkText, string okTextKey, Action OnOkButtonClickAction)
    {
        string closeTextLocal = closeTextKey;
        if (isNeedDefaultCloseText)
        {
            closeTextLocal = _keyCloseButtonNameText;
        }
        _closeButtonNameText.text = LocalizationService.Instance.GetTextByKey(closeTextLocal);
        
        string okTextLocal = okTextKey;
        if (isNeedDefaultOkText)
        {
            okTextLocal = _keyCloseButtonNameText;
        }
        buyForDiamondsText.text = LocalizationService.Instance.GetTextByKey(okTextLocal);
        
        buyForDiamondsButton.gameObject.SetActive(true);

        buyForDiamondsCostText.gameObject.SetActive(false);
            
        if (diamondImage)
        {
            diamondImage.gameObject.SetActive(false);
        }

        OnBuyButtonClickAction = OnOkButtonClickAction;
    }

    /// <summary>
    /// Uses diamondImage without the null check the other setups make, so this setup needs it
    /// assigned.
    /// </summary>
    public void SetPopupUpWithBuy(EarnType earnType, int cost, bool isNeedDefaultCloseText, string closeTextKey, bool isNeedDefaultOkText, string okTextKey, Action OnOkButtonClickAction)
    {
        SetPopupWithDialog(isNeedDefaultCloseText, closeTextKey, isNeedDefaultOkText, okTextKey, OnOkButtonClickAction);
        
        buyForDiamondsCostText.gameObject.SetActive(true);
        buyForDiamondsCostText.text = $"{cost}";
        diamondImage.gameObject.SetActive(true);

        SetCostImageByType(earnType);
    }

    private void SetCostImageByType(EarnType earnType)
    {
        Sprite currentSprite = null;
        // The first entry matching earnType wins; with no match the image gets a null sprite.
        var currentSettings = earnSettings.FirstOrDefault(x => x.type == earnType);
        if (currentSettings != null)
        {
            currentSprite = currentSettings.sprite;
        }

        diamondImage.sprite = currentSprite;
    }

    private void OnBuyButtonClick()
    {
        // The popup is hidden before the stored callback runs, and a null callback just closes it.
        Hide();
        OnBuyButtonClickAction?.Invoke();
    }
}

/// <summary>
/// Inspector entry pairing an earn type with the sprite SetCostImageByType shows next to the price.
/// </summary>
[Serializable]
public class PopupEarnSettings
{
    public EarnType type;

    public Sprite sprite;
}
