/*
 * Runs the loot-box reveal screen. A box-type OpenBox call fills the box panel with the configured
 * name, sprite and description, sets a tier animator bool, builds card views under the spawn point
 * and credits each card to the player. Clicking the box plays its animation, fades in the card
 * panel and then reveals the cards one at a time, with each card's open event opening the next and
 * the close button enabled only at the last. For several boxes a coroutine repeats this per box,
 * and the isNeedWait flag lets CloseScreen move on to the next box instead of closing the screen.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.UI;

public class ScreenOpenBox : ScreenGUI
{
    [Header("Panel Box")]
    [SerializeField] private Button _boxesOpenButton;
    [SerializeField] private Animator _boxOpenAnimator;
    [SerializeField] private Animator _boxOpenGlowAnimator;
    [SerializeField] private Image BoxImage;
    [Space]
    [SerializeField] private Text NameBoxText;
    [SerializeField] private Text DescriptionReward;

    [Header("PanelCard")]
    [SerializeField] private GameObject _cardPanel;
    [SerializeField] private GameObject _mainCardPanel;
    [Space]
    [SerializeField] private Button _cardOpenButton;
    [SerializeField] private Button _cardCloseButton;
    [SerializeField] private Text _openButtonText;
    [SerializeField] private string _keyOpenButtonLocalization;

    [Space]
    [SerializeField] private List<CardInBox> _cards;
    [Space]
    [SerializeField] private CardInBox _carInBoxPrefabs;
    [SerializeField] private Transform _spawnCardTransform;
    /// <summary>
    /// True while a multi-box run waits for the player to close the current box. While it is set,
    /// CloseScreen only clears it instead of hiding the screen.
    /// </summary>
    private bool isNeedWait;

    [Header("CountCard")]
    [SerializeField] private int MinCountCard = 1;
    [SerializeField] private int MaxCountCard = 10;
    /// <summary>
    /// Animator bool name for the box tier. It keeps the last value set, so a box type outside the
    /// three tiers reuses the previous tier's bool.
    /// </summary>
    private string _animatedString = "isBronze";


    private void Awake() {
        // Clears the listeners added from script before wiring each button, so each click runs
        // only the handler added here.
        _boxesOpenButton.onClick.RemoveAllListeners();
        _boxesOpenButton.onClick.AddListener(OpenPanelCard);
        _cardOpenButton.onClick.RemoveAllListeners();
        _cardOpenButton.onClick.AddListener(() => { StartCoroutine(OpenAllCard()); });
        _cardCloseButton.onClick.RemoveAllListeners();
        _cardCloseButton.onClick.AddListener(CloseScreen);
    _openButtonText.text = GM.Localization.LocalizationService.Instance.GetTextByKey(_keyOpenButtonLocalization);
    }
    
    /// <summary>
    /// Opens boxCount boxes of one type in sequence. The screen is shown here and the coroutine
    /// drives every box.
    /// </summary>
    public void OpenBox(TypeBoxEnum typeBox, int boxCount) {
        OpenScreen();
        StartCoroutine(OpenManyBoxesCoroutine(typeBox, boxCount));
        

    }
    IEnumerator OpenManyBoxesCoroutine(TypeBoxEnum typeBox, int boxCount) {
        // Sends one analytics event for the whole batch, with the box type and the count.
        Analytics.CustomEvent("Открытие лутбокса", new Dictionary<string, object>
        {   
            {"Тип лутбокса", typeBox},
            {"Способ открытие", $"открытие сразу {boxCount} штук" }
        });
        int attempts = 0;
        while (boxCount > 0) {
            // The first box waits for the player's click on the box button. Every later box skips
            // that step and starts the card reveal at once, doing the sound, button lock and
            // achievement count that OpenPanelCard does for the first box. The reveal coroutine
            // runs only up to its first wait here, then calls OpenCard half a second of real time
            // later, after the cards below exist.
            if (attempts != 0) { 
                StartCoroutine(OpenAllCard());
                _boxesOpenButton.interactable = false;     
                AudioController.Instance.PlayOpenBox();     
                AchievementsController.Instance.Increment(StatisticValues.OpenLootbox);                                 
            }
            attempts++;                   
            boxCount--;
            isNeedWait = true;
            OpenScreen();                           
            int countCard = UnityEngine.Random.Range(MinCountCard, MaxCountCard);                                   
            // First throws if no configured box matches the type.
            var targetBox = PlayerData.BoxsConfig.BoxsList.First(box => box.TypeBox == typeBox);
            NameBoxText.text = GM.Localization.LocalizationService.Instance.GetTextByKey(targetBox.NameBox);                                                    
            BoxImage.sprite = targetBox.ImageBoxSprite;                                                                                                          
            DescriptionReward.text = GM.Localization.LocalizationService.Instance.GetTextByKey(targetBox.DescriptionBox);               
            // The three tiers fix the card count, and any other type keeps the random count.
            switch (typeBox) {
                case TypeBoxEnum.BoxDefault:
                    _animatedString = "isBronze";
                    countCard = 3;
                    break;
                case TypeBoxEnum.BoxSilver:
                    _animatedString = "isSilver";
                    countCard = 4;
                    break;
                case TypeBoxEnum.BoxGold:
                    _animatedString = "isGold";
                    countCard = 5;
                    break;
            }
            // The first card uses the box's configured first rarity and the rest use the config's
            // per-box rarity roll, so a silver box gives 1 + 3 = 4 cards.
            CreateCards(targetBox.firstCardRarity, 1);
            _boxOpenAnimator.SetBool(_animatedString, true);
            for (int i = 1; i < countCard; i++) {
                CreateCards(PlayerData.BoxsConfig.GetCardRarityInBox(typeBox), 1);
            }            
            Time.timeScale = 1;
            _boxesOpenButton.interactable = true;
            // The last box needs no wait, so the loop ends after it. For example, boxCount 3 waits
            // after the first two boxes only, and the final close then hides the screen.
            if (boxCount == 0) isNeedWait = false;
            // Resumes when CloseScreen clears the flag after the player closes this box's cards.
            yield return new WaitWhile(() => isNeedWait);
        }

    }
    /// <summary>
    /// Opens a single box; NONE just deactivates the screen. Unlike the batch path, each tier's
    /// first card here has a fixed rarity instead of the config's first rarity.
    /// </summary>
    public void OpenBox(TypeBoxEnum typeBox) {
        if (typeBox == TypeBoxEnum.NONE) {
            gameObject.SetActive(false);
            return;
        }
        OpenScreen();               
        var countCard = UnityEngine.Random.Range(MinCountCard, MaxCountCard);                           
        NameBoxText.text = GM.Localization.LocalizationService.Instance.GetTextByKey(PlayerData.BoxsConfig.BoxsList.First(box => box.TypeBox == typeBox).NameBox);                             
        BoxImage.sprite = PlayerData.BoxsConfig.BoxsList.First(box => box.TypeBox == typeBox).ImageBoxSprite;                                                                       
        DescriptionReward.text = GM.Localization.LocalizationService.Instance.GetTextByKey(PlayerData.BoxsConfig.BoxsList.First(box => box.TypeBox == typeBox).DescriptionBox);      
        switch (typeBox) {
            case TypeBoxEnum.BoxDefault:
                _animatedString = "isBronze";
                CreateCards(CardRarityEnum.CommonCar, 1);
                countCard = 3;
                break;
            case TypeBoxEnum.BoxSilver:
                _animatedString = "isSilver";
                CreateCards(CardRarityEnum.Uncommon, 1);
                countCard = 4;
                break;
            case TypeBoxEnum.BoxGold:
                _animatedString = "isGold";
                countCard = 5;
                CreateCards(CardRarityEnum.Rape, 1);
                break;
        }
        _boxOpenAnimator.SetBool(_animatedString, true);        
        for (int i = 1; i < countCard; i++) {
            CreateCards(PlayerData.BoxsConfig.GetCardRarityInBox(typeBox), 1);
        }
        Time.timeScale = 1;
        _boxesOpenButton.interactable = true;
    }
      
    /// <summary>
    /// Shows a random number of cards of one rarity. Unlike CreateCards, these views are not added
    /// to the player's card counts.
    /// </summary>
    public void OpenBox(CardRarityEnum cardRarity) {
        OpenScreen();
        int countCard = UnityEngine.Random.Range(MinCountCard, MaxCountCard);
        for (int i = 0; i < countCard; i++) {
            var card = PlayerData.CardsConfig.GetCard(cardRarity);
            var cardInBox = Instantiate(_carInBoxPrefabs, _spawnCardTransform);
            cardInBox.Init(card);
            _cards.Add(cardInBox);
        }
    }
    /// <summary>
    /// The only card-creation path that also adds each card to the player's stored count. A
    /// countCard of zero or less creates nothing.
    /// </summary>
    public void CreateCards(CardRarityEnum cardRarity, int countCard) {        
        for (int i = 0; i < countCard; i++) {
            var card = PlayerData.CardsConfig.GetCard(cardRarity);
            var cardInBox = Instantiate(_carInBoxPrefabs, _spawnCardTransform);
            cardInBox.Init(card);
            _cards.Add(cardInBox);
            PlayerData.Instance.ChangeCountCard(card.NameCard, 1, true);
        }
    }
    
    /// <summary>
    /// Does not call OpenScreen, so the cards are appended to the current list, and nothing is
    /// credited to the player.
    /// </summary>
    public void OpenBox(CardTypeEnum cardType) {
        int countCard = UnityEngine.Random.Range(MinCountCard, MaxCountCard);
        for (int i = 0; i < countCard; i++) {
            var card = PlayerData.CardsConfig.GetCard(cardType);
            var cardInBox = Instantiate(_carInBoxPrefabs, _spawnCardTransform);
            cardInBox.Init(card);
            _cards.Add(cardInBox);
        }    
    }
    public void OpenBox(CardTypeEnum cardType, int countCard) {
        for (int i = 0; i < countCard; i++) {
            var card = PlayerData.CardsConfig.GetCard(cardType);
            var cardInBox = Instantiate(_carInBoxPrefabs, _spawnCardTransform);
            cardInBox.Init(card);
            _cards.Add(cardInBox);
        }
    }
    /// <summary>
    /// Shows the screen and starts an empty card list. The old card objects are not destroyed here;
    /// CloseScreen does that.
    /// </summary>
    private void OpenScreen() {
        Show();
        if (_cards.Count > 0) {
            _cards.Clear();
        }
        _cards = new List<CardInBox>();
    }
    /// <summary>
    /// Close-button handler: destroys the card views, then either hides the screen and checks for
    /// newly available cars or, mid-batch, only clears isNeedWait so the waiting coroutine opens
    /// the next box.
    /// </summary>
    private void CloseScreen() {
        for (int i = 0; i < _cards.Count; i++) {
            Destroy(_cards[i].gameObject);
        }
        if (_cards.Count > 0) {
            _cards.Clear();
        }
        if (!isNeedWait) {
            _cardPanel.SetActive(false);
            gameObject.SetActive(false);
            PlayerData.Instance.CheckNewCarAvailable();
        }
        else {
            isNeedWait = false;
        }
    }
    /// <summary>
    /// Swaps the open button for the close button, which stays disabled until the last card opens.
    /// It then starts the chain at card 0 after a half-second real-time wait that timeScale does
    /// not affect.
    /// </summary>
    private IEnumerator OpenAllCard() {
        _cardCloseButton.interactable = false;
        _cardCloseButton.gameObject.SetActive(true);
        _cardOpenButton.gameObject.SetActive(false);
        Time.timeScale = 1;
        foreach (var card in _cards) {
            card.gameObject.SetActive(true);
        }
        yield return new WaitForSecondsRealtime(0.5f);
        OpenCard(0);
        yield return new WaitForSecondsRealtime(0.01f);
    }
    /// <summary>
    /// Chains reveals through each card's CardOpenAction: the handler for the next index is
    /// attached before this card opens. With 3 cards, card 0 opens 1, card 1 opens 2, and opening
    /// card 2 enables the close button.
    /// </summary>
    private void OpenCard(int index) {
        Time.timeScale = 1;
        if (index + 1 < _cards.Count) {
            _cards[index].CardOpenAction += delegate {
                OpenCard(index + 1);
            };
        }               
        else {
            _cardCloseButton.interactable = true;
        }
        _cards[index].OpenCard();
    }
    /// <summary>
    /// Re-enables the box button each time the screen becomes active, since opening a box disables
    /// it.
    /// </summary>
    void OnEnable() {
        _boxesOpenButton.interactable = true;
    }
    /// <summary>
    /// Box-button handler. The button is disabled so a second click cannot start another reveal.
    /// </summary>
    void OpenPanelCard() {
        _boxOpenAnimator.SetTrigger("open");
        _boxOpenGlowAnimator.SetBool("isOpenBox", true);
        StartCoroutine(ShowPanelCard());     
        _boxesOpenButton.interactable = false;
        AudioController.Instance.PlayOpenBox();
        AchievementsController.Instance.Increment(StatisticValues.OpenLootbox);
    }

    private IEnumerator ShowPanelCard() {
        _cardPanel.gameObject.SetActive(true);
        _mainCardPanel.SetActive(false);
        // GetComponentInChildren also checks the panel itself, so the background is the first
        // Image found there.
        Image bg = _cardPanel.GetComponentInChildren<Image>(); 
        Color color = bg.color;
            color = new Color(1, 1, 1, 0);
            bg.color = color;
        yield return new WaitForSecondsRealtime(0.002f);
       
        // Raises alpha by 0.1 after each short real-time wait, about ten steps from 0 to opaque,
        // before showing the cards and starting the reveal.
        while (bg.color.a < 0.999f) {
            color = bg.color;
                color = new Color(1, 1, 1, color.a + 0.1f);
                bg.color = color;
            yield return new WaitForSecondsRealtime(0.001f);
        }     
        _mainCardPanel.SetActive(true);
        StartCoroutine(OpenAllCard());
    }
    
}
