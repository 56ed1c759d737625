/*
 * Drives one shop tile for a booster pack. It shows how many of that booster the player owns, lets
 * the player toggle it on for the next run, and buys the pack with real money, diamonds or gold.
 * ScreenBoosterShop creates a tile per product and calls one of the Init overloads. The money
 * overload shows only the store button. The currency overload hides the store button and shows
 * each currency button that has a positive cost. After a gold or diamond purchase succeeds, the
 * pack's boosters are added to the player's config, the data is saved, and the count is refreshed.
 */
using System.Linq;
using GM.Localization;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

public class BoosterInApp : MonoBehaviour
{
    [SerializeField] private InAppConcretType _inAppConcretType;
    [SerializeField] private Image backInAppImage, innAppImage;
    [SerializeField] private Text costText, titleText, titleBackText, descriptionText;
    [SerializeField] private Image iconImage;
    [SerializeField] private Button buyButton;

    [SerializeField] private Button buyForDiamondsButton;
    [SerializeField] private Button buyForGoldButton;

    [SerializeField] private Text diamondCostText;
    [SerializeField] private Text goldCostText;
    
    [SerializeField] private Text _countPlayerBooster;
    [SerializeField] private Image _useImage;
    [SerializeField] private Button _useBoosterButton;
    [SerializeField] private int _countBooster;

    private TypeBoosterEnum _typeBooster;
    private bool _isUse;
    private TypeBackInAppEnum _typeBack;

    /// <summary>
    /// Fallback prices for the currency dialogs, replaced by any positive cost passed to the second
    /// Init; Awake lowers both to 100000 before that.
    /// </summary>
    private int _costDiamond = 1000000;
    private int _costGold = 1000000;

    private void Awake()
    {
        buyButton.onClick.AddListener(BuyInApp);
        buyForDiamondsButton.onClick.AddListener(BuyInDiamond);
        buyForGoldButton.onClick.AddListener(BuyInGold);
        
        // Existing listeners are removed before adding this one, so UseBooster is attached exactly
        // once.
        _useBoosterButton.onClick.RemoveAllListeners();
        _useBoosterButton.onClick.AddListener(UseBooster);

        _costDiamond = 100000;
        _costGold = 100000;
    }

    public void UpdateCountBooster()
    {
        _countBooster = PlayerData.BoosterConfig.GetInformationBooster(_typeBooster);
        _countPlayerBooster.text = _countBooster.ToString();
        
        // The use toggle is enabled only when at least one is owned and the booster's information
        // entry has AutoUse set; First throws if no entry has this type.
        _useBoosterButton.interactable = _countBooster > 0 &&
                                         PlayerData.BoosterConfig.BoosterInformationsList
                                             .First(booster => booster.TypeBooster == _typeBooster).AutoUse;
    }

    public void Init(InAppConcretType inAppConcretType, TypeBoosterEnum typeBooster, 
        string title, string description, string cost, TypeBackInAppEnum typeBack, Sprite backSprite, Sprite iconSprite)
    {
        _inAppConcretType = inAppConcretType;
        _typeBooster = typeBooster;
        _typeBack = typeBack;

        UpdateCountBooster();
        
        // Every Init starts the tile unselected and writes that state back to the config, so a
        // booster toggled on earlier is cleared when the tile is rebuilt.
        _isUse = false;
        _useImage.gameObject.SetActive(_isUse);
        PlayerData.BoosterConfig.UseBooster(_typeBooster, _isUse);

        if (backInAppImage)
        {
            backInAppImage.sprite = Resources.Load<UIDisplayInformation>("UIDisplayInformation")
                .GetSpriteBackInApp(_typeBack);
        }

        if (innAppImage)
        {
            innAppImage.sprite = backSprite;
        }

        if (titleText!=null)
        {
            titleText.text = title;
            if (titleBackText != null)
            {
                titleBackText.text = title;
            }
        }
        
        if (descriptionText != null)
        {
            descriptionText.text = description;
        }
        
        // The cost label is filled only while the store button component is enabled; the currency
        // overload passes an empty string here.
        if (costText != null && buyButton.enabled)
        {
            costText.text = cost;
        }
        
        if (iconImage)
        {
            iconImage.sprite = iconSprite;
            // Passing a Sprite to SetActive uses Unity's object-to-bool conversion, so the icon is
            // hidden when no sprite is given.
            iconImage.gameObject.SetActive(iconSprite);
        }
        
        // Currency buttons start hidden, and only the second overload turns them on.
        buyForDiamondsButton.gameObject.SetActive(false);
        buyForGoldButton.gameObject.SetActive(false);
    }

