/*
 * Drives one upgrade-part card in the dealer parts screen: it shows a part's name, description,
 * cost and sprite, and lets the player buy the part with cards or equip it. Buying and equipping
 * both look up the current car in PlayerData, then that car's upgrade group for MenuController's
 * selected TypeUpgrade, and then change the part whose name matches NameUpgrade. After a change,
 * both the card and the parent ScreenDealerPartCar refresh from that data and the player data is
 * saved. The Buy button is shown until the part is bought, and then the Use button replaces it.
 */
using DG.Tweening;
using GM.Localization;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using System.Collections.Generic;
using UnityEngine.Analytics;

public class ButtonUpgradePart : MonoBehaviour
{
    public NameUpgradeEnum NameUpgrade
    {
        get { return _nameUpgrade; }
        set { _nameUpgrade = value; }
    }

    [SerializeField] private Image _imageFonPanel;
    [SerializeField] private Image _imagePart;
    [SerializeField] private Button _usePart;
    [SerializeField] private Button _buyPart;
    [SerializeField] private Text _namePartText;
    [SerializeField] private Text _costPartText;
    [SerializeField] private Text _discriptionPartText;
    [Header("Text GameObject")] [SerializeField] private Text _costCarText;
    [SerializeField] private Text _UseCarText;
    [Header("Text")] [SerializeField] private string UseText;
    [SerializeField] private string UsedText;
    [SerializeField] private string _keyPopupBuyPartLocalization;

    [SerializeField] private ScreenDealerPartCar upgradePartMenu;
    [SerializeField] private bool _isBuy;
    [SerializeField] private bool _isCurrent;
    [SerializeField] private int _cost;
    [SerializeField] private NameUpgradeEnum _nameUpgrade;


    public void Start()
    {
        // The parent screen is found in Start, so the card must sit under a ScreenDealerPartCar
        // before either button handler runs.
        upgradePartMenu = GetComponentInParent<ScreenDealerPartCar>();
        // Clearing first leaves exactly one handler on each button, even if listeners were added
        // earlier.
        _buyPart.onClick.RemoveAllListeners();
        _buyPart.onClick.AddListener(BuyUpgrade);
        _usePart.onClick.RemoveAllListeners();
        _usePart.onClick.AddListener(UseUpgrade);
        _costPartText.text = _cost.ToString();
        _UseCarText.text = (_isCurrent) ? MonoSingleton<LocalizationService>.Instance.GetTextByKey(UsedText) : 
            MonoSingleton<LocalizationService>.Instance.GetTextByKey(UseText);
    }

    private void BuyUpgrade()
    {
        // The car data changes only if BuyForCard reports success. The card name to spend comes
        // from MenuController.
        if (PlayerData.Instance.BuyForCard(MenuController.Instance.GetNameCardUpgrade(), _cost))
        {
            var currentCarType = PlayerData.CarInformation.CurrentCar.CarType;
            // First throws if the current car or the selected upgrade type has no entry, so both
            // must exist in PlayerData.
            var carInfo = PlayerData.CarInformation.CarInformationList.First(carinfo => carinfo.CarType == currentCarType);
            var upgrade = carInfo.InformationCarUpgrades.First(upgades =>
                upgades.TypeUpgrade == MenuController.Instance.TypeUpgrade);

            foreach (var upgradePart in upgrade.UpgradeParts)
            {
                if (upgradePart.NameUpgrade == NameUpgrade)
                {
                    upgradePart.IsBought = true;
                }
            }


            // Order matters here: marking the part bought swaps the buttons, the card count is
            // refreshed, and then UseUpgrade equips the part and saves.
            _isBuy = true;
            IsBuyPart(_isBuy);
            upgradePartMenu.UpdateCountCard();
            UseUpgrade();
            Singleton<AudioController>.Instance.PlayBuy();

            Singleton<AchievementsController>.Instance.Increment(StatisticValues.UpgradeCar, 1);
            // The second achievement counts only when this purchase completes every upgrade of the
            // car.
            if (PlayerData.CarInformation.CurrentCar.CheckIfAllUpgrades())
            {
                Singleton<AchievementsController>.Instance.Increment(StatisticValues.BuyAllUpgradeInCar, 1);
            }

            // Sends a custom analytics event carrying the upgrade type and the part name.
            var eventName = "Покупка апгрейда";
            var eventParam = new Dictionary<string, object>();

            eventParam.Add("Тип апгрейда", MenuController.Instance.TypeUpgrade);
            eventParam.Add("Конкретная часть апгрейда", NameUpgrade);
            Analytics.CustomEvent(eventName, eventParam);
        }
        else
        {
            // When the purchase fails, the popup shows the localized text for
            // _keyPopupBuyPartLocalization.
            MenuController.Instance.GuiController.showScreen<ScreenPopupMenu>(
                MonoSingleton<LocalizationService>.Instance.GetTextByKey(_keyPopupBuyPartLocalization));
            Singleton<AudioController>.Instance.PlayTap();
        }
    }

