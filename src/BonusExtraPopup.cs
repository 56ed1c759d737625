/*
 * Popup offering a fixed gold bonus set in the inspector. Start writes the amount into both text
 * fields and wires the button, removing earlier listeners so the handler is never added twice.
 * Clicking adds the gold, hides the popup and plays the purchase sound. If the rate-us extra has
 * not been taken yet, it asks PlayerData to check the rate-us popup.
 */
using GM.Localization;
using UnityEngine;
using UnityEngine.UI;

public class BonusExtraPopup : ExtraPopup
{
    [SerializeField]
    private Text bonusAmountText;
    [SerializeField]
    private Text bonusAmountBackText;
    [SerializeField]
    private Button getBonusButton;

    [SerializeField]
    private int _bonusAmount;

    private void Start()
    {
        getBonusButton.onClick.RemoveAllListeners();
        getBonusButton.onClick.AddListener(OnGetBonusButtonClick);
        SetAmountValue(_bonusAmount);
    }

    private void SetAmountValue(int value)
    {
        _bonusAmount = value;
        bonusAmountText.text = value.ToString();
        bonusAmountBackText.text = value.ToString();
    }

    private void OnGetBonusButtonClick()
    {
        PlayerData.Instance.ChangeGold(_bonusAmount, true);
        Hide();
        Singleton<AudioController>.Instance.PlayBuy();
        if (!PlayerData.ExtraIsGetRateUs)
        {
            PlayerData.Instance.CheckExtraBonuses(ExtraPopupType.RateUs);
        }
    }
}
