/*
 * Shows the tuning parts the current car can take for the tuning type chosen in MenuController,
 * along with how many of the matching card the player owns. Each time the object is enabled, it
 * reads the chosen type, refreshes the card count and spawns one button per part. Disabling it
 * destroys those buttons and may report the view to analytics. UpdateInformation refreshes the
 * existing buttons in place, reports the view and restarts the timer that Update advances. Leaving
 * by the back button or quitting the application discards the current car's pre-tuning.
 */
using System.Collections.Generic;
using System.Linq;
using GM.Localization;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.UI;

public class ScreenDealerTuningPart : MenuWithTopPanel
{
    [Header("Count Cards Panel")]
    [SerializeField]
    private Text _yourCardsText;

    [SerializeField]
    private AnimatedScore _countCards;

    [SerializeField]
    private Image _cardsPartImage;

    [SerializeField]
    private string _keyYourCardsLocalization;

    [SerializeField]
    private ButtonTuningPart _tuningPartButtonPrefab;

    [SerializeField]
    private Transform _tuningPartButtonParent;

    /// <summary>
    /// Holds the buttons spawned by CreatePart; OnDisable destroys and clears them, so each enable
    /// starts from an empty list.
    /// </summary>
    [SerializeField]
    private readonly List<ButtonTuningPart> _tuningPartButtons = new List<ButtonTuningPart>();

    public List<ButtonTuningPart> TuningPartButtons
    {
        get { return _tuningPartButtons; }
    }

    private ButtonTuningPart currentPart;
    /// <summary>
    /// Holds the same value passed to _countCards; it is set only in UpdateCountCard.
    /// </summary>
    [HideInInspector]
    public int CountCards;
    /// <summary>
    /// Captured once in OnEnable; every lookup and analytics report on this screen uses this
    /// snapshot.
    /// </summary>
    private TypeTuningEnum selectedTuningType;
    /// <summary>
    /// Counts seconds since the last enable or UpdateInformation; SendAnalytics reports only when
    /// it exceeds one second.
    /// </summary>
    private float viewTime;

    private void Start()
    {
        base.Start();
        _yourCardsText.text = MonoSingleton<LocalizationService>.Instance.GetTextByKey(_keyYourCardsLocalization);
    }

    protected override void OnBackButtonClick()
    {
        // Returns to ScreenTuning and discards pre-tuning before the menu car is deleted and
        // spawned again.
        _controller.showScreen<ScreenTuning>(false);
        Singleton<AudioController>.Instance.PlayTap();
        PlayerData.CarInformation.CurrentCar.ClearPreTuning();
        MenuController.Instance.DeleteCar();
        MenuController.Instance.CreateSpawnCar();
    }

    private void OnApplicationQuit()
    {
        PlayerData.CarInformation.CurrentCar.ClearPreTuning();
    }

    private void OnEnable()
    {
        // Must be read before CreatePart, which filters the parts by this type.
        selectedTuningType = MenuController.Instance.TypeTuning;
        UpdateCountCard();
        CreatePart();
        viewTime = 0f;
    }

    private void OnDisable()
    {
        // DestroyImmediate removes the buttons now rather than at the end of the frame.
        for (var i = 0; i < _tuningPartButtons.Count; i++)
        {
            DestroyImmediate(_tuningPartButtons[i].gameObject);
        }

        _tuningPartButtons.Clear();
        // Reports the time accumulated since the last enable or UpdateInformation.
        SendAnalytics();
    }

    public void UpdateCountCard()
    {
        var nameCard = MenuController.Instance.GetNameCardTuning();
        _cardsPartImage.sprite = PlayerData.CardsConfig.GetSpriteCard(nameCard);
        var cardPlayer = PlayerData.Instance.PlayerCardsList.FirstOrDefault(card => card.NameCard == nameCard);
        // When the player has no card with this name, a count of 0 is shown.
        _countCards.Init(cardPlayer == null ? 0 : cardPlayer.CountCard);
        CountCards = cardPlayer == null ? 0 : cardPlayer.CountCard;
    }

