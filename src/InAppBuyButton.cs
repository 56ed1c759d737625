/*
 * Drives one shop entry: it fills titles, texts, images and flags, and decides which purchase
 * button is visible. The first Init sets up all visuals and hides the diamond, gold and ads
 * buttons. The other three overloads store their callback, call the first Init with no cost text
 * and a null buy callback, then show their own button and hide the regular one. Start wires each
 * button to a handler that invokes the stored callback only if it is non-null. Callbacks are read
 * at click time, so Init may run before or after Start.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class InAppBuyButton : MonoBehaviour
{
    [SerializeField]
    private UnityEngine.UI.Button informationButton;
    [SpaceAttribute]
    [SerializeField]
    private Image backInAppImage;
    [SerializeField]
    private Text costText;

    [SerializeField]
    private GameObject titlePanelGO;
    [SerializeField]
    private Text titleText;
    [SerializeField]
    private Text descriptionText;
    [SerializeField]
    private Text titleBackText;

    [SerializeField]
    private GameObject shortTitlePanelGO;
    [SerializeField]
    private Text shortTitleText;
    [SerializeField]
    private Text shortTitleBackText;

    [SerializeField]
    private Image iconImage;
    [SerializeField]
    private Text amountText;
    [SerializeField]
    private UnityEngine.UI.Button buyButton;
    [SerializeField]
    private UnityEngine.UI.Button buyForDiamondsButton;
    [SerializeField]
    private UnityEngine.UI.Button buyForGoldButton;
    [SerializeField]
    private UnityEngine.UI.Button buyForAdsButton;
    [SerializeField]
    private Text diamondCostText;
    [SerializeField]
    private Text goldCostText;

    [SerializeField]
    private Image diamondsImage;
    [SerializeField]
    private Image amountPanelImage;

    [SerializeField]
    private Image simpleFlagImage;
    [SerializeField]
    private Image fireFlagImage;
    [SerializeField]
    private Image bestValueImage;

    [SerializeField]
    private Text discountValueText;
    [SerializeField]
    private Text discountInfoText;

    [SerializeField]
    private Image glowImage;
    
    [SerializeField]
    private Image downBlackImage;

    [SerializeField]
    private Image iappImage;

    /// <summary>
    /// The click handlers invoke these; each Init overload sets only its own, so the others keep
    /// values from earlier calls.
    /// </summary>
    private Action informationButtonClickAction;
    private Action buyButtonClickAction;
    private Action buyForDiamondsButtonClick;
    private Action buyForGoldButtonClick;
    private Action buyForAdsButtonClick;


    /// <summary>
    /// Core setup, also reached from every other overload. Null checks guard only some references.
    /// The title panels, discount texts, the three alternative buttons, buyButton, downBlackImage,
    /// amountPanelImage and iappImage are used without a check and must be assigned.
    /// </summary>
    public virtual void Init(string title, InAppTitleType titleType, string description, string cost, int amount, Sprite backSprite,
        Action buyButtonClickAction, 
        Sprite iconSprite,
        bool isDisplayAmount, bool isNeedDownBlackImage, bool isNeedAmountPanel,
        bool isNeedIappImage = false, Sprite iappImageSprite = null,
        bool isNeedIAppImageExtraTransform = false, Vector2 imagePosition = new Vector2(), Vector2 imageSize = new Vector2(),
        bool isNeedSimpleFlag = false, bool isNeedFireFlag = false, int discountValue = 0,
        bool isNeedBestValue = false, bool isNeedGlow = false)
    {
        // Overwritten on every call; the other overloads pass null here, so after them the regular
        // buy button does nothing.
        this.buyButtonClickAction = buyButtonClickAction;

        if (backInAppImage)
        {
            backInAppImage.sprite = backSprite;
        }
        // Short or Normal leaves exactly one title panel active, and None leaves neither; any
        // other value leaves both panels unchanged. The back text mirrors the title text.
        switch(titleType) {
            case InAppTitleType.None:
                titlePanelGO.SetActive(false);
                shortTitlePanelGO.SetActive(false);
                break;
            case InAppTitleType.Short:
                titlePanelGO.SetActive(false);
                shortTitlePanelGO.SetActive(true);
                if(shortTitleText != null) {
                    shortTitleText.text = title;
                }
                if(shortTitleBackText != null) {
                    shortTitleBackText.text = title;
                }

                break;
            case InAppTitleType.Normal:
                titlePanelGO.SetActive(true);
                shortTitlePanelGO.SetActive(false);
                if(titleText != null) {
                    titleText.text = title;
                }
                if(titleBackText != null) {
                    titleBackText.text = title;
                }
                break;
        }

        
        if(descriptionText != null) {
            descriptionText.text = description;
        }

        // Checks the Button component's enabled flag, not whether its GameObject is active, so a
        // disabled button keeps its previous cost text.
        if (costText != null && buyButton.enabled)
        {
            costText.text = cost;
        }

        if (iconImage)
        {
            iconImage.sprite = iconSprite;
            // The icon shows only when a sprite is given and amounts are displayed.
            iconImage.gameObject.SetActive(iconSprite && isDisplayAmount);
        }

        if (amountText)
        {   
            // Zero or a negative amount shows empty text, while 5 gives "5"; visibility still
            // follows isDisplayAmount.
            amountText.text = amount > 0 ? $"{amount}" : string.Empty;
            amountText.gameObject.SetActive(isDisplayAmount);
        }
    

        if (simpleFlagImage)
        {
            simpleFlagImage.gameObject.SetActive(isNeedSimpleFlag);
        }

        if (fireFlagImage)
        {
            fireFlagImage.gameObject.SetActive(isNeedFireFlag);
        }

        // The discount texts show if either flag is set; the value text is written either way, so
        // 25 becomes "25%".
        discountValueText.gameObject.SetActive(isNeedSimpleFlag || isNeedFireFlag);
        discountInfoText.gameObject.SetActive(isNeedSimpleFlag || isNeedFireFlag);

        discountValueText.text = $"{discountValue}%";

        if(bestValueImage) {
            bestValueImage.gameObject.SetActive(isNeedBestValue);
        }

        if(glowImage) {
            glowImage.gameObject.SetActive(isNeedGlow);
        }

        // The alternative buttons are hidden on every call, so the overloads must activate theirs
        // only after calling this method.
        buyForDiamondsButton.gameObject.SetActive(false);
        buyForGoldButton.gameObject.SetActive(false);
        buyForAdsButton.gameObject.SetActive(false);

        downBlackImage.gameObject.SetActive(isNeedDownBlackImage);
        amountPanelImage.gameObject.SetActive(isNeedAmountPanel);

        iappImage.gameObject.SetActive(isNeedIappImage);

        // Assigned even when the image is hidden; the null default clears any earlier sprite.
        iappImage.sprite = iappImageSprite;

        // Without the flag, position and size stay as the prefab or an earlier call left them.
        if (isNeedIAppImageExtraTransform)
        {
            iappImage.rectTransform.anchoredPosition = imagePosition;
            iappImage.rectTransform.sizeDelta = imageSize;
        }



    }

    /// <summary>
    /// Pays with diamonds or gold: a cost above zero shows that button with its cost, while zero or
    /// less leaves it hidden by the core Init. If both costs are zero, no purchase button stays
    /// visible.
    /// </summary>
    public
      virtual void Init(string title, InAppTitleType titleType, string description, int amount, Sprite backSprite, Sprite iconSprite,
     bool isDisplayAmount, bool isNeedDownBlackImage, bool isNeedAmountPanel,
     int diamondCost, Action buyForDiamondsButtonClick,
     int goldCost, Action buyForGoldButtonClick,
     bool isNeedIappImage = false, Sprite iappImageSprite = null,
     bool isNeedIAppImageExtraTransform = false, Vector2 imagePosition = new Vector2(), Vector2 imageSize = new Vector2())
    {
        // Stored before the core call, which does not touch these two fields.
        this.buyForDiamondsButtonClick = buyForDiamondsButtonClick;
        this.buyForGoldButtonClick = buyForGoldButtonClick;

        Init(title, titleType, description, string.Empty, amount, backSprite, null, iconSprite, isDisplayAmount, isNeedDownBlackImage, isNeedAmountPanel,
            isNeedIappImage, iappImageSprite, isNeedIAppImageExtraTransform, imagePosition, imageSize);

        if (diamondCost > 0)
        {
            buyForDiamondsButton.gameObject.SetActive(true);
            diamondCostText.text = $"{diamondCost}";
        }

        if (goldCost > 0)
        {
            buyForGoldButton.gameObject.SetActive(true);
            goldCostText.text = $"{goldCost}";
        }

        buyButton.gameObject.SetActive(false);

    }

    /// <summary>
    /// Free offer: reuses the diamond button and its callback slot for getFree, replaces the cost
    /// text with the localized free label, and hides the diamond icon.
    /// </summary>
    public virtual void Init(string title, InAppTitleType titleType, string description, int amount, Sprite backSprite, Sprite iconSprite,
   bool isDisplayAmount, bool isNeedDownBlackImage, bool isNeedAmountPanel,
   bool isFree, Action getFree,
   bool isNeedIappImage = false, Sprite iappImageSprite = null,
   bool isNeedIAppImageExtraTransform = false, Vector2 imagePosition = new Vector2(), Vector2 imageSize = new Vector2()) {

    
        buyForDiamondsButtonClick = getFree;

        Init(title, titleType, description, string.Empty, amount, backSprite, null, iconSprite, isDisplayAmount, isNeedDownBlackImage, isNeedAmountPanel,
            isNeedIappImage, iappImageSprite, isNeedIAppImageExtraTransform, imagePosition, imageSize);

        buyForDiamondsButton.gameObject.SetActive(true);
        diamondCostText.text = GM.Localization.MonoSingleton<GM.Localization.LocalizationService>.Instance.GetTextByKey("button.free.box");

        if (diamondsImage)
        {
            diamondsImage.gameObject.SetActive(false);
        }

        buyButton.gameObject.SetActive(false);
    }

    /// <summary>
    /// Ads offer: shows only the ads button, which runs buyForAdsButtonClick.
    /// </summary>
    public virtual void Init(string title, InAppTitleType titleType, string description, int amount, Sprite backSprite, Sprite iconSprite,
   bool isDisplayAmount, bool isNeedDownBlackImage, bool isNeedAmountPanel,
   Action buyForAdsButtonClick,
   bool isNeedIappImage = false, Sprite iappImageSprite = null,
   bool isNeedIAppImageExtraTransform = false, Vector2 imagePosition = new Vector2(), Vector2 imageSize = new Vector2())
    {
        this.buyForAdsButtonClick = buyForAdsButtonClick;
        Init(title, titleType, description, string.Empty, amount, backSprite, null, iconSprite, isDisplayAmount, isNeedDownBlackImage, isNeedAmountPanel,
            isNeedIappImage, iappImageSprite, isNeedIAppImageExtraTransform, imagePosition, imageSize);

        buyButton.gameObject.SetActive(false);
        buyForAdsButton.gameObject.SetActive(true);

    }

    /// <summary>
    /// Listeners are added only here, and Init only swaps the stored callbacks, so running Init
    /// again does not stack listeners. The information button is optional.
    /// </summary>
    private void Start()
    {
        buyButton.onClick.AddListener(OnBuyButtonClick);
        buyForDiamondsButton.onClick.AddListener(OnBuyForDiamondsButtonClick);
        buyForGoldButton.onClick.AddListener(OnBuyForGoldButtonClick);
        buyForAdsButton.onClick.AddListener(OnBuyForAdsButtonClick);
        if (informationButton)
        {
            informationButton.onClick.AddListener(OnInformationButtonClick);
        }

    }

    private void OnBuyButtonClick()
    {
        if (buyButtonClickAction != null)
        {
            buyButtonClickAction();
        }
    }

    private void OnBuyForDiamondsButtonClick()
    {
        if (buyForDiamondsButtonClick != null)
        {
            buyForDiamondsButtonClick();
        }

    }

    private void OnBuyForGoldButtonClick()
    {
        if (buyForGoldButtonClick != null)
        {
            buyForGoldButtonClick();
        }

    }

    private void OnBuyForAdsButtonClick()
    {
        if (buyForAdsButtonClick != null)
        {
            buyForAdsButtonClick();
        }

    }

    /// <summary>
    /// Calling with no argument clears the action, and the information button then does nothing.
    /// </summary>
    public void SetInformationAction(Action informationButtonClickAction = null) {

        this.informationButtonClickAction = informationButtonClickAction; 
    }

    private void OnInformationButtonClick() {
        if(informationButtonClickAction != null) {
            informationButtonClickAction();
        }
    }

}
