/*
 * Pause menu that wires its buttons and localized labels once in Start. Resume returns to
 * ScreenGame, menu loads the main menu through GameManager, and the free-games and rate-us buttons
 * hand off to their singletons. Settings and restart first ask for confirmation through the shared
 * ScreenPopupMenu, whose callback then performs the action. A debug button force-completes the
 * current mission.
 */
using TalroDor.VSRATE;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class ScreenPause : ScreenGUI
{
    [Header("Butttons")]
    [Space]
    [SerializeField] private Button _resumeButton;
    [SerializeField] private Text _resumeText;
    [SerializeField] private string _keyResumeLocalization;
    [SerializeField] private Button settingsButton;
    [SerializeField] private Button restartButton;
    [Space]
    [SerializeField] private Button _menuButton;
    [SerializeField] private Text _menuText;
    [SerializeField] private string _keyMenuLocalization;
    [Space]
    [SerializeField] private Button _freeGamesButton;
    [SerializeField] private Text _freeGamesText;
    [SerializeField] private string _keyFreeGamesLocalization;
    [Space]
    [SerializeField] private Button _RateUsButton;
    [SerializeField] private Text _rateUsText;
    [SerializeField] private string _keyRateUsLocalization;


    [Header("Debug")]
    [SerializeField] Button debug_winButton;
    /// <summary>
    /// Each label text comes from the serialized localization key that sits next to its button.
    /// </summary>
    private void Start() {
        _resumeButton.onClick.RemoveAllListeners();
        _resumeButton.onClick.AddListener(ResumeGame);
        _resumeText.text = GM.Localization.LocalizationService.Instance.GetTextByKey(_keyResumeLocalization);
        settingsButton.onClick.AddListener(SettingsButtonClick);
        restartButton.onClick.AddListener(RestartButtonClick);
        _menuButton.onClick.RemoveAllListeners();
        _menuButton.onClick.AddListener(MenuLoad);
        _menuText.text = GM.Localization.LocalizationService.Instance.GetTextByKey(_keyMenuLocalization);
        _freeGamesButton.onClick.RemoveAllListeners();
        _freeGamesButton.onClick.AddListener(OpenFreeGames);
        _freeGamesText.text = GM.Localization.LocalizationService.Instance.GetTextByKey(_keyFreeGamesLocalization);
        _RateUsButton.onClick.RemoveAllListeners();
        _RateUsButton.onClick.AddListener(OpenRateUs);
        _rateUsText.text = GM.Localization.LocalizationService.Instance.GetTextByKey(_keyRateUsLocalization);
        // Unity's bool conversion skips this when the debug button is unassigned. When it is
        // assigned, it is shown only if debug functions are enabled.
        if (debug_winButton) {            
            debug_winButton.gameObject.SetActive(PlayerData.IsNeedDebugFunsctions);
            debug_winButton.onClick.AddListener(Debug_WinButtonClick);
        }
    }
    private void ResumeGame() {  
        AudioController.Instance.PlayTap();
        _controller.showScreen<ScreenGame>(false);
    }
    private void MenuLoad() {
        AudioController.Instance.PlayTap();
        GameManager.Instance.Menu();     
    }
    private void OpenFreeGames() {
        AudioController.Instance.PlayTap();
        URLButton.Instance.FreeGamesBtn();
    }
    void OpenRateUs() {
        AudioController.Instance.PlayTap();
        RateUsManager.OpenRateUsURL();
    }
    private void Debug_WinButtonClick() {
        MapMissions.Instance.ForceCompleteMission();
    }
    /// <summary>
    /// Shows the popup with a localized question, then configures it. On confirm, the settings flag
    /// is set before Menu() is called, so it is already set when the menu loads.
    /// </summary>
    private void SettingsButtonClick() {
        GameManager.Instance.GuiController.showScreen<ScreenPopupMenu>(GM.Localization.LocalizationService.Instance.GetTextByKey("ask.settings.ingame"));
        GameManager.Instance.GuiController.FindScreenWithCast<ScreenPopupMenu>().SetPopupWithDiamonds(false, "dialog.starterpack.cancel.button", true, false, "button.Ok", 0,
            () => {
                PlayerData.IsOpenSettingsGui = true;
                GameManager.Instance.Menu();
            });
    }
    /// <summary>
    /// On confirm, switches to the mission description screen.
    /// </summary>
    private void RestartButtonClick() {
        GameManager.Instance.GuiController.showScreen<ScreenPopupMenu>(GM.Localization.LocalizationService.Instance.GetTextByKey("ask.restart.mission"));
        GameManager.Instance.GuiController.FindScreenWithCast<ScreenPopupMenu>().SetPopupWithDiamonds(false, "dialog.starterpack.cancel.button", true, false, "button.Ok", 0,
            () => {
                _controller.showScreen<ScreenMissionDescription>(false);
            });
    }
}
