/*
 * A box in the box shop: shows its name, picture, description and cost. A tap buys the box for
 * gold through the confirm dialog, or for a rewarded ad when the box costs an ad, and then opens it
 * on the open-box screen.
 */
using UnityEngine;
using UnityEngine.UI;

public class BoxButton : MonoBehaviour
{
    [SerializeField] private Text _nameText;
    [SerializeField] private Text _descriptionText;
    [SerializeField] private Image _boxImage;
    [SerializeField] private Text _costText;
    [SerializeField] private GameObject _goldIcon;
    [SerializeField] private GameObject _adsIcon;
    [SerializeField] private Button _buyButton;

    private TypeBoxEnum _typeBox;
    private int _cost;
    private bool _isAdsCost;
    private ScreenOpenBox _screenOpenBox;

    public void Init(string nameBox, int cost, Sprite boxSprite, string description, TypeBoxEnum typeBox, bool isAdsCost,
        ScreenOpenBox screenOpenBox)
    {
        _typeBox = typeBox;
        _cost = cost;
        _isAdsCost = isAdsCost;
        _screenOpenBox = screenOpenBox;

        _nameText.text = nameBox;
        _descriptionText.text = description;
        _boxImage.sprite = boxSprite;
        _costText.text = cost.ToString();
        _goldIcon.SetActive(!isAdsCost);
        _adsIcon.SetActive(isAdsCost);

        _buyButton.onClick.RemoveAllListeners();
        _buyButton.onClick.AddListener(OnBuyButtonClick);
    }

    private void OnBuyButtonClick()
    {
        Singleton<AudioController>.Instance.PlayTap();
        if (_isAdsCost)
        {
            if (GMHZ_Show.IncentivizedAvailable)
            {
                GMHZ_Show.IncentivizedComplited += OnAdsComplete;
                GMHZ_Show.IncentivizedIncomplited += UnsubscribeToAds;
                GMHZ_Show.Instance.ShowIncentivized();
            }
        }
        else
        {
            PlayerData.Instance.BuyForGoldDialog(_cost, OpenBox);
        }
    }

    private void OnAdsComplete()
    {
        UnsubscribeToAds();
        OpenBox();
    }

    private void UnsubscribeToAds()
    {
        GMHZ_Show.IncentivizedComplited -= OnAdsComplete;
        GMHZ_Show.IncentivizedIncomplited -= UnsubscribeToAds;
    }

    private void OpenBox()
    {
        _screenOpenBox.OpenBox(_typeBox);
    }
}
