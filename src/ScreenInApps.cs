/*
 * Builds the in-app shop screen: it spawns one tab button per enabled section, and when a tab is
 * picked it rebuilds the scroll list of purchase buttons for that section's products. Each product
 * is sold for real money through Purchaser, for gold or diamonds through PlayerData dialogs, or
 * for a rewarded ad through GMHZ_Show. Paid-for goods reach the player through BuyNotForReal.
 * Non-consumables bought from the list are tracked in a dictionary and hidden every frame once
 * their receipt appears. Box products also get an information action that fills and shows
 * ScreenInAppsDescription.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using GM.Localization;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;
using UnityEngine.Analytics;

public class ScreenInApps : MenuWithTopPanel
{
  [SerializeField]
  private ScrollRect mainScrollRect;
  [SerializeField]
  private InAppSectionTypeButton sectionTypeButtonPrefab;
  [SerializeField]
  private InAppSpecSectionTypeButton specSectionTypeButtonPrefab;
  [SerializeField]
  private Transform sectionTypeButtonsContainer;
  [Header("InAppButtons'Prefabs")]
  [SerializeField]
  private InAppBuyButton inAppBuyButtonPrefab;
  [SerializeField]
  private InAppBuyButtonWithLock inAppBuyButtonWithLockPrefab;
  [SerializeField]
  private InAppBuyButtonWithTimer inAppBuyButtonWithTimerPrefab;

  [Header("Data")]
  [SerializeField]
  private InAppSectionData[] sectionsData;

  [Header("Other")]
  [SerializeField]
  private Sprite sectionChosedButtonSprite;
  [SerializeField]
  private Sprite sectionDontChosedButtonSprite;
  [SerializeField]
  private Sprite specSectionButtonSprite;
  [SerializeField]
  private Sprite specSectionDontChosedButtonSprite;
  [SerializeField]
  private Color specSectionColor;
  [SerializeField]
  private Color specDontChosedSectionColor;

  /// <summary>
  /// Hides the SpecialOffer tab. It is set only in Load and read only when the tab buttons are
  /// spawned.
  /// </summary>
  public bool isSpecialLocked;

  /// <summary>
  /// These two fields hold the product type and button of the latest rewarded-ad request, so that
  /// CompleteAds knows what to grant. A new ad request overwrites them.
  /// </summary>
  private InAppConcretType forAdsInAppProductType;
  private InAppBuyButton forAdsInAppButton;

  [Header("ScreenInApps")]
  [Header("Main")]
  public InAppSectionType sectionType = InAppSectionType.Diamonds;
  /// <summary>
  /// PlayerPrefs key under which DateTimeSaver keeps the time this screen first loaded.
  /// </summary>
  private string startDayKey = "inAppsStart";
  private List<InAppSectionTypeButton> spawnedSectionButtons = new List<InAppSectionTypeButton>();
  /// <summary>
  /// Holds real-money non-consumables whose buy button was clicked, so that Update can hide each
  /// button once the store reports a receipt. It is cleared on every list rebuild.
  /// </summary>
  private Dictionary<Product, InAppBuyButton> nonConsumableProductToInAppBuyButton = new Dictionary<Product, InAppBuyButton>();

  protected void Start()
  {
    SetNewOpenOptionsAction();

    base.Start();

    // Load must run before SpawnSectionsButtons, because isSpecialLocked decides whether the
    // SpecialOffer tab is created.
    Load();

    SpawnSectionsButtons();

    // Unity calls OnEnable before Start, so the first SetSelectedSection found no tab buttons to
    // tint. This call paints them now that they exist.
    SetBottomSprites();
  }

  protected override void OnBackButtonClick()
  {
    gameObject.SetActive(false);

    AudioController.Instance.PlayTap();
  }

  private void SetNewOpenOptionsAction()
  {
    newOpenOptionsAction = () =>
    {
      gameObject.SetActive(false);

      _controller.showScreen<ScreenSetting>(true);

      AudioController.Instance.PlayTap();
    };
  }

  /// <summary>
  /// On the first run it only stores the current time. On later runs it locks the special offer
  /// once more than a day has passed, except on Sundays. For example, first opened on Monday and
  /// reopened on Tuesday, it is locked, but on a later Sunday it is unlocked for that session.
  /// </summary>
  public void Load()
  {
    if (PlayerPrefs.HasKey(startDayKey))
    {
      int secondsBefore = DateTimeSaver.GetDifferenceInSeconds(startDayKey);

      if (secondsBefore > Constants.SECONDS_IN_DAY)
      {
        if (DateTime.Now.DayOfWeek != DayOfWeek.Sunday)
        {
          isSpecialLocked = true;
        }
      }
    }
    else
    {
      DateTimeSaver.SetDateTime(startDayKey, DateTime.Now);
      PlayerPrefs.Save();
    }
  }

  private void OnEnable()
  {
    SetSelectedSection(sectionType);
  }

  private void OnDisable()
  {
  }

  /// <summary>
  /// Sections with isNeedUse false get no tab. A locked SpecialOffer section leaves spawned null
  /// and is skipped as well.
  /// </summary>
  private void SpawnSectionsButtons()
  {
    foreach (var sectionData in sectionsData)
    {
      if (sectionData.isNeedUse == false)
        continue;

      InAppSectionTypeButton spawned = null;
      if (sectionData.type != InAppSectionType.SpecialOffer)
        spawned = Instantiate(sectionTypeButtonPrefab, sectionTypeButtonsContainer);
      else
      {
        if (!isSpecialLocked)
          spawned = Instantiate(specSectionTypeButtonPrefab, sectionTypeButtonsContainer);
      }

      if (spawned != null)
      {
        spawned.Init(sectionData.nameKey, sectionData.type, SetSelectedSection);

        spawnedSectionButtons.Add(spawned);
      }
    }
  }

  /// <summary>
  /// The tab buttons call this when pressed, and OnEnable calls it too. It retints the tabs and
  /// rebuilds the product list.
  /// </summary>
  private void SetSelectedSection(InAppSectionType type)
  {
    sectionType = type;

    SetBottomSprites();

    SpawnInAppButtons();
  }

  private void SetBottomSprites()
  {
    foreach (var siButton in spawnedSectionButtons)
    {
      Sprite sprite;
      // Special-offer tabs use their own selected and unselected sprite pair plus a tint color.
      // Ordinary tabs change only their sprite.
      if (siButton is InAppSpecSectionTypeButton specButtom)
      {
        sprite = (siButton.GetInAppSectionType() == sectionType) ? specSectionButtonSprite : specSectionDontChosedButtonSprite;
        siButton.SetButtonColor(
          siButton.GetInAppSectionType() == sectionType ? specSectionColor : specDontChosedSectionColor);
      }
      else
      {
        sprite = (siButton.GetInAppSectionType() == sectionType) ? sectionChosedButtonSprite : sectionDontChosedButtonSprite;
      }
      siButton.SetButtonSprite(sprite);
    }
  }

  private void SpawnInAppButtons()
  {
    // The list is rebuilt from scratch, so the tracking map is emptied too. Otherwise it would
    // point at destroyed buttons.
    mainScrollRect.content.ClearContainer();

    nonConsumableProductToInAppBuyButton.Clear();

    // First throws if sectionsData has no entry for the current sectionType. Entries with
    // isNeedUse false still match here.
    var data = sectionsData.First(x => x.type == sectionType);

    var typesInSection = data.typesInSection;

    foreach (var concretType in typesInSection)
    {
      InAppBuyButton spawnedButton;

      var inAppData = PlayerData.inAppConfig.GetDataByType(concretType);

      var inAppProduct = Purchaser.Instance.GetInfoAboutProduct(inAppData.productId);

      // A non-consumable that already has a receipt is owned and gets no button.
      if (inAppData.productType == ProductType.NonConsumable && inAppProduct.hasReceipt == true)
      {
        Debug.LogFormat("product has receipt: {0}", inAppProduct.receipt);
        continue;
      }

      if (inAppData.type == InAppConcretType.OilForAds2)
        spawnedButton = Instantiate(inAppBuyButtonWithTimerPrefab, mainScrollRect.content);
      else
        spawnedButton = Instantiate(inAppBuyButtonPrefab, mainScrollRect.content);

      string tileText = string.Empty;
      string descriptionText = string.Empty;
      string priceText = string.Empty;

      tileText = string.IsNullOrEmpty(inAppData.titleKey) ? string.Empty : LocalizationService.Instance.GetTextByKey(inAppData.titleKey);
      descriptionText = string.IsNullOrEmpty(inAppData.descriptionKey) ? string.Empty : LocalizationService.Instance.GetTextByKey(inAppData.descriptionKey);

      // The title is cut before its first bracket only when the bracket is not the first
      // character. For example, "Gold (x2)" becomes "Gold ", while "(x2)" stays whole.
      int bracketPosition = tileText.IndexOf("(");
      if (bracketPosition >= 1)
        tileText = tileText.Substring(0, bracketPosition);

      tileText = tileText.Replace(",", " ");
      descriptionText = descriptionText.Replace(",", " ");

      switch (inAppData.purchaseType)
      {
        case PurchaseType.Real:
          decimal localizedPrice = inAppProduct.metadata.localizedPrice;
          // The store's decimal price is joined with its currency code, for example 4.99 and USD
          // give "4.99 USD".
          priceText = localizedPrice + " " + inAppProduct.metadata.isoCurrencyCode;

          spawnedButton.Init(
          tileText, inAppData.titleType,
          descriptionText,
          priceText,
          inAppData.amound,
          inAppData.backSprite,
          () => { BuyInApp(concretType); if(inAppData.productType == ProductType.NonConsumable) nonConsumableProductToInAppBuyButton[inAppProduct] = spawnedButton; }, inAppData.iconSprite, inAppData.DisplayAmount,
          inAppData.isNeedDownBlackImage,
          inAppData.isNeedAmountPanel,
          inAppData.isNeedIAppImage,
          inAppData.IAppImageSprite,
          inAppData.isNeedIAppImageExtraTransform,
          inAppData.imagePosition,
          inAppData.imageSize,
          inAppData.isNeedSimpleFlag,
          inAppData.isNeedFireFlag,
          inAppData.discountValue,
          inAppData.isNeedBestValueFlag,
          inAppData.isNeedGlow);
          break;
        default:
          // Every purchase type other than Real and Ads lands here. The gold box (Box3) is offered
          // free once until PlayerData.BoxsConfig.isGetFreeGoldBox is set.
          bool isNeedFreeButtom = concretType == InAppConcretType.Box3 && PlayerData.BoxsConfig.isGetFreeGoldBox == false;
          if (isNeedFreeButtom == false)
          {
            spawnedButton.Init(
            tileText, inAppData.titleType,
            descriptionText,
            inAppData.amound,
            inAppData.backSprite,
            inAppData.iconSprite, inAppData.DisplayAmount,
            inAppData.isNeedDownBlackImage,
            inAppData.isNeedAmountPanel,
            inAppData.diamondsCost,
            () => PlayerData.Instance.BuyForDiamondsDialog(inAppData.diamondsCost, () => BuyNotForReal(true, inAppData.type)),
            inAppData.goldCost,
            () => PlayerData.Instance.BuyForGoldDialog(inAppData.goldCost, () => BuyNotForReal(true, inAppData.type)),
            inAppData.isNeedIAppImage,
            inAppData.IAppImageSprite,
            inAppData.isNeedIAppImageExtraTransform,
            inAppData.imagePosition,
            inAppData.imageSize
            );
          }
          else
          {
            spawnedButton.Init(
            tileText, inAppData.titleType,
            descriptionText,
            inAppData.amound,
            inAppData.backSprite,
            inAppData.iconSprite, inAppData.DisplayAmount,
            inAppData.isNeedDownBlackImage,
            inAppData.isNeedAmountPanel,
            true,
            () => { PlayerData.BoxsConfig.isGetFreeGoldBox = true; BuyNotForReal(true, inAppData.type); SpawnInAppButtons(); },
            inAppData.isNeedIAppImage,
            inAppData.IAppImageSprite,
            inAppData.isNeedIAppImageExtraTransform,
            inAppData.imagePosition,
            inAppData.imageSize
            );
          }
          break;
        case PurchaseType.Ads:

          spawnedButton.Init(
          tileText, inAppData.titleType,
          descriptionText,
          inAppData.amound,
          inAppData.backSprite,
          inAppData.iconSprite, inAppData.DisplayAmount,
          inAppData.isNeedDownBlackImage,
          inAppData.isNeedAmountPanel,
          () =>
          {
            // If no rewarded ad is available, the click does nothing. Otherwise the ad-completion
            // handlers are subscribed for this single showing and removed again in CompleteAds or
            // UnsubscribeToAds.
            if (GMHZ_Show.IncentivizedAvailable)
            {
              forAdsInAppButton = spawnedButton;
              forAdsInAppProductType = inAppData.type;
              GMHZ_Show.IncentivizedComplited += CompleteAds;
              GMHZ_Show.IncentivizedIncomplited += UnsubscribeToAds;
              GMHZ_Show.Instance.ShowIncentivized();
            }
          },
          inAppData.isNeedIAppImage,
          inAppData.IAppImageSprite,
          inAppData.isNeedIAppImageExtraTransform,
          inAppData.imagePosition,
          inAppData.imageSize
          );
          break;
      }

      // The gold, diamond and free callbacks passed here repeat the ones above, so the description
      // screen buys the same way as the list does.
      SetInformationButton(spawnedButton, concretType, inAppData.backSprite, inAppData.IAppImageSprite,
        () => PlayerData.Instance.BuyForGoldDialog(inAppData.goldCost, () => BuyNotForReal(true, inAppData.type)),
        () => PlayerData.Instance.BuyForDiamondsDialog(inAppData.diamondsCost, () => BuyNotForReal(true, inAppData.type)),
        inAppData.goldCost, inAppData.diamondsCost,
        () => { PlayerData.BoxsConfig.isGetFreeGoldBox = true; BuyNotForReal(true, inAppData.type); SpawnInAppButtons(); }
      );

    }
  }

  /// <summary>
  /// Only the three box products get an information action, mapped Box1, Box2, Box3 to default,
  /// silver, gold. Every other product has its action set to null. The action shows the description
  /// screen and then fills its buy buttons.
  /// </summary>
  private void SetInformationButton(InAppBuyButton spawnedButton,
    InAppConcretType type,
    Sprite backSprite,
    Sprite backIconSprite,
    Action onBuyForGoldButtonClick, Action onBuyForDiamondsButtonClick, int goldCost, int diamondsCost, Action onGetFreeButtonClick)
  {
    TypeBoxEnum boxType = TypeBoxEnum.None;

    switch (type)
    {
      case InAppConcretType.Box1:
        boxType = TypeBoxEnum.BoxDefault;
        break;
      case InAppConcretType.Box2:
        boxType = TypeBoxEnum.BoxSilver;
        break;
      case InAppConcretType.Box3:
        boxType = TypeBoxEnum.BoxGold;
        break;
      default:
        spawnedButton.SetInformationAction(null);
        break;
    }

    if (boxType != TypeBoxEnum.None)
    {
      spawnedButton.SetInformationAction(() =>
      {
        MenuController.Instance.GuiController.FindScreenWithCast<ScreenInAppsDescription>().SetWithShow(boxType, backSprite, backIconSprite);
        MenuController.Instance.GuiController.FindScreenWithCast<ScreenInAppsDescription>().SetBuyPart(boxType, onBuyForGoldButtonClick, onBuyForDiamondsButtonClick, goldCost, diamondsCost, onGetFreeButtonClick);
      });
    }
  }

  private void Update()
  {
    CheckNonConsumable();
  }

  /// <summary>
  /// Runs every frame from Update. It only hides buttons and never removes entries, so hidden
  /// buttons stay in the map until the next rebuild.
  /// </summary>
  private void CheckNonConsumable()
  {
    foreach (var pair in nonConsumableProductToInAppBuyButton)
    {
      if (pair.Key.hasReceipt == true)
      {
        pair.Value.gameObject.SetActive(false);
      }
    }
  }

  /// <summary>
  /// For the timed oil ad, the oil-ad controller is notified and the timer panel restarted before
  /// the reward is granted. The handlers are then removed so the next ad request subscribes afresh,
  /// and a completion does not run twice.
  /// </summary>
  private void CompleteAds()
  {
    if (forAdsInAppProductType == InAppConcretType.OilForAds2)
    {
      OilForAdsController.Instance.OnShowOilAds();

      if (forAdsInAppButton is InAppBuyButtonWithTimer)
      {
        (forAdsInAppButton as InAppBuyButtonWithTimer).FillTimerPanel();
      }
    }

    BuyNotForReal(true, forAdsInAppProductType);
    UnsubscribeToAds();
  }

  private void UnsubscribeToAds()
  {
    GMHZ_Show.IncentivizedComplited -= CompleteAds;
    GMHZ_Show.IncentivizedIncomplited -= UnsubscribeToAds;
  }

  private void BuyInApp(InAppConcretType concretType)
  {
    // Looks up the config entry for the type and hands it to Purchaser. First throws if the type
    // is missing from the config.
    Purchaser.Instance.BuyProduct(PlayerData.inAppConfig.data.First(inApp => inApp.type == concretType));
  }

  /// <summary>
  /// With isPaid false, or a type other than Box1 to Box3, the box opens as TypeBoxEnum.None. Each
  /// opening sends a custom analytics event with the box type.
  /// </summary>
  private void BuyBox(bool isPaid, InAppConcretType concretType)
  {
    TypeBoxEnum boxType = TypeBoxEnum.None;

    if (isPaid == true)
    {
      switch (concretType)
      {
        case InAppConcretType.Box1:
          boxType = TypeBoxEnum.BoxDefault;
          break;
        case InAppConcretType.Box2:
          boxType = TypeBoxEnum.BoxSilver;
          break;
        case InAppConcretType.Box3:
          boxType = TypeBoxEnum.BoxGold;
          break;
      }
    }

    MenuController.Instance.GuiController.FindScreenWithCast<ScreenOpenBox>().OpenBox(boxType);

    string eventName = "Открытие лутбокса";

    Dictionary<string, object> eventData = new Dictionary<string, object>();
    eventData.Add("Тип лутбокса", boxType);
    eventData.Add("Способ открытие", "покупка в инапах");

    Analytics.CustomEvent(eventName, eventData);
  }

  /// <summary>
  /// Grants the goods for a product already paid for by gold, diamonds, an ad or a free claim,
  /// chosen by the product's section. For an Oil product, amoundSecond above zero fills the tank
  /// and amound above zero adds that much oil, and both may apply. Sections not listed grant
  /// nothing.
  /// </summary>
  private void BuyNotForReal(bool isPaid, InAppConcretType productType)
  {
    if (isPaid == true)
    {
      var data = PlayerData.inAppConfig.data.FirstOrDefault(data => data.type == productType);
      switch (data.SectionType)
      {
        case InAppSectionType.Boxes:
          var concreteType = data.type;
          BuyBox(isPaid, concreteType);
          break;
        case InAppSectionType.Oil:
          if (data.amoundSecond > 0)
          {
            PlayerData.Instance.SetFullOilTank();
          }

          if (data.amound > 0)
          {
            PlayerData.Instance.ChangeOil(data.amound, true);
          }
          break;
        case InAppSectionType.Booster:
          PlayerData.Instance.BoosterConfigContainer.AddBooster(data.InAppPackBooster.TypeBooster, data.InAppPackBooster.CountBooster);
          PlayerData.Instance.Save();
          break;
      }
    }
  }

}

/// <summary>
/// Inspector data for one shop tab: its section type, localization key for the tab label, and the
/// product types listed under it.
/// </summary>
[Serializable]
public class InAppSectionData
{
  public InAppSectionType type;
  public string nameKey;
  public InAppConcretType[] typesInSection;
  /// <summary>
  /// When false, no tab is spawned for this section.
  /// </summary>
  public bool isNeedUse = true;

  public InAppSectionData(InAppSectionType type, string nameKey, InAppConcretType[] typesInSection)
  {
    this.type = type;
    this.nameKey = nameKey;
    this.typesInSection = typesInSection;
  }
}
