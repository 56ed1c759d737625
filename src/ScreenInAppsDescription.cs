/*
 * Shows the contents of a loot box and offers ways to buy it. ScreenInApps calls SetWithShow and
 * then SetBuyPart. SetWithShow lists the cards with more than a 1% drop chance, the chance of each
 * rarity and the guaranteed rarity. SetBuyPart wires the gold, diamond or one-time free buttons to
 * callbacks supplied by the caller.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using GM.Localization;
using UnityEngine;
using UnityEngine.UI;

public class ScreenInAppsDescription : MenuWithTopPanel
{
  [Header("ScreenInAppsDescription")]
  [Header("Information")]
  [SerializeField]
  private Text boxNameText;
  [SerializeField]
  private BoxInformationChanceText[] chancesTexts;
  [SerializeField]
  private Image boxViewImage, boxViewIconImage;
  [Header("Scrool part")]
  [SerializeField]
  private CardInBox cardPrefab;
  [SerializeField]
  private Transform cardsContainer;
  [SerializeField]
  private ScrollRect scrollRect;
  [SerializeField]
  private Text cardGuaranteedText;

  [Header("Buy part")]
  [SerializeField]
  private Button buyForGoldButton, buyForDiamondsButton, freeButton;
  [SerializeField]
  private Text goldCostText, diamondsCostText;

  /// <summary>
  /// Supplied by SetBuyPart and called through the fixed button handlers below. Null callbacks are
  /// ignored.
  /// </summary>
  private Action onBuyForGoldButtonClick;
  private Action onBuyForDiamondsButtonClick;

  protected void Start()
  {
    SetNewOpenOptionsAction();

    base.Start();
  }

  private void SetNewOpenOptionsAction()
  {
    newOpenOptionsAction = () =>
    {
      // Opening settings from here closes both this screen and the shop underneath it before
      // showing settings.
      this.Hide();

      _controller.FindScreen<ScreenInApps>().Hide();

      _controller.showScreen<ScreenSetting>(true);

      AudioController.Instance.PlayTap();
    };
  }

  /// <summary>
  /// Called after each card rebuild so the horizontal list starts at its left end.
  /// </summary>
  public void SetZeroScroll()
  {
    scrollRect.horizontalNormalizedPosition = 0;
  }

  protected override void OnBackButtonClick()
  {
    this.Hide();

    AudioController.Instance.PlayTap();
  }

  public void SetWithShow(TypeBoxEnum boxType, Sprite boxViewSprite, Sprite boxViewIconSprite)
  {
    this.Show();
    SetBoxData(boxType, boxViewSprite, boxViewIconSprite);
  }

  private void SetBoxData(TypeBoxEnum boxType, Sprite boxViewSprite, Sprite boxViewIconSprite)
  {
    var box = PlayerData.BoxsConfig.GetBoxDataByType(boxType);

    SetCardsData(box);
    SetBoxName(box);
    SetRarityChances(box);
    SetBoxViewImage(boxViewSprite, boxViewIconSprite);
    SetGuaranteedCardText(box);
  }

  /// <summary>
  /// Works out each accessible card's chance of dropping from this box, then shows the cards above
  /// 1%, highest rarity first.
  /// </summary>
  private void SetCardsData(Box box)
  {
    List<Card> allCardsList = PlayerData.CardsConfig.CardsList;

    List<CardRarityChange> rarityChanges = box.CardRarityChangesList;

    List<Card> allowedCards = new List<Card>();

    foreach (var card in allCardsList)
      if (card.IsNotAccessible == false)
        allowedCards.Add(card);

    #region Вычисляем шансы всех уникальных видов в данном ящике
    // Each rarity's weight is divided by the box's total weight. For example, weights 60, 30 and
    // 10 become 0.6, 0.3 and 0.1.
    float chancesSum = 0;

    for (int i = 0; i < rarityChanges.Count; i++)
      chancesSum += rarityChanges[i].ChanceRarityCard;

    float[] rarityChance = new float[rarityChanges.Count];

    for (int i = 0; i < rarityChance.Length; i++)
      rarityChance[i] = rarityChanges[i].ChanceRarityCard / chancesSum;
    #endregion

    #region Сумму шансов в каждом виде карточек
    // Sums the card weights of accessible cards for each rarity the box lists. Cards of rarities
    // the box does not list add nothing.
    float[] cardRaritySum = new float[rarityChanges.Count];
    for (int i = 0; i < allowedCards.Count; i++)
    {
      Card card = allowedCards[i];

      for (int j = 0; j < rarityChanges.Count; j++)
        if (card.IsNotAccessible == false)
          if (card.CardRarity == rarityChanges[j].CardRarity)
          {
            cardRaritySum[j] += card.ChanceCard;
            break;
          }
    }
    #endregion

    #region chancesForCardsList На каждую карточку отдельно пропорциональный шанс выпадения, разделенный на шанс данного типа карточек
    float[] chancesForCardsList = new float[allowedCards.Count];

    float maxResult = 0;

    for (int i = 0; i < allowedCards.Count; i++)
    {
      for (int j = 0; j < rarityChanges.Count; j++)
        if (allowedCards[i].CardRarity == rarityChanges[j].CardRarity)
        {
          // A card's chance is its share of its rarity's card weight times that rarity's chance.
          // For example, two cards weighted 1 and 3 in a rarity with chance 0.3 give 0.075 and
          // 0.225. Cards of unlisted rarities keep 0.
          float result = ((allowedCards[i].ChanceCard / cardRaritySum[j]) * rarityChance[j]);
          chancesForCardsList[i] = result;

          if (result > maxResult) maxResult = result;

          break;
        }
    }
    #endregion

    List<Card> sortedCardList = new List<Card>();
    sortedCardList.AddRange(allowedCards);

    #region Сортируем карточки по убыванию шанса выпадения
    // An exchange sort that swaps cards and chances together, so index i in both arrays keeps
    // referring to the same card.
    for (int i = 0; i < sortedCardList.Count; i++)
    {
      for (int j = i; j < sortedCardList.Count; j++)
        if (chancesForCardsList[i] < chancesForCardsList[j])
        {
          float tempChance = chancesForCardsList[i];
          Card tempCard = sortedCardList[i];

          chancesForCardsList[i] = chancesForCardsList[j];
          sortedCardList[i] = sortedCardList[j];

          chancesForCardsList[j] = tempChance;
          sortedCardList[j] = tempCard;
        }
    }
    #endregion

    // Cutoff as a fraction: only cards with more than a 1% drop chance are shown.
    float averageCardsChance = 0.01f;

    //Find cards over the intermittent chance of getting into a box - averageCardsChance
    List<Card> endCardList = new List<Card>();

    for (int i = 0; i < sortedCardList.Count; i++)
    {
      if (chancesForCardsList[i] > averageCardsChance)
        endCardList.Add(sortedCardList[i]);
    }

    // OrderByDescending is stable, so cards of the same rarity keep their descending-chance order.
    endCardList = endCardList.OrderByDescending(x => x.CardRarity).ToList();

    SpawnCards(endCardList);
  }

  private void SpawnCards(List<Card> endCardList)
  {
    cardsContainer.ClearContainer();

    foreach (var card in endCardList)
    {
      var spawnedCard = Instantiate(cardPrefab, cardsContainer);

      spawnedCard.Init(card);

      spawnedCard.OpenCard();
    }

    SetZeroScroll();
  }

  private void SetBoxName(Box box)
  {
    boxNameText.text = LocalizationService.Instance.GetTextByKey(box.NameBox);
  }

  /// <summary>
  /// Each label shows its rarity's share of the box's total weight as a percentage. The CommonCar
  /// label also adds the CommonPart weight, for example 40 plus 20 out of 100 shows 60%. A rarity
  /// the box does not list shows 0%.
  /// </summary>
  private void SetRarityChances(Box box)
  {
    List<CardRarityChange> rarityChangesList = box.CardRarityChangesList;
    float sum = 0;

    foreach (var rarityChange in rarityChangesList)
      sum += rarityChange.ChanceRarityCard;

    foreach (var chanceText in chancesTexts)
    {
      float chance = 0;

      var rarityChange = rarityChangesList.FirstOrDefault(x => x.CardRarity == chanceText.rareType);
      if (rarityChange != null)
      {
        chance = rarityChange.ChanceRarityCard;

        if (chanceText.rareType == CardRarityEnum.CommonCar)
          chance += rarityChangesList.FirstOrDefault(x => x.CardRarity == CardRarityEnum.CommonPart).ChanceRarityCard;
      }

      var result = chance / sum;
      var rarityData = PlayerData.CardsConfig.GetCardRariryDataByType(chanceText.rareType);

      chanceText.SetText(string.Format("{0} {1}%", LocalizationService.Instance.GetTextByKey(rarityData.nameKey), result * 100f), rarityData.glowColor);
    }
  }

  private void SetBoxViewImage(Sprite sprite, Sprite iconSprite)
  {
    boxViewImage.sprite = sprite;
    boxViewIconImage.sprite = iconSprite;
  }

  private void SetGuaranteedCardText(Box box)
  {
    var data = PlayerData.CardsConfig.GetCardRariryDataByType(box.firstCardRarity);

    cardGuaranteedText.text = string.Format("{0} <color=white>{1}</color>", LocalizationService.Instance.GetTextByKey(data.nameKey), LocalizationService.Instance.GetTextByKey("box.information.guaranteed"));

    cardGuaranteedText.color = data.glowColor;
  }

  /// <summary>
  /// Buttons with a cost of zero or less are hidden. When the gold box has not yet been claimed for
  /// free, only the free button shows. Clicking it runs the claim callback and then calls this
  /// method again, so the paid buttons appear once the callback has set the flag.
  /// </summary>
  public void SetBuyPart(TypeBoxEnum boxType, Action onBuyForGoldButtonClick, Action onBuyForDiamondsButtonClick, int goldCost, int diamondsCost, Action onGetFreeButtonClick)
  {
    this.onBuyForGoldButtonClick = onBuyForGoldButtonClick;
    this.onBuyForDiamondsButtonClick = onBuyForDiamondsButtonClick;

    InitBuyButton(buyForGoldButton, OnBuyForGoldButtonClick);
    InitBuyButton(buyForDiamondsButton, OnBuyForDiamondsButtonClick);

    SetActiveButtonByValue(buyForGoldButton, goldCost);
    SetActiveButtonByValue(buyForDiamondsButton, diamondsCost);

    SetText(goldCostText, goldCost);
    SetText(diamondsCostText, diamondsCost);

    freeButton.gameObject.SetActive(false);

    if (boxType == TypeBoxEnum.BoxGold && PlayerData.BoxsConfig.isGetFreeGoldBox == false)
    {
      buyForGoldButton.gameObject.SetActive(false);
      buyForDiamondsButton.gameObject.SetActive(false);

      freeButton.gameObject.SetActive(true);
      InitBuyButton(freeButton, () =>
      {
        if (onGetFreeButtonClick != null)
          onGetFreeButtonClick();

        SetBuyPart(boxType, onBuyForGoldButtonClick, onBuyForDiamondsButtonClick, goldCost, diamondsCost, onGetFreeButtonClick);
      });
    }
  }

  /// <summary>
  /// Removes earlier listeners first, so calling SetBuyPart again does not stack click handlers.
  /// </summary>
  private void InitBuyButton(Button button, UnityEngine.Events.UnityAction clickAction)
  {
    button.onClick.RemoveAllListeners();
    button.onClick.AddListener(clickAction);
  }

  private void OnBuyForGoldButtonClick()
  {
    if (onBuyForGoldButtonClick != null)
      onBuyForGoldButtonClick();
  }

  private void OnBuyForDiamondsButtonClick()
  {
    if (onBuyForDiamondsButtonClick != null)
      onBuyForDiamondsButtonClick();
  }

  private void SetActiveButtonByValue(Button button, int value)
  {
    button.gameObject.SetActive(value > 0);
  }

  private void SetText(Text text, int value)
  {
    text.text = string.Format("{0}", value);
  }

}

/// <summary>
/// Inspector pairing of a rarity with the text label that SetRarityChances fills with that rarity's
/// name, chance and color.
/// </summary>
[Serializable]
public class BoxInformationChanceText
{
  public CardRarityEnum rareType;
  [SerializeField]
  private Text text;

  public void SetText(string s, Color color)
  {
    text.text = s;
    text.color = color;
  }
}
