/*
 * Drives one tuning part entry in the dealer's tuning screen, for the current car and the tuning
 * type selected in MenuController. GetValueTuning and UpdateInformation copy the part's bought,
 * current and preview flags from PlayerData into the buttons. Buying through the gold or diamond
 * dialog marks the part bought and applies it. The use and preview buttons set the current or
 * preview flag on the matching part of that tuning group and clear it on the rest. After each
 * change the screen is refreshed, the data saved and the car respawned so the model shows the
 * part.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class ButtonTuningPart : MonoBehaviour
{
    [SerializeField] private Image _imagePart;
    [SerializeField] private Image _iconOk;
    [SerializeField] private Image _frame;
    [SerializeField] private Button _usePart;
    [SerializeField] private Button _preUsePart;
    [SerializeField] private Button _buyForGoldButton;
    [SerializeField] private Button _buyForDiamondsButton;
    [SerializeField] private Text _costForGoldPartText;
    [SerializeField] private Text _costForDiamondsPartText;
    [SerializeField] private string _keyPopupBuyPartLocalization;
    [SerializeField] private ScreenDealerTuningPart _tuningPartMenu;
    /// <summary>
    /// Cached copies of the part's data flags, refreshed by GetValueTuning and UpdateInformation.
    /// </summary>
    [SerializeField] private bool _isBuy;
    [SerializeField] private bool _isCurrent;
    [SerializeField] private bool _isPreCurrent;
    [SerializeField] private int _costGold;
    [SerializeField] private int _costDiamonds;
    [SerializeField] private NameTuningEnum _nameTuning;
    public int IdButton;

    public NameTuningEnum NameTuning
    {
        set { _nameTuning = value; }
        get { return _nameTuning; }
    }

    void Start()
    {
        // The owning screen is found among the parents in Start and is refreshed after every use
        // or preview.
        _tuningPartMenu = GetComponentInParent<ScreenDealerTuningPart>();
        _buyForGoldButton.onClick.RemoveAllListeners();
        _buyForGoldButton.onClick.AddListener((() => { BuyTuningForGold(); }));
        _buyForDiamondsButton.onClick.RemoveAllListeners();
        _buyForDiamondsButton.onClick.AddListener((() => { BuyTuningForDiamonds(); }));
        _usePart.onClick.RemoveAllListeners();
        _usePart.onClick.AddListener((() => { UseTuning(); }));
        _preUsePart.onClick.RemoveAllListeners();
        _preUsePart.onClick.AddListener((() => { PreUseTuning(); }));
        // Cost labels are written only in Start, from the costs held at that moment.
        _costForGoldPartText.text = _costGold.ToString();
        _costForDiamondsPartText.text = _costDiamonds.ToString();
    }

    public void BuyTuningForGold()
    {
        Singleton<AudioController>.Instance.PlayTap();
        PlayerData.Instance.BuyForGoldDialog(_costGold, (BuyComplete));
    }

    public void BuyTuningForDiamonds()
    {
        Singleton<AudioController>.Instance.PlayTap();
        PlayerData.Instance.BuyForDiamondsDialog(_costDiamonds, (() =>
        {
            BuyComplete();
        }));
    }

    private void BuyComplete()
    {
        // Marks the matching part bought in the car data for the tuning type currently chosen in
        // MenuController. First throws if the car has no group of that type.
        foreach (InformationCarTuningPart carTuningPart in PlayerData.CarInformation.CurrentCar.InformationCarTunings
                     .First(tunings => tunings.TypeTuning == MenuController.Instance.TypeTuning).TuningParts)
        {
            if (carTuningPart.NameTuning == NameTuning)
            {
                carTuningPart.IsBounght = true;
            }
        }

        // Buying applies the part immediately, so UseTuning also saves and respawns the car.
        _isBuy = true;
        IsBuyPart(_isBuy);
        UseTuning();
        Singleton<AudioController>.Instance.PlayBuy();
        Singleton<AchievementsController>.Instance.Increment(StatisticValues.BuyTuning, 1);
        // Colour purchases count toward a second statistic as well as BuyTuning.
        if (MenuController.Instance.TypeTuning == TypeTuningEnum.Color)
        {
            Singleton<AchievementsController>.Instance.Increment(StatisticValues.ColoredCar, 1);
        }
    }

    private void UseTuning()
    {
        foreach (InformationCarTuningPart carTuningPart in PlayerData.CarInformation.CurrentCar.InformationCarTunings
                     .First(tunings => tunings.TypeTuning == MenuController.Instance.TypeTuning).TuningParts)
        {
            // Assigning the comparison sets the matching part current and clears every other part
            // in the group.
            carTuningPart.IsCurrent = carTuningPart.NameTuning == NameTuning;
        }

        // Applying a part calls ClearPreTuning before the screen refresh, save and respawn.
        PlayerData.CarInformation.CurrentCar.ClearPreTuning();
        _tuningPartMenu.UpdateInformation();
        Singleton<AudioController>.Instance.PlayUpgdare();
        PlayerData.Instance.Save();
        MenuController.Instance.DeleteCar();
        MenuController.Instance.CreateSpawnCar();
    }

    private void PreUseTuning()
    {
        foreach (InformationCarTuningPart carTuningPart in PlayerData.CarInformation.CurrentCar.InformationCarTunings
                     .First(tunings => tunings.TypeTuning == MenuController.Instance.TypeTuning).TuningParts)
        {
            // Works like UseTuning but sets isPreCurrent and leaves IsCurrent untouched. The
            // preview is saved too.
            carTuningPart.isPreCurrent = carTuningPart.NameTuning == NameTuning;
        }

        _tuningPartMenu.UpdateInformation();
        Singleton<AudioController>.Instance.PlayUpgdare();
        PlayerData.Instance.Save();
        MenuController.Instance.DeleteCar();
        MenuController.Instance.CreateSpawnCar();
    }

    public void GetValueTuning(NameTuningEnum nameTuning, bool isBuy, bool isCurrent, bool isPreCurrent,
        int costGold,
        int costDiamonds, Sprite sprite)
    {
        NameTuning = nameTuning;
        _isBuy = isBuy;
        _isCurrent = isCurrent;
        _isPreCurrent = isPreCurrent;
        _costGold = costGold;
        _costDiamonds = costDiamonds;
        // Without a sprite the image keeps its colour but gets alpha 0, so it draws nothing.
        if (sprite != null)
        {
            _imagePart.sprite = sprite;
        }
        else
        {
            _imagePart.color = new Color(_imagePart.color.r, _imagePart.color.g, _imagePart.color.b, 0f);
        }

        UpdateInformation();
    }

    /// <summary>
    /// Bought parts show the use button and the tick. Unbought ones show both buy buttons and the
    /// preview button.
    /// </summary>
    private void IsBuyPart(bool isActive)
    {
        _buyForGoldButton.gameObject.SetActive(!isActive);
        _buyForDiamondsButton.gameObject.SetActive(!isActive);
        _usePart.gameObject.SetActive(isActive);
        _preUsePart.gameObject.SetActive(!isActive);
        _iconOk.gameObject.SetActive(isActive);
    }

    private void IsUsePart()
    {
        // The frame marks the previewed part, or the current part when no part in the group is
        // previewed.
        _frame.gameObject.SetActive((_isCurrent && !isHavePrecurrent)
                                    || _isPreCurrent);
    }

    /// <summary>
    /// True when any part of the current tuning group is previewed. It rescans the car data on
    /// every read.
    /// </summary>
    private bool isHavePrecurrent
    {
        get
        {
            foreach (InformationCarTuningPart carTuningPart in PlayerData.CarInformation.CurrentCar
                         .InformationCarTunings
                         .First(tunings => tunings.TypeTuning == MenuController.Instance.TypeTuning).TuningParts)
            {
                if (carTuningPart.isPreCurrent)
                    return true;
            }

            return false;
        }
    }

    private void OnEnable()
    {
        // Reapplies the cached flags each time the entry is enabled.
        IsBuyPart(_isBuy);
        IsUsePart();
    }

    public void UpdateInformation()
    {
        // Find returns null if no part has this name, and the next line then throws.
        var tuningPart = PlayerData.CarInformation.CurrentCar.InformationCarTunings
            .First(tuning => tuning.TypeTuning == MenuController.Instance.TypeTuning).TuningParts
            .Find(part => part.NameTuning == NameTuning);
        _isCurrent = tuningPart.IsCurrent;
        _isPreCurrent = tuningPart.isPreCurrent;
        _isBuy = tuningPart.IsBounght;
        IsBuyPart(_isBuy);
        // Use stays clickable unless this part is already current with nothing previewed. For
        // example, the current part stays clickable while another part is being previewed.
        _usePart.interactable = !_isCurrent || isHavePrecurrent;
        // Preview is disabled only on the part already being previewed.
        _preUsePart.interactable = !_isPreCurrent;
        IsUsePart();
    }
}
