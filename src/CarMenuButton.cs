/*
 * Controls one car entry in the dealer list. It shows the car's cost, name, picture, card
 * progress, and damage and temperature icons, and offers buy, use and open-garage actions. Init
 * receives the car's data from the ScreenDealer and calls UpdateInformation, which also runs on
 * every enable to rebuild the view from PlayerData. Buying spends cards, then selects the car
 * through UseCar, which saves and asks the dealer to refresh its entries.
 */
using GM.Localization;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class CarMenuButton : MonoBehaviour
{
    public CarTypeEnum CarType
    {
        get
        {
            return _carType;
        }
        set
        {
            _carType = value;
        }
    }

    [Header("Button")]
    [SerializeField] private Button _buyButton = default;
    [SerializeField] private Button _useButton = default;
    [SerializeField] private Button _garageButton = default;

    [Header("Text GameObject")]
    [SerializeField] private Text _costCarText = default;
    [SerializeField] private Text _useCarText = default;
    [SerializeField] private Text _nameCarText = default;
    [SerializeField] private Text _buyCarText = default;
    [SerializeField] private Text _bonusCarText = default;

    [Header("CardsInfo")]
    [SerializeField] private Image _cardsImage = default;
    [SerializeField] private Text _cardsInfoText = default;
    [SerializeField] private Text _cardsCount = default;

    [Header("Text")]
    [SerializeField] private string UseText = default;
    [SerializeField] private string UsedText = default;

    [SerializeField] private string _keyBuyCarTextLocalization = default;
    [SerializeField] private string _keyCardsInfoLocalization = default;
    [SerializeField] private string _keyBonusCarLocalization = default;
    [SerializeField] private string _keyPopupBuyLocalization = default;

    [Header("Image")]
    [SerializeField] private Image _carImage = default;
    [SerializeField] private Image _crashImage = default;
    [SerializeField] private Image _temperatureImage = default;


    [Header("Color Crash")]
    [SerializeField] private Color _bigDamageColor = default;
    [SerializeField] private Color _normalDamageColor = default;
    private ScreenDealer _screenDealer;

    private CarTypeEnum _carType;

    private bool _isUseCar;
    private bool _isBoughtCar;
    private bool _isTemperatureOutOfLimits;
    private int _costCar;


    /// <summary>
    /// The cost, bought, in-use and temperature flags stored here are not reread from PlayerData by
    /// UpdateInformation.
    /// </summary>
    public void Init(ScreenDealer screenDealer, CarTypeEnum carType, string nameCar, bool isUseCar,
        bool isBoughtCar, int costCar, Sprite carSprite, bool isTemperatureOutOfLimits)
    {
        _screenDealer = screenDealer;
        CarType = carType;
        _isUseCar = isUseCar;
        _isBoughtCar = isBoughtCar;
        _costCar = costCar;
        _carImage.sprite = carSprite;
        _costCarText.text = _costCar.ToString();
        _nameCarText.text = nameCar;
        _isTemperatureOutOfLimits = isTemperatureOutOfLimits;
        UpdateInformation();
    }

    /// <summary>
    /// Exactly one of the buy and use buttons is visible, chosen by whether the car is bought. When
    /// this car is the one in use, the use button is disabled and shows the UsedText label.
    /// </summary>
    public void UpdateInformation()
    {
        _buyButton.gameObject.SetActive(!_isBoughtCar);
        _useButton.gameObject.SetActive(_isBoughtCar);
        _useButton.interactable = !_isUseCar;
        _useCarText.text = _isUseCar ? LocalizationService.Instance.GetTextByKey(UsedText) : LocalizationService.Instance.GetTextByKey(UseText);
        _cardsInfoText.text = LocalizationService.Instance.GetTextByKey(_keyCardsInfoLocalization);
        _buyCarText.text = LocalizationService.Instance.GetTextByKey( _keyBuyCarTextLocalization);

        CrashIconCarView();
        TemperatureIconCarView();

        // First throws if no CarInformationList entry matches this car type, so every car type
        // shown needs an entry.
        var nameCard = PlayerData.CarInformation.CarInformationList.First(car => (car.CarType == _carType)).NameCard;
        _cardsImage.sprite = PlayerData.CardsConfig.GetSpriteCard(nameCard);
        var cardPlayer = PlayerData.Instance
            .PlayerCardsList.FirstOrDefault(card => (card.NameCard == nameCard));
        // Shows owned cards over required cards, such as 3/10; a player with no entry for this
        // card counts as 0.
        _cardsCount.text = $"{(cardPlayer == null ? 0 : cardPlayer.CountCard)}/{PlayerData.CarInformation.
            CarInformationList.First(car => (car.CarType == _carType)).CardCostCar}";
    }

    /// <summary>
    /// Hides the crash icon when the car has no damage. Otherwise it tints the icon, switching to
    /// the big-damage colour once the worst part's damage passes 100 minus the minimum part
    /// condition, e.g. above 70 when that minimum is 30.
    /// </summary>
    private void CrashIconCarView()
    {
        if (PlayerData.CarInformation.ConditionDamageCar(_carType) > 0)
        {
            _crashImage.gameObject.SetActive(true);
            _crashImage.color = _normalDamageColor;

            if (PlayerData.CarInformation.FindMaxDamagePart(_carType) > 100 -
                PlayerData.SettingDamage.MinimumСonditionPart)
            {
                _crashImage.color = _bigDamageColor;
            }
        }
        else
        {
            _crashImage.gameObject.SetActive(false);
        }
    }

    private void TemperatureIconCarView()
    {
        _temperatureImage.gameObject.SetActive(_isTemperatureOutOfLimits);
    }


    /// <summary>
    /// Listeners are cleared before adding, so each click runs only its handler even if another
    /// listener was wired in the scene.
    /// </summary>
    private void Start()
    {
        _buyButton.onClick.RemoveAllListeners();
        _buyButton.onClick.AddListener(BuyCar);
        _useButton.onClick.RemoveAllListeners();
        _useButton.onClick.AddListener(UseCar);
        _garageButton.onClick.RemoveAllListeners();
        _garageButton.onClick.AddListener(OpenGarage);
        _crashImage.gameObject.SetActive(PlayerData.CarInformation.ConditionDamageCar(_carType) > 0);
    }

    /// <summary>
    /// UseCar runs first so the garage opens with this car selected and saved; then the dealer
    /// screen hides and the car model is built.
    /// </summary>
    private void OpenGarage()
    {
        UseCar();
        MenuController.Instance.GuiController.showScreen<ScreenGarage>(false);
        _screenDealer.gameObject.SetActive(false);
        MenuController.Instance.CreateCar();
        Singleton<AudioController>.Instance.PlayTap();

    }

    /// <summary>
    /// Marks this car as in use, plays the tap sound, lets the dealer refresh its entries and
    /// saves.
    /// </summary>
    private void UseCar()
    {
        PlayerData.CarInformation.SetUseCar(CarType);
        Singleton<AudioController>.Instance.PlayTap();
        _screenDealer.UpdateInformation();
        PlayerData.Instance.Save();
    }

    private void OnEnable()
    {
        UpdateInformation();

    }

    /// <summary>
    /// BuyForCard decides the purchase against the card cost. On success the car is unlocked, its
    /// card is marked not accessible and the car is selected, which also saves. Otherwise a
    /// localized popup is shown.
    /// </summary>
    private void BuyCar()
    {
        var nameCard = PlayerData.CarInformation.CarInformationList.First(car => (car.CarType == _carType)).NameCard;

        if (PlayerData.Instance.BuyForCard(nameCard, _costCar))
        {
            PlayerData.CarInformation.BuyCar(CarType);
            PlayerData.CardsConfig.SetNotAccessibleCard(nameCard);
            UseCar();
            Singleton<AudioController>.Instance.PlayBuy();
        }
        else
        {
            Singleton<AudioController>.Instance.PlayTap();
            MenuController.Instance.GuiController.showScreen<ScreenPopupMenu>(
                LocalizationService.Instance.GetTextByKey(_keyPopupBuyLocalization));
        }
    }
}