    private void CreatePart()
    {
        // Find yields null when no setting matches the type, and First throws when no entry
        // matches the car's class, so the configuration must cover both.
        var allTuning = PlayerData.SettingTuning.SettingTunings.Find(tuning => tuning.TypeTuning == selectedTuningType)
            .TuningCarTypeInformationList
            .First(classCar => classCar.ClassCar == PlayerData.CarInformation.CurrentCar.CarClass)
            .TuningInformationList;
        var settingCurrentCar =
            PlayerData.CarInformation.FindInformationTuningCar(PlayerData.CarInformation.CurrentCar.CarType,
                selectedTuningType);
        // Keeps only the parts that the current car's own list also names, in ascending gold cost;
        // for costs 300, 100 and 200 the buttons appear as 100, 200, 300.
        var sortedTuning = allTuning
            .Where(information => !(settingCurrentCar.TuningParts.FindIndex(part =>
                                       part.NameTuning == information.NameTuning) == -1))
            .ToList().OrderBy(x => x.CostGold).ToList();
        foreach (var informationTuning in sortedTuning)
        {
            var newPart = Instantiate(_tuningPartButtonPrefab);
            // The scale is reset after parenting so the button keeps its prefab size under the
            // container.
            newPart.GetComponent<Transform>().SetParent(_tuningPartButtonParent);
            _tuningPartButtons.Add(newPart);
            newPart.transform.localScale = Vector3.one;
            var informationCarTuningPart = settingCurrentCar.TuningParts
                .First(part => part.NameTuning == informationTuning.NameTuning);
            newPart.GetValueTuning(informationTuning.NameTuning, informationCarTuningPart.IsBounght,
                informationCarTuningPart.IsCurrent, informationCarTuningPart.isPreCurrent,
                informationTuning.CostGold,
                informationTuning.CostDiamonds, informationTuning.ImageTuning);
            newPart.gameObject.SetActive(true);
        }
    }

    public void UpdateInformation()
    {
        // Each button is matched back to the configuration by NameTuning, so First throws if a
        // button's part is no longer listed.
        foreach (var tuningButton in _tuningPartButtons)
        {
            var allTuning = PlayerData.SettingTuning.SettingTunings
                .Find(tuning => tuning.TypeTuning == selectedTuningType)
                .TuningCarTypeInformationList
                .First(classCar => classCar.ClassCar == PlayerData.CarInformation.CurrentCar.CarClass)
                .TuningInformationList;
            var settingCurrentCar =
                PlayerData.CarInformation.FindInformationTuningCar(PlayerData.CarInformation.CurrentCar.CarType,
                    selectedTuningType);
            var sortedTuning = allTuning
                .Where(information => !(settingCurrentCar.TuningParts.FindIndex(part =>
                                           part.NameTuning == information.NameTuning) == -1)).ToList();
            var informationTuning = sortedTuning
                .First(tuning => tuning.NameTuning == tuningButton.NameTuning);
            var informationCarTuningPart = settingCurrentCar.TuningParts
                .First(part => part.NameTuning == tuningButton.NameTuning);
            tuningButton.GetValueTuning(informationTuning.NameTuning, informationCarTuningPart.IsBounght,
                informationCarTuningPart.IsCurrent, informationCarTuningPart.isPreCurrent,
                informationTuning.CostGold,
                informationTuning.CostDiamonds, informationTuning.ImageTuning);
        }

        // The view that just ended is reported first, and then the timer restarts for the next
        // one.
        SendAnalytics();
        viewTime = 0;
    }

    private void Update()
    {
        viewTime += Time.deltaTime;
    }

    private void SendAnalytics()
    {
        var currentCar = PlayerData.CarInformation.CurrentCar;
        var tuningKind = selectedTuningType;
        var currentTuningPart = currentCar.GetCurrentTuningPart(selectedTuningType).ToString();
        // A view of 0.8 seconds sends nothing, while one of 2.5 seconds sends the type, part and
        // duration.
        if (viewTime > 1)
        {
            var eventName = "Просмотр тюнинга в гараже";
            var values = new Dictionary<string, object>
            {
                {"Тип тюнинга", tuningKind},
                {"Конкретная часть тюнинга", string.IsNullOrEmpty(currentTuningPart) ? null : currentTuningPart},
                {"Время просмотра в секундах", viewTime}
            };
            Analytics.CustomEvent(eventName, values);
        }
    }
}