    public void Init(InAppConcretType inAppConcretType, TypeBoosterEnum typeBooster, 
        string title, string description, TypeBackInAppEnum typeBack, Sprite backSprite, Sprite iconSprite, int diamondCost, int goldCost)
    {
        // Runs the shared setup with an empty money price, then shows a currency button only for a
        // cost above zero. For example, diamondCost 50 and goldCost 0 shows the diamond button
        // priced at 50 and leaves gold hidden at its fallback price.
        Init(inAppConcretType, typeBooster, title, description, string.Empty,typeBack, backSprite, iconSprite);
        
        if (diamondCost > 0)
        {
            buyForDiamondsButton.gameObject.SetActive(true);
            diamondCostText.text = diamondCost.ToString();
            _costDiamond = diamondCost;
        }
        
        if (goldCost > 0)
        {
            buyForGoldButton.gameObject.SetActive(true);
            goldCostText.text = goldCost.ToString();
            _costGold = goldCost;
        }
        
        buyButton.gameObject.SetActive(false);
    }

    private void UseBooster()
    {
        _isUse = !_isUse;
        // The check mark follows the value returned by the config, not _isUse itself. The
        // background switches to DarkUse while selected.
        _useImage.gameObject.SetActive(PlayerData.BoosterConfig.UseBooster(_typeBooster, _isUse));
        backInAppImage.sprite = Resources.Load<UIDisplayInformation>("UIDisplayInformation")
            .GetSpriteBackInApp(_isUse ? TypeBackInAppEnum.DarkUse : _typeBack);
    }

    private void BuyInGold()
    {
        Singleton<AudioController>.Instance.PlayTap();
        
        // The callback given to the dialog looks up the pack by this tile's product type, adds its
        // booster type and count, saves, and refreshes the label.
        PlayerData.Instance.BuyForGoldDialog(_costGold,
            () =>
            {
                InAppProductData gameProduct = Resources.Load<InAppConfig>("InAppConfig").GetDataByType(_inAppConcretType);
                PlayerData.BoosterConfig.AddBooster(gameProduct.InAppPackBooster.TypeBooster, gameProduct.InAppPackBooster.CountBooster);
                PlayerData.Instance.Save();
                UpdateCountBooster();
            });
    }
    
    private void BuyInDiamond()
    {
        Singleton<AudioController>.Instance.PlayTap();
        
        PlayerData.Instance.BuyForDiamondsDialog(_costDiamond,
            () =>
            {
                // Same flow as the gold purchase, but reads the product from
                // PlayerData.inAppConfig instead of loading InAppConfig from Resources.
                InAppProductData gameProduct = PlayerData.inAppConfig.GetDataByType(_inAppConcretType);
                PlayerData.BoosterConfig.AddBooster(gameProduct.InAppPackBooster.TypeBooster, gameProduct.InAppPackBooster.CountBooster);
                PlayerData.Instance.Save();
                UpdateCountBooster();
            });
    }
    
    private void BuyInApp()
    {
        // Requests a store purchase for the first InAppConfig entry whose type matches; First
        // throws if none does.
        Singleton<Purchaser>.Instance.BuyProduct(Resources.Load<InAppConfig>("InAppConfig").data
            .First(inApp => inApp.type == _inAppConcretType));
        // The count refresh runs as soon as the purchase request returns.
        UpdateCountBooster();
    }
}