    private void UseUpgrade()
    {
        var currentCarType = PlayerData.CarInformation.CurrentCar.CarType;
        var carInfo = PlayerData.CarInformation.CarInformationList.First(carinfo => carinfo.CarType == currentCarType);
        var upgrade = carInfo.InformationCarUpgrades.First(upgades =>
            upgades.TypeUpgrade == MenuController.Instance.TypeUpgrade);
        foreach (var upgradePart in upgrade.UpgradeParts)
        {
            // Every part in the group is set, so only the part named NameUpgrade stays current.
            // With parts A, B and C and NameUpgrade B, the flags become false, true, false.
            upgradePart.IsCurrent = (upgradePart.NameUpgrade == NameUpgrade);
        }

        upgradePartMenu.UpdateInformation();
        upgradePartMenu.ViewUpgradesValue();
        Singleton<AudioController>.Instance.PlayUpgdare();

        PlayerData.Instance.Save();
    }

    /// <summary>
    /// The isBuy and isCurrent arguments are overwritten right away by UpdateInformation, which
    /// reads them back from PlayerData.
    /// </summary>
    public void GetValueUpgrade(NameUpgradeEnum nameUpgrade, string name, string description, bool isBuy,
        bool isCurrent, int cost, Sprite sprite)
    {
        NameUpgrade = nameUpgrade;
        _namePartText.text = name;
        _discriptionPartText.text = description;
        _isBuy = isBuy;
        _isCurrent = isCurrent;
        _cost = cost;
        _imagePart.sprite = sprite;
        UpdateInformation();
    }


    /// <summary>
    /// Reapplies the Buy/Use button state each time the card is shown again.
    /// </summary>
    private void OnEnable()
    {
        IsBuyPart(_isBuy);
    }

    private void IsBuyPart(bool isActive)
    {
        _buyPart.gameObject.SetActive(!isActive);
        _usePart.gameObject.SetActive(isActive);
    }

    public void UpdateInformation()
    {
        var currentCarType = PlayerData.CarInformation.CurrentCar.CarType;
        var carInfo = PlayerData.CarInformation.CarInformationList.First(carinfo => carinfo.CarType == currentCarType);
        var upgrade = carInfo.InformationCarUpgrades.First(upgades =>
            upgades.TypeUpgrade == MenuController.Instance.TypeUpgrade);
        var upgradePart = upgrade.UpgradeParts.Find(part => part.NameUpgrade == NameUpgrade);
        _isCurrent = upgradePart.IsCurrent;
        _isBuy = upgradePart.IsBought;
        IsBuyPart(_isBuy);
        _UseCarText.text = (_isCurrent) ? MonoSingleton<LocalizationService>.Instance.GetTextByKey(UsedText) : 
            MonoSingleton<LocalizationService>.Instance.GetTextByKey(UseText);

        // The equipped part's Use button is disabled and shows UsedText.
        _usePart.interactable = !_isCurrent;
    }
}
