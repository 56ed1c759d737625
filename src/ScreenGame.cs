/*
 * In-game HUD that wires the pause, camera and reset buttons and exposes the car-condition,
 * temperature and booster widgets through read-only properties. A reset is bought with diamonds
 * through a popup, and only a successful purchase calls GameManager.ResetCar. With debug functions
 * on, an extra panel offers buttons that force the evacuation link to connect or disconnect.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScreenGame : ScreenGUI
{
    [Header("Button")] [SerializeField] private Button
        _pauseButton;

    [SerializeField] private Button _cameraSwitchButton;
    [SerializeField] private Button _resetButton;

    [SerializeField] private DisplayConditionCar displayConditionCar;
    [SerializeField] private DisplayConditionCar evacuateDisplayConditionCar;
    public DisplayConditionCar DisplayConditionCar { get { return displayConditionCar; } }
    public DisplayConditionCar EvacuateDisplayConditionCar { get { return evacuateDisplayConditionCar; } }

    [SerializeField]
    private TemperatureIndicatorUI temperatureIndicator;
    public TemperatureIndicatorUI TemperatureIndicator { get { return temperatureIndicator; } }

    [Header("Boosters")]
    [SerializeField]
    private BoosterUI[] allBoostersUIs;
    public BoosterUI[] AllBoostersUIs { get { return allBoostersUIs; } }
    
    [Header("Debug")] [SerializeField]
    private GameObject debugPartGO;

    [Header("Debug Evacuation")]
    [SerializeField]
    private GameObject debugEvacuationPartGO;
    
    [SerializeField]
    private Button connectButton;
    [SerializeField]
    private Button disconnectButton;


    private void Start()
    {
        // RemoveAllListeners clears listeners added from code before each handler is attached, so
        // each button ends up with one runtime handler.
        _pauseButton.onClick.RemoveAllListeners();
        _pauseButton.onClick.AddListener(OpenPanelPause);

        _cameraSwitchButton.onClick.RemoveAllListeners();
        _cameraSwitchButton.onClick.AddListener(SwitchCamera);

        _resetButton.onClick.RemoveAllListeners();
        _resetButton.onClick.AddListener(ResetCar);

        debugPartGO.SetActive(PlayerData.IsNeedDebugFunsctions);
        // Debug buttons get their handlers only when debug functions are enabled, matching the
        // debug panel's visibility.
        if (PlayerData.IsNeedDebugFunsctions)
        {
            connectButton.onClick.AddListener(GameManager.Instance.EvacuationController.ForceConnect);
            disconnectButton.onClick.AddListener(GameManager.Instance.EvacuationController.ForceDisconnect);
            
        }
    }

    private void OnEnable()
    {
        Debug.Log(_controller);
        // _controller can still be null here; when it is set and a WinchButton screen exists, that
        // screen is shown.
        if (_controller != null && _controller.FindScreen<WinchButton>() != null)
        {
            _controller.showScreen<WinchButton>(true);
        }
        
        // Always true, so the reset button is shown on every enable.
        var needShowBottomDiamondsBuy = true; 
        _resetButton.gameObject.SetActive(needShowBottomDiamondsBuy);
    }

    #region BuyTryResetBottom
    /// <summary>
    /// Diamond price shown in the reset popup and charged in TryBuyReset.
    /// </summary>
    private int resetCost = 50;
    
    private void ResetCar()
    {
        GameManager.Instance.GuiController.showScreen<ScreenPopupMenu>(GM.Localization.LocalizationService.Instance.GetTextByKey("message.try.evacuate.player.car"));
        // TryBuyReset is passed to the popup as its callback, together with resetCost.
        GameManager.Instance.GuiController.FindScreenWithCast<ScreenPopupMenu>()
            .SetPopupWithDiamonds(false, "dialog.starterpack.cancel.button", true, false, "button.Ok",resetCost,TryBuyReset );
    }
    
    private void TryBuyReset()
    {
        // A failed purchase leaves the car as it is.
        if (PlayerData.Instance.BuyForDiamond(resetCost))
        {
            GameManager.Instance.ResetCar();
        }
    } 
    #endregion
    
    
    private void SwitchCamera()
    {
        Singleton<RCCCamManager>.Instance.ChangeCamera();
    }

    private void OpenPanelPause()
    {
        _controller.showScreen<ScreenPause>();
    }
}
